/*
 * Hosts one tab per servo axis, each holding a MechanicalPropertyControl, and moves sampled
 * mechanical-property data between the drive, .svp files and those tabs. On Load it builds one
 * MechanicalProConfig per address from GetAxisCount, then either shows the data returned by
 * MachPropertiesComm.GetMechSampData (when IsOpenFile reports true) or shows the fresh configs.
 * Opening a file goes through MechUtility.OpenFile and then InitFormByData, which rebuilds the
 * tabs from the file with positional addresses. Saving writes the live configs, and measuring runs
 * MechanicalProConfigForm on them, processes the chosen axis and rebuilds every tab through
 * InitFormShow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using Utility.ServoDataStructure;

namespace ServoMechanicalProperties
{  
    using WeifenLuo.WinFormsUI.Docking;

    public partial class MechanicalPropertyForm : DockContent
    {
        /// <summary>
        /// Shared instance; Instance creates a new form when none exists yet or when the previous
        /// one has been disposed.
        /// </summary>
        private static MechanicalPropertyForm _mInstance;
        public static MechanicalPropertyForm Instance
        {
            get
            {
                if (null == _mInstance || _mInstance.IsDisposed)
                {
                    _mInstance = new MechanicalPropertyForm();
                }

                return _mInstance;
            }
        }
        /// <summary>
        /// One config per axis, index-aligned with _slaveAdds and replaced on every Load; Save and
        /// measurement work on this list.
        /// </summary>
        private List<MechanicalProConfig> _mechanicalPro=new List<MechanicalProConfig>();
        /// <summary>
        /// Invokes the delegate while the object is being constructed, so GetAxisCount must already
        /// be assigned (Program.Start does this before Instance is first read); a null delegate
        /// throws here.
        /// </summary>
        private List<byte> _slaveAdds = Utility.InteractiveInterface.GetAxisCount.Invoke();

        /// <summary>
        /// Controls shown in tab order, so _mechanicalProperty[i] sits on TabPages[i]; InitFormShow
        /// rebuilds it and callers then run SmoothNumer on each entry.
        /// </summary>
        private readonly List<MechanicalPropertyControl> _mechanicalProperty;
        public MechanicalPropertyForm()
        {
            InitializeComponent();
            _mechanicalProperty = new List<MechanicalPropertyControl>();
            // The designer sets DrawMode to OwnerDrawFixed, so tab headers appear only through
            // this handler.
            tabControl1.DrawItem += Util.TabControlDrawItem;
        }

        private void MechanicalPropertyForm_Load(object sender, EventArgs e)
        {
            _mechanicalPro =new List<MechanicalProConfig>();
            _slaveAdds.ForEach(slaveAdd => _mechanicalPro.Add(new MechanicalProConfig(slaveAdd)));
            // Both delegates are null-checked before IsOpenFile is invoked; if either is
            // unassigned or IsOpenFile returns false, the empty per-axis tabs are shown.
            if (Utility.InteractiveInterface.IsOpenFile != null && MachPropertiesComm.GetMechSampData != null && Utility.InteractiveInterface.IsOpenFile.Invoke())
            {
                InitFormByData(MachPropertiesComm.GetMechSampData());
            }
            else
            {
                InitFormShow(_mechanicalPro, _slaveAdds);
            }
        }
        private void tsbtnOpen_Click(object sender, EventArgs e)
        {
            string filePath;
            using (OpenFileDialog openFileDialog = new OpenFileDialog() {Filter = @"SVP|*.svp"})
            {
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                filePath = openFileDialog.FileName;
            }

            MechSampData data;
            int version;
            // OpenFile shows its own message on failure, so this only returns; the version it
            // reports is not used here.
            if (!MechUtility.OpenFile(filePath, out data, out version))
            {
                return;
            }
            else
            {
                // The path is shown first (Program routes it to this form's caption), then the
                // tabs are rebuilt from the file.
                MachPropertiesComm.ShowFilePath(filePath);
                InitFormByData(data);
            }
        }

        private void tsbtnSave_Click(object sender, EventArgs e)
        {
            // TrueForAll returns true on an empty list. So with no axes, or with every axis
            // reporting IsDataEmpty, nothing is written.
            if (_mechanicalPro.TrueForAll(o => o.SamplingData.IsDataEmpty()))
            {
                Util.ShowInfoMsg(Lang.Tr("当前无可保存的数据！"));
                return;
            }

            string filePath;
            using (SaveFileDialog saveFileDialog=new SaveFileDialog(){Filter = @"SVP|*.svp", FileName = MachPropertiesComm.GetFileName()})
            {
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                filePath = saveFileDialog.FileName;
            }
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            // One axis is written as a bare SampData and several as a MechSampData list;
            // MechUtility.OpenFile reads both shapes by trying the single form first.
            if (_mechanicalPro.Count == 1)
            {
                XMLFile.Write(_mechanicalPro[0].SamplingData, filePath);
            }
            else
            {
                XMLFile.Write(new MechSampData() { MechDatas = _mechanicalPro.ConvertAll<SampData>(o => o.SamplingData) }, filePath);
            }

        }

        private void tsbtnDetermination_Click(object sender, EventArgs e)
        {
            // Measurement needs an open port; offline only an info message appears.
            if (InteractiveInterface.IsSerialPortOpen.Invoke())
            {
                // The dialog receives the same list object as _mechanicalPro, not a copy.
                MechanicalProConfigForm configForm=new MechanicalProConfigForm(_mechanicalPro);
                if (configForm.ShowDialog() == DialogResult.OK)
                {
                    int i = configForm.SelectedAxisIndex;
                    // SelectedAxisIndex -1 means no axis was chosen; the other checks keep i
                    // within both index-aligned lists.
                    if (i != -1 && i < _slaveAdds.Count && i<_mechanicalPro.Count)
                    {
                        byte addr = _slaveAdds[i];
                        // The data is handed over before processing; in Program this stores it per
                        // address so a later Load can read it back through GetMechSampData.
                        MachPropertiesComm.SetSampData(addr, _mechanicalPro[i].SamplingData);
                        _mechanicalPro[i].DataProcess(true);
                        // Every tab is rebuilt, not just the measured one, and SmoothNumer then
                        // runs on each new control.
                        InitFormShow(_mechanicalPro, _slaveAdds);
                        _mechanicalProperty.ForEach(control => control.SmoothNumer());
                    }
                }
                configForm.Dispose();
            }
            else
            {
                Util.ShowInfoMsg(Lang.Tr("离线状态无法进行此操作。"));
            }
        }

        

        private void InitFormShow(List<MechanicalProConfig> configs, List<byte> slaveAddrs)
        {
            // Both are cleared together so controls and tab pages stay index-aligned.
            _mechanicalProperty.Clear();
            tabControl1.TabPages.Clear();
            // slaveAddrs must hold at least configs.Count entries; the tab title adds one to the
            // address, so address 0 appears as Axis-1.
            for (int i = 0; i < configs.Count; i++)
            {
                MechanicalPropertyControl mechanicalPropertyControl = new MechanicalPropertyControl() { Dock = DockStyle.Fill };
                tabControl1.TabPages.Add(string.Format("Axis-{0}", slaveAddrs[i] + 1));
                tabControl1.TabPages[i].Controls.Add(mechanicalPropertyControl);
                tabControl1.TabPages[i].Padding = new Padding(0);
                mechanicalPropertyControl.InitForm(configs[i], slaveAddrs[i]);
                _mechanicalProperty.Add(mechanicalPropertyControl);
            }
        }
        /// <summary>
        /// Builds its own config and address lists from m and shows them; _mechanicalPro is left as
        /// it was. A null m or null MechDatas yields no tabs.
        /// </summary>
        private void InitFormByData(MechSampData m)
        {
            List<MechanicalProConfig> configs = new List<MechanicalProConfig>();
            List<byte> slaveAddrs = new List<byte>();
            if (null != m && null != m.MechDatas)
            {
                // Addresses come from list position (0, 1, 2 ...), not from the drive's axis list.
                for (byte i = 0; i < m.MechDatas.Count; i++)
                {
                    MechanicalProConfig tmpConfig= new MechanicalProConfig(i){SamplingData = m.MechDatas[i]};
                    // Empty entries still get a tab but skip processing; others run
                    // SaveDataProcess and then DataProcess(false), whereas measurement calls
                    // DataProcess(true).
                    if (!tmpConfig.SamplingData.IsDataEmpty())
                    {
                        tmpConfig.SaveDataProcess();
                        tmpConfig.DataProcess(false);
                    }
                    configs.Add(tmpConfig);
                    slaveAddrs.Add(i);
                }
            }
            InitFormShow(configs, slaveAddrs);
            _mechanicalProperty.ForEach(control => control.SmoothNumer());
        }
    }

    /// <summary>
    /// Static .svp loaders; on failure each shows a message box and returns false, with the out
    /// value left as a freshly created empty object.
    /// </summary>
    public class MechUtility
    {
        /// <summary>
        /// A null MechDatas after ReadFile counts as an unreadable file; a list whose entries are
        /// all empty is rejected as bad data.
        /// </summary>
        public static bool OpenMultFile(string filepath, out MechSampData data)
        {           
            data=new MechSampData();
            MechSampData tmpData = new MechSampData();
            tmpData.ReadFile(filepath);
            if (null == tmpData.MechDatas)
            {
               Util.ShowInfoMsg(Lang.Tr("当前软件伺服类型无法打开该文件"));
                return false;
            }
            if (tmpData.MechDatas.TrueForAll(o => o.IsDataEmpty()))
            {
                Util.ShowErrMsg(Lang.Tr("该图表数据格式不正确，请重新选择文件！"));
                return false;
            }
           data = tmpData;
            return true;
        }
        /// <summary>
        /// Reads a single-axis file through XMLFile.Read; a failed read and an empty result show
        /// different messages.
        /// </summary>
        public static bool OpenSingleFile(string filepath, out SampData data)
        {
            data = new SampData();
            object tmpData = new SampData();
            if (!XMLFile.Read(ref tmpData, filepath))
            {
                Util.ShowInfoMsg(Lang.Tr("当前软件伺服类型无法打开该文件"));
                return false;
            }
            if (((SampData)tmpData).IsDataEmpty())
            {
                Util.ShowErrMsg(Lang.Tr("该图表数据格式不正确，请重新选择文件！"));
                return false;
            }
            data = (SampData) tmpData;
            return true;
        }

        /// <summary>
        /// Tries the single-axis form first and falls back to the multi-axis reader without a
        /// message. Example: a three-axis file fails the first read, loads three entries and sets
        /// ver to 2; a single-axis file is wrapped in a one-entry MechSampData with ver 0.
        /// </summary>
        public static bool OpenFile(string filepath, out MechSampData data,out int ver)
        {
            data = new MechSampData();
            ver = 0;
            object tmpSamData=new SampData();
            if (!XMLFile.Read(ref tmpSamData, filepath))
            {
                MechSampData tmpData =new MechSampData();
                tmpData.ReadFile(filepath);
                // A null list and an all-empty list are both reported as a bad format.
                if (tmpData.MechDatas == null || tmpData.MechDatas.TrueForAll(o => o.IsDataEmpty()))
                {
                    Util.ShowErrMsg(Lang.Tr("该图表数据格式不正确，请重新选择文件！"));
                    return false;
                }
                ver = tmpData.MechDatas.Count - 1;
                data = tmpData;
                return true;
            }
            if (((SampData)tmpSamData).IsDataEmpty())
            {
                Util.ShowErrMsg(Lang.Tr("该图表数据格式不正确，请重新选择文件！"));
                return false;
            }
            data = new MechSampData() { MechDatas = new List<SampData>() { (SampData)tmpSamData}};
            return true;
        }
    }
}
