namespace CaldeVik
{
    partial class CDialogCloseApplication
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
            this.mLabelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mLabelMessage
            // 
            this.mLabelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLabelMessage.Name = "mLabelMessage";
            this.mLabelMessage.TabIndex = 0;
            this.mLabelMessage.Text = "Please wait: monitoring is stopping...";
            this.mLabelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CDialogCloseApplication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 60);
            this.ControlBox = false;
            this.Controls.Add(this.mLabelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CDialogCloseApplication";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XNet Monitor";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label mLabelMessage;
    }
}
