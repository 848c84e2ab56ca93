/*
 * Gathers details about one file for display: name, path, size, timestamps, attributes, owner, MD5
 * hash, MIME type and signature-based type guesses. Every method is static, takes a path and works
 * on its own, and the class holds no fields, so the calls can come in any order. The two signature
 * methods drive TrIDLib in a fixed sequence: load definitions, submit the file, analyze, then read
 * results by index. Both methods repeat that whole sequence on each call. Several failures come
 * back as placeholder text such as "Unknown" or "None (Scan Error)" instead of exceptions, but the
 * plain FileInfo getters do no catching of their own.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Collections;
using Ionic.Zip;
using System.Security.Cryptography;
using System.Text;

namespace EduSweep_2.Backends
{
    class FileScanner
    {
        /// <summary>
        /// Binding to urlmon's FindMimeFromData; SizeParamIndex = 3 ties the marshalled buffer
        /// length to cbSize, and the MIME string it returns through ppwzMimeOut is allocated by the
        /// callee, so the caller must free it with FreeCoTaskMem.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"urlmon.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true, SetLastError = false)]
        static extern int FindMimeFromData(
            IntPtr pBC,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pwzUrl,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeParamIndex = 3)]
            byte[] pBuffer,
            int cbSize,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pwzMimeProposed,
            int dwMimeFlags,
            out IntPtr ppwzMimeOut,
            int dwReserved
            );

        /// <summary>
        /// Returns only the last path segment, for example "C:\Data\Report.PDF" gives "Report.PDF".
        /// </summary>
        public static string getFileName(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.Name;
        }

        /// <summary>
        /// Resolves relative paths against the current working directory, so the result is always
        /// absolute.
        /// </summary>
        public static string getFilePath(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.FullName;
        }

        /// <summary>
        /// Picks the single extension with the highest match value; a result with no extension text
        /// is reported as "Unknown", and "Unknown (Scan Error)" means analysis returned zero or
        /// less.
        /// </summary>
        public static string getTrIDFileExtension(string filePath)
        {
            string signatureExtension = "";
            string bestExtension = "";
            int signatureMatchPercent = 0;
            ArrayList sigMatches = new ArrayList();

            // Definitions are loaded and the file submitted before Analyze on every call, because
            // the results read below belong to the last analyzed file.
            TrIDLib.TrID_LoadDefsPack(Application.StartupPath + "\\Signatures\\");
            TrIDLib.TrID_SubmitFileA(filePath);
            int retVal = TrIDLib.TrID_Analyze();

            if (retVal > 0)
            {
                // Get unknown file / no match for file.
                int i = TrIDLib.TrID_GetInfoNET(1, 0, ref signatureExtension);
                if (i > 0)
                {
                    // Result indexes run from 1 to the count, not from 0; the code reads info code
                    // 3 as the extension and code 4 as the match value.
                    for (int x = 1; x <= i; x++)
                    {
                        string[] sigMatch = new string[2];
                        TrIDLib.TrID_GetInfoNET(3, x, ref signatureExtension);

                        if (signatureExtension.Length > 0)
                        {
                            sigMatch[0] = "." + signatureExtension.ToLower();
                        }
                        else
                            sigMatch[0] = "Unknown";

                        retVal = TrIDLib.TrID_GetInfoNET(4, x, ref signatureExtension);
                        sigMatch[1] = retVal.ToString();
                        sigMatches.Add(sigMatch);
                    }

                    foreach (string[] match in sigMatches)
                    {
                        // The comparison is strictly greater, so ties keep the earlier entry:
                        // (".exe", 70) then (".dll", 70) yields ".exe"; if no value exceeds 0 the
                        // result stays an empty string.
                        if (int.Parse(match[1]) > signatureMatchPercent)
                        {
                            signatureMatchPercent = int.Parse(match[1]);
                            bestExtension = match[0];
                        }
                    }

                    return bestExtension;
                }
                else
                {
                    return "Unknown";
                }
            }
            else
            {
                return "Unknown (Scan Error)";
            }
        }

        /// <summary>
        /// Builds one ListViewItem per match, with the type name as text and a share-of-total
        /// percentage as its subitem; an analysis error or zero matches gives an empty list.
        /// </summary>
        public static ArrayList getTrIDFileTypes(string filePath)
        {
            string signatureName = "";
            double signatureMatchPercent;
            int totalPercentage = 0;
            ArrayList fileTypes = new ArrayList();

            TrIDLib.TrID_LoadDefsPack(Application.StartupPath + "\\Signatures\\");
            TrIDLib.TrID_SubmitFileA(filePath);
            int retVal = TrIDLib.TrID_Analyze();

            if (retVal > 0)
            {
                // Get unknown file / no match for file.
                int i = TrIDLib.TrID_GetInfoNET(1, 0, ref signatureName);
                if (i > 0)
                {
                    int x;

                    // Work out the total percentage of sig matches.
                    for (x = 1; x <= i; x++)
                    {
                        // The first pass sums every match value so the second pass can express
                        // each one as a share of that sum.
                        totalPercentage += TrIDLib.TrID_GetInfoNET(4, x, ref signatureName);
                    }

                    for (x = 1; x <= i; x++)
                    {
                        ListViewItem fileType = new ListViewItem();

                        TrIDLib.TrID_GetInfoNET(2, x, ref signatureName);
                        fileType.Text = signatureName;

                        ListViewItem.ListViewSubItem percentageMatch = new ListViewItem.ListViewSubItem();
                        signatureMatchPercent = TrIDLib.TrID_GetInfoNET(4, x, ref signatureName);
                        // Example: values 60 and 20 sum to 80, giving 60 * 100 / 80 = 75 and 25,
                        // shown as "75%" and "25%" after rounding to one decimal.
                        double percent = (signatureMatchPercent * 100) / totalPercentage;
                        double percentageRounded = Math.Round(percent, 1);
                        percentageMatch.Text = percentageRounded + "%";

                        fileType.SubItems.Add(percentageMatch);

                        fileTypes.Add(fileType);
                    }

                    return fileTypes;
                }
            }

            return fileTypes;
        }

        /// <summary>
        /// Lowercased and including the leading dot, for example "Report.PDF" gives ".pdf"; a name
        /// without an extension gives an empty string.
        /// </summary>
        public static string getFileExtension(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.Extension.ToLower();
        }

        /// <summary>
        /// The attribute flags are returned as the enum's text, such as "ReadOnly, Archive".
        /// </summary>
        public static string getFileAttributes(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            if (fInfo.Attributes.ToString() == "False")
            {
                return "None";
            }

            return fInfo.Attributes.ToString();
        }

        /// <summary>
        /// Local time in the current culture's long date and long time formats, joined by " at ";
        /// the modified and access getters below follow the same format.
        /// </summary>
        public static string getFileCreationDateTime(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.CreationTime.ToLongDateString() + " at " + fInfo.CreationTime.ToLongTimeString();
        }

        public static string getFileModifiedDateTime(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.LastWriteTime.ToLongDateString() + " at " + fInfo.LastWriteTime.ToLongTimeString();
        }

        public static string getFileAccessDateTime(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.LastAccessTime.ToLongDateString() + " at " + fInfo.LastAccessTime.ToLongTimeString();
        }

        public static long getFileSizeInBytes(string filePath)
        {
            FileInfo fInfo = new FileInfo(filePath);
            return fInfo.Length;
        }

        public static string getRootLocation(string filePath)
        {
            var uri = new Uri("file://" + filePath);
            if (uri.Host != string.Empty)
            {
                return uri.Host;
            }

            return Environment.MachineName;
        }

        /// <summary>
        /// Reads the owner through WMI's security descriptor as "Domain\Name"; "None" stays when
        /// any level of the result is missing.
        /// </summary>
        public static string getFileOwnerWMI(string filePath)
        {
            string fileOwner = "None";

            try
            {
                // The path is placed inside single quotes in the WMI object path, so its
                // backslashes and quotes are escaped with a backslash.
                ManagementObject f = new ManagementObject(@"Win32_LogicalFileSecuritySetting.path='" + filePath.Replace(@"\", @"\\").Replace("'", @"\'") + "'");
                ManagementBaseObject outPar = f.InvokeMethod("GetSecurityDescriptor", null, null);

                if (outPar != null)
                {
                    // Each nested WMI object is checked with an "as" cast and a null test, so a
                    // missing descriptor or owner leaves the default instead of throwing.
                    ManagementBaseObject descriptor = outPar.Properties["Descriptor"].Value as ManagementBaseObject;

                    if (descriptor != null)
                    {
                        ManagementBaseObject owner = descriptor.Properties["Owner"].Value as ManagementBaseObject;

                        if (owner != null)
                        {
                            fileOwner = owner.Properties["Domain"].Value + @"\" + owner.Properties["Name"].Value;
                        }
                    }
                }

            }
            catch {
                // Any failure, including a path WMI cannot resolve or access being denied, is
                // reported as this text rather than passed on.
                fileOwner = "None (Scan Error)";
            }

            return fileOwner;
        }

        /// <summary>
        /// Returns the 16-byte MD5 digest as 32 uppercase hex characters; when the file cannot be
        /// opened or read, the exception's message is returned in its place.
        /// </summary>
        public static string getMD5Hash(string fileName)
        {
            string retMD5;
            MD5CryptoServiceProvider cryptoHandler;

            cryptoHandler = new MD5CryptoServiceProvider();
            StringBuilder sb = new StringBuilder();

            try
            {
                using (FileStream fileData = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    foreach (byte b in cryptoHandler.ComputeHash(fileData))
                    {
                        sb.Append(b.ToString("x2").ToLower());
                    }
                }
                // The bytes are appended as lowercase hex and the whole string is then uppercased,
                // so the final digits are always uppercase.
                retMD5 = sb.ToString().ToUpper();
            }
            catch (Exception ex)
            {
                retMD5 = ex.Message;
            }

            return retMD5;
        }

        /// <summary>
        /// Sniffs the MIME type from the first bytes of the file plus its path; missing or empty
        /// files, and any read or lookup failure, give "application/unknown".
        /// </summary>
        public static string getMIMEType(string filePath)
        {
            const string ret = "application/unknown";

            FileInfo fInfo = new FileInfo(filePath);
            if (fInfo.Exists && fInfo.Length > 0)
            {
                int readSize;
                // At most 0x1000 (4096) bytes are read: a 10,000-byte file sends 4096, a 300-byte
                // file sends all 300.
                if (fInfo.Length > (0x00001000) || fInfo.Length < 0)
                    readSize = 0x00001000;
                else
                    readSize = (int)fInfo.Length;

                FileStream fs;
                byte[] tmpByte;

                try
                {
                    fs = File.OpenRead(filePath);
                    tmpByte = new byte[readSize];
                    fs.Read(tmpByte, 0, readSize);
                    fs.Close();

                    IntPtr mimeType;
                    // A nonzero HRESULT is turned into an exception so the catch below returns the
                    // fallback type.
                    int retInt = FindMimeFromData(IntPtr.Zero, filePath, tmpByte, readSize, null, 0, out mimeType, 0);
                    if (retInt != 0)
                        throw System.Runtime.InteropServices.Marshal.GetExceptionForHR(retInt);

                    string retString = System.Runtime.InteropServices.Marshal.PtrToStringUni(mimeType);
                    // The native string is copied into a managed string first and only then freed,
                    // since it must not be read after FreeCoTaskMem.
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(mimeType);

                    return retString;
                }
                catch
                {
                    return ret;
                }
            }

            return ret;
        }
    }
}
