using System.ComponentModel;
using System.Windows.Forms;

namespace EduSweep_2.Views
{
    public partial class AddExclusion : Form
    {
        private IContainer components;
        private Label labelExclusions;
        private TextBox textBoxExclusions;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelExclusions = new Label();
            this.textBoxExclusions = new TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelExclusions.AutoSize = true;
            this.labelExclusions.Location = new System.Drawing.Point(12, 9);
            this.labelExclusions.Name = "labelExclusions";
            this.labelExclusions.TabIndex = 0;
            this.labelExclusions.Text = "Locations to exclude from scanning, one per line:";
            this.textBoxExclusions.AcceptsReturn = true;
            this.textBoxExclusions.Location = new System.Drawing.Point(12, 29);
            this.textBoxExclusions.Multiline = true;
            this.textBoxExclusions.Name = "textBoxExclusions";
            this.textBoxExclusions.ScrollBars = ScrollBars.Vertical;
            this.textBoxExclusions.Size = new System.Drawing.Size(320, 120);
            this.textBoxExclusions.TabIndex = 1;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(158, 160);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(84, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(248, 160);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 195);
            this.Controls.Add(this.labelExclusions);
            this.Controls.Add(this.textBoxExclusions);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddExclusion";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Exclusion";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
