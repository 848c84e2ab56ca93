/*
 * Tests the Updates backend against a local folder used as its repository. Each test points the
 * main and backup repository settings and the definitions archive at that folder; Updates compares
 * it with the local Signatures folder to list what is new or changed, and downloadUpdates copies
 * signatures and unpacks the definitions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EduSweep_2.Backends;
using EduSweep_2.Properties;
using Xunit;

namespace EduSweep.Tests
{
    public class UpdatesTests : ProgramFolders
    {
        static readonly string repository = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update-repository");

        public UpdatesTests()
        {
            Utils.repairKeyFolders();
            // The settings hold addresses, so the folder is given as an absolute file URI.
            string address = new Uri(repository).AbsoluteUri;
            Settings.Default.RepositoryPath = address;
            Settings.Default.BackupRepositoryPath = address;
            Settings.Default.TridDefinitionsPath = address + "/triddefs.zip";
        }

        static string[] listed(Updates updates)
        {
            // Row text is the item name plus its third column, the status New or Update.
            return updates.getAvailableSignatureUpdates().Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[2].Text).ToArray();
        }

        [Fact]
        public void CheckListsEverythingNewAndDownloadInstallsIt()
        {
            Updates updates = new Updates();
            Assert.Equal(new[] { "Autorun Worm|New", "Fake Toolbar|New", "File Identification Signatures|Update" }, listed(updates));
            Assert.Equal("1.1.0", updates.getRemoteProgramVersion());

            updates.downloadUpdates();

            foreach (string file in new[] { "Autorun Worm.xml", "Fake Toolbar.xml" })
                Assert.Equal(File.ReadAllBytes(Path.Combine(repository, file)), File.ReadAllBytes(InFolder("Signatures", file)));
            Assert.True(File.Exists(InFolder("Signatures", "TrIDDefs.TRD")));
            // The downloaded archive is unpacked to TrIDDefs.TRD and then deleted.
            Assert.False(File.Exists(InFolder("Signatures", "triddefs.zip")));
            // A fresh check after download lists no signatures, at most the definitions row.
            Assert.All(listed(new Updates()), row => Assert.StartsWith("File Identification Signatures|", row));
        }

        [Fact]
        public void DownloadTakesTheSignaturesFromTheRepositoryThatAnswered()
        {
            // The main repository points at a folder that does not exist, so the files must come
            // from the backup, and no message box may appear.
            Settings.Default.RepositoryPath = new Uri(Path.Combine(Root, "offline")).AbsoluteUri;
            Updates updates = new Updates();

            Assert.Empty(messageBoxesShownBy(updates.downloadUpdates));
            foreach (string file in new[] { "Autorun Worm.xml", "Fake Toolbar.xml" })
                Assert.Equal(File.ReadAllBytes(Path.Combine(repository, file)), File.ReadAllBytes(InFolder("Signatures", file)));
        }

        [Fact]
        public void CheckListsOnlySignaturesThatDiffer()
        {
            File.Copy(Path.Combine(repository, "Autorun Worm.xml"), InFolder("Signatures", "Autorun Worm.xml"));
            File.WriteAllText(InFolder("Signatures", "Fake Toolbar.xml"), "an older release");
            installTrIDDefinitions();
            // Stamping the definitions with the current time keeps them off the list; of the
            // signatures, only Fake Toolbar, whose content differs, is offered.
            File.SetLastWriteTime(InFolder("Signatures", "TrIDDefs.TRD"), DateTime.Now);

            Assert.Equal(new[] { "Fake Toolbar|Update" }, listed(new Updates()));
        }
    }
}
