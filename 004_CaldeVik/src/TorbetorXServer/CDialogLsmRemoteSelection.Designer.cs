namespace CaldeVik.TorbetorXServer
{
    partial class CDialogLsmRemoteSelection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogLsmRemoteSelection));
            this.mBgWorker = new System.ComponentModel.BackgroundWorker();
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mLabelSelectLsmRemotePort = new System.Windows.Forms.Label();
            this.mLabelStatus = new System.Windows.Forms.Label();
            this.mComboBoxPorts = new System.Windows.Forms.ComboBox();
            this.mButtonRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mBgWorker
            // 
            this.mBgWorker.WorkerReportsProgress = true;
            this.mBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mBgWorker_DoWork);
            this.mBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mBgWorker_RunWorkerCompleted);
            this.mBgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mBgWorker_ProgressChanged);
            // 
            // mButtonOk
            // 
            this.mButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Location = new System.Drawing.Point(117, 78);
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
            this.mButtonCancel.Location = new System.Drawing.Point(279, 78);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 1;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.mButtonCancel_Click);
            // 
            // mLabelSelectLsmRemotePort
            // 
            this.mLabelSelectLsmRemotePort.AutoSize = true;
            this.mLabelSelectLsmRemotePort.Location = new System.Drawing.Point(12, 45);
            this.mLabelSelectLsmRemotePort.Name = "mLabelSelectLsmRemotePort";
            this.mLabelSelectLsmRemotePort.Size = new System.Drawing.Size(80, 13);
            this.mLabelSelectLsmRemotePort.TabIndex = 3;
            this.mLabelSelectLsmRemotePort.Text = "Available Ports:";
            // 
            // mLabelStatus
            // 
            this.mLabelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLabelStatus.Location = new System.Drawing.Point(12, 9);
            this.mLabelStatus.Name = "mLabelStatus";
            this.mLabelStatus.Size = new System.Drawing.Size(342, 21);
            this.mLabelStatus.TabIndex = 5;
            this.mLabelStatus.Text = "Idle";
            this.mLabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mComboBoxPorts
            // 
            this.mComboBoxPorts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mComboBoxPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboBoxPorts.FormattingEnabled = true;
            this.mComboBoxPorts.Location = new System.Drawing.Point(99, 42);
            this.mComboBoxPorts.MaxDropDownItems = 6;
            this.mComboBoxPorts.Name = "mComboBoxPorts";
            this.mComboBoxPorts.Size = new System.Drawing.Size(255, 21);
            this.mComboBoxPorts.TabIndex = 4;
            this.mComboBoxPorts.SelectedIndexChanged += new System.EventHandler(this.PortSelection_SelectedIndexChanged);
            // 
            // mButtonRefresh
            // 
            this.mButtonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonRefresh.Location = new System.Drawing.Point(198, 78);
            this.mButtonRefresh.Name = "mButtonRefresh";
            this.mButtonRefresh.Size = new System.Drawing.Size(75, 23);
            this.mButtonRefresh.TabIndex = 6;
            this.mButtonRefresh.Text = "Refresh";
            this.mButtonRefresh.UseVisualStyleBackColor = true;
            this.mButtonRefresh.Click += new System.EventHandler(this.mButtonRetry_Click);
            // 
            // CDialogLsmRemoteSelection
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(362, 109);
            this.Controls.Add(this.mButtonRefresh);
            this.Controls.Add(this.mLabelStatus);
            this.Controls.Add(this.mComboBoxPorts);
            this.Controls.Add(this.mLabelSelectLsmRemotePort);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(500, 147);
            this.MinimumSize = new System.Drawing.Size(302, 147);
            this.Name = "CDialogLsmRemoteSelection";
            this.Text = "LSM Remote Port Selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogLsmRemoteSelection_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.BackgroundWorker mBgWorker;
        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.Label mLabelSelectLsmRemotePort;
        private System.Windows.Forms.Label mLabelStatus;
        private System.Windows.Forms.ComboBox mComboBoxPorts;
        private System.Windows.Forms.Button mButtonRefresh;
    }
}
