namespace CustomMessageBox
{
    partial class MsgBox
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
            this.mPictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.mLabelText = new System.Windows.Forms.Label();
            this.mFlowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.mPictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mPictureBoxIcon
            // 
            this.mPictureBoxIcon.Location = new System.Drawing.Point(12, 12);
            this.mPictureBoxIcon.Name = "mPictureBoxIcon";
            this.mPictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.mPictureBoxIcon.TabIndex = 0;
            this.mPictureBoxIcon.TabStop = false;
            // 
            // mLabelText
            // 
            this.mLabelText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelText.Location = new System.Drawing.Point(56, 12);
            this.mLabelText.Name = "mLabelText";
            this.mLabelText.Size = new System.Drawing.Size(316, 96);
            this.mLabelText.TabIndex = 1;
            // 
            // mFlowLayoutPanelButtons
            // 
            this.mFlowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mFlowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.mFlowLayoutPanelButtons.Name = "mFlowLayoutPanelButtons";
            this.mFlowLayoutPanelButtons.Padding = new System.Windows.Forms.Padding(6);
            this.mFlowLayoutPanelButtons.Size = new System.Drawing.Size(384, 40);
            this.mFlowLayoutPanelButtons.TabIndex = 2;
            // 
            // MsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 157);
            this.Controls.Add(this.mLabelText);
            this.Controls.Add(this.mPictureBoxIcon);
            this.Controls.Add(this.mFlowLayoutPanelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.mPictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox mPictureBoxIcon;
        private System.Windows.Forms.Label mLabelText;
        private System.Windows.Forms.FlowLayoutPanel mFlowLayoutPanelButtons;
    }
}
