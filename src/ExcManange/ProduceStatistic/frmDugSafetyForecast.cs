/*
 * Builds and edits a monthly report of major safety issues at dug faces in a FlexCell grid shown
 * as a docked document window. On load it fills an XML grid template with one row per face from
 * the database, grouped by WkSctn name. Users then pick issue and measure text from drop-down
 * lists, edit rows and save. Saving writes one database record per face row, keyed by workplace
 * and month. It then exports the grid to XML and stores that file as a blob in a monthly report
 * record, which the Open button can later restore into the grid. The fields m_StartRowIndex,
 * m_AllFaceRows and m_LastRows bound the editable data rows and are updated whenever rows are
 * added or removed or a saved report is opened.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using WeifenLuo.WinFormsUI.Docking;

using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 掘进工作面重大安全问题预报
    /// </summary>
    public partial class frmDugSafetyForecast : DockContent
    {
        /// <summary>
        /// First grid row of face data. The rows above it come from the XML template and include
        /// the report date cell at (5,6).
        /// </summary>
        private int m_StartRowIndex = 8;
        /// <summary>
        /// Number of face data rows. InitFormUI, adding and removing rows, and opening a report all
        /// change it, and m_LastRows is derived from it.
        /// </summary>
        private int m_AllFaceRows = 0;
        /// <summary>
        /// Exclusive end of the data rows, set to m_StartRowIndex + m_AllFaceRows. The legend sits
        /// at this row and the next, and the signature line two rows below. It stays 0 if
        /// InitFormUI never places rows, which makes every data-row loop empty.
        /// </summary>
        private int m_LastRows = 0;
        // 文件名字、
        private string m_WorkStatFile = string.Empty;
        /// <summary>
        /// Template file name, looked up under the WorkStatistic folder beside the executable. The
        /// form builds the report only when this file exists.
        /// </summary>
        private string m_FileName = "掘进工作面重大安全问题预报.xml";
        /// <summary>
        /// Prefix of the saved XML file name. tspSave_Click appends the yyyy-MM month and ".xml".
        /// </summary>
        private string m_SaveFileName = "掘进工作面重大安全问题预报";
        /// <summary>
        /// Month format used for the record key in database queries, the report code and the saved
        /// file name.
        /// </summary>
        private string m_DateTimeFormat = "yyyy-MM";
        private string m_DateTime = string.Empty;
        /// <summary>
        /// Month key that tspSave_Click writes from cell (5,6) before any record lookup.
        /// ChecWorkStatIsExsit filters on it.
        /// </summary>
        private string m_SaveDateTime = string.Empty;

        /// <summary>
        /// Prefix of each report code. The month string follows it, so every save for the same
        /// month produces the same code.
        /// </summary>
        private string m_StatReportCodeStartLabel = "DSF";

        /// <summary>
        /// 掘进工作面重大安全问题预报
        /// </summary>
        public frmDugSafetyForecast()
        {
            // InitializeComponent wires the Load handler that builds the report, so nothing is
            // filled until the form loads.
            InitializeComponent();
        }

        private void frmDugSafetyForecast_Load(object sender, EventArgs e)
        {
            // Builds the report only when the template exists. It loads the XML layout, fills face
            // rows from the database, turns columns 4 and 5 of every data row into drop-down cells
            // and sets the date cell. Without the template, the grid keeps its designer state and
            // the command list stays empty.
            try
            {
                // The path is built from the application base directory, so the template must sit
                // in a WorkStatistic subfolder next to the program.
                m_WorkStatFile = AppDomain.CurrentDomain.BaseDirectory + "WorkStatistic\\" + m_FileName;
                if (File.Exists(m_WorkStatFile))
                {
                    grdDugForecast.LoadFromXML(m_WorkStatFile);
                    DateTime tNow = DateTime.Now;
                    m_DateTime = tNow.ToString(m_DateTimeFormat);
                    // If the database read fails this is null. InitFormUI then fails inside its
                    // own silent catch, leaving m_LastRows at 0, so the loops below do nothing.
                    SortedList<string, ArrayList> tAllData = GetDugFaceData();
                    // 初始化
                    InitFormUI(tAllData);
                    // Must run after InitFormUI, because m_LastRows is only known once the face
                    // rows are placed. The list contents are filled later, in
                    // grdDugForecast_ComboDropDown.
                    for (int i = m_StartRowIndex; i < m_LastRows; i++)
                    {
                        grdDugForecast.Cell(i, 4).CellType = FlexCell.CellTypeEnum.ComboBox;
                        grdDugForecast.Cell(i, 5).CellType = FlexCell.CellTypeEnum.ComboBox;
                    }
                    // Cell (5,6) holds the report date. tspSave_Click parses it to get the month
                    // key, so it starts as today's date in yyyy-MM-dd form.
                    grdDugForecast.Cell(5, 6).CellType = FlexCell.CellTypeEnum.Calendar;
                    grdDugForecast.Cell(5, 6).Text = System.DateTime.Now.Date.ToString("yyyy-MM-dd"); 
                    // Mirrors the context menu. tspCommand_SelectedIndexChanged matches these
                    // exact strings, so a text changed here must be changed there too.
                    tspCommand.Items.Add("增加一行");
                    tspCommand.Items.Add("删除选择行");
                    tspCommand.Items.Add("合并所选择的单元格");
                    tspCommand.Items.Add("取消合并");
                    tspCommand.Text = "单元格基本操作";
                    for (int i = m_StartRowIndex; i < m_LastRows; i++)
                    {
                        for (int j = 0; j < grdDugForecast.Cols; j++)
                        {
                            grdDugForecast.Cell(i, j).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        }
                    }
                }
                // Runs whether or not the template was found.
                grdDugForecast.Cell(1, 1).SetFocus();
            }
            catch (Exception pE)
            {
                MessageBox.Show("初始化报表时出错：" + pE.Message, "打开报表", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 获得掘进工作面相关数据
        /// </summary>
        /// <returns></returns>
        private SortedList<string, ArrayList> GetDugFaceData()
        {
            // Returns a map from each WkSctn name to its faces. Each face is a ListViewItem whose
            // text is the face name and whose first sub-item is the team name. SortedList orders
            // keys by string, which decides the order of groups in the grid. It runs one query per
            // WkSctn name, each on its own connection.
            try
            {
                SortedList<string, ArrayList> tAllData = new SortedList<string, ArrayList>();
                ArrayList tWkSctnList = GetWkSctnList();
                // With no names, including when GetWkSctnList failed and returned an empty list,
                // the result is an empty map, not null.
                if (tWkSctnList.Count > 0)
                {
                    string tDugFaceTableName = ZipName.ZipClassName.GetLayerFullName(EnumLayerName.S_ProduceStatic_DugFace);
                    string tDugTeamTableName = ZipName.ZipClassName.GetLayerFullName(EnumLayerName.B_DugTeam);
                    for (int i = 0; i < tWkSctnList.Count; i++)
                    {
                        ArrayList tAllFaceArray = new ArrayList();
                        string tWkSctnName = tWkSctnList[i].ToString();
                        // The inner join on DugTeamID drops faces with no matching team. The
                        // WkSctn name is passed as a parameter, while table names come from the
                        // layer-name helper.
                        string tSQLStr = "Select A.DugFaceName,A.ToWkSctnName,B.DugTeamName From " + tDugFaceTableName + " As A," + tDugTeamTableName + " As B Where A.DugTeamID=B.DugTeamID And A.ToWkSctnName=@WkSctnName";
                        using (SqlConnection tConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                        {
                            tConn.Open();
                            SqlCommand tCmd = new SqlCommand(tSQLStr, tConn);
                            tCmd.Parameters.AddWithValue("@WkSctnName", tWkSctnName);
                            SqlDataReader tReader = tCmd.ExecuteReader();
                            while (tReader.Read())
                            {
                                // GetString throws on a NULL face or team name. The catch below
                                // then shows a message and returns null instead of a partial map.
                                string tDugFaceName = tReader.GetString(0);
                                string tDugTeamName = tReader.GetString(2);
                                ListViewItem tListItem = new ListViewItem(tDugFaceName);
                                tListItem.SubItems.Add(tDugTeamName);
                                tAllFaceArray.Add(tListItem);
                            }
                            tConn.Close();
                        }
                        // Add throws on a duplicate key, which cannot happen because GetWkSctnList
                        // keeps each name once.
                        tAllData.Add(tWkSctnName, tAllFaceArray);
                    }
                }
                return tAllData;
            }
            catch (Exception pE)
            {
                MessageBox.Show("读取掘进工作面数据时出错：" + pE.Message, "读取数据出错", MessageBoxButtons.OK);
                return null;
            }
        }

        /// <summary>
        /// 获得掘进工作面至名称列表
        /// </summary>
        /// <returns></returns>
        private ArrayList GetWkSctnList()
        {
            // Reads ToWkSctnName from every face row, skipping NULLs and keeping each name once in
            // first-seen order. Contains is a linear scan, so the cost grows with rows times
            // distinct names. On any error it shows a message and returns an empty list, so
            // callers carry on with no data.
            try
            {
                ArrayList tWkSctnList = new ArrayList();
                string tDugFaceTableName = ZipName.ZipClassName.GetLayerFullName(EnumLayerName.S_ProduceStatic_DugFace);
                string tSQLStr = "Select ToWkSctnName From " + tDugFaceTableName;
                using (SqlConnection tConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    tConn.Open();
                    SqlCommand tCmd = new SqlCommand(tSQLStr, tConn);
                    SqlDataReader tReader = tCmd.ExecuteReader();
                    while (tReader.Read())
                    {
                        if (!tReader.IsDBNull(0))
                        {
                            string tToWkSctnName = tReader.GetString(0);
                            if (!tWkSctnList.Contains(tToWkSctnName))
                            {
                                tWkSctnList.Add(tToWkSctnName);
                            }
                        }
                    }
                    tReader.Close();
                    tConn.Close();
                }
                return tWkSctnList;
            }
            catch (Exception pE)
            {
                MessageBox.Show("读取掘进工作面数据时出错：" + pE.Message, "读取数据出错", MessageBoxButtons.OK);
                return new ArrayList();
            }
        }
        /// <summary>
        /// 初始化窗口UI
        /// </summary>
        /// <param name="pAllData"></param>
        private void InitFormUI(SortedList<string, ArrayList> pAllData)
        {
            // Lays out the rows as: template header, one data row per face grouped by WkSctn name,
            // two merged legend rows, then one signature row. Example with name A (3 faces) and B
            // (1 face): Rows = 4 + 8 + 3 = 15. A fills rows 8–10 with column 1 merged, B fills row
            // 11, m_LastRows = 12, the legend takes rows 12–13 and the signature row is 14. Any
            // exception is swallowed.
            try
            {
                int tNewI = m_StartRowIndex;
                // 先按工作面的个数设好行数，再填写
                int tFaceCount = 0;
                foreach (ArrayList tFaces in pAllData.Values)
                {
                    tFaceCount += tFaces.Count;
                }
                grdDugForecast.Rows = tFaceCount + m_StartRowIndex + 3;
                for (int i = 0; i < pAllData.Count; i++)
                {
                    string tWkSctnName = pAllData.Keys[i].ToString();
                    ArrayList tArray = pAllData.Values[i];
                    if (tArray.Count > 1)
                    {
                        // Column 1 is merged across the group's rows before they are filled. Every
                        // row still gets the name written, and tspSave_Click reads it back.
                        grdDugForecast.Range(tNewI, 1, tNewI + tArray.Count - 1, 1).Merge();
                    }
                    for (int j = 0; j < tArray.Count; j++)
                    {
                        // The row advances before every face except the first, and once more after
                        // the group ends, so groups sit directly below each other.
                        if (j != 0)
                        {
                            tNewI = tNewI + 1;
                        }
                        ListViewItem tItem = (ListViewItem)tArray[j];
                        string tDugFaceName = tItem.Text;
                        string tDugTeamName = tItem.SubItems[1].Text;
                        grdDugForecast.Cell(tNewI, 1).Text = tWkSctnName;
                        grdDugForecast.Cell(tNewI, 2).Text = tDugTeamName;
                        grdDugForecast.Cell(tNewI, 3).Text = tDugFaceName;
                        // Counts up from the field's current value rather than from zero, so this
                        // relies on being called once on a fresh form.
                        m_AllFaceRows++;
                    }
                    tNewI++;
                }
                // Recomputed from the counted rows. In the normal case this equals the row count
                // set above.
                grdDugForecast.Rows = m_AllFaceRows + m_StartRowIndex + 3;
                m_LastRows = m_AllFaceRows + m_StartRowIndex;

                // The eight numbered contents in this legend match the first eight choices
                // InitCombo offers for column 4.
                grdDugForecast.Cell(m_LastRows, 1).Text = "内容: 1.改棚 2.过老巷  3.贯通 4.拨门 5.过断层 6.探放水 7.揭煤 8.高突地点";
                grdDugForecast.Range(m_LastRows, 1, m_LastRows + 1, grdDugForecast.Cols - 1).Merge();
                // Signature labels sit in columns 1, 3 and 5. tspSave_Click reads the person from
                // column 2, to the right of the first label.
                grdDugForecast.Cell(m_LastRows + 2, 1).Text = "制表人：";
                grdDugForecast.Cell(m_LastRows + 2, 3).Text = " 校对：";
                grdDugForecast.Cell(m_LastRows + 2, 5).Text = " 掘进队长：";
            }
            catch
            {

            }
        }
        private void grdDugForecast_ComboDropDown(object Sender, FlexCell.Grid.ComboDropDownEventArgs e)
        {
            try
            {
                // The column comes from the active cell and the row from the event. InitCombo then
                // refills the shared list for that cell.
                int pCol = grdDugForecast.ActiveCell.Col;
                int pRow = e.Row;
                InitCombo(pRow, pCol);
            }
            catch
            {
            }
        }
        private bool InitCombo(int pRow, int pCol)
        {
            // The grid's combo at index 0 serves both drop-down columns, so its items are cleared
            // and refilled on every drop-down. Column 4 gets issue types and column 5 the matching
            // measures. Each list ends with "未知" and preselects the first item. Rows outside the
            // data range get no refill. It also re-centres all data rows, which is why row add and
            // delete call it. Returns false on any exception.
            try
            {
                if (pCol == 4)
                {
                    FlexCell.ComboBox tComboBox = grdDugForecast.ComboBox(0);
                    if (pRow >= m_StartRowIndex && pRow < m_LastRows)
                    {
                        tComboBox.Items.Clear();

                        tComboBox.Items.Add("改棚");
                        tComboBox.Items.Add("过老巷");
                        tComboBox.Items.Add("贯通");
                        tComboBox.Items.Add("拨门");
                        tComboBox.Items.Add("过断层");
                        tComboBox.Items.Add("探放水");
                        tComboBox.Items.Add("揭煤");
                        tComboBox.Items.Add("高突地点");
                        tComboBox.Items.Add("未知");
                        tComboBox.SelectedIndex = 0;
                    }
                }
                if (pCol == 5)
                {
                    FlexCell.ComboBox tComboBox = grdDugForecast.ComboBox(0);
                    if (pRow >= m_StartRowIndex && pRow < m_LastRows)
                    {
                        tComboBox.Items.Clear();
                        tComboBox.Items.Add("改棚措施");
                        tComboBox.Items.Add("过老巷措施");
                        tComboBox.Items.Add("贯通措施");
                        tComboBox.Items.Add("拨门措施");
                        tComboBox.Items.Add("过断层措施");
                        tComboBox.Items.Add("探放水措施");
                        tComboBox.Items.Add("揭煤措施");
                        tComboBox.Items.Add("高突地点措施");
                        tComboBox.Items.Add("未知");
                        tComboBox.SelectedIndex = 0;
                    }
                }
                for (int i = m_StartRowIndex; i < m_LastRows; i++)
                {
                    for (int j = 0; j < grdDugForecast.Cols; j++)
                    {
                        grdDugForecast.Cell(i, j).Alignment = FlexCell.AlignmentEnum.CenterCenter;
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
                // Exports the grid to an .xls path the user chooses. Cancelling the dialog does
                // nothing, and export errors are shown in a message box.
                SaveFileDialog tSaveFileDlg = new SaveFileDialog();
                tSaveFileDlg.Filter = "Excel 文件(*.xls)|*.xls";
                if (tSaveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    string tFileName = tSaveFileDlg.FileName;
                    grdDugForecast.ExportToExcel(tFileName, false, false);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show("导出Excel文件时出错：" + pE.Message, "导出出错", MessageBoxButtons.OK);
            }
        }
        private void tspPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // Preview errors are swallowed without a message.
                grdDugForecast.PrintPreview();
            }
            catch
            {

            }
        }
        private void tspPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Print errors are swallowed without a message.
                grdDugForecast.Print();
            }
            catch
            {

            }
        }
        private void tspExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing a DockContent closes this docked document window.
                Close();
            }
            catch
            {

            }
        }
        private void tspOpen_Click(object sender, EventArgs e)
        {
            // Restores a saved report. The dialog lists records of the report table, and the
            // chosen record's blob is written to disk and loaded into the grid. The month string
            // set here joins numbers without padding, but tspSave_Click replaces it from cell
            // (5,6) before any use.
            try
            {
                string tTableName = ZipName.ZipClassName.GetLayerFullName(EnumLayerName.S_HighEffectDug_SaftyForecastReport);
                frmOpenHighEffectDug tOpenFileFrm = new frmOpenHighEffectDug(tTableName);
                if (tOpenFileFrm.ShowDialog() == DialogResult.OK)
                {
                    // The file goes to the SaveWorkStat folder beside the program, the same folder
                    // tspSave_Click writes to. Opening a report therefore overwrites any local
                    // file with that name.
                    string tFileName = AppDomain.CurrentDomain.BaseDirectory + "SaveWorkStat\\" + tOpenFileFrm.FileNameAll;
                    if (CommonLib.FileAndBoldConvert.BlodToFile(tOpenFileFrm.FileContent, tFileName))
                    {
                        bool tLoaded = grdDugForecast.LoadFromXML(tFileName);
                        if (!tLoaded)
                        {
                            MessageBox.Show("打开文件时出错！", "打开文件", MessageBoxButtons.OK);
                        }
                        // 报表的行数随打开的表而定
                        m_AllFaceRows = grdDugForecast.Rows - m_StartRowIndex - 3;
                        // Bounds come from the loaded grid's row count, which must again have 8
                        // header rows and 3 footer rows. For example, 15 rows gives m_AllFaceRows
                        // 4 and m_LastRows 12. This runs even when LoadFromXML reported failure.
                        m_LastRows = m_StartRowIndex + m_AllFaceRows;
                        // 年、月、制表时间
                        m_SaveDateTime = tOpenFileFrm.Year.ToString() + "-" + tOpenFileFrm.Month.ToString();
                    }
                    else
                    {
                        MessageBox.Show("打开文件时出错！", "打开文件", MessageBoxButtons.OK);
                    }
                }
                tOpenFileFrm.Dispose();
            }
            catch (Exception pE)
            {
                MessageBox.Show("打开文件时出错：" + pE.Message, "打开文件", MessageBoxButtons.OK);
            }
        }
        private void tspSave_Click(object sender, EventArgs e)
        {
            // Saves in a fixed order: parse the month from cell (5,6), check column 3, save one
            // record per data row, export the grid to XML, then store that file in the monthly
            // report record. A failure at any step shows a message and stops. An unparsable date
            // throws from Convert.ToDateTime into the outer catch.
            try
            {
                string tNewDateTime = grdDugForecast.Cell(5, 6).Text;
                DateTime tDateTime = Convert.ToDateTime(tNewDateTime);
                // This yyyy-MM key is used by ChecWorkStatIsExsit, the report code and the file
                // name, so it must be set before the loop.
                m_SaveDateTime = tDateTime.ToString(m_DateTimeFormat);
                if (CheckData())
                {
                    // Seeds the WkSctn name from the first data row. Rows whose column 1 is empty,
                    // such as rows added by the user, inherit the last non-empty name above them.
                    string tWkSctnName = grdDugForecast.Cell(m_StartRowIndex, 1).Text;
                    for (int i = m_StartRowIndex; i < m_LastRows; i++)
                    {
                        string tWorkPlace = grdDugForecast.Cell(i, 3).Text;
                        if (grdDugForecast.Cell(i, 1).Text != string.Empty)
                        {
                            tWkSctnName = grdDugForecast.Cell(i, 1).Text;
                        }
                        // 判断是否存在
                        DugFaceSaftyForecast tForecast;
                        // Chooses the constructor by whether a record for this workplace and month
                        // already exists: the workplace constructor if so, a new record otherwise.
                        if (ChecWorkStatIsExsit(tWorkPlace))
                        {
                            tForecast = new DugFaceSaftyForecast(tWorkPlace);
                        }
                        else
                        {
                            tForecast = new DugFaceSaftyForecast();
                        }
                        // 数据赋值
                        tForecast.DateTime = m_SaveDateTime;
                        tForecast.DugTeamName = grdDugForecast.Cell(i, 2).Text;
                        tForecast.ForecastContent = grdDugForecast.Cell(i, 4).Text;
                        tForecast.ForecastDateTime = grdDugForecast.Cell(i, 6).Text;
                        tForecast.MainMeasure = grdDugForecast.Cell(i, 5).Text;
                        tForecast.WkSctnName = tWkSctnName;
                        tForecast.WorkPlace = grdDugForecast.Cell(i, 3).Text;
                        // 存入数据库
                        bool tSaved = tForecast.SaveToDB();
                        // Returning here leaves earlier rows saved and writes neither the report
                        // file nor the report record.
                        if (!tSaved)
                        {
                            MessageBox.Show("保存" + tWorkPlace + "的数据时出错！", "保存出错", MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
                // 存入报表
                string tStatReportCode = m_StatReportCodeStartLabel + m_SaveDateTime;
                // The code is "DSF" plus the yyyy-MM key. CheckStatReportIsExsit decides whether
                // to open the record with that code or create a new one.
                DugFaceSaftyForecastReport tForecastReport;
                if (CheckStatReportIsExsit(tStatReportCode))
                {
                    tForecastReport = new DugFaceSaftyForecastReport(tStatReportCode);
                }
                else
                {
                    tForecastReport = new DugFaceSaftyForecastReport();
                }
                tForecastReport.ReportCode = tStatReportCode;
                tForecastReport.Year = tDateTime.Year;
                tForecastReport.Month = tDateTime.Month;
                tForecastReport.TableDateTime = m_SaveDateTime;
                // The person is taken from the cell to the right of the "制表人：" label placed by
                // InitFormUI.
                tForecastReport.TablePerson = grdDugForecast.Cell(m_LastRows + 2, 2).Text;
                string tShortFileName = m_SaveFileName + m_SaveDateTime + ".xml";
                string tFileName = AppDomain.CurrentDomain.BaseDirectory + "SaveWorkStat\\" + tShortFileName;
                // The XML file must be written before FileToBlod reads it back as the report
                // content.
                bool tExported = grdDugForecast.ExportToXML(tFileName);
                if (!tExported)
                {
                    MessageBox.Show("保存文件" + tShortFileName + "时出错！", "保存出错", MessageBoxButtons.OK);
                    return;
                }
                tForecastReport.FileName = tShortFileName;
                byte[] tContent = FileAndBoldConvert.FileToBlod(tFileName);
                tForecastReport.ReportContent = tContent;
                bool tReportSaved = tForecastReport.SaveToDB();
                if (!tReportSaved)
                {
                    MessageBox.Show("保存统计报表时出错！", "保存出错", MessageBoxButtons.OK);
                }
            }
            catch (Exception pE)
            {
                MessageBox.Show("保存时出错：" + pE.Message, "保存出错", MessageBoxButtons.OK);
            }
        }
        private bool CheckData()
        {
            // Requires a non-empty column 3 (face name) in every data row, because it becomes the
            // record's workplace. The message names the first empty cell by grid row. Any
            // exception returns false, which tspSave_Click treats as invalid input.
            try
            {
                for (int i = m_StartRowIndex; i < m_LastRows; i++)
                {
                    string tText = grdDugForecast.Cell(i, 3).Text;
                    if (tText == string.Empty)
                    {
                        MessageBox.Show("单元格(" + i.ToString() + ",3)不能为空！", "格式", MessageBoxButtons.OK);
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

        private bool CheckStatReportIsExsit(string pReportCode)
        {
            // Returns true only when a row with this code was read. A database error also yields
            // false, so the save then builds a new report object.
            try
            {
                string tTableName = ZipName.ZipClassName.GetLayerFullName(EnumLayerName.S_HighEffectDug_SaftyForecastReport);
                string tSQLStr = "Select ReportCode From " + tTableName + " Where ReportCode=@ReportCode";
                int tCount = -1;
                using (SqlConnection tConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    tConn.Open();
                    SqlCommand tCmd = new SqlCommand(tSQLStr, tConn);
                    tCmd.Parameters.AddWithValue("@ReportCode", (object)pReportCode ?? DBNull.Value);
                    SqlDataReader tReader = tCmd.ExecuteReader();
                    if (tReader.Read())
                    {
                        tCount = 1;
                    }
                    tReader.Close();
                    tConn.Close();
                }
                if (tCount == 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool ChecWorkStatIsExsit(string pDugFaceName)
        {
            // Matches the workplace and m_SaveDateTime, so it must be called after tspSave_Click
            // sets that month key. Errors are treated as "not found".
            try
            {
                string tTableName = ZipName.ZipClassName.GetLayerFullName(EnumLayerName.S_HighEffectDug_SafteyForecast);
                string tSQLStr = "Select WorkPlace From " + tTableName + " Where WorkPlace=@WorkPlace And DateTime=@DateTime";
                int tCount = -1;
                using (SqlConnection tConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    tConn.Open();
                    SqlCommand tCmd = new SqlCommand(tSQLStr, tConn);
                    tCmd.Parameters.AddWithValue("@WorkPlace", (object)pDugFaceName ?? DBNull.Value);
                    tCmd.Parameters.AddWithValue("@DateTime", (object)m_SaveDateTime ?? DBNull.Value);
                    SqlDataReader tReader = tCmd.ExecuteReader();
                    while (tReader.Read())
                    {
                        tCount = 1;
                    }
                    tConn.Close();
                }
                if (tCount == 1)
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
        /// 增加一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tspAddRow_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when the selection's first row is a data row. At the first data row
                // the new row goes below it, so a row is never inserted above m_StartRowIndex;
                // elsewhere it is inserted at the selected index. The counters grow by one and
                // InitCombo re-centres the data rows.
                int pRow = grdDugForecast.Selection.FirstRow;
                int pCol = grdDugForecast.Selection.FirstCol;
                if (pRow >= m_StartRowIndex && pRow < m_LastRows)
                {
                    if (pRow == m_StartRowIndex)
                    {
                        grdDugForecast.InsertRow(pRow + 1, 1);
                    }
                    else
                    {
                        grdDugForecast.InsertRow(pRow, 1);
                    }
                    m_AllFaceRows++;
                    m_LastRows = m_StartRowIndex + m_AllFaceRows;
                    InitCombo(pRow, pCol);
                }
                else
                {
                    MessageBox.Show("只能在行号为" + m_StartRowIndex.ToString() + "与行号为" + (m_LastRows - 1).ToString() + "之间添加行", "添加行！", MessageBoxButtons.OK);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 删除一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tspDelRow_Click(object sender, EventArgs e)
        {
            try
            {
                int pRow = grdDugForecast.Selection.FirstRow;
                int pCol = grdDugForecast.Selection.FirstCol;
                // The strict > excludes the first data row, so it can never be removed and at
                // least one data row stays. The legend and signature rows are also outside the
                // range.
                if (pRow > m_StartRowIndex && pRow < m_LastRows)
                {
                    grdDugForecast.RemoveItem(pRow);
                    m_AllFaceRows--;
                    m_LastRows = m_StartRowIndex + m_AllFaceRows;
                    InitCombo(pRow, pCol);
                }
                else
                {
                    MessageBox.Show("只能在行号为" + m_StartRowIndex.ToString() + "与行号为" + (m_LastRows - 1).ToString() + "之间删除行", "删除行！", MessageBoxButtons.OK);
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
                // Merging is allowed only for selections lying wholly within the data rows, which
                // keeps the header, legend and signature layout intact.
                if (grdDugForecast.Selection.FirstRow >= m_StartRowIndex && grdDugForecast.Selection.LastRow < m_LastRows)
                {
                    grdDugForecast.Selection.MergeCells = true;
                }
                else
                {
                    MessageBox.Show("只能在行号为" + m_StartRowIndex.ToString() + "与行号为" + (m_LastRows - 1).ToString() + "之间合并单元格", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                // Uses the same data-row limits as merging.
                if (grdDugForecast.Selection.FirstRow >= m_StartRowIndex && grdDugForecast.Selection.LastRow < m_LastRows)
                {
                    grdDugForecast.Selection.MergeCells = false;
                }
                else
                {
                    MessageBox.Show("只能在行号为" + m_StartRowIndex.ToString() + "与行号为" + (m_LastRows - 1).ToString() + "之间取消合并单元格", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {

            }
        }
        private void tspCommand_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Dispatches on the displayed text, matching the items added in the Load handler. The
            // text is not reset afterwards.
            if (tspCommand.Text == "增加一行")
            {
                tspAddRow_Click(sender, e);
            }
            if (tspCommand.Text == "删除选择行")
            {
                tspDelRow_Click(sender, e);
            }
            if (tspCommand.Text == "合并所选择的单元格")
            {
                tspMerge_Click(sender, e);
            }
            if (tspCommand.Text == "取消合并")
            {
                tspCancelMerge_Click(sender, e);
            }
        }

        private void tspPrintSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Page setup errors are swallowed without a message.
                grdDugForecast.ShowPageSetupDialog();
            }
            catch
            {
            }
        }
    }
}
