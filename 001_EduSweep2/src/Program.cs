using System;
using System.Windows.Forms;
using EduSweep_2.Backends;
using EduSweep_2.Views;

namespace EduSweep_2
{
    static class Program
    {
        /// <summary>
        /// Repairs the key folders and clears out old quarantined files and reports, then opens
        /// the Edit Task window for the task named by the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Utils.repairKeyFolders();
            Utils.cleanupQuarantine();
            Utils.cleanupReports();

            Application.Run(new EditTask(args.Length > 0 ? args[0] : string.Empty));
        }
    }
}
