/*
 * Sets the Windows Forms rendering defaults, then runs frmStatManageMain as the main form, whose
 * closing ends the program.
 */
using System;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    /// <summary>
    /// 采掘月报管理程序的入口
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// 打开主窗口
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created; false makes controls draw their text
            // with GDI rather than GDI+.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmStatManageMain());
        }
    }
}
