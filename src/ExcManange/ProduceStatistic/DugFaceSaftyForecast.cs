/*
 * Holds one safety-forecast record and writes it to a database table through SaveToDB. The
 * record's fields are workplace, forecast content, main measure, forecast date and record date,
 * all held as strings. The table name comes from ZipClassName.GetLayerFullName and the connection
 * string from MSRPBaseConfig.Instance. A private flag set by the constructor decides whether
 * SaveToDB runs an INSERT or an UPDATE keyed on WorkPlace plus DateTime, and AddParameters binds
 * the same seven values to either statement. Once the insert command returns, the flag is cleared,
 * so saving the same object again updates the row it just wrote.
 */
using System;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    public class DugFaceSaftyForecast
    {
        /// <summary>
        /// Marks the object as not yet stored, so its first SaveToDB issues an INSERT.
        /// </summary>
        public DugFaceSaftyForecast()
        {
            m_IsNew = true;
        }

        /// <summary>
        /// Binds the object to an existing row by workplace, so the first SaveToDB runs an UPDATE.
        /// That UPDATE finds the row only if DateTime is also set to the stored value; otherwise no
        /// row changes and SaveToDB returns false.
        /// </summary>
        public DugFaceSaftyForecast(string pDugFaceName)
        {

            m_WorkPlace = pDugFaceName;
            m_IsNew = false;
        }

        string m_DateTime = string.Empty;
        /// <summary>
        /// 日期
        /// </summary>
        public string DateTime
        {
            get { return m_DateTime; }
            set { m_DateTime = value; }
        }

        string m_WkSctnName = string.Empty;
        public string WkSctnName
        {
            get { return m_WkSctnName; }
            set { m_WkSctnName = value; }
        }
        string m_DugTeamName = string.Empty;
        public string DugTeamName
        {
            get { return m_DugTeamName; }
            set { m_DugTeamName = value; }
        }

        string m_WorkPlace = string.Empty;
        /// <summary>
        /// 作业地点
        /// </summary>
        public string WorkPlace
        {
            get { return m_WorkPlace; }
            set { m_WorkPlace = value; }
        }

        string m_ForecastContent = string.Empty;
        /// <summary>
        /// 预兆内容
        /// </summary>
        public string ForecastContent
        {
            get { return m_ForecastContent; }
            set { m_ForecastContent = value; }
        }

        string m_MainMeasure = string.Empty;
        /// <summary>
        /// 主要措施
        /// </summary>
        public string MainMeasure
        {
            get { return m_MainMeasure; }
            set { m_MainMeasure = value; }
        }

        string m_ForecastDateTime = string.Empty;
        /// <summary>
        /// 预兆日期
        /// </summary>
        public string ForecastDateTime
        {
            get { return m_ForecastDateTime; }
            set { m_ForecastDateTime = value; }
        }

        /// <summary>
        /// True makes the next SaveToDB insert; false makes it update. The constructors set it, and
        /// it is cleared after an insert command returns.
        /// </summary>
        bool m_IsNew = false;
        /// <summary>
        /// 保存信息入数据库
        /// </summary>
        /// <returns>返回保存状态</returns>
        public bool SaveToDB()
        {
            try
            {
                string TableName;
                TableName = ZipClassName.GetLayerFullName(ZipName.EnumLayerName.SDKGDMQSaftyForecast);
                string strSql_Insert;
                string strSql_Update;
                // Every value goes in as a parameter; only the table name is concatenated into the
                // SQL text.
                strSql_Insert = "Insert into " + TableName + " " +
                    "(WkSctnName,DugTeamName,WorkPlace,ForecastContent,MainMeasure,ForecastDateTime,DateTime) " +
                    "Values(@WkSctnName,@DugTeamName,@WorkPlace,@ForecastContent,@MainMeasure,@ForecastDateTime,@DateTime)";

                // WorkPlace and DateTime appear in both SET and WHERE with the same parameters, so
                // an update never changes them and they act as the row key.
                strSql_Update = "Update " + TableName + " Set " +
                    "WkSctnName=@WkSctnName,DugTeamName=@DugTeamName,WorkPlace=@WorkPlace,ForecastContent=@ForecastContent,MainMeasure=@MainMeasure,ForecastDateTime=@ForecastDateTime,DateTime=@DateTime" +
                    " Where  WorkPlace=@WorkPlace And DateTime=@DateTime";
                int Result = -1;
                using (SqlConnection RoleSqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    RoleSqlConn.Open();
                    if (m_IsNew)  //执行插入
                    {
                        SqlCommand RoleInsertSqlCommand = new SqlCommand(strSql_Insert, RoleSqlConn);
                        AddParameters(RoleInsertSqlCommand);
                        Result = RoleInsertSqlCommand.ExecuteNonQuery();
                        // Reached only after ExecuteNonQuery returns; if the insert throws,
                        // control jumps to the catch and the object stays new.
                        m_IsNew = false;
                    }
                    else //执行更新
                    {
                        SqlCommand RoleInsertSqlCommand = new SqlCommand(strSql_Update, RoleSqlConn);
                        AddParameters(RoleInsertSqlCommand);
                        Result = RoleInsertSqlCommand.ExecuteNonQuery();
                    }
                    RoleSqlConn.Close();
                }

                // Success means exactly one affected row. An update that matches 0 rows returns
                // false, and so does one that matches 2 rows sharing WorkPlace and DateTime, even
                // though those rows were changed.
                if (Result == 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception, from resolving the table name to running the command, is
                // swallowed and reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Binds all seven parameters used by both statements. A null field is replaced with an
        /// empty string, so a property set to null is saved as '' instead of leaving the parameter
        /// without a value.
        /// </summary>
        private void AddParameters(SqlCommand pCommand)
        {
            pCommand.Parameters.AddWithValue("@WkSctnName", m_WkSctnName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DugTeamName", m_DugTeamName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@WorkPlace", m_WorkPlace ?? string.Empty);
            pCommand.Parameters.AddWithValue("@ForecastContent", m_ForecastContent ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MainMeasure", m_MainMeasure ?? string.Empty);
            pCommand.Parameters.AddWithValue("@ForecastDateTime", m_ForecastDateTime ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DateTime", m_DateTime ?? string.Empty);
        }
    }
}
