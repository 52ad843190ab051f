/*
 * Resolves a layer code to the name of its database table. Some enum members are aliases, which
 * GetLayerFullName maps to another member. Every other member's own name, through ToString, is the
 * table name, so renaming a member changes the table that its callers address.
 */
namespace IXVOTEC.MSRP.ZipName
{
    /// <summary>
    /// 数据表（图层）的代号；同一张表可有多个代号
    /// </summary>
    public enum EnumLayerName
    {
        /// <summary>
        /// Member names are used verbatim as table names, so each one must match the spelling in
        /// the database exactly.
        /// </summary>
        S_ProduceStatic_DugFace,
        enumW_WKDIRDEF,
        B_DugTeam,
        enumW_WORKERDEF,
        CoalFace,
        CoalFaceParameter,
        tunelface,
        enumR_ST_DugFaceAndTeamStat,
        t_Stat_DugFaceAnalysisReport,
        enumR_ST_DugFaceAndTeamStatReport,
        SDKGDMQSaftyForecast,
        S_HighEffectDug_SafteyForecast,
        /// <summary>
        /// Its Chinese name goes through ToString unchanged and is used as a table name like the
        /// others.
        /// </summary>
        产量统计_高产高效掘进队报表,
        S_HighEffectDug_SaftyForecastReport,
        SDKGDMQDugTeamWorkStat,
        SDKGDMQHEDugTeamWorkStat,
        HighEffectDugStatReport,
        CoalProductionPreparePlanStatList,
        CoalProductionPrepareStat,
        SDKGDMQWorkFaceStatistics,
        NewWksctnStat,
        CoalProductionPreparePlanStat,
        CoalProductionPrepareStatReport
    }

    /// <summary>
    /// 由代号取数据表名
    /// </summary>
    public static class ZipClassName
    {
        /// <summary>
        /// 取数据表的全名
        /// </summary>
        /// <param name="pLayerName">数据表代号</param>
        /// <returns>数据库中的表名</returns>
        public static string GetLayerFullName(EnumLayerName pLayerName)
        {
            // Each alias case returns its target member's name; for example, enumW_WKDIRDEF gives
            // "S_ProduceStatic_DugFace". There is one mapping step, and since no target is itself
            // a case, no alias leads to a chain.
            switch (pLayerName)
            {
                case EnumLayerName.enumW_WKDIRDEF:
                    return EnumLayerName.S_ProduceStatic_DugFace.ToString();
                case EnumLayerName.enumW_WORKERDEF:
                    return EnumLayerName.B_DugTeam.ToString();
                case EnumLayerName.enumR_ST_DugFaceAndTeamStat:
                    return EnumLayerName.tunelface.ToString();
                case EnumLayerName.enumR_ST_DugFaceAndTeamStatReport:
                    return EnumLayerName.t_Stat_DugFaceAnalysisReport.ToString();
                case EnumLayerName.S_HighEffectDug_SafteyForecast:
                    return EnumLayerName.SDKGDMQSaftyForecast.ToString();
                case EnumLayerName.S_HighEffectDug_SaftyForecastReport:
                    return EnumLayerName.产量统计_高产高效掘进队报表.ToString();
                case EnumLayerName.CoalProductionPrepareStat:
                    return EnumLayerName.CoalProductionPreparePlanStatList.ToString();
                case EnumLayerName.NewWksctnStat:
                    return EnumLayerName.SDKGDMQWorkFaceStatistics.ToString();
                case EnumLayerName.CoalProductionPrepareStatReport:
                    return EnumLayerName.CoalProductionPreparePlanStat.ToString();
                // Members with no case name their own table; this covers all nine alias targets as
                // well as codes such as CoalFace that have no alias.
                default:
                    return pLayerName.ToString();
            }
        }
    }
}
