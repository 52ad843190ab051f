using System.Linq;
using Xunit;

namespace ProduceStatistic.Tests
{
    public class DugTeamWorkStatTests
    {
        [Fact]
        public void SavesTypedFiguresForTheMonthAndUpdatesThemAgain()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspItemExcMapPlane");
                var pGrid = Harness.Grid(pForm);
                Assert.Equal(new[] { "一采区|掘进一队|1201运输巷", "一采区|掘进二队|1202回风巷", "二采区|掘进三队|2101切眼" },
                    Enumerable.Range(5, 3).Select(i => pGrid.Cell(i, 1).Text + "|" + pGrid.Cell(i, 2).Text + "|" + pGrid.Cell(i, 4).Text).OrderBy(s => s));
                int pRow = Enumerable.Range(5, 3).Single(i => pGrid.Cell(i, 4).Text == "1201运输巷");
                pGrid.Cell(3, 6).Text = "十一月";
                Assert.Contains("保存时出错", Harness.Answer(() => Harness.Click(pForm, "tspSave"), Harness.Dismiss));
                pGrid.Cell(3, 6).Text = "2026-11";
                pGrid.Cell(pRow, 3).Text = "12";
                pGrid.Cell(pRow, 7).Text = "8.5";
                pGrid.Cell(pRow, 11).Text = "26";
                pGrid.Cell(pRow, 21).Text = "无事故";
                pGrid.Cell(pRow, 25).Text = "备注一";
                Harness.Click(pForm, "tspSave");
                pGrid.Cell(pRow, 3).Text = "13";
                Harness.Click(pForm, "tspSave");
                Assert.Equal(new[] { "1201运输巷|一采区|掘进一队|13|8.5|26|无事故|备注一", "1202回风巷|一采区|掘进二队|0|0|0||", "2101切眼|二采区|掘进三队|0|0|0||" },
                    Harness.Query("Select WorkPlace,WorkstcnName,DugTeamName,DugTeamPersonNum,CrossArea,ProduceDay,WorkSecurity,Remark From SDKGDMQDugTeamWorkStat Where DateTime='2026-11' Order By WorkPlace"));
            });
        }

        [Fact]
        public void ADatabaseErrorOnOpeningIsShown()
        {
            Harness.ResetDatabase();
            string pMessage = null;
            Harness.Run(() => pMessage = Harness.WithoutTable("B_DugTeam", () => Harness.Click(Harness.ShowMain(), "tspItemExcMapPlane")));
            Assert.Contains("初始化报表时出错", pMessage);
        }
    }
}
