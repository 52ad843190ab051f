/*
 * Tests the high-efficiency dug team report. The first test opens the report from the main window
 * and checks its seeded rows. It then checks that a non-date month makes saving fail with a
 * message. A valid save, repeated, must store one row per dug face plus one report sheet, and
 * reopening that sheet must bring back the saved grid values. The second test saves the same
 * report code twice and expects a single updated row, with no dialog shown.
 */
using System.Linq;
using IXVOTEC.MSRP.ExcManange.ProduceStatistic;
using Xunit;

namespace ProduceStatistic.Tests
{
    public class HighEffectDugStatTests
    {
        [Fact]
        public void SavesTheMonthAsRowsAndOneSheetAndReopensIt()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspItemExcScheme");
                var pGrid = Harness.Grid(pForm);
                // Rows 5 to 7 each hold one seeded dug face with its team in column 1.
                Assert.Equal(new[] { "掘进一队|1201运输巷", "掘进三队|2101切眼", "掘进二队|1202回风巷" },
                    Enumerable.Range(5, 3).Select(i => pGrid.Cell(i, 1).Text + "|" + pGrid.Cell(i, 2).Text));
                pGrid.Cell(3, 6).Text = "十一月";
                // Cell (3,6) holds the month; text that is not a year-month makes the save show an
                // error message.
                Assert.Contains("保存时出错", Harness.Answer(() => Harness.Click(pForm, "tspSave"), Harness.Dismiss));
                pGrid.Cell(3, 6).Text = "2026-11";
                pGrid.Cell(5, 3).Text = "120";
                pGrid.Cell(5, 12).Text = "85m";
                pGrid.Cell(5, 15).Text = "1202回风巷";
                pGrid.Cell(9, 2).Text = "赵六";
                Harness.Click(pForm, "tspSave");
                // The second save must not add rows, as both queries below expect exact counts.
                Harness.Click(pForm, "tspSave");
                // Faces left blank are saved with 0 design length and empty text fields.
                Assert.Equal(new[] { "1201运输巷|掘进一队|120|85m|1202回风巷", "1202回风巷|掘进二队|0||", "2101切眼|掘进三队|0||" },
                    Harness.Query("Select WorkPlace,DugTeamName,DesignLeght,MonthAdvance,MeetTunn From SDKGDMQHEDugTeamWorkStat Where DateTime='2026-11' Order By WorkPlace"));
                // The report code and file name are both built from the month text in cell (3,6).
                Assert.Equal(new[] { "HEDS2026-11|2026|11|赵六|高效掘进队统计表2026-11.xml" },
                    Harness.Query("Select ReportCode,Year,Month,TablePerson,FileName From HighEffectDugStatReport"));

                // Overwrites a saved value so the check after opening proves the grid was reloaded
                // from the stored sheet.
                pGrid.Cell(5, 3).Text = "未保存";
                Harness.Answer(() => Harness.Click(pForm, "tspOpen"), DugFaceTeamStatTests.OpenFirstSheet);
                Assert.Equal("120", pGrid.Cell(5, 3).Text);
            });
        }

        [Fact]
        public void AReportSavedTwiceStaysOneRow()
        {
            Harness.ResetDatabase(false);
            string pMessage = null;
            // Any dialog raised by SaveToDB, such as an error message, would be captured, so the
            // null check proves none appeared.
            Harness.Run(() => pMessage = Harness.Answer(() =>
            {
                HighEffectDugStatReport pReport = new HighEffectDugStatReport();
                pReport.ReportCode = "HEDS2026-11";
                pReport.ReportContent = new byte[] { 1, 2, 3 };
                Assert.True(pReport.SaveToDB());
                pReport.TablePerson = "赵六";
                Assert.True(pReport.SaveToDB());
            }, Harness.Dismiss));
            Assert.Null(pMessage);
            // The second save updated the existing row rather than inserting another.
            Assert.Equal(new[] { "HEDS2026-11|赵六" }, Harness.Query("Select ReportCode,TablePerson From HighEffectDugStatReport"));
        }
    }
}
