using System.Collections;
using System.Windows.Forms;

namespace EduSweep_2.Views
{
    public partial class AddExclusion : Form
    {
        public AddExclusion()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the locations entered, one per non-empty line, or an empty list when the
        /// dialog was cancelled.
        /// </summary>
        public ArrayList getExclusions()
        {
            ArrayList exclusions = new ArrayList();

            if (this.DialogResult == DialogResult.OK)
            {
                foreach (string line in this.textBoxExclusions.Lines)
                {
                    if (line.Trim().Length > 0)
                        exclusions.Add(line.Trim());
                }
            }

            return exclusions;
        }
    }
}
