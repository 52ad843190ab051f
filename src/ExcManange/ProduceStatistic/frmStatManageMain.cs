/*
 * Provides the main window of a mining monthly-report module and a record class for one
 * face-and-team statistics report. The window's toolbar has five buttons that each create a new
 * report form. Each form is shown either as a maximized window or as a tab in the dock panel,
 * depending on the panel's document style. A sixth button closes the window. The report class
 * keeps its fields in memory until SaveToDB writes them to a database table. It inserts a new row
 * if the object was built without a report code, and otherwise updates the rows that match its
 * code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using WeifenLuo.WinFormsUI.Docking;

using IXVOTEC.MSRP.ZipName;
using System.Xml.Serialization;
using System.Collections.Generic;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 系统程序的主框架类
    /// </summary>
    public class frmStatManageMain : Form
    {
        /// <summary>
        /// Fills the client area and hosts each report form as a tabbed document unless its
        /// DocumentStyle is SystemMdi.
        /// </summary>
        private DockPanel dockPanel1;
        private ToolStrip toolStrip1;
        private ToolStripButton tspItemExcMapPlane;
        private ToolStripButton tspItemExcScheme;
        private ToolStripButton tspDugSafetyForecast;
        private ToolStripButton tspDugTeamStat;
        private ToolStripButton tspProRepair;
        private ToolStripButton tspExit;

        /// <summary>
        /// Dispose only disposes this container when it is non-null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 初始化 <see cref="frmStatManageMain"/> 类的新实例。
        /// </summary>

        public frmStatManageMain()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// 释放所有正在使用的资源。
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

        /// <summary>
        /// Builds the toolbar, sizes it to 930 by 47, and wires each button's Click event to its
        /// handler. It also marks the form as an MDI container and hooks the Load event.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmStatManageMain));
            this.dockPanel1 = new DockPanel();
            this.toolStrip1 = new ToolStrip();
            this.tspItemExcMapPlane = new ToolStripButton();
            this.tspItemExcScheme = new ToolStripButton();
            this.tspDugSafetyForecast = new ToolStripButton();
            this.tspDugTeamStat = new ToolStripButton();
            this.tspProRepair = new ToolStripButton();
            this.tspExit = new ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel1
            // 
            this.dockPanel1.ActiveAutoHideContent = null;
            this.dockPanel1.Dock = DockStyle.Fill;
            this.dockPanel1.Location = new Point(0, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new Size(930, 266);
            this.dockPanel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.tspItemExcMapPlane,
                this.tspItemExcScheme,
                this.tspDugSafetyForecast,
                this.tspDugTeamStat,
                this.tspProRepair,
                this.tspExit});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(930, 47);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tspItemExcMapPlane
            // 
            this.tspItemExcMapPlane.Image = global::ProduceStatistic.ProduceaStat.Snap11;
            this.tspItemExcMapPlane.ImageTransparentColor = Color.Transparent;
            this.tspItemExcMapPlane.Name = "tspItemExcMapPlane";
            this.tspItemExcMapPlane.Size = new Size(121, 44);
            this.tspItemExcMapPlane.Text = "掘进队月工作情况";
            this.tspItemExcMapPlane.Click += new EventHandler(this.tspItemExcMapPlane_Click);
            // 
            // tspItemExcScheme
            // 
            this.tspItemExcScheme.Image = global::ProduceStatistic.ProduceaStat.Snap12;
            this.tspItemExcScheme.ImageScaling = ToolStripItemImageScaling.None;
            this.tspItemExcScheme.ImageTransparentColor = Color.Transparent;
            this.tspItemExcScheme.Name = "tspItemExcScheme";
            this.tspItemExcScheme.Size = new Size(134, 44);
            this.tspItemExcScheme.Text = "高效掘进队统计";
            this.tspItemExcScheme.Click += new EventHandler(this.tspItemExcScheme_Click);
            // 
            // tspDugSafetyForecast
            // 
            this.tspDugSafetyForecast.Image = global::ProduceStatistic.ProduceaStat.Snap13;
            this.tspDugSafetyForecast.ImageScaling = ToolStripItemImageScaling.None;
            this.tspDugSafetyForecast.ImageTransparentColor = Color.Transparent;
            this.tspDugSafetyForecast.Name = "tspDugSafetyForecast";
            this.tspDugSafetyForecast.Size = new Size(159, 44);
            this.tspDugSafetyForecast.Text = "掘进头重大安全预报";
            this.tspDugSafetyForecast.Click += new EventHandler(this.tspDugSafetyForecast_Click);
            // 
            // tspDugTeamStat
            // 
            this.tspDugTeamStat.Image = global::ProduceStatistic.ProduceaStat.Snap14;
            this.tspDugTeamStat.ImageScaling = ToolStripItemImageScaling.None;
            this.tspDugTeamStat.ImageTransparentColor = Color.Transparent;
            this.tspDugTeamStat.Name = "tspDugTeamStat";
            this.tspDugTeamStat.Size = new Size(180, 44);
            this.tspDugTeamStat.Text = "工作面及队伍情况统计表";
            this.tspDugTeamStat.Click += new EventHandler(this.tspDugTeamStat_Click);
            // 
            // tspProRepair
            // 
            this.tspProRepair.Image = global::ProduceStatistic.ProduceaStat.Snap15;
            this.tspProRepair.ImageScaling = ToolStripItemImageScaling.None;
            this.tspProRepair.ImageTransparentColor = Color.Transparent;
            this.tspProRepair.Name = "tspProRepair";
            this.tspProRepair.Size = new Size(151, 44);
            this.tspProRepair.Text = "生产准备工作情况表";
            this.tspProRepair.Click += new EventHandler(this.tspProRepair_Click);
            // 
            // tspExit
            // 
            this.tspExit.Image = global::ProduceStatistic.ProduceaStat.exit;
            this.tspExit.ImageScaling = ToolStripItemImageScaling.None;
            this.tspExit.ImageTransparentColor = Color.Transparent;
            this.tspExit.Name = "tspExit";
            this.tspExit.Size = new Size(72, 44);
            this.tspExit.Text = "退出";
            this.tspExit.Click += new EventHandler(this.tspExit_Click);
            // 
            // frmStatManageMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(930, 266);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dockPanel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.IsMdiContainer = true;
            this.Name = "frmStatManageMain";
            this.Text = "采掘月报管理";
            this.Load += new EventHandler(this.frmStatManageMain_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void frmStatManageMain_Load(object sender, EventArgs e)
        {
            // Sets IsMdiContainer again when the form loads. Any exception raised here is caught
            // and ignored, so loading continues.
            try
            {
                this.IsMdiContainer = true;
            }
            catch
            {
            }
        }

        //掘进队月工作情况
        private void tspItemExcMapPlane_Click(object sender, EventArgs e)
        {
            // Every click creates a fresh form instance, so clicking twice opens two copies of the
            // report. The four handlers below follow the same pattern with a different form type.
            try
            {
                frmDugTeamWorkStat _form = new frmDugTeamWorkStat();

                // In SystemMdi style the form is maximized and shown through plain Show(). In any
                // other style it is docked into dockPanel1 as a document tab.
                if (this.dockPanel1.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    _form.WindowState = FormWindowState.Maximized;
                    _form.Show();
                }
                else
                {
                    _form.Show(this.dockPanel1, DockState.Document);
                }
            }
            catch (Exception pE)
            {
                // Any failure while constructing or showing the form is reported with the
                // exception text, and this window stays usable.
                MessageBox.Show("打开窗口时出错：" + pE.Message, "打开窗口", MessageBoxButtons.OK);
            }
        }

        //高效掘进队统计表
        private void tspItemExcScheme_Click(object sender, EventArgs e)
        {
            try
            {
                frmHighEffectDugStat _form = new frmHighEffectDugStat();

                if (this.dockPanel1.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    _form.WindowState = FormWindowState.Maximized;
                    _form.Show();
                }
                else
                {
                    _form.Show(this.dockPanel1, DockState.Document);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show("打开窗口时出错：" + pE.Message, "打开窗口", MessageBoxButtons.OK);
            }
        }

        //掘进头重大安全预报
        private void tspDugSafetyForecast_Click(object sender, EventArgs e)
        {
            try
            {
                frmDugSafetyForecast _form = new frmDugSafetyForecast();

                if (this.dockPanel1.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    _form.WindowState = FormWindowState.Maximized;
                    _form.Show();
                }
                else
                {
                    _form.Show(this.dockPanel1, DockState.Document);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show("打开窗口时出错：" + pE.Message, "打开窗口", MessageBoxButtons.OK);
            }
        }

        //工作面及队伍情况统计表
        private void tspDugTeamStat_Click(object sender, EventArgs e)
        {
            try
            {
                frmDugFaceTeamStat _form = new frmDugFaceTeamStat();

                if (this.dockPanel1.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    _form.WindowState = FormWindowState.Maximized;
                    _form.Show();
                }
                else
                {
                    _form.Show(this.dockPanel1, DockState.Document);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show("打开窗口时出错：" + pE.Message, "打开窗口", MessageBoxButtons.OK);
            }
        }

        //生产准备工作情况表
        private void tspProRepair_Click(object sender, EventArgs e)
        {
            try
            {
                frmCoalProductionPrepareStat _form = new frmCoalProductionPrepareStat();

                if (this.dockPanel1.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    _form.WindowState = FormWindowState.Maximized;
                    _form.Show();
                }
                else
                {
                    _form.Show(this.dockPanel1, DockState.Document);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show("打开窗口时出错：" + pE.Message, "打开窗口", MessageBoxButtons.OK);
            }
        }

        //退出
        private void tspExit_Click(object sender, EventArgs e)
        {
            
            try
            {
                // Closing this window is the toolbar's only exit path. An exception from Close is
                // swallowed.
                this.Close();
            }
            catch
            {
            }
        }


    }

    /// <summary>
    /// Holds one report's year, month, author, time text, file name and binary content. m_IsNew
    /// records which constructor was used and decides whether SaveToDB inserts or updates.
    /// </summary>
    public class DugFaceAndTeamStatReport
    {
        private byte[] m_ReportContent;
        private string m_ReportCode = string.Empty;
        private int m_Year = 0;
        private int m_Month = 0;
        private string m_TablePerson = string.Empty;
        private string m_TableDateTime = string.Empty;
        /// <summary>
        /// True after the parameterless constructor and false after the code constructor. SaveToDB
        /// clears it once an insert has executed.
        /// </summary>
        private bool m_IsNew = false;
        private string m_FileName = string.Empty;

        public DugFaceAndTeamStatReport()
        {
            m_IsNew = true;
        }

        /// <summary>
        /// Use this constructor for a report that already exists. Its code selects the rows that
        /// SaveToDB will overwrite.
        /// </summary>
        public DugFaceAndTeamStatReport(string pReportCode)
        {
            m_ReportCode = pReportCode;
            m_IsNew = false;
        }

        public string ReportCode
        {
            get { return m_ReportCode; }
            set { m_ReportCode = value; }
        }

        public int Year
        {
            get { return m_Year; }
            set { m_Year = value; }
        }

        public int Month
        {
            get { return m_Month; }
            set { m_Month = value; }
        }

        public byte[] ReportContent
        {
            get { return m_ReportContent; }
            set { m_ReportContent = value; }
        }

        public string TablePerson
        {
            get { return m_TablePerson; }
            set { m_TablePerson = value; }
        }

        public string TableDateTime
        {
            get { return m_TableDateTime; }
            set { m_TableDateTime = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// Binds the six scalar fields to both SQL statements. Null strings are replaced with empty
        /// strings, so every string parameter carries a value. ReportContent is not bound here
        /// because each caller adds it with an explicit type.
        /// </summary>
        private void AddFieldParameters(SqlCommand pCommand)
        {
            pCommand.Parameters.AddWithValue("@ReportCode", m_ReportCode ?? string.Empty);
            pCommand.Parameters.AddWithValue("@Year", m_Year);
            pCommand.Parameters.AddWithValue("@Month", m_Month);
            pCommand.Parameters.AddWithValue("@TablePerson", m_TablePerson ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TableDateTime", m_TableDateTime ?? string.Empty);
            pCommand.Parameters.AddWithValue("@FileName", m_FileName ?? string.Empty);
        }

        /// <summary>
        /// Returns true only when the executed statement reports at least one affected row. For
        /// example, updating a code with no matching row affects 0 rows and returns false without
        /// showing a message. Any exception shows an error box and also returns false.
        /// </summary>
        public bool SaveToDB()
        {
            try
            {
                // The table name is resolved at run time and concatenated into both statements,
                // while every value travels as a parameter.
                string _tableName = ZipClassName.GetLayerFullName(EnumLayerName.t_Stat_DugFaceAnalysisReport);

                string _sqlInsertCmd = "Insert into " + _tableName + " (ReportCode ,Year,Month ,ReportContent,TablePerson,TableDateTime,FileName) VALUES(@ReportCode,@Year,@Month,@ReportContent,@TablePerson,@TableDateTime,@FileName)";
                // WHERE uses the same @ReportCode as SET, so an update cannot change a report's
                // code. Every row that carries that code is overwritten.
                string _sqlUpdateCmd = "Update " + _tableName + " Set ReportCode=@ReportCode,Year=@Year,Month=@Month,ReportContent=@ReportContent,TablePerson=@TablePerson,TableDateTime=@TableDateTime,FileName=@FileName Where ReportCode=@ReportCode";

                using (SqlConnection _conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    _conn.Open();

                    int _doNumber = -1;

                    if (m_IsNew)
                    {
                        SqlCommand _addDataCmd = new SqlCommand(_sqlInsertCmd, _conn);

                        AddFieldParameters(_addDataCmd);
                        // The byte array is bound as SqlDbType.Image, set explicitly rather than
                        // left to AddWithValue's type inference.
                        _addDataCmd.Parameters.Add("@ReportContent", SqlDbType.Image);
                        _addDataCmd.Parameters["@ReportContent"].Value = m_ReportContent;
                        _doNumber = _addDataCmd.ExecuteNonQuery();
                        // Cleared once ExecuteNonQuery returns, even if it reported 0 rows, so the
                        // next save updates instead of inserting. If the insert throws, the flag
                        // stays true and a retry inserts again.
                        m_IsNew = false;
                    }
                    else
                    {
                        SqlCommand _updateDataCmd = new SqlCommand(_sqlUpdateCmd, _conn);

                        AddFieldParameters(_updateDataCmd);
                        _updateDataCmd.Parameters.Add("@ReportContent", SqlDbType.Image);
                        _updateDataCmd.Parameters["@ReportContent"].Value = m_ReportContent;
                        _doNumber = _updateDataCmd.ExecuteNonQuery();
                    }

                    _conn.Close();

                    // Compares the affected-row count against zero. -1 stays only if neither
                    // branch ran, which cannot happen here.
                    if (_doNumber > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            catch (Exception)
            {
                MessageBox.Show("保存统计报表的内容信摘要时出错！", "保存出错", MessageBoxButtons.OK);
                return false;
            }
        }
    }
   


}
