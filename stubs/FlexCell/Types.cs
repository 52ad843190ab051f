// Stand-in for the FlexCell grid control (commercial, served by no registry here), written from
// ProduceStatistic's callers only: the cell, range and combo box handles the forms use.
using System;

namespace FlexCell
{
    /// <summary>
    /// 单元格对齐方式
    /// </summary>
    public enum AlignmentEnum
    {
        GeneralAlignCenter,
        CenterCenter
    }

    /// <summary>
    /// 单元格类型
    /// </summary>
    public enum CellTypeEnum
    {
        TextBox,
        ComboBox,
        Calendar,
        DropDown
    }

    /// <summary>
    /// 单元格
    /// </summary>
    public class Cell
    {
        private readonly Grid m_Grid;
        private readonly int m_Row;
        private readonly int m_Col;

        internal Cell(Grid pGrid, int pRow, int pCol)
        {
            m_Grid = pGrid;
            m_Row = pRow;
            m_Col = pCol;
        }

        /// <summary>
        /// 列号
        /// </summary>
        public int Col
        {
            get { return m_Col; }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return m_Grid.Data(m_Row, m_Col).Text; }
            set { m_Grid.Data(m_Row, m_Col).Text = value ?? string.Empty; m_Grid.Invalidate(); }
        }

        /// <summary>
        /// 对齐方式
        /// </summary>
        public AlignmentEnum Alignment
        {
            get { return m_Grid.Data(m_Row, m_Col).Alignment; }
            set { m_Grid.Data(m_Row, m_Col).Alignment = value; m_Grid.Invalidate(); }
        }

        /// <summary>
        /// 单元格类型
        /// </summary>
        public CellTypeEnum CellType
        {
            get { return m_Grid.Data(m_Row, m_Col).CellType; }
            set { m_Grid.Data(m_Row, m_Col).CellType = value; }
        }

        /// <summary>
        /// 选中此单元格并使表格获得焦点
        /// </summary>
        public void SetFocus()
        {
            m_Grid.Select(m_Row, m_Col, m_Row, m_Col);
            m_Grid.Focus();
        }
    }

    /// <summary>
    /// 单元格区域
    /// </summary>
    public class Range
    {
        private readonly Grid m_Grid;

        internal Range(Grid pGrid, int pRow1, int pCol1, int pRow2, int pCol2)
        {
            m_Grid = pGrid;
            FirstRow = Math.Min(pRow1, pRow2);
            LastRow = Math.Max(pRow1, pRow2);
            FirstCol = Math.Min(pCol1, pCol2);
            LastCol = Math.Max(pCol1, pCol2);
        }

        /// <summary>
        /// 首行
        /// </summary>
        public int FirstRow { get; private set; }

        /// <summary>
        /// 首列
        /// </summary>
        public int FirstCol { get; private set; }

        /// <summary>
        /// 末行
        /// </summary>
        public int LastRow { get; private set; }

        internal int LastCol { get; private set; }

        /// <summary>
        /// 合并区域
        /// </summary>
        public void Merge()
        {
            m_Grid.MergeRange(this, true);
        }

        /// <summary>
        /// 设为 true 合并区域，设为 false 拆开区域内的合并
        /// </summary>
        public bool MergeCells
        {
            get { return m_Grid.MergeOf(FirstRow, FirstCol) != null; }
            set { m_Grid.MergeRange(this, value); }
        }

        internal bool Contains(int pRow, int pCol)
        {
            return pRow >= FirstRow && pRow <= LastRow && pCol >= FirstCol && pCol <= LastCol;
        }

        internal bool Intersects(Range pOther)
        {
            return pOther.FirstRow <= LastRow && pOther.LastRow >= FirstRow && pOther.FirstCol <= LastCol && pOther.LastCol >= FirstCol;
        }
    }

    /// <summary>
    /// 表格的下拉框编辑器
    /// </summary>
    public class ComboBox
    {
        private readonly System.Windows.Forms.ComboBox m_Editor;

        internal ComboBox(System.Windows.Forms.ComboBox pEditor)
        {
            m_Editor = pEditor;
        }

        /// <summary>
        /// 列表项
        /// </summary>
        public System.Windows.Forms.ComboBox.ObjectCollection Items
        {
            get { return m_Editor.Items; }
        }

        /// <summary>
        /// 选中项的序号
        /// </summary>
        public int SelectedIndex
        {
            get { return m_Editor.SelectedIndex; }
            set { m_Editor.SelectedIndex = value; }
        }
    }
}
