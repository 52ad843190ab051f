/*
 * Builds an MDI container window with one toolbar. Five of its buttons each open a different
 * statistics form as a maximized child inside this window, and the last button closes the window.
 * Every click creates a fresh child instance, so repeated clicks stack several windows of the same
 * kind. Each handler swallows all exceptions, so a form that fails to open shows no message.
 */
namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmStaticsMain : Form
    {
        /// <summary>
        /// Disposed in Dispose only when it is not null; InitializeComponent never assigns it.
        /// </summary>
        private IContainer components = null;
        private ToolStripButton tspDugSafetyForecast;
        private ToolStripButton tspDugTeamStat;
        private ToolStripButton tspExit;
        private ToolStripButton tspItemExcMapPlane;
        private ToolStripButton tspItemExcScheme;
        private ToolStripButton tspProRepair;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip1;

        public frmStaticsMain()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the container, the toolbar and the form before their properties
        /// are set, and resumed in reverse order at the end. Each button image is read from the
        /// form's resource file under the key "&lt;name&gt;.Image". Each Click event is wired to
        /// its handler here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmStaticsMain));
            this.toolStripContainer1 = new ToolStripContainer();
            this.toolStrip1 = new ToolStrip();
            this.tspItemExcMapPlane = new ToolStripButton();
            this.tspItemExcScheme = new ToolStripButton();
            this.tspDugSafetyForecast = new ToolStripButton();
            this.tspDugTeamStat = new ToolStripButton();
            this.tspProRepair = new ToolStripButton();
            this.tspExit = new ToolStripButton();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            base.SuspendLayout();
            this.toolStripContainer1.ContentPanel.Size = new Size(806, 241);
            this.toolStripContainer1.Dock = DockStyle.Fill;
            this.toolStripContainer1.Location = new Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new Size(806, 266);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.tspItemExcMapPlane, this.tspItemExcScheme, this.tspDugSafetyForecast, this.tspDugTeamStat, this.tspProRepair, this.tspExit });
            this.toolStrip1.Location = new Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(714, 25);
            this.toolStrip1.TabIndex = 0;
            this.tspItemExcMapPlane.Image = (Image) resources.GetObject("tspItemExcMapPlane.Image");
            this.tspItemExcMapPlane.ImageTransparentColor = Color.Magenta;
            this.tspItemExcMapPlane.Name = "tspItemExcMapPlane";
            this.tspItemExcMapPlane.Size = new Size(121, 22);
            this.tspItemExcMapPlane.Text = "掘进队月工作情况";
            this.tspItemExcMapPlane.Click += new EventHandler(this.tspItemExcMapPlane_Click);
            this.tspItemExcScheme.Image = (Image) resources.GetObject("tspItemExcScheme.Image");
            this.tspItemExcScheme.ImageTransparentColor = Color.Magenta;
            this.tspItemExcScheme.Name = "tspItemExcScheme";
            this.tspItemExcScheme.Size = new Size(109, 22);
            this.tspItemExcScheme.Text = "高效掘进队统计";
            this.tspItemExcScheme.Click += new EventHandler(this.tspItemExcScheme_Click);
            this.tspDugSafetyForecast.Image = (Image) resources.GetObject("tspDugSafetyForecast.Image");
            this.tspDugSafetyForecast.ImageTransparentColor = Color.Magenta;
            this.tspDugSafetyForecast.Name = "tspDugSafetyForecast";
            this.tspDugSafetyForecast.Size = new Size(133, 22);
            this.tspDugSafetyForecast.Text = "掘进头重大安全预报";
            this.tspDugSafetyForecast.Click += new EventHandler(this.tspDugSafetyForecast_Click);
            this.tspDugTeamStat.Image = (Image) resources.GetObject("tspDugTeamStat.Image");
            this.tspDugTeamStat.ImageTransparentColor = Color.Magenta;
            this.tspDugTeamStat.Name = "tspDugTeamStat";
            this.tspDugTeamStat.Size = new Size(157, 22);
            this.tspDugTeamStat.Text = "工作面及队伍情况统计表";
            this.tspDugTeamStat.Click += new EventHandler(this.tspDugTeamStat_Click);
            this.tspProRepair.Image = (Image) resources.GetObject("tspProRepair.Image");
            this.tspProRepair.ImageTransparentColor = Color.Magenta;
            this.tspProRepair.Name = "tspProRepair";
            this.tspProRepair.Size = new Size(133, 22);
            this.tspProRepair.Text = "生产准备工作情况表";
            this.tspProRepair.Click += new EventHandler(this.tspProRepair_Click);
            this.tspExit.Image = (Image) resources.GetObject("tspExit.Image");
            this.tspExit.ImageTransparentColor = Color.Magenta;
            this.tspExit.Name = "tspExit";
            this.tspExit.Size = new Size(49, 22);
            this.tspExit.Text = "退出";
            this.tspExit.Click += new EventHandler(this.tspExit_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(806, 266);
            base.Controls.Add(this.toolStripContainer1);
            base.IsMdiContainer = true;
            base.Name = "frmStaticsMain";
            base.ShowIcon = false;
            this.Text = "采掘月报管理";
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Setting MdiParent before Show places the child inside this form; that requires the
        /// IsMdiContainer = true set in InitializeComponent.
        /// </summary>
        private void tspDugSafetyForecast_Click(object sender, EventArgs e)
        {
            try
            {
                frmDugSafetyForecast forecast = new frmDugSafetyForecast();
                forecast.MdiParent = this;
                forecast.WindowState = FormWindowState.Maximized;
                forecast.Show();
            }
            catch
            {
            }
        }

        private void tspDugTeamStat_Click(object sender, EventArgs e)
        {
            try
            {
                frmDugFaceTeamStat stat = new frmDugFaceTeamStat();
                stat.MdiParent = this;
                stat.WindowState = FormWindowState.Maximized;
                stat.Show();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closing the MDI parent also closes any child forms that are open inside it.
        /// </summary>
        private void tspExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same pattern as the other open handlers: new instance, MdiParent set,
        /// maximized, then shown.
        /// </summary>
        private void tspItemExcMapPlane_Click(object sender, EventArgs e)
        {
            try
            {
                frmDugTeamWorkStat stat = new frmDugTeamWorkStat();
                stat.MdiParent = this;
                stat.WindowState = FormWindowState.Maximized;
                stat.Show();
            }
            catch (Exception)
            {
            }
        }

        private void tspItemExcScheme_Click(object sender, EventArgs e)
        {
            try
            {
                frmHighEffectDugStat stat = new frmHighEffectDugStat();
                stat.MdiParent = this;
                stat.WindowState = FormWindowState.Maximized;
                stat.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An exception from the child's constructor or from Show is caught here, and nothing
        /// opens.
        /// </summary>
        private void tspProRepair_Click(object sender, EventArgs e)
        {
            try
            {
                frmCoalProductionPrepareStat stat = new frmCoalProductionPrepareStat();
                stat.MdiParent = this;
                stat.WindowState = FormWindowState.Maximized;
                stat.Show();
            }
            catch (Exception)
            {
            }
        }
    }
}
