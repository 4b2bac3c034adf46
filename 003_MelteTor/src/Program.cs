/*
 * Edits and saves the communication settings of one device type chosen by the first argument, or
 * PLC when there is none. Main passes that type's port, baud, IP and station fields by ref to
 * Edit, which shows ConfigParaForm and copies its values back only on OK. Settings are saved only
 * then. Slots a type lacks are bound to throwaway locals, so whatever is edited there is dropped.
 * For PLC with a file set, an expert dialog then picks which sections to download.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MelteTor.Common;
using MelteTor.Data;
using MelteTor.UpdateProgress.PLCUpdate;
using MelteTor.WinForms;

namespace MelteTor
{
    static class Program
    {
        /// <summary>
        /// Edits the communication settings of the device type named by the first argument (PLC when none).
        /// </summary>
        [STAThread]
        internal static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            Appconfig.Init();
            // Parsing ignores case, so "servo" gives Servo. An unknown name throws. A numeric
            // string parses even outside the enum and lands in the default branch.
            E_ProgressType type = args.Length > 0 ? (E_ProgressType)Enum.Parse(typeof(E_ProgressType), args[0], true) : E_ProgressType.PLC;
            string noIp = "";
            // Shared discard slots. LD passes none for both baud and station, so both writes land
            // here and are lost.
            int none = 0;
            bool ok;
            switch (type)
            {
                case E_ProgressType.PLC: ok = Edit(type, ref Appconfig.PLCCOMPort, ref Appconfig.PLCBaudrate, ref Appconfig.RemoteIP, ref none); break;
                case E_ProgressType.LD: ok = Edit(type, ref Appconfig.LDCOMPort, ref none, ref Appconfig.LDIP, ref none); break;
                case E_ProgressType.Servo: ok = Edit(type, ref Appconfig.ServoCOMPort, ref Appconfig.ServoBaudrate, ref noIp, ref none); break;
                case E_ProgressType.StepDriver: ok = Edit(type, ref Appconfig.SDCOMPort, ref Appconfig.SDBaudrate, ref noIp, ref none); break;
                case E_ProgressType.VFDEtherCAT: ok = Edit(type, ref Appconfig.FCCOMPort, ref Appconfig.FCBaudrate, ref noIp, ref none); break;
                case E_ProgressType.VFDCANopen: ok = Edit(type, ref Appconfig.VfdCanOpenComPort, ref Appconfig.VfdCanOpenBaudrate, ref noIp, ref none); break;
                case E_ProgressType.ServoMotor: ok = Edit(type, ref Appconfig.ServoMotorComPort, ref Appconfig.ServoMotorBaudRate, ref noIp, ref Appconfig.ServoMotorStationNo); break;
                case E_ProgressType.ServoPanel: ok = Edit(type, ref Appconfig.ServoPanelComPort, ref Appconfig.ServoPanelBaudRate, ref noIp, ref none); break;
                case E_ProgressType.VFD: ok = Edit(type, ref Appconfig.VFDComPort, ref Appconfig.VFDBaudRate, ref noIp, ref none); break;
                // Covers AllInOneServo and any value not listed above.
                default: ok = Edit(type, ref Appconfig.AllInOneServoComPort, ref Appconfig.AllInOneServoBaudRate, ref noIp, ref Appconfig.AllInOneServoStationNo); break;
            }
            // On Cancel the Appconfig fields stay unchanged and nothing is saved.
            if (!ok)
                return;
            Appconfig.SaveConfigToFile();
            Log.WriteUILog(type + " settings saved to " + Utility.ConfigIniPath);

            if (type == E_ProgressType.PLC && !string.IsNullOrEmpty(Appconfig.File))
            {
                using (PLCExpertConfigForm expertForm = new PLCExpertConfigForm(Appconfig.File))
                {
                    string errMsg;
                    // If the section check fails, its message is shown and the dialog is skipped.
                    // The download list is set only on OK.
                    if (!expertForm.CheckFileSecInfo(out errMsg))
                        MessageBox.Show(errMsg);
                    else if (expertForm.ShowDialog() == DialogResult.OK)
                        PLCFile.ExpertModeDownloadLst = expertForm.SelectedSecLst;
                }
            }
        }

        private static bool Edit(E_ProgressType type, ref string port, ref int baudRate, ref string ip, ref int stationNo)
        {
            using (ConfigParaForm form = new ConfigParaForm(type, port, baudRate, ip, stationNo))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                // The ref fields change only after OK. Main may pass the same discard variable for
                // several slots.
                port = form.CommPortName;
                baudRate = form.BaudRate;
                ip = form.IpAddr;
                stationNo = form.StationNo;
                if (type == E_ProgressType.PLC)
                    Appconfig.LocalIP = form.LocalIP;
                return true;
            }
        }
    }
}
