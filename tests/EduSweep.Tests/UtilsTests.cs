/*
 * Tests the Utils helpers for size text, progress percentages, quarantine naming, file icons and
 * MD5 sums, creating files through the inherited InFolder helper.
 */
using System.IO;
using EduSweep_2.Backends;
using Xunit;

namespace EduSweep.Tests
{
    public class UtilsTests : ProgramFolders
    {
        [Fact]
        public void FileSizeTextUsesBinaryUnits()
        {
            Assert.Equal("1023 bytes", Utils.getDynamicFileSize(1023L));
            Assert.Equal("1 KB", Utils.getDynamicFileSize(1024L));
            // 1572864 is 1.5 × 1024² and 2684354560 is 2.5 × 1024³, so units step by 1024.
            Assert.Equal("1.5 MB", Utils.getDynamicFileSize(1572864L));
            Assert.Equal("2.5 GB", Utils.getDynamicFileSize(2684354560L));

            string path = InFolder("Scanned", "a.bin");
            File.WriteAllBytes(path, new byte[1536]);
            // The path overload reads the size from disk, and 1536 bytes is 1.5 × 1024.
            Assert.Equal("1.5 KB", Utils.getDynamicFileSize(path));
        }

        [Fact]
        public void ProgressPercentageRoundsAndCapsAtAHundred()
        {
            // 7 of 9 is 77.8%, rounded to 78, while 12 of 10 would be 120% and is capped.
            Assert.Equal(78, Utils.calculateProgressPercentage(7, 9));
            Assert.Equal(100, Utils.calculateProgressPercentage(12, 10));
        }

        [Fact]
        public void UniqueQuarantineNameCountsPastTakenNames()
        {
            File.WriteAllText(InFolder("Quarantine", "a.txt"), "");
            File.WriteAllText(InFolder("Quarantine", "a1.txt"), "");

            // With a.txt and a1.txt taken in Quarantine, the counter passes 1 to reach a2, and the
            // free b.txt stays unchanged.
            Assert.Equal("a2.txt", Utils.getUniqueFilename("a.txt", InFolder("Scanned", "a.txt")));
            Assert.Equal("b.txt", Utils.getUniqueFilename("b.txt", InFolder("Scanned", "b.txt")));
        }

        [Fact]
        public void FileIconAndMd5ComeFromTheFile()
        {
            string path = InFolder("Scanned", "hello.txt");
            File.WriteAllText(path, "hello\n");

            Assert.NotNull(Utils.getFileIconAsBitmap(path));
            // A nonexistent file yields null rather than an exception.
            Assert.Null(Utils.getFileIcon(InFolder("Scanned", "missing.txt")));
            // The expected value is the lowercase hex digest of the six bytes written above.
            Assert.Equal("b1946ac92492d2347c6235b4d2611184", Utils.getMD5SumFromFile(path));
        }
    }
}
