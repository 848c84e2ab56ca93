/*
 * Moves a file into the Quarantine folder under the application's startup directory and records
 * its origin in a matching XML file. The target name is first made unique, and the size is read
 * while the file is still in place. The file is then copied and the original deleted. The record
 * is written only when the original path no longer exists.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace EduSweep_2.Backends
{
    class Quarantine
    {
        /// <summary>
        /// Returns true only when the source is gone afterwards; the XML record is named after the
        /// quarantined copy plus ".xml" and stores the original name, folder, time, user and size.
        /// Copy and delete failures are shown in a message box rather than thrown.
        /// </summary>
        public static bool moveFileToQuarantine(string fileName, string location)
        {
            string path = Path.Combine(location, fileName);
            string newFilename = getUniqueFilename(fileName, path);
            // The size must be read here, before the copy and delete, because the source path is
            // expected to be gone by the time the record is written.
            string fileSize = Utils.getDynamicFileSize(path);

            try {
                File.Copy(path, Application.StartupPath + "\\Quarantine\\" + newFilename);
                File.Delete(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The file could not be moved to quarantine." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }


            if (!File.Exists(path))
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(Application.StartupPath + "\\Quarantine\\" + newFilename + ".xml", Encoding.UTF8);

                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xmlWriter.WriteStartElement("Quarantine");

                xmlWriter.WriteElementString("Filename", fileName);
                xmlWriter.WriteElementString("Location", location);
                xmlWriter.WriteElementString("DateAdded", DateTime.Now.ToString());
                xmlWriter.WriteElementString("AddedBy", Environment.UserName);
                xmlWriter.WriteElementString("Size", fileSize);

                xmlWriter.WriteEndElement();

                xmlWriter.Flush();
                xmlWriter.Close();

                return true;
            }

            return false;


        }

        /// <summary>
        /// Keeps the name when the Quarantine folder has no file by that name; otherwise it inserts
        /// the lowest free counter before the extension, so "report.txt" becomes "report1.txt",
        /// then "report2.txt". Only the last dot counts, so "a.tar.gz" becomes "a.tar1.gz".
        /// </summary>
        private static string getUniqueFilename(string fileName, string fullPath)
        {
            int count = 0;
            if (File.Exists(Application.StartupPath + "\\Quarantine\\" + fileName))
            {
                var fileInfo = new FileInfo(fullPath);
                string fileNameBase;
                string newFullPath = null;

                // The counter goes between the base name and the extension.
                if (!String.IsNullOrEmpty(fileInfo.Extension))
                    fileNameBase = fileInfo.Name.Substring(0, fileInfo.Name.LastIndexOf('.'));
                else
                    fileNameBase = fileInfo.Name;

                do
                {
                    count++;
                    fileName = fileNameBase + count + fileInfo.Extension;
                    newFullPath = Application.StartupPath + "\\Quarantine\\" + fileName;
                }
                while (File.Exists(newFullPath));
            }

            return fileName;
        }

    }
}
