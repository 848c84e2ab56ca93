using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EduSweep_2.Backends;

namespace EduSweep_2.Views
{
    public partial class EditTask : Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private GroupBox groupBox1;
        private Label label2;
        private Label label3;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private TextBox textBoxName;
        private GroupBox groupBoxTaskName;
        private FolderBrowserDialog folderBrowserDialogLocalPath;
        private ToolStrip toolStripTargets;
        private ToolStripDropDownButton toolStripButtonAddPath;
        private ToolStripMenuItem localPathToolStripMenuItem;
        private ToolStripMenuItem networkPathToolStripMenuItem;
        private ToolStripButton toolStripButtonExclusion;
        private ToolStripButton toolStripButtonRemovePath;
        private GroupBox groupBoxTargets;
        private System.Windows.Forms.ListView listViewTargets;
        private ColumnHeader columnHeaderPath;
        private ColumnHeader columnHeaderPathType;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSignatureDetails;
        private System.Windows.Forms.ListView listViewSignatures;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderVersion;
        private ColumnHeader columnHeaderTraces;
        private readonly string taskName;
        private readonly ListViewColumnSorter locationsColumnSorter;
        private readonly ListViewColumnSorter signaturesColumnSorter;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditTask));
            this.pictureBox1 = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.listViewSignatures = new System.Windows.Forms.ListView();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderVersion = new ColumnHeader();
            this.columnHeaderTraces = new ColumnHeader();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonSignatureDetails = new ToolStripButton();
            this.label2 = new Label();
            this.label3 = new Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxName = new TextBox();
            this.groupBoxTaskName = new GroupBox();
            this.folderBrowserDialogLocalPath = new FolderBrowserDialog();
            this.toolStripTargets = new ToolStrip();
            this.toolStripButtonAddPath = new ToolStripDropDownButton();
            this.localPathToolStripMenuItem = new ToolStripMenuItem();
            this.networkPathToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripButtonExclusion = new ToolStripButton();
            this.toolStripButtonRemovePath = new ToolStripButton();
            this.groupBoxTargets = new GroupBox();
            this.listViewTargets = new System.Windows.Forms.ListView();
            this.columnHeaderPath = new ColumnHeader();
            this.columnHeaderPathType = new ColumnHeader();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBoxTaskName.SuspendLayout();
            this.toolStripTargets.SuspendLayout();
            this.groupBoxTargets.SuspendLayout();
            this.SuspendLayout();
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 53;
            this.pictureBox1.TabStop = false;
            this.groupBox1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.groupBox1.Controls.Add(this.listViewSignatures);
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Location = new System.Drawing.Point(12, 343);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(424, 214);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Signatures";
            this.listViewSignatures.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.listViewSignatures.CheckBoxes = true;
            this.listViewSignatures.Columns.AddRange(new[] {
            this.columnHeaderName,
            this.columnHeaderVersion,
            this.columnHeaderTraces});
            this.listViewSignatures.FullRowSelect = true;
            this.listViewSignatures.Location = new System.Drawing.Point(3, 41);
            this.listViewSignatures.MultiSelect = false;
            this.listViewSignatures.Name = "listViewSignatures";
            this.listViewSignatures.Size = new System.Drawing.Size(418, 170);
            this.listViewSignatures.TabIndex = 12;
            this.listViewSignatures.UseCompatibleStateImageBehavior = false;
            this.listViewSignatures.View = View.Details;
            this.listViewSignatures.ItemChecked += new ItemCheckedEventHandler(this.listViewSignatures_ItemChecked);
            this.listViewSignatures.SelectedIndexChanged += new EventHandler(this.listViewSignatures_SelectedIndexChanged);
            this.listViewSignatures.DoubleClick += new EventHandler(this.listViewSignatures_DoubleClick);
            this.listViewSignatures.ColumnClick += new ColumnClickEventHandler(this.listViewSignatures_ColumnClick);
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 278;
            this.columnHeaderVersion.Text = "Version";
            this.columnHeaderVersion.Width = 55;
            this.columnHeaderTraces.Text = "Traces";
            this.columnHeaderTraces.Width = 62;
            this.toolStrip1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonSignatureDetails});
            this.toolStrip1.Location = new System.Drawing.Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(102, 25);
            this.toolStrip1.TabIndex = 11;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripButtonSignatureDetails.Image = ((Image)(resources.GetObject("toolStripButtonSignatureDetails.Image")));
            this.toolStripButtonSignatureDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSignatureDetails.Name = "toolStripButtonSignatureDetails";
            this.toolStripButtonSignatureDetails.Size = new System.Drawing.Size(90, 22);
            this.toolStripButtonSignatureDetails.Text = "View Details";
            this.toolStripButtonSignatureDetails.Click += new EventHandler(this.toolStripButtonSignatureDetails_Click);
            this.label2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(66, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(373, 30);
            this.label2.TabIndex = 55;
            this.label2.Text = "Tasks are reusable profiles containing a list of locations and settings. They ap" +
    "pear in the main window when ready to use.";
            this.label3.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
            this.label3.Location = new System.Drawing.Point(65, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 21);
            this.label3.TabIndex = 54;
            this.label3.Text = "Edit Task";
            this.buttonSave.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(239, 563);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(94, 23);
            this.buttonSave.TabIndex = 52;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(339, 563);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 23);
            this.buttonCancel.TabIndex = 51;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.textBoxName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.textBoxName.Location = new System.Drawing.Point(6, 19);
            this.textBoxName.MaxLength = 100;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(412, 20);
            this.textBoxName.TabIndex = 0;
            this.groupBoxTaskName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.groupBoxTaskName.Controls.Add(this.textBoxName);
            this.groupBoxTaskName.Location = new System.Drawing.Point(12, 66);
            this.groupBoxTaskName.Name = "groupBoxTaskName";
            this.groupBoxTaskName.Size = new System.Drawing.Size(424, 51);
            this.groupBoxTaskName.TabIndex = 49;
            this.groupBoxTaskName.TabStop = false;
            this.groupBoxTaskName.Text = "Name";
            this.folderBrowserDialogLocalPath.Description = "Choose a folder to add to the task.";
            this.folderBrowserDialogLocalPath.RootFolder = Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialogLocalPath.ShowNewFolderButton = false;
            this.toolStripTargets.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.toolStripTargets.Dock = DockStyle.None;
            this.toolStripTargets.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonAddPath,
            this.toolStripButtonExclusion,
            this.toolStripButtonRemovePath});
            this.toolStripTargets.Location = new System.Drawing.Point(3, 16);
            this.toolStripTargets.Name = "toolStripTargets";
            this.toolStripTargets.RenderMode = ToolStripRenderMode.System;
            this.toolStripTargets.Size = new System.Drawing.Size(290, 25);
            this.toolStripTargets.TabIndex = 0;
            this.toolStripTargets.Text = "toolStrip1";
            this.toolStripButtonAddPath.DropDownItems.AddRange(new ToolStripItem[] {
            this.localPathToolStripMenuItem,
            this.networkPathToolStripMenuItem});
            this.toolStripButtonAddPath.Image = ((Image)(resources.GetObject("toolStripButtonAddPath.Image")));
            this.toolStripButtonAddPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddPath.Name = "toolStripButtonAddPath";
            this.toolStripButtonAddPath.Size = new System.Drawing.Size(107, 22);
            this.toolStripButtonAddPath.Text = "Add Location";
            this.localPathToolStripMenuItem.Image = ((Image)(resources.GetObject("localPathToolStripMenuItem.Image")));
            this.localPathToolStripMenuItem.Name = "localPathToolStripMenuItem";
            this.localPathToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.localPathToolStripMenuItem.Text = "Local Location";
            this.localPathToolStripMenuItem.Click += new EventHandler(this.localPathToolStripMenuItem_Click);
            this.networkPathToolStripMenuItem.Image = ((Image)(resources.GetObject("networkPathToolStripMenuItem.Image")));
            this.networkPathToolStripMenuItem.Name = "networkPathToolStripMenuItem";
            this.networkPathToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.networkPathToolStripMenuItem.Text = "Network Location";
            this.networkPathToolStripMenuItem.Click += new EventHandler(this.networkPathToolStripMenuItem_Click);
            this.toolStripButtonExclusion.Image = ((Image)(resources.GetObject("toolStripButtonExclusion.Image")));
            this.toolStripButtonExclusion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExclusion.Name = "toolStripButtonExclusion";
            this.toolStripButtonExclusion.Size = new System.Drawing.Size(101, 22);
            this.toolStripButtonExclusion.Text = "Add Exclusion";
            this.toolStripButtonExclusion.Click += new EventHandler(this.toolStripButtonExclusion_Click);
            this.toolStripButtonRemovePath.Image = ((Image)(resources.GetObject("toolStripButtonRemovePath.Image")));
            this.toolStripButtonRemovePath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemovePath.Name = "toolStripButtonRemovePath";
            this.toolStripButtonRemovePath.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonRemovePath.Text = "Remove";
            this.toolStripButtonRemovePath.Click += new EventHandler(this.toolStripButtonRemovePath_Click);
            this.groupBoxTargets.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.groupBoxTargets.Controls.Add(this.listViewTargets);
            this.groupBoxTargets.Controls.Add(this.toolStripTargets);
            this.groupBoxTargets.Location = new System.Drawing.Point(12, 123);
            this.groupBoxTargets.Name = "groupBoxTargets";
            this.groupBoxTargets.Size = new System.Drawing.Size(424, 214);
            this.groupBoxTargets.TabIndex = 48;
            this.groupBoxTargets.TabStop = false;
            this.groupBoxTargets.Text = "Locations";
            this.listViewTargets.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right);
            this.listViewTargets.Columns.AddRange(new[] {
            this.columnHeaderPath,
            this.columnHeaderPathType});
            this.listViewTargets.FullRowSelect = true;
            this.listViewTargets.Location = new System.Drawing.Point(3, 41);
            this.listViewTargets.MultiSelect = false;
            this.listViewTargets.Name = "listViewTargets";
            this.listViewTargets.Size = new System.Drawing.Size(418, 170);
            this.listViewTargets.TabIndex = 4;
            this.listViewTargets.UseCompatibleStateImageBehavior = false;
            this.listViewTargets.View = View.Details;
            this.listViewTargets.DoubleClick += new EventHandler(this.listViewTargets_DoubleClick);
            this.listViewTargets.ColumnClick += new ColumnClickEventHandler(this.listViewTargets_ColumnClick);
            this.columnHeaderPath.Text = "Location";
            this.columnHeaderPath.Width = 290;
            this.columnHeaderPathType.Text = "Type";
            this.columnHeaderPathType.Width = 105;
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(444, 593);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxTaskName);
            this.Controls.Add(this.groupBoxTargets);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(460, 629);
            this.Name = "EditTask";
            this.Text = "Edit Task";
            this.Load += new EventHandler(this.EditTask_Load);
            this.ResizeEnd += new EventHandler(this.EditTask_ResizeEnd);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBoxTaskName.ResumeLayout(false);
            this.groupBoxTaskName.PerformLayout();
            this.toolStripTargets.ResumeLayout(false);
            this.toolStripTargets.PerformLayout();
            this.groupBoxTargets.ResumeLayout(false);
            this.groupBoxTargets.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
