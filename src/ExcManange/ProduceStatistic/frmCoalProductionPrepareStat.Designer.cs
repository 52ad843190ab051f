namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmCoalProductionPrepareStat
    {
        // Required designer variable.
        private IContainer components = null;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (frmCoalProductionPrepareStat));
            this.toolStripContainer1=new System.Windows.Forms.ToolStripContainer();
            this.grdPropRepare=new FlexCell.Grid();
            this.toolStrip1=new System.Windows.Forms.ToolStrip();
            this.tspOpen=new System.Windows.Forms.ToolStripButton();
            this.tspSave=new System.Windows.Forms.ToolStripButton();
            this.tspExportExcel=new System.Windows.Forms.ToolStripButton();
            this.tspPrintSet=new System.Windows.Forms.ToolStripButton();
            this.tspPreview=new System.Windows.Forms.ToolStripButton();
            this.tspPrint=new System.Windows.Forms.ToolStripButton();
            this.tspExit=new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStripContainer1
            //
            //
            // toolStripContainer1.ContentPanel
            //
            this.toolStripContainer1.ContentPanel.Controls.Add(this.grdPropRepare);
            this.toolStripContainer1.ContentPanel.Size=new System.Drawing.Size(579,242);
            this.toolStripContainer1.Dock=System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location=new System.Drawing.Point(0,0);
            this.toolStripContainer1.Name="toolStripContainer1";
            this.toolStripContainer1.Size=new System.Drawing.Size(579,267);
            this.toolStripContainer1.TabIndex=0;
            this.toolStripContainer1.Text="toolStripContainer1";
            //
            // toolStripContainer1.TopToolStripPanel
            //
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            //
            // grdPropRepare
            //
            this.grdPropRepare.CheckedImage=((System.Drawing.Bitmap)(resources.GetObject("grdPropRepare.CheckedImage")));
            this.grdPropRepare.DefaultFont=new System.Drawing.Font("宋体",9F);
            this.grdPropRepare.Dock=System.Windows.Forms.DockStyle.Fill;
            this.grdPropRepare.Font=new System.Drawing.Font("宋体",9F);
            this.grdPropRepare.ImeMode=System.Windows.Forms.ImeMode.NoControl;
            this.grdPropRepare.Location=new System.Drawing.Point(0,0);
            this.grdPropRepare.Name="grdPropRepare";
            this.grdPropRepare.Size=new System.Drawing.Size(579,242);
            this.grdPropRepare.TabIndex=0;
            this.grdPropRepare.UncheckedImage=((System.Drawing.Bitmap)(resources.GetObject("grdPropRepare.UncheckedImage")));
            //
            // toolStrip1
            //
            this.toolStrip1.Dock=System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tspOpen,this.tspSave,this.tspExportExcel,this.tspPrintSet,this.tspPreview,this.tspPrint,this.tspExit});
            this.toolStrip1.Location=new System.Drawing.Point(3,0);
            this.toolStrip1.Name="toolStrip1";
            this.toolStrip1.Size=new System.Drawing.Size(476,25);
            this.toolStrip1.TabIndex=0;
            //
            // tspOpen
            //
            this.tspOpen.Image=global::ProduceStatistic.ProduceaStat.打开;
            this.tspOpen.ImageTransparentColor=System.Drawing.Color.Silver;
            this.tspOpen.Name="tspOpen";
            this.tspOpen.Size=new System.Drawing.Size(49,22);
            this.tspOpen.Text="打开";
            this.tspOpen.Click+=new System.EventHandler(this.tspOpen_Click);
            //
            // tspSave
            //
            this.tspSave.Image=global::ProduceStatistic.ProduceaStat.保存;
            this.tspSave.ImageTransparentColor=System.Drawing.Color.Silver;
            this.tspSave.Name="tspSave";
            this.tspSave.Size=new System.Drawing.Size(49,22);
            this.tspSave.Text="保存";
            this.tspSave.Click+=new System.EventHandler(this.tspSave_Click);
            //
            // tspExportExcel
            //
            this.tspExportExcel.Image=global::ProduceStatistic.ProduceaStat.Excel;
            this.tspExportExcel.ImageTransparentColor=System.Drawing.Color.White;
            this.tspExportExcel.Name="tspExportExcel";
            this.tspExportExcel.Size=new System.Drawing.Size(91,22);
            this.tspExportExcel.Text="导出为Excel";
            this.tspExportExcel.Click+=new System.EventHandler(this.tspExportExcel_Click);
            //
            // tspPrintSet
            //
            this.tspPrintSet.Image=global::ProduceStatistic.ProduceaStat.打印设置;
            this.tspPrintSet.ImageTransparentColor=System.Drawing.Color.Magenta;
            this.tspPrintSet.Name="tspPrintSet";
            this.tspPrintSet.Size=new System.Drawing.Size(73,22);
            this.tspPrintSet.Text="打印设置";
            this.tspPrintSet.Click+=new System.EventHandler(this.tspPrintSet_Click);
            //
            // tspPreview
            //
            this.tspPreview.Image=global::ProduceStatistic.ProduceaStat.打印预览1;
            this.tspPreview.ImageTransparentColor=System.Drawing.Color.White;
            this.tspPreview.Name="tspPreview";
            this.tspPreview.Size=new System.Drawing.Size(73,22);
            this.tspPreview.Text="打印预览";
            this.tspPreview.Click+=new System.EventHandler(this.tspPreview_Click);
            //
            // tspPrint
            //
            this.tspPrint.Image=global::ProduceStatistic.ProduceaStat.printer;
            this.tspPrint.ImageTransparentColor=System.Drawing.Color.Magenta;
            this.tspPrint.Name="tspPrint";
            this.tspPrint.Size=new System.Drawing.Size(49,22);
            this.tspPrint.Text="打印";
            this.tspPrint.Click+=new System.EventHandler(this.tspPrint_Click);
            //
            // tspExit
            //
            this.tspExit.Image=global::ProduceStatistic.ProduceaStat.退出;
            this.tspExit.ImageTransparentColor=System.Drawing.Color.Transparent;
            this.tspExit.Name="tspExit";
            this.tspExit.Size=new System.Drawing.Size(49,22);
            this.tspExit.Text="退出";
            this.tspExit.Click+=new System.EventHandler(this.tspExit_Click);
            //
            // frmCoalProductionPrepareStat
            //
            this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
            this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize=new System.Drawing.Size(579,267);
            this.Controls.Add(this.toolStripContainer1);
            this.Name="frmCoalProductionPrepareStat";
            this.ShowIcon=false;
            this.TabText="生产准备工作情况表";
            this.Text="生产准备工作情况表";
            this.Load+=new System.EventHandler(this.frmCoalProductionPrepareStat_Load);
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
        private FlexCell.Grid grdPropRepare;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tspOpen;
        private System.Windows.Forms.ToolStripButton tspSave;
        private System.Windows.Forms.ToolStripButton tspExportExcel;
        private System.Windows.Forms.ToolStripButton tspPrint;
        private System.Windows.Forms.ToolStripButton tspPreview;
        private System.Windows.Forms.ToolStripButton tspExit;
        private ToolStripButton tspPrintSet;
    }
}
