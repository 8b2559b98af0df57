namespace CaldeVik.TorbetorXServer
{
    partial class CDialogHtmlReport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogHtmlReport));
            this.mBgWorker = new System.ComponentModel.BackgroundWorker();
            this.mLabelStatus = new System.Windows.Forms.Label();
            this.mLabelStatusValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mBgWorker
            // 
            this.mBgWorker.WorkerReportsProgress = true;
            this.mBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mBgWorker_DoWork);
            this.mBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mBgWorker_RunWorkerCompleted);
            this.mBgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mBgWorker_ProgressChanged);
            // 
            // mLabelStatus
            // 
            this.mLabelStatus.AutoSize = true;
            this.mLabelStatus.Location = new System.Drawing.Point(13, 13);
            this.mLabelStatus.Name = "mLabelStatus";
            this.mLabelStatus.Size = new System.Drawing.Size(40, 13);
            this.mLabelStatus.TabIndex = 0;
            this.mLabelStatus.Text = "Status:";
            // 
            // mLabelStatusValue
            // 
            this.mLabelStatusValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelStatusValue.AutoSize = true;
            this.mLabelStatusValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLabelStatusValue.Location = new System.Drawing.Point(60, 13);
            this.mLabelStatusValue.MinimumSize = new System.Drawing.Size(280, 15);
            this.mLabelStatusValue.Name = "mLabelStatusValue";
            this.mLabelStatusValue.Size = new System.Drawing.Size(280, 15);
            this.mLabelStatusValue.TabIndex = 1;
            this.mLabelStatusValue.Text = "Idle";
            // 
            // CDialogHtmlReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 69);
            this.Controls.Add(this.mLabelStatusValue);
            this.Controls.Add(this.mLabelStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(364, 103);
            this.Name = "CDialogHtmlReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Extract SNMP Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogHtmlReport_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.BackgroundWorker mBgWorker;
        private System.Windows.Forms.Label mLabelStatus;
        private System.Windows.Forms.Label mLabelStatusValue;
    }
}
