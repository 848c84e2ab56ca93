using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

namespace EduSweep_2.Backends
{
    /// <summary>
    /// Saves scan task definitions as XML files in the Tasks folder beside the executable and reads
    /// their parts back by element name.
    /// </summary>
    class ScanTasks
    {
        /// <summary>
        /// Creates a task file containing the given parameters
        /// </summary>
        /// <param name="taskName">Name of the task to be saved</param>
        /// <param name="targets">List of file/folder/drive target locations to be scanned </param>
        /// <param name="locationExclusions">The list of locations to be excluded from scanning</param>
        /// <param name="keywordExclusions">The list of path keywords to be excluded from scanning</param>
        /// <param name="extensionExclusions">The list of extensions to be excluded from scanning</param>
        /// <param name="enabledSignatures">The list of signatures to be scanned for</param>
        public static void createTask(string taskName, ArrayList targets, ArrayList locationExclusions, ArrayList keywordExclusions, ArrayList extensionExclusions, ArrayList enabledSignatures)
        {
            // The task name becomes the file name, so saving a task with an existing name
            // overwrites that task's file.
            XmlTextWriter xmlWriter = new XmlTextWriter(Application.StartupPath + "\\Tasks\\" + taskName + ".xml", Encoding.UTF8);

            xmlWriter.Formatting = Formatting.Indented;
            // Writes the XML declaration as a processing instruction so it appears at the top of
            // the file in this exact form.
            xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
            xmlWriter.WriteStartElement("Task");

            xmlWriter.WriteElementString("Title", taskName);
            xmlWriter.WriteElementString("Creator", Environment.UserName);
            xmlWriter.WriteElementString("CreationDate", DateTime.Now.ToString());
            xmlWriter.WriteElementString("LastRunDate", "Never");
            // Type is written with the task name as its value.
            xmlWriter.WriteElementString("Type", taskName);

            xmlWriter.WriteStartElement("Targets");

            foreach (string item in targets)
            {
                xmlWriter.WriteElementString("Target", item);
            }

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ExcludedLocations");

            foreach (string item in locationExclusions)
            {
                xmlWriter.WriteElementString("Exclusion", item);
            }

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ExcludedKeywords");
            foreach (string item in keywordExclusions)
            {
                xmlWriter.WriteElementString("Keyword", item);
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ExcludedExtensions");
            foreach (string item in extensionExclusions)
            {
                xmlWriter.WriteElementString("Extension", item);
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Signatures");
            foreach (string item in enabledSignatures)
            {
                xmlWriter.WriteElementString("Signature", item);
            }

            xmlWriter.WriteEndElement();

            // Closes the Task root element; the five list sections must each be closed first so
            // they stay nested inside it.
            xmlWriter.WriteEndElement();

            xmlWriter.Flush();
            xmlWriter.Close();

        }

        /// <summary>
        /// Gets the title of the given task name
        /// </summary>
        /// <param name="taskName">Name of the task to return</param>
        /// <returns>The task title</returns>
        public static string getTitle(string taskName)
        {
            string title = string.Empty;
            XDocument doc = null;

            try
            {
                doc = XDocument.Load(Application.StartupPath + "\\Tasks\\" + taskName + ".xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("The task could not be loaded because the file was not found." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            // When loading fails, an error box has already been shown and an empty title is
            // returned.
            if (doc != null)
            {
                var fileInfo =
                from taskFileInfo in doc.Descendants("Title")
                select new
                {
                    Title = taskFileInfo.Value
                };

                // Any element named Title at any depth counts; the last non-empty one wins.
                foreach (var file in fileInfo)
                {
                    if (file.Title.Length > 0)
                    {
                        title = file.Title;
                    }
                }

                return title;
            }

            return title;
        }

        /// <summary>
        /// Gets the target list for a given task
        /// </summary>
        /// <param name="taskName">Name of the task to return targets for</param>
        /// <returns>The task targets list</returns>
        public static ArrayList getTargets(string taskName)
        {
            ArrayList taskTargets = new ArrayList();

            XDocument doc = null;

            try
            {
                doc = XDocument.Load(Application.StartupPath + "\\Tasks\\" + taskName + ".xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("The task's targets could not be loaded because the file was not found." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            if (doc != null)
            {
                // Descendants matches Target at any depth, so every non-empty Target anywhere in
                // the file is returned in document order.
                var fileInfo =
                from taskFileInfo in doc.Descendants("Target")
                select new
                {
                    Path = taskFileInfo.Value
                };

                foreach (var file in fileInfo)
                {
                    if (file.Path.Length > 0)
                    {
                        taskTargets.Add(file.Path);
                    }
                }

                return taskTargets;
            }

            return taskTargets;
        }

        /// <summary>
        /// Gets the location exclusion list for a given task
        /// </summary>
        /// <param name="taskName">Name of the task to return exclusions for</param>
        /// <returns>The task exclusions list</returns>
        public static ArrayList getLocationExclusions(string taskName)
        {
            ArrayList taskExclusions = new ArrayList();

            XDocument doc = null;

            try
            {
                doc = XDocument.Load(Application.StartupPath + "\\Tasks\\" + taskName + ".xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("The task's exclusions could not be loaded because the file was not found." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            if (doc != null)
            {
                // Every Exclusion element is collected wherever it sits in the file, not only
                // those under ExcludedLocations.
                var fileInfo =
                from taskFileInfo in doc.Descendants("Exclusion")
                select new
                {
                    PathExclusion = taskFileInfo.Value
                };

                foreach (var file in fileInfo)
                {
                    if (file.PathExclusion.Length > 0)
                    {
                        taskExclusions.Add(file.PathExclusion);
                    }
                }

                return taskExclusions;
            }

            return taskExclusions;
        }

        /// <summary>
        /// Gets the signature scanlist for a given task
        /// </summary>
        /// <param name="taskName">Name of the task to return signatures for</param>
        /// <returns>The task signature list</returns>
        public static ArrayList getSignatures(string taskName)
        {
            ArrayList taskSigs = new ArrayList();

            XDocument doc = null;

            try
            {
                doc = XDocument.Load(Application.StartupPath + "\\Tasks\\" + taskName + ".xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("The task's signatures could not be loaded because the file was not found." + Environment.NewLine + "Detail: " + ex.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            if (doc != null)
            {
                // Empty Signature elements are skipped, so a task saved with no signatures loads
                // as an empty list.
                var fileInfo =
                from taskFileInfo in doc.Descendants("Signature")
                select new
                {
                    Sig = taskFileInfo.Value
                };

                foreach (var file in fileInfo)
                {
                    if (file.Sig.Length > 0)
                    {
                        taskSigs.Add(file.Sig);
                    }
                }

                return taskSigs;
            }

            return taskSigs;
        }
    }
}
