/*
 * Holds one row of the coal-face preparation and succession detail for a month and writes it to
 * the table that ZipClassName resolves for CoalProductionPreparePlanStatList. Callers fill the
 * fields through the properties and then call SaveToDB. SaveToDB opens a connection from
 * MSRPBaseConfig and runs either an INSERT or an UPDATE, chosen by m_IsNew, which depends on the
 * constructor used. Both statements take their values from AddTextParameters, which binds every
 * field by name, so the SQL texts and that method must name the same parameters. An existing row
 * is found by the pair of face name and DateTime.
 */
using System;
using System.Windows.Forms;
using IXVOTEC.MSRP.ZipName;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 采煤准备接替统计明细
    /// </summary>
    public class CoalProductionPrepareStat
    {
        /// <summary>
        /// Fields for the current working face. Strings start empty and numbers start at zero, so
        /// an unset property is saved as '' or 0 rather than NULL.
        /// </summary>
        private string m_CoalFaceName = string.Empty;
        private string m_FallCoalType = string.Empty;
        private float m_DesignTendLeght = 0;
        private float m_CoaMonthWidth = 0;
        private float m_CoalMonthHeight = 0;
        private float m_AdvanceMonthLenght = 0;
        private float m_OutPutMonthCoal = 0;
        private float m_AdvanceYearLenght = 0;
        private float m_OutPutYearCoal = 0;
        private float m_MonthRemailTendL = 0;
        /// <summary>
        /// Has no initializer and starts null. AddTextParameters turns null into an empty string
        /// before binding, as it does for every string field.
        /// </summary>
        private string m_PlanStopCoal;
        /// <summary>
        /// The fields from here through m_MeetRemark describe the face that takes over, the Meet*
        /// columns, and are saved in the same row as the current face.
        /// </summary>
        private string m_MeetFaceName = string.Empty;
        private float m_MeetTendLenght = 0;
        private float m_MeetWidth = 0;
        private float m_MeetHeight = 0;
        private float m_MeetMonthAdv = 0;
        /// <summary>
        /// The only integer among the Meet* numbers, so it is bound as an int parameter while the
        /// other measurements go in as float, which is SQL real.
        /// </summary>
        private int m_MeetMonthHead = 0;
        private float m_MeetRemain = 0;
        private string m_MeetTunRemain = string.Empty;
        /// <summary>
        /// Starts null like m_PlanStopCoal. It holds a coal quantity as text and reaches the
        /// database unchanged apart from the null-to-empty step.
        /// </summary>
        private string m_MeetPlanCoal;
        private string m_MeetRemark = string.Empty;
        /// <summary>
        /// Chooses INSERT when true and UPDATE when false in SaveToDB. Only the constructors and an
        /// insert that runs without throwing change it.
        /// </summary>
        private bool m_IsNew = false;
        /// <summary>
        /// The month key. Together with CoalFaceName it forms the WHERE clause of the UPDATE, and
        /// it is never in the SET list, so an update cannot move a row to another month.
        /// </summary>
        private string m_DateTime = string.Empty;
        /// <summary>
        /// Bound on both paths. The UPDATE rewrites it, so the report code can change for an
        /// existing face-month row.
        /// </summary>
        private string m_ReportCode = string.Empty;
        /// <summary>
        /// 构造函数，给布尔变量赋值
        /// </summary>
        public CoalProductionPrepareStat()
        {

            // A fresh object is not in the table yet, so the first SaveToDB inserts it.
            m_IsNew = true;
        }
        /// <summary>
        /// 构造函数，给布尔变量赋值
        /// </summary>
        public CoalProductionPrepareStat(string pCoalFaceName)
        {

            // Marks the row as existing so that SaveToDB updates it. Only the face name is set
            // here, so DateTime must also be assigned before saving, or the WHERE clause matches
            // on an empty month.
            m_IsNew = false;
            m_CoalFaceName = pCoalFaceName;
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
        /// 采煤面名称
        /// </summary>
        public string CoalFaceName
        {
            set { m_CoalFaceName = value; }
            get { return m_CoalFaceName; }
        }

        /// <summary>
        /// 采煤方法
        /// </summary>
        public string FallCoalType
        {
            set { m_FallCoalType = value; }
            get { return m_FallCoalType; }
        }

        /// <summary>
        /// 设计长度
        /// </summary>
        public float DesignTendLeght
        {
            set { m_DesignTendLeght = value; }
            get { return m_DesignTendLeght; }
        }

        /// <summary>
        /// 采高月
        /// </summary>
        public float CoaMonthWidth
        {
            set { m_CoaMonthWidth = value; }
            get { return m_CoaMonthWidth; }
        }

        /// <summary>
        /// 采厚月
        /// </summary>
        public float CoalMonthHeight
        {
            set { m_CoalMonthHeight = value; }
            get { return m_CoalMonthHeight; }
        }

        /// <summary>
        /// 推进月度
        /// </summary>
        public float AdvanceMonthLenght
        {
            set { m_AdvanceMonthLenght = value; }
            get { return m_AdvanceMonthLenght; }
        }

        /// <summary>
        /// 出煤月
        /// </summary>
        public float OutPutMonthCoal
        {
            set { m_OutPutMonthCoal = value; }
            get { return m_OutPutMonthCoal; }
        }

        /// <summary>
        /// 推进年度
        /// </summary>
        public float AdvanceYearLenght
        {
            set { m_AdvanceYearLenght = value; }
            get { return m_AdvanceYearLenght; }
        }

        /// <summary>
        /// 出煤年
        /// </summary>
        public float OutPutYearCoal
        {
            set { m_OutPutYearCoal = value; }
            get { return m_OutPutYearCoal; }
        }

        /// <summary>
        /// 月内采面机头（尾）至机尾(头)接替处剩余长度
        /// </summary>
        public float MonthRemailTendL
        {
            set { m_MonthRemailTendL = value; }
            get { return m_MonthRemailTendL; }
        }

        /// <summary>
        /// 计划停采线
        /// </summary>
        public string PlanStopCoal
        {
            set { m_PlanStopCoal = value; }
            get { return m_PlanStopCoal; }
        }

        /// <summary>
        /// 待接替采煤面名称
        /// </summary>
        public string MeetFaceName
        {
            set { m_MeetFaceName = value; }
            get { return m_MeetFaceName; }
        }

        /// <summary>
        /// 设计长度
        /// </summary>
        public float MeetTendLenght
        {
            set { m_MeetTendLenght = value; }
            get { return m_MeetTendLenght; }
        }

        /// <summary>
        /// 采高
        /// </summary>
        public float MeetWidth
        {
            set { m_MeetWidth = value; }
            get { return m_MeetWidth; }
        }

        /// <summary>
        /// 采厚
        /// </summary>
        public float MeetHeight
        {
            set { m_MeetHeight = value; }
            get { return m_MeetHeight; }
        }

        /// <summary>
        /// 月计划推进
        /// </summary>
        public float MeetMonthAdv
        {
            set { m_MeetMonthAdv = value; }
            get { return m_MeetMonthAdv; }
        }

        /// <summary>
        /// 距月计划机头（尾）
        /// </summary>
        public int MeetMonthHead
        {
            set { m_MeetMonthHead = value; }
            get { return m_MeetMonthHead; }
        }

        /// <summary>
        /// 距月计划停采线剩余长度		
        /// </summary>
        public float MeetRemain
        {
            set { m_MeetRemain = value; }
            get { return m_MeetRemain; }
        }

        /// <summary>
        /// 顺槽情况
        /// </summary>
        public string MeetTunRemain
        {
            set { m_MeetTunRemain = value; }
            get { return m_MeetTunRemain; }
        }

        /// <summary>
        /// 煤量	
        /// </summary>
        public string MeetPlanCoal
        {
            set { m_MeetPlanCoal = value; }
            get { return m_MeetPlanCoal; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string MeetRemark
        {
            set { m_MeetRemark = value; }
            get { return m_MeetRemark; }
        }

        /// <summary>
        /// 月份
        /// </summary>
        public string DateTime
        {
            // Stored as text. Only the INSERT writes it; the UPDATE uses it only to find the row.
            set { m_DateTime = value; }
            get { return m_DateTime; }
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
                // The physical table name comes from ZipClassName, so both statements target
                // whatever name it resolves for this layer enum.
                string pTable = ZipClassName.GetLayerFullName(EnumLayerName.CoalProductionPreparePlanStatList);
                // The column list and the VALUES list are in the same order. Each @name here needs
                // a matching AddWithValue call, or the command throws and SaveToDB returns false
                // through the catch.
                string pStrInsert = "Insert into " + pTable + " " +
                    "(CoalFaceName ,FallCoalType ,DesignTendLeght ,CoaMonthWidth ,CoalMonthHeight ,AdvanceMonthLenght ,OutPutMonthCoal" +
                    ",AdvanceYearLenght ,OutPutYearCoal" +
                    ",MonthRemailTendL" +
                    ",PlanStopCoal" +
                    ",MeetFaceName ,MeetTendLenght" +
                    ",MeetWidth" +
                    ",MeetHeight" +
                    ",MeetMonthAdv ,MeetMonthHead ,MeetRemain" +
                    ",MeetTunRemain" +
                    ",MeetPlanCoal" +
                    ",MeetRemark" +
                    ",DateTime" +
                    ",ReportCode" +
                    ") VALUES(" +
                    "@CoalFaceName,@FallCoalType,@DesignTendLeght,@CoaMonthWidth,@CoalMonthHeight,@AdvanceMonthLenght,@OutPutMonthCoal," +
                    "@AdvanceYearLenght,@OutPutYearCoal," +
                    "@MonthRemailTendL," +
                    "@PlanStopCoal" + "," +
                    "@MeetFaceName" + ",@MeetTendLenght," +
                    "@MeetWidth," +
                    "@MeetHeight," +
                    "@MeetMonthAdv,@MeetMonthHead,@MeetRemain" +
                    ",@MeetTunRemain" +
                    ",@MeetPlanCoal" +
                    ",@MeetRemark" +
                    ",@DateTime" +
                    ",@ReportCode" + ")";

                // Sets every column except DateTime and matches the row by face name and month.
                // CoalFaceName is set from the same @CoalFaceName used in the WHERE, so its value
                // stays the same.
                string pStrUpdate = "Update " + pTable + " Set " +
                     "CoalFaceName=@CoalFaceName,FallCoalType=@FallCoalType,DesignTendLeght=@DesignTendLeght,CoaMonthWidth=@CoaMonthWidth,CoalMonthHeight=@CoalMonthHeight,AdvanceMonthLenght=@AdvanceMonthLenght,OutPutMonthCoal=@OutPutMonthCoal" +
                     ",AdvanceYearLenght=@AdvanceYearLenght,OutPutYearCoal=@OutPutYearCoal" +
                     ",MonthRemailTendL=@MonthRemailTendL" +
                     ",PlanStopCoal=@PlanStopCoal" +
                     ",MeetFaceName=@MeetFaceName" + ",MeetTendLenght=@MeetTendLenght" +
                     ",MeetWidth=@MeetWidth" +
                     ",MeetHeight=@MeetHeight" +
                     ",MeetMonthAdv=@MeetMonthAdv,MeetMonthHead=@MeetMonthHead,MeetRemain=@MeetRemain" +
                     ",MeetTunRemain=@MeetTunRemain" +
                     ",MeetPlanCoal=@MeetPlanCoal" +
                    ",MeetRemark=@MeetRemark" +
                     ",ReportCode=@ReportCode" +
                     " " +
                     "Where CoalFaceName=@CoalFaceName And DateTime=@DateTime";
                int pieffect = -1;
                // The connection string is read from the MSRPBaseConfig singleton on each save.
                // The using block disposes the connection even when a command throws.
                using (SqlConnection pConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    pConnection.Open();
                    // The branch depends only on m_IsNew. No lookup is made first, so inserting a
                    // face and month that already exist has an outcome that depends on the table's
                    // constraints.
                    if (m_IsNew)
                    {
                        SqlCommand pCommand = new SqlCommand(pStrInsert, pConnection);
                        AddTextParameters(pCommand);
                        pieffect = pCommand.ExecuteNonQuery();
                        // Reached only when ExecuteNonQuery returns, so a later SaveToDB on the
                        // same object runs the UPDATE instead of inserting again. If the insert
                        // throws, the flag stays true.
                        m_IsNew = false;
                    }
                    else
                    {
                        SqlCommand pCommand = new SqlCommand(pStrUpdate, pConnection);
                        // Binds the same parameter set as the insert. @DateTime is bound here even
                        // though the UPDATE uses it only in the WHERE clause.
                        AddTextParameters(pCommand);
                        pieffect = pCommand.ExecuteNonQuery();
                    }
                    pConnection.Close();
                }
                // Success means exactly one affected row. An UPDATE that matches no row returns 0,
                // and one that matches two rows with the same face and month returns 2; both are
                // reported as false.
                if (pieffect == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception is reported only as false, with no message shown. This covers
                // resolving the table, opening the connection and executing the command.
                return false;
            }

        }

        /// <summary>
        /// 添加参数
        /// </summary>
        private void AddTextParameters(SqlCommand pCommand)
        {
            // Parameters are matched by name, so their order here need not follow the order in the
            // SQL text.
            pCommand.Parameters.AddWithValue("@CoalFaceName", m_CoalFaceName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@FallCoalType", m_FallCoalType ?? string.Empty);
            pCommand.Parameters.AddWithValue("@PlanStopCoal", m_PlanStopCoal ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MeetFaceName", m_MeetFaceName ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MeetTunRemain", m_MeetTunRemain ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MeetPlanCoal", m_MeetPlanCoal ?? string.Empty);
            pCommand.Parameters.AddWithValue("@MeetRemark", m_MeetRemark ?? string.Empty);
            // Null strings become '', so no parameter carries a null value. For @DateTime this
            // means an unset month matches rows stored with an empty month.
            pCommand.Parameters.AddWithValue("@DateTime", m_DateTime ?? string.Empty);
            pCommand.Parameters.AddWithValue("@ReportCode", m_ReportCode ?? string.Empty);
            // AddWithValue infers float fields as real parameters, and no rounding or unit
            // conversion is applied.
            pCommand.Parameters.AddWithValue("@DesignTendLeght", m_DesignTendLeght);
            pCommand.Parameters.AddWithValue("@CoaMonthWidth", m_CoaMonthWidth);
            pCommand.Parameters.AddWithValue("@CoalMonthHeight", m_CoalMonthHeight);
            pCommand.Parameters.AddWithValue("@AdvanceMonthLenght", m_AdvanceMonthLenght);
            pCommand.Parameters.AddWithValue("@OutPutMonthCoal", m_OutPutMonthCoal);
            pCommand.Parameters.AddWithValue("@AdvanceYearLenght", m_AdvanceYearLenght);
            pCommand.Parameters.AddWithValue("@OutPutYearCoal", m_OutPutYearCoal);
            pCommand.Parameters.AddWithValue("@MonthRemailTendL", m_MonthRemailTendL);
            pCommand.Parameters.AddWithValue("@MeetTendLenght", m_MeetTendLenght);
            pCommand.Parameters.AddWithValue("@MeetWidth", m_MeetWidth);
            pCommand.Parameters.AddWithValue("@MeetHeight", m_MeetHeight);
            pCommand.Parameters.AddWithValue("@MeetMonthAdv", m_MeetMonthAdv);
            // m_MeetMonthHead is an int, so this parameter is inferred as int; for example, 12 is
            // sent as 12 with no fractional part.
            pCommand.Parameters.AddWithValue("@MeetMonthHead", m_MeetMonthHead);
            pCommand.Parameters.AddWithValue("@MeetRemain", m_MeetRemain);
        }
    }
}
