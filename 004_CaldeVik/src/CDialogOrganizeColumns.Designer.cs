namespace CaldeVik
{
    partial class CDialogOrganizeColumns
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
            this.mCheckedListBoxColumns = new System.Windows.Forms.CheckedListBox();
            this.mButtonUp = new System.Windows.Forms.Button();
            this.mButtonDown = new System.Windows.Forms.Button();
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mCheckedListBoxColumns
            // 
            this.mCheckedListBoxColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mCheckedListBoxColumns.CheckOnClick = true;
            this.mCheckedListBoxColumns.IntegralHeight = false;
            this.mCheckedListBoxColumns.Location = new System.Drawing.Point(12, 12);
            this.mCheckedListBoxColumns.Name = "mCheckedListBoxColumns";
            this.mCheckedListBoxColumns.Size = new System.Drawing.Size(230, 300);
            this.mCheckedListBoxColumns.TabIndex = 0;
            this.mCheckedListBoxColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.mCheckedListBoxColumns_ItemCheck);
            // 
            // mButtonUp
            // 
            this.mButtonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonUp.Location = new System.Drawing.Point(250, 12);
            this.mButtonUp.Name = "mButtonUp";
            this.mButtonUp.Size = new System.Drawing.Size(75, 23);
            this.mButtonUp.TabIndex = 1;
            this.mButtonUp.Text = "Up";
            this.mButtonUp.UseVisualStyleBackColor = true;
            this.mButtonUp.Click += new System.EventHandler(this.mButtonUp_Click);
            // 
            // mButtonDown
            // 
            this.mButtonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonDown.Location = new System.Drawing.Point(250, 41);
            this.mButtonDown.Name = "mButtonDown";
            this.mButtonDown.Size = new System.Drawing.Size(75, 23);
            this.mButtonDown.TabIndex = 2;
            this.mButtonDown.Text = "Down";
            this.mButtonDown.UseVisualStyleBackColor = true;
            this.mButtonDown.Click += new System.EventHandler(this.mButtonDown_Click);
            // 
            // mButtonOk
            // 
            this.mButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(169, 322);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 3;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            this.mButtonOk.Click += new System.EventHandler(this.mButtonOk_Click);
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(250, 322);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 4;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // CDialogOrganizeColumns
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(337, 357);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mButtonDown);
            this.Controls.Add(this.mButtonUp);
            this.Controls.Add(this.mCheckedListBoxColumns);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDialogOrganizeColumns";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Organize columns";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckedListBox mCheckedListBoxColumns;
        private System.Windows.Forms.Button mButtonUp;
        private System.Windows.Forms.Button mButtonDown;
        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.Button mButtonCancel;
    }
}
