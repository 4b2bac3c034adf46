/*
 * A modal dialog that collects the connection settings for an update job: a serial port with a
 * baud rate, or the "Eth" entry with an IP address, plus a station number for the servo kinds. The
 * constructor only stores the caller's values, the Load handler copies them into the controls
 * through DataToUI, and the read-only properties read the controls back after the dialog closes.
 * Both the port list and the baud list depend on the progress type passed in, and the port list is
 * rebuilt in WndProc when the USB callback fires. CheckInput runs after each selection change to
 * show an error, and again when closing with OK, where a failure keeps the dialog open. The Scan
 * button looks for devices on every network adapter and stores the device the user picks in
 * ipAddrTxt.Tag, which LocalIP reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelteTor.Common;
using MelteTor.UpdateProgress;
using System.IO.Ports;
using System.Text.RegularExpressions;
using MelteTor.Data;
using Bus_UdpScan;
using System.Text;
using XNetSocketClient;
using System.Net;

namespace MelteTor.WinForms
{
    public partial class ConfigParaForm : Form
    {
        /// <summary>
        /// Returns the shown text, so it is "Eth" when Ethernet is chosen and empty when nothing is
        /// selected.
        /// </summary>
        public string CommPortName
        {
            get
            {
                return commPortCbx.Text;
            }
        }

        public int BaudRate
        {
            get
            {
                // Text such as "1M" cannot be parsed as a number, so the int stored with that item
                // in GetBaudList (1000000) is looked up instead.
                return (int)Utility.GetComboBoxValue(baudRateCbx, baudRateCbx.Text);
            }
        }

        public string IpAddr
        {
            get
            {
                // Returned as typed even while the field is hidden; CheckInput only validates it
                // for PLC with "Eth" selected.
                return ipAddrTxt.Text;
            }
        }
        public int StationNo
        {
            get
            {
                // The designer limits the control to 0–255 with default 1, so the cast cannot
                // overflow.
                return (int)nudStationNo.Value;
            }
        }

        public string LocalIP
        {
            get
            {
                // The Tag is set only by btnScan_Click, so without a completed scan and selection
                // this returns an empty string.
                var device = ipAddrTxt.Tag as DeviceInfo;
                if (device == null)
                { return ""; }
                else
                { return device.LocalIp; }
            }
        }

        /// <summary>
        /// These fields hold the constructor values until Load, because the controls are filled
        /// only in DataToUI.
        /// </summary>
        private E_ProgressType _progressType;
        string _commPortName;
        int _baudRate;
        string _ipAddr;
        int _stationNo;
        /// <summary>
        /// Reading the public properties before Load returns the designer defaults, not these
        /// arguments.
        /// </summary>
        public ConfigParaForm(E_ProgressType progressType,string portName,int baudRate, string ip, int stationNo)
        {
            InitializeComponent();
            _progressType = progressType;
            _commPortName = portName;
            _baudRate = baudRate;
            _ipAddr = ip;
           _stationNo = stationNo;
        }

        private void DataToUI()
        {
            // The baud list is rebuilt from _progressType before the saved rate is selected in it.
            RefreshBaudRate(_baudRate);
            RefreshComport(_commPortName);
            ipAddrTxt.Text = _ipAddr;
            // Only AllInOneServo and ServoMotor show the station number, and for them both
            // conditions are true; other types keep the designer's visibility. A _stationNo
            // outside 0–255 makes the NumericUpDown Value setter throw.
            if (_progressType == E_ProgressType.AllInOneServo)
            {
                nudStationNo.Visible = _progressType == E_ProgressType.AllInOneServo;
                lblStationNo.Visible = _progressType == E_ProgressType.AllInOneServo;
                nudStationNo.Value = _stationNo;
            }
            else if (_progressType == E_ProgressType.ServoMotor)
            {
                nudStationNo.Visible = _progressType == E_ProgressType.ServoMotor;
                lblStationNo.Visible = _progressType == E_ProgressType.ServoMotor;
                nudStationNo.Value = _stationNo;
            }
            // With no port selected, the baud box and IP box keep their designer visibility.
            // Unlike commPortCbx_SelectedIndexChanged, this block does not change btnScan.
            if (string.IsNullOrEmpty(this.CommPortName))
                return;
            if (this.CommPortName == "Eth")
            {
                this.baudRateCbx.Visible = false;
                this.ipAddrTxt.Visible = true;
                this.commParaLab.Text = UpdateNotify.IPTxt;
            }
            else
            {
                this.baudRateCbx.Visible = true;
                this.ipAddrTxt.Visible = false;
                this.commParaLab.Text = UpdateNotify.BaudRateTxt;
            }
        }
        /// <summary>
        /// Each item pairs display text with an int rate. StepDriver, ServoMotor, Servo and
        /// AllInOneServo get the same 23 rates from 300 to 6M. VFDEtherCAT, VFDCANopen and VFD get
        /// one rate each, ServoPanel gets two, and any other type gets five.
        /// </summary>
        private List<ItemStruct> GetBaudList()
        {
            List<ItemStruct> baudList = new List<ItemStruct>();
            if (_progressType == E_ProgressType.StepDriver)
            {
                baudList.Add(new ItemStruct("300", 300));
                baudList.Add(new ItemStruct("600", 600));
                baudList.Add(new ItemStruct("1200", 1200));
                baudList.Add(new ItemStruct("2400", 2400));
                baudList.Add(new ItemStruct("4800", 4800));
                baudList.Add(new ItemStruct("9600", 9600));
                baudList.Add(new ItemStruct("19200", 19200));
                baudList.Add(new ItemStruct("38400", 38400));
                baudList.Add(new ItemStruct("57600", 57600));
                baudList.Add(new ItemStruct("115200", 115200));
                baudList.Add(new ItemStruct("192000", 192000));
                baudList.Add(new ItemStruct("256000", 256000));
                baudList.Add(new ItemStruct("288000", 288000));
                baudList.Add(new ItemStruct("384000", 384000));
                baudList.Add(new ItemStruct("512000", 512000));
                baudList.Add(new ItemStruct("576000", 576000));
                baudList.Add(new ItemStruct("768000", 768000));
                baudList.Add(new ItemStruct("1M", 1000000));
                baudList.Add(new ItemStruct("2M", 2000000));
                baudList.Add(new ItemStruct("3M", 3000000));
                baudList.Add(new ItemStruct("4M", 4000000));
                baudList.Add(new ItemStruct("5M", 5000000));
                baudList.Add(new ItemStruct("6M", 6000000));
            }
            else if (_progressType == E_ProgressType.VFDEtherCAT)
            {
                baudList.Add(new ItemStruct("57600", 57600));
            }
            else if (_progressType == E_ProgressType.VFDCANopen)
            {
                baudList.Add(new ItemStruct("115200", 115200));
            }
            else if (_progressType == E_ProgressType.ServoMotor)//伺服电机
            {
                baudList.Add(new ItemStruct("300", 300));
                baudList.Add(new ItemStruct("600", 600));
                baudList.Add(new ItemStruct("1200", 1200));
                baudList.Add(new ItemStruct("2400", 2400));
                baudList.Add(new ItemStruct("4800", 4800));
                baudList.Add(new ItemStruct("9600", 9600));
                baudList.Add(new ItemStruct("19200", 19200));
                baudList.Add(new ItemStruct("38400", 38400));
                baudList.Add(new ItemStruct("57600", 57600));
                baudList.Add(new ItemStruct("115200", 115200));
                baudList.Add(new ItemStruct("192000", 192000));
                baudList.Add(new ItemStruct("256000", 256000));
                baudList.Add(new ItemStruct("288000", 288000));
                baudList.Add(new ItemStruct("384000", 384000));
                baudList.Add(new ItemStruct("512000", 512000));
                baudList.Add(new ItemStruct("576000", 576000));
                baudList.Add(new ItemStruct("768000", 768000));
                baudList.Add(new ItemStruct("1M", 1000000));
                baudList.Add(new ItemStruct("2M", 2000000));
                baudList.Add(new ItemStruct("3M", 3000000));
                baudList.Add(new ItemStruct("4M", 4000000));
                baudList.Add(new ItemStruct("5M", 5000000));
                baudList.Add(new ItemStruct("6M", 6000000));
            }
            else if (_progressType == E_ProgressType.ServoPanel)//伺服面板
            {
                baudList.Add(new ItemStruct("19200", 19200));               
                baudList.Add(new ItemStruct("57600", 57600));               
            }
            else if (_progressType == E_ProgressType.VFD)//变频器
            {
                baudList.Add(new ItemStruct("19200", 19200));    
            }
            else if (_progressType == E_ProgressType.Servo || _progressType == E_ProgressType.AllInOneServo)//伺服
            {
                baudList.Add(new ItemStruct("300", 300));
                baudList.Add(new ItemStruct("600", 600));
                baudList.Add(new ItemStruct("1200", 1200));
                baudList.Add(new ItemStruct("2400", 2400));
                baudList.Add(new ItemStruct("4800", 4800));
                baudList.Add(new ItemStruct("9600", 9600));
                baudList.Add(new ItemStruct("19200", 19200));
                baudList.Add(new ItemStruct("38400", 38400));
                baudList.Add(new ItemStruct("57600", 57600));
                baudList.Add(new ItemStruct("115200", 115200));
                baudList.Add(new ItemStruct("192000", 192000));
                baudList.Add(new ItemStruct("256000", 256000));
                baudList.Add(new ItemStruct("288000", 288000));
                baudList.Add(new ItemStruct("384000", 384000));
                baudList.Add(new ItemStruct("512000", 512000));
                baudList.Add(new ItemStruct("576000", 576000));
                baudList.Add(new ItemStruct("768000", 768000));
                baudList.Add(new ItemStruct("1M", 1000000));
                baudList.Add(new ItemStruct("2M", 2000000));
                baudList.Add(new ItemStruct("3M", 3000000));
                baudList.Add(new ItemStruct("4M", 4000000));
                baudList.Add(new ItemStruct("5M", 5000000));
                baudList.Add(new ItemStruct("6M", 6000000));
            }
            else
            {
                baudList.Add(new ItemStruct("4800", 4800));
                baudList.Add(new ItemStruct("9600", 9600));
                baudList.Add(new ItemStruct("19200", 19200));
                baudList.Add(new ItemStruct("38400", 38400));
                baudList.Add(new ItemStruct("115200", 115200));
            }
            return baudList;
        }

        private void RefreshBaudRate(int value)
        {
            Utility.InitComboBox(baudRateCbx, GetBaudList());
            Utility.SetUIControl(baudRateCbx, value);
        }

        /// <summary>
        /// LD gets only "Eth", PLC gets the serial ports followed by "Eth", and every other type
        /// gets serial ports only.
        /// </summary>
        private List<ItemStruct> GetComList()
        {
            List<ItemStruct> comList = new List<ItemStruct>();
            if (_progressType != E_ProgressType.LD)
            {
                List<string> listPortName = new List<string>(SerialPort.GetPortNames());
                // Ports are ordered by the number in their name, so COM10 sorts after COM9 rather
                // than between COM1 and COM2. A port name without digits would make int.Parse
                // throw FormatException.
                listPortName.Sort((string name1, string name2) =>
                {
                    int num1, num2;
                    num1 = int.Parse(Regex.Match(name1, @"\d+").Value);
                    num2 = int.Parse(Regex.Match(name2, @"\d+").Value);
                    return num1.CompareTo(num2);
                });
                foreach (string PortName in listPortName)
                {
                    comList.Add(new ItemStruct(PortName, PortName));
                }
            }
            if (_progressType == E_ProgressType.PLC || _progressType == E_ProgressType.LD)
            {
                comList.Add(new ItemStruct("Eth", "Eth"));
            }
            return comList;
        }

        private void RefreshComport()
        {
            // The text has to be captured before InitComboBox replaces the items.
            string comPort = commPortCbx.Text;
            Utility.InitComboBox(commPortCbx, GetComList());
            // After a device change the list is rebuilt and the port chosen before is selected
            // again, when it is still there.
            Utility.SetUIControl(commPortCbx, comPort);
        }

        /// <summary>
        /// Used at load time to select the caller's port name instead of the current selection.
        /// </summary>
        private void RefreshComport(string comPort)
        {
            Utility.InitComboBox(commPortCbx, GetComList());
            Utility.SetUIControl(commPortCbx, comPort);
        }

        protected override void WndProc(ref Message m)
        {
            // The insert flag is ignored, so both plugging in and removing a device rebuild the
            // list. base.WndProc still runs afterwards, so normal message handling is kept.
            USB_Insert_Remove_Event.Do(m, (insert) =>
            {
                RefreshComport();
            });

            base.WndProc(ref m);
        }

        private void commPortCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (commPortCbx.Text == "Eth")
            {
                this.baudRateCbx.Visible = false;
                this.ipAddrTxt.Visible = true;
                // Ethernet is offered to PLC and LD, but only PLC gets the Scan button.
                btnScan.Visible = _progressType == E_ProgressType.PLC;
                this.commParaLab.Text = UpdateNotify.IPTxt;
            }
            else
            {
                this.baudRateCbx.Visible = true;
                this.ipAddrTxt.Visible = false;
                btnScan.Visible = false;
                this.commParaLab.Text = UpdateNotify.BaudRateTxt;
            }
            // The form is widened to the layout width plus a 30-pixel margin scaled to screen DPI.
            // For example, at 144 DPI the margin is 30 × 144 / 96 = 45 pixels. The height is kept,
            // and the Graphics object is needed only to read DpiX.
            Graphics graphics = this.CreateGraphics();
            Size = new Size(this.tableLayoutPanel1.Width + (int)(30f * graphics.DpiX / 96f), Size.Height);
            graphics.Dispose();
            // Validation runs as soon as the port changes. A valid input yields an empty string,
            // which clears the label.
            string errInfo;
            CheckInput(out errInfo);
            this.errInfoLab.Text = errInfo;
        }
        /// <summary>
        /// 广播扫描 以太网
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            // The scan runs synchronously on the UI thread, so the wait cursor is the only
            // feedback until it finishes.
            Application.UseWaitCursor = true;

            List<DeviceInfo> devList = new List<DeviceInfo>();
            Dictionary<string, NetAdapterInfo> mapDicAdapter = UdpScan.GetAdapterMap();
            // One scan is run per adapter. Each device found is tagged with the IP and name of the
            // adapter that found it, so LocalIP can later report which local address reached the
            // chosen device.
            foreach (NetAdapterInfo adapterInfo in mapDicAdapter.Values)
            {
                Dictionary<string, Bus_UdpScan.DeviceInfo> mapDevs = UdpScan.Scan(adapterInfo.Ip, adapterInfo.Mac);

                foreach (Bus_UdpScan.DeviceInfo devInfo in mapDevs.Values)
                {
                    devList.Add(ParseDevInfo(adapterInfo.Ip, adapterInfo.Name, devInfo));
                }
            }

            Application.UseWaitCursor = false;

            // Only OK with a selected device updates the Tag and the address. Cancel leaves the
            // earlier values in place.
            EthernetInfoForm ethernetInfoForm = new EthernetInfoForm(devList);
            DialogResult result = ethernetInfoForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (ethernetInfoForm.GetSelectedDevice() != null)
                {
                    ipAddrTxt.Tag = ethernetInfoForm.GetSelectedDevice();
                    ipAddrTxt.Text = ethernetInfoForm.GetSelectedDevice().DevIp;
                }
            }
            ethernetInfoForm.Dispose();
        }

        /// <summary>
        /// 解析
        /// </summary>
        private DeviceInfo ParseDevInfo(string localIp, string networkName, Bus_UdpScan.DeviceInfo info)
        {
            // Converts one scanner record into the DeviceInfo that EthernetInfoForm lists and that
            // LocalIP later reads.
            DeviceInfo devInfo = new DeviceInfo();
            devInfo.LocalIp = localIp;
            devInfo.LocalNetworkName = networkName;

            string devID;
            GetDevID(info.Id, out devID);
            devInfo.DevId = devID;
            devInfo.DevIp = string.Format("{0}.{1}.{2}.{3}", info.Ip[1], info.Ip[0], info.Ip[3], info.Ip[2]);
            devInfo.DevName = Encoding.UTF8.GetString(info.Name);
            return devInfo;
        }

        private void GetDevID(byte[] id, out string devId)
        {
            // Swaps each byte pair before formatting, e.g. {0x12, 0x34, 0x56, 0x78} becomes {0x34,
            // 0x12, 0x78, 0x56}. An odd-length id would index past the end and throw
            // IndexOutOfRangeException.
            byte[] basicDevIdBytes = new byte[id.Length];
            for (int i = 0; i < id.Length; i += 2)
            {
                basicDevIdBytes[i + 1] = id[i];
                basicDevIdBytes[i] = id[i + 1];
            }

            XNetUtility.ToDevIDString(false, basicDevIdBytes, out devId);
        }
        /// <summary>
        /// A changed rate can clear or raise the "no baud rate" error shown by CheckInput.
        /// </summary>
        private void baudRateCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            string errInfo;
            CheckInput(out errInfo);
            this.errInfoLab.Text = errInfo;
        }
        /// <summary>
        /// Only OK, from the button or the Enter key through AcceptButton, is validated; Cancel and
        /// the close box skip the checks. Setting e.Cancel keeps the dialog open and shows the
        /// reason, so a caller that sees OK gets settings that passed CheckInput.
        /// </summary>
        private void ConfigParaForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                string errInfo;
                if (!CheckInput(out errInfo))
                {
                    this.errInfoLab.Text = errInfo;
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// A port is required for every type. Servo and AllInOneServo also need a baud rate. PLC
        /// needs a parsable IP when "Eth" is chosen and a baud rate otherwise. All other types pass
        /// with just a port. errInfo is empty whenever the result is true.
        /// </summary>
        private bool CheckInput(out string errInfo)
        {
            errInfo = "";
            if (string.IsNullOrEmpty(this.commPortCbx.Text))
            {
                errInfo = UpdateNotify.ConfigCommPortName;
                return false;
            }
            if (_progressType == E_ProgressType.Servo || _progressType == E_ProgressType.AllInOneServo)
            {
                if (string.IsNullOrEmpty(this.baudRateCbx.Text))
                {
                    errInfo = UpdateNotify.ConfigBaudRate;
                    return false;
                }
            }
            else if (_progressType == E_ProgressType.PLC)
            {
                if (commPortCbx.Text == "Eth")
                {
                    IPAddress ip;
                    if (!IPAddress.TryParse(this.ipAddrTxt.Text, out ip))
                    {
                        errInfo = UpdateNotify.ConfigIPAddr;
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(this.baudRateCbx.Text))
                    {
                        errInfo = UpdateNotify.ConfigBaudRate;
                        return false;
                    }
                }
            }
            return true;
        }

        private void ConfigParaForm_Load(object sender, EventArgs e)
        {
            // The controls are filled here, after the handle exists, and Refresh repaints them
            // once the visibility changes made in DataToUI are applied.
            DataToUI();
            this.Refresh();
        }
    }
}
