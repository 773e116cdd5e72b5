namespace SCFilterDesigner
{
    partial class frmMain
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

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportPlotDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sCCircuitDesignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbAnalog = new System.Windows.Forms.GroupBox();
            this.lblFilterType = new System.Windows.Forms.Label();
            this.cbFilterType = new System.Windows.Forms.ComboBox();
            this.lblCoeffType = new System.Windows.Forms.Label();
            this.cbCoeffType = new System.Windows.Forms.ComboBox();
            this.lblOrder = new System.Windows.Forms.Label();
            this.nudOrder = new System.Windows.Forms.NumericUpDown();
            this.lblRipple = new System.Windows.Forms.Label();
            this.tbRipple = new System.Windows.Forms.TextBox();
            this.lblBandwidth = new System.Windows.Forms.Label();
            this.tbBandwidth = new System.Windows.Forms.TextBox();
            this.lblFc = new System.Windows.Forms.Label();
            this.tbFc = new System.Windows.Forms.TextBox();
            this.lblFs = new System.Windows.Forms.Label();
            this.tbFs = new System.Windows.Forms.TextBox();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.lbAnalogStages = new System.Windows.Forms.ListBox();
            this.pgAnalogStage = new System.Windows.Forms.PropertyGrid();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.gbAnalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOrder)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.windowToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.exportPlotDataToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "&Save...";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // exportPlotDataToolStripMenuItem
            // 
            this.exportPlotDataToolStripMenuItem.Name = "exportPlotDataToolStripMenuItem";
            this.exportPlotDataToolStripMenuItem.Text = "&Export Plot Data...";
            this.exportPlotDataToolStripMenuItem.Click += new System.EventHandler(this.exportPlotDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sCCircuitDesignToolStripMenuItem,
            this.plotToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Text = "&Window";
            // 
            // sCCircuitDesignToolStripMenuItem
            // 
            this.sCCircuitDesignToolStripMenuItem.Name = "sCCircuitDesignToolStripMenuItem";
            this.sCCircuitDesignToolStripMenuItem.Text = "SC Circuit Design";
            this.sCCircuitDesignToolStripMenuItem.Click += new System.EventHandler(this.sCCircuitDesignToolStripMenuItem_Click);
            // 
            // plotToolStripMenuItem
            // 
            this.plotToolStripMenuItem.Name = "plotToolStripMenuItem";
            this.plotToolStripMenuItem.Text = "Plot";
            this.plotToolStripMenuItem.Click += new System.EventHandler(this.plotToolStripMenuItem_Click);
            // 
            // gbAnalog
            // 
            this.gbAnalog.Controls.Add(this.lblFilterType);
            this.gbAnalog.Controls.Add(this.cbFilterType);
            this.gbAnalog.Controls.Add(this.lblCoeffType);
            this.gbAnalog.Controls.Add(this.cbCoeffType);
            this.gbAnalog.Controls.Add(this.lblOrder);
            this.gbAnalog.Controls.Add(this.nudOrder);
            this.gbAnalog.Controls.Add(this.lblRipple);
            this.gbAnalog.Controls.Add(this.tbRipple);
            this.gbAnalog.Controls.Add(this.lblBandwidth);
            this.gbAnalog.Controls.Add(this.tbBandwidth);
            this.gbAnalog.Controls.Add(this.lblFc);
            this.gbAnalog.Controls.Add(this.tbFc);
            this.gbAnalog.Controls.Add(this.lblFs);
            this.gbAnalog.Controls.Add(this.tbFs);
            this.gbAnalog.Controls.Add(this.btnCalculate);
            this.gbAnalog.Controls.Add(this.lbAnalogStages);
            this.gbAnalog.Controls.Add(this.pgAnalogStage);
            this.gbAnalog.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbAnalog.Location = new System.Drawing.Point(0, 24);
            this.gbAnalog.Name = "gbAnalog";
            this.gbAnalog.Size = new System.Drawing.Size(320, 737);
            this.gbAnalog.TabIndex = 1;
            this.gbAnalog.TabStop = false;
            this.gbAnalog.Text = "Analog Filter";
            // 
            // lblFilterType
            // 
            this.lblFilterType.AutoSize = true;
            this.lblFilterType.Location = new System.Drawing.Point(12, 25);
            this.lblFilterType.Name = "lblFilterType";
            this.lblFilterType.TabIndex = 0;
            this.lblFilterType.Text = "Filter Type";
            // 
            // cbFilterType
            // 
            this.cbFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterType.Items.AddRange(new object[] {
            SCFilterDesigner.FilterType.LowPass,
            SCFilterDesigner.FilterType.HighPass,
            SCFilterDesigner.FilterType.BandPass,
            SCFilterDesigner.FilterType.Notch});
            this.cbFilterType.Location = new System.Drawing.Point(120, 22);
            this.cbFilterType.Name = "cbFilterType";
            this.cbFilterType.Size = new System.Drawing.Size(188, 20);
            this.cbFilterType.TabIndex = 1;
            // 
            // lblCoeffType
            // 
            this.lblCoeffType.AutoSize = true;
            this.lblCoeffType.Location = new System.Drawing.Point(12, 52);
            this.lblCoeffType.Name = "lblCoeffType";
            this.lblCoeffType.TabIndex = 2;
            this.lblCoeffType.Text = "Coefficients";
            // 
            // cbCoeffType
            // 
            this.cbCoeffType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCoeffType.Items.AddRange(new object[] {
            SCFilterDesigner.FilterCoeffType.Butterworth,
            SCFilterDesigner.FilterCoeffType.ChebychevI,
            SCFilterDesigner.FilterCoeffType.CriticalDampening});
            this.cbCoeffType.Location = new System.Drawing.Point(120, 49);
            this.cbCoeffType.Name = "cbCoeffType";
            this.cbCoeffType.Size = new System.Drawing.Size(188, 20);
            this.cbCoeffType.TabIndex = 3;
            // 
            // lblOrder
            // 
            this.lblOrder.AutoSize = true;
            this.lblOrder.Location = new System.Drawing.Point(12, 79);
            this.lblOrder.Name = "lblOrder";
            this.lblOrder.TabIndex = 4;
            this.lblOrder.Text = "Order";
            // 
            // nudOrder
            // 
            this.nudOrder.Location = new System.Drawing.Point(120, 76);
            this.nudOrder.Name = "nudOrder";
            this.nudOrder.Size = new System.Drawing.Size(188, 20);
            this.nudOrder.TabIndex = 5;
            this.nudOrder.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudOrder.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOrder.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblRipple
            // 
            this.lblRipple.AutoSize = true;
            this.lblRipple.Location = new System.Drawing.Point(12, 106);
            this.lblRipple.Name = "lblRipple";
            this.lblRipple.TabIndex = 6;
            this.lblRipple.Text = "Ripple [dB]";
            // 
            // tbRipple
            // 
            this.tbRipple.Location = new System.Drawing.Point(120, 103);
            this.tbRipple.Name = "tbRipple";
            this.tbRipple.Size = new System.Drawing.Size(188, 20);
            this.tbRipple.TabIndex = 7;
            this.tbRipple.Text = "1";
            // 
            // lblBandwidth
            // 
            this.lblBandwidth.AutoSize = true;
            this.lblBandwidth.Location = new System.Drawing.Point(12, 133);
            this.lblBandwidth.Name = "lblBandwidth";
            this.lblBandwidth.TabIndex = 8;
            this.lblBandwidth.Text = "Bandwidth (rel.)";
            // 
            // tbBandwidth
            // 
            this.tbBandwidth.Location = new System.Drawing.Point(120, 130);
            this.tbBandwidth.Name = "tbBandwidth";
            this.tbBandwidth.Size = new System.Drawing.Size(188, 20);
            this.tbBandwidth.TabIndex = 9;
            this.tbBandwidth.Text = "0.1";
            // 
            // lblFc
            // 
            this.lblFc.AutoSize = true;
            this.lblFc.Location = new System.Drawing.Point(12, 160);
            this.lblFc.Name = "lblFc";
            this.lblFc.TabIndex = 10;
            this.lblFc.Text = "Fc [Hz]";
            // 
            // tbFc
            // 
            this.tbFc.Location = new System.Drawing.Point(120, 157);
            this.tbFc.Name = "tbFc";
            this.tbFc.Size = new System.Drawing.Size(188, 20);
            this.tbFc.TabIndex = 11;
            this.tbFc.Text = "1k";
            // 
            // lblFs
            // 
            this.lblFs.AutoSize = true;
            this.lblFs.Location = new System.Drawing.Point(12, 187);
            this.lblFs.Name = "lblFs";
            this.lblFs.TabIndex = 12;
            this.lblFs.Text = "Fs [Hz]";
            // 
            // tbFs
            // 
            this.tbFs.Location = new System.Drawing.Point(120, 184);
            this.tbFs.Name = "tbFs";
            this.tbFs.Size = new System.Drawing.Size(188, 20);
            this.tbFs.TabIndex = 13;
            this.tbFs.Text = "20k";
            // 
            // btnCalculate
            // 
            this.btnCalculate.Location = new System.Drawing.Point(120, 211);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(188, 23);
            this.btnCalculate.TabIndex = 14;
            this.btnCalculate.Text = "Calculate";
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // lbAnalogStages
            // 
            this.lbAnalogStages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAnalogStages.HorizontalScrollbar = true;
            this.lbAnalogStages.Location = new System.Drawing.Point(12, 244);
            this.lbAnalogStages.Name = "lbAnalogStages";
            this.lbAnalogStages.Size = new System.Drawing.Size(296, 160);
            this.lbAnalogStages.TabIndex = 15;
            this.lbAnalogStages.SelectedIndexChanged += new System.EventHandler(this.lbAnalogStages_SelectedIndexChanged);
            // 
            // pgAnalogStage
            // 
            this.pgAnalogStage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgAnalogStage.Location = new System.Drawing.Point(12, 412);
            this.pgAnalogStage.Name = "pgAnalogStage";
            this.pgAnalogStage.Size = new System.Drawing.Size(296, 313);
            this.pgAnalogStage.TabIndex = 16;
            this.pgAnalogStage.ToolbarVisible = false;
            this.pgAnalogStage.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgAnalogStage_PropertyValueChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "SC filter designs (*.xml)|*.xml|All files (*.*)|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            this.saveFileDialog.Filter = "SC filter designs (*.xml)|*.xml";
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.DefaultExt = "csv";
            this.exportFileDialog.Filter = "Plot data (*.csv)|*.csv";
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(1184, 761);
            this.Controls.Add(this.gbAnalog);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "frmMain";
            this.Text = "SC Filter Designer";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.gbAnalog.ResumeLayout(false);
            this.gbAnalog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOrder)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportPlotDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sCCircuitDesignToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plotToolStripMenuItem;
        private System.Windows.Forms.GroupBox gbAnalog;
        private System.Windows.Forms.Label lblFilterType;
        private System.Windows.Forms.ComboBox cbFilterType;
        private System.Windows.Forms.Label lblCoeffType;
        private System.Windows.Forms.ComboBox cbCoeffType;
        private System.Windows.Forms.Label lblOrder;
        private System.Windows.Forms.NumericUpDown nudOrder;
        private System.Windows.Forms.Label lblRipple;
        private System.Windows.Forms.TextBox tbRipple;
        private System.Windows.Forms.Label lblBandwidth;
        private System.Windows.Forms.TextBox tbBandwidth;
        private System.Windows.Forms.Label lblFc;
        private System.Windows.Forms.TextBox tbFc;
        private System.Windows.Forms.Label lblFs;
        private System.Windows.Forms.TextBox tbFs;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.ListBox lbAnalogStages;
        private System.Windows.Forms.PropertyGrid pgAnalogStage;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
    }
}
