using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EduSweep_2.Views
{
    public partial class SignatureDetails : Form
    {
        private IContainer components;
        private System.Windows.Forms.ListView listViewTraces;
        private ColumnHeader columnHeaderTrace;
        private ColumnHeader columnHeaderTraceType;
        private System.Windows.Forms.Button buttonClose;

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
            this.listViewTraces = new System.Windows.Forms.ListView();
            this.columnHeaderTrace = new ColumnHeader();
            this.columnHeaderTraceType = new ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listViewTraces.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.listViewTraces.Columns.AddRange(new[] {
            this.columnHeaderTrace,
            this.columnHeaderTraceType});
            this.listViewTraces.FullRowSelect = true;
            this.listViewTraces.Location = new System.Drawing.Point(12, 12);
            this.listViewTraces.Name = "listViewTraces";
            this.listViewTraces.Size = new System.Drawing.Size(420, 240);
            this.listViewTraces.TabIndex = 0;
            this.listViewTraces.UseCompatibleStateImageBehavior = false;
            this.listViewTraces.View = View.Details;
            this.columnHeaderTrace.Text = "Trace";
            this.columnHeaderTrace.Width = 310;
            this.columnHeaderTraceType.Text = "Type";
            this.columnHeaderTraceType.Width = 100;
            this.buttonClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(338, 262);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(94, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(444, 297);
            this.Controls.Add(this.listViewTraces);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "SignatureDetails";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Signature Details";
            this.Load += new EventHandler(this.SignatureDetails_Load);
            this.ResumeLayout(false);
        }
    }
}
