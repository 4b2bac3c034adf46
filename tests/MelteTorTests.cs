/*
 * Tests the MelteTor tool's startup path, its connection dialog, the IP entry control and the PLC
 * expert-mode section dialog by driving real modal forms. Each test copies MelteTor.ini into a
 * fresh temp folder and points Utility.ConfigIniPath at it, so saved settings stay out of the
 * shipped file, and Dispose deletes the folder. Modal forms are handled through When, which queues
 * a timer that acts once a visible form of the requested type appears. Run or Done then disposes
 * the timers and rethrows the first failure caught inside a dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    using Bus_UdpScan;
    using MelteTor;
    using MelteTor.Common;
    using MelteTor.Data;
    using MelteTor.UpdateProgress.PLCUpdate;
    using MelteTor.WinForms;

    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, which matters because the ini path,
    /// Appconfig and PLCFile.ExpertModeDownloadLst are static.
    /// </summary>
    [Collection("MelteTor")]
    public class MelteTorTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly List<Timer> _timers = new List<Timer>();
        private Exception _error;

        public MelteTorTests()
        {
            Directory.CreateDirectory(_dir);
            Utility.ConfigIniPath = Path.Combine(_dir, "MelteTor.ini");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelteTor.ini"), Utility.ConfigIniPath);
            // Reset so a list left by another test does not change which sections start ticked.
            PLCFile.ExpertModeDownloadLst = null;
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs act inside the dialog loop once a form of type T is shown.
        /// </summary>
        private void When<T>(Action<T> act) where T : Form
        {
            // A WinForms timer ticks on the UI thread, including inside the nested loop of
            // ShowDialog, which is how act reaches a modal form.
            Timer timer = new Timer { Interval = 20 };
            _timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Disposed before act, so act runs once even when it opens another modal dialog
                // that keeps pumping ticks.
                timer.Dispose();
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    // Keeps the first failure and cancels the dialog so ShowDialog returns instead
                    // of waiting.
                    _error = _error ?? ex;
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        private void Done()
        {
            // Timers that never found their form are disposed too, so they cannot fire into a
            // later test.
            _timers.ForEach(t => t.Dispose());
            if (_error != null)
                throw _error;
        }

        private DialogResult Run(Form form)
        {
            DialogResult result = form.ShowDialog();
            Done();
            return result;
        }

        private string PlcFile(params int[] secs)
        {
            string file = Path.Combine(_dir, "plc.bin");
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                // Layout: the section count as an int, then for each section its number as a uint,
                // a length of 2 and two data bytes. PlcFile(0, 1, 2, 3) gives 4 + 4 × 10 = 44
                // bytes, and each call overwrites plc.bin.
                writer.Write(secs.Length);
                foreach (int sec in secs)
                {
                    writer.Write((uint)sec);
                    writer.Write(2);
                    writer.Write(new byte[] { 1, 2 });
                }
            }
            return file;
        }

        [Fact]
        public void Start_SavesDialogValues_RunsExpertDialog_AndLogs()
        {
            // Replaces the copied ini. SecDescription names sections 0 to 3, which is exactly what
            // the generated file contains.
            File.WriteAllText(Utility.ConfigIniPath, "[AppConfig]\r\nTool=Download\r\nLogMode=1\r\n[Download]\r\nFile=" + PlcFile(0, 1, 2, 3)
                + "\r\n[PLC]\r\nPort=Eth\r\nBaudrate=19200\r\nRemoteIP=127.0.0.2\r\nSecDescription=0:Boot,1:Firmware,2:Program,3:Data\r\n");
            When<ConfigParaForm>(f =>
            {
                Assert.Equal("Eth", Find<ComboBox>(f, "commPortCbx").Text);
                Assert.Equal("127.0.0.2", Find<IPTextBox>(f, "ipAddrTxt").Text);
                Find<IPTextBox>(f, "ipAddrTxt").Text = "127.0.0.3";
                // Index 3 in the PLC baud list is 38400, as the reloaded setting shows below.
                Find<ComboBox>(f, "baudRateCbx").SelectedIndex = 3;
                Find<Button>(f, "btnOK").PerformClick();
            });
            When<PLCExpertConfigForm>(f =>
            {
                // With no earlier list, sections 1 and 2 start ticked, so unticking index 2 leaves
                // only section 1.
                Find<CheckedListBox>(f, "clbx").SetItemChecked(2, false);
                Find<Button>(f, "btnOK").PerformClick();
            });
            Program.Main(new string[0]);
            Done();

            Assert.Equal(new List<int> { 1 }, PLCFile.ExpertModeDownloadLst);
            // The fields are blanked and reloaded, so the asserts prove that the values reached
            // the ini.
            Appconfig.RemoteIP = null;
            Appconfig.PLCBaudrate = 0;
            Appconfig.Init();
            Assert.Equal("127.0.0.3", Appconfig.RemoteIP);
            Assert.Equal(38400, Appconfig.PLCBaudrate);
            Assert.Equal("Eth", Appconfig.PLCCOMPort);

            // With LogMode 0 the line must not reach the log. ReadWrite sharing lets the file be
            // read while it is still open elsewhere.
            Appconfig.LogMode = 0;
            Log.WriteUILog("not logged " + _dir);
            string log;
            using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelteTor.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                log = reader.ReadToEnd();
            Assert.Contains("PLC settings saved to " + Utility.ConfigIniPath, log);
            Assert.DoesNotContain("not logged " + _dir, log);
        }

        [Theory]
        [InlineData(E_ProgressType.PLC, true)]
        [InlineData(E_ProgressType.LD, false)]
        public void PortList_SortedSerialPortsThenEth_EthSwapsBaudForIp_KeptOnDeviceChange(E_ProgressType type, bool serial)
        {
            When<ConfigParaForm>(f =>
            {
                ComboBox port = Find<ComboBox>(f, "commPortCbx");
                List<string> names = port.Items.Cast<object>().Select(i => i.ToString()).ToList();
                Assert.Equal("Eth", names.Last());
                names.RemoveAt(names.Count - 1);
                // Serial ports come first (none for LD), then Eth last.
                Assert.Equal((serial ? SerialPort.GetPortNames() : new string[0]).OrderBy(n => n), names.OrderBy(n => n));
                // Port numbers are compared as numbers, so COM10 must come after COM9.
                List<int> numbers = names.Select(n => int.Parse(Regex.Match(n, @"\d+").Value)).ToList();
                Assert.Equal(numbers.OrderBy(n => n), numbers);

                port.SelectedIndex = port.Items.Count - 1;
                // WndProc is protected, so reflection delivers WM_DEVICECHANGE (0x0219) with
                // DBT_DEVICEARRIVAL (0x8000). Eth must stay selected afterwards.
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { Message.Create(f.Handle, 0x0219, (IntPtr)0x8000, IntPtr.Zero) });
                Assert.Equal("Eth", port.Text);
                Assert.False(Find<ComboBox>(f, "baudRateCbx").Visible);
                Assert.True(Find<IPTextBox>(f, "ipAddrTxt").Visible);
                Assert.Equal(type == E_ProgressType.PLC, Find<Button>(f, "btnScan").Visible);
                Assert.Equal(UpdateNotify.IPTxt, Find<Label>(f, "commParaLab").Text);
                Find<Button>(f, "btnCancel").PerformClick();
            });
            Run(new ConfigParaForm(type, "", 0, "", 1));
        }

        [Theory]
        [InlineData(E_ProgressType.PLC, 5, "115200", 115200, false)]
        [InlineData(E_ProgressType.StepDriver, 23, "6M", 6000000, false)]
        [InlineData(E_ProgressType.VFDEtherCAT, 1, "57600", 57600, false)]
        [InlineData(E_ProgressType.VFDCANopen, 1, "115200", 115200, false)]
        [InlineData(E_ProgressType.ServoPanel, 2, "57600", 57600, false)]
        [InlineData(E_ProgressType.VFD, 1, "19200", 19200, false)]
        [InlineData(E_ProgressType.Servo, 23, "1M", 1000000, false)]
        [InlineData(E_ProgressType.ServoMotor, 23, "2M", 2000000, true)]
        [InlineData(E_ProgressType.AllInOneServo, 23, "3M", 3000000, true)]
        public void BaudListAndStationNo_PerDeviceType(E_ProgressType type, int count, string name, int value, bool station)
        {
            // Takes the case's baud value and station 7. For example, StepDriver must preselect
            // 6000000 as 6M among its 23 rates.
            ConfigParaForm form = new ConfigParaForm(type, "", value, "", 7);
            When<ConfigParaForm>(f =>
            {
                ComboBox baud = Find<ComboBox>(f, "baudRateCbx");
                Assert.Equal(count, baud.Items.Count);
                Assert.Equal(name, baud.Text);
                Assert.Equal(station, Find<NumericUpDown>(f, "nudStationNo").Visible);
                Assert.Equal(station, Find<Label>(f, "lblStationNo").Visible);
                Find<Button>(f, "btnCancel").PerformClick();
            });
            Run(form);
            // After Cancel, BaudRate keeps the value passed in, and StationNo is 7 only for the
            // two types that show the station box, otherwise 1.
            Assert.Equal(value, form.BaudRate);
            Assert.Equal(station ? 7 : 1, form.StationNo);
        }

        [Fact]
        public void Scan_FindsStandInDevice_AndPutsItsIpInTheBox()
        {
            using (new ScanDevice("127.0.0.1", new byte[] { 0x12, 0x34 }, "设备A"))
            {
                ConfigParaForm form = new ConfigParaForm(E_ProgressType.PLC, "Eth", 0, "", 1);
                // Queued first, but it fires only once Scan opens the device list inside the
                // configuration dialog.
                When<EthernetInfoForm>(f =>
                {
                    Assert.StartsWith("设备A  127.0.0.1  3412", Find<ListBox>(f, "lbxDev").Items[0].ToString());
                    Find<Button>(f, "btnOK").PerformClick();
                });
                When<ConfigParaForm>(f =>
                {
                    Find<Button>(f, "btnScan").PerformClick();
                    Find<Button>(f, "btnOK").PerformClick();
                });
                // Choosing the device fills both the target and local address with 127.0.0.1.
                Assert.Equal(DialogResult.OK, Run(form));
                Assert.Equal("127.0.0.1", form.IpAddr);
                Assert.Equal("127.0.0.1", form.LocalIP);
            }
        }

        [Theory]
        [InlineData(E_ProgressType.Servo, "", "", UpdateNotify.ConfigCommPortName)]
        [InlineData(E_ProgressType.PLC, "Eth", "300.1.2.3", UpdateNotify.ConfigIPAddr)]
        public void Ok_WithBadInput_ShowsRedMessage_AndStaysOpen(E_ProgressType type, string port, string ip, string message)
        {
            When<ConfigParaForm>(f =>
            {
                // The label is blanked so the text checked later can only come from this OK click.
                Find<Label>(f, "errInfoLab").Text = "";
                Find<Button>(f, "btnOK").PerformClick();
                When<ConfigParaForm>(g =>
                {
                    Label err = Find<Label>(g, "errInfoLab");
                    Assert.Equal(message, err.Text);
                    Assert.Equal(Color.Red, err.ForeColor);
                    Find<Button>(g, "btnCancel").PerformClick();
                });
            });
            Assert.Equal(DialogResult.Cancel, Run(new ConfigParaForm(type, port, 0, ip, 1)));
        }

        [Fact]
        public void IpTextBox_MovesBetweenBoxes_AndClamps()
        {
            using (Form form = new Form())
            {
                IPTextBox ip = new IPTextBox();
                form.Controls.Add(ip);
                form.Show();
                TextBox[] boxes = Enumerable.Range(1, 4).Select(i => Find<TextBox>(ip, "txtIP" + i)).ToArray();
                Action<TextBox, string, object> raise = (box, method, args) =>
                {
                    // The key handlers are protected, so reflection raises them. DoEvents then
                    // lets the focus change take effect.
                    typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new[] { args });
                    Application.DoEvents();
                };

                boxes[0].Focus();
                // 300 is over 255, so key up clamps it and moves focus to the next box.
                boxes[0].Text = "300";
                raise(boxes[0], "OnKeyUp", new KeyEventArgs(Keys.D0));
                Assert.Equal("255", boxes[0].Text);
                Assert.True(boxes[1].Focused);

                boxes[1].Text = "7";
                boxes[1].SelectionStart = 1;
                // Typing '.' with the caret at the end jumps to the next box.
                raise(boxes[1], "OnKeyPress", new KeyPressEventArgs('.'));
                Assert.True(boxes[2].Focused);

                boxes[2].SelectionStart = 0;
                // Backspace at the start of a box goes back to the previous one. Empty boxes read
                // as 0 in the combined text.
                raise(boxes[2], "OnKeyDown", new KeyEventArgs(Keys.Back));
                Assert.True(boxes[1].Focused);
                Assert.Equal("255.7.0.0", ip.Text);
            }
        }

        [Theory]
        [InlineData(null, new[] { 1, 2, 9 })]
        [InlineData(new[] { 0, 3 }, new[] { 0, 3 })]
        public void ExpertDialog_ListsNamedSections_AndReturnsTicked(int[] earlier, int[] ticked)
        {
            // Loads the section names from the copied ini. Section 9 is listed by its number.
            Appconfig.Init();
            // With no earlier list, sections 1, 2 and 9 start ticked. An earlier list of 0 and 3
            // is restored as the ticks instead.
            PLCFile.ExpertModeDownloadLst = earlier == null ? null : earlier.ToList();
            PLCExpertConfigForm form = new PLCExpertConfigForm(PlcFile(0, 1, 2, 3, 9));
            string err;
            // The file must pass CheckFileSecInfo before the dialog is shown.
            Assert.True(form.CheckFileSecInfo(out err));
            When<PLCExpertConfigForm>(f =>
            {
                Assert.Equal(new[] { "Sec:Boot", "Sec:Firmware", "Sec:Program", "Sec:Data", "Sec:9" },
                    Find<CheckedListBox>(f, "clbx").Items.Cast<object>().Select(i => i.ToString()));
                Find<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, Run(form));
            Assert.Equal(ticked, form.SelectedSecLst);
        }

        [Theory]
        [InlineData("0:Boot", 1)]
        [InlineData("", 2)]
        [InlineData("0:Boot", -1)]
        public void ExpertDialog_RefusesFileWithoutSections(string description, int sections)
        {
            // Three cases get the same error: one section with one name, two sections with no
            // names, and a path that does not exist.
            Appconfig.PLC_SecDescription = description;
            string file = sections < 0 ? Path.Combine(_dir, "none.bin") : PlcFile(Enumerable.Range(0, sections).ToArray());
            string err;
            Assert.False(new PLCExpertConfigForm(file).CheckFileSecInfo(out err));
            Assert.Equal(MultiLanguage.ErrString(MelteTor.UpdateProgress.UpdateErr.UnSupportExpertMode), err);
        }
    }
}
