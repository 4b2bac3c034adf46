namespace ServoMechanicalProperties
{
    partial class PoleZeroForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoleZeroForm));
            this.tabPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pol = new CurveTesst.PoleZeroDiagram();
            this.tabPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPanel
            // 
            this.tabPanel.ColumnCount = 3;
            this.tabPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tabPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tabPanel.Controls.Add(this.pol, 0, 0);
            this.tabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanel.Location = new System.Drawing.Point(0, 0);
            this.tabPanel.Name = "tabPanel";
            this.tabPanel.RowCount = 3;
            this.tabPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tabPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tabPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tabPanel.Size = new System.Drawing.Size(1318, 568);
            this.tabPanel.TabIndex = 0;
            // 
            // pol
            // 
            this.pol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pol.Location = new System.Drawing.Point(3, 3);
            this.pol.Name = "pol";
            this.tabPanel.SetRowSpan(this.pol, 3);
            this.pol.Size = new System.Drawing.Size(1312, 562);
            this.pol.TabIndex = 0;
            // 
            // PoleZeroForm
            // 
            this.ClientSize = new System.Drawing.Size(1318, 568);
            this.Controls.Add(this.tabPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PoleZeroForm";
            this.Text = "滤波器配置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PoleZeroForm_FormClosing);
            this.tabPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tabPanel;
        private CurveTesst.PoleZeroDiagram pol;
    }
}
