/*
 * Shows a pole-zero diagram beside five resonance-suppression filter panels for the axis in the
 * static SlaveAdd, and keeps the diagram's values in MechanicalPropertyControl._poleZero between
 * openings. SlaveAdd must be set before the form is constructed, because the constructor reads it
 * through InitForm; closing copies the diagram's values back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Utility.ServoDataStructure;

namespace ServoMechanicalProperties
{
    public partial class PoleZeroForm : Form
    {
        private static PoleZeroForm _mInstance;
        /// <summary>
        /// The four lists are index-aligned: entry i of each names the parameters for filter i+1,
        /// and InitForm reads five entries from each.
        /// </summary>
        private readonly List<string> _resonanceFilter = new List<string> { "P2-69.0", "P2-69.1", "P2-69.3", "P2-70.0", "P2-70.1" };
        private readonly List<string> _resonanceFilterFre = new List<string> { "P2-71", "P2-74", "P2-77", "P2-80", "P2-83" };
        private readonly List<string> _resonanceBandwidth = new List<string> { "P2-72", "P2-75", "P2-78", "P2-81", "P2-84" };
        private readonly List<string> _resonanceDepth = new List<string> { "P2-73", "P2-76", "P2-79", "P2-82", "P2-85" };
        private List<ResonanceSuppressionFilter> _listRes = new List<ResonanceSuppressionFilter>();
        internal static byte SlaveAdd;
        public PoleZeroForm()
        {
            InitializeComponent();
            Text = Lang.Tr("滤波器配置");
            InitForm();
        }

        public void InitForm()
        {
           
            pol._slaveAdd = SlaveAdd;
            pol.InitForm(MechanicalPropertyControl._poleZero);
            // Filters fill columns 1 and 2 row by row: i=0 goes to (1,0), 1 to (2,0), 2 to (1,1),
            // 3 to (2,1), 4 to (1,2); column 0 holds the diagram spanning all three rows.
            for (int i = 0; i < 5; i++)
            {
                ResonanceSuppressionFilter res = new ResonanceSuppressionFilter();
                res.InitForm(SlaveAdd, _resonanceFilter[i], _resonanceFilterFre[i],
                    _resonanceBandwidth[i], _resonanceDepth[i], Lang.Tr("共振抑制滤波器") + (i + 1));
                res.Parent = tabPanel;
                res.Dock = DockStyle.Fill;
                tabPanel.Controls.Add(res, 1 + i % 2, i / 2);
                _listRes.Add(res);
            }
        }

        public static PoleZeroForm Instance
        {
            get
            {
                if (null == _mInstance || _mInstance.IsDisposed)
                {
                    _mInstance = new PoleZeroForm();
                }

                return _mInstance;
            }
            set { _mInstance = value; }
        }

        private void PoleZeroForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            double[] poleZero = pol.GetPoleZero();
            // A null result keeps the previously stored values.
            if (null != poleZero)
            {
                MechanicalPropertyControl._poleZero = poleZero;
            }
        }
    }
}
