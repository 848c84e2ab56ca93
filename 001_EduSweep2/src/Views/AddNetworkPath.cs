using System.Windows.Forms;

namespace EduSweep_2.Views
{
    public partial class AddNetworkPath : Form
    {
        public AddNetworkPath()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the network address entered, or an empty string when the dialog was cancelled.
        /// </summary>
        public string getAddress()
        {
            if (this.DialogResult == DialogResult.OK)
                return this.textBoxAddress.Text;

            return string.Empty;
        }
    }
}
