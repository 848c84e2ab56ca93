using System;
using System.Windows.Forms;

namespace EduSweep_2.Views
{
    public partial class EditPath : Form
    {
        /// <summary>
        /// Stays true unless the dialog is closed with OK.
        /// </summary>
        public bool cancelled = true;

        public EditPath()
        {
            this.InitializeComponent();
        }

        public string getPath()
        {
            return this.textBoxPath.Text;
        }

        private void EditPath_Load(object sender, EventArgs e)
        {
            // The caller hands the path to edit over in Tag.
            this.textBoxPath.Text = (string)this.Tag;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.cancelled = false;
            Close();
        }
    }
}
