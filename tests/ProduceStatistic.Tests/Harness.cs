/*
 * Shared test helpers for a database server and the report windows. ResetDatabase starts a
 * TdsServer once per process on the port from the configured connection string, then empties the
 * listed tables and seeds them before each test. Execute and Query open a new connection for every
 * call. Run executes a UI action on its own STA thread. ShowMain, OpenReport, Click, Grid and
 * Choose then drive the main window, its docked tabs and private controls through reflection.
 * Answer answers modal dialogs that open while an action is blocked. Parallel tests are disabled
 * because the server, its port and the database rows are shared.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IXVOTEC.MSRP.ExcManange.ProduceStatistic;
using IXVOTEC.MSRP.SystemConfig;
using SqlServerStandIn;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProduceStatistic.Tests
{
    /// <summary>
    /// 测试的公用部分：数据库替身、主窗口、表格与对话框的操作
    /// </summary>
    internal static class Harness
    {
        /// <summary>
        /// Null until the first ResetDatabase; every later reset reuses the same server and
        /// database file.
        /// </summary>
        private static TdsServer m_Server;
        /// <summary>
        /// The static initializer runs AppBase before any Harness member is used, so the
        /// application base is already rewritten when ShowMain or ResetDatabase runs.
        /// </summary>
        public static readonly string BaseDir = AppBase();

        /// <summary>
        /// xunit 的应用程序域给出的目录末尾没有分隔符，而程序拼路径时要它（如程序自己运行时那样）
        /// </summary>
        private static string AppBase()
        {
            // Trims either slash kind first so exactly one separator ends the path, e.g.
            // "C:\x\bin" and "C:\x\bin\" both become "C:\x\bin\".
            string pBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            // Writes the new base onto the object from the non-public SetupInformationNoCopy
            // property; if that property were absent, GetProperty returns null and this line
            // throws.
            AppDomainSetup pSetup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            pSetup.ApplicationBase = pBase;
            return pBase;
        }
        /// <summary>
        /// Every reset empties only these tables, so rows in any other table persist across tests.
        /// </summary>
        private static readonly string[] m_Tables =
        {
            "S_ProduceStatic_DugFace", "B_DugTeam", "CoalFace", "CoalFaceParameter", "tunelface", "t_Stat_DugFaceAnalysisReport",
            "SDKGDMQSaftyForecast", "产量统计_高产高效掘进队报表", "SDKGDMQDugTeamWorkStat", "SDKGDMQHEDugTeamWorkStat",
            "HighEffectDugStatReport", "CoalProductionPreparePlanStatList", "SDKGDMQWorkFaceStatistics", "CoalProductionPreparePlanStat"
        };

        /// <summary>
        /// 在 App.config 的端口上启动数据库替身（每次运行一个新库），清空各表，放入主数据
        /// </summary>
        public static void ResetDatabase(bool pSeed = true)
        {
            if (m_Server == null)
            {
                // The "N" format gives 32 hex digits without hyphens, so each test run gets a new
                // file name.
                string pDb = Path.Combine(Path.GetTempPath(), "ProduceStatisticTests-" + Guid.NewGuid().ToString("N") + ".db");
                // Each comma-separated part of the data source must parse as an integer, because
                // Select maps all of them before Last picks the port.
                int pPort = new SqlConnectionStringBuilder(MSRPBaseConfig.Instance.MSRPDBConnString).DataSource.Split(',').Select(int.Parse).Last();
                m_Server = new TdsServer(pPort, pDb, Path.Combine(BaseDir, "db", "MSRP.sql"));
                m_Server.Start();
            }
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Path.Combine(BaseDir, "SaveWorkStat"));
            // Rows are deleted rather than tables dropped, so the schema from MSRP.sql stays; with
            // pSeed false every listed table is left empty.
            foreach (string pTable in m_Tables) Execute("Delete From " + pTable);
            if (!pSeed) return;
            // The team codes T1 to T3 are the ones the dug-face rows below refer to.
            Execute("Insert Into B_DugTeam Values ('T1','掘进一队'),('T2','掘进二队'),('T3','掘进三队')");
            Execute("Insert Into S_ProduceStatic_DugFace Values ('1201运输巷','一采区','T1','1201工作面',0),('1202回风巷','一采区','T2','1202工作面',1),('2101切眼','二采区','T3','2101工作面',0)");
            Execute("Insert Into CoalFace Values ('C1','1201工作面',0,0),('C2','1202工作面',NULL,0),('C3','3101工作面',1,0),('C4','1101工作面',2,1)");
            Execute("Insert Into CoalFaceParameter Values ('C1'),('C2')");
        }

        /// <summary>
        /// Returns the affected row count from ExecuteNonQuery.
        /// </summary>
        public static int Execute(string pSql)
        {
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                pConn.Open();
                return new SqlCommand(pSql, pConn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 查询，每行的各列以 | 相连
        /// </summary>
        public static List<string> Query(string pSql)
        {
            List<string> pRows = new List<string>();
            using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                pConn.Open();
                SqlDataReader pReader = new SqlCommand(pSql, pConn).ExecuteReader();
                while (pReader.Read())
                {
                    object[] pValues = new object[pReader.FieldCount];
                    pReader.GetValues(pValues);
                    // Invariant culture keeps numbers formatted the same on any machine; DBNull
                    // converts to an empty string, so a row with two null columns ends in "||".
                    pRows.Add(string.Join("|", pValues.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))));
                }
            }
            return pRows;
        }

        /// <summary>
        /// 在单独的 STA 线程上运行界面操作
        /// </summary>
        public static void Run(Action pAction)
        {
            Exception pError = null;
            // The lambda captures pError so that a failure on the UI thread can be rethrown on the
            // test thread.
            Thread pThread = new Thread(() =>
            {
                try { pAction(); }
                catch (Exception pE) { pError = pE; }
            });
            // Windows Forms expects a single-threaded apartment.
            pThread.SetApartmentState(ApartmentState.STA);
            pThread.Start();
            // Join blocks until the action ends, so UI steps and the assertions after Run never
            // overlap.
            pThread.Join();
            // Wraps the error but keeps it as the inner exception, so a failed assertion inside
            // the action still fails the test.
            if (pError != null) throw new Exception(pError.Message, pError);
        }

        /// <summary>
        /// 打开主窗口，按下它的按钮，返回在停靠面板中打开的窗体
        /// </summary>
        public static DockContent OpenReport(frmStatManageMain pMain, string pButton)
        {
            // DoEvents lets the click handler finish docking the new form before the selected tab
            // is read; the new form must be the selected tab, and exactly one DockPanel must
            // exist.
            Click(pMain, pButton);
            Application.DoEvents();
            DockPanel pPanel = Find<DockPanel>(pMain).Single();
            return (DockContent)pPanel.SelectedTab.Controls[0];
        }

        public static frmStatManageMain ShowMain()
        {
            frmStatManageMain pMain = new frmStatManageMain();
            pMain.Show();
            // Processes the pending show and load messages so the window is ready before it is
            // returned.
            Application.DoEvents();
            return pMain;
        }

        public static T Field<T>(object pOwner, string pName)
        {
            // Finds only non-public instance fields of the runtime type; an unknown name makes
            // GetField return null and the call throw.
            return (T)pOwner.GetType().GetField(pName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pOwner);
        }

        /// <summary>
        /// 按下窗体上名为 pName 的工具栏按钮或菜单项
        /// </summary>
        public static void Click(object pForm, string pName)
        {
            object pItem = Field<object>(pForm, pName);
            // Anything that is not a ToolStripButton is cast to ToolStripMenuItem, so any other
            // item kind throws.
            if (pItem is ToolStripButton) ((ToolStripButton)pItem).PerformClick();
            else ((ToolStripMenuItem)pItem).PerformClick();
        }

        /// <summary>
        /// Depth-first and lazy: each match is yielded before its own descendants.
        /// </summary>
        public static IEnumerable<T> Find<T>(Control pParent) where T : Control
        {
            foreach (Control pChild in pParent.Controls)
            {
                if (pChild is T) yield return (T)pChild;
                foreach (T pFound in Find<T>(pChild)) yield return pFound;
            }
        }

        public static FlexCell.Grid Grid(Form pForm)
        {
            return Find<FlexCell.Grid>(pForm).Single();
        }

        /// <summary>
        /// 调用控件受保护的事件方法，如同用户操作
        /// </summary>
        public static void Raise(Control pControl, string pMethod, EventArgs pArgs)
        {
            // The overload is looked up by the exact runtime type of pArgs, e.g. KeyEventArgs
            // selects OnKeyDown(KeyEventArgs).
            pControl.GetType().GetMethod(pMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { pArgs.GetType() }, null).Invoke(pControl, new object[] { pArgs });
        }

        /// <summary>
        /// 在下拉单元格上打开列表（窗体在此填入列表项）并选中第 pIndex 项
        /// </summary>
        public static void Choose(FlexCell.Grid pGrid, int pRow, int pCol, int pIndex)
        {
            pGrid.Cell(pRow, pCol).SetFocus();
            // F2 on the focused cell is what makes the form fill and show its combo box; exactly
            // one visible combo must then exist under the grid.
            Raise(pGrid, "OnKeyDown", new KeyEventArgs(Keys.F2));
            ComboBox pCombo = Find<ComboBox>(pGrid).Single(c => c.Visible);
            pCombo.DroppedDown = true;
            pCombo.SelectedIndex = pIndex;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so it is
            // raised here the way a user's choice would raise it; pIndex is zero-based.
            Raise(pCombo, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        /// <summary>
        /// 做 pAction 时回答它打开的模态对话框；返回对话框的标题与文本
        /// </summary>
        public static string Answer(Action pAction, Action<Form> pAnswer)
        {
            HashSet<Form> pBefore = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            string pSeen = null;
            // A Windows Forms timer ticks through the message loop, which keeps running inside the
            // dialog's modal loop, so it fires while pAction is blocked showing the dialog.
            System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer();
            pTimer.Interval = 100;
            pTimer.Tick += delegate
            {
                // Only a form that is new, visible and modal counts, so the main window and report
                // tabs are ignored.
                Form pDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !pBefore.Contains(f) && f.Visible && f.Modal);
                if (pDialog == null) return;
                pTimer.Stop();
                // The result is the title, a colon, then the values of every private string field
                // joined by commas; a null field adds an empty entry.
                pSeen = pDialog.Text + ":" + string.Join(",", pDialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(pDialog)));
                pAnswer(pDialog);
            };
            pTimer.Start();
            pAction();
            // Stops the timer if no dialog appeared, in which case the result stays null.
            pTimer.Stop();
            return pSeen;
        }

        /// <summary>
        /// 做 pAction 时表 pTable 不在库中（如数据库出错），做完放回；返回它打开的消息框的标题与文本
        /// </summary>
        public static string WithoutTable(string pTable, Action pAction)
        {
            // The rename makes queries on the table fail; finally renames it back even if pAction
            // or Answer throws, so later tests see the table again.
            Execute("Alter Table " + pTable + " Rename To " + pTable + "_Away");
            try
            {
                return Answer(pAction, Dismiss);
            }
            finally
            {
                Execute("Alter Table " + pTable + "_Away Rename To " + pTable);
            }
        }

        /// <summary>
        /// 关掉消息框
        /// </summary>
        public static void Dismiss(Form pDialog)
        {
            // Sets OK before closing so the ShowDialog call that opened the dialog returns OK.
            pDialog.DialogResult = DialogResult.OK;
            pDialog.Close();
        }
    }
}
