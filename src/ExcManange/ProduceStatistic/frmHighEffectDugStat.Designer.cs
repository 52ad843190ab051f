namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    partial class frmHighEffectDugStat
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
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.grdHighEffectDug = new FlexCell.Grid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tspOpen = new System.Windows.Forms.ToolStripButton();
            this.tspSave = new System.Windows.Forms.ToolStripButton();
            this.tspExportExcel = new System.Windows.Forms.ToolStripButton();
            this.tspPrintSet = new System.Windows.Forms.ToolStripButton();
            this.tspPreview = new System.Windows.Forms.ToolStripButton();
            this.tspPrint = new System.Windows.Forms.ToolStripButton();
            this.tspExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.grdHighEffectDug);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(760, 242);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(760, 267);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // grdHighEffectDug
            // 
            this.grdHighEffectDug.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.grdHighEffectDug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdHighEffectDug.Font = new System.Drawing.Font("宋体", 9F);
            this.grdHighEffectDug.Location = new System.Drawing.Point(0, 0);
            this.grdHighEffectDug.Name = "grdHighEffectDug";
            this.grdHighEffectDug.Size = new System.Drawing.Size(760, 242);
            this.grdHighEffectDug.TabIndex = 0;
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
            this.tspExit});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            // 
            // tspOpen
            // 
            this.tspOpen.Image = global::ProduceStatistic.ProduceaStat.打开;
            this.tspOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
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
            this.tspExportExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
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
            this.tspPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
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
            // tspExit
            // 
            this.tspExit.Image = global::ProduceStatistic.ProduceaStat.退出;
            this.tspExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspExit.Name = "tspExit";
            this.tspExit.Size = new System.Drawing.Size(49, 22);
            this.tspExit.Text = "退出";
            this.tspExit.Click += new System.EventHandler(this.tspExit_Click);
            // 
            // frmHighEffectDugStat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 267);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "frmHighEffectDugStat";
            this.ShowIcon = false;
            this.TabText = "高效掘进队统计";
            this.Text = "高效掘进队统计";
            this.Load += new System.EventHandler(this.frmHighEffectDugStat_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private FlexCell.Grid grdHighEffectDug;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tspOpen;
        private System.Windows.Forms.ToolStripButton tspSave;
        private System.Windows.Forms.ToolStripButton tspExportExcel;
        private System.Windows.Forms.ToolStripButton tspPrintSet;
        private System.Windows.Forms.ToolStripButton tspPreview;
        private System.Windows.Forms.ToolStripButton tspPrint;
        private System.Windows.Forms.ToolStripButton tspExit;
    }
}
