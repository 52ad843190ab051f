/*
 * Holds one statistics record for a high-efficiency driving face and writes it to a database table
 * through SaveToDB. The record covers design length, remaining length at month start, support
 * type, cross-section, rock features, span, grade, work method, transport, monthly and yearly
 * advance, and meeting roadway. A private flag chosen by the constructor selects an INSERT or an
 * UPDATE keyed on WorkPlace plus DateTime. AddParameters binds the same 16 values to either
 * statement. The connection string comes from MSRPBaseConfig.Instance, and the table name comes
 * from ZipClassName.GetLayerFullName.
 */
using System;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    public class HighEffectDugStat
    {
        /// <summary>
        /// Marks the object as unsaved, so the first SaveToDB inserts.
        /// </summary>
        public HighEffectDugStat()
        {
            m_IsNew = true;
        }

        /// <summary>
        /// Targets an existing row by workplace, so the first SaveToDB updates. DateTime must match
        /// the stored value for that update to find the row.
        /// </summary>
        public HighEffectDugStat(string pDugFace)
        {
            m_IsNew = false;
            m_WorkPlace = pDugFace;
        }

        string m_DugTeamName = string.Empty;
        /// <summary>
        /// 掘进队名称
        /// </summary>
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

        /// <summary>
        /// Numeric length, bound as a double parameter.
        /// </summary>
        double m_DesignLeght = 0;
        /// <summary>
        /// 设计长度
        /// </summary>
        public double DesignLeght
        {
            get { return m_DesignLeght; }
            set { m_DesignLeght = value; }
        }

        double m_StartRemain = 0;
        /// <summary>
        /// 月初余量
        /// </summary>
        public double StartRemain
        {
            get { return m_StartRemain; }
            set { m_StartRemain = value; }
        }

        string m_TunSupType = string.Empty;
        /// <summary>
        /// 支护类型
        /// </summary>
        public string TunSupType
        {
            get { return m_TunSupType; }
            set { m_TunSupType = value; }
        }

        double m_CrossArea = 0;
        /// <summary>
        /// 断面m2
        /// </summary>
        public double CrossArea
        {
            get { return m_CrossArea; }
            set { m_CrossArea = value; }
        }

        string m_RockChara = string.Empty;
        /// <summary>
        /// 岩石特征
        /// </summary>
        public string RockChara
        {
            get { return m_RockChara; }
            set { m_RockChara = value; }
        }

        /// <summary>
        /// Numeric value, bound as a double parameter in both statements.
        /// </summary>
        double m_Span = 0;
        public double Span
        {
            get { return m_Span; }
            set { m_Span = value; }
        }

        string m_Grade = string.Empty;
        /// <summary>
        /// 坡度
        /// </summary>
        public string Grade
        {
            get { return m_Grade; }
            set { m_Grade = value; }
        }

        string m_CraftWork = string.Empty;
        /// <summary>
        /// 工艺作业方式
        /// </summary>
        public string CraftWork
        {
            get { return m_CraftWork; }
            set { m_CraftWork = value; }
        }

        string m_TransportType = string.Empty;
        /// <summary>
        /// 运输方式
        /// </summary>
        public string TransportType
        {
            get { return m_TransportType; }
            set { m_TransportType = value; }
        }

        /// <summary>
        /// Held and saved as text, unlike MonthTotalAdv and YearTotalAdv, which are doubles.
        /// </summary>
        string m_MonthAdvance = string.Empty;
        /// <summary>
        /// 月度进度
        /// </summary>
        public string MonthAdvance
        {
            get { return m_MonthAdvance; }
            set { m_MonthAdvance = value; }
        }

        double m_MonthTotalAdv = 0;
        /// <summary>
        /// 月成巷进度
        /// </summary>
        public double MonthTotalAdv
        {
            get { return m_MonthTotalAdv; }
            set { m_MonthTotalAdv = value; }
        }

        double m_YearTotalAdv = 0;
        /// <summary>
        /// 年底累计进度
        /// </summary>
        public double YearTotalAdv
        {
            get { return m_YearTotalAdv; }
            set { m_YearTotalAdv = value; }
        }

        string m_MeetTunn = string.Empty;
        /// <summary>
        /// 相遇巷道
        /// </summary>
        public string MeetTunn
        {
            get { return m_MeetTunn; }
            set { m_MeetTunn = value; }
        }

        /// <summary>
        /// True makes the next SaveToDB insert; false makes it update.
        /// </summary>
        bool m_IsNew = false;

        string m_DateTime = string.Empty;
        public string DateTime
        {
            get { return m_DateTime; }
            set { m_DateTime = value; }
        }

        /// <summary>
        /// 保存信息入数据库
        /// </summary>
        /// <returns>返回保存状态</returns>
        public bool SaveToDB()
        {
            try
            {
                string TableName;
                // The table name comes from a layer enum value and is concatenated into both SQL
                // strings below.
                TableName = ZipClassName.GetLayerFullName(ZipName.EnumLayerName.SDKGDMQHEDugTeamWorkStat);
                string strSql_Insert;
                string strSql_Update;
                // The column list and value list match one-to-one, 16 entries each, in the order
                // AddParameters binds them.
                strSql_Insert = "Insert into " + TableName + " " +
                    "(DugTeamName,WorkPlace,DesignLeght,StartRemain,TunSupType ,CrossArea,RockChara,Span,Grade,CraftWork,TransportType,MonthAdvance,MonthTotalAdv,YearTotalAdv,MeetTunn,DateTime) " +
                    "Values(@DugTeamName,@WorkPlace,@DesignLeght,@StartRemain,@TunSupType,@CrossArea,@RockChara,@Span,@Grade,@CraftWork,@TransportType,@MonthAdvance,@MonthTotalAdv,@YearTotalAdv,@MeetTunn,@DateTime)";

                // WorkPlace and DateTime are set from the same parameters they are matched on, so
                // an update keeps both unchanged and they act as the row key.
                strSql_Update = "Update " + TableName + " Set " +
                     "DugTeamName=@DugTeamName,WorkPlace=@WorkPlace,DesignLeght=@DesignLeght,StartRemain=@StartRemain,TunSupType=@TunSupType,CrossArea=@CrossArea,RockChara=@RockChara,Span=@Span,Grade=@Grade,CraftWork=@CraftWork,TransportType=@TransportType,MonthAdvance=@MonthAdvance,MonthTotalAdv=@MonthTotalAdv,YearTotalAdv=@YearTotalAdv,MeetTunn=@MeetTunn,DateTime=@DateTime" +
                    " Where WorkPlace=@WorkPlace" +
                    " And DateTime=@DateTime";

                using (SqlConnection RoleSqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    // Declared inside the using block, so the return statements below run before
                    // the connection is disposed.
                    int Result = -1;
                    RoleSqlConn.Open();
                    if (m_IsNew)  //执行插入
                    {
                        SqlCommand RoleInsertSqlCommand = new SqlCommand(strSql_Insert, RoleSqlConn);
                        AddParameters(RoleInsertSqlCommand);
                        Result = RoleInsertSqlCommand.ExecuteNonQuery();
                        // Set only after ExecuteNonQuery returns; if the insert throws, the object
                        // stays new and a retry inserts again.
                        m_IsNew = false;
                    }
                    else //执行更新
                    {
                        SqlCommand RoleInsertSqlCommand = new SqlCommand(strSql_Update, RoleSqlConn);
                        AddParameters(RoleInsertSqlCommand);
                        Result = RoleInsertSqlCommand.ExecuteNonQuery();
                    }
                    RoleSqlConn.Close();

                    // Only exactly one affected row is success. For example, an update matching 0
                    // rows, or 2 rows with the same WorkPlace and DateTime, gives false.
                    if (Result == 1)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch
            {
                // Every exception is caught and reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Binds the 16 parameters shared by both statements. Null strings are replaced with an
        /// empty string, and doubles are passed unchanged.
        /// </summary>
        private void AddParameters(SqlCommand pCommand)
        {
            pCommand.Parameters.AddWithValue("@DugTeamName", m_DugTeamName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@WorkPlace", m_WorkPlace ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DesignLeght", m_DesignLeght);
            pCommand.Parameters.AddWithValue("@StartRemain", m_StartRemain);
            pCommand.Parameters.AddWithValue("@TunSupType", m_TunSupType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@CrossArea", m_CrossArea);
            pCommand.Parameters.AddWithValue("@RockChara", m_RockChara ?? string.Empty);
            pCommand.Parameters.AddWithValue("@Span", m_Span);
            pCommand.Parameters.AddWithValue("@Grade", m_Grade ?? string.Empty);
            pCommand.Parameters.AddWithValue("@CraftWork", m_CraftWork ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TransportType", m_TransportType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MonthAdvance", m_MonthAdvance ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MonthTotalAdv", m_MonthTotalAdv);
            pCommand.Parameters.AddWithValue("@YearTotalAdv", m_YearTotalAdv);
            pCommand.Parameters.AddWithValue("@MeetTunn", m_MeetTunn ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DateTime", m_DateTime ?? string.Empty);
        }
    }
}
