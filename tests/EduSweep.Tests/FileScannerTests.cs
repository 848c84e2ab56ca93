/*
 * Checks FileScanner's per-file details on sample files written to the Scanned folder: names,
 * dates, size, root, hash, owner and MIME type, and file-type matching with and without the
 * installed definitions.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EduSweep_2.Backends;
using Xunit;

namespace EduSweep.Tests
{
    public class FileScannerTests : ProgramFolders
    {
        static string sample(string name, string content)
        {
            string path = InFolder("Scanned", name);
            // ISO-8859-1 turns each char below 256 into exactly one byte, so escape-written header
            // bytes reach the file unchanged.
            File.WriteAllBytes(path, Encoding.GetEncoding(28591).GetBytes(content));
            return path;
        }

        static string[] types(string path)
        {
            return FileScanner.getTrIDFileTypes(path).Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void FileDetailsDescribeTheFile()
        {
            installTrIDDefinitions();
            // Four header bytes, 26 dashes and the 19-character name make the 49 bytes checked
            // below.
            string path = sample("Report.DOCX", "PK\x03\x04" + new string('-', 26) + "[Content_Types].xml");

            Assert.Equal("Report.DOCX", FileScanner.getFileName(path));
            Assert.Equal(path, FileScanner.getFilePath(path));
            // The extension comes back lower-cased: .DOCX gives .docx.
            Assert.Equal(".docx", FileScanner.getFileExtension(path));
            Assert.Equal(File.GetAttributes(path).ToString(), FileScanner.getFileAttributes(path));
            Assert.Contains(" at ", FileScanner.getFileCreationDateTime(path));
            Assert.Contains(" at ", FileScanner.getFileModifiedDateTime(path));
            Assert.Contains(" at ", FileScanner.getFileAccessDateTime(path));
            Assert.Equal(49, FileScanner.getFileSizeInBytes(path));
            // A local path has the machine name as its root; a UNC path has its server name.
            Assert.Equal(Environment.MachineName, FileScanner.getRootLocation(path));
            Assert.Equal("fileserver", FileScanner.getRootLocation(@"\\fileserver\share\a.txt"));
            Assert.Equal("0CD7075B7CA1B5798835F454ECB2001B", FileScanner.getMD5Hash(path));
            Assert.Equal(".docx", FileScanner.getTrIDFileExtension(path));
            // Each match row pairs a type name with its percentage, best match first.
            Assert.Equal(new[] { "Office Open XML document|82.6%", "ZIP compressed archive|17.4%" }, types(path));
        }

        [Fact]
        public void TrIDReportsUnknownFilesAndMissingDefinitions()
        {
            string path = sample("notes.txt", "hello\n");
            // Before definitions are installed, type matching reports a scan error; once
            // installed, an unmatched file is plain Unknown, while a missing file is again a scan
            // error.
            Assert.Equal("Unknown (Scan Error)", FileScanner.getTrIDFileExtension(path));
            Assert.Empty(types(path));

            installTrIDDefinitions();
            Assert.Equal("Unknown", FileScanner.getTrIDFileExtension(path));
            Assert.Empty(types(path));
            Assert.Equal("Unknown (Scan Error)", FileScanner.getTrIDFileExtension(InFolder("Scanned", "missing.bin")));
        }

        [Fact]
        public void OwnerAndMimeTypeComeFromTheFile()
        {
            string text = sample("notes.txt", "hello\n");
            string png = sample("image.bin", "\x89PNG\r\n\x1a\n\0\0\0\rIHDR\0\0\0\x10\0\0\0\x10\x08\x06\0\0\0");
            string missing = InFolder("Scanned", "missing.txt");

            // A file this process just wrote is owned by the current user, given as machine name,
            // backslash, user name.
            Assert.Equal(Environment.MachineName + @"\" + Environment.UserName, FileScanner.getFileOwnerWMI(text));
            Assert.Equal("text/plain", FileScanner.getMIMEType(text));
            Assert.Equal("image/png", FileScanner.getMIMEType(png));
            // A missing file yields application/unknown and a scan-error owner rather than an
            // exception.
            Assert.Equal("application/unknown", FileScanner.getMIMEType(missing));
            Assert.Equal("None (Scan Error)", FileScanner.getFileOwnerWMI(missing));
        }
    }
}
