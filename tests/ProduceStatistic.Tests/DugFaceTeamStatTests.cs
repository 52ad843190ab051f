using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ProduceStatistic.Tests
{
    public class DugFaceTeamStatTests
    {
        /// <summary>
        /// 在打开对话框中选第一张报表并确定
        /// </summary>
        internal static void OpenFirstSheet(Form pDialog)
        {
            ListView pList = Harness.Find<ListView>(pDialog).Single();
            pList.Items[0].Selected = true;
            Harness.Raise(pList, "OnClick", System.EventArgs.Empty);
            Harness.Find<Button>(pDialog).Single(b => b.Text == "确定").PerformClick();
        }

        [Fact]
        public void SavesAMonthOnceAPlaceAndReopensTheSheet()
        {
            Harness.ResetDatabase();
            Harness.Execute("Insert Into tunelface (WorkPlace,TunType,DateTime) Values ('1201运输巷','旧类型','2026-10')");
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspDugTeamStat");
                var pGrid = Harness.Grid(pForm);
                Assert.Equal(new[] { "一采区", "1201工作面", "2", "煤巷掘进", "掘进一队", "1201运输巷" }, Enumerable.Range(1, 6).Select(j => pGrid.Cell(5, j).Text));
                Assert.Equal(new[] { "一采区", "1202工作面", "岩巷掘进", "掘进二队", "1202回风巷" }, new[] { 1, 2, 4, 5, 6 }.Select(j => pGrid.Cell(6, j).Text));
                Assert.Equal(new[] { "二采区", "1", "2101切眼" }, new[] { 1, 3, 6 }.Select(j => pGrid.Cell(7, j).Text));

                pGrid.Cell(3, 6).Text = "2026-11";
                pGrid.Cell(9, 2).Text = "李四";
                Harness.Click(pForm, "tspSave");
                pGrid.Cell(5, 4).Text = "岩巷掘进";
                Harness.Click(pForm, "tspSave");
                Assert.Equal(new[] { "1201运输巷|岩巷掘进|2", "1202回风巷|岩巷掘进|2", "2101切眼|煤巷掘进|1" },
                    Harness.Query("Select WorkPlace,TunType,TeamCout From tunelface Where DateTime='2026-11' Order By WorkPlace"));
                Assert.Equal(new[] { "旧类型" }, Harness.Query("Select TunType From tunelface Where DateTime='2026-10'"));
                Assert.Equal(new[] { "HDFT2026-11|2026|11|李四|工作面及队伍情况统计表2026-11.xml" },
                    Harness.Query("Select ReportCode,Year,Month,TablePerson,FileName From t_Stat_DugFaceAnalysisReport"));

                pGrid.Cell(5, 4).Text = "未保存";
                Harness.Answer(() => Harness.Click(pForm, "tspOpen"), OpenFirstSheet);
                Assert.Equal("岩巷掘进", pGrid.Cell(5, 4).Text);
                Assert.Equal("李四", pGrid.Cell(9, 2).Text);
            });
        }

        [Fact]
        public void TheCommandBoxAddsRowsOnlyInsideTheDataRows()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspDugTeamStat");
                var pGrid = Harness.Grid(pForm);
                var pCommand = Harness.Field<ToolStripComboBox>(pForm, "tspCommand");
                int pRows = pGrid.Rows;
                pGrid.Cell(6, 1).SetFocus();
                pCommand.SelectedIndex = 0;
                Assert.Equal(pRows + 1, pGrid.Rows);
                Assert.Equal(new[] { "1201运输巷", "", "1202回风巷", "2101切眼" }, Enumerable.Range(5, 4).Select(i => pGrid.Cell(i, 6).Text));

                pGrid.Cell(3, 1).SetFocus();
                string pMessage = Harness.Answer(() => pCommand.SelectedIndex = 1, Harness.Dismiss);
                Assert.Contains("只能在行号为5与行号为8之间删除行", pMessage);
                Assert.Equal(pRows + 1, pGrid.Rows);
            });
        }

        [Fact]
        public void AnEmptyDugFaceStopsTheRowsWithItsMessage()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspDugTeamStat");
                var pGrid = Harness.Grid(pForm);
                pGrid.Cell(3, 6).Text = "十一月";
                Assert.Contains("保存时出错", Harness.Answer(() => Harness.Click(pForm, "tspSave"), Harness.Dismiss));
                pGrid.Cell(3, 6).Text = "2026-11";
                pGrid.Cell(6, 6).Text = string.Empty;
                string pMessage = Harness.Answer(() => Harness.Click(pForm, "tspSave"), Harness.Dismiss);
                Assert.Contains("单元格(6,6)不能为空！", pMessage);
                Assert.Empty(Harness.Query("Select WorkPlace From tunelface"));
            });
        }

        [Fact]
        public void MoreDugFacesThanTheTemplateHasRowsEachGetARow()
        {
            Harness.ResetDatabase();
            Harness.Execute("Insert Into S_ProduceStatic_DugFace Values " + string.Join(",", Enumerable.Range(1, 60).Select(i => "('3" + i.ToString("00") + "巷','三采区','T1','',0)")));
            Harness.Run(() =>
            {
                var pGrid = Harness.Grid(Harness.OpenReport(Harness.ShowMain(), "tspDugTeamStat"));
                Assert.Equal(63, Enumerable.Range(5, 63).Select(i => pGrid.Cell(i, 6).Text).Where(s => s != string.Empty).Distinct().Count());
                Assert.Equal("制表人：", pGrid.Cell(69, 1).Text);
            });
        }
    }
}
