namespace CaldeVik
{
    partial class SettingsDialog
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
            this.mGroupBoxPolling = new System.Windows.Forms.GroupBox();
            this.mLabelClipThreshold = new System.Windows.Forms.Label();
            this.mTextBoxClipThreshold = new System.Windows.Forms.TextBox();
            this.mLabelRemCapThreshold = new System.Windows.Forms.Label();
            this.mTextBoxRemCapThreshold = new System.Windows.Forms.TextBox();
            this.mLabelPollingPeriod = new System.Windows.Forms.Label();
            this.mTextBoxPollingPeriod = new System.Windows.Forms.TextBox();
            this.mLabelSnmpTimeOut = new System.Windows.Forms.Label();
            this.mTextBoxSnmpTimeOut = new System.Windows.Forms.TextBox();
            this.mLabelIcmpTimeOut = new System.Windows.Forms.Label();
            this.mTextBoxIcmpTimeOut = new System.Windows.Forms.TextBox();
            this.mCheckBoxIcmpPolling = new System.Windows.Forms.CheckBox();
            this.mCheckBoxXTReboot = new System.Windows.Forms.CheckBox();
            this.mCheckBoxServerExplorer = new System.Windows.Forms.CheckBox();
            this.mCheckBoxLsmRemote = new System.Windows.Forms.CheckBox();
            this.mCheckBoxCelsius = new System.Windows.Forms.CheckBox();
            this.mCheckBoxSnmpLogs = new System.Windows.Forms.CheckBox();
            this.mLabelLogsDirectory = new System.Windows.Forms.Label();
            this.mTextBoxLogsDirectory = new System.Windows.Forms.TextBox();
            this.mButtonBrowse = new System.Windows.Forms.Button();
            this.mLabelError = new System.Windows.Forms.Label();
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mGroupBoxPolling.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGroupBoxPolling
            // 
            this.mGroupBoxPolling.Controls.Add(this.mLabelClipThreshold);
            this.mGroupBoxPolling.Controls.Add(this.mTextBoxClipThreshold);
            this.mGroupBoxPolling.Controls.Add(this.mLabelRemCapThreshold);
            this.mGroupBoxPolling.Controls.Add(this.mTextBoxRemCapThreshold);
            this.mGroupBoxPolling.Controls.Add(this.mLabelPollingPeriod);
            this.mGroupBoxPolling.Controls.Add(this.mTextBoxPollingPeriod);
            this.mGroupBoxPolling.Controls.Add(this.mLabelSnmpTimeOut);
            this.mGroupBoxPolling.Controls.Add(this.mTextBoxSnmpTimeOut);
            this.mGroupBoxPolling.Controls.Add(this.mLabelIcmpTimeOut);
            this.mGroupBoxPolling.Controls.Add(this.mTextBoxIcmpTimeOut);
            this.mGroupBoxPolling.Controls.Add(this.mCheckBoxIcmpPolling);
            this.mGroupBoxPolling.Location = new System.Drawing.Point(8, 8);
            this.mGroupBoxPolling.Name = "mGroupBoxPolling";
            this.mGroupBoxPolling.Size = new System.Drawing.Size(292, 182);
            this.mGroupBoxPolling.TabStop = false;
            this.mGroupBoxPolling.Text = "Polling";
            // 
            // mLabelClipThreshold
            // 
            this.mLabelClipThreshold.AutoSize = true;
            this.mLabelClipThreshold.Location = new System.Drawing.Point(10, 25);
            this.mLabelClipThreshold.Name = "mLabelClipThreshold";
            this.mLabelClipThreshold.Text = "Clip threshold (number of clips):";
            // 
            // mTextBoxClipThreshold
            // 
            this.mTextBoxClipThreshold.Location = new System.Drawing.Point(200, 22);
            this.mTextBoxClipThreshold.Name = "mTextBoxClipThreshold";
            this.mTextBoxClipThreshold.Size = new System.Drawing.Size(80, 20);
            this.mTextBoxClipThreshold.TabIndex = 0;
            this.mTextBoxClipThreshold.TextChanged += new System.EventHandler(this.mTextBoxNumber_TextChanged);
            // 
            // mLabelRemCapThreshold
            // 
            this.mLabelRemCapThreshold.AutoSize = true;
            this.mLabelRemCapThreshold.Location = new System.Drawing.Point(10, 51);
            this.mLabelRemCapThreshold.Name = "mLabelRemCapThreshold";
            this.mLabelRemCapThreshold.Text = "Remaining capacity threshold (%):";
            // 
            // mTextBoxRemCapThreshold
            // 
            this.mTextBoxRemCapThreshold.Location = new System.Drawing.Point(200, 48);
            this.mTextBoxRemCapThreshold.Name = "mTextBoxRemCapThreshold";
            this.mTextBoxRemCapThreshold.Size = new System.Drawing.Size(80, 20);
            this.mTextBoxRemCapThreshold.TabIndex = 1;
            this.mTextBoxRemCapThreshold.TextChanged += new System.EventHandler(this.mTextBoxNumber_TextChanged);
            // 
            // mLabelPollingPeriod
            // 
            this.mLabelPollingPeriod.AutoSize = true;
            this.mLabelPollingPeriod.Location = new System.Drawing.Point(10, 77);
            this.mLabelPollingPeriod.Name = "mLabelPollingPeriod";
            this.mLabelPollingPeriod.Text = "SNMP polling period (s):";
            // 
            // mTextBoxPollingPeriod
            // 
            this.mTextBoxPollingPeriod.Location = new System.Drawing.Point(200, 74);
            this.mTextBoxPollingPeriod.Name = "mTextBoxPollingPeriod";
            this.mTextBoxPollingPeriod.Size = new System.Drawing.Size(80, 20);
            this.mTextBoxPollingPeriod.TabIndex = 2;
            this.mTextBoxPollingPeriod.TextChanged += new System.EventHandler(this.mTextBoxNumber_TextChanged);
            // 
            // mLabelSnmpTimeOut
            // 
            this.mLabelSnmpTimeOut.AutoSize = true;
            this.mLabelSnmpTimeOut.Location = new System.Drawing.Point(10, 103);
            this.mLabelSnmpTimeOut.Name = "mLabelSnmpTimeOut";
            this.mLabelSnmpTimeOut.Text = "SNMP timeout (ms):";
            // 
            // mTextBoxSnmpTimeOut
            // 
            this.mTextBoxSnmpTimeOut.Location = new System.Drawing.Point(200, 100);
            this.mTextBoxSnmpTimeOut.Name = "mTextBoxSnmpTimeOut";
            this.mTextBoxSnmpTimeOut.Size = new System.Drawing.Size(80, 20);
            this.mTextBoxSnmpTimeOut.TabIndex = 3;
            this.mTextBoxSnmpTimeOut.TextChanged += new System.EventHandler(this.mTextBoxNumber_TextChanged);
            // 
            // mLabelIcmpTimeOut
            // 
            this.mLabelIcmpTimeOut.AutoSize = true;
            this.mLabelIcmpTimeOut.Location = new System.Drawing.Point(10, 129);
            this.mLabelIcmpTimeOut.Name = "mLabelIcmpTimeOut";
            this.mLabelIcmpTimeOut.Text = "ICMP timeout (ms):";
            // 
            // mTextBoxIcmpTimeOut
            // 
            this.mTextBoxIcmpTimeOut.Location = new System.Drawing.Point(200, 126);
            this.mTextBoxIcmpTimeOut.Name = "mTextBoxIcmpTimeOut";
            this.mTextBoxIcmpTimeOut.Size = new System.Drawing.Size(80, 20);
            this.mTextBoxIcmpTimeOut.TabIndex = 4;
            this.mTextBoxIcmpTimeOut.TextChanged += new System.EventHandler(this.mTextBoxNumber_TextChanged);
            // 
            // mCheckBoxIcmpPolling
            // 
            this.mCheckBoxIcmpPolling.Location = new System.Drawing.Point(13, 152);
            this.mCheckBoxIcmpPolling.Name = "mCheckBoxIcmpPolling";
            this.mCheckBoxIcmpPolling.Size = new System.Drawing.Size(200, 23);
            this.mCheckBoxIcmpPolling.TabIndex = 5;
            this.mCheckBoxIcmpPolling.Text = "ICMP polling enabled";
            this.mCheckBoxIcmpPolling.UseVisualStyleBackColor = true;
            // 
            // mCheckBoxXTReboot
            // 
            this.mCheckBoxXTReboot.Location = new System.Drawing.Point(15, 202);
            this.mCheckBoxXTReboot.Name = "mCheckBoxXTReboot";
            this.mCheckBoxXTReboot.Size = new System.Drawing.Size(250, 23);
            this.mCheckBoxXTReboot.TabIndex = 6;
            this.mCheckBoxXTReboot.Text = "Server reboot enabled";
            this.mCheckBoxXTReboot.UseVisualStyleBackColor = true;
            // 
            // mCheckBoxServerExplorer
            // 
            this.mCheckBoxServerExplorer.Location = new System.Drawing.Point(15, 226);
            this.mCheckBoxServerExplorer.Name = "mCheckBoxServerExplorer";
            this.mCheckBoxServerExplorer.Size = new System.Drawing.Size(250, 23);
            this.mCheckBoxServerExplorer.TabIndex = 7;
            this.mCheckBoxServerExplorer.Text = "Server explorer enabled";
            this.mCheckBoxServerExplorer.UseVisualStyleBackColor = true;
            // 
            // mCheckBoxLsmRemote
            // 
            this.mCheckBoxLsmRemote.Location = new System.Drawing.Point(15, 250);
            this.mCheckBoxLsmRemote.Name = "mCheckBoxLsmRemote";
            this.mCheckBoxLsmRemote.Size = new System.Drawing.Size(250, 23);
            this.mCheckBoxLsmRemote.TabIndex = 8;
            this.mCheckBoxLsmRemote.Text = "LSM remote enabled";
            this.mCheckBoxLsmRemote.UseVisualStyleBackColor = true;
            // 
            // mCheckBoxCelsius
            // 
            this.mCheckBoxCelsius.Location = new System.Drawing.Point(15, 274);
            this.mCheckBoxCelsius.Name = "mCheckBoxCelsius";
            this.mCheckBoxCelsius.Size = new System.Drawing.Size(250, 23);
            this.mCheckBoxCelsius.TabIndex = 9;
            this.mCheckBoxCelsius.Text = "Temperatures in Celsius";
            this.mCheckBoxCelsius.UseVisualStyleBackColor = true;
            // 
            // mCheckBoxSnmpLogs
            // 
            this.mCheckBoxSnmpLogs.Location = new System.Drawing.Point(15, 298);
            this.mCheckBoxSnmpLogs.Name = "mCheckBoxSnmpLogs";
            this.mCheckBoxSnmpLogs.Size = new System.Drawing.Size(250, 23);
            this.mCheckBoxSnmpLogs.TabIndex = 10;
            this.mCheckBoxSnmpLogs.Text = "SNMP logs enabled";
            this.mCheckBoxSnmpLogs.UseVisualStyleBackColor = true;
            // 
            // mLabelLogsDirectory
            // 
            this.mLabelLogsDirectory.AutoSize = true;
            this.mLabelLogsDirectory.Location = new System.Drawing.Point(12, 326);
            this.mLabelLogsDirectory.Name = "mLabelLogsDirectory";
            this.mLabelLogsDirectory.Text = "Downloaded logs directory:";
            // 
            // mTextBoxLogsDirectory
            // 
            this.mTextBoxLogsDirectory.Location = new System.Drawing.Point(15, 344);
            this.mTextBoxLogsDirectory.Name = "mTextBoxLogsDirectory";
            this.mTextBoxLogsDirectory.Size = new System.Drawing.Size(230, 20);
            this.mTextBoxLogsDirectory.TabIndex = 11;
            // 
            // mButtonBrowse
            // 
            this.mButtonBrowse.Location = new System.Drawing.Point(251, 343);
            this.mButtonBrowse.Name = "mButtonBrowse";
            this.mButtonBrowse.Size = new System.Drawing.Size(45, 23);
            this.mButtonBrowse.TabIndex = 12;
            this.mButtonBrowse.Text = "...";
            this.mButtonBrowse.UseVisualStyleBackColor = true;
            this.mButtonBrowse.Click += new System.EventHandler(this.mButtonBrowse_Click);
            // 
            // mLabelError
            // 
            this.mLabelError.AutoSize = true;
            this.mLabelError.ForeColor = System.Drawing.Color.Red;
            this.mLabelError.Location = new System.Drawing.Point(12, 374);
            this.mLabelError.Name = "mLabelError";
            // 
            // mButtonOk
            // 
            this.mButtonOk.Location = new System.Drawing.Point(140, 396);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 23);
            this.mButtonOk.TabIndex = 13;
            this.mButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOk.Text = "OK";
            this.mButtonOk.UseVisualStyleBackColor = true;
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.Location = new System.Drawing.Point(221, 396);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 14;
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // SettingsDialog
            // 
            this.AcceptButton = this.mButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.ClientSize = new System.Drawing.Size(308, 431);
            this.Controls.Add(this.mGroupBoxPolling);
            this.Controls.Add(this.mCheckBoxXTReboot);
            this.Controls.Add(this.mCheckBoxServerExplorer);
            this.Controls.Add(this.mCheckBoxLsmRemote);
            this.Controls.Add(this.mCheckBoxCelsius);
            this.Controls.Add(this.mCheckBoxSnmpLogs);
            this.Controls.Add(this.mLabelLogsDirectory);
            this.Controls.Add(this.mTextBoxLogsDirectory);
            this.Controls.Add(this.mButtonBrowse);
            this.Controls.Add(this.mLabelError);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingsDialog_FormClosed);
            this.mGroupBoxPolling.ResumeLayout(false);
            this.mGroupBoxPolling.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox mGroupBoxPolling;
        private System.Windows.Forms.Label mLabelClipThreshold;
        private System.Windows.Forms.TextBox mTextBoxClipThreshold;
        private System.Windows.Forms.Label mLabelRemCapThreshold;
        private System.Windows.Forms.TextBox mTextBoxRemCapThreshold;
        private System.Windows.Forms.Label mLabelPollingPeriod;
        private System.Windows.Forms.TextBox mTextBoxPollingPeriod;
        private System.Windows.Forms.Label mLabelSnmpTimeOut;
        private System.Windows.Forms.TextBox mTextBoxSnmpTimeOut;
        private System.Windows.Forms.Label mLabelIcmpTimeOut;
        private System.Windows.Forms.TextBox mTextBoxIcmpTimeOut;
        private System.Windows.Forms.CheckBox mCheckBoxIcmpPolling;
        private System.Windows.Forms.CheckBox mCheckBoxXTReboot;
        private System.Windows.Forms.CheckBox mCheckBoxServerExplorer;
        private System.Windows.Forms.CheckBox mCheckBoxLsmRemote;
        private System.Windows.Forms.CheckBox mCheckBoxCelsius;
        private System.Windows.Forms.CheckBox mCheckBoxSnmpLogs;
        private System.Windows.Forms.Label mLabelLogsDirectory;
        private System.Windows.Forms.TextBox mTextBoxLogsDirectory;
        private System.Windows.Forms.Button mButtonBrowse;
        private System.Windows.Forms.Label mLabelError;
        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.Button mButtonCancel;
    }
}
