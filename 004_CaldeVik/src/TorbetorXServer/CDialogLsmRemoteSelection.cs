/*
 * Polls a host for its XServer state and LSM remote list on a background worker, then lets the
 * user pick a non-Ethernet remote port in a modal dialog. Init starts the worker. DoWork sends
 * status text through ProgressChanged and passes a success flag to RunWorkerCompleted, which fills
 * the combo box and selects the first entry. OnNewRemoteSelected stores the chosen port in
 * mSelectedPort_U32, which RemotePort_U32 exposes after closing; zero means no usable port.
 * UpdateButtons disables every control while the worker runs, and closing is refused until it
 * finishes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenroLin;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using ZenroLin.Host;

namespace CaldeVik.TorbetorXServer
{
    public partial class CDialogLsmRemoteSelection : Form
    {
        /// <summary>
        /// Carries status text from the worker thread to the UI thread as ReportProgress's user
        /// state.
        /// </summary>
        private struct BGWORKER_PROGRESS
        {
            public string Status_s;
        }

        /// <summary>
        /// Returned through e.Result; the flag is true only when both the host update and the LSM
        /// remote update returned Success.
        /// </summary>
        private struct BGWORKER_RESULT
        {
            public bool UpdateSucceded_b;
        }

        /// <summary>
        /// Zero means no valid port: OK is enabled only while this is above zero, and Cancel resets
        /// it to zero so the caller sees no selection.
        /// </summary>
        private uint mSelectedPort_U32;

        private IHostMgr mXNetMgr_O;
        private IHost mHost_O;

        public CDialogLsmRemoteSelection(IHostMgr _XNetMgr_O, IHost _Host_O)
        {
            mXNetMgr_O = _XNetMgr_O;
            mHost_O    = _Host_O;

            mSelectedPort_U32 = 0;

            InitializeComponent();
            // Set after InitializeComponent, which assigns its own Text and would otherwise
            // overwrite this title.
            Text = mHost_O.Name_s + ": LSM Remote Port Selection";
        }

        public void Init()
        {
            // UpdateButtons runs after RunWorkerAsync, so it sees IsBusy as true and disables
            // every control until the worker completes.
            mBgWorker.RunWorkerAsync();
            UpdateButtons();
        }

        public uint RemotePort_U32
        {
            get
            {
                return mSelectedPort_U32;
            }
        }

        /// <summary>
        /// Runs off the UI thread, so it reaches controls only through ReportProgress. The checks
        /// run in this order: the host update succeeds, the host has an XServer, the agent revision
        /// starts with "02", the product is Running, and the LSM remote update succeeds. The first
        /// failing check reports its message and leaves the flag false.
        /// </summary>
        private void mBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            BGWORKER_PROGRESS progress = new BGWORKER_PROGRESS();
            BGWORKER_RESULT result = new BGWORKER_RESULT();
            result.UpdateSucceded_b = false;

            progress.Status_s = "Getting server status...";
            worker.ReportProgress(0, progress);
            if (mHost_O.Update(mXNetMgr_O.GetSettings()) != HostErrorStatus.Success)
            {
                progress.Status_s = "no response to SNMP Polling";
                worker.ReportProgress(0, progress);
            }
            else
            {
                if (mHost_O.TorbetorXServer_O != null)
                {
                    IXServer xT = mHost_O.TorbetorXServer_O;
                    if (xT.AgentSoftRev_X.Revision_s.StartsWith("02") == false)
                    {
                        progress.Status_s = "LSM Remote not supported with this Multicam version";
                        worker.ReportProgress(0, progress);
                    }
                    else if (mHost_O.TorbetorXServer_O.PrdtState_e != TorbetorPrdtState.Running)
                    {
                        progress.Status_s = mHost_O.ToString() + " is not running: not possible to use LSM Remote.";
                        worker.ReportProgress(0, progress);
                    }
                    else
                    {
                        progress.Status_s = "Getting LSM remote configuration...";
                        if (xT.UpdateLsmRemote(mXNetMgr_O.GetSettings()) != HostErrorStatus.Success)
                        {
                            progress.Status_s = "no response to SNMP Polling";
                            worker.ReportProgress(0, progress);
                        }
                        else
                        {
                            result.UpdateSucceded_b = true;
                        }
                    }
                }
                else
                {
                    progress.Status_s = mHost_O.ToString() + " is not an XT server";
                    worker.ReportProgress(0, progress);
                }
            }

            e.Result = result;
        }

        private void mBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The cast holds because DoWork passes only BGWORKER_PROGRESS as user state.
            BGWORKER_PROGRESS progress = (BGWORKER_PROGRESS)e.UserState;
            mLabelStatus.Text = progress.Status_s;
        }

        private void mBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A result is always set, even when polling fails; after an exception thrown in DoWork
            // there is none, and its message is shown instead.
            if (e.Error != null)
            {
                mLabelStatus.Text = e.Error.Message;
                UpdateButtons();
                return;
            }
            BGWORKER_RESULT result = (BGWORKER_RESULT)e.Result;
            if (result.UpdateSucceded_b)
            {
                // Clearing first keeps a Refresh from adding the same remotes twice.
                mComboBoxPorts.Items.Clear();
                foreach (LSM_REMOTE item in mHost_O.TorbetorXServer_O.LsmRemote_O)
                {
                    mComboBoxPorts.Items.Add(item);
                }

                if (mComboBoxPorts.Items.Count == 0)
                {
                    mLabelStatus.Text = "No remote available on " + mHost_O.Name_s;
                }
                else
                {
                    mComboBoxPorts.SelectedIndex = 0;
                    OnNewRemoteSelected();
                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Ethernet entries count as taken by another instance and give port 0, which keeps OK
        /// disabled; any other connection type stores its port number. For example, a non-Ethernet
        /// entry on port 3 sets the field to 3 and enables OK.
        /// </summary>
        private void OnNewRemoteSelected()
        {
            LSM_REMOTE remote = (LSM_REMOTE)mComboBoxPorts.SelectedItem;
            if (remote.ConnectionType_e == LsmRemoteConnectionType.Ethernet)
            {
                mLabelStatus.Text = "Another instance of LSM remote is already using " + remote.ToString();
                mSelectedPort_U32 = 0;
            }
            else
            {
                mLabelStatus.Text = "Valid remote port selected";
                mSelectedPort_U32 = remote.PortNumber_U32;
            }
        }

        private void PortSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnNewRemoteSelected();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // While polling, Cancel is disabled as well, which matches FormClosing refusing to
            // close.
            if (mBgWorker.IsBusy)
            {
                mButtonOk.Enabled = false;
                mButtonCancel.Enabled = false;
                mComboBoxPorts.Enabled = false;
                mButtonRefresh.Enabled = false;
            }
            else
            {
                mButtonOk.Enabled = mSelectedPort_U32 > 0;
                mButtonCancel.Enabled = true;
                mComboBoxPorts.Enabled = true;
                mButtonRefresh.Enabled = true;
            }
        }

        private void mButtonOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mButtonCancel_Click(object sender, EventArgs e)
        {
            mSelectedPort_U32 = 0;
            Close();
        }

        private void mButtonRetry_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException if the worker is already busy, so
            // the call is guarded.
            if (!mBgWorker.IsBusy)
            {
                mBgWorker.RunWorkerAsync();
                UpdateButtons();
            }
        }

        private void CDialogLsmRemoteSelection_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                // Keeps the form open, whatever asked it to close, until the poll has completed.
                e.Cancel = true;
            }
        }
    }
}
