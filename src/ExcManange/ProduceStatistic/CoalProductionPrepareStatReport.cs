/*
 * Holds the monthly summary of the coal preparation and succession statistics report and saves it
 * to the table resolved for CoalProductionPreparePlanStat. The summary includes the report file
 * content as a byte array and the monthly and yearly coal totals. SaveToDB builds both an INSERT
 * and an UPDATE and runs one of them, chosen by m_IsNew. It binds @ReportContent as an image
 * parameter itself and the remaining text and float values through AddTextParameters. The row is
 * identified by ReportCode alone, while Year and Month are written into the SQL text as numbers.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.MSRP.ZipName;
using System.Data.SqlClient;
using System.Data;
using IXVOTEC.MSRP.SystemConfig;


namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 采煤准备接替信息统计报表类
    /// </summary>
    public class CoalProductionPrepareStatReport
    {
        /// <summary>
        /// Has no initializer, so it is null until ReportContent is set. Unlike the string fields,
        /// it is not replaced by a default before binding.
        /// </summary>
        private byte[] m_ReportContent;
        private string m_ReportCode = string.Empty;
        /// <summary>
        /// Year and Month are concatenated into the SQL as integer literals, so with the defaults
        /// the statements contain Year=0 and Month=0.
        /// </summary>
        private int m_Year = 0;
        private int m_Month = 0;
        private string m_TablePerson = string.Empty;
        private string m_TableDateTime = string.Empty;
        /// <summary>
        /// True only when the parameterless constructor was used. SaveToDB clears it after an
        /// insert that runs without throwing.
        /// </summary>
        private bool m_IsNew = false;
        private string m_FileName = string.Empty;
        /// <summary>
        /// The monthly figures run from here to m_MonthCoalFaceCoal, followed by the matching
        /// yearly totals. All of them default to 0 and are bound as real parameters.
        /// </summary>
        private float m_MonthPlanCoal = 0;
        private float m_MonthCoal = 0;
        private float m_MonthDugCoal = 0;
        private float m_MonthCoalFaceCoal = 0;
        private float m_TotalPlanCoal = 0;
        private float m_TotalMonthCoal = 0;
        private float m_TotalDugCoal = 0;
        private float m_TotalCoalFaceCoal = 0;
        /// <summary>
        /// 构造函数，给布尔变量赋值
        /// </summary>
        public CoalProductionPrepareStatReport()
        {

            m_IsNew = true;
        }
        /// <summary>
        /// 构造函数，给布尔变量赋值
        /// </summary>
        public CoalProductionPrepareStatReport(string pReportCode)
        {

            // Marks an existing report, so SaveToDB will update the row whose ReportCode equals
            // this value. The other fields stay at their defaults unless assigned, and the UPDATE
            // writes them all back.
            m_ReportCode = pReportCode;
            m_IsNew = false;
        }
        #region 公有属性
        /// <summary>
        /// 采煤面全年产煤情况
        /// </summary>
        public float TotalCoalFaceCoal
        {
            get { return m_TotalCoalFaceCoal; }
            set { m_TotalCoalFaceCoal = value; }
        }
        /// <summary>
        /// 开拓掘进工程全年开掘进出煤炭量
        /// </summary>
        public float TotalDugCoal
        {
            get { return m_TotalDugCoal; }
            set { m_TotalDugCoal = value; }
        }
        /// <summary>
        /// 当月统计报表中当月采煤量
        /// </summary>
        public float TotalMonthCoal
        {
            get { return m_TotalMonthCoal; }
            set { m_TotalMonthCoal = value; }
        }
        /// <summary>
        /// 生产计划中全年煤炭量
        /// </summary>
        public float TotalPlanCoal
        {
            get { return m_TotalPlanCoal; }
            set { m_TotalPlanCoal = value; }
        }
        /// <summary>
        /// 采煤面月进出煤炭量
        /// </summary>
        public float MonthCoalFaceCoal
        {
            get { return m_MonthCoalFaceCoal; }
            set { m_MonthCoalFaceCoal = value; }
        }
        /// <summary>
        /// 开拓掘进工程月进出煤炭量
        /// </summary>
        public float MonthDugCoal
        {
            get { return m_MonthDugCoal; }
            set { m_MonthDugCoal = value; }
        }
        /// <summary>
        /// 统计报表中当月采煤量
        /// </summary>
        public float MonthCoal
        {
            get { return m_MonthCoal; }
            set { m_MonthCoal = value; }
        }
        /// <summary>
        /// 生产计划中本月煤炭量
        /// </summary>
        public float MonthPlanCoal
        {
            get { return m_MonthPlanCoal; }
            set { m_MonthPlanCoal = value; }
        }
        /// <summary>
        /// 报表编码
        /// </summary>
        public string ReportCode
        {
            set { m_ReportCode = value; }
            get { return m_ReportCode; }
        }
        /// <summary>
        /// 年
        /// </summary>
        public int Year
        {
            set { m_Year = value; }
            get { return m_Year; }
        }

        /// <summary>
        /// 月
        /// </summary>
        public int Month
        {
            set { m_Month = value; }
            get { return m_Month; }
        }

        /// <summary>
        /// 报表内容信息摘要
        /// </summary>
        public byte[] ReportContent
        {
            set { m_ReportContent = value; }
            get { return m_ReportContent; }
        }

        /// <summary>
        /// 填报人
        /// </summary>
        public string TablePerson
        {
            set { m_TablePerson = value; }
            get { return m_TablePerson; }
        }

        /// <summary>
        /// 填报日期
        /// </summary>
        public string TableDateTime
        {
            set { m_TableDateTime = value; }
            get { return m_TableDateTime; }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            set { m_FileName = value; }
            get { return m_FileName; }
        }

        #endregion

        /// <summary>
        /// 保存到数据库中
        /// </summary>
        /// <returns></returns>
        public bool SaveToDB()
        {
            try
            {
                string pTable = ZipClassName.GetLayerFullName(EnumLayerName.CoalProductionPreparePlanStat);
                // Setting Month to 3 puts the text ",3," into the VALUES list. Every value other
                // than Year and Month is a named parameter.
                string pStrInsert = "Insert into " + pTable + " " +
                    "(ReportCode ,Year,Month ,ReportContent" +
                    ",TablePerson,TableDateTime,FileName,MonthPlanCoal,MonthCoal" +
                    ",MonthDugCoal,MonthCoalFaceCoal,TotalPlanCoal,TotalMonthCoal,TotalDugCoal,TotalCoalFaceCoal) VALUES(" +
                    "@ReportCode," + m_Year + "," + m_Month + ",@ReportContent,@TablePerson,@TableDateTime,@FileName," +
                    "@MonthPlanCoal,@MonthCoal,@MonthDugCoal,@MonthCoalFaceCoal," +
                    "@TotalPlanCoal,@TotalMonthCoal,@TotalDugCoal,@TotalCoalFaceCoal)";

                // ReportCode is both set and used as the key, so it keeps its value. Every other
                // column, including Year and Month, is overwritten.
                string pStrUpdate = "Update " + pTable + " Set " +
                     "ReportCode=@ReportCode,Year=" + m_Year + ",Month=" + m_Month + ",ReportContent=@ReportContent,TablePerson=@TablePerson" +
                     ",TableDateTime=@TableDateTime,FileName=@FileName" +",MonthPlanCoal=@MonthPlanCoal,MonthCoal=@MonthCoal" +
                    ",MonthDugCoal=@MonthDugCoal,MonthCoalFaceCoal=@MonthCoalFaceCoal,TotalPlanCoal=@TotalPlanCoal,TotalMonthCoal=@TotalMonthCoal,TotalDugCoal=@TotalDugCoal,TotalCoalFaceCoal=@TotalCoalFaceCoal" +
                     " " +
                     "Where ReportCode=@ReportCode";
                string pStrConnection = MSRPBaseConfig.Instance.MSRPDBConnString;
                using (SqlConnection pConnection = new SqlConnection(pStrConnection))
                {
                    pConnection.Open();
                    int pieffect = -1;
                    if (m_IsNew)
                    {
                        SqlCommand pCommand = new SqlCommand(pStrInsert, pConnection);
                        // @ReportContent is typed explicitly as Image to match the binary content.
                        // It is bound here on each branch because AddTextParameters does not add
                        // it.
                        pCommand.Parameters.Add("@ReportContent", SqlDbType.Image);
                        pCommand.Parameters["@ReportContent"].Value = m_ReportContent;
                        AddTextParameters(pCommand);
                        pieffect = pCommand.ExecuteNonQuery();
                        // After an insert that does not throw, the next SaveToDB on the same
                        // object updates by ReportCode instead of inserting again.
                        m_IsNew = false;
                    }
                    else
                    {
                        SqlCommand pCommand = new SqlCommand(pStrUpdate, pConnection);
                        pCommand.Parameters.Add("@ReportContent", SqlDbType.Image);
                        pCommand.Parameters["@ReportContent"].Value = m_ReportContent;
                        AddTextParameters(pCommand);
                        pieffect = pCommand.ExecuteNonQuery();

                    }
                    pConnection.Close();

                    // Any positive count counts as success, so an UPDATE that matches several rows
                    // with the same ReportCode still returns true. Zero rows returns false.
                    if (pieffect > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception pE)
            {
                // Every exception, including one from Open or from resolving the table, shows the
                // same modal message and returns false. The message text is fixed and does not
                // include the exception.
                MessageBox.Show("保存统计报表的内容信摘要时出错！", "保存出错", MessageBoxButtons.OK);
                return false;

            }

        }

        /// <summary>
        /// 添加参数
        /// </summary>
        private void AddTextParameters(SqlCommand pCommand)
        {
            // Binds the four strings, with null replaced by '', and the eight float totals. The
            // caller adds @ReportContent separately.
            pCommand.Parameters.AddWithValue("@ReportCode", m_ReportCode ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TablePerson", m_TablePerson ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TableDateTime", m_TableDateTime ?? string.Empty);
            pCommand.Parameters.AddWithValue("@FileName", m_FileName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MonthPlanCoal", m_MonthPlanCoal);
            pCommand.Parameters.AddWithValue("@MonthCoal", m_MonthCoal);
            pCommand.Parameters.AddWithValue("@MonthDugCoal", m_MonthDugCoal);
            pCommand.Parameters.AddWithValue("@MonthCoalFaceCoal", m_MonthCoalFaceCoal);
            pCommand.Parameters.AddWithValue("@TotalPlanCoal", m_TotalPlanCoal);
            pCommand.Parameters.AddWithValue("@TotalMonthCoal", m_TotalMonthCoal);
            pCommand.Parameters.AddWithValue("@TotalDugCoal", m_TotalDugCoal);
            pCommand.Parameters.AddWithValue("@TotalCoalFaceCoal", m_TotalCoalFaceCoal);
        }
    }
}
