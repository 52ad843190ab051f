/*
 * Holds one statistical report row (report code, year, month, binary content, tabulator,
 * tabulation time and file name) and writes it to the table that ZipClassName.GetLayerFullName
 * returns for the layer value used in SaveToDB. The constructor decides what the first save does:
 * the parameterless one makes SaveToDB insert a new row, and the one taking a report code makes it
 * update the row with that code. Callers set the properties, then call SaveToDB.
 * AddFieldParameters binds every column except the content, which SaveToDB binds itself.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    public class DugFaceSaftyForecastReport
    {
        #region 成员变量
        byte[] m_ReportContent;//报表内容
        string m_ReportCode = string.Empty;//报表号
        int m_Year = 0;
        int m_Month = 0;
        string m_TablePerson = string.Empty;//制表人
        string m_TableDateTime = string.Empty;//制表时间
        /// <summary>
        /// Chooses between an INSERT (true) and an UPDATE keyed by ReportCode (false) in SaveToDB;
        /// after an insert it is set to false, so later saves on the same object update that row.
        /// </summary>
        bool m_IsNew = false;//是不是新报表
        string m_FileName = string.Empty;
        #endregion
        /// <summary>
        /// 不带参构造函数
        /// </summary>
        public DugFaceSaftyForecastReport()
        {
            // Starts as new so that the first SaveToDB inserts; if ReportCode is never set, the
            // row is stored with an empty code.
            m_IsNew = true;
        }
        /// <summary>
        /// 带参构造函数
        /// </summary>
        /// <param name="pReportCode">报表号</param>
        public DugFaceSaftyForecastReport(string pReportCode)
        {
            // Marks the report as existing, so SaveToDB runs an UPDATE matching this code; that
            // update writes nothing and returns false if no row has the code.
            m_ReportCode = pReportCode;
            m_IsNew = false;
        }
        /// <summary>
        /// 报表号
        /// </summary>
        public string ReportCode
        {
            get { return m_ReportCode; }
            set { m_ReportCode = value; }
        }
        /// <summary>
        /// 年
        /// </summary>
        public int Year
        {
            get { return m_Year; }
            set { m_Year = value; }
        }
        /// <summary>
        /// 月
        /// </summary>
        public int Month
        {
            get { return m_Month; }
            set { m_Month = value; }
        }
        /// <summary>
        /// 报表内容
        /// </summary>
        public byte[] ReportContent
        {
            get { return m_ReportContent; }
            set { m_ReportContent = value; }
        }
        /// <summary>
        /// 制表人
        /// </summary>
        public string TablePerson
        {
            get { return m_TablePerson; }
            set { m_TablePerson = value; }
        }
        /// <summary>
        /// 制表时间
        /// </summary>
        public string TableDateTime
        {
            get { return m_TableDateTime; }
            set { m_TableDateTime = value; }
        }
        /// <summary>
        /// 高效掘进队的文件地址
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// 保存到数据库
        /// </summary>
        public bool SaveToDB()
        {
            try
            {
                string strLayerName = ZipClassName.GetLayerFullName(ZipName.EnumLayerName.产量统计_高产高效掘进队报表);
                string strInsertString = "Insert into " + strLayerName + " (ReportCode ,Year,Month ,"
                    + "ReportContent,TablePerson,TableDateTime,FileName) VALUES("
                    + "@ReportCode,@Year,@Month,@ReportContent,@TablePerson,@TableDateTime,@FileName)";
                string strUpdateString = "Update " + strLayerName
                    + " Set ReportCode=@ReportCode,Year=@Year,Month=@Month,ReportContent=@ReportContent,"
                    + "TablePerson=@TablePerson,TableDateTime=@TableDateTime,"
                    + "FileName=@FileName Where ReportCode=@ReportCode";
                using (SqlConnection sqlCon = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    sqlCon.Open();
                    int result = -1;
                    if (m_IsNew)
                    {
                        SqlCommand sqlCommand = new SqlCommand(strInsertString, sqlCon);
                        AddFieldParameters(sqlCommand);
                        // The content gets an explicit SqlDbType.Image parameter, separate from
                        // the fields whose types AddFieldParameters leaves to AddWithValue.
                        sqlCommand.Parameters.Add("@ReportContent", SqlDbType.Image);
                        sqlCommand.Parameters["@ReportContent"].Value = m_ReportContent;
                        result = sqlCommand.ExecuteNonQuery();
                        // Cleared only after ExecuteNonQuery returns; if the insert throws, the
                        // flag stays true and the next save tries the insert again.
                        m_IsNew = false;

                    }
                    else
                    {
                        SqlCommand sqlCommand = new SqlCommand(strUpdateString, sqlCon);
                        AddFieldParameters(sqlCommand);
                        sqlCommand.Parameters.Add("@ReportContent", SqlDbType.Image);
                        sqlCommand.Parameters["@ReportContent"].Value = m_ReportContent;
                        result = sqlCommand.ExecuteNonQuery();
                    }
                    sqlCon.Close();
                    // Success means at least one affected row; for example, an update for a code
                    // absent from the table affects 0 rows and returns false without any message.
                    if (result > 0) { return true; }
                    else { return false; }
                }

            }
            catch (Exception)
            {
                // Any failure, from opening the connection to running the statement, becomes a
                // message box and a false result.
                MessageBox.Show("保存统计报表的内容信摘要时出错！", "保存出错", MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// 添加报表字段参数
        /// </summary>
        /// <param name="pCommand">命令</param>
        private void AddFieldParameters(SqlCommand pCommand)
        {
            // Null string properties are sent as empty strings so that every parameter carries a
            // value; Year and Month go as ints and are 0 when never set.
            pCommand.Parameters.AddWithValue("@ReportCode", m_ReportCode ?? string.Empty);
            pCommand.Parameters.AddWithValue("@Year", m_Year);
            pCommand.Parameters.AddWithValue("@Month", m_Month);
            pCommand.Parameters.AddWithValue("@TablePerson", m_TablePerson ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TableDateTime", m_TableDateTime ?? string.Empty);
            pCommand.Parameters.AddWithValue("@FileName", m_FileName ?? string.Empty);
        }
    }
}
