/*
 * Shows a dialog that lists every row of the table named in the constructor and hands the chosen
 * row's file name, year, month and content back to the caller. On load, InitUIData fills the list:
 * it puts each row's content bytes in the item's Tag and the other columns in sub-items, in a
 * fixed order. A single click copies the selected row into fields and enables OK, and OK then
 * closes with DialogResult.OK; a double-click copies the row and closes in one step. Callers
 * should read FileNameAll, FileContent, Year and Month only after an OK result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using IXVOTEC.MSRP.SystemConfig;
using FlexCell;
using IXVOTEC.MSRP;
using IXVOTEC.MSRP.ZipName;
namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 打开高效掘进队统计报表
    /// </summary>
    public partial class frmOpenHighEffectDug : Form
    {
        #region 内部变量
        /// <summary>
        /// 选择的文件名
        /// </summary>
        private string m_FileNameAll = null;
        /// <summary>
        /// 文件内容
        /// </summary>
        private byte[] m_FileContent = null;
        /// <summary>
        /// 报表号
        /// </summary>
        private string m_ReportCode = string.Empty;
        /// <summary>
        /// 文件地址
        /// </summary>
        private string m_FileName = string.Empty;
        /// <summary>
        /// 年
        /// </summary>
        private int m_Year = 0;
        /// <summary>
        /// 月
        /// </summary>
        private int m_Month = 0;
        /// <summary>
        /// 建表时间
        /// </summary>
        private string m_TableDateTime = string.Empty;
        /// <summary>
        /// 要打开的表名
        /// </summary>
        private string m_Table = string.Empty;

        #endregion
        /// <summary>
        /// 带参构造函数
        /// </summary>
        /// <param name="pTable">要打开的表名</param>
        public frmOpenHighEffectDug(string pTable)
        {
            InitializeComponent();
            // This name is concatenated into the SELECT in InitUIData, so it must name a table
            // that has the seven columns queried there.
            m_Table = pTable;
        }
        /// <summary>
        /// 窗体载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmOpenHighEffectDug_Load(object sender, EventArgs e)
        {
            try
            {
                InitUIData();
                // OK stays disabled until a click has stored a selection, so btnOk_Click does not
                // close the dialog before the fields are filled.
                btnOk.Enabled = false;

                // SmallIcon view shows only the item text, which is the report code; the other
                // columns are kept in sub-items that the click handlers read back.
                lstHighDug.View = System.Windows.Forms.View.SmallIcon;
            }
            catch
            {

            }
        }
        /// <summary>
        /// 初始化UI数据
        /// </summary>
        private void InitUIData()
        {
            try
            {
                // The column order here fixes the reader indexes 0 to 6 used below.
                string strQuery = "Select ReportCode,Year,Month,TablePerson,TableDateTime,FileName,ReportContent From " + m_Table;
                using (SqlConnection MyConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    MyConnection.Open();
                    SqlCommand MyCommand = new SqlCommand(strQuery, MyConnection);
                    SqlDataReader MyDataReader = MyCommand.ExecuteReader();
                    while (MyDataReader.Read())
                    {
                        //读数据---------------------------------------------------------
                        string pReportCode = MyDataReader.IsDBNull(0) ? string.Empty : MyDataReader.GetString(0);//报表号
                        int pYear = MyDataReader.IsDBNull(1) ? 0 : MyDataReader.GetInt32(1);//年
                        int pMonth = MyDataReader.IsDBNull(2) ? 0 : MyDataReader.GetInt32(2);//月
                        string pTablePerson = MyDataReader.IsDBNull(3) ? string.Empty : MyDataReader.GetString(3);//制表人
                        string pTableDateTime = MyDataReader.IsDBNull(4) ? string.Empty : MyDataReader.GetString(4);//制表时间
                        string pFileName = MyDataReader.IsDBNull(5) ? string.Empty : MyDataReader.GetString(5);//文件名,文件地址
                        object dbFile = MyDataReader.GetValue(6);//报表内容
                        // A null content becomes a one-byte array instead of null, so Tag and
                        // FileContent are non-null for every listed row.
                        byte[] pReportContent = MyDataReader.IsDBNull(6) ? new byte[1] : (byte[])dbFile;

                        //----------------------------------------------------------------
                        ListViewItem lvi = new ListViewItem(pReportCode);
                        // Sub-item positions are 1 year, 2 month, 3 tabulator, 4 tabulation time
                        // and 5 file name; the click handlers read positions 1, 2 and 5.
                        lvi.SubItems.Add(pYear.ToString());
                        lvi.SubItems.Add(pMonth.ToString());
                        lvi.SubItems.Add(pTablePerson);
                        lvi.SubItems.Add(pTableDateTime);
                        lvi.SubItems.Add(pFileName);
                        lvi.Tag = pReportContent;
                        lstHighDug.Items.Add(lvi);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure partway through keeps the items already added, so the list may be
                // partial.
                MessageBox.Show("读取已保存的报表时出错：" + ex.Message, "打开文件", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstHighDug_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking empty space leaves no selection; the previous choice and the OK state
                // stay as they were.
                if (lstHighDug.SelectedItems.Count == 0) return;
                ListViewItem lvi = lstHighDug.SelectedItems[0];
                m_FileNameAll = lvi.SubItems[5].Text;
                // Year and month round-trip through text: a stored 2015 is shown as "2015" and
                // parsed back to 2015.
                m_Year = Convert.ToInt32(lvi.SubItems[1].Text);
                m_Month = Convert.ToInt32(lvi.SubItems[2].Text);
                m_FileContent = (byte[])lvi.Tag;
                btnOk.Enabled = true;
            }
            catch
            {

            }
        }
        /// <summary>
        /// 选择的文件名
        /// </summary>
        public string FileNameAll
        {
            get { return m_FileNameAll; }
        }
        /// <summary>
        /// 文件内容
        /// </summary>
        public byte[] FileContent
        {
            get { return m_FileContent; }
        }
        /// <summary>
        /// 年
        /// </summary>
        public int Year
        {
            get { return m_Year; }
        }
        /// <summary>
        /// 月
        /// </summary>
        public int Month
        {
            get { return m_Month; }
        }
        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstHighDug_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (lstHighDug.SelectedItems.Count == 0) return;
                ListViewItem lvi = lstHighDug.SelectedItems[0];
                m_FileNameAll = lvi.SubItems[5].Text;
                m_Year = Convert.ToInt32(lvi.SubItems[1].Text);
                m_Month = Convert.ToInt32(lvi.SubItems[2].Text);
                m_FileContent = (byte[])lvi.Tag;
                // Copies the row the same way as the single-click handler, then closes at once as
                // if OK had been pressed.
                btnOk.Enabled = false;
                btnCancel.Enabled = false;
                this.DialogResult = DialogResult.OK;
                Close();
                
            }
            catch
            {

            }
        }

        /// <summary>
        /// Depends on an earlier lstHighDug_Click to have filled the selection fields; OK stays
        /// disabled until that happens.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                btnOk.Enabled = false;
                btnCancel.Enabled = false;
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch
            {

            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the selection fields as they were, so callers must check DialogResult
            // before reading them.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
