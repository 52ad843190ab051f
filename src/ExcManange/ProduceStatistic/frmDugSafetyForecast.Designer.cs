namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    partial class frmDugSafetyForecast
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDugSafetyForecast));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.grdDugForecast = new FlexCell.Grid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tspAddRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tspDelRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tspMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.tspCancelMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tspOpen = new System.Windows.Forms.ToolStripButton();
            this.tspSave = new System.Windows.Forms.ToolStripButton();
            this.tspExportExcel = new System.Windows.Forms.ToolStripButton();
            this.tspPrintSet = new System.Windows.Forms.ToolStripButton();
            this.tspPreview = new System.Windows.Forms.ToolStripButton();
            this.tspPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tspCommand = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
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
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.grdDugForecast);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(662, 242);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(662, 267);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // grdDugForecast
            // 
            this.grdDugForecast.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdDugForecast.CheckedImage")));
            this.grdDugForecast.ContextMenuStrip = this.contextMenuStrip1;
            this.grdDugForecast.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.grdDugForecast.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDugForecast.Font = new System.Drawing.Font("宋体", 9F);
            this.grdDugForecast.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grdDugForecast.Location = new System.Drawing.Point(0, 0);
            this.grdDugForecast.Name = "grdDugForecast";
            this.grdDugForecast.Size = new System.Drawing.Size(662, 242);
            this.grdDugForecast.TabIndex = 1;
            this.grdDugForecast.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdDugForecast.UncheckedImage")));
            this.grdDugForecast.ComboDropDown += new FlexCell.Grid.ComboDropDownEventHandler(this.grdDugForecast_ComboDropDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspAddRow,
            this.tspDelRow,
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
            // tspDelRow
            // 
            this.tspDelRow.Name = "tspDelRow";
            this.tspDelRow.Size = new System.Drawing.Size(178, 22);
            this.tspDelRow.Text = "删除选择行";
            this.tspDelRow.Click += new System.EventHandler(this.tspDelRow_Click);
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
            this.toolStripSeparator1,
            this.tspCommand,
            this.toolStripSeparator2,
            this.tspExit});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(617, 25);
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
            this.tspExportExcel.Size = new System.Drawing.Size(97, 22);
            this.tspExportExcel.Text = " 导出为Excel";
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tspCommand
            // 
            this.tspCommand.Name = "tspCommand";
            this.tspCommand.Size = new System.Drawing.Size(121, 25);
            this.tspCommand.Text = "单元格基本操作";
            this.tspCommand.SelectedIndexChanged += new System.EventHandler(this.tspCommand_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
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
            // frmDugSafetyForecast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 267);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "frmDugSafetyForecast";
            this.ShowIcon = false;
            this.TabText = "掘进工作面重大安全问题预报";
            this.Text = "掘进工作面重大安全问题预报";
            this.Load += new System.EventHandler(this.frmDugSafetyForecast_Load);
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

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private FlexCell.Grid grdDugForecast;
        private System.Windows.Forms.ToolStripButton tspOpen;
        private System.Windows.Forms.ToolStripButton tspSave;
        private System.Windows.Forms.ToolStripButton tspExportExcel;
        private System.Windows.Forms.ToolStripButton tspPreview;
        private System.Windows.Forms.ToolStripButton tspPrint;
        private System.Windows.Forms.ToolStripButton tspExit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tspAddRow;
        private System.Windows.Forms.ToolStripMenuItem tspDelRow;
        private System.Windows.Forms.ToolStripMenuItem tspMerge;
        private System.Windows.Forms.ToolStripMenuItem tspCancelMerge;
        private System.Windows.Forms.ToolStripComboBox tspCommand;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tspPrintSet;
    }
}
