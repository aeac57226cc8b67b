/*
 * Starts the Windows Forms app: visual styles are enabled, then saved configuration is read
 * through the Project singleton before the main window is built and run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("ZenviNo.Tests")]

namespace ZenviNo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Project.Instance.configuration.Read();
            Application.Run(new UI_Main());
        }
    }
}
