namespace CaldeVik.TorbetorXServer
{
    partial class CDialogKwdFiles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogKwdFiles));
            this.m_TextBox = new System.Windows.Forms.RichTextBox();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_LabelSelectedVersion = new System.Windows.Forms.Label();
            this.m_buttonUpload = new System.Windows.Forms.Button();
            this.m_buttonSelectVersion = new System.Windows.Forms.Button();
            this.mLabelKwdFile = new System.Windows.Forms.Label();
            this.m_buttonCloseDialog = new System.Windows.Forms.Button();
            this.mWorker = new System.ComponentModel.BackgroundWorker();
            this.m_treeViewXNet = new System.Windows.Forms.TreeView();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // m_TextBox
            // 
            this.m_TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox.Location = new System.Drawing.Point(298, 53);
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.ReadOnly = true;
            this.m_TextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.m_TextBox.Size = new System.Drawing.Size(376, 275);
            this.m_TextBox.TabIndex = 21;
            this.m_TextBox.Text = "";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.Location = new System.Drawing.Point(518, 363);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 20;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_LabelSelectedVersion
            // 
            this.m_LabelSelectedVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LabelSelectedVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LabelSelectedVersion.Location = new System.Drawing.Point(368, 27);
            this.m_LabelSelectedVersion.MinimumSize = new System.Drawing.Size(275, 20);
            this.m_LabelSelectedVersion.Name = "m_LabelSelectedVersion";
            this.m_LabelSelectedVersion.Size = new System.Drawing.Size(275, 20);
            this.m_LabelSelectedVersion.TabIndex = 19;
            // 
            // m_buttonUpload
            // 
            this.m_buttonUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonUpload.Location = new System.Drawing.Point(440, 363);
            this.m_buttonUpload.Name = "m_buttonUpload";
            this.m_buttonUpload.Size = new System.Drawing.Size(72, 23);
            this.m_buttonUpload.TabIndex = 18;
            this.m_buttonUpload.Text = "Upload";
            this.m_buttonUpload.UseVisualStyleBackColor = true;
            this.m_buttonUpload.Click += new System.EventHandler(this.m_buttonInstall_Click);
            // 
            // m_buttonSelectVersion
            // 
            this.m_buttonSelectVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSelectVersion.Location = new System.Drawing.Point(649, 24);
            this.m_buttonSelectVersion.Name = "m_buttonSelectVersion";
            this.m_buttonSelectVersion.Size = new System.Drawing.Size(25, 23);
            this.m_buttonSelectVersion.TabIndex = 17;
            this.m_buttonSelectVersion.Text = "...";
            this.m_buttonSelectVersion.UseVisualStyleBackColor = true;
            this.m_buttonSelectVersion.Click += new System.EventHandler(this.m_buttonSelectVersion_Click);
            // 
            // mLabelKwdFile
            // 
            this.mLabelKwdFile.AutoSize = true;
            this.mLabelKwdFile.Location = new System.Drawing.Point(295, 29);
            this.mLabelKwdFile.Name = "mLabelKwdFile";
            this.mLabelKwdFile.Size = new System.Drawing.Size(67, 13);
            this.mLabelKwdFile.TabIndex = 16;
            this.mLabelKwdFile.Text = "Keyword file:";
            // 
            // m_buttonCloseDialog
            // 
            this.m_buttonCloseDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCloseDialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCloseDialog.Location = new System.Drawing.Point(599, 363);
            this.m_buttonCloseDialog.Name = "m_buttonCloseDialog";
            this.m_buttonCloseDialog.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCloseDialog.TabIndex = 14;
            this.m_buttonCloseDialog.Text = "Close";
            this.m_buttonCloseDialog.UseVisualStyleBackColor = true;
            // 
            // mWorker
            // 
            this.mWorker.WorkerReportsProgress = true;
            this.mWorker.WorkerSupportsCancellation = true;
            this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
            this.mWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mWorker_RunWorkerCompleted);
            this.mWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mWorker_ProgressChanged);
            // 
            // m_treeViewXNet
            // 
            this.m_treeViewXNet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_treeViewXNet.CheckBoxes = true;
            this.m_treeViewXNet.Location = new System.Drawing.Point(12, 12);
            this.m_treeViewXNet.Name = "m_treeViewXNet";
            this.m_treeViewXNet.Size = new System.Drawing.Size(280, 345);
            this.m_treeViewXNet.TabIndex = 13;
            this.m_treeViewXNet.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewXNet_AfterCheck);
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(298, 334);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(376, 23);
            this.m_progressBar.TabIndex = 15;
            // 
            // CDialogKwdFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCloseDialog;
            this.ClientSize = new System.Drawing.Size(686, 398);
            this.Controls.Add(this.m_TextBox);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_LabelSelectedVersion);
            this.Controls.Add(this.m_buttonUpload);
            this.Controls.Add(this.m_buttonSelectVersion);
            this.Controls.Add(this.mLabelKwdFile);
            this.Controls.Add(this.m_buttonCloseDialog);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_treeViewXNet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(694, 432);
            this.Name = "CDialogKwdFiles";
            this.Text = "Keywords";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogKwdFiles_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RichTextBox m_TextBox;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Label m_LabelSelectedVersion;
        private System.Windows.Forms.Button m_buttonUpload;
        private System.Windows.Forms.Button m_buttonSelectVersion;
        private System.Windows.Forms.Label mLabelKwdFile;
        private System.Windows.Forms.Button m_buttonCloseDialog;
        private System.ComponentModel.BackgroundWorker mWorker;
        private System.Windows.Forms.TreeView m_treeViewXNet;
        private System.Windows.Forms.ProgressBar m_progressBar;
    }
}
