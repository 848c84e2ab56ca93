/*
 * Writes a signature as an indented XML file named after the signature inside a relative
 * "Signatures" folder, with header fields followed by three trace lists. Extension and keyword
 * traces are written unchanged. Each file trace path is replaced by the file's length and SHA-1
 * digest from createHash. The caller's traceCount is written as given and is not derived from the
 * arrays.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.IO;

namespace EduSweep_Signature_Creator
{
    class SignatureWriter
    {
        public void writeNew(string signatureName, string creatorName, int traceCount, string[] extensionTraces, string[] keywordTraces, string[] fileTraces)
        {
            if (!Directory.Exists("Signatures"))
            {
                try { Directory.CreateDirectory("Signatures"); }
                catch { }
            }

            // The path is relative to the current working directory, and a file with the same
            // signature name is replaced.
            using (XmlTextWriter tw = new XmlTextWriter("Signatures\\" + signatureName + ".xml", Encoding.UTF8))
            {
                tw.Formatting = Formatting.Indented;
                //start document
                tw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");

                tw.WriteStartElement("Signature");

                tw.WriteElementString("Title", signatureName);
                tw.WriteElementString("Creator", creatorName);
                // The date text follows the current culture's short date format.
                tw.WriteElementString("Date", DateTime.Now.ToShortDateString());
                tw.WriteElementString("Version", "1.0.0");
                tw.WriteElementString("TraceCount", traceCount.ToString());

                tw.WriteStartElement("ExtensionTraces");
                foreach (string extensionTrace in extensionTraces)
                    tw.WriteElementString("ExtensionTrace", extensionTrace);
                tw.WriteEndElement();

                tw.WriteStartElement("KeywordTraces");
                foreach (string keywordTrace in keywordTraces)
                    tw.WriteElementString("KeywordTrace", keywordTrace);
                tw.WriteEndElement();

                tw.WriteStartElement("FileTraces");
                foreach (string fileTrace in fileTraces)
                    tw.WriteElementString("FileTrace", createHash(fileTrace));
                tw.WriteEndElement();

                // Closes the Signature root element opened before the header fields.
                tw.WriteEndElement();
                tw.Flush();
                tw.Close();
            }
        }

        //create SHA1 hash of file, prefixed with the file length
        private string createHash(string fileName)
        {
            SHA1 sha1 = SHA1.Create();
            FileInfo info = new FileInfo(fileName);
            // A 1024-byte file starts as "1024|" and then gets 40 hex characters for the 20-byte
            // SHA-1 hash.
            string lengthPrefix = info.Length + "|";
            StringBuilder sb = new StringBuilder(lengthPrefix);

            using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                byte[] hash = sha1.ComputeHash(fs);
                // Each byte becomes two lowercase hex digits, so 10 becomes "0a".
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2").ToLower());
            }

            return sb.ToString();
        }
    }
}
