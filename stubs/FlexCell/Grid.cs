// Stand-in for the FlexCell grid control (commercial, served by no registry here), written from
// ProduceStatistic's callers only. Row 0 and column 0 are the fixed heading row and column; the
// sheet is kept as rows of cells with a list of merged ranges, edited in place, and saved to and
// loaded from a plain XML format of this stand-in's own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace FlexCell
{
    /// <summary>
    /// 表格控件
    /// </summary>
    public partial class Grid : Panel
    {
        internal class CellData
        {
            public string Text = string.Empty;
            public AlignmentEnum Alignment;
            public CellTypeEnum CellType;
        }

        /// <summary>
        /// 下拉框展开事件的处理方法
        /// </summary>
        public delegate void ComboDropDownEventHandler(object Sender, ComboDropDownEventArgs e);

        /// <summary>
        /// 下拉框展开事件的参数
        /// </summary>
        public class ComboDropDownEventArgs : EventArgs
        {
            internal ComboDropDownEventArgs(int pRow)
            {
                Row = pRow;
            }

            /// <summary>
            /// 单元格所在的行
            /// </summary>
            public int Row { get; private set; }
        }

        /// <summary>
        /// 下拉框的列表展开之前发生
        /// </summary>
        public event ComboDropDownEventHandler ComboDropDown;

        private const int m_RowHeight = 22;
        private const int m_DefaultColWidth = 80;
        private readonly List<List<CellData>> m_Cells = new List<List<CellData>>();
        private readonly List<int> m_ColWidths = new List<int>();
        private readonly List<Range> m_Merges = new List<Range>();
        private int m_AnchorRow = 1, m_AnchorCol = 1, m_ExtentRow = 1, m_ExtentCol = 1;
        private bool m_Dragging;
        private readonly TextBox m_TextEditor = new TextBox();
        private readonly System.Windows.Forms.ComboBox m_ComboEditor = new System.Windows.Forms.ComboBox();
        private readonly DateTimePicker m_DateEditor = new DateTimePicker();
        private Control m_Editor;
        private int m_EditRow, m_EditCol;
        private PageSettings m_PageSettings;

        /// <summary>
        /// 新建一个 10 行 5 列（含固定行列）的表格
        /// </summary>
        public Grid()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            TabStop = true;
            AutoScroll = true;
            BackColor = Color.White;
            m_DateEditor.Format = DateTimePickerFormat.Custom;
            m_DateEditor.CustomFormat = "yyyy-MM-dd";
            foreach (Control pEditor in new Control[] { m_TextEditor, m_ComboEditor, m_DateEditor })
            {
                pEditor.Visible = false;
                pEditor.KeyDown += Editor_KeyDown;
                pEditor.Leave += delegate { EndEdit(true); };
                Controls.Add(pEditor);
            }
            m_ComboEditor.DropDown += delegate
            {
                if (ComboDropDown != null) ComboDropDown(this, new ComboDropDownEventArgs(m_EditRow));
            };
            m_ComboEditor.SelectionChangeCommitted += delegate { EndEdit(true); };
            m_DateEditor.CloseUp += delegate { EndEdit(true); };
            SetSize(10, 5);
        }

        /// <summary>
        /// 选中时的复选框图片
        /// </summary>
        public Bitmap CheckedImage { get; set; }

        /// <summary>
        /// 未选中时的复选框图片
        /// </summary>
        public Bitmap UncheckedImage { get; set; }

        /// <summary>
        /// 单元格的默认字体
        /// </summary>
        public new Font DefaultFont { get; set; }

        private Font CellFont
        {
            get { return DefaultFont ?? Font; }
        }

        /// <summary>
        /// 行数（含固定行）
        /// </summary>
        public int Rows
        {
            get { return m_Cells.Count; }
            set
            {
                EndEdit(true);
                SetSize(Math.Max(value, 1), Cols);
            }
        }

        /// <summary>
        /// 列数（含固定列）
        /// </summary>
        public int Cols
        {
            get { return m_ColWidths.Count; }
        }

        /// <summary>
        /// 选中的区域
        /// </summary>
        public Range Selection
        {
            get { return new Range(this, m_AnchorRow, m_AnchorCol, m_ExtentRow, m_ExtentCol); }
        }

        /// <summary>
        /// 活动单元格
        /// </summary>
        public Cell ActiveCell
        {
            get { return new Cell(this, m_AnchorRow, m_AnchorCol); }
        }

        /// <summary>
        /// 取得单元格
        /// </summary>
        public Cell Cell(int pRow, int pCol)
        {
            Data(pRow, pCol);
            return new Cell(this, pRow, pCol);
        }

        /// <summary>
        /// 取得区域
        /// </summary>
        public Range Range(int pRow1, int pCol1, int pRow2, int pCol2)
        {
            Data(pRow1, pCol1);
            Data(pRow2, pCol2);
            return new Range(this, pRow1, pCol1, pRow2, pCol2);
        }

        /// <summary>
        /// 取得表格的下拉框编辑器
        /// </summary>
        public ComboBox ComboBox(int pIndex)
        {
            return new ComboBox(m_ComboEditor);
        }

        /// <summary>
        /// 在 pRow 行之前插入 pCount 个空行
        /// </summary>
        public void InsertRow(int pRow, int pCount)
        {
            EndEdit(true);
            Data(pRow, 0);
            for (int i = 0; i < pCount; i++)
            {
                m_Cells.Insert(pRow, NewRow(Cols));
            }
            for (int i = 0; i < m_Merges.Count; i++)
            {
                Range pMerge = m_Merges[i];
                int pFirst = pMerge.FirstRow >= pRow ? pMerge.FirstRow + pCount : pMerge.FirstRow;
                int pLast = pMerge.LastRow >= pRow ? pMerge.LastRow + pCount : pMerge.LastRow;
                m_Merges[i] = new Range(this, pFirst, pMerge.FirstCol, pLast, pMerge.LastCol);
            }
            Relayout();
        }

        /// <summary>
        /// 删除一行
        /// </summary>
        public void RemoveItem(int pRow)
        {
            EndEdit(true);
            Data(pRow, 0);
            m_Cells.RemoveAt(pRow);
            for (int i = m_Merges.Count - 1; i >= 0; i--)
            {
                Range pMerge = m_Merges[i];
                int pFirst = pMerge.FirstRow > pRow ? pMerge.FirstRow - 1 : pMerge.FirstRow;
                int pLast = pMerge.LastRow >= pRow ? pMerge.LastRow - 1 : pMerge.LastRow;
                if (pLast < pFirst || (pFirst == pLast && pMerge.FirstCol == pMerge.LastCol))
                    m_Merges.RemoveAt(i);
                else
                    m_Merges[i] = new Range(this, pFirst, pMerge.FirstCol, pLast, pMerge.LastCol);
            }
            ClampSelection();
            Relayout();
        }

        internal CellData Data(int pRow, int pCol)
        {
            if (pRow < 0 || pRow >= Rows || pCol < 0 || pCol >= Cols)
                throw new ArgumentOutOfRangeException("pRow", "单元格(" + pRow + "," + pCol + ")不在表格内");
            return m_Cells[pRow][pCol];
        }

        internal Range MergeOf(int pRow, int pCol)
        {
            foreach (Range pMerge in m_Merges)
            {
                if (pMerge.Contains(pRow, pCol)) return pMerge;
            }
            return null;
        }

        internal void MergeRange(Range pRange, bool pMerge)
        {
            m_Merges.RemoveAll(delegate (Range pOld) { return pOld.Intersects(pRange); });
            if (pMerge && (pRange.FirstRow != pRange.LastRow || pRange.FirstCol != pRange.LastCol))
                m_Merges.Add(pRange);
            Invalidate();
        }

        internal void Select(int pRow1, int pCol1, int pRow2, int pCol2)
        {
            m_AnchorRow = pRow1;
            m_AnchorCol = pCol1;
            m_ExtentRow = pRow2;
            m_ExtentCol = pCol2;
            Invalidate();
        }

        private static List<CellData> NewRow(int pCols)
        {
            List<CellData> pRow = new List<CellData>(pCols);
            for (int j = 0; j < pCols; j++) pRow.Add(new CellData());
            return pRow;
        }

        private void SetSize(int pRows, int pCols)
        {
            while (m_Cells.Count > pRows) m_Cells.RemoveAt(m_Cells.Count - 1);
            while (m_Cells.Count < pRows) m_Cells.Add(NewRow(pCols));
            while (m_ColWidths.Count > pCols) m_ColWidths.RemoveAt(m_ColWidths.Count - 1);
            while (m_ColWidths.Count < pCols) m_ColWidths.Add(m_ColWidths.Count == 0 ? 36 : m_DefaultColWidth);
            foreach (List<CellData> pRow in m_Cells)
            {
                while (pRow.Count > pCols) pRow.RemoveAt(pRow.Count - 1);
                while (pRow.Count < pCols) pRow.Add(new CellData());
            }
            m_Merges.RemoveAll(delegate (Range pMerge) { return pMerge.LastRow >= pRows || pMerge.LastCol >= pCols; });
            ClampSelection();
            Relayout();
        }

        private void ClampSelection()
        {
            int pMaxRow = Math.Max(Rows - 1, 0), pMaxCol = Math.Max(Cols - 1, 0);
            Select(Math.Min(m_AnchorRow, pMaxRow), Math.Min(m_AnchorCol, pMaxCol), Math.Min(m_ExtentRow, pMaxRow), Math.Min(m_ExtentCol, pMaxCol));
        }

        private void Relayout()
        {
            int pWidth = 0;
            foreach (int pColWidth in m_ColWidths) pWidth += pColWidth;
            AutoScrollMinSize = new Size(pWidth + 1, Rows * m_RowHeight + 1);
            Invalidate();
        }

        #region 绘制

        private int ColLeft(int pCol)
        {
            int pX = 0;
            for (int j = 0; j < pCol; j++) pX += m_ColWidths[j];
            return pX;
        }

        /// <summary>
        /// 区域在表格坐标中的矩形（不含滚动）
        /// </summary>
        internal Rectangle SheetRect(int pRow1, int pCol1, int pRow2, int pCol2)
        {
            int pLeft = ColLeft(pCol1);
            return new Rectangle(pLeft, pRow1 * m_RowHeight, ColLeft(pCol2 + 1) - pLeft, (pRow2 - pRow1 + 1) * m_RowHeight);
        }

        private Rectangle CellBounds(int pRow, int pCol)
        {
            Range pMerge = MergeOf(pRow, pCol);
            Rectangle pRect = pMerge == null ? SheetRect(pRow, pCol, pRow, pCol) : SheetRect(pMerge.FirstRow, pMerge.FirstCol, pMerge.LastRow, pMerge.LastCol);
            pRect.Offset(AutoScrollPosition);
            return pRect;
        }

        internal static void DrawText(Graphics pGraphics, string pText, Font pFont, RectangleF pRect, AlignmentEnum pAlignment)
        {
            if (string.IsNullOrEmpty(pText)) return;
            // 按点而非按矩形绘制：libgdiplus 在打印时不画出按矩形排版的文本
            double pNumber;
            bool pIsNumber = double.TryParse(pText, NumberStyles.Float, CultureInfo.CurrentCulture, out pNumber);
            SizeF pSize = pGraphics.MeasureString(pText, pFont);
            float pX = pRect.X + 2;
            if (pAlignment == AlignmentEnum.CenterCenter) pX = pRect.X + (pRect.Width - pSize.Width) / 2;
            else if (pIsNumber) pX = pRect.Right - 2 - pSize.Width;
            pGraphics.DrawString(pText, pFont, Brushes.Black, pX, pRect.Y + (pRect.Height - pSize.Height) / 2);
        }

        /// <summary>
        /// 绘制表格
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics pGraphics = e.Graphics;
            Point pOffset = AutoScrollPosition;
            Range pSelection = Selection;
            for (int i = 1; i < Rows; i++)
            {
                int pY = i * m_RowHeight + pOffset.Y;
                if (pY > ClientSize.Height || pY + m_RowHeight < 0) continue;
                for (int j = 1; j < Cols; j++)
                {
                    Range pMerge = MergeOf(i, j);
                    if (pMerge != null && (pMerge.FirstRow != i || pMerge.FirstCol != j)) continue;
                    Rectangle pRect = CellBounds(i, j);
                    if (pSelection.Contains(i, j)) pGraphics.FillRectangle(Brushes.LightSteelBlue, pRect);
                    pGraphics.DrawRectangle(Pens.Silver, pRect);
                    CellData pData = m_Cells[i][j];
                    DrawText(pGraphics, pData.Text, CellFont, pRect, pData.Alignment);
                }
            }
            for (int j = 0; j < Cols; j++)
            {
                Rectangle pRect = new Rectangle(ColLeft(j) + (j == 0 ? 0 : pOffset.X), 0, m_ColWidths[j], m_RowHeight);
                pGraphics.FillRectangle(SystemBrushes.Control, pRect);
                pGraphics.DrawRectangle(Pens.Gray, pRect);
                DrawText(pGraphics, j == 0 ? string.Empty : ColumnName(j), CellFont, pRect, AlignmentEnum.CenterCenter);
            }
            for (int i = 1; i < Rows; i++)
            {
                Rectangle pRect = new Rectangle(0, i * m_RowHeight + pOffset.Y, m_ColWidths[0], m_RowHeight);
                if (pRect.Bottom <= m_RowHeight) continue;
                pGraphics.FillRectangle(SystemBrushes.Control, pRect);
                pGraphics.DrawRectangle(Pens.Gray, pRect);
                DrawText(pGraphics, i.ToString(), CellFont, pRect, AlignmentEnum.CenterCenter);
            }
        }

        private static string ColumnName(int pCol)
        {
            string pName = string.Empty;
            for (int n = pCol; n > 0; n = (n - 1) / 26) pName = (char)('A' + (n - 1) % 26) + pName;
            return pName;
        }

        /// <summary>
        /// 滚动时结束编辑
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            EndEdit(true);
            base.OnScroll(se);
            Invalidate();
        }

        #endregion

        #region 鼠标与键盘

        private bool HitTest(Point pPoint, out int pRow, out int pCol)
        {
            Point pOffset = AutoScrollPosition;
            pRow = (pPoint.Y - pOffset.Y) / m_RowHeight;
            pCol = -1;
            int pX = pPoint.X - pOffset.X;
            for (int j = 0, pLeft = 0; j < Cols; pLeft += m_ColWidths[j], j++)
            {
                if (pX >= pLeft && pX < pLeft + m_ColWidths[j]) pCol = j;
            }
            pRow = Math.Min(pRow, Rows - 1);
            return pRow >= 1 && pCol >= 1 && pPoint.X >= m_ColWidths[0] && pPoint.Y >= m_RowHeight;
        }

        /// <summary>
        /// 单击选中单元格，按住 Shift 单击扩展选区
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int pRow, pCol;
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out pRow, out pCol)) return;
            EndEdit(true);
            Focus();
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                Select(m_AnchorRow, m_AnchorCol, pRow, pCol);
            }
            else
            {
                Range pMerge = MergeOf(pRow, pCol);
                if (pMerge != null)
                    Select(pMerge.FirstRow, pMerge.FirstCol, pMerge.LastRow, pMerge.LastCol);
                else
                    Select(pRow, pCol, pRow, pCol);
            }
            m_Dragging = true;
        }

        /// <summary>
        /// 拖动扩展选区
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int pRow, pCol;
            if (m_Dragging && HitTest(e.Location, out pRow, out pCol) && (pRow != m_ExtentRow || pCol != m_ExtentCol))
                Select(m_AnchorRow, m_AnchorCol, pRow, pCol);
        }

        /// <summary>
        /// 结束拖动
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_Dragging = false;
        }

        /// <summary>
        /// 双击编辑单元格
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int pRow, pCol;
            if (HitTest(e.Location, out pRow, out pCol)) BeginEdit(null);
        }

        /// <summary>
        /// 方向键由表格处理
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// 方向键移动活动单元格，Enter 或 F2 开始编辑
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int pRow = m_AnchorRow, pCol = m_AnchorCol;
            switch (e.KeyCode)
            {
                case Keys.Up: pRow--; break;
                case Keys.Down: pRow++; break;
                case Keys.Left: pCol--; break;
                case Keys.Right: pCol++; break;
                case Keys.Enter: case Keys.F2: BeginEdit(null); return;
                default: return;
            }
            if (pRow >= 1 && pRow < Rows && pCol >= 1 && pCol < Cols) Select(pRow, pCol, pRow, pCol);
            e.Handled = true;
        }

        /// <summary>
        /// 在单元格上键入即开始编辑
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!char.IsControl(e.KeyChar))
            {
                BeginEdit(e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        #endregion

        #region 编辑

        private void BeginEdit(string pTyped)
        {
            EndEdit(true);
            Range pMerge = MergeOf(m_AnchorRow, m_AnchorCol);
            m_EditRow = pMerge == null ? m_AnchorRow : pMerge.FirstRow;
            m_EditCol = pMerge == null ? m_AnchorCol : pMerge.FirstCol;
            CellData pData = m_Cells[m_EditRow][m_EditCol];
            Rectangle pRect = CellBounds(m_EditRow, m_EditCol);
            switch (pData.CellType)
            {
                case CellTypeEnum.ComboBox:
                case CellTypeEnum.DropDown:
                    m_ComboEditor.DropDownStyle = pData.CellType == CellTypeEnum.ComboBox ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                    m_ComboEditor.SelectedIndex = m_ComboEditor.Items.IndexOf(pData.Text);
                    if (pData.CellType == CellTypeEnum.DropDown) m_ComboEditor.Text = pTyped ?? pData.Text;
                    m_Editor = m_ComboEditor;
                    break;
                case CellTypeEnum.Calendar:
                    DateTime pDate;
                    m_DateEditor.Value = DateTime.TryParse(pData.Text, out pDate) ? pDate : DateTime.Today;
                    m_Editor = m_DateEditor;
                    break;
                default:
                    m_TextEditor.Text = pTyped ?? pData.Text;
                    m_Editor = m_TextEditor;
                    break;
            }
            m_Editor.Bounds = pRect;
            m_Editor.Font = CellFont;
            // Mono 的下拉列表只画整行放得下的项，而中文一行（取自后备字体）比字体本身高：按中文一行定行高
            if (m_Editor == m_ComboEditor) m_ComboEditor.ItemHeight = TextRenderer.MeasureText("中文", CellFont).Height + 2;
            m_Editor.Visible = true;
            m_Editor.Focus();
            if (m_Editor == m_TextEditor) m_TextEditor.SelectionStart = m_TextEditor.Text.Length;
            if (m_Editor == m_ComboEditor && pData.CellType == CellTypeEnum.DropDown) m_ComboEditor.SelectionStart = m_ComboEditor.Text.Length;
            if (m_Editor == m_ComboEditor && pData.CellType == CellTypeEnum.ComboBox) m_ComboEditor.DroppedDown = true;
        }

        private void EndEdit(bool pCommit)
        {
            Control pEditor = m_Editor;
            if (pEditor == null) return;
            m_Editor = null;
            if (pCommit && m_EditRow < Rows && m_EditCol < Cols)
            {
                string pText = pEditor.Text;
                if (pEditor == m_ComboEditor && m_ComboEditor.SelectedIndex >= 0 && m_ComboEditor.DropDownStyle == ComboBoxStyle.DropDownList)
                    pText = m_ComboEditor.SelectedItem.ToString();
                if (pEditor == m_DateEditor)
                    pText = m_DateEditor.Value.ToString("yyyy-MM-dd");
                m_Cells[m_EditRow][m_EditCol].Text = pText;
            }
            pEditor.Visible = false;
            Focus();
            Invalidate();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                EndEdit(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndEdit(false);
                e.Handled = true;
            }
        }

        #endregion

        #region XML

        /// <summary>
        /// 把整张表写成 XML 文件
        /// </summary>
        public bool ExportToXML(string pFileName)
        {
            try
            {
                EndEdit(true);
                XmlDocument pDoc = new XmlDocument();
                XmlElement pRoot = pDoc.CreateElement("Grid");
                pRoot.SetAttribute("Rows", Rows.ToString());
                pRoot.SetAttribute("Cols", Cols.ToString());
                pDoc.AppendChild(pRoot);
                for (int j = 0; j < Cols; j++)
                {
                    XmlElement pColumn = pDoc.CreateElement("Column");
                    pColumn.SetAttribute("Index", j.ToString());
                    pColumn.SetAttribute("Width", m_ColWidths[j].ToString());
                    pRoot.AppendChild(pColumn);
                }
                for (int i = 0; i < Rows; i++)
                {
                    for (int j = 0; j < Cols; j++)
                    {
                        CellData pData = m_Cells[i][j];
                        if (pData.Text.Length == 0 && pData.Alignment == AlignmentEnum.GeneralAlignCenter && pData.CellType == CellTypeEnum.TextBox) continue;
                        XmlElement pCell = pDoc.CreateElement("Cell");
                        pCell.SetAttribute("Row", i.ToString());
                        pCell.SetAttribute("Col", j.ToString());
                        pCell.SetAttribute("Alignment", pData.Alignment.ToString());
                        pCell.SetAttribute("Type", pData.CellType.ToString());
                        pCell.InnerText = pData.Text;
                        pRoot.AppendChild(pCell);
                    }
                }
                foreach (Range pMerge in m_Merges)
                {
                    XmlElement pElement = pDoc.CreateElement("Merge");
                    pElement.SetAttribute("FirstRow", pMerge.FirstRow.ToString());
                    pElement.SetAttribute("FirstCol", pMerge.FirstCol.ToString());
                    pElement.SetAttribute("LastRow", pMerge.LastRow.ToString());
                    pElement.SetAttribute("LastCol", pMerge.LastCol.ToString());
                    pRoot.AppendChild(pElement);
                }
                pDoc.Save(pFileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 从 XML 文件读入整张表
        /// </summary>
        public bool LoadFromXML(string pFileName)
        {
            try
            {
                XmlDocument pDoc = new XmlDocument();
                pDoc.Load(pFileName);
                XmlElement pRoot = pDoc.DocumentElement;
                EndEdit(false);
                m_Cells.Clear();
                m_ColWidths.Clear();
                m_Merges.Clear();
                SetSize(Attr(pRoot, "Rows"), Attr(pRoot, "Cols"));
                foreach (XmlElement pColumn in pRoot.SelectNodes("Column"))
                    m_ColWidths[Attr(pColumn, "Index")] = Attr(pColumn, "Width");
                foreach (XmlElement pCell in pRoot.SelectNodes("Cell"))
                {
                    CellData pData = Data(Attr(pCell, "Row"), Attr(pCell, "Col"));
                    pData.Text = pCell.InnerText;
                    pData.Alignment = (AlignmentEnum)Enum.Parse(typeof(AlignmentEnum), pCell.GetAttribute("Alignment"));
                    pData.CellType = (CellTypeEnum)Enum.Parse(typeof(CellTypeEnum), pCell.GetAttribute("Type"));
                }
                foreach (XmlElement pMerge in pRoot.SelectNodes("Merge"))
                    m_Merges.Add(new Range(this, Attr(pMerge, "FirstRow"), Attr(pMerge, "FirstCol"), Attr(pMerge, "LastRow"), Attr(pMerge, "LastCol")));
                Select(1, 1, 1, 1);
                Relayout();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static int Attr(XmlElement pElement, string pName)
        {
            return int.Parse(pElement.GetAttribute(pName), CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
