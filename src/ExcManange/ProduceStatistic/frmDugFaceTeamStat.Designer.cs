namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    partial class frmDugFaceTeamStat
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDugFaceTeamStat));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.grdDugFaceTeam = new FlexCell.Grid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tspAddRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tspDeleRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tspMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.tspCancelMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tspOpen = new System.Windows.Forms.ToolStripButton();
            this.tspSave = new System.Windows.Forms.ToolStripButton();
            this.tspExportExcel = new System.Windows.Forms.ToolStripButton();
            this.tspPrintSet = new System.Windows.Forms.ToolStripButton();
            this.tspPreview = new System.Windows.Forms.ToolStripButton();
            this.tspPrint = new System.Windows.Forms.ToolStripButton();
            this.tspCommand = new System.Windows.Forms.ToolStripComboBox();
            this.tspExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.grdDugFaceTeam);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(658, 242);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(658, 267);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // grdDugFaceTeam
            // 
            this.grdDugFaceTeam.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdDugFaceTeam.CheckedImage")));
            this.grdDugFaceTeam.ContextMenuStrip = this.contextMenuStrip1;
            this.grdDugFaceTeam.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.grdDugFaceTeam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDugFaceTeam.Font = new System.Drawing.Font("宋体", 9F);
            this.grdDugFaceTeam.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grdDugFaceTeam.Location = new System.Drawing.Point(0, 0);
            this.grdDugFaceTeam.Name = "grdDugFaceTeam";
            this.grdDugFaceTeam.Size = new System.Drawing.Size(658, 242);
            this.grdDugFaceTeam.TabIndex = 0;
            this.grdDugFaceTeam.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdDugFaceTeam.UncheckedImage")));
            this.grdDugFaceTeam.ComboDropDown += new FlexCell.Grid.ComboDropDownEventHandler(this.grdDugFaceTeam_ComboDropDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspAddRow,
            this.tspDeleRow,
            this.tspMerge,
            this.tspCancelMerge});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(179, 92);
            // 
            // tspAddRow
            // 
            this.tspAddRow.Name = "tspAddRow";
            this.tspAddRow.Size = new System.Drawing.Size(178, 22);
            this.tspAddRow.Text = "增加一行";
            this.tspAddRow.Click += new System.EventHandler(this.tspAddRow_Click);
            // 
            // tspDeleRow
            // 
            this.tspDeleRow.Name = "tspDeleRow";
            this.tspDeleRow.Size = new System.Drawing.Size(178, 22);
            this.tspDeleRow.Text = "删除选择行";
            this.tspDeleRow.Click += new System.EventHandler(this.tspDeleRow_Click);
            // 
            // tspMerge
            // 
            this.tspMerge.Name = "tspMerge";
            this.tspMerge.Size = new System.Drawing.Size(178, 22);
            this.tspMerge.Text = "合并所选择的单元格";
            this.tspMerge.Click += new System.EventHandler(this.tspMerge_Click);
            // 
            // tspCancelMerge
            // 
            this.tspCancelMerge.Name = "tspCancelMerge";
            this.tspCancelMerge.Size = new System.Drawing.Size(178, 22);
            this.tspCancelMerge.Text = "取消合并";
            this.tspCancelMerge.Click += new System.EventHandler(this.tspCancelMerge_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspOpen,
            this.tspSave,
            this.tspExportExcel,
            this.tspPrintSet,
            this.tspPreview,
            this.tspPrint,
            this.tspCommand,
            this.tspExit});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(599, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tspOpen
            // 
            this.tspOpen.Image = global::ProduceStatistic.ProduceaStat.打开;
            this.tspOpen.ImageTransparentColor = System.Drawing.Color.Silver;
            this.tspOpen.Name = "tspOpen";
            this.tspOpen.Size = new System.Drawing.Size(49, 22);
            this.tspOpen.Text = "打开";
            this.tspOpen.Click += new System.EventHandler(this.tspOpen_Click);
            // 
            // tspSave
            // 
            this.tspSave.Image = global::ProduceStatistic.ProduceaStat.保存;
            this.tspSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspSave.Name = "tspSave";
            this.tspSave.Size = new System.Drawing.Size(49, 22);
            this.tspSave.Text = "保存";
            this.tspSave.Click += new System.EventHandler(this.tspSave_Click);
            // 
            // tspExportExcel
            // 
            this.tspExportExcel.Image = global::ProduceStatistic.ProduceaStat.Excel;
            this.tspExportExcel.ImageTransparentColor = System.Drawing.Color.White;
            this.tspExportExcel.Name = "tspExportExcel";
            this.tspExportExcel.Size = new System.Drawing.Size(91, 22);
            this.tspExportExcel.Text = "导出为Excel";
            this.tspExportExcel.Click += new System.EventHandler(this.tspExportExcel_Click);
            // 
            // tspPrintSet
            // 
            this.tspPrintSet.Image = global::ProduceStatistic.ProduceaStat.打印设置;
            this.tspPrintSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspPrintSet.Name = "tspPrintSet";
            this.tspPrintSet.Size = new System.Drawing.Size(73, 22);
            this.tspPrintSet.Text = "打印设置";
            this.tspPrintSet.Click += new System.EventHandler(this.tspPrintSet_Click);
            // 
            // tspPreview
            // 
            this.tspPreview.Image = global::ProduceStatistic.ProduceaStat.打印预览1;
            this.tspPreview.ImageTransparentColor = System.Drawing.Color.White;
            this.tspPreview.Name = "tspPreview";
            this.tspPreview.Size = new System.Drawing.Size(73, 22);
            this.tspPreview.Text = "打印预览";
            this.tspPreview.Click += new System.EventHandler(this.tspPreview_Click);
            // 
            // tspPrint
            // 
            this.tspPrint.Image = global::ProduceStatistic.ProduceaStat.printer;
            this.tspPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspPrint.Name = "tspPrint";
            this.tspPrint.Size = new System.Drawing.Size(49, 22);
            this.tspPrint.Text = "打印";
            this.tspPrint.Click += new System.EventHandler(this.tspPrint_Click);
            // 
            // tspCommand
            // 
            this.tspCommand.Name = "tspCommand";
            this.tspCommand.Size = new System.Drawing.Size(121, 25);
            this.tspCommand.Text = "单元格基本操作";
            this.tspCommand.SelectedIndexChanged += new System.EventHandler(this.tspCommand_Click);
            // 
            // tspExit
            // 
            this.tspExit.Image = global::ProduceStatistic.ProduceaStat.退出;
            this.tspExit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tspExit.Name = "tspExit";
            this.tspExit.Size = new System.Drawing.Size(49, 22);
            this.tspExit.Text = "退出";
            this.tspExit.Click += new System.EventHandler(this.tspExit_Click);
            // 
            // frmDugFaceTeamStat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 267);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "frmDugFaceTeamStat";
            this.ShowIcon = false;
            this.TabText = "工作面及队伍情况统计表";
            this.Text = "工作面及队伍情况统计表";
            this.Load += new System.EventHandler(this.frmDugFaceTeamStat_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private FlexCell.Grid grdDugFaceTeam;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tspOpen;
        private System.Windows.Forms.ToolStripButton tspSave;
        private System.Windows.Forms.ToolStripButton tspExportExcel;
        private System.Windows.Forms.ToolStripButton tspPreview;
        private System.Windows.Forms.ToolStripButton tspPrint;
        private System.Windows.Forms.ToolStripComboBox tspCommand;
        private System.Windows.Forms.ToolStripButton tspExit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tspAddRow;
        private System.Windows.Forms.ToolStripMenuItem tspDeleRow;
        private System.Windows.Forms.ToolStripMenuItem tspMerge;
        private System.Windows.Forms.ToolStripMenuItem tspCancelMerge;
        private System.Windows.Forms.ToolStripButton tspPrintSet;
    }
}
