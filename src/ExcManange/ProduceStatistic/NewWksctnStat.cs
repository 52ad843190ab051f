/*
 * Holds one monthly statistics record for a new work face and saves it through SaveToDB. The
 * record holds the face name, adopted reserves, monthly advance, monthly roadway advance, start of
 * work, remark, report code and record date. A private flag set by the constructor picks an INSERT
 * or an UPDATE. The UPDATE finds its row by WkSctnName plus DateTime and changes every other
 * column except DateTime. AddParameters binds the same eight values to whichever statement runs.
 */
using System;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    public class NewWksctnStat
    {
        /// <summary>
        /// Marks the object as unsaved, so the first SaveToDB inserts.
        /// </summary>
        public NewWksctnStat()
        {
            m_IsNew = true;
        }

        /// <summary>
        /// Targets an existing row by face name, so the first SaveToDB updates. DateTime must be
        /// set to the stored value, or the update matches no row and returns false.
        /// </summary>
        public NewWksctnStat(string pWksctnName)
        {
            m_IsNew = false;
            m_WkSctnName = pWksctnName;
        }

        string m_WkSctnName = string.Empty;
        /// <summary>
        /// 采掘工作面名称
        /// </summary>
        public string WkSctnName
        {
            get { return m_WkSctnName; }
            set { m_WkSctnName = value; }
        }


        /// <summary>
        /// A float, so AddWithValue binds it as a single-precision real value.
        /// </summary>
        float m_AdoptReserves = 0;
        /// <summary>
        /// 采用储量
        /// </summary>
        public float AdoptReserves
        {
            get { return m_AdoptReserves; }
            set { m_AdoptReserves = value; }
        }

        float m_MonthAdvance = 0;
        /// <summary>
        /// 月度进度
        /// </summary>
        public float MonthAdvance
        {
            get { return m_MonthAdvance; }
            set { m_MonthAdvance = value; }
        }

        int m_MonthHead = 0;
        /// <summary>
        /// 月成巷进度
        /// </summary>
        public int MonthHead
        {
            get { return m_MonthHead; }
            set { m_MonthHead = value; }
        }

        /// <summary>
        /// Starts as null rather than empty. AddParameters turns that null into an empty string, so
        /// an unset start time is saved as ''.
        /// </summary>
        string m_StartWork = null;
        /// <summary>
        /// 开工时间
        /// </summary>
        public string StartWork
        {
            get { return m_StartWork; }
            set { m_StartWork = value; }
        }

        string m_Remark = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        string m_ReportCode = string.Empty;
        public string ReportCode
        {
            get { return m_ReportCode; }
            set { m_ReportCode = value; }
        }

        string m_DateTime = string.Empty;
        public string DateTime
        {
            get { return m_DateTime; }
            set { m_DateTime = value; }
        }

        /// <summary>
        /// True makes the next SaveToDB insert; false makes it update.
        /// </summary>
        bool m_IsNew = false;
        public bool SaveToDB()
        {
            try
            {
                string TableName;
                // The table name is resolved from a layer enum value and concatenated into the SQL
                // text; all field values are passed as parameters.
                TableName = ZipClassName.GetLayerFullName(ZipName.EnumLayerName.SDKGDMQWorkFaceStatistics);
                string strSql_Insert;
                string strSql_Update;
                strSql_Insert = "Insert into " + TableName + " " +
                    "(WkSctnName,AdoptReserves,MonthAdvance,MonthHead,StartWork,Remark,ReportCode,DateTime) " +
                    "Values(@WkSctnName,@AdoptReserves,@MonthAdvance,@MonthHead,@StartWork,@Remark,@ReportCode,@DateTime)";

                // DateTime appears only in WHERE, and WkSctnName is set from the same parameter it
                // is matched on, so an update never changes the row's key.
                strSql_Update = "Update " + TableName + " Set " +
                    "WkSctnName=@WkSctnName,AdoptReserves=@AdoptReserves,MonthAdvance=@MonthAdvance,MonthHead=@MonthHead,StartWork=@StartWork,Remark=@Remark,ReportCode=@ReportCode" +
                    " Where WkSctnName=@WkSctnName" +
                    " And DateTime=@DateTime";

                int Result = -1;

                using (SqlConnection RoleSqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    RoleSqlConn.Open();
                    if (m_IsNew)  //执行插入
                    {
                        SqlCommand RoleInsertSqlCommand = new SqlCommand(strSql_Insert, RoleSqlConn);
                        AddParameters(RoleInsertSqlCommand);
                        Result = RoleInsertSqlCommand.ExecuteNonQuery();
                        // Cleared once the insert returns, so a second SaveToDB on the same object
                        // updates that row.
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

                // True only when exactly one row was affected. An update matching 0 rows, or 2
                // rows with the same name and DateTime, returns false.
                if (Result == 1) return true;
                return false;
            }
            catch
            {
                // Exceptions from connecting, table lookup or execution are swallowed and reported
                // only as false.
                return false;
            }
        }

        /// <summary>
        /// Binds eight parameters; DateTime is bound for both statements but only filters the
        /// update. Each null string is replaced by an empty string.
        /// </summary>
        private void AddParameters(SqlCommand pCommand)
        {
            pCommand.Parameters.AddWithValue("@WkSctnName", m_WkSctnName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@AdoptReserves", m_AdoptReserves);
            pCommand.Parameters.AddWithValue("@MonthAdvance", m_MonthAdvance);
            pCommand.Parameters.AddWithValue("@MonthHead", m_MonthHead);
            pCommand.Parameters.AddWithValue("@StartWork", m_StartWork ?? string.Empty);
            pCommand.Parameters.AddWithValue("@Remark", m_Remark ?? string.Empty);
            pCommand.Parameters.AddWithValue("@ReportCode", m_ReportCode ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DateTime", m_DateTime ?? string.Empty);
        }
    }
}
