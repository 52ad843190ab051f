/*
 * Builds a monthly statistics sheet on a FlexCell grid and saves what the user types into it. On
 * load it reads a grid template from an XML file in the WorkStatistic folder and queries the coal
 * faces not marked deserted. It splits those faces into two groups: faces that have a row in the
 * parameter layer, and faces that do not. Each group is laid out as its own block of rows, and the
 * row counters recorded during that layout are shared by the format checks and by Save. Save
 * writes one record per face row, one per new-section row, and one report record that carries the
 * whole grid exported as XML. The Open button loads a saved grid from a file picked in a dialog,
 * and the other buttons export to Excel, print or close the form.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using IXVOTEC.MSRP.CommonLib;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 自定义生产准备工作情况表中布置工作面情况类型
    /// </summary>
    public partial class frmCoalProductionPrepareStat : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// 生产准备工作情况表  Model
        /// </summary>
        public frmCoalProductionPrepareStat()
        {
            // Only builds the controls and wires the Load and toolbar handlers. The template grid
            // and the database rows are read later, in the Load handler.
            this.InitializeComponent();
        }

        /// <summary>
        /// Full path of the template XML. It is built in the Load handler from the application base
        /// directory plus the WorkStatistic folder.
        /// </summary>
        private string m_WorkStatFile = string.Empty;
        /// <summary>
        /// Name of the template file, looked up under the WorkStatistic folder.
        /// </summary>
        private string m_FileName = "生产准备工作情况表.xml";
        /// <summary>
        /// Stem of each saved file name. Save appends m_SaveDateTime and ".xml" to it and writes
        /// the file under the SaveWorkStat folder.
        /// </summary>
        private string m_SaveFileName = "生产准备工作情况表";
        /// <summary>
        /// Year-month key for the current save, such as "Y-3" for month 3 of year Y. It is set by
        /// Save from the typed month, or by Open from the dialog. It is used as the DateTime of
        /// every record, as part of the report code, and in the existence queries.
        /// </summary>
        private string m_SaveDateTime = string.Empty;
        /// <summary>
        /// Holds the current date formatted with m_DateTimeFormat. The Load handler sets it.
        /// </summary>
        private string m_DateTime = string.Empty;
        /// <summary>
        /// Grid row of the first face. Rows above it belong to the template header. Every face row
        /// index is m_StartRowIndex plus the face's position in the list.
        /// </summary>
        private int m_StartRowIndex = 7;
        /// <summary>
        /// Number of face rows written by InitFormUI. CheckFirstTable and Save both walk rows
        /// m_StartRowIndex up to m_StartRowIndex + m_AllFaceRows - 1.
        /// </summary>
        private int m_AllFaceRows = 0;
        /// <summary>
        /// Number of new-section rows written by InitFormUI. It bounds the loop over that block in
        /// Save and in CheckSecondTable.
        /// </summary>
        private int m_SecondFaceRows = 0;
        /// <summary>
        /// First row after the face rows. It is the caption row of the lower block and is followed
        /// by two column-header rows.
        /// </summary>
        private int m_NextStartIndex = 0;
        /// <summary>
        /// First data row of the lower block, equal to m_NextStartIndex + 3. Its cells in columns 2
        /// to 13 hold the mine-wide totals that CheckAllTable validates and Save stores in the
        /// report. It is assigned only in the branch where the new-section list is not null.
        /// </summary>
        private int m_NextIndex = 0;
        /// <summary>
        /// Format used to turn the current date into m_DateTime.
        /// </summary>
        private string m_DateTimeFormat = "yyyy-MM";
        /// <summary>
        /// Fixed prefix. It is joined with m_SaveDateTime to form the ReportCode shared by all
        /// three record types in one save.
        /// </summary>
        private string m_StatReportCodeStartLabel = "HDDT";

        /// <summary>
        /// 窗体Load事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void frmCoalProductionPrepareStat_Load(object sender, EventArgs e)
        {
            // If the template file is missing, nothing below runs. The grid stays empty and every
            // row counter stays 0.
            try
            {
                // The template path is resolved from the application base directory, not the
                // working directory, so it does not depend on where the process was started.
                this.m_WorkStatFile = AppDomain.CurrentDomain.BaseDirectory + @"WorkStatistic\" + this.m_FileName;
                if (File.Exists(this.m_WorkStatFile))
                {
                    // Loading the template replaces the grid contents, so it has to come before
                    // the cell writes below. Otherwise those writes would be overwritten.
                    this.grdPropRepare.LoadFromXML(this.m_WorkStatFile);
                    DateTime date = DateTime.Now;
                    int month = date.Month;
                    // Merges row 3, columns 3 to 5, into one label cell. The user types the month
                    // into the next cell, (3,6), which CheckDateTime and Save read.
                    this.grdPropRepare.Range(3, 3, 3, 5).Merge();
                    this.grdPropRepare.Cell(3, 3).Text = @"请输入统计月份：";
                    this.grdPropRepare.Cell(3, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                    // The title is rebuilt by keeping every character of cell (1,1) from index 2
                    // onward and putting the current month number in front. For example, a title
                    // of length 10 in month 5 becomes "5" followed by the last 8 characters. A
                    // title shorter than 3 characters becomes just the month number.
                    string titleText = this.grdPropRepare.Cell(1, 1).Text;
                    char[] titleChars = titleText.ToCharArray();
                    string monthTitle = string.Empty;
                    for (int i = 2; i < titleChars.GetLength(0); i++)
                    {
                        monthTitle += titleChars[i];
                    }
                    monthTitle = month + monthTitle;

                    // With the format "yyyy-MM", the month is zero-padded here. This differs from
                    // m_SaveDateTime, which keeps the month exactly as typed.
                    this.m_DateTime = date.ToString(this.m_DateTimeFormat);
                    this.grdPropRepare.Cell(1, 1).Text = monthTitle;
                    // Both lists are fetched before layout starts. Either can be null after a
                    // database error, which InitFormUI handles by skipping all layout (first list)
                    // or drawing a single mine-wide row (second list).
                    ArrayList list = this.GetWorkingCoalFaceList();
                    ArrayList newList = this.GetNewWorkingCoalFaceList();
                    this.InitFormUI(list, newList);
                    // Moves focus to the title cell after layout, so the grid does not open with
                    // focus inside a merged or calendar cell.
                    this.grdPropRepare.Cell(1, 1).SetFocus();
                }
            }
            catch (Exception ex)
            {
                // Any failure during loading or layout is reported here. The form stays open with
                // whatever rows were drawn before the error.
                MessageBox.Show(@"初始化报表时出错：" + ex.Message, @"打开报表", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 给界面控件赋值
        /// </summary>
        /// <param name="pAllData">工作采面数组</param>
        /// <param name="pNewList">新开采区数组</param>
        private void InitFormUI(ArrayList pAllData, ArrayList pNewList)
        {
            // Any exception here is swallowed, so a partial layout stays on screen with no
            // message. The row counters keep whatever they reached before the failure.
            try
            {
                // Layout example: with 2 faces and 3 new sections, the face rows are 7 and 8,
                // m_NextStartIndex is 9, the header rows are 9 to 11, the new sections occupy rows
                // 12 to 14, the note row is 15, the signature row is 16, and Rows is set to 17.
                int index = this.m_StartRowIndex;
                if (pAllData != null)
                {
                    // With no working faces at all, nothing is laid out, not even the lower block.
                    // The counters stay 0, and Save then has no face rows to walk.
                    if (pAllData.Count != 0)
                    {
                        for (int i = 0; i < pAllData.Count; i++)
                        {
                            // Only rows after the first advance the index, so the first face lands
                            // exactly on m_StartRowIndex.
                            if (i != 0)
                            {
                                index = index + 1;
                            }
                            // Each item comes from GetWorkingCoalFaceList. Subitem 0 is the face
                            // name and subitem 1 is the extraction-method name.
                            ListViewItem item = (ListViewItem)pAllData[i];
                            string cFName = item.SubItems[0].Text;
                            string excMtd = item.SubItems[1].Text;
                            this.grdPropRepare.Cell(index, 1).Text = cFName;
                            this.grdPropRepare.Cell(index, 2).Text = excMtd;
                            // Column 20 of each face row gets a calendar editor. Save reads its
                            // text as a plain string.
                            this.grdPropRepare.Cell(index, 20).CellType = FlexCell.CellTypeEnum.Calendar;
                            // The counter grows by one per face. Since InitFormUI runs once from
                            // Load, it ends equal to the list count.
                            this.m_AllFaceRows++;
                        }
                        // The row right after the last face row. With 2 faces starting at 7, this
                        // is 9.
                        this.m_NextStartIndex = this.m_StartRowIndex + this.m_AllFaceRows;
                        // Column 1 is merged over the caption row and both header rows, i.e. three
                        // rows from m_NextStartIndex down.
                        this.grdPropRepare.Range(this.m_NextStartIndex, 1, this.m_NextStartIndex + 2, 1).Merge();
                        // The caption row is split into three labelled spans: columns 2 to 8, 9 to
                        // 13, and 14 to 21. The first two spans sit over the totals columns, the
                        // third over the new-section columns.
                        this.grdPropRepare.Range(this.m_NextStartIndex, 2, this.m_NextStartIndex, 8).Merge();


                        this.grdPropRepare.Cell(this.m_NextStartIndex, 2).Text = @"本月产量(t):";
                        this.grdPropRepare.Cell(this.m_NextStartIndex, 2).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex, 9, this.m_NextStartIndex, 13).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex, 9).Text = @"累计产量（t）：";
                        this.grdPropRepare.Cell(this.m_NextStartIndex, 9).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex, 14, this.m_NextStartIndex, 21).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex, 14).Text = @"新采区工程进度情况表：";
                        this.grdPropRepare.Cell(this.m_NextStartIndex, 14).Alignment = FlexCell.AlignmentEnum.CenterCenter;


                        // The two header rows below the caption label each totals column or column
                        // pair. Most labels are merged down across both header rows.
                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 2, this.m_NextStartIndex + 2, 3).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 2).Text = @"计划";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 2).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 4, this.m_NextStartIndex + 2, 5).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 4).Text = @"实际";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 6, this.m_NextStartIndex + 2, 6).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 6).Text = @"掘进";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 6).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 7, this.m_NextStartIndex + 2, 8).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 7).Text = @"回采";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 7).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 9, this.m_NextStartIndex + 2, 10).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 9).Text = @"计划";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 9).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 11, this.m_NextStartIndex + 2, 11).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 11).Text = @"实际";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 11).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 12, this.m_NextStartIndex + 2, 12).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 12).Text = @"回采";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 12).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 13, this.m_NextStartIndex + 2, 13).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 13).Text = @"掘进";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 13).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 14, this.m_NextStartIndex + 2, 15).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 14).Text = @"采区名称";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 14).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 16, this.m_NextStartIndex + 2, 17).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 16).Text = @"可采储量";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 16).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        // Columns 18 and 19 share one upper label spanning both. The lower header
                        // row then labels each column separately.
                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 18, this.m_NextStartIndex + 1, 19).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 18).Text = @"本月进尺";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 18).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 2, 18).Text = @"进尺";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 2, 18).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 2, 19).Text = @"头数";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 2, 19).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        // Column 20 also gets a label in each header row instead of one label
                        // merged over both.
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 20).Text = @"时间";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 20).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 2, 20).Text = @"开工投产";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 2, 20).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        // Column 21 closes the header with a label merged over both header rows.
                        this.grdPropRepare.Range(this.m_NextStartIndex + 1, 21, this.m_NextStartIndex + 2, 21).Merge();
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 21).Text = @"备注";
                        this.grdPropRepare.Cell(this.m_NextStartIndex + 1, 21).Alignment = FlexCell.AlignmentEnum.CenterCenter;

                        index = this.m_StartRowIndex + this.m_AllFaceRows + 3 + 1; /// 表头 + 全矿 + 合计 + 新采区
                        if (pNewList != null)
                        {
                            // Three variables start on the same row, m_NextStartIndex + 3.
                            // pNextStartIndex advances per new section, startIndex stays fixed as
                            // the top of the merged block, and m_NextIndex records it for the
                            // checks and Save.
                            int pNextStartIndex = this.m_NextStartIndex + 3;
                            int startIndex = this.m_NextStartIndex + 3;
                            this.m_NextIndex = this.m_NextStartIndex + 3;
                            if (pNewList.Count != 0)
                            {
                                int count = 0;
                                for (int i = 0; i < pNewList.Count; i++)
                                {
                                    // Only rows after the first advance the index, so the first
                                    // new section lands on m_NextIndex.
                                    if (i != 0)
                                    {
                                        pNextStartIndex = pNextStartIndex + 1;
                                    }
                                    // Items from GetNewWorkingCoalFaceList carry only a name in
                                    // subitem 0. It is written into the merged cell spanning
                                    // columns 14 and 15.
                                    ListViewItem item = (ListViewItem)pNewList[i];
                                    string wkSctnName = item.SubItems[0].Text;
                                    this.grdPropRepare.Range(pNextStartIndex, 14, pNextStartIndex, 15).Merge();
                                    this.grdPropRepare.Cell(pNextStartIndex, 14).Text = wkSctnName;
                                    // Columns 16 and 17 are merged per row. Save reads the value
                                    // from column 16, the top-left cell of that merge.
                                    this.grdPropRepare.Range(pNextStartIndex, 16, pNextStartIndex, 17).Merge();
                                    this.grdPropRepare.Cell(pNextStartIndex, 20).CellType = FlexCell.CellTypeEnum.Calendar;
                                    count++;
                                    this.m_SecondFaceRows++;
                                }
                                // The final value is the last new-section row, m_NextStartIndex +
                                // 3 + count - 1. With m_NextStartIndex 9 and 3 sections, that is
                                // 14.
                                pNextStartIndex = pNextStartIndex + 1;
                                pNextStartIndex = this.m_NextStartIndex + 3 + count - 1;
                                // The note row goes directly below the last new-section row. In
                                // the same example it is row 15.
                                index = this.m_NextStartIndex + 3 + count;
                                // Columns 1 to 13 are merged vertically over all new-section rows,
                                // so each mine-wide total is one tall cell beside the section
                                // list. Its top-left cell at row m_NextIndex is where the value is
                                // read.
                                this.grdPropRepare.Range(startIndex, 1, pNextStartIndex, 1).Merge();
                                this.grdPropRepare.Cell(startIndex, 1).Text = @"全矿";
                                this.grdPropRepare.Range(startIndex, 2, pNextStartIndex, 3).Merge();
                                this.grdPropRepare.Range(startIndex, 4, pNextStartIndex, 5).Merge();
                                this.grdPropRepare.Range(startIndex, 6, pNextStartIndex, 6).Merge();
                                this.grdPropRepare.Range(startIndex, 7, pNextStartIndex, 8).Merge();
                                this.grdPropRepare.Range(startIndex, 9, pNextStartIndex, 10).Merge();
                                this.grdPropRepare.Range(startIndex, 11, pNextStartIndex, 11).Merge();
                                this.grdPropRepare.Range(startIndex, 12, pNextStartIndex, 12).Merge();
                                this.grdPropRepare.Range(startIndex, 13, pNextStartIndex, 13).Merge();
                            }
                            else
                            {
                                // An empty new-section list still draws one mine-wide row at
                                // m_NextStartIndex + 3. The note row then stays at the earlier
                                // default of m_NextStartIndex + 4.
                                pNextStartIndex = this.m_NextStartIndex + 3;
                                startIndex = this.m_NextStartIndex + 3;
                                // A merge of a single-cell or single-row range keeps the same cell
                                // layout as the multi-row branch, so the totals sit in the same
                                // columns either way.
                                this.grdPropRepare.Range(startIndex, 1, startIndex, 1).Merge();
                                this.grdPropRepare.Cell(startIndex, 1).Text = @"全矿";
                                this.grdPropRepare.Range(startIndex, 2, startIndex, 3).Merge();
                                this.grdPropRepare.Range(startIndex, 4, startIndex, 5).Merge();
                                this.grdPropRepare.Range(startIndex, 6, startIndex, 6).Merge();
                                this.grdPropRepare.Range(startIndex, 7, startIndex, 8).Merge();
                                this.grdPropRepare.Range(startIndex, 9, startIndex, 10).Merge();
                                this.grdPropRepare.Range(startIndex, 11, startIndex, 11).Merge();
                                this.grdPropRepare.Range(startIndex, 12, startIndex, 12).Merge();
                                this.grdPropRepare.Range(startIndex, 13, startIndex, 13).Merge();
                                // This row also gets a calendar in column 20, but m_SecondFaceRows
                                // stays 0, so Save does not write it as a new section.
                                this.grdPropRepare.Cell(startIndex, 20).CellType = FlexCell.CellTypeEnum.Calendar;
                            }
                        }
                        else
                        {
                            // Reached when the new-section query failed and returned null. The
                            // mine-wide row is drawn the same way as in the empty-list case, but
                            // m_NextIndex is not assigned here.
                            int pNextStartIndex = this.m_NextStartIndex + 3;
                            int startIndex = this.m_NextStartIndex + 3;
                            this.grdPropRepare.Range(startIndex, 1, startIndex, 1).Merge();
                            this.grdPropRepare.Cell(startIndex, 1).Text = @"全矿";
                            this.grdPropRepare.Range(startIndex, 2, startIndex, 3).Merge();
                            this.grdPropRepare.Range(startIndex, 4, startIndex, 5).Merge();
                            this.grdPropRepare.Range(startIndex, 6, startIndex, 6).Merge();
                            this.grdPropRepare.Range(startIndex, 7, startIndex, 8).Merge();
                            this.grdPropRepare.Range(startIndex, 9, startIndex, 10).Merge();
                            this.grdPropRepare.Range(startIndex, 11, startIndex, 11).Merge();
                            this.grdPropRepare.Range(startIndex, 12, startIndex, 12).Merge();
                            this.grdPropRepare.Range(startIndex, 13, startIndex, 13).Merge();
                            this.grdPropRepare.Cell(startIndex, 20).CellType = FlexCell.CellTypeEnum.Calendar;
                        }
                        // The note row's text area is merged from column 2 up to the
                        // second-to-last column, Cols - 1.
                        this.grdPropRepare.Cell(index, 1).Text = @"说明：";
                        this.grdPropRepare.Range(index, 2, index, this.grdPropRepare.Cols - 1).Merge();

                        // The signature row holds three labels in columns 1, 3 and 5. Save reads
                        // cell (Rows - 1, 2), the cell right after the first label.
                        this.grdPropRepare.Cell(index + 1, 1).Text = @"制表人：";
                        this.grdPropRepare.Cell(index + 1, 3).Text = " 校对：";
                        this.grdPropRepare.Cell(index + 1, 5).Text = " 采煤队长：";

                        // Trimming the row count makes the signature row the last grid row. Save
                        // depends on this when it reads Rows - 1.
                        this.grdPropRepare.Rows = index + 2;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 得到所有正在回采的工作面
        /// </summary>
        /// <returns>返回所有正在工作的工作面</returns>
        private ArrayList GetWorkingCoalFaceList()
        {
            // Any database error shows a message and returns null. InitFormUI then skips all
            // layout.
            try
            {
                // Two passes are made. The first collects every face not marked deserted. The
                // second keeps only those faces whose ID has a row in the parameter layer.
                ArrayList arlCoalFaceInfo = new ArrayList(0);
                ArrayList coalFace = new ArrayList(0);
                // The layer names resolve to full table names. They are concatenated into the SQL
                // text, while values that come from data are passed as parameters.
                string coalFaceLayerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalFace);
                string coalFaceParameterLayerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalFaceParameter);
                // Deserted faces are excluded by comparing IsDesert with the literal 'False'.
                string selectSql = "Select A.CoalFaceName,A.ExvMethod,A.CoalFaceID From " + coalFaceLayerName + " AS A Where A.IsDesert='False'";
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(selectSql, conn);
                    SqlDataReader dr = command.ExecuteReader();
                    while (dr.Read())
                    {
                        string cFName = dr.GetString(0);
                        // A NULL extraction method is treated as method code 5 before conversion
                        // to a display name.
                        int excMethod = dr.IsDBNull(1) ? 5 : dr.GetInt32(1);
                        // The face ID is read with GetString, so the column must hold text.
                        // Otherwise an exception is raised and the catch returns null.
                        string cFID = dr.GetString(2);
                        string excMstNm = EnumConvertSelf.GetEnumExcMethod(excMethod);
                        // Each face is packed as a ListViewItem: subitem 0 is the name, 1 the
                        // method name, 2 the ID. The second pass reads them back by those
                        // positions.
                        ListViewItem item = new ListViewItem(cFName);
                        item.SubItems.Add(excMstNm);
                        item.SubItems.Add(cFID);
                        arlCoalFaceInfo.Add(item);
                    }
                    dr.Close();
                    conn.Close();
                }

                if (arlCoalFaceInfo.Count != 0)
                {
                    for (int i = 0; i < arlCoalFaceInfo.Count; i++)
                    {
                        ListViewItem item = (ListViewItem)arlCoalFaceInfo[i];
                        string cFName = item.SubItems[0].Text;
                        string excMtd = item.SubItems[1].Text;
                        string cFID = item.SubItems[2].Text;
                        // Each face gets its own connection and query. A list of N faces costs N +
                        // 1 connections in total.
                        string selectParameter = "Select CoalFaceID From " + coalFaceParameterLayerName + " Where CoalFaceID=@CoalFaceID";
                        using (SqlConnection con = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                        {
                            con.Open();
                            SqlCommand command = new SqlCommand(selectParameter, con);
                            command.Parameters.AddWithValue("@CoalFaceID", cFID);
                            SqlDataReader dr = command.ExecuteReader();
                            // One matching parameter row is enough to keep the face. The returned
                            // item drops the ID and keeps only name and method, which is all
                            // InitFormUI writes.
                            if (dr.Read())
                            {
                                ListViewItem newItem = new ListViewItem(cFName);
                                newItem.SubItems.Add(excMtd);
                                coalFace.Add(newItem);
                            }
                            con.Close();
                        }
                    }
                }
                // An empty list is returned when no face qualifies. InitFormUI then draws nothing.
                return coalFace;
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"读取回采工作面数据时出错：" + ex.Message, @"读取数据出错", MessageBoxButtons.OK);
                return null;
            }
        }

        /// <summary>
        /// 首次开采采区数组
        /// </summary>
        /// <returns>返回首次开采采区数组</returns>
        private ArrayList GetNewWorkingCoalFaceList()
        {
            // Works as the mirror of GetWorkingCoalFaceList. It keeps the non-deserted faces that
            // have no parameter row, so on the same data the two lists do not overlap.
            try
            {
                ArrayList arlCoalFaceInfo = new ArrayList(0);
                ArrayList newWorkSectionFace = new ArrayList(0);
                string coalFaceLayerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalFace);
                string coalFaceParameterLayerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalFaceParameter);
                // Unlike the working-face query, the extraction method is not selected, since new
                // sections show only a name.
                string selectSql = "Select CoalFaceName,CoalFaceID From " + coalFaceLayerName + " Where IsDesert='False'";
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(selectSql, conn);
                    SqlDataReader dr = command.ExecuteReader();
                    while (dr.Read())
                    {
                        string cFName = dr.GetString(0);
                        string cFID = dr.GetString(1);
                        ListViewItem item = new ListViewItem(cFName);
                        item.SubItems.Add(cFID);
                        arlCoalFaceInfo.Add(item);
                    }
                    dr.Close();
                    conn.Close();
                }
                if (arlCoalFaceInfo.Count != 0)
                {
                    for (int i = 0; i < arlCoalFaceInfo.Count; i++)
                    {
                        ListViewItem item = (ListViewItem)arlCoalFaceInfo[i];
                        string cFName = item.SubItems[0].Text;
                        string cFID = item.SubItems[1].Text;
                        // One connection per face, as in GetWorkingCoalFaceList.
                        string selectParameter = "Select CoalFaceID From " + coalFaceParameterLayerName + " Where CoalFaceID=@CoalFaceID";
                        using (SqlConnection con = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                        {
                            con.Open();
                            SqlCommand command = new SqlCommand(selectParameter, con);
                            command.Parameters.AddWithValue("@CoalFaceID", cFID);
                            SqlDataReader dr = command.ExecuteReader();
                            // A face is kept only when the parameter query returns no row.
                            if (!dr.Read())
                            {
                                ListViewItem newItem = new ListViewItem(cFName);
                                newWorkSectionFace.Add(newItem);
                            }
                            con.Close();
                        }
                    }
                }
                return newWorkSectionFace;
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"读取新采区数据时出错：" + ex.Message, @"读取数据出错", MessageBoxButtons.OK);
                // Null here sends InitFormUI into its single-row branch for the mine-wide block.
                return null;
            }
        }

        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void tspExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Exports only when the user confirms a file name. Cancelling leaves nothing
                // written.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = @"Excel 文件(*.xls)|*.xls";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = dialog.FileName;
                    // The grid, including merges and typed values, is written to the chosen .xls
                    // path by the grid's own export.
                    this.grdPropRepare.ExportToExcel(fileName, false, false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"导出Excel文件时出错：" + ex.Message, @"导出出错", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void tspPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the preview are swallowed without a message.
                this.grdPropRepare.PrintPreview();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void tspPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from printing are swallowed without a message.
                this.grdPropRepare.Print();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"> 对象</param> 
        /// <param name="e">System.EventArgs</param>
        private void tspExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing the dock content ends the form. Unsaved grid edits are not checked
                // first.
                this.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 保存工作面统计表报
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void tspSave_Click(object sender, EventArgs e)
        {
            // Order matters in this method: the month is validated and m_SaveDateTime set first,
            // then face rows, then new-section rows, then the report. A failed record save stops
            // everything after it, while records already written stay in the database.
            try
            {
                DateTime date = DateTime.Now;
                int year = date.Year;
                int month = date.Month;
                // Cell (3,6) is the month entry next to the prompt merged in Load.
                string dt = this.grdPropRepare.Cell(3, 6).Text;
                bool blGo = this.CheckDateTime();
                if (blGo == false)
                {
                    return;
                }
                // The month text is used exactly as typed. If the current year is Y, "3" gives
                // "Y-3" and "03" gives "Y-03", while the report's Month field gets the parsed
                // value 3 in both cases.
                this.m_SaveDateTime = year + @"-" + dt;
                month = Convert.ToInt32(dt);
                // Short-circuit evaluation means the totals check runs only when every face row
                // passes its check. Either failure has already shown a message, so the method just
                // returns.
                blGo = this.CheckFirstTable() && this.CheckAllTable();
                if (blGo == true)
                {
                    double rowResult = 0.0;
                    string rowString = string.Empty;
                    // The loop covers exactly the face rows drawn in InitFormUI, using the
                    // counters from Load.
                    int rows = this.m_StartRowIndex + this.m_AllFaceRows;
                    for (int j = this.m_StartRowIndex; j < rows; j++)
                    {
                        string cFName = this.grdPropRepare.Cell(j, 1).Text;
                        CoalProductionPrepareStat cps;
                        // m_SaveDateTime must already be set, because the existence query matches
                        // on the face name and that date key. Depending on the result, either the
                        // name-taking constructor or the empty one is used.
                        blGo = this.CheckFistDataExsit(cFName);
                        if (blGo == true)
                        {
                            cps = new CoalProductionPrepareStat(cFName);
                        }
                        else
                        {
                            cps = new CoalProductionPrepareStat();
                        }
                        cps.CoalFaceName = cFName;
                        cps.DateTime = this.m_SaveDateTime;
                        cps.FallCoalType = this.grdPropRepare.Cell(j, 2).Text;
                        rowString = this.grdPropRepare.Cell(j, 3).Text;
                        // TryParse sets the result to 0 when parsing fails, so an empty cell is
                        // stored as 0. A value left over from the previous column never carries
                        // into the next one.
                        double.TryParse(rowString, out rowResult);
                        cps.DesignTendLeght = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 4).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.CoaMonthWidth = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 5).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.CoalMonthHeight = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 6).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.AdvanceMonthLenght = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 7).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.OutPutMonthCoal = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 8).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.AdvanceYearLenght = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 9).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.OutPutYearCoal = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 10).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.MonthRemailTendL = Convert.ToSingle(rowResult);
                        // Columns 11 and 12 are taken as text without parsing. CheckFirstTable
                        // does not check them either.
                        cps.PlanStopCoal = this.grdPropRepare.Cell(j, 11).Text;
                        cps.MeetFaceName = this.grdPropRepare.Cell(j, 12).Text;
                        rowString = this.grdPropRepare.Cell(j, 13).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.MeetTendLenght = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 14).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.MeetWidth = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 15).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.MeetHeight = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 16).Text;
                        double.TryParse(rowString, out rowResult);
                        cps.MeetMonthAdv = Convert.ToSingle(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 17).Text;
                        double.TryParse(rowString, out rowResult);
                        // Convert.ToInt32 on a double rounds to the nearest integer, with ties
                        // going to the even number. So 2.5 becomes 2 and 3.5 becomes 4.
                        cps.MeetMonthHead = Convert.ToInt32(rowResult);
                        rowString = this.grdPropRepare.Cell(j, 18).Text;
                        double.TryParse(rowString, out rowResult);
                        // Column 18 is not format-checked in CheckFirstTable. Any non-numeric text
                        // in it is saved as 0.
                        cps.MeetRemain = Convert.ToSingle(rowResult);
                        // Column 19 is validated as a number in CheckFirstTable but is stored here
                        // as raw text.
                        cps.MeetTunRemain = this.grdPropRepare.Cell(j, 19).Text;
                        cps.MeetPlanCoal = this.grdPropRepare.Cell(j, 20).Text;
                        cps.MeetRemark = this.grdPropRepare.Cell(j, 21).Text;
                        cps.DateTime = this.m_SaveDateTime;
                        // The report code joins the fixed prefix with the date key. All records in
                        // one save share it, so they are tied to the same report.
                        cps.ReportCode = this.m_StatReportCodeStartLabel + this.m_SaveDateTime;
                        if (!cps.SaveToDB())
                        {
                            // Stops on the first failed face. Faces before it are already saved,
                            // and no new-section rows or report are written.
                            MessageBox.Show(@"保存" + cFName + @"的数据时出错！", @"保存出错", MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
                // Walks the new-section rows from m_NextIndex. When there are no new sections,
                // m_SecondFaceRows is 0 and the loop does not run.
                int enRow = this.m_NextIndex + this.m_SecondFaceRows;
                for (int j = this.m_NextIndex; j < enRow; j++)
                {
                    int rowCount = 0;
                    double rowResult = 0.0;
                    string rowString = string.Empty;
                    // The section name is read from column 14, the top-left cell of the per-row
                    // merge set in InitFormUI. It is the key for the existence check.
                    string wsName = this.grdPropRepare.Cell(j, 14).Text;
                    NewWksctnStat nws;
                    blGo = this.CheckSecondDataExsit(wsName);
                    if (blGo == true)
                    {
                        nws = new NewWksctnStat(wsName);
                    }
                    else
                    {
                        nws = new NewWksctnStat();
                    }
                    nws.WkSctnName = wsName;
                    nws.DateTime = this.m_SaveDateTime;
                    nws.ReportCode = this.m_StatReportCodeStartLabel + this.m_SaveDateTime;
                    // Reads column 16 as a number. TryParse turns empty or invalid text into 0
                    // before the float conversion.
                    rowString = this.grdPropRepare.Cell(j, 16).Text;
                    double.TryParse(rowString, out rowResult);
                    nws.AdoptReserves = Convert.ToSingle(rowResult);
                    rowString = this.grdPropRepare.Cell(j, 18).Text;
                    double.TryParse(rowString, out rowResult);
                    nws.MonthAdvance = Convert.ToSingle(rowResult);
                    rowString = this.grdPropRepare.Cell(j, 19).Text;
                    // The head count is parsed as an int, so a decimal such as "2.5" fails and
                    // becomes 0. The face-row count in column 17 is instead rounded from a double.
                    int.TryParse(rowString, out rowCount);
                    nws.MonthHead = rowCount;
                    nws.StartWork = this.grdPropRepare.Cell(j, 20).Text;
                    nws.Remark = this.grdPropRepare.Cell(j, 21).Text;
                    if (!nws.SaveToDB())
                    {
                        MessageBox.Show(@"保存" + wsName + @"的数据时出错！", @"保存出错", MessageBoxButtons.OK);
                        return;
                    }
                }
                // The totals row is checked again here even though the same check passed above.
                // The report is written only if it still passes.
                blGo = this.CheckAllTable();
                if (blGo == true)
                {
                    double dResult = 0.0;
                    string strResult = string.Empty;
                    string reportCode = this.m_StatReportCodeStartLabel + this.m_SaveDateTime;
                    CoalProductionPrepareStatReport cpps;
                    // The existence check uses the code plus the numeric year and month, while the
                    // face and section checks use the string date key.
                    blGo = this.CheckAllDataExsit(reportCode, year, month);
                    if (blGo == true)
                    {
                        cpps = new CoalProductionPrepareStatReport(reportCode);
                    }
                    else
                    {
                        cpps = new CoalProductionPrepareStatReport();
                    }
                    cpps.Year = year;
                    cpps.Month = month;
                    cpps.ReportCode = reportCode;
                    cpps.TableDateTime = this.m_SaveDateTime;
                    // The last grid row is the signature row set up by InitFormUI. Column 2
                    // follows its first label.
                    cpps.TablePerson = this.grdPropRepare.Cell(this.grdPropRepare.Rows - 1, 2).Text;

                    // The file name repeats the date key. For example, saving month 3 of year Y
                    // writes the stem followed by "Y-3.xml" into SaveWorkStat, and a later save
                    // for the same month overwrites that file.
                    string saveFileName = this.m_SaveFileName + this.m_SaveDateTime + ".xml";
                    string saveFileFullName = AppDomain.CurrentDomain.BaseDirectory + @"SaveWorkStat\" + saveFileName;
                    // The grid is first written to disk and then read back as bytes. If the export
                    // fails, no report record is written, although face and section records are
                    // already saved.
                    bool exported = this.grdPropRepare.ExportToXML(saveFileFullName);
                    if (!exported)
                    {
                        MessageBox.Show(@"保存文件" + saveFileName + @"时出错！", @"保存出错", MessageBoxButtons.OK);
                        return;
                    }
                    // The saved XML bytes become the report content. Open later writes such
                    // content back to a file and loads it into the grid.
                    byte[] fileContent = FileAndBoldConvert.FileToBlod(saveFileFullName);
                    cpps.ReportContent = fileContent;
                    cpps.FileName = saveFileName;
                    // The totals are read from row m_NextIndex, the top-left row of the vertically
                    // merged mine-wide cells. These are the same columns CheckAllTable validates.
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 2).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.MonthPlanCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 4).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.MonthCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 6).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.MonthDugCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 7).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.MonthCoalFaceCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 9).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.TotalPlanCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 11).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.TotalMonthCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 12).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.TotalCoalFaceCoal = Convert.ToSingle(dResult);
                    strResult = this.grdPropRepare.Cell(this.m_NextIndex, 13).Text;
                    double.TryParse(strResult, out dResult);
                    cpps.TotalDugCoal = Convert.ToSingle(dResult);
                    if (!cpps.SaveToDB())
                    {
                        // A failed report save shows a message but does not undo the face and
                        // section records already written.
                        MessageBox.Show(@"保存统计报表时出错！", @"保存出错", MessageBoxButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception ends the save with a message. Records written before it
                // remain.
                MessageBox.Show(@"保存时出错：" + ex.Message, @"保存出错", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 在数据库中，分析是否存在此记录
        /// </summary>
        /// <param name="pReportCode">报表代码</param>
        /// <param name="pYear">年份</param>
        /// <param name="pMonth">月份</param>
        /// <returns>在数据库中存在此记录，返回true；反之，返回false</returns>
        private bool CheckAllDataExsit(string pReportCode, int pYear, int pMonth)
        {
            // Any exception returns false, so the caller builds a new object as if no record
            // existed.
            try
            {
                string layerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalProductionPrepareStatReport);
                string selectPrepareReportCode = "Select ReportCode From " + layerName + " Where ReportCode=@ReportCode And Year=@Year" +
                                                 " And Month=@Month";
                // -1 marks "not found". The loop sets it to 1 on the first row and stops, so only
                // existence is tested, not the number of matches.
                int count = -1;
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(selectPrepareReportCode, conn);
                    // A null code is sent as DBNull. An equality test against NULL matches no row,
                    // so the result is false.
                    command.Parameters.AddWithValue("@ReportCode", (object)pReportCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@Year", pYear);
                    command.Parameters.AddWithValue("@Month", pMonth);
                    SqlDataReader dr = command.ExecuteReader();
                    while (dr.Read())
                    {
                        count = 1;
                        break;
                    }
                    dr.Close();
                    conn.Close();
                }
                if (count == 1)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在数据库中，分析是否存在此记录
        /// </summary>
        /// <param name="pCoalFaceName">工作面名称</param>
        /// <returns>在数据库中存在此记录，返回true；反之，返回false</returns>
        private bool CheckFistDataExsit(string pCoalFaceName)
        {
            try
            {
                // Matches on face name and the current m_SaveDateTime. The same face saved for two
                // different months gives two separate records.
                string layerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalProductionPrepareStat);
                string selectPerpareStat = "Select CoalFaceName From " + layerName + " Where CoalFaceName=@CoalFaceName And DateTime=@DateTime";
                int count = -1;
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(selectPerpareStat, conn);
                    command.Parameters.AddWithValue("@CoalFaceName", (object)pCoalFaceName ?? DBNull.Value);
                    // Reads m_SaveDateTime from the field, so Save must assign it before calling
                    // this method.
                    command.Parameters.AddWithValue("@DateTime", (object)this.m_SaveDateTime ?? DBNull.Value);
                    SqlDataReader dr = command.ExecuteReader();
                    while (dr.Read())
                    {
                        count = 1;
                        break;
                    }
                    dr.Close();
                    conn.Close();
                }
                if (count == 1)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在数据库中，分析是否存在此记录
        /// </summary>
        /// <param name="pWkSctnName">采区名称</param>
        /// <returns>在数据库中存在此记录，返回true；反之，返回false</returns>
        private bool CheckSecondDataExsit(string pWkSctnName)
        {
            try
            {
                // Same pattern as the face check, but against the new-section layer and keyed on
                // the section name.
                string layerName = ZipClassName.GetLayerFullName(EnumLayerName.NewWksctnStat);
                string selectPerpareStat = "Select WkSctnName From " + layerName + " Where WkSctnName=@WkSctnName And DateTime=@DateTime";
                int count = -1;
                using (SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(selectPerpareStat, conn);
                    command.Parameters.AddWithValue("@WkSctnName", (object)pWkSctnName ?? DBNull.Value);
                    // Also depends on m_SaveDateTime being set by Save before the call.
                    command.Parameters.AddWithValue("@DateTime", (object)this.m_SaveDateTime ?? DBNull.Value);
                    SqlDataReader dr = command.ExecuteReader();
                    while (dr.Read())
                    {
                        count = 1;
                        break;
                    }
                    dr.Close();
                    conn.Close();
                }
                if (count == 1)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 分析输入的数据格式是否正确
        /// </summary>
        /// <returns>如果数据格式不对，返回false；反之，返回true</returns>
        private bool CheckAllTable()
        {
            // Validates only the mine-wide totals cells in row m_NextIndex. An empty cell is
            // allowed; non-empty text must parse as a double under the current culture. The first
            // bad cell shows a message naming its row and column, and checking stops there.
            try
            {
                double result = 0.0;
                string strTemp = string.Empty;
                if (this.grdPropRepare.Cell(this.m_NextIndex, 2).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 2).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",2)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(this.m_NextIndex, 4).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 4).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",4)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                // Column 8 is skipped because columns 7 and 8 form one merged cell, whose value is
                // read from column 7. Column 10 is skipped in the same way, merged into 9.
                if (this.grdPropRepare.Cell(this.m_NextIndex, 6).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 6).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",6)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(this.m_NextIndex, 7).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 7).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",7)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(this.m_NextIndex, 9).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 9).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",9)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(this.m_NextIndex, 11).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 11).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",11)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(this.m_NextIndex, 12).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 12).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",12)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(this.m_NextIndex, 13).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(this.m_NextIndex, 13).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + this.m_NextIndex + @",13)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // Unexpected errors count as a failed check, without a message.
                return false;
            }
        }

        /// <summary>
        /// 分析输入的数据格式是否正确
        /// </summary>
        /// <returns>如果数据格式不对，返回false；反之，返回true</returns>
        private bool CheckSecondTable()
        {
            // Checks the new-section rows: columns 16 and 18 as doubles and column 19 as an int.
            // Each check is entered when the cell of that column in row m_NextIndex is not empty,
            // and it then parses the cell in row j.
            try
            {
                int CountResult = 0;
                double result = 0.0;
                string strTemp = string.Empty;
                int rows = this.m_NextIndex + this.m_SecondFaceRows;
                for (int j = this.m_NextIndex; j < rows; j++)
                {
                    if (this.grdPropRepare.Cell(this.m_NextIndex, 16).Text != string.Empty)
                    {
                        try
                        {
                            strTemp = this.grdPropRepare.Cell(j, 16).Text;
                            result = Convert.ToDouble(strTemp);
                        }
                        catch
                        {
                            string str = @"单元格(" + this.m_NextIndex + @",16)数据格式不对";
                            MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                            return false;
                        }
                    }
                    if (this.grdPropRepare.Cell(this.m_NextIndex, 18).Text != string.Empty)
                    {
                        try
                        {
                            strTemp = this.grdPropRepare.Cell(j, 18).Text;
                            result = Convert.ToDouble(strTemp);
                        }
                        catch
                        {
                            string str = @"单元格(" + this.m_NextIndex + @",18)数据格式不对";
                            MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                            return false;
                        }
                    }
                    if (this.grdPropRepare.Cell(this.m_NextIndex, 19).Text != string.Empty)
                    {
                        try
                        {
                            strTemp = this.grdPropRepare.Cell(j, 19).Text;
                            // Convert.ToInt32 on a string rejects decimals, so "2.5" fails here
                            // while "2" passes.
                            CountResult = Convert.ToInt32(strTemp);
                        }
                        catch
                        {
                            string str = @"单元格(" + this.m_NextIndex + @",19)数据格式不对";
                            MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                            return false;
                        }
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
        /// 分析输入的数据格式是否正确
        /// </summary>
        /// <returns>如果数据格式不对，返回false；反之，返回true</returns>
        private bool CheckDateTime()
        {
            // Checks only that the month cell is not empty and holds integer text. Convert.ToInt32
            // accepts surrounding spaces and leading zeros, so " 3" and "03" pass. The value is
            // not limited to a range.
            try
            {
                int month = 0;
                string strTemp = string.Empty;
                // Reads the same cell, (3,6), that Save uses for m_SaveDateTime.
                string dt = this.grdPropRepare.Cell(3, 6).Text;
                if (dt == string.Empty)
                {
                    MessageBox.Show("请输入月份在单元格(3,7)!", "没有输入月份", MessageBoxButtons.OK);
                    return false;
                }
                try
                {
                    month = Convert.ToInt32(dt);
                }
                catch
                {
                    MessageBox.Show("输入月份格式不对!", "月份格式不对", MessageBoxButtons.OK);
                    return false;
                }
                return true;
            }
            catch
            {
                MessageBox.Show("输入月份格式不对!", "月份格式不对", MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// 分析输入的数据格式是否正确
        /// </summary>
        /// <returns>如果数据格式不对，返回false；反之，返回true</returns>
        private bool CheckFirstTable()
        {
            // Walks every face row and checks the numeric columns. Columns 3 to 10, 13 to 16 and
            // 19 must parse as doubles, and column 17 as an int. Columns 11, 12, 18, 20 and 21 are
            // not checked. There is no outer catch here, so an exception from the grid propagates
            // to Save's handler.
            int CountResult = 0;
            double result = 0.0;
            string strTemp = string.Empty;
            // Uses the same row range as Save's face loop, so every row validated here is a row
            // that will be saved.
            int rows = this.m_AllFaceRows + this.m_StartRowIndex;
            for (int j = this.m_StartRowIndex; j < rows; j++)
            {
                if (this.grdPropRepare.Cell(j, 3).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 3).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",3)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 4).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 4).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",4)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 5).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 5).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",5)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 6).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 6).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",6)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 7).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 7).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",7)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 8).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 8).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",8)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 9).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 9).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",9)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 10).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 10).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",10)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 13).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 13).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",13)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 14).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 14).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",14)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 15).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 15).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",15)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 16).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 16).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",16)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 17).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 17).Text;
                        // The head count must be integer text here. Save later parses it as a
                        // double and rounds it.
                        CountResult = Convert.ToInt32(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",17)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
                if (this.grdPropRepare.Cell(j, 19).Text != string.Empty)
                {
                    try
                    {
                        strTemp = this.grdPropRepare.Cell(j, 19).Text;
                        result = Convert.ToDouble(strTemp);
                    }
                    catch
                    {
                        string str = @"单元格(" + j + @",19)数据格式不对";
                        MessageBox.Show(str, "数据格式不对！", MessageBoxButtons.OK);
                        return false;
                    }
                }
            }
            // Returns true when no face rows exist, because the loop body never runs.
            return true;
        }

        /// <summary>
        /// 打开统计表
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void tspOpen_Click(object sender, EventArgs e)
        {
            // The dialog is given the report layer's full name. It returns the chosen report's
            // file name, its stored bytes, and its year and month.
            try
            {
                string layerName = ZipClassName.GetLayerFullName(EnumLayerName.CoalProductionPrepareStatReport);
                frmOpenHighEffectDug openHEffectDug = new frmOpenHighEffectDug(layerName);
                if (openHEffectDug.ShowDialog() == DialogResult.OK)
                {
                    // The stored content is written to SaveWorkStat under its saved name,
                    // overwriting any local file of that name, and then loaded into the grid.
                    string filePath = AppDomain.CurrentDomain.BaseDirectory + @"SaveWorkStat\" + openHEffectDug.FileNameAll;
                    if (FileAndBoldConvert.BlodToFile(openHEffectDug.FileContent, filePath))
                    {
                        // Loading replaces the whole grid, but the row counters from the Load
                        // layout are not recalculated. A later save reads the opened grid at those
                        // same row positions.
                        bool blLoadFile = this.grdPropRepare.LoadFromXML(filePath);
                        if (!blLoadFile)
                        {
                            // A load failure is reported, but m_SaveDateTime is still set from the
                            // dialog's year and month.
                            MessageBox.Show("打开文件出错！", "打开文件", MessageBoxButtons.OK);
                        }
                        // The key is rebuilt from the dialog's year and month. Save replaces it
                        // again from the month cell before writing anything.
                        this.m_SaveDateTime = openHEffectDug.Year + @"-" + openHEffectDug.Month;
                    }
                    else
                    {
                        MessageBox.Show("打开文件出错！", "打开文件", MessageBoxButtons.OK);
                    }
                }
                // Disposes the dialog after a normal return. On an exception the catch below shows
                // the message instead.
                openHEffectDug.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开文件出错：" + ex.Message, "打开文件", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">System.EventArgs</param>
        private void tspPrintSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the page setup dialog are swallowed without a message.
                this.grdPropRepare.ShowPageSetupDialog();
            }
            catch
            {
            }
        }
    }
}
