namespace SCFilterDesigner
{
    partial class frmSCDesign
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
            this.components = new System.ComponentModel.Container();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.pgStage = new System.Windows.Forms.PropertyGrid();
            this.lbStageList = new System.Windows.Forms.ListBox();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toggleBiquad2ndOrderFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox4.SuspendLayout();
            this.cms.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(-3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(704, 26);
            this.label5.TabIndex = 3;
            this.label5.Text = "SC Filter Coefficients";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.pgStage);
            this.groupBox4.Controls.Add(this.lbStageList);
            this.groupBox4.Location = new System.Drawing.Point(0, 29);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(701, 266);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "SC Stages";
            // 
            // pgStage
            // 
            this.pgStage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgStage.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pgStage.Location = new System.Drawing.Point(471, 19);
            this.pgStage.Name = "pgStage";
            this.pgStage.Size = new System.Drawing.Size(218, 210);
            this.pgStage.TabIndex = 1;
            this.pgStage.ToolbarVisible = false;
            this.pgStage.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgStage_PropertyValueChanged);
            // 
            // lbStageList
            // 
            this.lbStageList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStageList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbStageList.ContextMenuStrip = this.cms;
            this.lbStageList.HorizontalScrollbar = true;
            this.lbStageList.Location = new System.Drawing.Point(15, 19);
            this.lbStageList.MultiColumn = true;
            this.lbStageList.Name = "lbStageList";
            this.lbStageList.Size = new System.Drawing.Size(453, 210);
            this.lbStageList.TabIndex = 0;
            this.lbStageList.SelectedIndexChanged += new System.EventHandler(this.lbStageList_SelectedIndexChanged);
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toggleBiquad2ndOrderFilterToolStripMenuItem});
            this.cms.Name = "cmsCoefficients";
            this.cms.Size = new System.Drawing.Size(230, 48);
            this.cms.Opening += new System.ComponentModel.CancelEventHandler(this.cms_Opening);
            // 
            // toggleBiquad2ndOrderFilterToolStripMenuItem
            // 
            this.toggleBiquad2ndOrderFilterToolStripMenuItem.Name = "toggleBiquad2ndOrderFilterToolStripMenuItem";
            this.toggleBiquad2ndOrderFilterToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.toggleBiquad2ndOrderFilterToolStripMenuItem.Text = "Toggle Biquad / 2nd Order Filter";
            this.toggleBiquad2ndOrderFilterToolStripMenuItem.Click += new System.EventHandler(this.toggleBiquad2ndOrderFilterToolStripMenuItem_Click);
            // 
            // frmSCDesign
            // 
            this.ClientSize = new System.Drawing.Size(701, 296);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox4);
            this.DockType = DockDotNET.DockContainerType.Document;
            this.HideOnClose = true;
            this.Name = "frmSCDesign";
            this.Text = "SC Circuit Design";
            this.groupBox4.ResumeLayout(false);
            this.cms.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.PropertyGrid pgStage;
        private System.Windows.Forms.ListBox lbStageList;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem toggleBiquad2ndOrderFilterToolStripMenuItem;
    }
}
