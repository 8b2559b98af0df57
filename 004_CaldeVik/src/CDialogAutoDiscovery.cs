/*
 * Scans a range of IPv4 addresses on a BackgroundWorker. DoWork pings each address in turn and,
 * for each one that answers, updates the host and reports it. ProgressChanged runs on the UI
 * thread: it shows the status and adds each host that is not yet known to the group named in the
 * dialog, creating the group first when it is missing. While the worker is busy, the Start button
 * acts as Stop, and closing the form only cancels the scan. RunWorkerCompleted restores the inputs
 * and closes the form if a close was asked for.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Tools > Discover: pings every IPv4 address of a range, lets SNMP detection find the type
    /// of each host that answers, and adds the new ones to a group (created when missing).
    /// </summary>
    public partial class CDialogAutoDiscovery : Form
    {
        /// <summary>
        /// Host manager given by the caller; settings, host lookups and groups all come from it.
        /// </summary>
        private IHostMgr m_XNetMgr_O;
        /// <summary>
        /// Count of hosts added by the current scan; reset by the click handler and read when the
        /// worker completes, both on the UI thread.
        /// </summary>
        private int m_NbFound_i;
        /// <summary>
        /// Set when the form was closed during a scan, so that RunWorkerCompleted closes it once
        /// the worker has ended.
        /// </summary>
        private bool m_CloseRequested_b;

        /// <summary>
        /// Argument for the worker: an inclusive range with First_U32 &lt;= Last_U32, checked in
        /// the click handler, plus settings read on the UI thread before the start.
        /// </summary>
        private struct DISCOVERY_PARAM
        {
            public uint First_U32;
            public uint Last_U32;
            public Hashtable Settings_O;
        }

        /// <summary>
        /// Host_O is set only for a host that answered; its status is then its detection result.
        /// </summary>
        private struct DISCOVERY_PROGRESS
        {
            public string Status_s;
            public IHost Host_O;
        }

        public CDialogAutoDiscovery(IHostMgr _XNetMgr_O)
        {
            InitializeComponent();
            m_XNetMgr_O = _XNetMgr_O;
        }

        private static bool S_ParseIPv4(string _Address_s, out uint _Address_U32)
        {
            IPAddress address_O;
            _Address_U32 = 0;
            if (!IPAddress.TryParse(_Address_s.Trim(), out address_O) || address_O.AddressFamily != AddressFamily.InterNetwork)
            {
                return false;
            }
            byte[] bytes_b = address_O.GetAddressBytes();
            _Address_U32 = ((uint)bytes_b[0] << 24) | ((uint)bytes_b[1] << 16) | ((uint)bytes_b[2] << 8) | bytes_b[3];
            return true;
        }

        /// <summary>
        /// Inverse of S_ParseIPv4; each cast to byte keeps only the low eight bits of the shifted
        /// value.
        /// </summary>
        private static string S_ToString(uint _Address_U32)
        {
            return new IPAddress(new byte[] { (byte)(_Address_U32 >> 24), (byte)(_Address_U32 >> 16), (byte)(_Address_U32 >> 8), (byte)_Address_U32 }).ToString();
        }

        private void mButtonStart_Click(object sender, EventArgs e)
        {
            // During a scan the button is disabled after Stop, so it cannot start a new scan
            // before RunWorkerCompleted has reset the state.
            if (mBgWorker.IsBusy)
            {
                mBgWorker.CancelAsync();
                mButtonStart.Enabled = false;
                return;
            }

            DISCOVERY_PARAM param_X;
            if (!S_ParseIPv4(mTextBoxFrom.Text, out param_X.First_U32) || !S_ParseIPv4(mTextBoxTo.Text, out param_X.Last_U32)
                || param_X.First_U32 > param_X.Last_U32)
            {
                mLabelStatusValue.Text = "Enter a range of IPv4 addresses, first to last.";
                return;
            }
            if (mTextBoxGroup.Text.Trim() == string.Empty)
            {
                mLabelStatusValue.Text = "Enter the group to add the hosts to.";
                return;
            }
            param_X.Settings_O = m_XNetMgr_O.GetSettings();

            m_NbFound_i = 0;
            mTextBoxFrom.Enabled = mTextBoxTo.Enabled = mTextBoxGroup.Enabled = false;
            mButtonStart.Text = "Stop";
            mProgressBar.Value = 0;
            mBgWorker.RunWorkerAsync(param_X);
        }

        private void mBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            DISCOVERY_PARAM param_X = (DISCOVERY_PARAM)e.Argument;
            // Computed as a double so the whole space, 2^32 addresses, does not overflow a uint.
            double count_d = (double)param_X.Last_U32 - param_X.First_U32 + 1;

            for (uint address_U32 = param_X.First_U32; ; address_U32++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                int percent_i = (int)(100 * (address_U32 - param_X.First_U32 + 1) / count_d);
                string address_s = S_ToString(address_U32);

                // ReportProgress boxes a copy of the struct, so later changes to progress_X do not
                // alter reports already queued.
                DISCOVERY_PROGRESS progress_X;
                progress_X.Host_O = null;
                progress_X.Status_s = "Ping " + address_s;
                worker.ReportProgress(percent_i, progress_X);

                IHost host_O = CHostProvider.S_CreateInstance(address_s, HostType.Unknown, null);
                if (host_O.Ping(param_X.Settings_O) == IPStatus.Success)
                {
                    progress_X.Status_s = "SNMP detection of " + address_s;
                    worker.ReportProgress(percent_i, progress_X);
                    // The update replaces the unknown host by a server or a PC when its agent
                    // answers.
                    host_O.Update(param_X.Settings_O);
                    progress_X.Host_O = host_O;
                    progress_X.Status_s = address_s + ": " + (host_O.HostType_e == HostType.Server ? "server"
                                                              : host_O.HostType_e == HostType.PC ? "PC" : "unknown host");
                    worker.ReportProgress(percent_i, progress_X);
                }

                // Ends here rather than in the loop test, which would never fail for 255.255.255.255.
                if (address_U32 == param_X.Last_U32)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Hosts are added on the UI thread, one by one as they answer; an address already in
        /// the configuration is left as it is.
        /// </summary>
        private void mBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DISCOVERY_PROGRESS progress_X = (DISCOVERY_PROGRESS)e.UserState;
            // Clamped because the progress bar rejects a value above its maximum of 100.
            mProgressBar.Value = Math.Min(100, e.ProgressPercentage);
            mLabelStatusValue.Text = progress_X.Status_s;
            // Only answering hosts carry Host_O; an address already in the configuration is
            // neither added nor counted.
            if (progress_X.Host_O != null
                && m_XNetMgr_O.GetHostByHostNameOrIpAddress(progress_X.Host_O.hostNameOrIpAddress) == null)
            {
                string group_s = mTextBoxGroup.Text.Trim();
                if (m_XNetMgr_O.GetGroup(group_s) == null)
                {
                    m_XNetMgr_O.AddGroup(group_s);
                }
                // Read again after AddGroup; if it is still null, the host is dropped and not
                // counted.
                CHostGroup group_O = m_XNetMgr_O.GetGroup(group_s);
                if (group_O != null)
                {
                    group_O.AddHost(progress_X.Host_O);
                    m_NbFound_i++;
                    mListBoxHosts.Items.Add(progress_X.Status_s);
                }
            }
        }

        private void mBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here, and the count is then not shown.
            if (e.Error != null)
            {
                mLabelStatusValue.Text = "Error: " + e.Error.Message;
            }
            else
            {
                mLabelStatusValue.Text = (e.Cancelled ? "Stopped: " : "Done: ") + m_NbFound_i + " host(s) added";
            }
            // Undoes what the click handler changed, and re-enables Start after a Stop.
            mTextBoxFrom.Enabled = mTextBoxTo.Enabled = mTextBoxGroup.Enabled = true;
            mButtonStart.Text = "Start";
            mButtonStart.Enabled = true;
            if (m_CloseRequested_b)
            {
                Close();
            }
        }

        /// <summary>
        /// While the worker runs, closing only stops it; the dialog closes when it has ended.
        /// </summary>
        private void CDialogAutoDiscovery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is refused while the worker runs, because its events still update this
            // form's controls.
            if (mBgWorker.IsBusy)
            {
                m_CloseRequested_b = true;
                mBgWorker.CancelAsync();
                mButtonStart.Enabled = false;
                e.Cancel = true;
            }
        }
    }
}
