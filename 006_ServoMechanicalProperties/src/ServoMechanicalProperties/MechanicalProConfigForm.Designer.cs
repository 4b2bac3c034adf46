namespace ServoMechanicalProperties
{
    partial class MechanicalProConfigForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox grpTestCondition;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblTotalTime;
        private System.Windows.Forms.Label lblSignalUnit;
        private System.Windows.Forms.Label lblStartFreq;
        private System.Windows.Forms.Label lblStopFreq;
        private System.Windows.Forms.Label lblSignalaAplitude;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown nudAmplitudeTwo;
        private System.Windows.Forms.NumericUpDown nudAmplitudeOne;
        private System.Windows.Forms.NumericUpDown nudStopFreq;
        private System.Windows.Forms.ComboBox cbxSingnalUnit;
        private System.Windows.Forms.RadioButton rdoCurrentOrderOne;
        private System.Windows.Forms.RadioButton rdoSpeedOrderTwo;
        private System.Windows.Forms.RadioButton rdoCurrentOrderTwo;
        private System.Windows.Forms.RadioButton rdoSpeedOrderOne;
        private System.Windows.Forms.GroupBox grpTestMode;
        private System.Windows.Forms.SplitContainer splMode;
        private System.Windows.Forms.TextBox txtTotalTime;
        private System.Windows.Forms.TextBox txtStartFreq;
        private System.Windows.Forms.Label lblSampleIntreval;
        private System.Windows.Forms.ComboBox cbxSampleIntreval;
        private System.Windows.Forms.ProgressBar prgRead;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnEnable;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.Timer tmrEnableStatus;
        private System.Windows.Forms.GroupBox grpOperationStatus;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblAxis;
        private System.Windows.Forms.ComboBox cbxAxis;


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
        /// 设计器支持所需的方法 - 不要将此
        /// 方法的内容修改为代码编辑器。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MechanicalProConfigForm));
            this.splMode = new System.Windows.Forms.SplitContainer();
            this.rdoCurrentOrderTwo = new System.Windows.Forms.RadioButton();
            this.rdoCurrentOrderOne = new System.Windows.Forms.RadioButton();
            this.rdoSpeedOrderTwo = new System.Windows.Forms.RadioButton();
            this.rdoSpeedOrderOne = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grpOperationStatus = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.prgRead = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnEnable = new System.Windows.Forms.Button();
            this.grpTestCondition = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.nudStopFreq = new System.Windows.Forms.NumericUpDown();
            this.txtTotalTime = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nudAmplitudeTwo = new System.Windows.Forms.NumericUpDown();
            this.nudAmplitudeOne = new System.Windows.Forms.NumericUpDown();
            this.lblTotalTime = new System.Windows.Forms.Label();
            this.lblSignalUnit = new System.Windows.Forms.Label();
            this.lblStartFreq = new System.Windows.Forms.Label();
            this.lblStopFreq = new System.Windows.Forms.Label();
            this.lblSignalaAplitude = new System.Windows.Forms.Label();
            this.cbxSingnalUnit = new System.Windows.Forms.ComboBox();
            this.txtStartFreq = new System.Windows.Forms.TextBox();
            this.lblSampleIntreval = new System.Windows.Forms.Label();
            this.cbxSampleIntreval = new System.Windows.Forms.ComboBox();
            this.lblAxis = new System.Windows.Forms.Label();
            this.cbxAxis = new System.Windows.Forms.ComboBox();
            this.grpTestMode = new System.Windows.Forms.GroupBox();
            this.tmrEnableStatus = new System.Windows.Forms.Timer(this.components);
            this.splMode.Panel1.SuspendLayout();
            this.splMode.Panel2.SuspendLayout();
            this.splMode.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.grpOperationStatus.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.grpTestCondition.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStopFreq)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAmplitudeTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAmplitudeOne)).BeginInit();
            this.grpTestMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // splMode
            // 
            resources.ApplyResources(this.splMode, "splMode");
            this.splMode.Name = "splMode";
            // 
            // splMode.Panel1
            // 
            this.splMode.Panel1.Controls.Add(this.rdoCurrentOrderTwo);
            this.splMode.Panel1.Controls.Add(this.rdoCurrentOrderOne);
            // 
            // splMode.Panel2
            // 
            this.splMode.Panel2.Controls.Add(this.rdoSpeedOrderTwo);
            this.splMode.Panel2.Controls.Add(this.rdoSpeedOrderOne);
            // 
            // rdoCurrentOrderTwo
            // 
            resources.ApplyResources(this.rdoCurrentOrderTwo, "rdoCurrentOrderTwo");
            this.rdoCurrentOrderTwo.Name = "rdoCurrentOrderTwo";
            this.rdoCurrentOrderTwo.UseVisualStyleBackColor = true;
            // 
            // rdoCurrentOrderOne
            // 
            resources.ApplyResources(this.rdoCurrentOrderOne, "rdoCurrentOrderOne");
            this.rdoCurrentOrderOne.Checked = true;
            this.rdoCurrentOrderOne.Name = "rdoCurrentOrderOne";
            this.rdoCurrentOrderOne.TabStop = true;
            this.rdoCurrentOrderOne.UseVisualStyleBackColor = true;
            // 
            // rdoSpeedOrderTwo
            // 
            resources.ApplyResources(this.rdoSpeedOrderTwo, "rdoSpeedOrderTwo");
            this.rdoSpeedOrderTwo.Name = "rdoSpeedOrderTwo";
            this.rdoSpeedOrderTwo.UseVisualStyleBackColor = true;
            // 
            // rdoSpeedOrderOne
            // 
            resources.ApplyResources(this.rdoSpeedOrderOne, "rdoSpeedOrderOne");
            this.rdoSpeedOrderOne.Checked = true;
            this.rdoSpeedOrderOne.Name = "rdoSpeedOrderOne";
            this.rdoSpeedOrderOne.TabStop = true;
            this.rdoSpeedOrderOne.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.grpOperationStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.grpTestCondition, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpTestMode, 1, 0);
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // grpOperationStatus
            // 
            this.grpOperationStatus.Controls.Add(this.panel4);
            resources.ApplyResources(this.grpOperationStatus, "grpOperationStatus");
            this.grpOperationStatus.Name = "grpOperationStatus";
            this.grpOperationStatus.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.prgRead);
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Controls.Add(this.btnForward);
            this.panel4.Controls.Add(this.btnEnable);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // prgRead
            // 
            resources.ApplyResources(this.prgRead, "prgRead");
            this.prgRead.Name = "prgRead";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnForward
            // 
            resources.ApplyResources(this.btnForward, "btnForward");
            this.btnForward.Name = "btnForward";
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // btnEnable
            // 
            resources.ApplyResources(this.btnEnable, "btnEnable");
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.UseVisualStyleBackColor = true;
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            // 
            // grpTestCondition
            // 
            this.grpTestCondition.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.grpTestCondition, "grpTestCondition");
            this.grpTestCondition.Name = "grpTestCondition";
            this.tableLayoutPanel1.SetRowSpan(this.grpTestCondition, 2);
            this.grpTestCondition.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.txtTotalTime, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblTotalTime, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.lblSignalUnit, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblStartFreq, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblStopFreq, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblSignalaAplitude, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.cbxSingnalUnit, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.txtStartFreq, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblSampleIntreval, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbxSampleIntreval, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblAxis, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbxAxis, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.nudStopFreq);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // nudStopFreq
            // 
            resources.ApplyResources(this.nudStopFreq, "nudStopFreq");
            this.nudStopFreq.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nudStopFreq.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudStopFreq.Name = "nudStopFreq";
            this.nudStopFreq.Value = new decimal(new int[] {
            1500,
            0,
            0,
            0});
            // 
            // txtTotalTime
            // 
            resources.ApplyResources(this.txtTotalTime, "txtTotalTime");
            this.txtTotalTime.Name = "txtTotalTime";
            this.txtTotalTime.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.nudAmplitudeTwo);
            this.panel1.Controls.Add(this.nudAmplitudeOne);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // nudAmplitudeTwo
            // 
            resources.ApplyResources(this.nudAmplitudeTwo, "nudAmplitudeTwo");
            this.nudAmplitudeTwo.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudAmplitudeTwo.Name = "nudAmplitudeTwo";
            this.nudAmplitudeTwo.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // nudAmplitudeOne
            // 
            resources.ApplyResources(this.nudAmplitudeOne, "nudAmplitudeOne");
            this.nudAmplitudeOne.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudAmplitudeOne.Name = "nudAmplitudeOne";
            this.nudAmplitudeOne.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblTotalTime
            // 
            resources.ApplyResources(this.lblTotalTime, "lblTotalTime");
            this.lblTotalTime.Name = "lblTotalTime";
            // 
            // lblSignalUnit
            // 
            resources.ApplyResources(this.lblSignalUnit, "lblSignalUnit");
            this.lblSignalUnit.Name = "lblSignalUnit";
            // 
            // lblStartFreq
            // 
            resources.ApplyResources(this.lblStartFreq, "lblStartFreq");
            this.lblStartFreq.Name = "lblStartFreq";
            // 
            // lblStopFreq
            // 
            resources.ApplyResources(this.lblStopFreq, "lblStopFreq");
            this.lblStopFreq.Name = "lblStopFreq";
            // 
            // lblSignalaAplitude
            // 
            resources.ApplyResources(this.lblSignalaAplitude, "lblSignalaAplitude");
            this.lblSignalaAplitude.Name = "lblSignalaAplitude";
            // 
            // cbxSingnalUnit
            // 
            resources.ApplyResources(this.cbxSingnalUnit, "cbxSingnalUnit");
            this.cbxSingnalUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSingnalUnit.FormattingEnabled = true;
            this.cbxSingnalUnit.Name = "cbxSingnalUnit";
            this.cbxSingnalUnit.SelectedIndexChanged += new System.EventHandler(this.cbxSignalUnit_SelectedIndexChanged);
            // 
            // txtStartFreq
            // 
            resources.ApplyResources(this.txtStartFreq, "txtStartFreq");
            this.txtStartFreq.Name = "txtStartFreq";
            this.txtStartFreq.ReadOnly = true;
            // 
            // lblSampleIntreval
            // 
            resources.ApplyResources(this.lblSampleIntreval, "lblSampleIntreval");
            this.lblSampleIntreval.Name = "lblSampleIntreval";
            // 
            // cbxSampleIntreval
            // 
            resources.ApplyResources(this.cbxSampleIntreval, "cbxSampleIntreval");
            this.cbxSampleIntreval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSampleIntreval.FormattingEnabled = true;
            this.cbxSampleIntreval.Name = "cbxSampleIntreval";
            this.cbxSampleIntreval.SelectedIndexChanged += new System.EventHandler(this.cbxSampleInterval_SelectedIndexChanged);
            // 
            // lblAxis
            // 
            resources.ApplyResources(this.lblAxis, "lblAxis");
            this.lblAxis.Name = "lblAxis";
            // 
            // cbxAxis
            // 
            resources.ApplyResources(this.cbxAxis, "cbxAxis");
            this.cbxAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAxis.FormattingEnabled = true;
            this.cbxAxis.Name = "cbxAxis";
            // 
            // grpTestMode
            // 
            this.grpTestMode.Controls.Add(this.splMode);
            resources.ApplyResources(this.grpTestMode, "grpTestMode");
            this.grpTestMode.Name = "grpTestMode";
            this.grpTestMode.TabStop = false;
            // 
            // tmrEnableStatus
            // 
            this.tmrEnableStatus.Tick += new System.EventHandler(this.tmrEnableStatus_Tick);
            // 
            // MechanicalProConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MechanicalProConfigForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MechanicalProConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.MechanicalProConfigForm_Load);
            this.splMode.Panel1.ResumeLayout(false);
            this.splMode.Panel1.PerformLayout();
            this.splMode.Panel2.ResumeLayout(false);
            this.splMode.Panel2.PerformLayout();
            this.splMode.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grpOperationStatus.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.grpTestCondition.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudStopFreq)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudAmplitudeTwo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAmplitudeOne)).EndInit();
            this.grpTestMode.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
