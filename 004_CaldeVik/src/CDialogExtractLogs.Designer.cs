namespace CaldeVik
{
    partial class CDialogExtractLogs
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
            this.mTextBoxStatus1 = new System.Windows.Forms.TextBox();
            this.mTextBoxStatus2 = new System.Windows.Forms.TextBox();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mBgWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // mTextBoxStatus1
            // 
            this.mTextBoxStatus1.BackColor = System.Drawing.SystemColors.Control;
            this.mTextBoxStatus1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mTextBoxStatus1.Location = new System.Drawing.Point(12, 12);
            this.mTextBoxStatus1.Name = "mTextBoxStatus1";
            this.mTextBoxStatus1.ReadOnly = true;
            this.mTextBoxStatus1.Size = new System.Drawing.Size(318, 13);
            this.mTextBoxStatus1.TabIndex = 1;
            // 
            // mTextBoxStatus2
            // 
            this.mTextBoxStatus2.BackColor = System.Drawing.SystemColors.Control;
            this.mTextBoxStatus2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mTextBoxStatus2.Location = new System.Drawing.Point(12, 31);
            this.mTextBoxStatus2.Name = "mTextBoxStatus2";
            this.mTextBoxStatus2.ReadOnly = true;
            this.mTextBoxStatus2.Size = new System.Drawing.Size(318, 13);
            this.mTextBoxStatus2.TabIndex = 2;
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(255, 56);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 0;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.mButtonCancel_Click);
            // 
            // mBgWorker
            // 
            this.mBgWorker.WorkerReportsProgress = true;
            this.mBgWorker.WorkerSupportsCancellation = true;
            this.mBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mBgWorker_DoWork);
            this.mBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mBgWorker_RunWorkerCompleted);
            this.mBgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mBgWorker_ProgressChanged);
            // 
            // CDialogExtractLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(342, 91);
            this.Controls.Add(this.mTextBoxStatus2);
            this.Controls.Add(this.mTextBoxStatus1);
            this.Controls.Add(this.mButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogExtractLogs";
            this.Text = "Extract Logs";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CDialogExtractLogs_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogExtractLogs_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox mTextBoxStatus1;
        private System.Windows.Forms.TextBox mTextBoxStatus2;
        private System.Windows.Forms.Button mButtonCancel;
        private System.ComponentModel.BackgroundWorker mBgWorker;
    }
}
