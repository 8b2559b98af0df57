namespace CaldeVik
{
    partial class CDialogEditPC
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
            this.mLabelHost = new System.Windows.Forms.Label();
            this.mTextBoxHost = new System.Windows.Forms.TextBox();
            this.mLabelProcesses = new System.Windows.Forms.Label();
            this.mTextBoxProcesses = new System.Windows.Forms.TextBox();
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLabelHost
            // 
            this.mLabelHost.AutoSize = true;
            this.mLabelHost.Location = new System.Drawing.Point(12, 15);
            this.mLabelHost.Name = "mLabelHost";
            this.mLabelHost.Size = new System.Drawing.Size(124, 13);
            this.mLabelHost.TabIndex = 0;
            this.mLabelHost.Text = "Host name or IP address:";
            // 
            // mTextBoxHost
            // 
            this.mTextBoxHost.Location = new System.Drawing.Point(150, 12);
            this.mTextBoxHost.Name = "mTextBoxHost";
            this.mTextBoxHost.Size = new System.Drawing.Size(160, 20);
            this.mTextBoxHost.TabIndex = 1;
            this.mTextBoxHost.TextChanged += new System.EventHandler(this.mTextBoxHost_TextChanged);
            // 
            // mLabelProcesses
            // 
            this.mLabelProcesses.AutoSize = true;
            this.mLabelProcesses.Location = new System.Drawing.Point(12, 44);
            this.mLabelProcesses.Name = "mLabelProcesses";
            this.mLabelProcesses.Size = new System.Drawing.Size(160, 13);
            this.mLabelProcesses.TabIndex = 2;
            this.mLabelProcesses.Text = "Watched processes (one a line):";
            // 
            // mTextBoxProcesses
            // 
            this.mTextBoxProcesses.AcceptsReturn = true;
            this.mTextBoxProcesses.Location = new System.Drawing.Point(15, 62);
            this.mTextBoxProcesses.Multiline = true;
            this.mTextBoxProcesses.Name = "mTextBoxProcesses";
            this.mTextBoxProcesses.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mTextBoxProcesses.Size = new System.Drawing.Size(295, 120);
            this.mTextBoxProcesses.TabIndex = 3;
            // 
            // mButtonOk
            // 
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(154, 194);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 4;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(235, 194);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 5;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // CDialogEditPC
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(322, 229);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mTextBoxProcesses);
            this.Controls.Add(this.mLabelProcesses);
            this.Controls.Add(this.mTextBoxHost);
            this.Controls.Add(this.mLabelHost);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogEditPC";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit PC";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mLabelHost;
        private System.Windows.Forms.TextBox mTextBoxHost;
        private System.Windows.Forms.Label mLabelProcesses;
        private System.Windows.Forms.TextBox mTextBoxProcesses;
        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.Button mButtonCancel;
    }
}
