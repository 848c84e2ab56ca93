/*
 * Runs the Signature Creator program in-process and checks that the scanner's Signatures backend
 * reads back what it wrote; createSignature also sets up signatures for other test classes.
 */
using System;
using System.Collections;
using System.IO;
using EduSweep_2.Backends;
using Xunit;

namespace EduSweep.Tests
{
    public class SignatureCreatorTests : ProgramFolders
    {
        /// <summary>
        /// Runs the Signature Creator from the program folder, as its users run it beside the
        /// scanner, so that it writes into the scanner's Signatures folder.
        /// </summary>
        internal static void createSignature(params string[] args)
        {
            string workingFolder = Environment.CurrentDirectory;
            // Running from Root puts the creator's output in the program folders; finally restores
            // the old directory even when Main fails or returns nonzero.
            Environment.CurrentDirectory = Root;
            try
            {
                Assert.Equal(0, EduSweep_Signature_Creator.Program.Main(args));
            }
            finally
            {
                Environment.CurrentDirectory = workingFolder;
            }
        }

        [Fact]
        public void CreatedSignatureIsListedWithItsTraces()
        {
            string traced = InFolder("Scanned", "sample.bin");
            File.WriteAllText(traced, "hello\n");

            createSignature("Autorun Worm", "Tester", ".vbs,.inf", "autorun", traced);

            string[] signature = (string[])Assert.Single(Signatures.getSignatures());
            // The count 4 is two extensions, one keyword and one traced file.
            Assert.Equal(new[] { "Autorun Worm", "1.0.0", "4", "Tester" }, signature);
            ArrayList traces = Signatures.getTraces("Autorun Worm");
            Assert.Equal(new[] { ".vbs", ".inf" }, ((ArrayList)traces[0]).ToArray());
            Assert.Equal(new[] { "autorun" }, ((ArrayList)traces[1]).ToArray());
            // A file trace is the file's size, six bytes for "hello\n", then a hash of its
            // content, joined by |.
            Assert.Equal(new[] { "6|f572d396fae9206628714fb2ce00f72e94f2258f" }, ((ArrayList)traces[2]).ToArray());
        }
    }
}
