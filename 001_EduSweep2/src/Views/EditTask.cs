/*
 * Backs a dialog that edits one saved scan task, identified by the task name given to the
 * constructor. On load it fills a single locations list with target paths and excluded locations,
 * each row's second column holding a type label, and fills a checkable list with every known
 * signature, ticking those the task uses. The add, remove and edit handlers change the locations
 * list, and updateUIControls re-derives the Save button from it after most changes. Save turns the
 * rows back into lists by their type label, deletes the task's XML file under the Tasks folder and
 * asks ScanTasks to write the task again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using EduSweep_2.Backends;

namespace EduSweep_2.Views
{
    public partial class EditTask : Form
    {
        /// <summary>
        /// Keeps the task name both to read the task in Load and to build the file path deleted on
        /// Save.
        /// </summary>
        public EditTask(string taskName)
        {
            // Must run first: the list views the sorters are attached to are only created inside
            // InitializeComponent.
            this.InitializeComponent();

            this.taskName = taskName;

            this.locationsColumnSorter = new ListViewColumnSorter();
            this.signaturesColumnSorter = new ListViewColumnSorter();

            // Apply the column header sorters to the appropriate location lists
            this.listViewTargets.ListViewItemSorter = this.locationsColumnSorter;
            // From here on any Sort call, and any item added while a sort column is set, goes
            // through these sorters.
            this.listViewSignatures.ListViewItemSorter = this.signaturesColumnSorter;
        }

        /// <summary>
        /// Adds a path to the list of targets
        /// </summary>
        /// <param name="path">Path to add (must be a valid path)</param>
        private void addPath(string path)
        {
            // Check if the path is actually a path
            bool isAPath = true;
            // A path is rejected if any single character is in the platform's invalid-path set;
            // nothing else about its shape is checked here.
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            foreach (char c in path)
            {
                if (invalidPathChars.Contains(c))
                    isAPath = false;
            }

            // Appending the backslash before the prefix tests keeps them on folder boundaries: an
            // existing "C:\Dat\" is not a prefix of "C:\Data\", but without the slash "C:\Dat"
            // would be.
            if (isAPath == true)
            {
                // Add a trailing slash to the end if there is not one
                if (!path.EndsWith(@"\") && path.Length > 0)
                    path += @"\";

                // An empty path, such as a cancelled network dialog, passes the character check
                // but adds nothing; the controls and headers are still refreshed below.
                if (path.Length > 0)
                {
                    ArrayList itemsToBeRemoved = new ArrayList();

                    bool alreadyExists = false;
                    // Worked case: with "C:\Data\" listed, adding "C:\Data\Sub\" matches the first
                    // test and is refused; adding "C:\" instead leaves "C:\Data\" in the removal
                    // list, to be dropped after "C:\" is added.
                    foreach (ListViewItem target in listViewTargets.Items)
                    {
                        // Only target rows take part; an excluded location neither covers nor is
                        // covered by a new target.
                        if (target.SubItems[1].Text != "Local Path" && target.SubItems[1].Text != "Network Path")
                            continue;

                        // The message box sits inside the loop, so it appears once for each listed
                        // target that covers the new path.
                        if (target.Text == path || path.StartsWith(target.Text))
                        {
                            alreadyExists = true;
                            MessageBox.Show("The selected target was not added because another target will already scan the same location.", "Add Local Path", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        // An exact match is also queued here, but the queue is only acted on when
                        // nothing already covers the path, so that row stays.
                        if (target.Text.StartsWith(path))
                            itemsToBeRemoved.Add(target);
                    }

                    if (!alreadyExists)
                    {
                        // Add to the display
                        var item = new ListViewItem {Text = path};
                        var subItemTargetType = new ListViewItem.ListViewSubItem();

                        // The Uri's host decides the type label: a non-empty host marks the row as
                        // a network path, anything else as local.
                        var uri = new Uri("file://" + path);
                        if (uri.Host != "")
                            subItemTargetType.Text = "Network Path";
                        else
                            subItemTargetType.Text = "Local Path";

                        item.SubItems.Add(subItemTargetType);

                        // The new row is added before the covered rows are removed, so the list
                        // never lacks a target covering those locations in between.
                        listViewTargets.Items.Add(item);
                                
                        // Remove any targets that already exist below the new target
                        foreach (ListViewItem target in itemsToBeRemoved)
                            listViewTargets.Items.Remove(target);

                        if (itemsToBeRemoved.Count > 0)
                            MessageBox.Show("Some existing targets have been removed as a new target will cover them.", "Add Local Location", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
            {
                MessageBox.Show("The location you entered is not a path.", "Add Network Location", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            // Update the UI buttons state
            updateUIControls();

            // Resize column headers
            resizeHeaders();
        }

        /// <summary>
        /// Runs once when the form loads, reading everything from ScanTasks by the stored task
        /// name.
        /// </summary>
        private void EditTask_Load(object sender, EventArgs e)
        {
            this.textBoxName.Text = ScanTasks.getTitle(this.taskName);
            // The window title uses the stored task name, not the title read into the text box.
            Text = taskName + " - Edit Task";
            
            // Add targets from task file
            foreach (string target in ScanTasks.getTargets(this.taskName))
            {
                // Saved targets go through addPathFromFile, which skips the invalid-character and
                // overlap checks and shows no messages.
                addPathFromFile(target);
            }
            foreach (string exclusion in ScanTasks.getLocationExclusions(this.taskName))
            {
                addExclusionFromFile(exclusion, "Excluded Location");
            }
            
            // Add signatures
            this.listViewSignatures.BeginUpdate();
            // Each signature array is read by position: index 0 fills the Name column, 1 Version
            // and 2 Traces.
            foreach (string[] signature in Signatures.getSignatures())
            {
                ListViewItem item = new ListViewItem();
                item.Text = signature[0];
                ListViewItem.ListViewSubItem subItemVersion = new ListViewItem.ListViewSubItem();
                subItemVersion.Text = signature[1];
                ListViewItem.ListViewSubItem subItemTraces = new ListViewItem.ListViewSubItem();
                subItemTraces.Text = signature[2];
                item.SubItems.Add(subItemVersion);
                item.SubItems.Add(subItemTraces);
                this.listViewSignatures.Items.Add(item);
            }
            // BeginUpdate and EndUpdate wrap the fill so the list is repainted once, not once per
            // signature.
            this.listViewSignatures.EndUpdate();

            // Check the signatures in the table
            foreach (string signature in ScanTasks.getSignatures(this.taskName))
                for (int i = 0; i < this.listViewSignatures.Items.Count; i++)
                    if (this.listViewSignatures.Items[i].Text.Equals(signature))
                        this.listViewSignatures.Items[i].Checked = true;

            // Load never calls updateUIControls itself; Save's enabled state after loading comes
            // only from the ItemChecked handler, if it fires for the ticks set just above.
            this.ActiveControl = this.textBoxName;
        }

        /// <summary>
        /// Adds a row with whatever type label the caller passes; unlike target paths, no trailing
        /// backslash is added.
        /// </summary>
        private void addExclusionFromFile(string path, string type)
        {
            ListViewItem item = new ListViewItem();
            item.Text = path;
            ListViewItem.ListViewSubItem subItemTargetType = new ListViewItem.ListViewSubItem();
            subItemTargetType.Text = type;
            item.SubItems.Add(subItemTargetType);
            this.listViewTargets.Items.Add(item);
        }

        /// <summary>
        /// Adds a path to the list of targets
        /// </summary>
        /// <param name="path">Path to be added to the targets list (future scans)</param>
        private void addPathFromFile(string path)
        {
            // Add a trailing slash to the end if there is not one
            if (!path.EndsWith(@"\") && path.Length > 0)
                path += @"\";

            // Same trailing-backslash and network/local labelling as addPath, so rows loaded from
            // the task compare the same way in later overlap checks.
            if (path.Length > 0)
            {
                // Add to the display
                ListViewItem item = new ListViewItem();
                item.Text = path;
                ListViewItem.ListViewSubItem subItemTargetType = new ListViewItem.ListViewSubItem();

                var uri = new Uri("file://" + path);
                if (uri.Host != "")
                    subItemTargetType.Text = "Network Path";
                else
                    subItemTargetType.Text = "Local Path";

                item.SubItems.Add(subItemTargetType);

                this.listViewTargets.Items.Add(item);
            }
        }

        /// <summary>
        /// The designer also sets this button's DialogResult to Cancel, so the form closes through
        /// either path without saving.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rows are grouped only by their exact type label text, so a label matching no case is
        /// left out of the saved task.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Compose a list of targets
            ArrayList targetPaths = new ArrayList();
            ArrayList exclusionLocations = new ArrayList();
            ArrayList exclusionKeywords = new ArrayList();
            ArrayList exclusionExtensions = new ArrayList();
            ArrayList taskSignatures = new ArrayList();

            foreach (ListViewItem target in this.listViewTargets.Items)
            {
                switch (target.SubItems[1].Text)
                {
                    case "Local Path":
                        targetPaths.Add(target.Text);
                        break;
                    case "Network Path":
                        targetPaths.Add(target.Text);
                        break;
                    case "Excluded Location":
                        exclusionLocations.Add(target.Text);
                        break;
                    case "Excluded Keyword":
                        exclusionKeywords.Add(target.Text);
                        break;
                    case "Excluded File Extension":
                        exclusionExtensions.Add(target.Text);
                        break;
                }
            }

            // Compose a list of checked signatures
            foreach (ListViewItem signature in this.listViewSignatures.CheckedItems)
            {
                taskSignatures.Add(signature.Text);
            }

            // Overwrite task
            try
            {
                // The file path is built from the stored task name, so this removes the file the
                // form was opened for even if the name box now holds a different title.
                if (File.Exists(Application.StartupPath + "\\Tasks\\" + this.taskName + ".xml"))
                    File.Delete(Application.StartupPath + "\\Tasks\\" + this.taskName + ".xml");
            }
            catch (Exception x)
            {
                // On a failed delete the message is shown and execution continues, so createTask
                // below still runs.
                MessageBox.Show("A problem occurred while creating the scan task." + Environment.NewLine + "Detail: " + x.Message, "EduSweep 2", MessageBoxButtons.OK, MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
            }
            
            // The name passed here is the text box content; the lists are ArrayLists of strings in
            // list-view order.
            ScanTasks.createTask(this.textBoxName.Text, targetPaths, exclusionLocations, exclusionKeywords, exclusionExtensions, taskSignatures);

            // Close the window
            Close();
        }

        /// <summary>
        /// Removes the selected path from the list of targets
        /// </summary>
        private void toolStripButtonRemovePath_Click(object sender, EventArgs e)
        {
            // Removes only the first selected row; the list is single-select, and exclusion rows
            // can be removed the same way as targets.
            if (this.listViewTargets.SelectedItems.Count > 0)
                this.listViewTargets.SelectedItems[0].Remove();
            this.listViewTargets.Refresh();

            updateUIControls();

            // Resize column headers
            resizeHeaders();
        }

        /// <summary>
        /// Shows a folder browser dialog and addds a local path.
        /// </summary>
        private void localPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a folder browser dialog
            this.folderBrowserDialogLocalPath.SelectedPath = null;
            // The dialog's result is ignored; clearing SelectedPath before showing it is what lets
            // the length check below treat a cancel as no selection.
            this.folderBrowserDialogLocalPath.ShowDialog(this);

            // A chosen folder goes through addPath, which rejects overlaps and adds the trailing
            // backslash.
            if (this.folderBrowserDialogLocalPath.SelectedPath != null && this.folderBrowserDialogLocalPath.SelectedPath.Length > 0)
            {
                addPath(this.folderBrowserDialogLocalPath.SelectedPath);
            }

            updateUIControls();
        }

        /// <summary>
        /// Shows a network path dialog and adds a network path.
        /// </summary>
        private void networkPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The address is passed to addPath whether or not the dialog was cancelled; an empty
            // address adds nothing there.
            AddNetworkPath path = new AddNetworkPath();
            path.ShowDialog(this);

            addPath(path.getAddress());

            path.Dispose();

            updateUIControls();
        }

        /// <summary>
        /// Shows a dialog to add exclusions and then adds the exclusions to the list.
        /// </summary>
        private void toolStripButtonExclusion_Click(object sender, EventArgs e)
        {
            // show exclusion dialog
            AddExclusion ex = new AddExclusion();
            ex.ShowDialog(this);
            // The exclusions are read out before Dispose, since the dialog object is not used
            // afterwards.
            ArrayList result = ex.getExclusions();
            ex.Dispose();

            // add the exclusions to the list
            foreach (string item in result)
            {
                // Every returned string becomes an "Excluded Location" row with no path or overlap
                // checks.
                var itemLocation = new ListViewItem(item);
                var itemSubLocationType = new ListViewItem.ListViewSubItem();

                itemSubLocationType.Text = "Excluded Location";

                itemLocation.SubItems.Add(itemSubLocationType);
                this.listViewTargets.Items.Add(itemLocation);
            }

            updateUIControls();

            resizeHeaders();
        }

        /// <summary>
        /// Updates the state of the UI buttons based on conditions
        /// </summary>
        private void updateUIControls()
        {
            // Count the Local & Network Paths
            int targetCount = 0;
            // Only rows labelled "Local Path" or "Network Path" count; exclusion rows alone cannot
            // enable Save.
            foreach (ListViewItem target in this.listViewTargets.Items)
            {
                switch (target.SubItems[1].Text)
                {
                    case "Local Path":
                        targetCount++;
                        break;
                    case "Network Path":
                        targetCount++;
                        break;
                }
            }

            // The details button works on a single signature, so it is enabled only when exactly
            // one row is selected.
            if (this.listViewSignatures.SelectedItems.Count == 1)
                toolStripButtonSignatureDetails.Enabled = true;
            else
                toolStripButtonSignatureDetails.Enabled = false;

            // Disable or enable buttons
            if ((targetCount > 0) && (this.listViewSignatures.CheckedItems.Count > 0) && (textBoxName.Text.Length > 0))
                this.buttonSave.Enabled = true;
            else
                this.buttonSave.Enabled = false;
        }

        /// <summary>
        /// Clicking the current sort column flips the order; clicking another column sorts it
        /// ascending.
        /// </summary>
        private void listViewTargets_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if the clicked column is already the column that is being sorted
            if (e.Column == this.locationsColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (this.locationsColumnSorter.Order == SortOrder.Ascending)
                    this.locationsColumnSorter.Order = SortOrder.Descending;
                else
                    this.locationsColumnSorter.Order = SortOrder.Ascending;
            }
            else
            {
                // Set the LocationsColumn Sorted to the new LocationsColumn and sort ascending
                this.locationsColumnSorter.SortColumn = e.Column;
                // Setting the sorter's fields alone does not reorder the rows; the Sort call below
                // does.
                this.locationsColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.listViewTargets.Sort();
        }

        /// <summary>
        /// Same toggle-or-ascending rule as the locations list, using the separate signatures
        /// sorter so each list keeps its own column and order.
        /// </summary>
        private void listViewSignatures_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if the clicked column is already the column that is being sorted.
            if (e.Column == this.signaturesColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (this.signaturesColumnSorter.Order == SortOrder.Ascending)
                    this.signaturesColumnSorter.Order = SortOrder.Descending;
                else
                    this.signaturesColumnSorter.Order = SortOrder.Ascending;
            }
            else
            {
                // Set the SignaturesColumn Sorted to the new SignaturesColumn and sort ascending
                this.signaturesColumnSorter.SortColumn = e.Column;
                this.signaturesColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.listViewSignatures.Sort();
        }

        /// <summary>
        /// Ticking or unticking a signature can change whether Save is allowed.
        /// </summary>
        private void listViewSignatures_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            updateUIControls();
        }

        /// <summary>
        /// Only target rows can be edited; double-clicking an exclusion row does nothing.
        /// </summary>
        private void listViewTargets_DoubleClick(object sender, EventArgs e)
        {
            if (this.listViewTargets.SelectedItems.Count == 1)
            {
                switch (this.listViewTargets.SelectedItems[0].SubItems[1].Text)
                {
                    case "Local Path":
                        {
                            // The current path goes to the dialog through Tag, and the returned
                            // path replaces the row text only when the dialog reports it was not
                            // cancelled.
                            EditPath path = new EditPath();
                            path.Tag = this.listViewTargets.SelectedItems[0].Text;
                            path.ShowDialog(this);

                            // The new text is not rechecked for invalid characters, overlaps or a
                            // trailing backslash, and the Type column keeps its old label.
                            if (!path.cancelled)
                                this.listViewTargets.SelectedItems[0].Text = path.getPath();

                            path.Dispose();
                        }
                        break;
                    case "Network Path":
                        {
                            EditPath path = new EditPath();
                            path.Tag = this.listViewTargets.SelectedItems[0].Text;
                            path.ShowDialog(this);

                            if (!path.cancelled)
                                this.listViewTargets.SelectedItems[0].Text = path.getPath();

                            path.Dispose();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The chosen signature's name is handed to the details dialog through its Tag; the list
        /// allows at most one selection, so index 0 is that row.
        /// </summary>
        private void toolStripButtonSignatureDetails_Click(object sender, EventArgs e)
        {
            SignatureDetails details = new SignatureDetails();
            details.Tag = this.listViewSignatures.SelectedItems[0].Text;
            details.ShowDialog(this);
            details.Dispose();
        }

        /// <summary>
        /// Opens the same details dialog as the toolbar button, for the row under the double-click.
        /// </summary>
        private void listViewSignatures_DoubleClick(object sender, EventArgs e)
        {
            SignatureDetails details = new SignatureDetails();
            details.Tag = this.listViewSignatures.SelectedItems[0].Text;
            details.ShowDialog(this);
            details.Dispose();
        }

        /// <summary>
        /// For each column in both lists, fits the width to the wider of the content and the header
        /// text.
        /// </summary>
        private void resizeHeaders()
        {
            int oldWidth, newWidth;
            ColumnHeaderAutoResizeStyle s;
            for (int i = 0; i < listViewTargets.Columns.Count; ++i)
            {
                ColumnHeader column = listViewTargets.Columns[i];
                // First fit to content and remember that width, then fit to the header and compare
                // the two.
                column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                oldWidth = column.Width;
                column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                newWidth = column.Width;
                // Example: content needing 120 pixels against a header needing 60 keeps the
                // content fit; a wider header keeps the header fit.
                if (oldWidth > newWidth)
                    s = ColumnHeaderAutoResizeStyle.ColumnContent;
                else
                    s = ColumnHeaderAutoResizeStyle.HeaderSize;
                // The chosen style is applied again because the column was last left at the header
                // width.
                column.AutoResize(s);
            }
            for (int i = 0; i < listViewSignatures.Columns.Count; ++i)
            {
                ColumnHeader column = listViewSignatures.Columns[i];
                column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                oldWidth = column.Width;
                column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                newWidth = column.Width;
                if (oldWidth > newWidth)
                    s = ColumnHeaderAutoResizeStyle.ColumnContent;
                else
                    s = ColumnHeaderAutoResizeStyle.HeaderSize;
                column.AutoResize(s);
            }
        }

        /// <summary>
        /// Re-fits the columns after the user finishes resizing the window, as the lists are
        /// anchored and stretch with it.
        /// </summary>
        private void EditTask_ResizeEnd(object sender, EventArgs e)
        {
            resizeHeaders();
        }

        /// <summary>
        /// Selection changes only affect the details button, but the full update is run for it.
        /// </summary>
        private void listViewSignatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateUIControls();
        }
    }
}
