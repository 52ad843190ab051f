/*
 * Builds the monthly work sheet of the tunnelling teams on a FlexCell grid and stores each face
 * row in the database. On load a template is read from the WorkStatistic folder under the
 * application directory, cell (3,6) gets the current month, and InitFormUI appends one row per
 * tunnelling face with its section, team and work place, followed by the note and signature rows.
 * Saving reads the month back from cell (3,6), checks the work place column, then turns every face
 * row into a DugTeamWorkStat and saves it. The remaining buttons export, set up and print the
 * grid, or close the form.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 掘进队月工作情况
    /// </summary>
    public partial class frmDugTeamWorkStat : DockContent
    {
        //单元格开始行号
        private int m_StartRowIndex = 5;
        //掘进工作面的个数
        private int m_AllFaceRows = 0;
        //统计报表最后一行行号
        private int m_LastRows = 0;
        //统计报表文件名
        private string m_FileName = "掘进队月工作情况表.xml";
        /// <summary>
        /// Month format: written into cell (3,6) on load and applied again on save to the parsed
        /// cell text, so whatever month text Convert.ToDateTime accepts is stored as a four-digit
        /// year, a dash and a two-digit month.
        /// </summary>
        private string m_DateTimeFormat = "yyyy-MM";
        //工作面每月情况时间
        private string m_SaveDateTime = string.Empty;

        /// <summary>
        /// 掘进队月工作情况
        /// </summary>
        public frmDugTeamWorkStat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When the template file is missing, InitFormUI is not run, so m_LastRows stays 0 and a
        /// later save loops over no rows at all.
        /// </summary>
        private void frmDugTeamWorkStat_Load(object sender, EventArgs e)
        {
            try
            {
                string pWorkStatFile = AppDomain.CurrentDomain.BaseDirectory + @"WorkStatistic\" + m_FileName;
                if (File.Exists(pWorkStatFile))
                {
                    grdDugTeamWork.LoadFromXML(pWorkStatFile);
                    // Row 3, column 6 is the month cell that tspSave_Click parses; it must hold a
                    // date-like text for saving to work.
                    grdDugTeamWork.Cell(3, 6).Text = DateTime.Now.ToString(m_DateTimeFormat);
                    InitFormUI();
                }
                grdDugTeamWork.Cell(1, 1).SetFocus();
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"初始化报表时出错：" + pE.Message, @"打开报表", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 每个掘进工作面填一行：采掘工区、掘进队名称、作业地点
        /// </summary>
        private void InitFormUI()
        {
            // Joins faces to teams on DugTeamID and sorts by section name, so faces of one section
            // land on adjacent rows; a face with no matching team gets no row.
            string pDugFaceTable = ZipClassName.GetLayerFullName(EnumLayerName.S_ProduceStatic_DugFace);
            string pDugTeamTable = ZipClassName.GetLayerFullName(EnumLayerName.B_DugTeam);
            string pSql = "Select A.DugFaceName,A.ToWkSctnName,B.DugTeamName From " + pDugFaceTable + " As A," + pDugTeamTable +
                " As B Where A.DugTeamID=B.DugTeamID Order by A.ToWkSctnName";
            int pRow = m_StartRowIndex;
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                pConn.Open();
                SqlDataReader pReader = new SqlCommand(pSql, pConn).ExecuteReader();
                while (pReader.Read())
                {
                    // Adds rows one at a time when the template has fewer rows than there are
                    // faces.
                    if (pRow >= grdDugTeamWork.Rows)
                    {
                        grdDugTeamWork.Rows = pRow + 1;
                    }
                    // Maps reader column 1 (section, a database null becomes empty) to grid column
                    // 1, column 2 (team) to grid column 2, and column 0 (face name) to grid column
                    // 4, the work place column that CheckData and saving key on.
                    grdDugTeamWork.Cell(pRow, 1).Text = pReader.IsDBNull(1) ? string.Empty : pReader.GetString(1);
                    grdDugTeamWork.Cell(pRow, 2).Text = pReader.GetString(2);
                    grdDugTeamWork.Cell(pRow, 4).Text = pReader.GetString(0);
                    pRow++;
                    m_AllFaceRows++;
                }
                pReader.Close();
            }
            // With 3 faces rows 5 to 7 hold faces, Rows becomes 3+5+2 = 10, m_LastRows is 8 for
            // the note row and row 9 takes the signature labels; the save loop runs i = 5..7.
            grdDugTeamWork.Rows = m_AllFaceRows + m_StartRowIndex + 2;
            m_LastRows = m_AllFaceRows + m_StartRowIndex;
            //填充说明、制表人、校对
            grdDugTeamWork.Cell(m_LastRows, 1).Text = @"说明：";
            // Merges the note row from column 2 to the last column so the note has one wide cell.
            grdDugTeamWork.Range(m_LastRows, 2, m_LastRows, grdDugTeamWork.Cols - 1).Merge();
            grdDugTeamWork.Cell(m_LastRows + 1, 1).Text = @"制表人：";
            grdDugTeamWork.Cell(m_LastRows + 1, 3).Text = @" 校对：";
        }

        private void tspSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Text that Convert.ToDateTime cannot read throws here and the outer catch reports
                // it before anything is saved; m_SaveDateTime must be set before
                // ChecWorkStatIsExsit, which reads it.
                DateTime pValueTime = Convert.ToDateTime(grdDugTeamWork.Cell(3, 6).Text);
                m_SaveDateTime = pValueTime.ToString(m_DateTimeFormat);
                if (!CheckData())
                {
                    return;
                }
                // Rows are saved in order; the first failing SaveToDB shows a message and stops,
                // leaving earlier rows already stored.
                for (int i = m_StartRowIndex; i < m_LastRows; i++)
                {
                    string pWorkPlace = grdDugTeamWork.Cell(i, 4).Text;
                    DugTeamWorkStat pStat;
                    // Uses the constructor taking the work place when a record for that place and
                    // month already exists, otherwise the parameterless one.
                    if (ChecWorkStatIsExsit(pWorkPlace))
                        pStat = new DugTeamWorkStat(pWorkPlace);
                    else
                        pStat = new DugTeamWorkStat();
                    pStat.WorkstcnName = grdDugTeamWork.Cell(i, 1).Text;
                    pStat.DugTeamName = grdDugTeamWork.Cell(i, 2).Text;
                    pStat.DugTeamPersonNum = ToInt(i, 3);
                    pStat.WorkPlace = pWorkPlace;
                    pStat.DugFacePurposeType = grdDugTeamWork.Cell(i, 5).Text;
                    pStat.Grade = grdDugTeamWork.Cell(i, 6).Text;
                    pStat.CrossArea = ToDouble(i, 7);
                    pStat.TunSupType = grdDugTeamWork.Cell(i, 8).Text;
                    pStat.LoadingType = grdDugTeamWork.Cell(i, 9).Text;
                    pStat.TransportType = grdDugTeamWork.Cell(i, 10).Text;
                    pStat.ProduceDay = ToInt(i, 11);
                    pStat.AverageHead = ToDouble(i, 12);
                    pStat.MonthHead = ToDouble(i, 13);
                    pStat.MonthTotalAdvance = ToDouble(i, 14);
                    pStat.MonthCoalAdvace = ToDouble(i, 15);
                    pStat.MonthRockAdvace = ToDouble(i, 16);
                    pStat.MonthHalfAdvace = ToDouble(i, 17);
                    pStat.WorkGuality = ToDouble(i, 18);
                    pStat.ProduceCivilScore = ToDouble(i, 19);
                    pStat.StandardScore = ToDouble(i, 20);
                    pStat.WorkSecurity = grdDugTeamWork.Cell(i, 21).Text;
                    pStat.WorkEffect = ToDouble(i, 22);
                    pStat.WorksctnClass = grdDugTeamWork.Cell(i, 23).Text;
                    pStat.TechniquePerson = grdDugTeamWork.Cell(i, 24).Text;
                    pStat.Remark = grdDugTeamWork.Cell(i, 25).Text;
                    pStat.DateTime = m_SaveDateTime;
                    if (!pStat.SaveToDB())
                    {
                        MessageBox.Show(@"保存" + pWorkPlace + @"的数据时出错！", @"保存出错", MessageBoxButtons.OK);
                        return;
                    }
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
            double.TryParse(grdDugTeamWork.Cell(pRow, pCol).Text, out pResult);
            return pResult;
        }

        private int ToInt(int pRow, int pCol)
        {
            int pResult = 0;
            int.TryParse(grdDugTeamWork.Cell(pRow, pCol).Text, out pResult);
            return pResult;
        }

        /// <summary>
        /// 检查数据：作业地点不能为空
        /// </summary>
        private bool CheckData()
        {
            // Only an exactly empty cell fails; a cell holding a space passes. The message names
            // the grid row of the first empty cell.
            for (int i = m_StartRowIndex; i < m_LastRows; i++)
            {
                if (grdDugTeamWork.Cell(i, 4).Text == string.Empty)
                {
                    MessageBox.Show(@"单元格(" + i.ToString() + @",4)不能为空！", @"格式", MessageBoxButtons.OK);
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
            try
            {
                string pLayerName = ZipClassName.GetLayerFullName(EnumLayerName.SDKGDMQDugTeamWorkStat);
                // Values go in as parameters, with null replaced by an empty string; the result is
                // true when at least one row matches the place and month.
                string StrCmd = @"Select WorkPlace From " + pLayerName + @" Where WorkPlace=@WorkPlace And DateTime=@DateTime";
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand cmd1 = new SqlCommand(StrCmd, conn);
                    cmd1.Parameters.AddWithValue("@WorkPlace", pDugFaceName ?? string.Empty);
                    cmd1.Parameters.AddWithValue("@DateTime", m_SaveDateTime ?? string.Empty);
                    SqlDataReader read = cmd1.ExecuteReader();
                    return read.Read();
                }
            }
            catch (Exception pE)
            {
                // Wraps the error so it reaches tspSave_Click's catch, which shows it and ends the
                // save.
                throw new Exception(@"查询已保存的数据时出错：" + pE.Message, pE);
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
                    // Exports the whole grid, including the template header, note and signature
                    // rows.
                    grdDugTeamWork.ExportToExcel(saveFileDialog.FileName, false, false);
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
                // Errors from the page setup dialog are ignored without a message, as in the
                // preview, print and exit handlers below.
                grdDugTeamWork.ShowPageSetupDialog();
            }
            catch
            {
            }
        }

        private void tspPreview_Click(object sender, EventArgs e)
        {
            try
            {
                grdDugTeamWork.PrintPreview();
            }
            catch
            {
            }
        }

        private void tspPrint_Click(object sender, EventArgs e)
        {
            try
            {
                grdDugTeamWork.Print();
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
