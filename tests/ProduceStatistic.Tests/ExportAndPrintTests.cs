using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ProduceStatistic.Tests
{
    public class ExportAndPrintTests
    {
        [Fact]
        public void ExportToExcelWritesTheSheetsCellsAndMerges()
        {
            Harness.ResetDatabase();
            // A new file name each run keeps the save dialog from asking to overwrite. Answer
            // handles only one dialog, so that prompt would stay unanswered.
            string pFile = Path.Combine(Path.GetTempPath(), "高效掘进队-" + Guid.NewGuid().ToString("N") + ".xls");
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspItemExcScheme");
                Harness.Answer(() => Harness.Click(pForm, "tspExportExcel"), pDialog =>
                {
                    // The file-name box is the first combo box with empty text. Controls are found
                    // by type, not by name.
                    Harness.Find<ComboBox>(pDialog).First(c => c.Text == string.Empty).Text = pFile;
                    Harness.Find<Button>(pDialog).Single(b => b.Text == "Save").PerformClick();
                });
            });
            using (FileStream pStream = File.OpenRead(pFile))
            {
                ISheet pSheet = new HSSFWorkbook(pStream).GetSheetAt(0);
                Assert.Equal("高效掘进队统计表", pSheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("掘进队名称", pSheet.GetRow(3).GetCell(0).StringCellValue);
                Assert.Equal("1201运输巷", pSheet.GetRow(4).GetCell(1).StringCellValue);
                Assert.Equal("制表人：", pSheet.GetRow(8).GetCell(0).StringCellValue);
                // Merged regions are compared in A1 notation. For example, the title spanning
                // columns A to O on the first row reads "A1:O1".
                Assert.Contains(Enumerable.Range(0, pSheet.NumMergedRegions).Select(i => pSheet.GetMergedRegion(i).FormatAsString()), r => r == "A1:O1");
            }
        }

        /// <summary>
        /// 打印到默认打印机（CUPS 的 PDF 打印机），读出它写下的 PDF 的文本
        /// </summary>
        [Fact]
        public void PrintSendsTheSheetsTextsToTheDefaultPrinter()
        {
            Harness.ResetDatabase();
            // The start is one second early so a PDF whose write time rounds down to the previous
            // second still counts as new.
            DateTime pStart = DateTime.Now.AddSeconds(-1);
            Harness.Run(() =>
            {
                var pForm = Harness.OpenReport(Harness.ShowMain(), "tspDugTeamStat");
                Harness.Click(pForm, "tspPrint");
            });
            string pText = string.Empty;
            // Printing finishes later in the spooler. The loop polls up to 60 times, a second
            // apart, and stops once the last expected face name has appeared.
            for (int i = 0; i < 60 && !pText.Contains("2101切眼"); i++)
            {
                Thread.Sleep(1000);
                // Both PDF output folders are searched, and the newest PDF written since the start
                // is taken.
                string pPdf = new[] { Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF"), "/var/spool/cups-pdf/ANONYMOUS" }
                    .Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf"))
                    .Where(f => File.GetLastWriteTime(f) >= pStart).OrderBy(File.GetLastWriteTime).LastOrDefault();
                if (pPdf == null) continue;
                Process pToText = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pPdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
                pText = pToText.StandardOutput.ReadToEnd();
                pToText.WaitForExit();
            }
            Assert.Contains("工作面及队伍情况统计表", pText);
            Assert.Contains("1201运输巷", pText);
            Assert.Contains("2101切眼", pText);
        }
    }
}
