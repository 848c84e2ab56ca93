/*
 * Reads the XML signature files in the Signatures folder next to the executable. getSignatures
 * scans every file there and returns one string array per Signature element for display. getTraces
 * loads one named file and returns its extension, keyword and file traces as three lists. Both
 * methods parse with LINQ to XML, read the folder fresh on every call and share no state.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace EduSweep_2.Backends
{
    class Signatures
    {
        /// <summary>
        /// Files that fail to load as XML are skipped silently, so the result holds only readable
        /// ones, and an empty folder gives an empty list. Each array is ordered title, version,
        /// traceCount, creator, which differs from the element order read below, so callers must
        /// index by this layout.
        /// </summary>
        public static ArrayList getSignatures()
        {
            ArrayList signatures = new ArrayList();

            String[] files = Directory.GetFiles(Application.StartupPath + @"\Signatures");

            foreach (String file in files)
            {
                XDocument signatureDoc = null;

                try
                {
                    signatureDoc = XDocument.Load(file);
                }
                catch { }

                if (signatureDoc != null)
                {
                    // Descendants matches Signature elements at any depth, so a file that holds
                    // two of them adds two arrays.
                    var information = from signature in signatureDoc.Descendants("Signature")
                                             select new
                                             {
                                                 title = signature.Element("Title").Value,
                                                 creator = signature.Element("Creator").Value,
                                                 version = signature.Element("Version").Value,
                                                 traceCount = signature.Element("TraceCount").Value
                                             };

                    foreach (var signature in information)
                    {
                        String[] arr = new String[] { signature.title, signature.version, signature.traceCount, signature.creator };
                        signatures.Add(arr);
                    }
                }
            }

            return signatures;
        }

        /// <summary>
        /// signatureName is the file name without its extension, and ".xml" is appended here. The
        /// result always holds three ArrayLists in the fixed order given in the comment below. If
        /// loading fails, the error is shown and all three lists come back empty rather than null.
        /// </summary>
        public static ArrayList getTraces(String signatureName)
        {
            //[1] Extension Traces, [2] Keyword Traces, [3] File Traces
            ArrayList extensionTraces = new ArrayList();
            ArrayList keywordTraces = new ArrayList();
            ArrayList fileTraces = new ArrayList();
            XDocument signatureDoc = null;

            try
            {
                signatureDoc = XDocument.Load(Application.StartupPath + @"\Signatures\" + signatureName + ".xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("The signature's traces could not be loaded." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (signatureDoc != null)
            {
                //Extension Traces:
                var extensions = from trace in signatureDoc.Descendants("ExtensionTrace")
                                 select new
                                 {
                                     Extension = trace.Value
                                 };

                foreach (var trace in extensions)
                {
                    extensionTraces.Add(trace.Extension);
                }

                //Keyword Traces:
                var keywords = from trace in signatureDoc.Descendants("KeywordTrace")
                               select new
                               {
                                   Keyword = trace.Value
                               };

                foreach (var trace in keywords)
                {
                    keywordTraces.Add(trace.Keyword);
                }

                //File Traces:
                var files = from trace in signatureDoc.Descendants("FileTrace")
                            select new
                            {
                                // The FileTrace text is stored unchanged, and no format check
                                // happens here.
                                hash = trace.Value
                            };

                foreach (var trace in files)
                {
                    fileTraces.Add(trace.hash);
                }
            }

            return new ArrayList() { extensionTraces, keywordTraces, fileTraces };
        }
    }
}
