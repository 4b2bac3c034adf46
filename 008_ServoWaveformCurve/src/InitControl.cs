/*
 * Fills the waveform window's combo boxes through the InitCombox extension. Channel boxes get the
 * "no sampling" entry plus the channel codes read from the sampling register file. Axis boxes get
 * Y1 to Y4, and station boxes get one entry per axis reported by the interface.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoWaveformCurve
{
    public static class InitControl
    {
        /// <summary>
        /// 通道下拉项：不采样（0）和SampRegVal.xml中的采样通道
        /// </summary>
        public static List<ItemStruct> GetChannelConfigItems()
        {
            RealRegConfig regs = new RealRegConfig();
            regs.ReadSampRegs();
            // The "no sampling" entry stays first with value 0, which the monitor treats as an
            // unused channel. Each serial's CombReg entries follow in file order.
            List<ItemStruct> items = new List<ItemStruct> { new ItemStruct(Lang.Tr("不采样"), 0) };
            regs.Serials.ForEach(serial => items.AddRange(serial.CombReg));
            return items;
        }

        public static void InitAllComboBox(List<ComboBox> channels)
        {
            // The register file is read once, and the one list is shared by every channel box.
            List<ItemStruct> items = GetChannelConfigItems();
            channels.ForEach(channel => channel.InitCombox(items));
        }

        public static void InitDisplayAxis(List<ComboBox> displayAxis)
        {
            // Displays are 1-based (Y1 to Y4) while the values are the axis indexes 0 to 3.
            displayAxis.ForEach(axis => axis.InitCombox(Enumerable.Range(0, 4).Select(i => new ItemStruct($"Y{i + 1}", i))));
        }

        public static void InitStationNo(List<ComboBox> stationNo)
        {
            // The label adds one to the address, but the value keeps the raw slave address that
            // monitoring compares with.
            List<ItemStruct> items = InteractiveInterface.GetAxisCount().ConvertAll(slaveAdd => new ItemStruct($"{Lang.Tr("轴")}{slaveAdd + 1}", slaveAdd));
            stationNo.ForEach(station => station.InitCombox(items));
        }
    }
}
