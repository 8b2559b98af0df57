namespace CaldeVik.Host
{
    partial class CDialogPcExtractLog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogPcExtractLog));
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mTextBoxStatus = new System.Windows.Forms.TextBox();
            this.mBgWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(255, 46);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 0;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.mButtonCancel_Click);
            // 
            // mTextBoxStatus
            // 
            this.mTextBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTextBoxStatus.BackColor = System.Drawing.SystemColors.Control;
            this.mTextBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mTextBoxStatus.Location = new System.Drawing.Point(12, 12);
            this.mTextBoxStatus.Name = "mTextBoxStatus";
            this.mTextBoxStatus.Size = new System.Drawing.Size(318, 13);
            this.mTextBoxStatus.TabIndex = 1;
            // 
            // mBgWorker
            // 
            this.mBgWorker.WorkerReportsProgress = true;
            this.mBgWorker.WorkerSupportsCancellation = true;
            this.mBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mBgWorker_DoWork);
            this.mBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mBgWorker_RunWorkerCompleted);
            this.mBgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mBgWorker_ProgressChanged);
            // 
            // CDialogPcExtractLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(334, 77);
            this.Controls.Add(this.mTextBoxStatus);
            this.Controls.Add(this.mButtonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(350, 115);
            this.MinimumSize = new System.Drawing.Size(350, 115);
            this.Name = "CDialogPcExtractLog";
            this.Text = "Extract Logs";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CDialogPcExtractLog_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogPcExtractLog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.TextBox mTextBoxStatus;
        private System.ComponentModel.BackgroundWorker mBgWorker;
    }
}
