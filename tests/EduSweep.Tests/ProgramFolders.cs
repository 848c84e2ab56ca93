using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// Runs the action, closing each message box it shows as a user would, and gives back their
        /// captions, so that a test sees them instead of waiting on them.
        /// </summary>
        protected static string[] messageBoxesShownBy(Action action)
        {
            List<string> captions = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions.ToArray();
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
