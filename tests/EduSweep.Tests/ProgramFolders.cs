using System;
using System.IO;
using System.Windows.Forms;
using EduSweep_2.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EduSweep.Tests
{
    /// <summary>
    /// Gives each test fresh key folders beside Application.StartupPath, where the program keeps
    /// them, and a Scanned folder for the files it works on; removes them all afterwards and
    /// forgets any settings the test changed.
    /// </summary>
    public abstract class ProgramFolders : IDisposable
    {
        protected static readonly string Root = Application.StartupPath;
        static readonly string[] folders = { "Quarantine", "Signatures", "Reports", "Tasks", "Scanned" };

        protected ProgramFolders()
        {
            Dispose();
            foreach (string folder in folders)
                Directory.CreateDirectory(Path.Combine(Root, folder));
        }

        protected static string InFolder(string folder, string name)
        {
            return Path.Combine(Root, folder, name);
        }

        /// <summary>
        /// Puts the TrID stand-in's definitions, copied beside the tests, into Signatures.
        /// </summary>
        protected static void installTrIDDefinitions()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrIDDefs.TRD"), InFolder("Signatures", "TrIDDefs.TRD"));
        }

        public void Dispose()
        {
            foreach (string folder in folders)
                if (Directory.Exists(Path.Combine(Root, folder)))
                    Directory.Delete(Path.Combine(Root, folder), true);
            Settings.Default.Reload();
        }
    }
}
