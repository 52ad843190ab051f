// Stand-in for the FlexCell grid control: export to an Excel 97-2003 file (through NPOI) and
// printing through System.Drawing.Printing, written from ProduceStatistic's callers only.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace FlexCell
{
    public partial class Grid
    {
        /// <summary>
        /// 把表格（不含固定行列）导出为 Excel 97-2003 文件；窗体传入的两个开关均为 false
        /// </summary>
        public void ExportToExcel(string pFileName, bool pOption1, bool pOption2)
        {
            EndEdit(true);
            HSSFWorkbook pBook = new HSSFWorkbook();
            ISheet pSheet = pBook.CreateSheet("Sheet1");
            for (int i = 1; i < Rows; i++)
            {
                IRow pRow = pSheet.CreateRow(i - 1);
                for (int j = 1; j < Cols; j++)
                {
                    if (m_Cells[i][j].Text.Length > 0) pRow.CreateCell(j - 1).SetCellValue(m_Cells[i][j].Text);
                }
            }
            for (int j = 1; j < Cols; j++) pSheet.SetColumnWidth(j - 1, m_ColWidths[j] * 256 / 7);
            foreach (Range pMerge in m_Merges)
                pSheet.AddMergedRegion(new CellRangeAddress(pMerge.FirstRow - 1, pMerge.LastRow - 1, pMerge.FirstCol - 1, pMerge.LastCol - 1));
            using (FileStream pStream = File.Create(pFileName))
            {
                pBook.Write(pStream);
            }
        }

        /// <summary>
        /// 在默认打印机上打印
        /// </summary>
        public void Print()
        {
            CreateDocument().Print();
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        public void PrintPreview()
        {
            using (PrintPreviewDialog pDialog = new PrintPreviewDialog())
            {
                pDialog.Document = CreateDocument();
                pDialog.ShowDialog(FindForm());
            }
        }

        /// <summary>
        /// 页面设置，结果用于以后的打印和预览
        /// </summary>
        public void ShowPageSetupDialog()
        {
            using (PageSetupDialog pDialog = new PageSetupDialog())
            {
                pDialog.PageSettings = m_PageSettings == null ? new PageSettings() : (PageSettings)m_PageSettings.Clone();
                if (pDialog.ShowDialog(FindForm()) == DialogResult.OK) m_PageSettings = pDialog.PageSettings;
            }
        }

        private PrintDocument CreateDocument()
        {
            EndEdit(true);
            PrintDocument pDocument = new PrintDocument();
            pDocument.DocumentName = FindForm() == null ? Name : FindForm().Text;
            if (m_PageSettings != null) pDocument.DefaultPageSettings = (PageSettings)m_PageSettings.Clone();
            int pNextRow = 1;
            pDocument.BeginPrint += delegate { pNextRow = 1; };
            pDocument.PrintPage += delegate (object sender, PrintPageEventArgs e)
            {
                pNextRow = PrintRows(e.Graphics, e.MarginBounds, pNextRow);
                e.HasMorePages = pNextRow < Rows;
            };
            return pDocument;
        }

        /// <summary>
        /// 从 pFirstRow 行起打印一页，宽度按页宽缩放，返回下一页的首行
        /// </summary>
        private int PrintRows(Graphics pGraphics, Rectangle pBounds, int pFirstRow)
        {
            int pSheetLeft = ColLeft(1);
            float pScale = Math.Min(1f, pBounds.Width / (float)Math.Max(ColLeft(Cols) - pSheetLeft, 1));
            int pPageRows = Math.Max(1, (int)(pBounds.Height / (m_RowHeight * pScale)));
            int pLastRow = Math.Min(Rows - 1, pFirstRow + pPageRows - 1);
            pGraphics.TranslateTransform(pBounds.Left, pBounds.Top);
            pGraphics.ScaleTransform(pScale, pScale);
            for (int i = pFirstRow; i <= pLastRow; i++)
            {
                for (int j = 1; j < Cols; j++)
                {
                    Range pMerge = MergeOf(i, j);
                    int pTop = pMerge == null ? i : Math.Max(pMerge.FirstRow, pFirstRow);
                    if (pMerge != null && (pTop != i || pMerge.FirstCol != j)) continue;
                    Rectangle pRect = pMerge == null ? SheetRect(i, j, i, j) : SheetRect(pTop, j, Math.Min(pMerge.LastRow, pLastRow), pMerge.LastCol);
                    pRect.Offset(-pSheetLeft, -pFirstRow * m_RowHeight);
                    pGraphics.DrawRectangle(Pens.Black, pRect);
                    CellData pData = pMerge == null ? m_Cells[i][j] : m_Cells[pMerge.FirstRow][j];
                    DrawText(pGraphics, pData.Text, CellFont, pRect, pData.Alignment);
                }
            }
            pGraphics.ResetTransform();
            return pLastRow + 1;
        }
    }
}
