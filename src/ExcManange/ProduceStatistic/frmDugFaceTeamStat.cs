/*
 * Builds a monthly table of working faces and the teams on them inside a dockable grid form, then
 * stores it in the database. On load, a template layout is read from an XML file, and the distinct
 * section names are queried. The faces of each section, joined to their teams, are then queried
 * and written into the grid, grouped by section with merged cells. Every edit, save and merge
 * works on a band of data rows from m_StartRowIndex up to m_LastRows. The load, open, add-row and
 * delete-row paths must keep that bound up to date. Saving writes one record per row and then
 * stores the exported grid XML as a report record keyed by month.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    public partial class frmDugFaceTeamStat : DockContent
    {
        //单元格开始行号
        private int m_StartRowIndex = 5;
        //采掘工作面的个数
        private int m_AllFaceRows = 0;
        //统计报表路径
        private string m_WorkStatFile = string.Empty;
        //统计报表文件名
        private string m_FileName = "工作面及队伍情况统计表.xml";
        //保存的统计报表文件名
        private string m_SaveFileName = "工作面及队伍情况统计表";
        /// <summary>
        /// The month format is shared by the load-time month, m_SaveDateTime, the saved XML file
        /// name and the report code, so one value gives both "HDFT" plus a four-digit year, a dash
        /// and a two-digit month, and the matching file name.
        /// </summary>
        private string m_DateTimeFormat = "yyyy-MM";
        //统计报表代码格式
        private string m_StatReportCodeStartLabel = "HDFT";
        //当前系统时间
        private string m_DateTime = string.Empty;
        //工作面每月情况时间
        private string m_SaveDateTime = string.Empty;
        //统计报表最后一行行号
        private int m_LastRows = 0;
        //保存的XML文件
        private string m_SaveWorkStatFile = string.Empty;
        /// <summary>
        /// Only builds the controls; the grid is filled later by the Load handler.
        /// </summary>
        public frmDugFaceTeamStat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the grid from the template and the database when the form is first shown; it does
        /// nothing beyond setting focus if the template file is missing.
        /// </summary>
        private void frmDugFaceTeamStat_Load(object sender, EventArgs e)
        {
            // Any failure while building the report is shown once in a message box, and the form
            // stays open with whatever was loaded.
            try
            {
                //工作面队伍生产情况表XML文件路径
                m_WorkStatFile = System.AppDomain.CurrentDomain.BaseDirectory +
                  @"WorkStatistic\" + m_FileName;
                // Without the template, the grid keeps its designer defaults, no data is queried,
                // and the command combo stays empty.
                if (File.Exists(m_WorkStatFile))
                {
                    // Loading the template replaces the grid's layout, so it must come before any
                    // cell is written or any row count is set.
                    grdDugFaceTeam.LoadFromXML(m_WorkStatFile);
                    //初始化时间
                    DateTime pValueTime = DateTime.Now;
                    // m_DateTime holds the current month in the shared format; the month that is
                    // saved comes instead from cell (3,6) in tspSave_Click.
                    m_DateTime = pValueTime.ToString(m_DateTimeFormat);
                    //初始化数据
                    SortedList<string, ArrayList> pAllData = GetDugFaceData();
                    // InitFormUI sets m_LastRows, so the loops below depend on it having run
                    // first; with no data m_LastRows stays 0 and both loops skip.
                    InitFormUI(pAllData);
                    for (int i = m_StartRowIndex; i < m_LastRows; i++)
                    {
                        // Column 4 of each data row becomes a combo cell whose items are filled on
                        // drop-down by grdDugFaceTeam_ComboDropDown.
                        grdDugFaceTeam.Cell(i, 4).CellType = FlexCell.CellTypeEnum.ComboBox;
                    }
                    // Cell (3,6) holds the report month; tspSave_Click parses its text with
                    // Convert.ToDateTime, so it must contain a readable date.
                    grdDugFaceTeam.Cell(3, 6).CellType = FlexCell.CellTypeEnum.DropDown;
                    // These four texts must match the strings tspCommand_Click compares against,
                    // or the choice does nothing.
                    tspCommand.Items.Add("增加一行");
                    tspCommand.Items.Add("删除选择行");
                    tspCommand.Items.Add("合并所选择的单元格");
                    tspCommand.Items.Add("取消合并");
                    tspCommand.Text = "单元格基本操作";
                    for (int i = m_StartRowIndex; i < m_LastRows; i++)
                    {
                        for (int j = 0; j < grdDugFaceTeam.Cols; j++)
                        {
                            grdDugFaceTeam.Cell(i, j).Alignment = FlexCell.AlignmentEnum.GeneralAlignCenter;
                        }
                    }
                }
                grdDugFaceTeam.Cell(1, 1).SetFocus();
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"初始化报表时出错：" + pE.Message, @"打开报表", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// 初始化界面数据
        /// </summary>
        /// <param name="pAllData">工作面及队伍情况统计表数据</param>
        private void InitFormUI(SortedList<string, ArrayList> pAllData)
        {
            // Errors are swallowed here, so a failure part way leaves the grid partly filled with
            // no message.
            try
            {
                // pRows walks down from the first data row and always points at the row being
                // written.
                int pRows = m_StartRowIndex;
                if (pAllData != null)
                {
                    if (pAllData.Count != 0)
                    {
                        //先按工作面的个数设好行数，再填写
                        int pFaceCount = 0;
                        foreach (ArrayList pFaces in pAllData.Values)
                        {
                            pFaceCount += pFaces.Count;
                        }
                        // Sets the row count ahead of filling: the faces plus the header rows plus
                        // two footer rows. With two sections holding 3 and 1 faces this is 4 + 5 +
                        // 2 = 11.
                        grdDugFaceTeam.Rows = pFaceCount + m_StartRowIndex + 2;
                        for (int i = 0; i < pAllData.Count; i++)
                        {
                            string pKey = pAllData.Keys[i].ToString();
                            ArrayList pValue = pAllData.Values[i];
                            // A section with several faces gets its name column (1) and count
                            // column (3) merged over its rows, with the count written once in the
                            // top row. For 3 faces starting at row 5, rows 5 to 7 are merged and
                            // row 5 shows "3". tspSave_Click relies on this top-row-only count
                            // when it carries values forward.
                            if (pValue.Count > 1)
                            {
                                grdDugFaceTeam.Range(pRows, 1, pRows + pValue.Count - 1, 1).Merge();
                                grdDugFaceTeam.Range(pRows, 3, pRows + pValue.Count - 1, 3).Merge();
                                grdDugFaceTeam.Cell(pRows, 3).Text = pValue.Count.ToString();
                            }
                            else if (pValue.Count == 1)
                            {
                                grdDugFaceTeam.Cell(pRows, 3).Text = "1";
                            }
                            for (int j = 0; j < pValue.Count; j++)
                            {
                                // The first face of a section uses the row left by the previous
                                // section, so the row advances only from the second face on.
                                if (j != 0)
                                {
                                    pRows++;
                                }
                                // Each face arrives as a ListViewItem built in GetDugFaceData:
                                // Text is the face name, and sub-items 1 to 3 hold the team, the
                                // coal face and the face type.
                                ListViewItem pTempItem = (ListViewItem)pValue[j];
                                string pDugFaceName = pTempItem.Text;
                                string pDugTeamName = pTempItem.SubItems[1].Text;
                                string pToCoalFaceName = pTempItem.SubItems[2].Text;
                                string pDugFaceType = pTempItem.SubItems[3].Text;
                                // The section name is written into every row of the group, not
                                // only the merged top row.
                                grdDugFaceTeam.Cell(pRows, 1).Text=pKey;
                                grdDugFaceTeam.Cell(pRows, 2).Text = pToCoalFaceName;
                                grdDugFaceTeam.Cell(pRows, 4).Text = pDugFaceType;
                                grdDugFaceTeam.Cell(pRows, 5).Text = pDugTeamName;
                                grdDugFaceTeam.Cell(pRows, 6).Text = pDugFaceName;
                                // m_AllFaceRows is added to without being reset here, so it counts
                                // faces across every call.
                                m_AllFaceRows++;
                            }
                            // This moves past the last row of the section so the next group starts
                            // on a fresh row.
                            pRows ++;
                        }
                        // The row count is set again from m_AllFaceRows. In the example of 4
                        // faces, m_LastRows becomes 9: rows 5 to 8 hold data, row 9 holds the
                        // remarks and row 10 the signature labels.
                        grdDugFaceTeam.Rows = m_AllFaceRows + m_StartRowIndex + 2;
                        m_LastRows = m_AllFaceRows + m_StartRowIndex;
                        //填充制表人、校对、掘进队长
                        grdDugFaceTeam.Cell(m_LastRows, 1).Text = @"说明：";
                        // The remark row merges columns 2 to the last column into one free-text
                        // cell next to its label.
                        grdDugFaceTeam.Range(m_LastRows, 2, m_LastRows, grdDugFaceTeam.Cols - 1).Merge();
                        // The preparer label sits in column 1, and tspSave_Click reads the
                        // preparer's name from column 2 of this same row.
                        grdDugFaceTeam.Cell(m_LastRows + 1, 1).Text = @"制表人：";
                        grdDugFaceTeam.Cell(m_LastRows + 1, 3).Text = @" 校对：";
                        grdDugFaceTeam.Cell(m_LastRows + 1, 5).Text = @" 掘进队长：";
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取工作面及队伍情况统计表数据
        /// </summary>
        /// <returns></returns>
        private SortedList<string, ArrayList> GetDugFaceData()
        {
            // Returns the faces grouped by section name, or null after showing a message if any
            // query fails. InitFormUI accepts null and then leaves the grid unfilled.
            try
            {
                SortedList<string, ArrayList> pSortList = new SortedList<string, ArrayList>();
                // The section list is already de-duplicated, so each key is added to the sorted
                // list only once and Add cannot hit a duplicate key.
                ArrayList pWkSctnList = GetWkSctnList();
                if (pWkSctnList.Count != 0)
                {
                    //获取工作面名称、队长名称、采面类型
                    string pDugFaceTable = ZipClassName.GetLayerFullName(EnumLayerName.enumW_WKDIRDEF);
                    string pDugTeamTable = ZipClassName.GetLayerFullName(EnumLayerName.enumW_WORKERDEF);
                    // One connection and query is made per section; the rows come back ordered by
                    // face type code.
                    for (int i = 0; i < pWkSctnList.Count; i++)
                    {
                        ArrayList pArrayList = new ArrayList();
                        string pWkSctnName = pWkSctnList[i].ToString();
                        // The table names come from the layer-name lookup, while the section name
                        // is passed as a parameter. The second selected column is read but never
                        // used.
                        string sqlCommond = @"Select A.DugFaceName,A.ToWkSctnName,B.DugTeamName,A.ToCoalFaceName,A.DugFaceType  DugFaceType From " +
                            pDugFaceTable + " As A," + pDugTeamTable + " As B Where A.DugTeamID=B.DugTeamID And A.ToWkSctnName=@WkSctnName" +
                            " Order by A.DugFaceType ASC";
                        using (SqlConnection con = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                        {
                            con.Open();
                            SqlCommand command = new SqlCommand(sqlCommond, con);
                            command.Parameters.AddWithValue("@WkSctnName", pWkSctnName);
                            SqlDataReader read = command.ExecuteReader();
                            while (read.Read())
                            {
                                // The face and team names are read with GetString without a null
                                // check, so a null in either throws and ends the whole load
                                // through the catch below.
                                string pDugFaceName = read.GetString(0);
                                string pDugTeamName = read.GetString(2);
                                //有可能未填采面地址
                                string pToCoalFaceName = read.IsDBNull(3) ? string.Empty : read.GetString(3);
                                // The type code maps 0 to coal roadway and 1 to rock roadway; a
                                // null or any other code stays "未知", which is also the third item
                                // offered in the column-4 combo.
                                int pStatType = read.IsDBNull(4) ? -1 : read.GetInt32(4);
                                string pDugFaceType = "未知";
                                if (pStatType == 0)
                                {
                                    pDugFaceType = @"煤巷掘进";
                                }
                                if (pStatType == 1)
                                {
                                    pDugFaceType = @"岩巷掘进";
                                }
                                ListViewItem pTempItem = new ListViewItem(pDugFaceName);
                                pTempItem.SubItems.Add(pDugTeamName);
                                pTempItem.SubItems.Add(pToCoalFaceName);
                                pTempItem.SubItems.Add(pDugFaceType);
                                pArrayList.Add(pTempItem);
                            }
                            con.Close();
                        }
                        // The section is keyed even when its query returned no rows. InitFormUI
                        // then writes nothing for it and uses up no row.
                        pSortList.Add(pWkSctnName, pArrayList);
                    }
                }
                return pSortList;
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"读取掘进工作面数据时出错：" + pE.Message, @"读取数据出错", MessageBoxButtons.OK);
                return null;
            }
        }
        /// <summary>
        /// 获取所属采区
        /// </summary>
        /// <returns></returns>
        private ArrayList GetWkSctnList()
        {
            // Collects each distinct non-null section name in the order the database returns them.
            // On error it shows a message and returns an empty list, which makes GetDugFaceData
            // return an empty sorted list.
            try
            {
                ArrayList pArrayList = new ArrayList();
                string pLayerName = ZipClassName.GetLayerFullName(EnumLayerName.enumW_WKDIRDEF);
                string sqlCommond = "Select ToWkSctnName From " + pLayerName;
                using (SqlConnection con = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    con.Open();
                    SqlCommand command = new SqlCommand(sqlCommond, con);
                    SqlDataReader read = command.ExecuteReader();
                    while (read.Read())
                    {
                        // Null section names are skipped, so faces with no section never show up
                        // in the report.
                        if (!read.IsDBNull(0))
                        {
                            string pValue = read.GetString(0);
                            // Contains checks the list in order, which keeps only the first copy
                            // of each name.
                            if (!pArrayList.Contains(pValue))
                            {
                                pArrayList.Add(pValue);
                            }
                        }
                    }
                    read.Close();
                    con.Close();
                }
                return pArrayList;
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"读取掘进工作面数据时出错：" + pE.Message, @"读取数据出错", MessageBoxButtons.OK);
                return new ArrayList();
            }
        }

        /// <summary>
        /// The column is taken from the active cell and the row from the event, and InitCombo
        /// decides from both whether to fill the list.
        /// </summary>
        private void grdDugFaceTeam_ComboDropDown(object Sender, FlexCell.Grid.ComboDropDownEventArgs e)
        {
            try
            {
                int pCol = grdDugFaceTeam.ActiveCell.Col;
               
                int pRow = e.Row;
                InitCombo(pRow, pCol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 根据活动单元格的行和列初始化下拉框
        /// </summary>
        /// <param name="pRow">活动单元格所在的行</param>
        /// <param name="pCol">活动单元格所在的列</param>
        private bool InitCombo(int pRow, int pCol)
        {
            // Returns true whether or not the list was filled, and false only if an exception was
            // thrown.
            try
            {
                if (pCol == 4)
                {
                    // Combo box 0 is shared by every combo cell, so it is cleared and filled again
                    // on each drop-down of a column-4 cell in the data band.
                    FlexCell.ComboBox pComboBox = grdDugFaceTeam.ComboBox(0);
                    if (pRow >= m_StartRowIndex&&pRow<m_LastRows)
                    {
                        pComboBox.Items.Clear();
                        pComboBox.Items.Add("煤巷掘进");
                        pComboBox.Items.Add("岩巷掘进");
                        pComboBox.Items.Add("未知");
                        // Selecting index 0 preselects coal roadway each time the list opens.
                        pComboBox.SelectedIndex = 0;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void tspExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid writes the .xls file itself; a cancelled dialog does nothing, and
                // export errors are shown in a message.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = @"Excel 文件(*.xls)|*.xls";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string pSaveExcelPath = saveFileDialog.FileName;
                    grdDugFaceTeam.ExportToExcel(pSaveExcelPath, false, false);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"导出Excel文件时出错：" + pE.Message, @"导出出错", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Preview, print, page setup and close each ignore any exception they throw.
        /// </summary>
        private void tspPreview_Click(object sender, EventArgs e)
        {
            try
            {
                grdDugFaceTeam.PrintPreview();
            }
            catch
            {
            }
        }

        private void tspPrint_Click(object sender, EventArgs e)
        {
            try
            {
                grdDugFaceTeam.Print();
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

        /// <summary>
        /// Saves one record per data row, then the whole grid as a report. The order matters:
        /// m_SaveDateTime must be set before ChecWorkStatIsExsit runs, because that check filters
        /// on it.
        /// </summary>
        private void tspSave_Click(object sender, EventArgs e)
        {
            try
            {

                //保存数据
                string pDateTimeString = grdDugFaceTeam.Cell(3, 6).Text;
                // The month is taken from cell (3,6), whatever the current date. Text that cannot
                // be parsed throws, and the outer catch reports it.
                DateTime pValueTime = Convert.ToDateTime(pDateTimeString);
                m_SaveDateTime = pValueTime.ToString(m_DateTimeFormat);
                int pYear = pValueTime.Year;
                int pMonth = pValueTime.Month;
                if (CheckData())
                {
                    // Seeds the carried-forward section and count from the first data row. Merged
                    // groups only keep the count in their top row, so later rows keep using the
                    // last non-empty value. In the 3-face example, rows 6 and 7 get count 3 from
                    // row 5.
                    string pWkSctnName = grdDugFaceTeam.Cell(m_StartRowIndex, 1).Text;
                    int pTeamCount = Convert.ToInt32(grdDugFaceTeam.Cell(m_StartRowIndex, 3).Text);
                    // A failed save stops the loop with a message, and rows saved before it stay
                    // in the database.
                    for (int i = m_StartRowIndex; i < m_LastRows; i++)
                    {
                        string pStatPlace = grdDugFaceTeam.Cell(i, 6).Text;
                        if (grdDugFaceTeam.Cell(i, 1).Text != string.Empty)
                        {
                            pWkSctnName = grdDugFaceTeam.Cell(i, 1).Text;
                        }
                        if (grdDugFaceTeam.Cell(i, 3).Text != string.Empty)
                        {
                            pTeamCount = Convert.ToInt32(grdDugFaceTeam.Cell(i, 3).Text);
                        }
                        DugFaceAndTeamStat DugFaceAndTeam;
                        // The place name in column 6 together with the month picks an existing
                        // record to load, so saving the same month again updates it instead of
                        // adding a new one.
                        if (ChecWorkStatIsExsit(pStatPlace))
                            DugFaceAndTeam = new DugFaceAndTeamStat(pStatPlace);
                        else
                            DugFaceAndTeam = new DugFaceAndTeamStat();
                        DugFaceAndTeam.WkSctnName = pWkSctnName;
                        DugFaceAndTeam.CoalFaceName = grdDugFaceTeam.Cell(i, 2).Text;
                        DugFaceAndTeam.TeamCout = pTeamCount;
                        DugFaceAndTeam.TunType = grdDugFaceTeam.Cell(i, 4).Text;
                        DugFaceAndTeam.DugTeamName = grdDugFaceTeam.Cell(i, 5).Text;
                        DugFaceAndTeam.WorkPlace = pStatPlace;
                        DugFaceAndTeam.DateTime = m_SaveDateTime;
                        //保存数据
                        bool pSaved = DugFaceAndTeam.SaveToDB();
                        if (!pSaved)
                        {
                            MessageBox.Show(@"保存" + pStatPlace + @"的数据时出错！", @"保存出错", MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
                // The report code and file name both end in m_SaveDateTime, so one month maps to
                // one report record and one file.
                m_SaveWorkStatFile = m_SaveFileName + m_SaveDateTime + ".xml";
                string pReportCode = m_StatReportCodeStartLabel + m_SaveDateTime;
                //保存统计报表
                DugFaceAndTeamStatReport pDugFaceAndTeamStatReport;
                if (CheckStatReportIsExsit(pReportCode))
                    pDugFaceAndTeamStatReport = new DugFaceAndTeamStatReport(pReportCode);
                else
                    pDugFaceAndTeamStatReport = new DugFaceAndTeamStatReport();
                pDugFaceAndTeamStatReport.ReportCode = pReportCode;
                pDugFaceAndTeamStatReport.Year = pYear;
                pDugFaceAndTeamStatReport.Month = pMonth;
                pDugFaceAndTeamStatReport.TableDateTime = m_SaveDateTime;
                // The preparer's name is read from column 2 of the signature row, next to the
                // label written by InitFormUI.
                pDugFaceAndTeamStatReport.TablePerson = grdDugFaceTeam.Cell(m_LastRows + 1, 2).Text;

                string pFileName = m_SaveFileName + m_SaveDateTime + ".xml";
                // The grid is exported to a file first, and that file's bytes are then read back
                // as the report content stored in the database.
                string pPath = System.AppDomain.CurrentDomain.BaseDirectory +
                  @"SaveWorkStat\" + pFileName;
                bool pExported = grdDugFaceTeam.ExportToXML(pPath);
                if (!pExported)
                {
                    MessageBox.Show(@"保存文件" + pFileName + @"时出错！", @"保存出错", MessageBoxButtons.OK);
                    return;
                }
                byte[] pValue = FileAndBoldConvert.FileToBlod(pPath);
                pDugFaceAndTeamStatReport.ReportContent = pValue;
                pDugFaceAndTeamStatReport.FileName=pFileName;

                bool pIsSucceed = pDugFaceAndTeamStatReport.SaveToDB();
                if (!pIsSucceed)
                {
                    MessageBox.Show(@"保存统计报表时出错！", @"保存出错", MessageBoxButtons.OK);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"保存时出错：" + pE.Message, @"保存出错", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// 检查该报表是否存在
        /// </summary>
        /// <param name="pReportCode"></param>
        /// <returns></returns>
        private bool CheckStatReportIsExsit(string pReportCode)
        {
            // Returns true when at least one report with this code exists, and false when none is
            // found or the query fails, so on an error the save goes ahead with a new report
            // object.
            try
            {
                string pLayerName=ZipClassName.GetLayerFullName(EnumLayerName.enumR_ST_DugFaceAndTeamStatReport);
                string StrCmd = @"Select ReportCode From " + pLayerName +
                    @" Where ReportCode=@ReportCode";
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    int pIsExsit = -1;
                    conn.Open();
                    SqlCommand cmd1 = new SqlCommand(StrCmd, conn);
                    cmd1.Parameters.AddWithValue("@ReportCode", pReportCode ?? string.Empty);
                    SqlDataReader read = cmd1.ExecuteReader();
                    while (read.Read())
                    {
                        pIsExsit = 1;
                        break;
                    }
                    read.Close();
                    conn.Close();
                    if (pIsExsit == 1)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 检查该地点本月的统计数据是否存在
        /// </summary>
        /// <param name="pDugFaceName"></param>
        /// <returns></returns>
        private bool ChecWorkStatIsExsit(string pDugFaceName)
        {
            // Matches on both the work place and m_SaveDateTime, so the same place is looked up
            // separately for each month. A query failure counts as not found.
            try
            {
                string pLayerName= ZipClassName.GetLayerFullName(EnumLayerName.enumR_ST_DugFaceAndTeamStat);
                string StrCmd = @"Select WorkPlace From " + pLayerName +
                    @" Where WorkPlace=@WorkPlace And DateTime=@DateTime";
                int pIsExsit = -1;
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand cmd1 = new SqlCommand(StrCmd, conn);
                    cmd1.Parameters.AddWithValue("@WorkPlace", pDugFaceName ?? string.Empty);
                    cmd1.Parameters.AddWithValue("@DateTime", m_SaveDateTime ?? string.Empty);
                    SqlDataReader read = cmd1.ExecuteReader();
                    while (read.Read())
                    {
                        pIsExsit = 1;
                    }
                    conn.Close();
                }
                if (pIsExsit == 1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// 检查数据
        /// </summary>
        private bool CheckData()
        {
            // The only check before saving is that the work place in column 6 is filled on every
            // data row; the message gives the row index of the first empty one.
            try
            {
                for (int i = m_StartRowIndex; i < m_LastRows; i++)
                {
                    string pWorkPlace = grdDugFaceTeam.Cell(i, 6).Text;
                    if (pWorkPlace == string.Empty)
                    {
                        MessageBox.Show(@"单元格("+i.ToString()+@",6)不能为空！", @"格式", MessageBoxButtons.OK);
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restores a stored report: the dialog supplies the file name, the bytes and the month.
        /// The bytes are written under SaveWorkStat and then loaded into the grid.
        /// </summary>
        private void tspOpen_Click(object sender, EventArgs e)
        {
            try
            {
                string pLayerName = ZipClassName.GetLayerFullName(EnumLayerName.enumR_ST_DugFaceAndTeamStatReport);
                frmOpenHighEffectDug frm = new frmOpenHighEffectDug(pLayerName);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string pSaveWorkStatFile = System.AppDomain.CurrentDomain.BaseDirectory +
                      @"SaveWorkStat\" + frm.FileNameAll;
                    if (FileAndBoldConvert.BlodToFile(frm.FileContent, pSaveWorkStatFile))
                    {
                        bool pLoaded = grdDugFaceTeam.LoadFromXML(pSaveWorkStatFile);
                        if (!pLoaded)
                        {
                            MessageBox.Show(@"打开文件出错！", @"打开文件", MessageBoxButtons.OK);
                        }
                        //报表的行数随打开的表而定
                        m_AllFaceRows = grdDugFaceTeam.Rows - m_StartRowIndex - 2;
                        m_LastRows = m_StartRowIndex + m_AllFaceRows;
                        // Here m_SaveDateTime is built by joining the year and month numbers with
                        // a dash, not with m_DateTimeFormat.
                        m_SaveDateTime = frm.Year.ToString() + @"-" + frm.Month.ToString();
                    }
                    else
                    {
                        MessageBox.Show(@"打开文件出错！", @"打开文件", MessageBoxButtons.OK);
                    }
                }
                // The dialog is disposed on every path that does not throw, including when it is
                // cancelled.
                frm.Dispose();
            }
            catch (Exception pE)
            {
                MessageBox.Show(@"打开文件出错：" + pE.Message, @"打开文件", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Wired to SelectedIndexChanged, so choosing an item runs the matching context-menu
        /// handler straight away.
        /// </summary>
        private void tspCommand_Click(object sender, EventArgs e)
        {
            try
            {
                if (tspCommand.Text == @"增加一行")
                {
                    tspAddRow_Click(sender, e);
                }
                if (tspCommand.Text == @"删除选择行")
                {
                    tspDeleRow_Click(sender, e);
                }
                if (tspCommand.Text == @"合并所选择的单元格")
                {
                    tspMerge_Click(sender, e);
                }
                if (tspCommand.Text == @"取消合并")
                {
                    tspCancelMerge_Click(sender, e);
                }
            }
            catch
            {
            }
        }

        private void tspAddRow_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows can only be added while the top of the selection lies in the data band.
                int pSelctRowIndex = grdDugFaceTeam.Selection.FirstRow;
                int pSelctColIndex = grdDugFaceTeam.Selection.FirstCol;
                if (pSelctRowIndex >= m_StartRowIndex && pSelctRowIndex < m_LastRows)
                {
                    // Selecting the first data row inserts below it; any other row inserts at the
                    // selected row and pushes it down.
                    if (pSelctRowIndex == m_StartRowIndex)
                    {
                        grdDugFaceTeam.InsertRow(pSelctRowIndex + 1, 1);
                    }
                    else
                    {
                        grdDugFaceTeam.InsertRow(pSelctRowIndex, 1);
                    }
                    // Both counters move together so the band grows by one row and the footer rows
                    // stay below it.
                    m_AllFaceRows++;
                    m_LastRows = m_StartRowIndex + m_AllFaceRows;
                    // Refills the shared combo list when the selection is in column 4.
                    InitCombo(pSelctRowIndex, pSelctColIndex);
                }
                else
                {
                    int pStartRow = m_StartRowIndex;
                    int pEndRow = m_LastRows - 1;
                    System.Windows.Forms.MessageBox.Show(@"只能在行号为" + pStartRow.ToString() + @"与行号为" + pEndRow.ToString()
                         + @"之间添加行", "添加行！", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            catch
            {
            }
        }
        private void tspDeleRow_Click(object sender, EventArgs e)
        {
            try
            {
                int pSelctRowIndex = grdDugFaceTeam.Selection.FirstRow;
                int pSelctColIndex = grdDugFaceTeam.Selection.FirstCol;
                // Only rows after the first data row and before m_LastRows can be removed, so the
                // first data row always stays.
                if (pSelctRowIndex > m_StartRowIndex && pSelctRowIndex < m_LastRows)
                {
                    grdDugFaceTeam.RemoveItem(pSelctRowIndex);
                    // The band shrinks by one, which moves m_LastRows and the footer rows up with
                    // it.
                    m_AllFaceRows--;
                    m_LastRows = m_StartRowIndex + m_AllFaceRows;
                    InitCombo(pSelctRowIndex, pSelctColIndex);
                }
                else
                {
                    int pStartRow = m_StartRowIndex;
                    int pEndRow = m_LastRows - 1;
                    MessageBox.Show(@"只能在行号为" + pStartRow.ToString() + @"与行号为" + pEndRow.ToString()
                         + @"之间删除行", @"删除行！", MessageBoxButtons.OK);
                }
            }
            catch
            {
            }
        }

        private void tspMerge_Click(object sender, EventArgs e)
        {
            try
            {
                // Both the first and the last selected rows must be inside the data band, so the
                // header and footer rows cannot be merged.
                int pSelctFirstIndex = grdDugFaceTeam.Selection.FirstRow;
                int pSelctLastIndex = grdDugFaceTeam.Selection.LastRow;
                if (pSelctFirstIndex >= m_StartRowIndex && pSelctLastIndex < m_LastRows)
                {
                    grdDugFaceTeam.Selection.MergeCells = true;
                }
                else
                {
                    int pStartRow = m_StartRowIndex;
                    int pEndRow = m_LastRows - 1;
                    MessageBox.Show(@"只能在行号为" + pStartRow.ToString() + @"与行号为" + pEndRow.ToString()
                         + @"之间合并单位格", @"合并单位格！", MessageBoxButtons.OK);
                }
            }
            catch
            {
            }
        }

        private void tspCancelMerge_Click(object sender, EventArgs e)
        {
            try
            {
                int pSelctFirstIndex = grdDugFaceTeam.Selection.FirstRow;
                int pSelctLastIndex = grdDugFaceTeam.Selection.LastRow;
                // The same band check as merging applies, so merges in the header or footer cannot
                // be undone from here.
                if (pSelctFirstIndex >= m_StartRowIndex && pSelctLastIndex < m_LastRows)
                {
                    grdDugFaceTeam.Selection.MergeCells = false;
                }
                else
                {
                    int pStartRow = m_StartRowIndex;
                    int pEndRow = m_LastRows - 1;
                    MessageBox.Show(@"只能在行号为" + pStartRow.ToString() + @"与行号为" + pEndRow.ToString()
                         + @"之间取消合并单位格", @"取消合并单位格！", MessageBoxButtons.OK);
                }
            }
            catch
            {
            }
        }
        private void tspPrintSet_Click(object sender, EventArgs e)
        {
            try
            {
                grdDugFaceTeam.ShowPageSetupDialog();
            }
            catch
            {
            }
        }
    }
}
