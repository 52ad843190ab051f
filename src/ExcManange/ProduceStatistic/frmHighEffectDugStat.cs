/*
 * Builds the monthly sheet of high-efficiency tunnelling teams on a FlexCell grid, stores each
 * face row, and also stores the whole sheet as a report. Loading fills a template from the
 * WorkStatistic folder with one row per face, as in the team work sheet. Saving reads the month
 * from cell (3,6), saves each row as a HighEffectDugStat, then exports the grid to XML under
 * SaveWorkStat, reads that file back as bytes and saves it in a HighEffectDugStatReport keyed by
 * "HEDS" plus the month. Opening reverses this: a stored report's bytes are written to
 * SaveWorkStat and loaded into the grid.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 高效掘进队统计
    /// </summary>
    public partial class frmHighEffectDugStat : DockContent
    {
        //单元格开始行号
        private int m_StartRowIndex = 5;
        //掘进工作面的个数
        private int m_AllFaceRows = 0;
        //统计报表最后一行行号
        private int m_LastRows = 0;
        //统计报表文件名
        private string m_FileName = "高效掘进队统计表.xml";
        //保存的统计报表文件名
        private string m_SaveFileName = "高效掘进队统计表";
        /// <summary>
        /// Month format used for cell (3,6), the stored DateTime values, the report code and the
        /// saved file name, e.g. the report code is "HEDS" followed by the four-digit year, a dash
        /// and the two-digit month.
        /// </summary>
        private string m_DateTimeFormat = "yyyy-MM";
        //统计报表代码格式
        private string m_StatReportCodeStartLabel = "HEDS";
        //工作面每月情况时间
        private string m_SaveDateTime = string.Empty;

        /// <summary>
        /// 高效掘进队统计
        /// </summary>
        public frmHighEffectDugStat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Without the template file InitFormUI is skipped and m_LastRows stays 0, so a save stores
        /// no rows but still exports and stores the report.
        /// </summary>
        private void frmHighEffectDugStat_Load(object sender, EventArgs e)
        {
            try
            {
                string pWorkStatFile = AppDomain.CurrentDomain.BaseDirectory + @"WorkStatistic\" + m_FileName;
                if (File.Exists(pWorkStatFile))
                {
                    grdHighEffectDug.LoadFromXML(pWorkStatFile);
                    grdHighEffectDug.Cell(3, 6).Text = DateTime.Now.ToString(m_DateTimeFormat);
                    InitFormUI();
                }
                grdHighEffectDug.Cell(1, 1).SetFocus();
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"初始化报表时出错：" + pE.Message, @"打开报表", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 每个掘进工作面填一行：掘进队名称、作业地点
        /// </summary>
        private void InitFormUI()
        {
            string pDugFaceTable = ZipClassName.GetLayerFullName(EnumLayerName.S_ProduceStatic_DugFace);
            string pDugTeamTable = ZipClassName.GetLayerFullName(EnumLayerName.B_DugTeam);
            // Joins faces to teams on DugTeamID and sorts by team name, so a team's faces sit on
            // adjacent rows; faces without a matching team are left out.
            string pSql = "Select A.DugFaceName,B.DugTeamName From " + pDugFaceTable + " As A," + pDugTeamTable +
                " As B Where A.DugTeamID=B.DugTeamID Order by B.DugTeamName";
            int pRow = m_StartRowIndex;
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                pConn.Open();
                SqlDataReader pReader = new SqlCommand(pSql, pConn).ExecuteReader();
                while (pReader.Read())
                {
                    // Adds rows one at a time when the template is shorter than the face list.
                    if (pRow >= grdHighEffectDug.Rows)
                    {
                        grdHighEffectDug.Rows = pRow + 1;
                    }
                    // Team name goes to column 1 and face name to column 2, the work place column
                    // that CheckData and saving key on.
                    grdHighEffectDug.Cell(pRow, 1).Text = pReader.GetString(1);
                    grdHighEffectDug.Cell(pRow, 2).Text = pReader.GetString(0);
                    pRow++;
                    m_AllFaceRows++;
                }
                pReader.Close();
            }
            // Same layout as the team work sheet: with 4 faces Rows becomes 11, rows 5 to 8 hold
            // faces, row 9 is the note row and row 10 holds the signature labels.
            grdHighEffectDug.Rows = m_AllFaceRows + m_StartRowIndex + 2;
            m_LastRows = m_AllFaceRows + m_StartRowIndex;
            //填充说明、制表人、校对
            grdHighEffectDug.Cell(m_LastRows, 1).Text = @"说明：";
            grdHighEffectDug.Range(m_LastRows, 2, m_LastRows, grdHighEffectDug.Cols - 1).Merge();
            grdHighEffectDug.Cell(m_LastRows + 1, 1).Text = @"制表人：";
            grdHighEffectDug.Cell(m_LastRows + 1, 3).Text = @" 校对：";
        }

        private void tspSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An unreadable month text throws and the catch reports it before anything is
                // saved; m_SaveDateTime is set here before Exists reads it.
                DateTime pValueTime = Convert.ToDateTime(grdHighEffectDug.Cell(3, 6).Text);
                m_SaveDateTime = pValueTime.ToString(m_DateTimeFormat);
                if (!CheckData())
                {
                    return;
                }
                // The first failing row save stops the handler, so the report is then neither
                // exported nor stored, while earlier rows remain saved.
                for (int i = m_StartRowIndex; i < m_LastRows; i++)
                {
                    string pWorkPlace = grdHighEffectDug.Cell(i, 2).Text;
                    HighEffectDugStat pStat;
                    // Picks the constructor taking the work place when a record for that place and
                    // month exists, else the parameterless one.
                    if (ChecWorkStatIsExsit(pWorkPlace))
                        pStat = new HighEffectDugStat(pWorkPlace);
                    else
                        pStat = new HighEffectDugStat();
                    pStat.DugTeamName = grdHighEffectDug.Cell(i, 1).Text;
                    pStat.WorkPlace = pWorkPlace;
                    pStat.DesignLeght = ToDouble(i, 3);
                    pStat.StartRemain = ToDouble(i, 4);
                    pStat.TunSupType = grdHighEffectDug.Cell(i, 5).Text;
                    pStat.CrossArea = ToDouble(i, 6);
                    pStat.RockChara = grdHighEffectDug.Cell(i, 7).Text;
                    pStat.Span = ToDouble(i, 8);
                    pStat.Grade = grdHighEffectDug.Cell(i, 9).Text;
                    pStat.CraftWork = grdHighEffectDug.Cell(i, 10).Text;
                    pStat.TransportType = grdHighEffectDug.Cell(i, 11).Text;
                    pStat.MonthAdvance = grdHighEffectDug.Cell(i, 12).Text;
                    pStat.MonthTotalAdv = ToDouble(i, 13);
                    pStat.YearTotalAdv = ToDouble(i, 14);
                    pStat.MeetTunn = grdHighEffectDug.Cell(i, 15).Text;
                    pStat.DateTime = m_SaveDateTime;
                    if (!pStat.SaveToDB())
                    {
                        MessageBox.Show(@"保存" + pWorkPlace + @"的数据时出错！", @"保存出错", MessageBoxButtons.OK);
                        return;
                    }
                }
                //保存统计报表
                string pReportCode = m_StatReportCodeStartLabel + m_SaveDateTime;
                // Same choice as for rows: the code-taking constructor when a report with this
                // code exists.
                HighEffectDugStatReport pReport;
                if (CheckStatReportIsExsit(pReportCode))
                    pReport = new HighEffectDugStatReport(pReportCode);
                else
                    pReport = new HighEffectDugStatReport();
                pReport.ReportCode = pReportCode;
                pReport.Year = pValueTime.Year;
                pReport.Month = pValueTime.Month;
                pReport.TableDateTime = m_SaveDateTime;
                // Column 2 of the signature row, to the right of the "制表人：" label set in
                // InitFormUI.
                pReport.TablePerson = grdHighEffectDug.Cell(m_LastRows + 1, 2).Text;
                string pFileName = m_SaveFileName + m_SaveDateTime + ".xml";
                string pPath = AppDomain.CurrentDomain.BaseDirectory + @"SaveWorkStat\" + pFileName;
                // The grid is written to disk first because the report content is taken from that
                // file's bytes.
                if (!grdHighEffectDug.ExportToXML(pPath))
                {
                    MessageBox.Show(@"保存文件" + pFileName + @"时出错！", @"保存出错", MessageBoxButtons.OK);
                    return;
                }
                // Reads the exported file back whole; a read failure throws to the outer catch.
                pReport.ReportContent = FileAndBoldConvert.FileToBlod(pPath);
                pReport.FileName = pFileName;
                if (!pReport.SaveToDB())
                {
                    MessageBox.Show(@"保存统计报表时出错！", @"保存出错", MessageBoxButtons.OK);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"保存时出错：" + pE.Message, @"保存出错", MessageBoxButtons.OK);
            }
        }

        private double ToDouble(int pRow, int pCol)
        {
            // TryParse leaves 0 in pResult on failure, so "" or "abc" gives 0.0; parsing follows
            // the current culture.
            double pResult = 0.0;
            double.TryParse(grdHighEffectDug.Cell(pRow, pCol).Text, out pResult);
            return pResult;
        }

        /// <summary>
        /// 检查数据：作业地点不能为空
        /// </summary>
        private bool CheckData()
        {
            // Only an exactly empty cell fails; the message names the grid row of the first one
            // found.
            for (int i = m_StartRowIndex; i < m_LastRows; i++)
            {
                if (grdHighEffectDug.Cell(i, 2).Text == string.Empty)
                {
                    MessageBox.Show(@"单元格(" + i.ToString() + @",2)不能为空！", @"格式", MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查该地点本月的统计数据是否存在
        /// </summary>
        private bool ChecWorkStatIsExsit(string pDugFaceName)
        {
            string pLayerName = ZipClassName.GetLayerFullName(EnumLayerName.SDKGDMQHEDugTeamWorkStat);
            // Checks for a row with this place and the month in m_SaveDateTime, which
            // tspSave_Click sets before the call.
            return Exists(@"Select WorkPlace From " + pLayerName + @" Where WorkPlace=@Value And DateTime=@DateTime", pDugFaceName);
        }

        /// <summary>
        /// 检查该报表是否存在
        /// </summary>
        private bool CheckStatReportIsExsit(string pReportCode)
        {
            string pLayerName = ZipClassName.GetLayerFullName(EnumLayerName.HighEffectDugStatReport);
            // Looks up by report code only; the month is already part of the code.
            return Exists(@"Select ReportCode From " + pLayerName + @" Where ReportCode=@Value", pReportCode);
        }

        /// <summary>
        /// 查询是否有记录；@Value 为要找的值，@DateTime 为本月
        /// </summary>
        private bool Exists(string pQuery, string pValue)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand cmd1 = new SqlCommand(pQuery, conn);
                    // Both parameters are added for every query, with null replaced by an empty
                    // string; the report query does not reference @DateTime. True when at least
                    // one row matches.
                    cmd1.Parameters.AddWithValue("@Value", pValue ?? string.Empty);
                    cmd1.Parameters.AddWithValue("@DateTime", m_SaveDateTime ?? string.Empty);
                    SqlDataReader read = cmd1.ExecuteReader();
                    return read.Read();
                }
            }
            catch (Exception pE)
            {
                // Wraps the error so tspSave_Click's catch shows it and ends the save.
                throw new Exception(@"查询已保存的数据时出错：" + pE.Message, pE);
            }
        }

        private void tspOpen_Click(object sender, EventArgs e)
        {
            try
            {
                string pLayerName = ZipClassName.GetLayerFullName(EnumLayerName.HighEffectDugStatReport);
                frmOpenHighEffectDug frm = new frmOpenHighEffectDug(pLayerName);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The stored report bytes are written under SaveWorkStat with the chosen
                    // report's file name before the grid loads that file.
                    string pSaveWorkStatFile = AppDomain.CurrentDomain.BaseDirectory + @"SaveWorkStat\" + frm.FileNameAll;
                    if (FileAndBoldConvert.BlodToFile(frm.FileContent, pSaveWorkStatFile))
                    {
                        if (!grdHighEffectDug.LoadFromXML(pSaveWorkStatFile))
                        {
                            MessageBox.Show(@"打开文件出错！", @"打开文件", MessageBoxButtons.OK);
                        }
                        //报表的行数随打开的表而定
                        m_AllFaceRows = grdHighEffectDug.Rows - m_StartRowIndex - 2;
                        m_LastRows = m_StartRowIndex + m_AllFaceRows;
                        // Month is not zero-padded here, but tspSave_Click recomputes
                        // m_SaveDateTime from cell (3,6) before using it.
                        m_SaveDateTime = frm.Year.ToString() + @"-" + frm.Month.ToString();
                    }
                    else
                    {
                        MessageBox.Show(@"打开文件出错！", @"打开文件", MessageBoxButtons.OK);
                    }
                }
                // Disposes the dialog on both the OK and cancel paths.
                frm.Dispose();
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"打开文件出错：" + pE.Message, @"打开文件", MessageBoxButtons.OK);
            }
        }

        private void tspExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = @"Excel 文件(*.xls)|*.xls";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Exports the whole grid, including header, note and signature rows.
                    grdHighEffectDug.ExportToExcel(saveFileDialog.FileName, false, false);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"导出Excel文件时出错：" + pE.Message, @"导出出错", MessageBoxButtons.OK);
            }
        }

        private void tspPrintSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the page setup dialog are dropped without a message, as in the
                // preview, print and exit handlers below.
                grdHighEffectDug.ShowPageSetupDialog();
            }
            catch
            {
            }
        }

        private void tspPreview_Click(object sender, EventArgs e)
        {
            try
            {
                grdHighEffectDug.PrintPreview();
            }
            catch
            {
            }
        }

        private void tspPrint_Click(object sender, EventArgs e)
        {
            try
            {
                grdHighEffectDug.Print();
            }
            catch
            {
            }
        }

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
    }
}
