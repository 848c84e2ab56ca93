/*
 * Checks the startup steps, folder repair followed by age-based cleanup of quarantine and reports,
 * once with cleanup on and once with both cleanup settings off.
 */
using System;
using System.IO;
using EduSweep_2.Backends;
using EduSweep_2.Properties;
using Xunit;

namespace EduSweep.Tests
{
    public class StartupTests : ProgramFolders
    {
        /// <summary>
        /// Backdates a new file by 40 days, old enough to be removed when cleanup is on.
        /// </summary>
        static string oldFile(string folder, string name)
        {
            string path = InFolder(folder, name);
            File.WriteAllText(path, "x");
            // Mono takes a file's creation time from the older of its change and write times.
            File.SetLastWriteTime(path, DateTime.Now.AddDays(-40));
            return path;
        }

        static void start()
        {
            // Repair runs first and creates missing folders such as Signatures/repo before the two
            // cleanups run.
            Utils.repairKeyFolders();
            Utils.cleanupQuarantine();
            Utils.cleanupReports();
        }

        [Fact]
        public void StartRepairsFoldersAndRemovesOldQuarantineAndReports()
        {
            string oldQuarantined = oldFile("Quarantine", "old.txt");
            string oldRecord = oldFile("Quarantine", "old.txt.xml");
            string newQuarantined = InFolder("Quarantine", "new.txt");
            File.WriteAllText(newQuarantined, "x");
            string oldReport = oldFile("Reports", "old.html");
            string oldOther = oldFile("Reports", "old.log");

            start();

            Assert.True(Directory.Exists(InFolder("Signatures", "repo")));
            Assert.False(File.Exists(oldQuarantined));
            // The old record goes with its old quarantined file, while a file written today stays.
            Assert.False(File.Exists(oldRecord));
            Assert.True(File.Exists(newQuarantined));
            Assert.False(File.Exists(oldReport));
            // An old .log in Reports stays, so report cleanup takes old .html files but not every
            // old file.
            Assert.True(File.Exists(oldOther));
        }

        [Fact]
        public void StartKeepsOldFilesWhileCleanupIsOff()
        {
            string oldQuarantined = oldFile("Quarantine", "old.txt");
            string oldReport = oldFile("Reports", "old.html");
            // With both settings off, the same start leaves even 40-day-old files in place.
            Settings.Default.QuarantineCleanupEnabled = false;
            Settings.Default.ReportCleanupEnabled = false;
            start();

            Assert.True(File.Exists(oldQuarantined));
            Assert.True(File.Exists(oldReport));
        }
    }
}
