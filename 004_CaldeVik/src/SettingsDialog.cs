/*
 * Fills a settings form from a Hashtable keyed by AppSettings keys, checks the five numeric text
 * boxes on every edit, and hands the edited values back through getters that the caller reads
 * after the dialog closes. SetDefaultSettings stores the table and fills the controls, and
 * FormClosed refills from the same table on any close other than OK. The numeric getters use
 * uint.Parse, so reading one while its field holds text that TryParse rejects throws
 * FormatException or OverflowException.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZenroLin;

namespace CaldeVik
{
    /// <summary>
    /// Tools > Settings. CMainView reads every value back after the dialog closes, whatever its
    /// result, so closing it without OK puts back the values it was given. OK is enabled only
    /// while every number is valid and both timeouts are in the ranges CMainView accepts at
    /// start-up (SNMP 3000 to 20000 ms, ICMP 250 to 5000 ms).
    /// </summary>
    public partial class SettingsDialog : Form
    {
        /// <summary>
        /// Source table for FillControls; null until SetDefaultSettings runs, which the FormClosed
        /// handler checks before refilling.
        /// </summary>
        private Hashtable m_Settings_O;

        public SettingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The polling values cannot be changed while polling runs.
        /// </summary>
        public void SetDefaultSettings(Hashtable _Settings_O, bool _PollingBusy_b)
        {
            m_Settings_O = _Settings_O;
            // Each Text assignment raises TextChanged, so validation runs during the fill and the
            // error label and OK button match the given values once it returns.
            FillControls();
            // Disabling the group box also disables every control inside it, the ICMP polling
            // check box included.
            mGroupBoxPolling.Enabled = !_PollingBusy_b;
        }

        private void FillControls()
        {
            // A missing key yields null, which makes ToString, the bool unboxing or later Trim
            // calls throw; numbers go through ToString, so any boxed numeric type fills the boxes.
            mTextBoxClipThreshold.Text = m_Settings_O[AppSettings.Key_NumberOfClipThreshold_s].ToString();
            mTextBoxRemCapThreshold.Text = m_Settings_O[AppSettings.Key_RemCapThresholdInPercentage_s].ToString();
            mTextBoxPollingPeriod.Text = m_Settings_O[AppSettings.Key_SNMPPollingPeriodInSec_s].ToString();
            mTextBoxSnmpTimeOut.Text = m_Settings_O[AppSettings.Key_SNMPPollingTimeOutInMilliSec_s].ToString();
            mTextBoxIcmpTimeOut.Text = m_Settings_O[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s].ToString();
            mCheckBoxIcmpPolling.Checked = (bool)m_Settings_O[AppSettings.Key_ICMPPollingEnabled_s];
            mCheckBoxXTReboot.Checked = (bool)m_Settings_O[AppSettings.Key_XTRebootEnabled_s];
            mCheckBoxServerExplorer.Checked = (bool)m_Settings_O[AppSettings.Key_ServerExplorerEnabled_s];
            mCheckBoxLsmRemote.Checked = (bool)m_Settings_O[AppSettings.Key_LsmRemoteEnabled_s];
            mCheckBoxCelsius.Checked = (bool)m_Settings_O[AppSettings.Key_TemperatureInCelsius_s];
            mCheckBoxSnmpLogs.Checked = (bool)m_Settings_O[AppSettings.Key_SnmpLogEnabled_s];
            mTextBoxLogsDirectory.Text = (string)m_Settings_O[AppSettings.Key_DownloadedLogDirectorySettings_s];
        }

        // Numbers are returned as uint, the type AppSettings.SetSettings unboxes.
        public uint NumberOfClipThreshold() { return uint.Parse(mTextBoxClipThreshold.Text.Trim()); }
        public uint RemCapThresholdInPercentage() { return uint.Parse(mTextBoxRemCapThreshold.Text.Trim()); }
        public uint SNMPPollingPeriodInSec() { return uint.Parse(mTextBoxPollingPeriod.Text.Trim()); }
        public uint SNMPTimeOutInMilliSec() { return uint.Parse(mTextBoxSnmpTimeOut.Text.Trim()); }
        public uint ICMPTimeOutInMilliSec() { return uint.Parse(mTextBoxIcmpTimeOut.Text.Trim()); }
        public bool ICMPPingPollingEnabled() { return mCheckBoxIcmpPolling.Checked; }
        public bool XTRebootEnabled() { return mCheckBoxXTReboot.Checked; }

        public string DownloadedLogsDirectory_s { get { return mTextBoxLogsDirectory.Text.Trim(); } }
        public bool SnmpLogsEnabled { get { return mCheckBoxSnmpLogs.Checked; } }
        public bool ServerExplorerEnabled { get { return mCheckBoxServerExplorer.Checked; } }
        public bool TempInCelsius_B { get { return mCheckBoxCelsius.Checked; } }
        public bool LsmRemoteEnabled_B { get { return mCheckBoxLsmRemote.Checked; } }

        private void mTextBoxNumber_TextChanged(object sender, EventArgs e)
        {
            uint clip_U32, remCap_U32, period_U32, snmpTimeOut_U32, icmpTimeOut_U32;
            string error_s = "";
            // The || chain stops at the first field that fails, leaving later out values unread;
            // uint parsing rejects a minus sign, decimals and values above 4294967295, while Trim
            // lets " 300 " pass and "0" is accepted.
            if (!uint.TryParse(mTextBoxClipThreshold.Text.Trim(), out clip_U32)
                || !uint.TryParse(mTextBoxRemCapThreshold.Text.Trim(), out remCap_U32)
                || !uint.TryParse(mTextBoxPollingPeriod.Text.Trim(), out period_U32)
                || !uint.TryParse(mTextBoxSnmpTimeOut.Text.Trim(), out snmpTimeOut_U32)
                || !uint.TryParse(mTextBoxIcmpTimeOut.Text.Trim(), out icmpTimeOut_U32))
            {
                error_s = "Enter a positive whole number in each field.";
            }
            else if (snmpTimeOut_U32 < 3000 || snmpTimeOut_U32 > 20000)
            {
                error_s = "SNMP timeout is out of range (3000 to 20000 ms).";
            }
            else if (icmpTimeOut_U32 < 250 || icmpTimeOut_U32 > 5000)
            {
                error_s = "ICMP timeout is out of range (250 to 5000 ms).";
            }
            mLabelError.Text = error_s;
            // OK stays disabled until every field is fixed, so Enter cannot accept invalid numbers
            // either.
            mButtonOk.Enabled = (error_s == "");
        }

        private void mButtonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = mTextBoxLogsDirectory.Text;
                // Passing this makes the settings form the owner, keeping the folder picker modal
                // over it.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    mTextBoxLogsDirectory.Text = dialog.SelectedPath;
                }
            }
        }

        private void SettingsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Covers Cancel, Escape and the title-bar close, all of which leave DialogResult other
            // than OK.
            if (DialogResult != DialogResult.OK && m_Settings_O != null)
            {
                FillControls();
            }
        }
    }
}
