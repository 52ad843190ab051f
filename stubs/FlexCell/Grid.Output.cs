// Stand-in for the FlexCell grid control: export to an Excel 97-2003 file (through NPOI) and
// printing through System.Drawing.Printing, written from ProduceStatistic's callers only.
using System;
using System.Collections.Generic;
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
            int pPage = 0;
            pDocument.BeginPrint += delegate { pPage = 0; };
            pDocument.PrintPage += delegate (object sender, PrintPageEventArgs e)
            {
                // 页面按行分段、每段再按列分段，依次打印
                Rectangle pBounds = e.MarginBounds;
                List<int> pColStarts = new List<int>();
                for (int j = 1, pWidth = pBounds.Width; j < Cols; pWidth += m_ColWidths[j], j++)
                {
                    if (pWidth + m_ColWidths[j] > pBounds.Width) { pColStarts.Add(j); pWidth = 0; }
                }
                int pPageRows = Math.Max(1, pBounds.Height / m_RowHeight);
                int pBand = pPage % pColStarts.Count;
                int pFirstRow = 1 + pPage / pColStarts.Count * pPageRows;
                int pLastCol = (pBand + 1 < pColStarts.Count ? pColStarts[pBand + 1] : Cols) - 1;
                bool pPreview = pDocument.PrintController != null && pDocument.PrintController.IsPreview;
                PrintBlock(e.Graphics, pPreview, pBounds, pFirstRow, Math.Min(Rows - 1, pFirstRow + pPageRows - 1), pColStarts[pBand], pLastCol);
                pPage++;
                e.HasMorePages = pPage < ((Rows - 2) / pPageRows + 1) * pColStarts.Count;
            };
            return pDocument;
        }

        /// <summary>
        /// 打印一页：表格线、合并单元格与按对齐方式放置的文本
        /// </summary>
        private void PrintBlock(Graphics pGraphics, bool pPreview, Rectangle pBounds, int pFirstRow, int pLastRow, int pFirstCol, int pLastCol)
        {
            // libgdiplus 按设备自身的单位放置文本：打印时为磅，预览的位图为 1/100 英寸；表格线也用同样的单位
            float pScale = pPreview ? 1f : 0.72f;
            pGraphics.PageUnit = pPreview ? GraphicsUnit.Display : GraphicsUnit.Point;
            for (int i = pFirstRow; i <= pLastRow; i++)
            {
                for (int j = pFirstCol; j <= pLastCol; j++)
                {
                    Range pMerge = MergeOf(i, j);
                    if (pMerge != null && (Math.Max(pMerge.FirstRow, pFirstRow) != i || Math.Max(pMerge.FirstCol, pFirstCol) != j)) continue;
                    Rectangle pRect = pMerge == null ? SheetRect(i, j, i, j) : SheetRect(i, j, Math.Min(pMerge.LastRow, pLastRow), Math.Min(pMerge.LastCol, pLastCol));
                    pRect.Offset(pBounds.Left - ColLeft(pFirstCol), pBounds.Top - pFirstRow * m_RowHeight);
                    RectangleF pPoints = new RectangleF(pRect.X * pScale, pRect.Y * pScale, pRect.Width * pScale, pRect.Height * pScale);
                    pGraphics.DrawRectangle(Pens.Black, pPoints.X, pPoints.Y, pPoints.Width, pPoints.Height);
                    CellData pData = pMerge == null ? m_Cells[i][j] : m_Cells[pMerge.FirstRow][pMerge.FirstCol];
                    DrawText(pGraphics, pData.Text, CellFont, pPoints, pData.Alignment);
                }
            }
        }
    }
}
