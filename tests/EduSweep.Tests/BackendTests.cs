/*
 * Checks three backends by the files they write in the test program folders: a scan task saved and
 * read back field by field, the installed signatures listed with a missing one reported through a
 * message box, and two same-named files moved into quarantine.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EduSweep_2.Backends;
using Xunit;

namespace EduSweep.Tests
{
    public class BackendTests : ProgramFolders
    {
        [Fact]
        public void TaskFileReadsBackWhatWasSaved()
        {
            ScanTasks.createTask("Nightly", new ArrayList { "/home", @"\\nas\share\" }, new ArrayList { "/home/tmp" }, new ArrayList { "cache" }, new ArrayList { ".tmp" }, new ArrayList { "Worm", "Adware" });

            Assert.Equal("Nightly", ScanTasks.getTitle("Nightly"));
            Assert.Equal(new[] { "/home", @"\\nas\share\" }, ScanTasks.getTargets("Nightly").ToArray());
            Assert.Equal(new[] { "/home/tmp" }, ScanTasks.getLocationExclusions("Nightly").ToArray());
            Assert.Equal(new[] { "Worm", "Adware" }, ScanTasks.getSignatures("Nightly").ToArray());
            XDocument task = XDocument.Load(InFolder("Tasks", "Nightly.xml"));
            // Keywords and extensions have no getter used here, so they are read straight from the
            // saved task file.
            Assert.Equal(new[] { "cache" }, task.Descendants("Keyword").Select(e => e.Value));
            Assert.Equal(new[] { ".tmp" }, task.Descendants("Extension").Select(e => e.Value));
        }

        [Fact]
        public void InstalledSignaturesSkipOtherFilesAndAMissingOneIsReported()
        {
            SignatureCreatorTests.createSignature("Worm", "Ann", ".vbs", "autorun");
            SignatureCreatorTests.createSignature("Adware", "Bob", ".exe,.dll", "toolbar");
            installTrIDDefinitions();

            ArrayList signatures = Signatures.getSignatures();
            // Only the two signature files are counted; the definitions installed beside them are
            // not listed.
            Assert.Equal(2, signatures.Count);
            // Each entry is name, version, trace count and author; Adware has two extensions and
            // one keyword, giving 3.
            Assert.Contains(new[] { "Adware", "1.0.0", "3", "Bob" }, signatures.ToArray());

            ArrayList traces = null;
            // An unknown signature shows exactly one message box and still returns the trace
            // lists, each of them empty.
            Assert.Equal(new[] { "EduSweep 2" }, messageBoxesShownBy(() => traces = Signatures.getTraces("Missing")));
            Assert.All(traces.ToArray(), list => Assert.Empty((ArrayList)list));
        }

        [Fact]
        public void QuarantineTakesAFreeNameAndWritesARecord()
        {
            string location = Path.Combine(Root, "Scanned");
            File.WriteAllText(InFolder("Scanned", "a.txt"), "first");
            Assert.True(Quarantine.moveFileToQuarantine("a.txt", location));
            File.WriteAllText(InFolder("Scanned", "a.txt"), "second");
            // The second a.txt finds that name taken in Quarantine and is stored as a1.txt, with
            // its record written beside it as a1.txt.xml.
            Assert.True(Quarantine.moveFileToQuarantine("a.txt", location));

            Assert.False(File.Exists(InFolder("Scanned", "a.txt")));
            Assert.Equal("first", File.ReadAllText(InFolder("Quarantine", "a.txt")));
            Assert.Equal("second", File.ReadAllText(InFolder("Quarantine", "a1.txt")));
            XElement record = XDocument.Load(InFolder("Quarantine", "a1.txt.xml")).Root;
            Assert.Equal("a.txt", record.Element("Filename").Value);
            Assert.Equal(location, record.Element("Location").Value);
            // Size is the byte count of "second", six bytes, written out as text.
            Assert.Equal("6 bytes", record.Element("Size").Value);
        }
    }
}
