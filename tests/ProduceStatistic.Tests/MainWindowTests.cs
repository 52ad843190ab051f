/*
 * Tests that each main-window button opens its report as a new docked tab with the expected title,
 * and that the main Exit disposes the window. It also tests that each report's own Exit closes
 * only that report's tab and leaves the main window showing.
 */
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace ProduceStatistic.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void EachButtonOpensItsFormAsATabAndExitCloses()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pMain = Harness.ShowMain();
                Assert.Equal("采掘月报管理", pMain.Text);
                // The two arrays are parallel: each button's report must carry the tab text at the
                // same index.
                string[] pButtons = { "tspItemExcMapPlane", "tspItemExcScheme", "tspDugSafetyForecast", "tspDugTeamStat", "tspProRepair" };
                string[] pTabs = { "掘进队月工作情况", "高效掘进队统计", "掘进工作面重大安全问题预报", "工作面及队伍情况统计表", "生产准备工作情况表" };
                for (int i = 0; i < pButtons.Length; i++)
                {
                    DockContent pForm = Harness.OpenReport(pMain, pButtons[i]);
                    Assert.Equal(pTabs[i], pForm.TabText);
                    Assert.Equal(pTabs[i], pForm.Parent.Text);
                    Assert.True(pForm.Visible);
                }
                // Five tabs means each button added its own tab rather than reusing one.
                Assert.Equal(5, Harness.Find<DockPanel>(pMain).Single().TabPages.Count);
                Harness.Click(pMain, "tspExit");
                Application.DoEvents();
                Assert.True(pMain.IsDisposed);
            });
        }

        [Fact]
        public void EachFormsExitClosesOnlyItsOwnTab()
        {
            Harness.ResetDatabase();
            Harness.Run(() =>
            {
                var pMain = Harness.ShowMain();
                DockPanel pPanel = Harness.Find<DockPanel>(pMain).Single();
                DockContent pOther = Harness.OpenReport(pMain, "tspItemExcMapPlane");
                DockContent pFront = Harness.OpenReport(pMain, "tspItemExcScheme");
                // The front, selected tab closes first, then the tab behind it, so closing is
                // checked both with and without selection.
                foreach (DockContent pForm in new[] { pFront, pOther })
                {
                    // A left click on the grid is simulated before Exit, so Exit runs after the
                    // form has handled mouse input.
                    Harness.Raise(Harness.Grid(pForm), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 150, 120, 0));
                    Harness.Click(pForm, "tspExit");
                    Application.DoEvents();
                    Assert.True(pForm.IsDisposed);
                }
                Assert.Equal(0, pPanel.TabCount);
                Assert.True(pMain.Visible);
            });
        }
    }
}
