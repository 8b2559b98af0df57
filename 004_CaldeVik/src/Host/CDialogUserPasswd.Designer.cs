namespace CaldeVik.Host
{
    partial class CDialogUserPasswd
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
            System.Security.SecureString secureString1 = new System.Security.SecureString();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogUserPasswd));
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mLabelUser = new System.Windows.Forms.Label();
            this.mLabelPasswd = new System.Windows.Forms.Label();
            this.mTextBoxUser = new System.Windows.Forms.TextBox();
            this.mTextBoxPassword = new SecurePasswordTextBox.SecureTextBox();
            this.SuspendLayout();
            // 
            // mButtonOk
            // 
            this.mButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(119, 94);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 0;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            this.mButtonOk.Click += new System.EventHandler(this.mButtonOk_Click);
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(200, 94);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 1;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // mLabelUser
            // 
            this.mLabelUser.AutoSize = true;
            this.mLabelUser.Location = new System.Drawing.Point(13, 13);
            this.mLabelUser.Name = "mLabelUser";
            this.mLabelUser.Size = new System.Drawing.Size(32, 13);
            this.mLabelUser.TabIndex = 2;
            this.mLabelUser.Text = "User:";
            // 
            // mLabelPasswd
            // 
            this.mLabelPasswd.AutoSize = true;
            this.mLabelPasswd.Location = new System.Drawing.Point(12, 40);
            this.mLabelPasswd.Name = "mLabelPasswd";
            this.mLabelPasswd.Size = new System.Drawing.Size(56, 13);
            this.mLabelPasswd.TabIndex = 3;
            this.mLabelPasswd.Text = "Password:";
            // 
            // mTextBoxUser
            // 
            this.mTextBoxUser.Location = new System.Drawing.Point(83, 10);
            this.mTextBoxUser.Name = "mTextBoxUser";
            this.mTextBoxUser.Size = new System.Drawing.Size(117, 20);
            this.mTextBoxUser.TabIndex = 4;
            // 
            // mTextBoxPassword
            // 
            this.mTextBoxPassword.Location = new System.Drawing.Point(83, 37);
            this.mTextBoxPassword.Name = "mTextBoxPassword";
            this.mTextBoxPassword.PasswordChar = '*';
            this.mTextBoxPassword.SecureText = secureString1;
            this.mTextBoxPassword.Size = new System.Drawing.Size(117, 20);
            this.mTextBoxPassword.TabIndex = 0;
            // 
            // CDialogUserPasswd
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(286, 129);
            this.Controls.Add(this.mTextBoxPassword);
            this.Controls.Add(this.mTextBoxUser);
            this.Controls.Add(this.mLabelPasswd);
            this.Controls.Add(this.mLabelUser);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CDialogUserPasswd";
            this.Text = "Connect to ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.Label mLabelUser;
        private System.Windows.Forms.Label mLabelPasswd;
        private System.Windows.Forms.TextBox mTextBoxUser;
        private SecurePasswordTextBox.SecureTextBox mTextBoxPassword;
    }
}
