namespace CaldeVik
{
    partial class CDialogAutoDiscovery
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
            this.mLabelFrom = new System.Windows.Forms.Label();
            this.mTextBoxFrom = new System.Windows.Forms.TextBox();
            this.mLabelTo = new System.Windows.Forms.Label();
            this.mTextBoxTo = new System.Windows.Forms.TextBox();
            this.mLabelGroup = new System.Windows.Forms.Label();
            this.mTextBoxGroup = new System.Windows.Forms.TextBox();
            this.mButtonStart = new System.Windows.Forms.Button();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mLabelStatusValue = new System.Windows.Forms.Label();
            this.mListBoxHosts = new System.Windows.Forms.ListBox();
            this.mButtonClose = new System.Windows.Forms.Button();
            this.mBgWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // mLabelFrom
            // 
            this.mLabelFrom.AutoSize = true;
            this.mLabelFrom.Location = new System.Drawing.Point(12, 15);
            this.mLabelFrom.Name = "mLabelFrom";
            this.mLabelFrom.Size = new System.Drawing.Size(70, 13);
            this.mLabelFrom.TabIndex = 0;
            this.mLabelFrom.Text = "First address:";
            // 
            // mTextBoxFrom
            // 
            this.mTextBoxFrom.Location = new System.Drawing.Point(100, 12);
            this.mTextBoxFrom.Name = "mTextBoxFrom";
            this.mTextBoxFrom.Size = new System.Drawing.Size(120, 20);
            this.mTextBoxFrom.TabIndex = 1;
            // 
            // mLabelTo
            // 
            this.mLabelTo.AutoSize = true;
            this.mLabelTo.Location = new System.Drawing.Point(12, 41);
            this.mLabelTo.Name = "mLabelTo";
            this.mLabelTo.Size = new System.Drawing.Size(71, 13);
            this.mLabelTo.TabIndex = 2;
            this.mLabelTo.Text = "Last address:";
            // 
            // mTextBoxTo
            // 
            this.mTextBoxTo.Location = new System.Drawing.Point(100, 38);
            this.mTextBoxTo.Name = "mTextBoxTo";
            this.mTextBoxTo.Size = new System.Drawing.Size(120, 20);
            this.mTextBoxTo.TabIndex = 3;
            // 
            // mLabelGroup
            // 
            this.mLabelGroup.AutoSize = true;
            this.mLabelGroup.Location = new System.Drawing.Point(12, 67);
            this.mLabelGroup.Name = "mLabelGroup";
            this.mLabelGroup.Size = new System.Drawing.Size(71, 13);
            this.mLabelGroup.TabIndex = 4;
            this.mLabelGroup.Text = "Add to group:";
            // 
            // mTextBoxGroup
            // 
            this.mTextBoxGroup.Location = new System.Drawing.Point(100, 64);
            this.mTextBoxGroup.Name = "mTextBoxGroup";
            this.mTextBoxGroup.Size = new System.Drawing.Size(120, 20);
            this.mTextBoxGroup.TabIndex = 5;
            this.mTextBoxGroup.Text = "Discovered hosts";
            // 
            // mButtonStart
            // 
            this.mButtonStart.Location = new System.Drawing.Point(237, 10);
            this.mButtonStart.Name = "mButtonStart";
            this.mButtonStart.Size = new System.Drawing.Size(75, 23);
            this.mButtonStart.TabIndex = 6;
            this.mButtonStart.Text = "Start";
            this.mButtonStart.UseVisualStyleBackColor = true;
            this.mButtonStart.Click += new System.EventHandler(this.mButtonStart_Click);
            // 
            // mProgressBar
            // 
            this.mProgressBar.Location = new System.Drawing.Point(15, 94);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(297, 15);
            this.mProgressBar.TabIndex = 7;
            // 
            // mLabelStatusValue
            // 
            this.mLabelStatusValue.AutoEllipsis = true;
            this.mLabelStatusValue.Location = new System.Drawing.Point(12, 115);
            this.mLabelStatusValue.Name = "mLabelStatusValue";
            this.mLabelStatusValue.Size = new System.Drawing.Size(300, 15);
            this.mLabelStatusValue.TabIndex = 8;
            this.mLabelStatusValue.Text = "Idle";
            // 
            // mListBoxHosts
            // 
            this.mListBoxHosts.IntegralHeight = false;
            this.mListBoxHosts.Location = new System.Drawing.Point(15, 136);
            this.mListBoxHosts.Name = "mListBoxHosts";
            this.mListBoxHosts.Size = new System.Drawing.Size(297, 120);
            this.mListBoxHosts.TabIndex = 9;
            // 
            // mButtonClose
            // 
            this.mButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonClose.Location = new System.Drawing.Point(237, 266);
            this.mButtonClose.Name = "mButtonClose";
            this.mButtonClose.Size = new System.Drawing.Size(75, 23);
            this.mButtonClose.TabIndex = 10;
            this.mButtonClose.Text = "Close";
            this.mButtonClose.UseVisualStyleBackColor = true;
            // 
            // mBgWorker
            // 
            this.mBgWorker.WorkerReportsProgress = true;
            this.mBgWorker.WorkerSupportsCancellation = true;
            this.mBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mBgWorker_DoWork);
            this.mBgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mBgWorker_ProgressChanged);
            this.mBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mBgWorker_RunWorkerCompleted);
            // 
            // CDialogAutoDiscovery
            // 
            this.AcceptButton = this.mButtonStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonClose;
            this.ClientSize = new System.Drawing.Size(324, 301);
            this.Controls.Add(this.mButtonClose);
            this.Controls.Add(this.mListBoxHosts);
            this.Controls.Add(this.mLabelStatusValue);
            this.Controls.Add(this.mProgressBar);
            this.Controls.Add(this.mButtonStart);
            this.Controls.Add(this.mTextBoxGroup);
            this.Controls.Add(this.mLabelGroup);
            this.Controls.Add(this.mTextBoxTo);
            this.Controls.Add(this.mLabelTo);
            this.Controls.Add(this.mTextBoxFrom);
            this.Controls.Add(this.mLabelFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogAutoDiscovery";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Discover";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogAutoDiscovery_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mLabelFrom;
        private System.Windows.Forms.TextBox mTextBoxFrom;
        private System.Windows.Forms.Label mLabelTo;
        private System.Windows.Forms.TextBox mTextBoxTo;
        private System.Windows.Forms.Label mLabelGroup;
        private System.Windows.Forms.TextBox mTextBoxGroup;
        private System.Windows.Forms.Button mButtonStart;
        private System.Windows.Forms.ProgressBar mProgressBar;
        private System.Windows.Forms.Label mLabelStatusValue;
        private System.Windows.Forms.ListBox mListBoxHosts;
        private System.Windows.Forms.Button mButtonClose;
        private System.ComponentModel.BackgroundWorker mBgWorker;
    }
}
