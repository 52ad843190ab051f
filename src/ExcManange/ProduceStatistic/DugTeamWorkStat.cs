/*
 * Holds one monthly work-statistics record for a driving team and saves it with SaveToDB. The
 * record covers team and workplace names, face description, advance figures, scores and remarks.
 * Numeric figures are ints or doubles and descriptive fields are strings; DateTime is also a
 * string and, together with WorkPlace, identifies the row on update. The constructor used sets a
 * private flag that makes the first save an INSERT or an UPDATE, and AddParameters binds the same
 * 26 values to whichever statement runs. After the insert command returns, the flag is cleared so
 * later saves update that row.
 */
using System;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    public class DugTeamWorkStat
    {
        public double AverageHead
        {
            get { return m_AverageHead; }
            set { m_AverageHead = value; }
        }
        public double CrossArea
        {
            get { return m_CrossArea; }
            set { m_CrossArea = value; }
        }
        public string DugFacePurposeType
        {
            get { return m_DugFacePurposeType; }
            set { m_DugFacePurposeType = value; }
        }
        public string DugTeamName
        {
            get { return m_DugTeamName; }
            set { m_DugTeamName = value; }
        }
        /// <summary>
        /// Whole-number count, bound as an int parameter.
        /// </summary>
        public int DugTeamPersonNum
        {
            get { return m_DugTeamPersonNum; }
            set { m_DugTeamPersonNum = value; }
        }
        public string Grade
        {
            get { return m_Grade; }
            set { m_Grade = value; }
        }
        public string LoadingType
        {
            get { return m_LoadingType; }
            set { m_LoadingType = value; }
        }
        public double MonthCoalAdvace
        {
            get { return m_MonthCoalAdvace; }
            set { m_MonthCoalAdvace = value; }
        }
        public double MonthHalfAdvace
        {
            get { return m_MonthHalfAdvace; }
            set { m_MonthHalfAdvace = value; }
        }
        public double MonthHead
        {
            get { return m_MonthHead; }
            set { m_MonthHead = value; }
        }
        public double MonthRockAdvace
        {
            get { return m_MonthRockAdvace; }
            set { m_MonthRockAdvace = value; }
        }
        public double MonthTotalAdvance
        {
            get { return m_MonthTotalAdvance; }
            set { m_MonthTotalAdvance = value; }
        }
        public double ProduceCivilScore
        {
            get { return m_ProduceCivilScore; }
            set { m_ProduceCivilScore = value; }
        }
        /// <summary>
        /// Held as an int, so a fractional value cannot be kept here.
        /// </summary>
        public int ProduceDay
        {
            get { return m_ProduceDay; }
            set { m_ProduceDay = value; }
        }
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        public double StandardScore
        {
            get { return m_StandardScore; }
            set { m_StandardScore = value; }
        }
        public string TechniquePerson
        {
            get { return m_TechniquePerson; }
            set { m_TechniquePerson = value; }
        }
        public string TransportType
        {
            get { return m_TransportType; }
            set { m_TransportType = value; }
        }
        public string TunSupType
        {
            get { return m_TunSupType; }
            set { m_TunSupType = value; }
        }
        public double WorkEffect
        {
            get { return m_WorkEffect; }
            set { m_WorkEffect = value; }
        }
        public double WorkGuality
        {
            get { return m_WorkGuality; }
            set { m_WorkGuality = value; }
        }
        public string WorkPlace
        {
            get { return m_WorkPlace; }
            set { m_WorkPlace = value; }
        }
        /// <summary>
        /// Held and saved as text, unlike the numeric count fields, so no numeric check is applied
        /// on save.
        /// </summary>
        public string WorksctnClass
        {
            get { return m_WorksctnClass; }
            set { m_WorksctnClass = value; }
        }
        public string WorkSecurity
        {
            get { return m_WorkSecurity; }
            set { m_WorkSecurity = value; }
        }
        public string WorkstcnName
        {
            get { return m_WorkstcnName; }
            set { m_WorkstcnName = value; }
        }

        /// <summary>
        /// 采掘工区名称
        /// </summary>
        string m_WorkstcnName = string.Empty;

        /// <summary>
        /// 掘进队名称
        /// </summary>
        string m_DugTeamName = string.Empty;

        /// <summary>
        /// 队组人数
        /// </summary>
        int m_DugTeamPersonNum = 0;

        /// <summary>
        /// 作业地点
        /// </summary>
        string m_WorkPlace = string.Empty;

        /// <summary>
        /// 用途类型
        /// </summary>
        string m_DugFacePurposeType = string.Empty;

        /// <summary>
        /// 坡度
        /// </summary>
        string m_Grade = string.Empty;

        /// <summary>
        /// 断面m2
        /// </summary>
        double m_CrossArea = 0;

        /// <summary>
        /// 支护类型
        /// </summary>
        string m_TunSupType = string.Empty;

        /// <summary>
        /// 装岩方式
        /// </summary>
        string m_LoadingType = string.Empty;

        /// <summary>
        /// 运输方式
        /// </summary>
        string m_TransportType = string.Empty;

        /// <summary>
        /// 生产工时
        /// </summary>
        int m_ProduceDay = 0;

        /// <summary>
        /// 平均进度
        /// </summary>
        double m_AverageHead = 0;

        /// <summary>
        /// 月成巷进度
        /// </summary>
        double m_MonthHead = 0;

        /// <summary>
        /// 月掘进总进度
        /// </summary>
        double m_MonthTotalAdvance = 0;

        /// <summary>
        /// 月掘煤进度
        /// </summary>
        double m_MonthCoalAdvace = 0;

        /// <summary>
        /// 月掘岩进度
        /// </summary>
        double m_MonthRockAdvace = 0;

        /// <summary>
        /// 半煤岩巷
        /// </summary>
        double m_MonthHalfAdvace = 0;

        /// <summary>
        /// 工程质量
        /// </summary>
        double m_WorkGuality = 0;

        /// <summary>
        /// 文明生产考核分数
        /// </summary>
        double m_ProduceCivilScore = 0;

        /// <summary>
        /// 标准达标分数
        /// </summary>
        double m_StandardScore = 0;

        /// <summary>
        /// 生产安全
        /// </summary>
        string m_WorkSecurity = string.Empty;

        /// <summary>
        /// 工作效率
        /// </summary>
        double m_WorkEffect = 0;

        /// <summary>
        /// 工区职工总人数
        /// </summary>
        string m_WorksctnClass = string.Empty;

        /// <summary>
        /// 掘进技术员
        /// </summary>
        string m_TechniquePerson = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        string m_Remark = string.Empty;

        /// <summary>
        /// Record date kept as text; SaveToDB writes it on insert and uses it only to find the row
        /// on update.
        /// </summary>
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

        System.Guid m_Guid = System.Guid.Empty;


        /// <summary>
        /// Marks the object as unsaved, so the first SaveToDB inserts a new row.
        /// </summary>
        public DugTeamWorkStat()
        {
            m_IsNew = true;
        }
        /// <summary>
        /// Prepares an update of an existing row by setting WorkPlace and marking the object not
        /// new. DateTime must also be set to the stored row's value, or the update matches nothing
        /// and SaveToDB returns false.
        /// </summary>
        public DugTeamWorkStat(string pDugFaceName)
        {
            try
            {

                m_IsNew = false;
                WorkPlace = pDugFaceName;
            }
            catch
            {
            }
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
                // The table name is resolved from a layer enum value; any exception here or later
                // ends in the catch with a false result.
                TableName = ZipClassName.GetLayerFullName(ZipName.EnumLayerName.SDKGDMQDugTeamWorkStat);
                string strSql_Insert;
                string strSql_Update;
                // The column list and value list are in the same order, 26 entries each. Adding a
                // field means editing this statement, the update and AddParameters together.
                strSql_Insert = "Insert into " + TableName + " " +
                    "(WorkstcnName,DugTeamName,DugTeamPersonNum,WorkPlace,DugFacePurposeType,Grade,CrossArea,TunSupType,LoadingType,TransportType,ProduceDay,AverageHead,MonthHead,MonthTotalAdvance,MonthCoalAdvace,MonthRockAdvace,MonthHalfAdvace,WorkGuality,ProduceCivilScore,StandardScore,WorkSecurity,WorkEffect,WorksctnClass,TechniquePerson,Remark,DateTime) " +
                    "Values(@WorkstcnName,@DugTeamName,@DugTeamPersonNum,@WorkPlace,@DugFacePurposeType,@Grade,@CrossArea,@TunSupType,@LoadingType,@TransportType,@ProduceDay,@AverageHead,@MonthHead,@MonthTotalAdvance,@MonthCoalAdvace,@MonthRockAdvace,@MonthHalfAdvace,@WorkGuality,@ProduceCivilScore,@StandardScore,@WorkSecurity,@WorkEffect,@WorksctnClass,@TechniquePerson,@Remark,@DateTime)";


                // DateTime is not in the SET list, and WorkPlace is set from the same parameter it
                // is matched on, so an update never moves a row to another workplace or date.
                strSql_Update = "Update " + TableName + " Set " +
                    "WorkstcnName=@WorkstcnName,DugTeamName=@DugTeamName,DugTeamPersonNum=@DugTeamPersonNum,WorkPlace=@WorkPlace,DugFacePurposeType=@DugFacePurposeType,Grade=@Grade,CrossArea=@CrossArea,TunSupType=@TunSupType,LoadingType=@LoadingType,TransportType=@TransportType,ProduceDay=@ProduceDay,AverageHead=@AverageHead,MonthHead=@MonthHead,MonthTotalAdvance=@MonthTotalAdvance,MonthCoalAdvace=@MonthCoalAdvace,MonthRockAdvace=@MonthRockAdvace,MonthHalfAdvace=@MonthHalfAdvace,WorkGuality=@WorkGuality,ProduceCivilScore=@ProduceCivilScore,StandardScore=@StandardScore,WorkSecurity=@WorkSecurity,WorkEffect=@WorkEffect,WorksctnClass=@WorksctnClass,TechniquePerson=@TechniquePerson,Remark=@Remark" +
                    " Where WorkPlace=@WorkPlace" +
                    " And DateTime=@DateTime";


                // Stays -1 only if no command runs. A thrown exception skips the comparison below
                // and goes to the catch.
                int Result = -1;
                using (SqlConnection RoleSqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    RoleSqlConn.Open();
                    if (m_IsNew)  //执行插入
                    {
                        SqlCommand RoleInsertSqlCommand = new SqlCommand(strSql_Insert, RoleSqlConn);
                        AddParameters(RoleInsertSqlCommand);
                        Result = RoleInsertSqlCommand.ExecuteNonQuery();
                        // Cleared after the insert returns, whatever row count it reports, so the
                        // next save takes the update path.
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

                // Exactly one affected row counts as success. For example, an update matching 0
                // rows, or 2 rows sharing WorkPlace and DateTime, returns false.
                if (Result == 1) return true;
                return false;
            }
            catch (Exception)
            {
                // All exceptions, including connection failures, are swallowed and reported only
                // as false.
                return false;
            }
        }

        /// <summary>
        /// Binds 26 parameters whose names serve both statements. Null strings are replaced by an
        /// empty string. Numbers are passed as they are, so AddWithValue infers their SQL types
        /// from int and double.
        /// </summary>
        private void AddParameters(SqlCommand pCommand)
        {
            pCommand.Parameters.AddWithValue("@WorkstcnName", m_WorkstcnName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DugTeamName", m_DugTeamName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DugTeamPersonNum", m_DugTeamPersonNum);
            pCommand.Parameters.AddWithValue("@WorkPlace", m_WorkPlace ?? string.Empty);
            pCommand.Parameters.AddWithValue("@DugFacePurposeType", m_DugFacePurposeType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@Grade", m_Grade ?? string.Empty);
            pCommand.Parameters.AddWithValue("@CrossArea", m_CrossArea);
            pCommand.Parameters.AddWithValue("@TunSupType", m_TunSupType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@LoadingType", m_LoadingType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TransportType", m_TransportType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@ProduceDay", m_ProduceDay);
            pCommand.Parameters.AddWithValue("@AverageHead", m_AverageHead);
            pCommand.Parameters.AddWithValue("@MonthHead", m_MonthHead);
            pCommand.Parameters.AddWithValue("@MonthTotalAdvance", m_MonthTotalAdvance);
            pCommand.Parameters.AddWithValue("@MonthCoalAdvace", m_MonthCoalAdvace);
            pCommand.Parameters.AddWithValue("@MonthRockAdvace", m_MonthRockAdvace);
            pCommand.Parameters.AddWithValue("@MonthHalfAdvace", m_MonthHalfAdvace);
            pCommand.Parameters.AddWithValue("@WorkGuality", m_WorkGuality);
            pCommand.Parameters.AddWithValue("@ProduceCivilScore", m_ProduceCivilScore);
            pCommand.Parameters.AddWithValue("@StandardScore", m_StandardScore);
            pCommand.Parameters.AddWithValue("@WorkSecurity", m_WorkSecurity ?? string.Empty);
            pCommand.Parameters.AddWithValue("@WorkEffect", m_WorkEffect);
            pCommand.Parameters.AddWithValue("@WorksctnClass", m_WorksctnClass ?? string.Empty);
            pCommand.Parameters.AddWithValue("@TechniquePerson", m_TechniquePerson ?? string.Empty);
            pCommand.Parameters.AddWithValue("@Remark", m_Remark ?? string.Empty);
            // Bound for both statements; in the update it appears only in the WHERE clause.
            pCommand.Parameters.AddWithValue("@DateTime", m_DateTime ?? string.Empty);
        }
    }
}
