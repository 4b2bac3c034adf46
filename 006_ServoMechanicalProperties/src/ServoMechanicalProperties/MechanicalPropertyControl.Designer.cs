namespace ServoMechanicalProperties
{
    partial class MechanicalPropertyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MechanicalPropertyControl));
            this.gain = new ZedGraph.ZedGraphControl();
            this.phase = new ZedGraph.ZedGraphControl();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.lblState = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFreq = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxNotchfilter = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtDamping = new System.Windows.Forms.TextBox();
            this.txtBandwidth = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnErase = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnPoleZero = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.gaintbx = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.freqtbx = new System.Windows.Forms.TextBox();
            this.lastFreqtbx = new System.Windows.Forms.TextBox();
            this.lastGaintbx = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.lastCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.phasetbx = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lastPhasetbx = new System.Windows.Forms.TextBox();
            this.lastFreq = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.smoothNumer = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smoothNumer)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gain
            // 
            resources.ApplyResources(this.gain, "gain");
            this.gain.IsShowPointValues = true;
            this.gain.Name = "gain";
            this.gain.Resize += new System.EventHandler(this.zedGraph_Resize);
            this.gain.ScrollGrace = 0D;
            this.gain.ScrollMaxX = 0D;
            this.gain.ScrollMaxY = 0D;
            this.gain.ScrollMaxY2 = 0D;
            this.gain.ScrollMinX = 0D;
            this.gain.ScrollMinY = 0D;
            this.gain.ScrollMinY2 = 0D;
            // 
            // phase
            // 
            resources.ApplyResources(this.phase, "phase");
            this.phase.IsShowPointValues = true;
            this.phase.Name = "phase";
            this.phase.Resize += new System.EventHandler(this.zedGraph_Resize);
            this.phase.ScrollGrace = 0D;
            this.phase.ScrollMaxX = 0D;
            this.phase.ScrollMaxY = 0D;
            this.phase.ScrollMaxY2 = 0D;
            this.phase.ScrollMinX = 0D;
            this.phase.ScrollMinY = 0D;
            this.phase.ScrollMinY2 = 0D;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.groupBox5, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel3, 2);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tableLayoutPanel7);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.lblState, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.label5, 0, 2);
            this.tableLayoutPanel7.Controls.Add(this.txtFreq, 1, 2);
            this.tableLayoutPanel7.Controls.Add(this.label6, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.cbxNotchfilter, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.label8, 0, 3);
            this.tableLayoutPanel7.Controls.Add(this.txtDamping, 1, 3);
            this.tableLayoutPanel7.Controls.Add(this.txtBandwidth, 1, 4);
            this.tableLayoutPanel7.Controls.Add(this.label9, 0, 4);
            this.tableLayoutPanel7.Controls.Add(this.panel1, 1, 5);
            this.tableLayoutPanel7.Controls.Add(this.btnPoleZero, 0, 6);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // lblState
            // 
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.Name = "lblState";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtFreq
            // 
            resources.ApplyResources(this.txtFreq, "txtFreq");
            this.txtFreq.Name = "txtFreq";
            this.txtFreq.ShortcutsEnabled = false;
            this.txtFreq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFreq_KeyDown);
            this.txtFreq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFreq_KeyPress);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbxNotchfilter
            // 
            resources.ApplyResources(this.cbxNotchfilter, "cbxNotchfilter");
            this.cbxNotchfilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxNotchfilter.FormattingEnabled = true;
            this.cbxNotchfilter.Name = "cbxNotchfilter";
            this.cbxNotchfilter.SelectedIndexChanged += new System.EventHandler(this.cbxNotchfilter_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // txtDamping
            // 
            resources.ApplyResources(this.txtDamping, "txtDamping");
            this.txtDamping.Name = "txtDamping";
            // 
            // txtBandwidth
            // 
            resources.ApplyResources(this.txtBandwidth, "txtBandwidth");
            this.txtBandwidth.Name = "txtBandwidth";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnErase, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnWrite, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // btnErase
            // 
            resources.ApplyResources(this.btnErase, "btnErase");
            this.btnErase.Name = "btnErase";
            this.btnErase.UseVisualStyleBackColor = true;
            this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
            // 
            // btnWrite
            // 
            resources.ApplyResources(this.btnWrite, "btnWrite");
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnPoleZero
            // 
            this.tableLayoutPanel7.SetColumnSpan(this.btnPoleZero, 2);
            resources.ApplyResources(this.btnPoleZero, "btnPoleZero");
            this.btnPoleZero.Name = "btnPoleZero";
            this.btnPoleZero.UseVisualStyleBackColor = true;
            this.btnPoleZero.Click += new System.EventHandler(this.btnPoleZero_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.checkBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lastCheckBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox4
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox4, 2);
            this.groupBox4.Controls.Add(this.tableLayoutPanel6);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.gaintbx, 1, 2);
            this.tableLayoutPanel6.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.freqtbx, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.lastFreqtbx, 2, 1);
            this.tableLayoutPanel6.Controls.Add(this.lastGaintbx, 2, 2);
            this.tableLayoutPanel6.Controls.Add(this.label10, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.label11, 2, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // gaintbx
            // 
            resources.ApplyResources(this.gaintbx, "gaintbx");
            this.gaintbx.Name = "gaintbx";
            this.gaintbx.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // freqtbx
            // 
            resources.ApplyResources(this.freqtbx, "freqtbx");
            this.freqtbx.Name = "freqtbx";
            this.freqtbx.ReadOnly = true;
            // 
            // lastFreqtbx
            // 
            resources.ApplyResources(this.lastFreqtbx, "lastFreqtbx");
            this.lastFreqtbx.Name = "lastFreqtbx";
            this.lastFreqtbx.ReadOnly = true;
            // 
            // lastGaintbx
            // 
            resources.ApplyResources(this.lastGaintbx, "lastGaintbx");
            this.lastGaintbx.Name = "lastGaintbx";
            this.lastGaintbx.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // lastCheckBox
            // 
            resources.ApplyResources(this.lastCheckBox, "lastCheckBox");
            this.lastCheckBox.Name = "lastCheckBox";
            this.lastCheckBox.UseVisualStyleBackColor = true;
            this.lastCheckBox.Click += new System.EventHandler(this.lastCheckBox_Click);
            // 
            // groupBox3
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox3, 2);
            this.groupBox3.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.textBox1, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.phasetbx, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.lastPhasetbx, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.lastFreq, 2, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // phasetbx
            // 
            resources.ApplyResources(this.phasetbx, "phasetbx");
            this.phasetbx.Name = "phasetbx";
            this.phasetbx.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lastPhasetbx
            // 
            resources.ApplyResources(this.lastPhasetbx, "lastPhasetbx");
            this.lastPhasetbx.Name = "lastPhasetbx";
            this.lastPhasetbx.ReadOnly = true;
            // 
            // lastFreq
            // 
            resources.ApplyResources(this.lastFreq, "lastFreq");
            this.lastFreq.Name = "lastFreq";
            this.lastFreq.ReadOnly = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.smoothNumer);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // smoothNumer
            // 
            resources.ApplyResources(this.smoothNumer, "smoothNumer");
            this.smoothNumer.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.smoothNumer.Name = "smoothNumer";
            this.smoothNumer.Value = new decimal(new int[] {8, 0, 0, 0});
            this.smoothNumer.ValueChanged += new System.EventHandler(this.smoothNumer_ValueChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.phase, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gain, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // MechanicalPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MechanicalPropertyControl";
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.smoothNumer)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private ZedGraph.ZedGraphControl gain;
        private ZedGraph.ZedGraphControl phase;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown smoothNumer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox gaintbx;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox freqtbx;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox phasetbx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtFreq;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbxNotchfilter;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtDamping;
        private System.Windows.Forms.TextBox txtBandwidth;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button btnErase;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnPoleZero;
        private System.Windows.Forms.TextBox lastFreqtbx;
        private System.Windows.Forms.TextBox lastGaintbx;
        private System.Windows.Forms.TextBox lastPhasetbx;
        private System.Windows.Forms.TextBox lastFreq;
        private System.Windows.Forms.CheckBox lastCheckBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
    }
}
