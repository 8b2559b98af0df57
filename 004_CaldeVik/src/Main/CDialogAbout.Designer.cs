namespace CaldeVik.Main
{
    partial class CDialogAbout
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
            this.mLabelProduct = new System.Windows.Forms.Label();
            this.mLabelVersion = new System.Windows.Forms.Label();
            this.mButtonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLabelProduct
            // 
            this.mLabelProduct.AutoSize = true;
            this.mLabelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.mLabelProduct.Location = new System.Drawing.Point(12, 15);
            this.mLabelProduct.Name = "mLabelProduct";
            this.mLabelProduct.Size = new System.Drawing.Size(110, 20);
            this.mLabelProduct.TabIndex = 0;
            this.mLabelProduct.Text = "XNet Monitor";
            // 
            // mLabelVersion
            // 
            this.mLabelVersion.AutoSize = true;
            this.mLabelVersion.Location = new System.Drawing.Point(14, 45);
            this.mLabelVersion.Name = "mLabelVersion";
            this.mLabelVersion.Size = new System.Drawing.Size(45, 13);
            this.mLabelVersion.TabIndex = 1;
            this.mLabelVersion.Text = "Version";
            // 
            // mButtonOk
            // 
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(165, 75);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 2;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            // 
            // CDialogAbout
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonOk;
            this.ClientSize = new System.Drawing.Size(252, 110);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mLabelVersion);
            this.Controls.Add(this.mLabelProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About XNet Monitor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mLabelProduct;
        private System.Windows.Forms.Label mLabelVersion;
        private System.Windows.Forms.Button mButtonOk;
    }
}
