namespace CaldeVik.TorbetorMachine
{
    partial class CTorbetorMachineViewCtrl
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.mGroupBoxProducts = new System.Windows.Forms.GroupBox();
            this.mGridViewPrdts = new System.Windows.Forms.DataGridView();
            this.mHostViewCtrl = new CaldeVik.Host.CHostViewCtrl();
            this.ColumnPrdtType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCustomName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mGroupBoxProducts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewPrdts)).BeginInit();
            this.SuspendLayout();
            // 
            // mGroupBoxProducts
            // 
            this.mGroupBoxProducts.Controls.Add(this.mGridViewPrdts);
            this.mGroupBoxProducts.Location = new System.Drawing.Point(15, 17);
            this.mGroupBoxProducts.Name = "mGroupBoxProducts";
            this.mGroupBoxProducts.Size = new System.Drawing.Size(764, 130);
            this.mGroupBoxProducts.TabIndex = 0;
            this.mGroupBoxProducts.TabStop = false;
            this.mGroupBoxProducts.Text = "Torbetor Products";
            // 
            // mGridViewPrdts
            // 
            this.mGridViewPrdts.AllowUserToAddRows = false;
            this.mGridViewPrdts.AllowUserToDeleteRows = false;
            this.mGridViewPrdts.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mGridViewPrdts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridViewPrdts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridViewPrdts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnPrdtType,
            this.ColumnVersion,
            this.ColumnState,
            this.ColumnCustomName});
            this.mGridViewPrdts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridViewPrdts.Location = new System.Drawing.Point(3, 16);
            this.mGridViewPrdts.Name = "mGridViewPrdts";
            this.mGridViewPrdts.ReadOnly = true;
            this.mGridViewPrdts.RowHeadersVisible = false;
            this.mGridViewPrdts.Size = new System.Drawing.Size(758, 111);
            this.mGridViewPrdts.TabIndex = 0;
            // 
            // mHostViewCtrl
            // 
            this.mHostViewCtrl.Location = new System.Drawing.Point(3, 150);
            this.mHostViewCtrl.Name = "mHostViewCtrl";
            this.mHostViewCtrl.Size = new System.Drawing.Size(796, 489);
            this.mHostViewCtrl.TabIndex = 1;
            // 
            // ColumnPrdtType
            // 
            this.ColumnPrdtType.HeaderText = "Type";
            this.ColumnPrdtType.Name = "ColumnPrdtType";
            this.ColumnPrdtType.ReadOnly = true;
            this.ColumnPrdtType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnPrdtType.Width = 180;
            // 
            // ColumnVersion
            // 
            this.ColumnVersion.HeaderText = "Version";
            this.ColumnVersion.Name = "ColumnVersion";
            this.ColumnVersion.ReadOnly = true;
            this.ColumnVersion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnVersion.Width = 150;
            // 
            // ColumnState
            // 
            this.ColumnState.HeaderText = "State";
            this.ColumnState.Name = "ColumnState";
            this.ColumnState.ReadOnly = true;
            this.ColumnState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnState.Width = 120;
            // 
            // ColumnCustomName
            // 
            this.ColumnCustomName.HeaderText = "Custom Name";
            this.ColumnCustomName.Name = "ColumnCustomName";
            this.ColumnCustomName.ReadOnly = true;
            this.ColumnCustomName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnCustomName.Width = 220;
            // 
            // CTorbetorMachineViewCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mHostViewCtrl);
            this.Controls.Add(this.mGroupBoxProducts);
            this.Name = "CTorbetorMachineViewCtrl";
            this.Size = new System.Drawing.Size(829, 654);
            this.mGroupBoxProducts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewPrdts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox mGroupBoxProducts;
        private System.Windows.Forms.DataGridView mGridViewPrdts;
        private Host.CHostViewCtrl mHostViewCtrl;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPrdtType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnState;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCustomName;
    }
}
