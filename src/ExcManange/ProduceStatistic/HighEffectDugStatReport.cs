/*
 * Holds the header of a monthly high-efficiency tunnelling report and saves it to the table
 * resolved for HighEffectDugStatReport. The header is made of code, year, month, filler, fill
 * date, file name and the report content as bytes. SaveToDB chooses INSERT or UPDATE from m_IsNew.
 * It binds @ReportContent as an image parameter and the four text values through
 * AddTextParameters, while Year and Month go into the SQL text as integer literals. Rows are
 * matched by ReportCode.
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
    /// 高效掘进统计报表类
    /// </summary>
    public class HighEffectDugStatReport
    {
        /// <summary>
        /// Null until ReportContent is set, and passed to the parameter without a null check.
        /// </summary>
        private byte[] m_ReportContent;
        private string m_ReportCode = string.Empty;
        private int m_Year = 0;
        private int m_Month = 0;
        private string m_TablePerson = string.Empty;
        private string m_TableDateTime = string.Empty;
        /// <summary>
        /// Set to true by the parameterless constructor. Set to false by the ReportCode
        /// constructor, or after an insert that does not throw.
        /// </summary>
        private bool m_IsNew = false;
        private string m_FileName = string.Empty;
        /// <summary>
        /// 构造函数，给布尔变量赋值
        /// </summary>
        public HighEffectDugStatReport()
        {

            m_IsNew = true;
        }
        /// <summary>
        /// 构造函数，给布尔变量赋值
        /// </summary>
        public HighEffectDugStatReport(string pReportCode)
        {

            // Only the code is set here. Year, Month and the other fields stay at their defaults
            // unless assigned, and the UPDATE writes all of them back; for example, Year becomes 0
            // if it was never set.
            m_ReportCode = pReportCode;
            m_IsNew = false;
        }
        #region 公有属性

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
                string pTable = ZipClassName.GetLayerFullName(EnumLayerName.HighEffectDugStatReport);
                // Year and Month are spliced in as numbers; for example, Month 11 yields ",11," in
                // the VALUES list. The other five values are parameters.
                string pStrInsert = "Insert into " + pTable + " " +
                    "(ReportCode ,Year,Month ,ReportContent" +
                    ",TablePerson,TableDateTime,FileName) VALUES(" +
                    "@ReportCode," + m_Year + "," + m_Month + ",@ReportContent,@TablePerson,@TableDateTime,@FileName" +
                     ")";

                // ReportCode is set from the same parameter used in the WHERE, so it keeps its
                // value and only the other columns change.
                string pStrUpdate = "Update " + pTable + " Set " +
                     "ReportCode=@ReportCode,Year=" + m_Year + ",Month=" + m_Month + ",ReportContent=@ReportContent,TablePerson=@TablePerson" +
                     ",TableDateTime=@TableDateTime,FileName=@FileName" +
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
                        // Typed explicitly as Image and bound on each branch, because
                        // AddTextParameters covers only the four string values.
                        pCommand.Parameters.Add("@ReportContent", SqlDbType.Image);
                        pCommand.Parameters["@ReportContent"].Value = m_ReportContent;
                        AddTextParameters(pCommand);
                        pieffect = pCommand.ExecuteNonQuery();
                        // From now on this object updates by ReportCode, so calling SaveToDB again
                        // does not insert a second row.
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

                    // Any positive affected count means success. Zero, when no row has this
                    // ReportCode, returns false.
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
                // Every failure produces this fixed modal message and a false result, whether it
                // comes from opening, resolving the table or executing.
                MessageBox.Show("保存统计报表的内容信摘要时出错！", "保存出错", MessageBoxButtons.OK);
                return false;

            }

        }

        /// <summary>
        /// 添加文本参数
        /// </summary>
        private void AddTextParameters(SqlCommand pCommand)
        {
            // Null strings are replaced by '', so each text parameter carries a value.
            pCommand.Parameters.AddWithValue("@ReportCode", m_ReportCode ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TablePerson", m_TablePerson ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TableDateTime", m_TableDateTime ?? string.Empty);
            pCommand.Parameters.AddWithValue("@FileName", m_FileName ?? string.Empty);
        }
    }
}
