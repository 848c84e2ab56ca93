/*
 * Drives the EditTask window as a user would, reaching its private controls through reflection. A
 * timer answers each modal dialog, so every test arranges the answer with press or answerDialog
 * before clicking the item that opens the dialog; that click returns only after the dialog closes.
 * The tests cover loading a task and saving it under a new name, adding, editing and removing
 * locations, opening signature details, keeping exclusions when targets are added, and sorting by
 * column.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EduSweep_2.Backends;
using EduSweep_2.Views;
using Xunit;

namespace EduSweep.Tests
{
    public class EditTaskTests : ProgramFolders
    {
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        static T field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, hidden).GetValue(owner);
        }

        static void raise(Control control, string method, EventArgs e)
        {
            // Invokes the protected ListView event method, such as OnDoubleClick or OnColumnClick,
            // so the form's handlers run as if the user had acted.
            typeof(ListView).GetMethod(method, hidden).Invoke(control, new object[] { e });
        }

        static string[] rows(ListView list)
        {
            // Each row is its text and second column joined by |, for example "/data\|Local Path".
            return list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// Answers the next dialog of type T while the window waits on it, as a user would.
        /// </summary>
        static void answerDialog<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread and keeps ticking inside the modal loop
            // of ShowDialog, so it can reach the dialog while the click that opened it is still
            // blocked.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                // Disposing before answering stops the timer, so each call answers one dialog
                // only, the first visible form of type T.
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        static void press<T>(string button, string text = null, string box = null) where T : Form
        {
            answerDialog<T>(d =>
            {
                // When a box is named, its text is set before the button is clicked; with Cancel
                // that text must have no effect.
                if (box != null)
                    field<TextBox>(d, box).Text = text;
                field<Button>(d, button).PerformClick();
            });
        }

        static EditTask openTask(string[] targets, string[] exclusions)
        {
            // Only Worm is chosen in the task while Adware also exists, so the form shows one
            // checked and one unchecked signature; the caller disposes the shown form.
            ScanTasks.createTask("Weekly", new ArrayList(targets), new ArrayList(exclusions), new ArrayList(), new ArrayList(), new ArrayList { "Worm" });
            SignatureCreatorTests.createSignature("Worm", "Tester", ".vbs", "autorun");
            SignatureCreatorTests.createSignature("Adware", "Tester", ".exe", "toolbar");
            EditTask form = new EditTask("Weekly");
            form.Show();
            return form;
        }

        [Fact]
        public void EditTaskShowsTheTaskAndSavesItUnderItsNewName()
        {
            using (EditTask form = openTask(new[] { "/data", @"\\nas\docs\" }, new[] { "/data/tmp" }))
            {
                Assert.Equal("Weekly", field<TextBox>(form, "textBoxName").Text);
                // Local targets gain a trailing backslash in the list, /data becoming /data\, and
                // exclusions are listed after the targets.
                Assert.Equal(new[] { @"/data\|Local Path", @"\\nas\docs\|Network Path", "/data/tmp|Excluded Location" }, rows(field<ListView>(form, "listViewTargets")));
                ListView signatures = field<ListView>(form, "listViewSignatures");
                Assert.Equal(new[] { "Adware", "Worm" }, signatures.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                Assert.Equal("Worm", Assert.Single(signatures.CheckedItems.Cast<ListViewItem>()).Text);

                field<TextBox>(form, "textBoxName").Text = "Weekly Scan";
                field<Button>(form, "buttonSave").PerformClick();
            }

            // Saving under a new name leaves no Weekly file behind, and the new task holds the
            // paths as shown, backslash included.
            Assert.False(System.IO.File.Exists(InFolder("Tasks", "Weekly.xml")));
            Assert.Equal(new[] { @"/data\", @"\\nas\docs\" }, ScanTasks.getTargets("Weekly Scan").ToArray());
            Assert.Equal(new[] { "/data/tmp" }, ScanTasks.getLocationExclusions("Weekly Scan").ToArray());
            Assert.Equal(new[] { "Worm" }, ScanTasks.getSignatures("Weekly Scan").ToArray());
        }

        [Fact]
        public void EditTaskDialogsChangeTheLocationsAndShowSignatureDetails()
        {
            using (EditTask form = openTask(new[] { "/data" }, new string[0]))
            {
                ListView targets = field<ListView>(form, "listViewTargets");

                // Cancel adds nothing even with an address typed in.
                press<AddNetworkPath>("buttonCancel", @"\\nas\ignored", "textBoxAddress");
                field<ToolStripItem>(form, "networkPathToolStripMenuItem").PerformClick();
                press<AddNetworkPath>("buttonOK", @"\\nas\scans", "textBoxAddress");
                field<ToolStripItem>(form, "networkPathToolStripMenuItem").PerformClick();
                // The blank middle line yields no row; each other line becomes its own Excluded
                // Location.
                press<AddExclusion>("buttonOK", "/srv/cache\r\n\r\n/var/log", "textBoxExclusions");
                field<ToolStripItem>(form, "toolStripButtonExclusion").PerformClick();
                Assert.Equal(new[] { @"/data\|Local Path", @"\\nas\scans\|Network Path", "/srv/cache|Excluded Location", "/var/log|Excluded Location" }, rows(targets));

                targets.Items[0].Selected = true;
                // Cancel must leave the selected row unchanged.
                press<EditPath>("buttonCancel", "/cancelled", "textBoxPath");
                raise(targets, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(@"/data\", targets.Items[0].Text);
                string shown = null;
                answerDialog<EditPath>(d =>
                {
                    shown = field<TextBox>(d, "textBoxPath").Text;
                    field<TextBox>(d, "textBoxPath").Text = @"/srv/data\";
                    field<Button>(d, "buttonOK").PerformClick();
                });
                raise(targets, "OnDoubleClick", EventArgs.Empty);
                // The dialog opens with the selected row's text, and OK writes the edited text
                // back into that same row.
                Assert.Equal(@"/data\", shown);
                Assert.Equal(@"/srv/data\", targets.Items[0].Text);

                targets.Items[1].Selected = true;
                field<ToolStripItem>(form, "toolStripButtonRemovePath").PerformClick();
                Assert.DoesNotContain(@"\\nas\scans\|Network Path", rows(targets));

                ListView signatures = field<ListView>(form, "listViewSignatures");
                signatures.Items.Cast<ListViewItem>().First(i => i.Text == "Worm").Selected = true;
                string[] traces = null;
                answerDialog<SignatureDetails>(d =>
                {
                    traces = rows(field<ListView>(d, "listViewTraces"));
                    field<Button>(d, "buttonClose").PerformClick();
                });
                field<ToolStripItem>(form, "toolStripButtonSignatureDetails").PerformClick();
                // Worm was made with no traced file, so only its extension and keyword rows
                // appear.
                Assert.Equal(new[] { ".vbs|Extension Trace", "autorun|Keyword Trace" }, traces);
            }
        }

        [Fact]
        public void NewTargetsLeaveExcludedLocationsAlone()
        {
            // Adding network targets inside or above existing exclusions raises no message and
            // keeps the exclusions, which stay ahead of the new targets.
            using (EditTask form = openTask(new string[0], new[] { @"\\nas\docs\tmp", @"\\nas\old" }))
            {
                string[] shown = messageBoxesShownBy(() =>
                {
                    foreach (string address in new[] { @"\\nas\docs", @"\\nas\old\sub" })
                    {
                        press<AddNetworkPath>("buttonOK", address, "textBoxAddress");
                        field<ToolStripItem>(form, "networkPathToolStripMenuItem").PerformClick();
                    }
                });

                Assert.Empty(shown);
                Assert.Equal(new[] { @"\\nas\docs\tmp|Excluded Location", @"\\nas\old|Excluded Location", @"\\nas\docs\|Network Path", @"\\nas\old\sub\|Network Path" }, rows(field<ListView>(form, "listViewTargets")));
            }
        }

        [Fact]
        public void ColumnHeaderClicksSortWithoutCaseAndReverse()
        {
            using (EditTask form = openTask(new[] { "/zeta", "/apps" }, new[] { "/Beta" }))
            {
                ListView targets = field<ListView>(form, "listViewTargets");
                Assert.Equal(new[] { @"/zeta\|Local Path", @"/apps\|Local Path", "/Beta|Excluded Location" }, rows(targets));

                // First click sorts column 0 ascending without regard to case, so /Beta falls
                // between /apps\ and /zeta\; a second click on the same column reverses it.
                raise(targets, "OnColumnClick", new ColumnClickEventArgs(0));
                Assert.Equal(new[] { @"/apps\", "/Beta", @"/zeta\" }, targets.Items.Cast<ListViewItem>().Select(i => i.Text));
                raise(targets, "OnColumnClick", new ColumnClickEventArgs(0));
                Assert.Equal(new[] { @"/zeta\", "/Beta", @"/apps\" }, targets.Items.Cast<ListViewItem>().Select(i => i.Text));
                // A different column starts ascending again, putting Excluded Location before
                // Local Path.
                raise(targets, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal("Excluded Location", targets.Items[0].SubItems[1].Text);
            }
        }
    }
}
