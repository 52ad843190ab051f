-- 采掘月报管理（ProduceStatistic）用到的数据表；SQL Server 与 stubs/SqlServerStandIn 都原样执行。
-- 表名即 ZipClassName.GetLayerFullName 给出的名字。

-- 掘进工作面（DugFaceType：0 煤巷掘进，1 岩巷掘进）
CREATE TABLE S_ProduceStatic_DugFace (DugFaceName nvarchar(100), ToWkSctnName nvarchar(100), DugTeamID nvarchar(50), ToCoalFaceName nvarchar(100), DugFaceType int);
-- 掘进队
CREATE TABLE B_DugTeam (DugTeamID nvarchar(50), DugTeamName nvarchar(100));
-- 采煤工作面
CREATE TABLE CoalFace (CoalFaceID nvarchar(50), CoalFaceName nvarchar(100), ExvMethod int, IsDesert bit);
-- 采煤工作面参数
CREATE TABLE CoalFaceParameter (CoalFaceID nvarchar(50));

-- 工作面及队伍情况
CREATE TABLE tunelface (WkSctnName nvarchar(100), CoalFaceName nvarchar(100), TeamCout int, TunType nvarchar(50), DugTeamName nvarchar(100), WorkPlace nvarchar(100), DateTime nvarchar(20));
CREATE TABLE t_Stat_DugFaceAnalysisReport (ReportCode nvarchar(50), Year int, Month int, ReportContent image, TablePerson nvarchar(50), TableDateTime nvarchar(20), FileName nvarchar(200));

-- 掘进头重大安全预报
CREATE TABLE SDKGDMQSaftyForecast (WkSctnName nvarchar(100), DugTeamName nvarchar(100), WorkPlace nvarchar(100), ForecastContent nvarchar(200), MainMeasure nvarchar(200), ForecastDateTime nvarchar(20), DateTime nvarchar(20));
CREATE TABLE 产量统计_高产高效掘进队报表 (ReportCode nvarchar(50), Year int, Month int, ReportContent image, TablePerson nvarchar(50), TableDateTime nvarchar(20), FileName nvarchar(200));

-- 掘进队月工作情况
CREATE TABLE SDKGDMQDugTeamWorkStat (WorkstcnName nvarchar(100), DugTeamName nvarchar(100), DugTeamPersonNum int, WorkPlace nvarchar(100), DugFacePurposeType nvarchar(50), Grade nvarchar(50), CrossArea float, TunSupType nvarchar(50), LoadingType nvarchar(50), TransportType nvarchar(50), ProduceDay int, AverageHead float, MonthHead float, MonthTotalAdvance float, MonthCoalAdvace float, MonthRockAdvace float, MonthHalfAdvace float, WorkGuality float, ProduceCivilScore float, StandardScore float, WorkSecurity nvarchar(100), WorkEffect float, WorksctnClass nvarchar(50), TechniquePerson nvarchar(50), Remark nvarchar(200), DateTime nvarchar(20));

-- 高效掘进队统计
CREATE TABLE SDKGDMQHEDugTeamWorkStat (DugTeamName nvarchar(100), WorkPlace nvarchar(100), DesignLeght float, StartRemain float, TunSupType nvarchar(50), CrossArea float, RockChara nvarchar(50), Span float, Grade nvarchar(50), CraftWork nvarchar(50), TransportType nvarchar(50), MonthAdvance nvarchar(50), MonthTotalAdv float, YearTotalAdv float, MeetTunn nvarchar(100), DateTime nvarchar(20));
CREATE TABLE HighEffectDugStatReport (ReportCode nvarchar(50), Year int, Month int, ReportContent image, TablePerson nvarchar(50), TableDateTime nvarchar(20), FileName nvarchar(200));

-- 生产准备工作情况
CREATE TABLE CoalProductionPreparePlanStatList (CoalFaceName nvarchar(100), FallCoalType nvarchar(50), DesignTendLeght real, CoaMonthWidth real, CoalMonthHeight real, AdvanceMonthLenght real, OutPutMonthCoal real, AdvanceYearLenght real, OutPutYearCoal real, MonthRemailTendL real, PlanStopCoal nvarchar(50), MeetFaceName nvarchar(100), MeetTendLenght real, MeetWidth real, MeetHeight real, MeetMonthAdv real, MeetMonthHead int, MeetRemain real, MeetTunRemain nvarchar(100), MeetPlanCoal nvarchar(50), MeetRemark nvarchar(200), DateTime nvarchar(20), ReportCode nvarchar(50));
CREATE TABLE SDKGDMQWorkFaceStatistics (WkSctnName nvarchar(100), AdoptReserves real, MonthAdvance real, MonthHead int, StartWork nvarchar(20), Remark nvarchar(200), ReportCode nvarchar(50), DateTime nvarchar(20));
CREATE TABLE CoalProductionPreparePlanStat (ReportCode nvarchar(50), Year int, Month int, ReportContent image, TablePerson nvarchar(50), TableDateTime nvarchar(20), FileName nvarchar(200), MonthPlanCoal real, MonthCoal real, MonthDugCoal real, MonthCoalFaceCoal real, TotalPlanCoal real, TotalMonthCoal real, TotalDugCoal real, TotalCoalFaceCoal real);
