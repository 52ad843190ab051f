// Stand-in for WeifenLuo.WinFormsUI.Docking (DockPanelSuite), which no registry here serves.
// Written from ProduceStatistic's callers only: a DockPanel that hosts DockContent forms as
// tabbed documents, each tab titled with the form's TabText; a form that closes leaves its tab.
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// 文档的显示方式
    /// </summary>
    public enum DocumentStyle
    {
        DockingWindow,
        SystemMdi
    }

    /// <summary>
    /// 停靠状态
    /// </summary>
    public enum DockState
    {
        Document
    }

    /// <summary>
    /// 停靠面板：以选项卡承载文档窗体
    /// </summary>
    public class DockPanel : TabControl
    {
        private DocumentStyle m_DocumentStyle = DocumentStyle.DockingWindow;

        /// <summary>
        /// 自动隐藏的内容
        /// </summary>
        public DockContent ActiveAutoHideContent { get; set; }

        /// <summary>
        /// 文档的显示方式
        /// </summary>
        public DocumentStyle DocumentStyle
        {
            get { return m_DocumentStyle; }
            set { m_DocumentStyle = value; }
        }

        /// <summary>
        /// 放到最前，使填充停靠最后进行，只占工具栏以外的区域
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            BringToFront();
        }

        /// <summary>
        /// 把窗体放入新的选项卡
        /// </summary>
        internal void AddDocument(DockContent pContent)
        {
            TabPage pPage = new TabPage(pContent.TabText ?? pContent.Text);
            pContent.TopLevel = false;
            pContent.FormBorderStyle = FormBorderStyle.None;
            pContent.Dock = DockStyle.Fill;
            pPage.Controls.Add(pContent);
            TabPages.Add(pPage);
            SelectedTab = pPage;
            pContent.FormClosed += delegate { RemoveDocument(pPage); };
            pContent.Show();
        }

        /// <summary>
        /// 关闭的窗体离开它的选项卡：先把焦点与选中的选项卡移开（Mono 的 TabControl 在移除
        /// 含焦点的选中页时还按旧序号取选中页），再移除
        /// </summary>
        private void RemoveDocument(TabPage pPage)
        {
            Focus();
            if (SelectedTab == pPage && TabCount > 1) SelectedIndex = SelectedIndex == 0 ? 1 : SelectedIndex - 1;
            TabPages.Remove(pPage);
            pPage.Dispose();
        }
    }

    /// <summary>
    /// 可停靠的窗体
    /// </summary>
    public class DockContent : Form
    {
        private string m_TabText;

        /// <summary>
        /// 选项卡标题
        /// </summary>
        public string TabText
        {
            get { return m_TabText; }
            set { m_TabText = value; }
        }

        /// <summary>
        /// 在停靠面板中显示
        /// </summary>
        public void Show(DockPanel pDockPanel, DockState pDockState)
        {
            pDockPanel.AddDocument(this);
        }
    }
}
