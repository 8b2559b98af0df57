namespace CaldeVik.Host
{
    partial class CDialogGetIndex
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
            this.mLabelIndex = new System.Windows.Forms.Label();
            this.mNumericIndex = new System.Windows.Forms.NumericUpDown();
            this.mButtonOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.mNumericIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // mLabelIndex
            // 
            this.mLabelIndex.AutoSize = true;
            this.mLabelIndex.Location = new System.Drawing.Point(12, 15);
            this.mLabelIndex.Name = "mLabelIndex";
            this.mLabelIndex.Size = new System.Drawing.Size(36, 13);
            this.mLabelIndex.TabIndex = 0;
            this.mLabelIndex.Text = "Index:";
            // 
            // mNumericIndex
            // 
            this.mNumericIndex.Location = new System.Drawing.Point(60, 12);
            this.mNumericIndex.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            this.mNumericIndex.Name = "mNumericIndex";
            this.mNumericIndex.Size = new System.Drawing.Size(100, 20);
            this.mNumericIndex.TabIndex = 1;
            this.mNumericIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // mButtonOk
            // 
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(85, 44);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 2;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            // 
            // CDialogGetIndex
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(172, 79);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mNumericIndex);
            this.Controls.Add(this.mLabelIndex);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogGetIndex";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Index";
            ((System.ComponentModel.ISupportInitialize)(this.mNumericIndex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mLabelIndex;
        private System.Windows.Forms.NumericUpDown mNumericIndex;
        private System.Windows.Forms.Button mButtonOk;
    }
}
