/*
 * Standalone entry point that runs the mechanical-property window against a ServoDrive by filling
 * the delegate hooks of Comm, InteractiveInterface, MachPropertiesComm and WaveformCurveComm with
 * drive calls, config loaders or empty lambdas. Start must run before any form is created, because
 * the forms call these hooks, some already during construction. Register reads go through
 * ReadRegisters in chunks, while parameter reads and writes look each parameter up in Parameters
 * for its Modbus address and width. Measured sample data is kept per axis in SampDatas and handed
 * back as one MechSampData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ServoMonitor.FreeMonitor;
using ServoWaveformCurve;
using ServoWaveformCurve.RealtimeMonitor;
using Stubs;
using Utility;
using Utility.ServoDataStructure;

namespace ServoMechanicalProperties
{
    static class Program
    {
        /// <summary>
        /// Filled from AllXmlParameter.xml in Start; ReadParams and WriteParam look parameters up
        /// here.
        /// </summary>
        internal static readonly AllParameter Parameters = new AllParameter();
        internal static ServoDrive Drive;
        /// <summary>
        /// Latest sample data per axis address; storing the same address again replaces its entry.
        /// </summary>
        private static readonly Dictionary<byte, SampData> SampDatas = new Dictionary<byte, SampData>();

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Hooks are wired before the monitor windows and the main form are created.
            Start(new ServoDrive(2));
            FreeMonitorManager.FreeMonitor.Instance.Show();
            RealTimeMonitor.Instance.Show();
            Application.Run(MechanicalPropertyForm.Instance);
        }

        /// <summary>
        /// 加载配置文件，把各窗体的接口连接到驱动器
        /// </summary>
        internal static void Start(ServoDrive drive)
        {
            Drive = drive;
            Lang.Init();
            Comm.GetAllXmlParameter = Load<AllXmlParameter>;
            Comm.GetAllMonitorType = Load<AllMonitorType>;
            Comm.GetRtMonitorFreq = Load<RTMonitorFreq>;
            Comm.GetSampRegConfig = Load<SampRegConfig>;
            // Passed as a bare file name, whereas Load builds a path under the application's
            // config folder.
            Parameters.ReadAllParaXml("AllXmlParameter.xml");

            InteractiveInterface.ReadHoldingRegisters = drive.Read;
            InteractiveInterface.ReadHoldingRegistersWithAc = ReadRegisters;
            InteractiveInterface.WriteSingleRegister = drive.Write;
            // Done as one single-register write per value at consecutive addresses.
            InteractiveInterface.WriteMultipleRegisters = (slave, start, values) =>
            {
                for (int i = 0; i < values.Length; i++) drive.Write(slave, (ushort)(start + i), values[i]);
            };
            InteractiveInterface.GetParamInfo = Parameters.FindParam;
            InteractiveInterface.IsExistParam = Parameters.IsExist;
            InteractiveInterface.ReadMultParam = ReadParams;
            // Reads a one-element list and returns its only result.
            InteractiveInterface.ReadSingleParam = (slave, para) => ReadParams(slave, new List<ServoParaVal> { para })[0];
            InteractiveInterface.WriteSingleParam = WriteParam;
            InteractiveInterface.WriteMultParam = (slave, paras) => paras.ForEach(para => WriteParam(slave, para));
            InteractiveInterface.GetAxisCount = () => drive.Slaves;
            InteractiveInterface.IsSerialPortOpen = () => drive.PortOpen;
            InteractiveInterface.IsEnable = drive.IsEnable;
            InteractiveInterface.IsAlarm = drive.IsAlarm;
            // True only when the drive firmware compares strictly later than the given version.
            InteractiveInterface.IsLaterVersion = version => DeviceInfo.Compare(drive.Identity.Firmversion, version) > 0;
            InteractiveInterface.IsDS5C2OfTheSameKind = () => drive.Identity.IsDS5C2OfTheSameKind;
            // Always false here, so MechanicalPropertyForm's Load shows empty per-axis tabs
            // instead of GetMechSampData.
            InteractiveInterface.IsOpenFile = () => false;
            InteractiveInterface.Notify = () => { };
            InteractiveInterface.OpenTimer = () => { };
            InteractiveInterface.CloseTimer = () => { };
            InteractiveInterface.BlankingLabel = (sender, e) => { };
            InteractiveInterface.UpdateSingleParams = (slave, para) => { };
            InteractiveInterface.UpdateMultParams = (slave, paras) => { };
            InteractiveInterface.LogPrinting = Console.WriteLine;

            MachPropertiesComm.GetDeviceInfo = () => drive.Identity;
            MachPropertiesComm.GetMaxSpeed = slave => drive.RatedSpeed.ToString();
            MachPropertiesComm.GetFileName = () => DateTime.Now.ToString("yyyyMMddHHmmss");
            MachPropertiesComm.ShowFilePath = path => MechanicalPropertyForm.Instance.Text = path;
            MachPropertiesComm.SetRealTimeMonitorState = state => { };
            MachPropertiesComm.SetSampData = (slave, data) => SampDatas[slave] = data;
            // Values come out in the dictionary's enumeration order, and InitFormByData renumbers
            // them 0, 1, 2, so the stored addresses are not carried over.
            MachPropertiesComm.GetMechSampData = () => new MechSampData { MechDatas = new List<SampData>(SampDatas.Values) };

            WaveformCurveComm.AddChangeRTControlsState = () => { };
            WaveformCurveComm.SetRealData = data => { };
            WaveformCurveComm.GetSaveFileName = () => DateTime.Now.ToString("yyyyMMddHHmmss");
            WaveformCurveComm.IsTestEnable = slave => false;
            WaveformCurveComm.GetDeviceInfo = () => drive.Identity;
        }

        /// <summary>
        /// Creates a default T and lets XMLFile.Read fill it from the config folder; the read's
        /// return value is not checked, so callers cannot tell a failed read apart.
        /// </summary>
        private static T Load<T>(string file) where T : new()
        {
            object o = new T();
            XMLFile.Read(ref o, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", file));
            return (T)o;
        }

        /// <summary>
        /// Requests at most 125 registers at a time and reports each chunk's size. Example: count
        /// 300 reads 125, 125 and 50 registers at start, start+125 and start+250.
        /// </summary>
        private static short[] ReadRegisters(byte slave, ushort start, ushort count, Action<int> processbarNotify)
        {
            List<short> data = new List<short>();
            while (data.Count < count)
            {
                ushort n = (ushort)Math.Min(125, count - data.Count);
                data.AddRange(Drive.Read(slave, (ushort)(start + data.Count), n));
                if (processbarNotify != null) processbarNotify(n);
            }
            return data.ToArray();
        }

        private static List<ServoParaVal> ReadParams(byte slave, List<ServoParaVal> paras)
        {
            List<ServoParaVal> result = new List<ServoParaVal>();
            foreach (ServoParaVal para in paras)
            {
                RealParaItem item = Parameters.FindParam(para.SerialNumber);
                // Register count follows bit width: 64 bits reads 4, 32 reads 2, anything else
                // reads 1.
                short[] data = Drive.Read(slave, item.ModbusAddress, (ushort)(item.BitLength == 64 ? 4 : item.BitLength == 32 ? 2 : 1));
                List<ServoParaVal> vals = ReadwriteOperation.DataProcessing(new List<RealParaItem> { item }, new List<short>(data), new List<ServoParaVal> { para });
                // Each result is tagged with the axis it was read from.
                vals.ForEach(val => val.AxisNum = slave);
                result.AddRange(vals);
            }
            return result;
        }

        private static void WriteParam(byte slave, ServoParaVal para)
        {
            RealParaItem item = Parameters.FindParam(para.SerialNumber);
            // WriteBit receives a callback that reads from this slave; the words it returns are
            // written one per register from ModbusAddress upward.
            short[] data = ReadwriteOperation.WriteBit(item, para.Value, (address, count) => Drive.Read(slave, address, (ushort)count));
            for (int i = 0; i < data.Length; i++) Drive.Write(slave, (ushort)(item.ModbusAddress + i), (ushort)data[i]);
        }
    }
}
