/*
 * Dialog for choosing which sections of a PLC file are downloaded in expert mode. The caller runs
 * CheckFileSecInfo first, which reads the file's sections and gives each a display name. The
 * form's Load then fills the checked list from that list, ticking the sections in
 * PLCFile.ExpertModeDownloadLst, or by default every section except 0 and 3. Closing with OK
 * copies the ticked section values into SelectedSecLst in list order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelteTor.WinForms
{
    public class PLCExpertConfigForm : Form
    {
        /// <summary>
        /// Stays null until the dialog closes with OK; Cancel leaves it as it was.
        /// </summary>
        public List<int> SelectedSecLst;
        private List<Common.ItemStruct> _secLst;
        private string _file;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PLCExpertConfigForm(string file)
        {
            InitializeComponent();
            _file = file;
        }
        private void PLCExpertConfigForm_Load(object sender, EventArgs e)
        {
            InitClbx();
        }

        /// <summary>
        /// Fails with the expert-mode error when the section read fails, the count is below 2, or
        /// anything throws, such as a description pair without a colon, a repeated number, or
        /// section data that is not a List of SecInfo_V2.
        /// </summary>
        public bool CheckFileSecInfo(out string errMsg)
        {
            errMsg = "";
            int altSecCount;
            object secData;
            try
            {
                UpdateProgress.UpdateErr err = UpdateProgress.PLCUpdate.PLCFile.GetSysFileSecs(_file, out altSecCount, out secData);
                if (err != UpdateProgress.UpdateErr.NoErr || altSecCount < 2)
                {
                    errMsg = Common.MultiLanguage.ErrString(UpdateProgress.UpdateErr.UnSupportExpertMode);
                    return false;
                }
                Dictionary<uint, string> dictDesc = new Dictionary<uint, string>();
                // PLC_SecDescription holds comma-separated number:name pairs, e.g. "1:A,2:B" maps
                // section 1 to "A"; a section without an entry shows its number, as "Sec:5".
                string[] strName = Common.Appconfig.PLC_SecDescription.Split(',');
                foreach (var item in strName)
                {
                    var kv = item.Split(':');
                    dictDesc.Add(uint.Parse(kv[0]),kv[1]);
                }
                List<Data.SecInfo_V2> lst = secData as List<Data.SecInfo_V2>;
   
                _secLst = new List<Common.ItemStruct>();
                lst.ForEach(s => {
                    string sectionName;
                    if (!dictDesc.TryGetValue(s.SecDescript ,out sectionName))
                        sectionName = s.SecDescript.ToString();
                    _secLst.Add(new Common.ItemStruct()
                    {
                        Name="Sec:" + sectionName,
                        Value=s.SecDescript
                    });
                });
            }
            catch
            {
                errMsg = Common.MultiLanguage.ErrString( UpdateProgress.UpdateErr.UnSupportExpertMode);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs _secLst from a successful CheckFileSecInfo; adding items in list order is what
        /// lets index i map back to _secLst[i] when the form closes.
        /// </summary>
        private void InitClbx()
        {
            clbx.Items.Clear();

            _secLst.ForEach(item => {
                clbx.Items.Add(item);
            });

            for (int i = 0; i < _secLst.Count; i++)
            {
                var item = _secLst[i];
                int secVal = int.Parse(item.Value.ToString());

                // Without an earlier selection, sections 0 and 3 start unticked and the rest
                // ticked; otherwise only the sections in that list are ticked.
                if (UpdateProgress.PLCUpdate.PLCFile.ExpertModeDownloadLst == null)
                {
                    if (secVal == 0 || secVal == 3)
                        clbx.SetItemChecked(i, false);
                    else
                        clbx.SetItemChecked(i, true);
                }
                else
                {
                    if (!UpdateProgress.PLCUpdate.PLCFile.ExpertModeDownloadLst.Exists(s => s == secVal))
                        clbx.SetItemChecked(i, false);
                    else
                        clbx.SetItemChecked(i, true);
                }
            }

        }

        /// <summary>
        /// Runs on every close, but only OK rebuilds the list; Value is read through its string
        /// form, as in InitClbx.
        /// </summary>
        private void PLCExpertConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(this.DialogResult == DialogResult.OK)
            {
                SelectedSecLst = new List<int>();
                for (int i = 0; i < clbx.Items.Count; i++)
                {
                    if (clbx.GetItemChecked(i))
                    {
                        Common.ItemStruct item = this._secLst[i];
                        int secVal = int.Parse(item.Value.ToString());
                        SelectedSecLst.Add(secVal);
                    }
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gbx1 = new System.Windows.Forms.GroupBox();
            this.clbx = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel1.Controls.Add(this.gbx1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(256, 185);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // gbx1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.gbx1, 3);
            this.gbx1.Controls.Add(this.clbx);
            this.gbx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbx1.Location = new System.Drawing.Point(3, 3);
            this.gbx1.Name = "gbx1";
            this.gbx1.Size = new System.Drawing.Size(250, 150);
            this.gbx1.TabIndex = 0;
            this.gbx1.TabStop = false;
            this.gbx1.Text = "下载段设置";
            // 
            // clbx
            // 
            this.clbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbx.FormattingEnabled = true;
            this.clbx.Location = new System.Drawing.Point(3, 17);
            this.clbx.Name = "clbx";
            this.clbx.Size = new System.Drawing.Size(244, 130);
            this.clbx.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(97, 159);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(178, 159);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PLCExpertConfigForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(256, 185);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PLCExpertConfigForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "专家配置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PLCExpertConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.PLCExpertConfigForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gbx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox gbx1;
        private Button btnOK;
        private Button btnCancel;
        private CheckedListBox clbx;
        #endregion
    }
}
