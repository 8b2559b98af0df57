namespace CaldeVik
{
    partial class CDialogAddGroup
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
            this.mLabelGroupName = new System.Windows.Forms.Label();
            this.mTextBoxGroupName = new System.Windows.Forms.TextBox();
            this.mLabelError = new System.Windows.Forms.Label();
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLabelGroupName
            // 
            this.mLabelGroupName.AutoSize = true;
            this.mLabelGroupName.Location = new System.Drawing.Point(12, 15);
            this.mLabelGroupName.Name = "mLabelGroupName";
            this.mLabelGroupName.Size = new System.Drawing.Size(68, 13);
            this.mLabelGroupName.TabIndex = 0;
            this.mLabelGroupName.Text = "Group name:";
            // 
            // mTextBoxGroupName
            // 
            this.mTextBoxGroupName.Location = new System.Drawing.Point(90, 12);
            this.mTextBoxGroupName.Name = "mTextBoxGroupName";
            this.mTextBoxGroupName.Size = new System.Drawing.Size(190, 20);
            this.mTextBoxGroupName.TabIndex = 1;
            this.mTextBoxGroupName.TextChanged += new System.EventHandler(this.mTextBoxGroupName_TextChanged);
            // 
            // mLabelError
            // 
            this.mLabelError.AutoSize = true;
            this.mLabelError.ForeColor = System.Drawing.Color.Red;
            this.mLabelError.Location = new System.Drawing.Point(12, 40);
            this.mLabelError.Name = "mLabelError";
            this.mLabelError.Size = new System.Drawing.Size(0, 13);
            this.mLabelError.TabIndex = 2;
            // 
            // mButtonOk
            // 
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(124, 64);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 3;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(205, 64);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 4;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // CDialogAddGroup
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(292, 99);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mLabelError);
            this.Controls.Add(this.mTextBoxGroupName);
            this.Controls.Add(this.mLabelGroupName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogAddGroup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add group";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mLabelGroupName;
        private System.Windows.Forms.TextBox mTextBoxGroupName;
        private System.Windows.Forms.Label mLabelError;
        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.Button mButtonCancel;
    }
}
