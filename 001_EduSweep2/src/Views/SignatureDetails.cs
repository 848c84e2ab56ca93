/*
 * Shows the traces of one signature as rows in a details list. On load it reads the signature name
 * from Tag, puts it in the window title, fetches the signature's three trace lists from
 * Signatures.getTraces and adds each list's entries, labelled Extension, Keyword or File Trace.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using EduSweep_2.Backends;

namespace EduSweep_2.Views
{
    public partial class SignatureDetails : Form
    {
        public SignatureDetails()
        {
            this.InitializeComponent();
        }

        private void SignatureDetails_Load(object sender, EventArgs e)
        {
            // The caller hands the signature name over in Tag.
            string signatureName = (string)this.Tag;
            Text = signatureName + " - Signature Details";

            // Indexes 0, 1 and 2 must hold the extension, keyword and file lists in that order; a
            // result with fewer lists throws here.
            ArrayList traces = Signatures.getTraces(signatureName);
            addTraces((ArrayList)traces[0], "Extension Trace");
            addTraces((ArrayList)traces[1], "Keyword Trace");
            addTraces((ArrayList)traces[2], "File Trace");
        }

        private void addTraces(ArrayList traces, string type)
        {
            foreach (string trace in traces)
            {
                ListViewItem item = new ListViewItem(trace);
                item.SubItems.Add(type);
                this.listViewTraces.Items.Add(item);
            }
        }
    }
}
