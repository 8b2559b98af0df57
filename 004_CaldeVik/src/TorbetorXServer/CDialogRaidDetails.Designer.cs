namespace CaldeVik.TorbetorXServer
{
    partial class CDialogRaidDetails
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
            this.mGridRaids = new System.Windows.Forms.DataGridView();
            this.mColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnRebuild = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnReadRetry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnReadFailed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnWriteRetry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnWriteFailed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mGridRaids)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridRaids
            // 
            this.mGridRaids.AllowUserToAddRows = false;
            this.mGridRaids.AllowUserToDeleteRows = false;
            this.mGridRaids.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridRaids.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColumnName,
            this.mColumnState,
            this.mColumnRebuild,
            this.mColumnReadRetry,
            this.mColumnReadFailed,
            this.mColumnWriteRetry,
            this.mColumnWriteFailed});
            this.mGridRaids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridRaids.Name = "mGridRaids";
            this.mGridRaids.ReadOnly = true;
            this.mGridRaids.RowHeadersVisible = false;
            this.mGridRaids.TabIndex = 0;
            // 
            // mColumnName
            // 
            this.mColumnName.HeaderText = "RAID";
            this.mColumnName.Name = "mColumnName";
            this.mColumnName.ReadOnly = true;
            this.mColumnName.Width = 80;
            // 
            // mColumnState
            // 
            this.mColumnState.HeaderText = "State";
            this.mColumnState.Name = "mColumnState";
            this.mColumnState.ReadOnly = true;
            this.mColumnState.Width = 110;
            // 
            // mColumnRebuild
            // 
            this.mColumnRebuild.HeaderText = "Rebuild";
            this.mColumnRebuild.Name = "mColumnRebuild";
            this.mColumnRebuild.ReadOnly = true;
            this.mColumnRebuild.Width = 60;
            // 
            // mColumnReadRetry
            // 
            this.mColumnReadRetry.HeaderText = "Read retry";
            this.mColumnReadRetry.Name = "mColumnReadRetry";
            this.mColumnReadRetry.ReadOnly = true;
            this.mColumnReadRetry.Width = 70;
            // 
            // mColumnReadFailed
            // 
            this.mColumnReadFailed.HeaderText = "Read failed";
            this.mColumnReadFailed.Name = "mColumnReadFailed";
            this.mColumnReadFailed.ReadOnly = true;
            this.mColumnReadFailed.Width = 70;
            // 
            // mColumnWriteRetry
            // 
            this.mColumnWriteRetry.HeaderText = "Write retry";
            this.mColumnWriteRetry.Name = "mColumnWriteRetry";
            this.mColumnWriteRetry.ReadOnly = true;
            this.mColumnWriteRetry.Width = 70;
            // 
            // mColumnWriteFailed
            // 
            this.mColumnWriteFailed.HeaderText = "Write failed";
            this.mColumnWriteFailed.Name = "mColumnWriteFailed";
            this.mColumnWriteFailed.ReadOnly = true;
            this.mColumnWriteFailed.Width = 70;
            // 
            // CDialogRaidDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 250);
            this.Controls.Add(this.mGridRaids);
            this.MinimizeBox = false;
            this.Name = "CDialogRaidDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RAID details";
            ((System.ComponentModel.ISupportInitialize)(this.mGridRaids)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView mGridRaids;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnState;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnRebuild;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnReadRetry;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnReadFailed;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnWriteRetry;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnWriteFailed;
    }
}
