/*
 * Checks an online repository for a newer program version and changed signature files, and
 * downloads the files that are needed. The constructor does all the checking at once. It
 * configures the WebClient proxy, picks which of two repository addresses to try first, and
 * fetches programversion.xml and signatureindex.xml into Signatures\repo. Only if both files
 * arrive does it compare them with local state. The results stay in fields that downloadUpdates,
 * getAvailableSignatureUpdates and getRemoteProgramVersion read later, so callers must use the
 * same instance after construction.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using EduSweep_2.Properties;
using Ionic.Zip;

namespace EduSweep_2.Backends
{
    class Updates
    {
        /// <summary>
        /// Set only by the constructor, and true when TrIDDefs.TRD is missing or older than a week.
        /// </summary>
        bool tridSignatureUpdateAvailable = false;
        /// <summary>
        /// Holds string arrays laid out as name, release date, file name, MD5, status, where status
        /// is "New" or "Update". Only entries that differ from the local files are added.
        /// </summary>
        readonly ArrayList availableSignatureUpdates = new ArrayList();
        readonly WebClient downloader = new WebClient();
        /// <summary>
        /// Stays empty unless the repository lists a version above the running one.
        /// </summary>
        string remoteProgramVersion = string.Empty;
        /// <summary>
        /// setRepositoryAddresses fills these from settings. checkOnlineRepository may replace the
        /// primary with the secondary, and later downloads use whatever value the primary then
        /// holds.
        /// </summary>
        string primaryRepositoryAddress = string.Empty;
        string secondaryRepositoryAddress = string.Empty;

        /// <summary>
        /// All network calls run here synchronously and may show message boxes. If neither
        /// repository answers, nothing is compared and the object reports no updates.
        /// </summary>
        public Updates()
        {
            this.setWebClientProxy();
            this.setRepositoryAddresses();

            if (this.checkOnlineRepository())
            {
                this.checkForProgramUpdate();
                this.checkForSignatureUpdates();
                tridSignatureUpdateAvailable = this.checkForTridSignatureUpdates();
            }
        }

        /// <summary>
        /// With automatic setup, the WebClient keeps its default proxy and sends the logged-on
        /// user's credentials. Otherwise a proxy is built from the stored address, port and
        /// account. If the stored address is not a valid URI, the exception is swallowed and no
        /// proxy is assigned.
        /// </summary>
        void setWebClientProxy()
        {
            if (Settings.Default.ProxyAutoSetup)
                downloader.Credentials = CredentialCache.DefaultNetworkCredentials;
            else
            {
                try
                {
                    WebProxy proxy = new WebProxy(Settings.Default.ProxyAddress, Settings.Default.ProxyPort);
                    proxy.Credentials = new NetworkCredential(Settings.Default.ProxyUsername, Settings.Default.ProxyPassword, Settings.Default.ProxyDomain);
                    downloader.Proxy = proxy;
                }
                catch (UriFormatException) { }
            }
        }

        void setRepositoryAddresses()
        {
            var rnd = new Random();
            // Next(0, 2) returns 0 or 1, so each configured path is tried first about half the
            // time.
            int x = rnd.Next(0, 2);

            if (x == 0)
            {
                primaryRepositoryAddress = Settings.Default.RepositoryPath;
                secondaryRepositoryAddress = Settings.Default.BackupRepositoryPath;
            }
            else
            {
                primaryRepositoryAddress = Settings.Default.BackupRepositoryPath;
                secondaryRepositoryAddress = Settings.Default.RepositoryPath;
            }
        }

        /// <summary>
        /// Returns true only when both index files exist locally after the attempt. A failure on
        /// either primary download sends control to the secondary, which fetches both files again.
        /// If that also fails, false is returned.
        /// </summary>
        bool checkOnlineRepository()
        {
            // Old copies are removed first, so the existence check at the end can pass only on
            // files fetched in this run.
            try
            {
                //Check if the files exist, and delete them if they do:
                if (File.Exists(Application.StartupPath + @"\Signatures\repo\programversion.xml"))
                    File.Delete(Application.StartupPath + @"\Signatures\repo\programversion.xml");
                if (File.Exists(Application.StartupPath + @"\Signatures\repo\signatureindex.xml"))
                    File.Delete(Application.StartupPath + @"\Signatures\repo\signatureindex.xml");

                //Request update information from the repository:
                downloader.DownloadFile(new Uri(primaryRepositoryAddress + "/programversion.xml"), Application.StartupPath + @"\Signatures\repo\programversion.xml");
                downloader.DownloadFile(new Uri(primaryRepositoryAddress + "/signatureindex.xml"), Application.StartupPath + @"\Signatures\repo\signatureindex.xml");
            }
            catch (Exception ex)
            {
                try
                {
                    downloader.DownloadFile(new Uri(secondaryRepositoryAddress + "/programversion.xml"), Application.StartupPath + @"\Signatures\repo\programversion.xml");
                    downloader.DownloadFile(new Uri(secondaryRepositoryAddress + "/signatureindex.xml"), Application.StartupPath + @"\Signatures\repo\signatureindex.xml");

                    //The signature files are fetched from the repository that answered:
                    primaryRepositoryAddress = secondaryRepositoryAddress;
                }
                catch
                {
                    // ex is the primary repository's exception, and the secondary's error is
                    // discarded.
                    MessageBox.Show("Unable to contact the primary and secondary update servers." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (File.Exists(Application.StartupPath + @"\Signatures\repo\signatureindex.xml") &&
                File.Exists(Application.StartupPath + @"\Signatures\repo\programversion.xml"))
                return true;

            return false;
        }

        /// <summary>
        /// If several Program elements exist, the last one decides the result, because each pass
        /// overwrites remoteProgramVersion. Both strings are parsed as System.Version and compared
        /// component by component, so "2.1.0" beats "2.0.9". An equal or lower version clears the
        /// field.
        /// </summary>
        void checkForProgramUpdate()
        {
            XDocument repositoryProgramIndex = null;

            //Open the XML document:
            try
            {
                repositoryProgramIndex = XDocument.Load(Application.StartupPath + @"\Signatures\repo\programversion.xml");
            }
            catch { }

            if (repositoryProgramIndex != null)
            {
                var programInformation = from repoIndexInformation in repositoryProgramIndex.Descendants("Program")
                                         select new
                                         {
                                             version = repoIndexInformation.Element("Version").Value,
                                             releaseType = repoIndexInformation.Element("ReleaseType").Value
                                         };

                foreach (var program in programInformation)
                {
                    Version remoteVersion = new Version(program.version);
                    Version localVersion = new Version(Application.ProductVersion);

                    if (remoteVersion > localVersion)
                        remoteProgramVersion = program.version;
                    else
                        remoteProgramVersion = string.Empty;
                }
            }
        }

        /// <summary>
        /// Each listed signature is checked against the local copy resolved from its FileName. A
        /// present file whose MD5 differs, compared case-insensitively, becomes "Update". A missing
        /// file becomes "New", and a matching one is left out. Names that resolve outside the
        /// Signatures folder are skipped entirely.
        /// </summary>
        void checkForSignatureUpdates()
        {
            ArrayList tempList = new ArrayList();
            XDocument repositorySignatureIndex = null;

            //Open the XML document:
            try
            {
                repositorySignatureIndex = XDocument.Load(Application.StartupPath + @"\Signatures\repo\signatureindex.xml");
            }
            catch { }

            if (repositorySignatureIndex != null)
            {
                //Get a list of the available files:
                var signatureInformation = from repoIndexInformation in repositorySignatureIndex.Descendants("Signature")
                                           select new
                                           {
                                               name = repoIndexInformation.Element("Name").Value,
                                               releaseDate = repoIndexInformation.Element("ReleaseDate").Value,
                                               fileName = repoIndexInformation.Element("FileName").Value,
                                               MD5 = repoIndexInformation.Element("MD5").Value
                                           };

                //Add the available signatures to the list above:
                foreach (var info in signatureInformation)
                {
                    // The fifth slot holds the status filled in below.
                    String[] arr = new String[] { info.name, info.releaseDate, info.fileName, info.MD5, "" };                    
                    tempList.Add(arr);
                }

                //Loop through the list to check if signatures need to be updated:
                foreach (String[] fileInformation in tempList)
                {
                    string signaturePath = getSignatureFilePath(fileInformation[2]);
                    if (signaturePath == null)
                        continue;

                    if (File.Exists(signaturePath))
                    {
                        if (fileInformation[3].ToLower() != Utils.getMD5SumFromFile(signaturePath).ToLower())
                        {
                            availableSignatureUpdates.Add(fileInformation);
                            // The status is written after Add, which still works because the list
                            // stores the same array reference.
                            fileInformation[4] = "Update";
                        }
                    }
                    else
                    {
                        availableSignatureUpdates.Add(fileInformation);
                        fileInformation[4] = "New";
                    }
                }
            }
        }

        /// <summary>
        /// A missing definitions file counts as needing an update.
        /// </summary>
        bool checkForTridSignatureUpdates()
        {
            if (!File.Exists(Application.StartupPath + @"\Signatures\TrIDDefs.TRD"))
                return true;

            FileInfo tridSignatures = new FileInfo(Application.StartupPath + @"\Signatures\TrIDDefs.TRD");
            // TimeSpan ticks are 100 nanoseconds each, so the threshold below equals 604,800
            // seconds, and the comparison is strictly greater than.
            TimeSpan timespan = DateTime.Now.Subtract(tridSignatures.LastWriteTime);

            //If the signatures are over a week old, mark them as requiring update:
            if (timespan.Ticks > 6048000000000)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Uses the state gathered by the constructor, so if it found nothing, neither download
        /// runs.
        /// </summary>
        public void downloadUpdates()
        {
            if(availableSignatureUpdates.Count > 0)
                downloadSignatureFiles();
            if (tridSignatureUpdateAvailable)
                downloadTridSignatureFiles();
        }

        /// <summary>
        /// Each listed file is deleted and fetched again from the repository that answered in
        /// checkOnlineRepository. A failure on one file shows its message and the loop moves to the
        /// next, so one bad download doesn't stop the rest.
        /// </summary>
        public void downloadSignatureFiles()
        {
            foreach (String[] fileInformation in availableSignatureUpdates)
            {
                try
                {
                    string signaturePath = getSignatureFilePath(fileInformation[2]);
                    if (signaturePath == null)
                        continue;

                    if (File.Exists(signaturePath))
                    {
                        try
                        {
                            // A failed delete is ignored, and the download below still tries to
                            // write to the same path.
                            File.Delete(signaturePath);
                        }
                        catch { }
                    }

                    downloader.DownloadFile(new Uri(primaryRepositoryAddress + "/" + fileInformation[2]), signaturePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("The signature " + fileInformation[0] + " could not be downloaded." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Downloads the zip from the TridDefinitionsPath setting into the Signatures folder,
        /// extracts its entries there over older copies and then deletes the zip. Any failure in
        /// download or extraction shows one message and skips deleting the zip.
        /// </summary>
        public void downloadTridSignatureFiles()
        {
            if (File.Exists(Application.StartupPath + @"\Signatures\triddefs.zip"))
            {
                try
                {
                    File.Delete(Application.StartupPath + @"\Signatures\triddefs.zip");
                }
                catch { }
            }

            try
            {
                downloader.DownloadFile(new Uri(Settings.Default.TridDefinitionsPath), Application.StartupPath + @"\Signatures\triddefs.zip");

                using (ZipFile zip = ZipFile.Read(Application.StartupPath + @"\Signatures\triddefs.zip"))
                {
                    foreach (ZipEntry file in zip)
                    {
                        // Entries whose names resolve outside the Signatures folder are not
                        // extracted.
                        if (getSignatureFilePath(file.FileName) != null)
                            file.Extract(Application.StartupPath + @"\Signatures", ExtractExistingFileAction.OverwriteSilently);
                    }
                }

                File.Delete(Application.StartupPath + @"\Signatures\triddefs.zip");
            }
            catch (Exception ex)
            {
                MessageBox.Show("The file identification signatures could not be downloaded." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds one ListViewItem per pending update, with columns for name, release date and
        /// status. When the file identification signatures need updating, it adds one more row for
        /// them, dated today.
        /// </summary>
        public ArrayList getAvailableSignatureUpdates()
        {
            ArrayList availableSignatureList = new ArrayList();

            foreach (String[] fileInformation in availableSignatureUpdates)
            {
                ListViewItem lvItem = new ListViewItem() { Text = fileInformation[0] };
                ListViewItem.ListViewSubItem releaseDate = new ListViewItem.ListViewSubItem() { Text = fileInformation[1] };
                ListViewItem.ListViewSubItem status = new ListViewItem.ListViewSubItem() { Text = fileInformation[4] };

                lvItem.SubItems.Add(releaseDate);
                lvItem.SubItems.Add(status);

                availableSignatureList.Add(lvItem);
            }

            if (tridSignatureUpdateAvailable)
            {
                ListViewItem lvItem = new ListViewItem() { Text = "File Identification Signatures" };
                ListViewItem.ListViewSubItem releaseDate = new ListViewItem.ListViewSubItem() { Text = DateTime.Now.ToShortDateString() };
                ListViewItem.ListViewSubItem status = new ListViewItem.ListViewSubItem() { Text = "Update" };

                lvItem.SubItems.Add(releaseDate);
                lvItem.SubItems.Add(status);

                availableSignatureList.Add(lvItem);
            }

            return availableSignatureList;
        }

        /// <summary>
        /// Empty when no newer version was found or the repository could not be read.
        /// </summary>
        public String getRemoteProgramVersion()
        {
            return remoteProgramVersion;
        }

        /// <summary>
        /// Combines fileName with the full Signatures folder path and returns the result only if it
        /// lies strictly inside that folder, compared case-insensitively. For example,
        /// "..\other.xml" resolves to the parent folder and gives null. An empty name resolves to
        /// the folder itself and also gives null, as do names that GetFullPath rejects.
        /// </summary>
        private static string getSignatureFilePath(string fileName)
        {
            try
            {
                string basePath = Path.GetFullPath(Application.StartupPath + @"\Signatures\");
                string fullPath = Path.GetFullPath(basePath + fileName);
                if (fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    return fullPath;
            }
            catch (Exception) { }
            return null;
        }
    }
}
