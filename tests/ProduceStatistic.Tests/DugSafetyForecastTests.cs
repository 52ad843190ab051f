using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ProduceStatistic.Tests
{
    public class DugSafetyForecastTests
    {
        [Fact]
        public void SavesChosenForecastsOnceAPlaceAndReopensTheSheet()
        {
            Harness.ResetDatabase();
            Harness.Execute("Insert Into SDKGDMQSaftyForecast (WorkPlace,ForecastContent,DateTime) Values ('1201运输巷','旧预兆','2026-10')");
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspDugSafetyForecast");
                var pGrid = Harness.Grid(pForm);
                Assert.Equal(new[] { "一采区|掘进一队|1201运输巷", "一采区|掘进二队|1202回风巷", "二采区|掘进三队|2101切眼" },
                    Enumerable.Range(8, 3).Select(i => string.Join("|", Enumerable.Range(1, 3).Select(j => pGrid.Cell(i, j).Text))));
                Assert.Equal("制表人：", pGrid.Cell(13, 1).Text);

                pGrid.Cell(5, 6).Text = "2026-11-05";
                Harness.Choose(pGrid, 8, 4, 2);
                Harness.Choose(pGrid, 8, 5, 2);
                pGrid.Cell(13, 2).Text = "王五";
                Harness.Click(pForm, "tspSave");
                Harness.Choose(pGrid, 9, 4, 0);
                Harness.Click(pForm, "tspSave");
                Assert.Equal(new[] { "1201运输巷|贯通|贯通措施", "1202回风巷|改棚|", "2101切眼||" },
                    Harness.Query("Select WorkPlace,ForecastContent,MainMeasure From SDKGDMQSaftyForecast Where DateTime='2026-11' Order By WorkPlace"));
                Assert.Equal(new[] { "旧预兆" }, Harness.Query("Select ForecastContent From SDKGDMQSaftyForecast Where DateTime='2026-10'"));
                Assert.Equal(new[] { "DSF2026-11|2026|11|王五" }, Harness.Query("Select ReportCode,Year,Month,TablePerson From 产量统计_高产高效掘进队报表"));

                pGrid.Cell(8, 4).Text = "未保存";
                Harness.Answer(() => Harness.Click(pForm, "tspOpen"), DugFaceTeamStatTests.OpenFirstSheet);
                Assert.Equal("贯通", pGrid.Cell(8, 4).Text);
            });
        }

        [Fact]
        public void RowsAreAddedOnlyInsideTheDataRows()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pMain = Harness.ShowMain();
                var pForm = Harness.OpenReport(pMain, "tspDugSafetyForecast");
                var pGrid = Harness.Grid(pForm);
                int pRows = pGrid.Rows;
                pGrid.Cell(3, 1).SetFocus();
                string pMessage = Harness.Answer(() => Harness.Click(pForm, "tspDelRow"), Harness.Dismiss);
                Assert.Contains("只能在行号为8与行号为10之间删除行", pMessage);
                Assert.Equal(pRows, pGrid.Rows);
                Assert.Equal("1201运输巷", pGrid.Cell(8, 3).Text);

                pGrid.Cell(9, 1).SetFocus();
                Harness.Field<ToolStripComboBox>(pForm, "tspCommand").SelectedIndex = 0;
                Assert.Equal(pRows + 1, pGrid.Rows);
                Assert.Equal("1202回风巷", pGrid.Cell(10, 3).Text);
                pGrid.Cell(9, 2).Text = "掘进一队";
                pGrid.Cell(9, 3).Text = "1203联络巷";
                pGrid.Cell(5, 6).Text = "2026-11-05";
                Harness.Click(pForm, "tspSave");
                Assert.Equal(new[] { "1201运输巷", "1202回风巷", "1203联络巷", "2101切眼" },
                    Harness.Query("Select WorkPlace From SDKGDMQSaftyForecast Order By WorkPlace"));

                // 另开一张表打开这张多了一行的表，最后一行也要保存
                var pOther = Harness.OpenReport(pMain, "tspDugSafetyForecast");
                var pOtherGrid = Harness.Grid(pOther);
                Harness.Answer(() => Harness.Click(pOther, "tspOpen"), DugFaceTeamStatTests.OpenFirstSheet);
                Assert.Equal("2101切眼", pOtherGrid.Cell(11, 3).Text);
                pOtherGrid.Cell(11, 4).Text = "揭煤";
                Harness.Click(pOther, "tspSave");
                Assert.Equal(new[] { "揭煤" }, Harness.Query("Select ForecastContent From SDKGDMQSaftyForecast Where WorkPlace='2101切眼'"));
            });
        }

        [Fact]
        public void AnEmptyPlaceOrAFailedRowStopsTheSaveWithAMessage()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspDugSafetyForecast");
                var pGrid = Harness.Grid(pForm);
                pGrid.Cell(5, 6).Text = "2026-11-05";
                pGrid.Cell(9, 3).Text = string.Empty;
                Assert.Contains("单元格(9,3)不能为空！", Harness.Answer(() => Harness.Click(pForm, "tspSave"), Harness.Dismiss));
                Assert.Empty(Harness.Query("Select ReportCode From 产量统计_高产高效掘进队报表"));

                pGrid.Cell(9, 3).Text = "1202回风巷";
                Assert.Contains("保存1201运输巷的数据时出错！", Harness.WithoutTable("SDKGDMQSaftyForecast", () => Harness.Click(pForm, "tspSave")));
                Assert.Empty(Harness.Query("Select ReportCode From 产量统计_高产高效掘进队报表"));
            });
        }
    }
}
