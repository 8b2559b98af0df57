namespace CaldeVik.TorbetorXServer
{
    partial class CDialogDiskDetails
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
            this.mGridDisks = new System.Windows.Forms.DataGridView();
            this.mColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnEncl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnRaid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnCap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnTemp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnRev = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mGridDisks)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridDisks
            // 
            this.mGridDisks.AllowUserToAddRows = false;
            this.mGridDisks.AllowUserToDeleteRows = false;
            this.mGridDisks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridDisks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColumnName,
            this.mColumnEncl,
            this.mColumnRaid,
            this.mColumnState,
            this.mColumnCap,
            this.mColumnTemp,
            this.mColumnModel,
            this.mColumnRev,
            this.mColumnSN});
            this.mGridDisks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridDisks.Name = "mGridDisks";
            this.mGridDisks.ReadOnly = true;
            this.mGridDisks.RowHeadersVisible = false;
            this.mGridDisks.TabIndex = 0;
            // 
            // mColumnName
            // 
            this.mColumnName.HeaderText = "Disk";
            this.mColumnName.Name = "mColumnName";
            this.mColumnName.ReadOnly = true;
            this.mColumnName.Width = 60;
            // 
            // mColumnEncl
            // 
            this.mColumnEncl.HeaderText = "Slot";
            this.mColumnEncl.Name = "mColumnEncl";
            this.mColumnEncl.ReadOnly = true;
            this.mColumnEncl.Width = 60;
            // 
            // mColumnRaid
            // 
            this.mColumnRaid.HeaderText = "RAID";
            this.mColumnRaid.Name = "mColumnRaid";
            this.mColumnRaid.ReadOnly = true;
            this.mColumnRaid.Width = 40;
            // 
            // mColumnState
            // 
            this.mColumnState.HeaderText = "State";
            this.mColumnState.Name = "mColumnState";
            this.mColumnState.ReadOnly = true;
            this.mColumnState.Width = 80;
            // 
            // mColumnCap
            // 
            this.mColumnCap.HeaderText = "Cap (GB)";
            this.mColumnCap.Name = "mColumnCap";
            this.mColumnCap.ReadOnly = true;
            this.mColumnCap.Width = 60;
            // 
            // mColumnTemp
            // 
            this.mColumnTemp.HeaderText = "Temp (°C)";
            this.mColumnTemp.Name = "mColumnTemp";
            this.mColumnTemp.ReadOnly = true;
            this.mColumnTemp.Width = 60;
            // 
            // mColumnModel
            // 
            this.mColumnModel.HeaderText = "Model";
            this.mColumnModel.Name = "mColumnModel";
            this.mColumnModel.ReadOnly = true;
            this.mColumnModel.Width = 110;
            // 
            // mColumnRev
            // 
            this.mColumnRev.HeaderText = "Rev. level";
            this.mColumnRev.Name = "mColumnRev";
            this.mColumnRev.ReadOnly = true;
            this.mColumnRev.Width = 60;
            // 
            // mColumnSN
            // 
            this.mColumnSN.HeaderText = "SN";
            this.mColumnSN.Name = "mColumnSN";
            this.mColumnSN.ReadOnly = true;
            this.mColumnSN.Width = 110;
            // 
            // CDialogDiskDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 250);
            this.Controls.Add(this.mGridDisks);
            this.MinimizeBox = false;
            this.Name = "CDialogDiskDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Disk details";
            ((System.ComponentModel.ISupportInitialize)(this.mGridDisks)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView mGridDisks;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnEncl;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnRaid;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnState;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnCap;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnTemp;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnModel;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnRev;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnSN;
    }
}
