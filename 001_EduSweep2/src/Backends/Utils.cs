using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace EduSweep_2.Backends
{
    class Utils
    {
        const long NSPerSecond = 10000000;

        /// <summary>
        /// This will verify that the key folders exist and create them if they are missing.
        /// </summary>
        public static void repairKeyFolders()
        {
            ArrayList keyFolders = new ArrayList() { "Quarantine", "Signatures", "Reports", "Tasks" };

            foreach (string folderName in keyFolders)
            {
                // Each missing folder is created on its own, and a failure is reported without
                // stopping the checks on the remaining folders.
                if (!Directory.Exists(Application.StartupPath + "\\" + folderName))
                {
                    try
                    {
                        Directory.CreateDirectory(Application.StartupPath + "\\" + folderName);
                        MessageBox.Show("A key program folder was missing and was created." + Environment.NewLine + "Detail: The repaired folder was \"" + folderName + "\"", "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("A key program folder was missing and could not be created." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
            }


            // The repo subfolder is always created here, even when Signatures already existed;
            // CreateDirectory does nothing if the folder is already there.
            try
            {
                Directory.CreateDirectory(Application.StartupPath + "\\Signatures\\repo");
            }
            catch (Exception ex)
            {
                MessageBox.Show("A key program folder was missing and could not be created." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }


        /// <summary>
        /// Returns the associated icon with a quarantined file.
        /// </summary>
        public static Icon getFileIcon(string fullFilePath)
        {
            // Returns null when the file is missing rather than throwing, so callers must check
            // the result.
            if (File.Exists(fullFilePath))
            {
                return Icon.ExtractAssociatedIcon(fullFilePath);
            }
            else
                return null;
        }

        /// <summary>
        /// Similar as above, but converted to a System.Drawing.Bitmap type.
        /// </summary>
        public static Bitmap getFileIconAsBitmap(string fullFilePath)
        {
            Icon ic = getFileIcon(fullFilePath);
            // A missing file gives null here too, matching getFileIcon.
            if (ic == null)
                return null;
            return ic.ToBitmap();
        }

        /// <summary>
        /// Calculates the progress percentage for simple use with progress bar controls.
        /// </summary>
        /// <param name="amountDone">Integer amount of what's completed.</param>
        /// <param name="amountToDo">Integer amount of total to be completed.</param>
        public static int calculateProgressPercentage(double amountDone, int amountToDo)
        {
            // amountToDo must be greater than zero; with zero the division gives infinity or NaN
            // and Convert.ToInt32 throws. Example: 7 done of 9 gives 77.78, which rounds to 78.
            double dPercent = ((amountDone * 100) / amountToDo);
            // Convert.ToInt32 rounds to the nearest even integer on a tie, so 12.5 becomes 12 and
            // 13.5 becomes 14.
            int iPercent = Convert.ToInt32(dPercent);
            // The result is capped at 100 but not floored, so a negative amountDone still gives a
            // negative percentage.
            if (iPercent > 100) iPercent = 100;
            return iPercent;
        }

        /// <summary>
        /// This function generates a unique file name so that two similar named files don't override each other inside of the quarantine.
        /// </summary>
        public static string getUniqueFilename(string fileName, string fullPath)
        {
            int uniqueId = 0;
            string fileNameBase = String.Empty;

            // Only the name inside the Quarantine folder is checked; fullPath supplies the base
            // name and extension for the numbered variants. A name with no clash is returned
            // unchanged.
            if (File.Exists(Application.StartupPath + "\\Quarantine\\" + fileName))
            {
                FileInfo fileInfo = new FileInfo(fullPath);

                // The extension is split off so the counter lands before it: "report.txt" becomes
                // "report1.txt", then "report2.txt", until no such file exists in the quarantine.
                if (!String.IsNullOrEmpty(fileInfo.Extension))
                    fileNameBase = fileInfo.Name.Substring(0, fileInfo.Name.LastIndexOf('.'));
                else
                    fileNameBase = fileInfo.Name;

                // The loop ends only when a free name is found, so the counter climbs by one per
                // existing clash.
                while (File.Exists(Application.StartupPath + "\\Quarantine\\" + fileName))
                {
                    uniqueId++;
                    //reconstitute the file name for the check
                    fileName = fileNameBase + uniqueId + fileInfo.Extension;
                }
            }
            return fileName;
        }

        /// <summary>
        /// Gets a user-friendly file size summary string from an input filename.
        /// </summary>
        public static string getDynamicFileSize(string fileName)
        {
            // FileInfo.Length throws if the file does not exist.
            FileInfo f = new FileInfo(fileName);
            long fileSize = f.Length;
            // Thresholds are binary units, 1024 to the power 3, 2 and 1. Example: 1,572,864 bytes
            // is 1.5 MB; anything below 1024 is shown as whole bytes.
            if (fileSize >= 1073741824)
            {
                double fileSizeGB = fileSize / (Math.Pow(1024, 3));
                return Math.Round(fileSizeGB, 2) + " GB";
            }
            else if (fileSize >= 1048576)
            {
                double fileSizeMB = fileSize / (Math.Pow(1024, 2));
                return Math.Round(fileSizeMB, 2) + " MB";
            }
            else if (fileSize >= 1024)
            {
                double fileSizeKB = fileSize / (Math.Pow(1024, 1));
                return Math.Round(fileSizeKB, 2) + " KB";
            }
            else return fileSize + " bytes";
        }
        /// <summary>
        /// Gets a user-friendly file size summary string from an long input of file size in bytes.
        /// </summary>
        public static string getDynamicFileSize(long sizeInBytes)
        {
            // Same scale as the file-based overload, but it works from a size already known, so it
            // needs no file access.
            if (sizeInBytes >= 1073741824)
            {
                double fileSizeGB = sizeInBytes / (Math.Pow(1024, 3));
                return Math.Round(fileSizeGB, 2) + " GB";
            }
            else if (sizeInBytes >= 1048576)
            {
                double fileSizeMB = sizeInBytes / (Math.Pow(1024, 2));
                return Math.Round(fileSizeMB, 2) + " MB";
            }
            else if (sizeInBytes >= 1024)
            {
                double fileSizeKB = sizeInBytes / (Math.Pow(1024, 1));
                return Math.Round(fileSizeKB, 2) + " KB";
            }
            else return sizeInBytes + " bytes";
        }


        /// <summary>
        /// This will cleanup the quarantined files older than the configured setting.
        /// </summary>
        public static void cleanupQuarantine()
        {
            if (Properties.Settings.Default.QuarantineCleanupEnabled)
            {
                DirectoryInfo quarDI = new DirectoryInfo(Application.StartupPath + "\\Quarantine");
                // The age limit is counted in ticks so it can be compared with the TimeSpan
                // directly. Example: 30 days times 864,000,000,000 ticks per day gives
                // 25,920,000,000,000 ticks.
                long fileLimit = Properties.Settings.Default.MaximumQuarantineAge * TimeSpan.TicksPerDay;
                foreach (FileInfo file in quarDI.GetFiles())
                {
                    // The .xml files are the companions of quarantined files; they are skipped
                    // here and removed together with the file they belong to.
                    if (file.Extension != ".xml")
                    {
                        // Age is measured from the creation time, not from the last write.
                        TimeSpan ts = DateTime.Now.Subtract(file.CreationTime);
                        if (ts.Ticks > fileLimit)
                        {
                            try
                            {
                                // Errors are swallowed so a single locked or missing file does not
                                // stop the rest of the cleanup; if the first delete fails, its
                                // .xml companion is kept as well.
                                File.Delete(file.FullName);
                                File.Delete(file.FullName + ".xml");
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// This will cleanup the old Report files older than the configured setting.
        /// </summary>
        public static void cleanupReports()
        {
            if (Properties.Settings.Default.ReportCleanupEnabled)
            {
                DirectoryInfo reportsDI = new DirectoryInfo(Application.StartupPath + "\\Reports");
                long fileLimit = Properties.Settings.Default.MaximumReportAge * TimeSpan.TicksPerDay;
                // Only .html reports are considered; other files in the Reports folder are never
                // removed.
                foreach (FileInfo file in reportsDI.GetFiles("*.html"))
                {
                    TimeSpan ts = DateTime.Now.Subtract(file.CreationTime);
                    if (ts.Ticks > fileLimit)
                    {
                        try
                        {
                            File.Delete(file.FullName);
                        }
                        catch (Exception) { }
                    }
                }
            }
        }


        /// <summary>
        /// This will launch a user-specified URL in the default web browser.
        /// </summary>
        /// <param name="URLToLaunch">URL to launch in the default web browser.</param>
        public static void launchWebBrowser(string URLToLaunch)
        {
            try
            {
                // Process.Start hands the string to the shell, which opens it with whatever
                // program is registered for it.
                System.Diagnostics.Process.Start(URLToLaunch);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The default web browser could not be launched." + Environment.NewLine + "Detail: " + ex.Message, "Web Browser", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// This will return the MD5 hash sum of a file in string format.
        /// </summary>
        /// <param name="fileName">The file to obtain the MD5 hash sum of.</param>
        public static string getMD5SumFromFile(string fileName)
        {
            var md5 = System.Security.Cryptography.MD5.Create();
            var hashBuilder = new System.Text.StringBuilder();

            using (var fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                foreach (byte b in md5.ComputeHash(fileStream))
                    hashBuilder.Append(b.ToString("x2").ToLower());
            return hashBuilder.ToString();
        }


    }
}
