/*
 * Shows a Windows Forms dialog that lists every host that has a TorbetorMachine_O, with its trap
 * configuration status and up to ten trap target addresses. From the dialog the user can add each
 * host's best local IP as a trap target, or remove a chosen address from the trap targets of every
 * listed host. All network calls run on one BackgroundWorker. Each action packs a BGWORKER_PARAM,
 * DoWork sends BGWORKER_PROGRESS objects back through ReportProgress, and the UI-thread handlers
 * then refresh the grid, the address combo box and the buttons. Grid rows keep the machine object
 * in cell 0 for UpdateGrid to read back. Init must run after construction to fill the grid and
 * start the first status read.
 */
using System;
using System.Net;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using ZenroLin;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;

namespace CaldeVik
{
    /// <summary>
    /// Modal-style form. Its buttons and closing are both gated on whether the single background
    /// worker is busy, so only one trap operation is in flight at a time.
    /// </summary>
    public class CDialogServerConfiguration : Form
    {
        /// <summary>
        /// Supplies the host list once in the constructor, and a fresh settings Hashtable at the
        /// start of every background run.
        /// </summary>
        IHostMgr m_XNetMgr_O;
        /// <summary>
        /// Hosts kept by the constructor, in GetHosts order. The same ArrayList reference goes to
        /// the worker as Arg.Servers_O, and grid rows are added in this order.
        /// </summary>
        ArrayList m_Servers_O;

        public CDialogServerConfiguration(IHostMgr _XNetMgr_O)
        {
            // Must come first: it creates m_bgWorker and the other controls that the handler
            // wiring below and Init use.
            InitializeComponent();
            m_XNetMgr_O = _XNetMgr_O;

            // Get active servers (servers having their computer object) 
            m_Servers_O = new ArrayList();
            // Only hosts that have an TorbetorMachine_O are kept. All later code reads TorbetorMachine_O
            // with no null check, and it relies on this filter.
            foreach (IHost _Host_O in m_XNetMgr_O.GetHosts())
            {
                if(_Host_O.TorbetorMachine_O != null)
                {
                   m_Servers_O.Add(_Host_O);
                }
            }

            // The worker's events are wired here, not in the designer code. ReportProgress works
            // only because InitializeComponent sets WorkerReportsProgress to true.
            m_bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            m_bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            m_bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
        }

        /// <summary>
        /// Rebuilds the grid from scratch and then starts a status-only refresh in the background.
        /// RunWorkerAsync throws if the worker is already busy, so this must not be called while a
        /// run is in progress.
        /// </summary>
        public void Init()
        {
            // Update UI
            //
            // Servers
            m_comboBoxIPAddress.Enabled = false;
            m_GridServer.Rows.Clear();
            // Filler for the IP columns a host does not use, so every row always has all twelve
            // cells set.
            IPAddress DefaultIpAddr_O = new IPAddress(new byte[4] { 0, 0, 0, 0 });
            foreach (IHost _Host_O in m_Servers_O)
            {
                ITorbetorMachine _TorbetorMachine_O = _Host_O.TorbetorMachine_O;

                // Fill in server data
                object[] Data = new object[1 + 1 + 10];
                // Row layout is cell 0 for the machine object, cell 1 for the status, and cells 2
                // to 11 for up to ten trap targets. UpdateGrid depends on this exact layout.
                int i = 0;
                // Host object
                Data[i++] = _TorbetorMachine_O; 
                // IP Trap config status
                Data[i++] = _TorbetorMachine_O.LocalIpTrapConfigStatus_e;
                // IP adresses
                foreach (IPAddress IpAddr_O in _TorbetorMachine_O.TrapTargets_O)
                {
                    Data[i++] = IpAddr_O;
                }
                // Pads the rest of the row. With 3 targets, i stops at 5, and cells 5 to 11 (seven
                // cells) get the zero address.
                while (i<(1 + 1 + 10))
                {
                    Data[i++] = DefaultIpAddr_O;
                }
                m_GridServer.Rows.Add(Data);
                // The row just added is the last one, so its status cell is coloured here.
                // UpdateGrid repeats the colouring after each refresh.
                m_GridServer.Rows[m_GridServer.Rows.Count-1].Cells[1].Style.BackColor = 
                    StatusToColor(_TorbetorMachine_O.LocalIpTrapConfigStatus_e);
            }
            // The combo box stays disabled until the completion handler refills it through
            // UpdateIpAdressSelection.
            m_comboBoxIPAddress.Enabled = false;

            // Get data
            BGWORKER_PARAM Arg = new BGWORKER_PARAM();
            // The initial action only reads the status of each host, so no address is passed.
            Arg.UserAction_e = UserAction.UpdateTrapTarget;
            Arg.Servers_O = m_Servers_O;
            Arg.IPAddress_O = null;
            m_bgWorker.RunWorkerAsync(Arg);

            // Called after RunWorkerAsync so that IsBusy is already true and all three buttons are
            // disabled during the first read.
            UpdateButtons();
        }

        /// <summary>
        /// Closing is refused while the worker runs, because its handlers would otherwise touch
        /// controls of a closed form.
        /// </summary>
        private void CDialogServerConfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(m_bgWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }

        private void m_buttonRemove_Click(object sender, EventArgs e)
        {
            // Needs an idle worker and at least one listed address. The combo items are IPAddress
            // objects added by UpdateIpAdressSelection, which is why the cast below holds.
            if(m_bgWorker.IsBusy == false && m_comboBoxIPAddress.Items.Count > 0)
            {
                m_comboBoxIPAddress.Enabled = false;
                BGWORKER_PARAM Arg = new BGWORKER_PARAM();
                Arg.UserAction_e = UserAction.RemoveEntry;
                Arg.Servers_O = m_Servers_O;
                IPAddress IpAddr_O = (IPAddress)m_comboBoxIPAddress.SelectedItem;
                Arg.IPAddress_O = IpAddr_O;
                m_bgWorker.RunWorkerAsync(Arg);

                UpdateButtons();
            }
        }

        private void m_buttonAddLocal_Click(object sender, EventArgs e)
        {
            // A selected grid row is required, but the action still goes to every server in
            // m_Servers_O. The address for each host is worked out inside DoWork.
            if (m_bgWorker.IsBusy == false && m_GridServer.SelectedRows.Count > 0)
            {
                m_comboBoxIPAddress.Enabled = false;
                BGWORKER_PARAM Arg = new BGWORKER_PARAM();
                Arg.UserAction_e = UserAction.AddLocalIpAdress;
                Arg.Servers_O = m_Servers_O;
                Arg.IPAddress_O = new IPAddress(new byte[4] { 0, 0, 0, 0 });
                m_bgWorker.RunWorkerAsync(Arg);

                UpdateButtons();
            }
        }

        private void m_GridServer_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on a worker thread. It touches no controls and talks to the UI only through
        /// ReportProgress. An exception thrown here reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker _Worker_O = sender as BackgroundWorker;

            // Define xnet settings (AE titles and ports)
            Hashtable _Settings_O = m_XNetMgr_O.GetSettings();

            // Get does to process (i.e. for all servers or a selected one)
            BGWORKER_PARAM Arg = (BGWORKER_PARAM)e.Argument;

            // One progress object is reused and changed for every report in this run.
            BGWORKER_PROGRESS Progress = new BGWORKER_PROGRESS();
            Progress.UserAction_e = Arg.UserAction_e;

            // Progress index
            int ProgressIndex = 0;

            switch (Arg.UserAction_e)
            {
                // Update UI at pre-final stage: after update Trap target operation
                // Then final state: update Trap target operation, wait 2 seconds and repeat for max 5 times (10s)
                case UserAction.RemoveEntry:
                // Add and remove run in two phases over all servers. The first phase sends the
                // change and fills 0 to 50 percent, and the second reads each host back and fills
                // 50 to 100 percent.
                case UserAction.AddLocalIpAdress:
                    // Loop over all servers and perform configuration
                    foreach(IHost _Host_O in Arg.Servers_O)
                    {
                        Progress.Server_O = _Host_O;
                        Progress.Updated_b = false;

                        // Name progress
                        IPAddress IpAddr_O;
                        if (Arg.UserAction_e == UserAction.AddLocalIpAdress)
                        {
                            // The local address is worked out per host from that host's own
                            // address, so different hosts can receive different addresses.
                            IpAddr_O = CUtility.S_getBestLocalIpAddress(_Host_O.GetIpAddress());
                            Progress.pStatus_c = "Add IP address " + IpAddr_O.ToString()
                                + " to " + _Host_O.ToString();
                        }
                        else
                        {
                            IpAddr_O = Arg.IPAddress_O;
                            Progress.pStatus_c = "Remove IP address " + IpAddr_O.ToString()
                                + " from " + _Host_O.ToString();
                        }

                        // Save status
                        int Percent = (int)((float)(50 * ++ProgressIndex) / ((float)Arg.Servers_O.Count));
                        // ProgressIndex is raised before use, so the last server lands on exactly
                        // 50. With 4 servers, 50*1/4 = 12.5 truncates to 12, then 25, 37 and 50.
                        _Worker_O.ReportProgress(Percent, Progress);

                        // Update trap target
                        TrapTargetOperation Operation_e = Arg.UserAction_e == UserAction.AddLocalIpAdress 
                            ? TrapTargetOperation.Add : TrapTargetOperation.Remove;
                        // The returned status is not read here. The readback loop below is what
                        // shows the result in the grid.
                        _Host_O.TorbetorMachine_O.ConfigureTrapTarget(_Settings_O, IpAddr_O, Operation_e);
                    }

                    // Loop over all servers to request status
                    ProgressIndex = 0;
                    // The index is reset so the readback phase counts again from the first server,
                    // on top of the 50 percent base.
                    foreach (IHost _Host_O in Arg.Servers_O)
                    {
                        ITorbetorMachine _TorbetorMachine_O = _Host_O.TorbetorMachine_O;

                        // Save status
                        Progress.Server_O = _Host_O;
                        Progress.Updated_b = false;
                        Progress.pStatus_c = "Get configuration of " + _Host_O.ToString();
                        // With 4 servers this reports 62, 75, 87 and 100.
                        int Percent = 50 + (int)((float)(50 * ++ProgressIndex) / ((float)Arg.Servers_O.Count));
                        _Worker_O.ReportProgress(Percent, Progress);

                        // Str status request
                        int Trials = 5;
                        // Retries while the refresh call succeeds but the status is still Unknown,
                        // sleeping 2 s between tries. Trials-- is checked last, so it is only used
                        // up after both other tests pass. This gives at most 5 sleeps, about 10 s
                        // per server. A call that returns anything other than Success
                        // ends the loop at once.
                        while (_TorbetorMachine_O.UpdateTrapTarget(_Settings_O) == HostErrorStatus.Success
                            && _TorbetorMachine_O.LocalIpTrapConfigStatus_e == LocalIpTrapConfigStatus.Unknown
                            && (Trials--) > 0)
                        {
                            Thread.Sleep(2000);
                        }
                        // Updated_b set to true makes ProgressChanged redraw the grid now that
                        // this host's state has been refreshed. The next report reuses the same
                        // percent.
                        Progress.Updated_b = true;

                        // For UI update
                        Progress.pStatus_c = "Done";
                        _Worker_O.ReportProgress(Percent, Progress);
                    }
                    break;

                // Update UI when status is updated
                case UserAction.UpdateTrapTarget:
                    // Loop over all servers and update Trap target configuration
                    foreach (IHost _Host_O in Arg.Servers_O)
                    {
                        ITorbetorMachine _TorbetorMachine_O = _Host_O.TorbetorMachine_O;

                        // UI update
                        Progress.Server_O = _Host_O;
                        Progress.Updated_b = false;
                        Progress.pStatus_c = "Get configuration of " + _Host_O.ToString();
                        // A single phase takes the full range. With 3 servers the reports are 33,
                        // 66 and 100.
                        int Percent = (int)((float)(100 * ++ProgressIndex) / ((float)Arg.Servers_O.Count));
                        _Worker_O.ReportProgress(Percent, Progress);

                        int Trials = 5;
                        // Same bounded retry as after add/remove: up to 5 refreshes 2 s apart
                        // while the status stays Unknown. It stops early as soon as a refresh
                        // returns anything other than Success.
                        while (_TorbetorMachine_O.UpdateTrapTarget(_Settings_O) == HostErrorStatus.Success
                            && _TorbetorMachine_O.LocalIpTrapConfigStatus_e == LocalIpTrapConfigStatus.Unknown
                            && (Trials--) > 0)
                        {
                            Thread.Sleep(2000);
                        }
                        // Marks this host as refreshed, so the following report redraws the grid.
                        Progress.Updated_b = true;

                        // For UI update
                        Progress.pStatus_c = "Done";
                        _Worker_O.ReportProgress(Percent, Progress);
                    }
                    break;
            }

            e.Result = 0;
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends, whether it finished or threw. IsBusy is already
        /// false here, so UpdateButtons at the end enables the buttons again.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set status
            m_labelStatus.Text = e.Error != null ? "Error: " + e.Error.Message : "Idle";

            // Reset progress bar
            m_progressBar.Value = 0;

            // Update grid
            UpdateGrid();

            // Update IP Adress combo box
            UpdateIpAdressSelection();

            UpdateButtons();
        }

        /// <summary>
        /// Runs on the UI thread. The grid is redrawn only for reports that follow a status
        /// refresh, and reports that only change the status text just update the label and bar.
        /// </summary>
        void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BGWORKER_PROGRESS Progress = (BGWORKER_PROGRESS)e.UserState;

            m_labelStatus.Text = Progress.pStatus_c;
            if (Progress.Updated_b == true)
            {
                // Update server status
                UpdateGrid();
            }
            // Update progress bar
            m_progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Button state depends only on IsBusy. Selection in the grid or combo box is checked
        /// later, in the click handlers.
        /// </summary>
        private void UpdateButtons()
        {
            if(m_bgWorker.IsBusy)
            {
                m_buttonAddLocal.Enabled = false;
                m_buttonRemove.Enabled = false;
                m_buttonClose.Enabled = false;
            }
            else
            {
                m_buttonClose.Enabled = true;
                m_buttonAddLocal.Enabled = true;
                m_buttonRemove.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the combo box with the union of all trap targets across servers, each address
        /// listed once in first-seen order. For example, hosts holding [A,B] and [B,C] give A, B,
        /// C.
        /// </summary>
        private void UpdateIpAdressSelection()
        {
            m_comboBoxIPAddress.Items.Clear();
            foreach (IHost _Host_O in m_Servers_O)
            {
                foreach (IPAddress IpAddr_O in _Host_O.TorbetorMachine_O.TrapTargets_O)
                {
                    // Look for an existing entry
                    bool Exit_b = false;
                    foreach (IPAddress _Entry_O in m_comboBoxIPAddress.Items)
                    {
                        // Uses IPAddress.Equals, which compares address values, so the same
                        // address coming from two hosts matches even when they are different
                        // objects.
                        if(_Entry_O.Equals(IpAddr_O) == true)
                        {
                            Exit_b = true;
                            break;
                        }
                    }

                    // New entry
                    if (Exit_b == false)
                    {
                        m_comboBoxIPAddress.Items.Add(IpAddr_O);
                    }
                }
            }

            // Enabled even when the list is empty. The Remove click still refuses to run with no
            // items.
            m_comboBoxIPAddress.Enabled = true;
            if (m_comboBoxIPAddress.Items.Count > 0)
            {
                // Pre-selects the first entry so that SelectedItem holds an address when Remove is
                // clicked.
                m_comboBoxIPAddress.SelectedItem = m_comboBoxIPAddress.Items[0];
            }
        }

        /// <summary>
        /// Updates the rows in place. It assumes the rows still follow m_Servers_O order and that
        /// cell 0 holds the ITorbetorMachine placed there by Init.
        /// </summary>
        private void UpdateGrid()
        {
            IPAddress DefaultIpAddr_O = new System.Net.IPAddress(new byte[4] { 0, 0, 0, 0 });
            // Existing rows are updated in place rather than rebuilt, so row order still matches
            // the order set by Init.
            foreach (DataGridViewRow Row in m_GridServer.Rows)
            {
                // Host object
                ITorbetorMachine _TorbetorMachine_O = (ITorbetorMachine)Row.Cells[0].Value;

                // IP Trap config status
                Row.Cells[1].Value = _TorbetorMachine_O.LocalIpTrapConfigStatus_e;
                Row.Cells[1].Style.BackColor =
                    StatusToColor(_TorbetorMachine_O.LocalIpTrapConfigStatus_e);

                // IP adresses
                int Index = 2;
                foreach (IPAddress IpAddr_O in _TorbetorMachine_O.TrapTargets_O)
                {
                   Row.Cells[Index++].Value = IpAddr_O;
                }
                // Padding also overwrites cells left over from a longer earlier list. After
                // removing one of three targets, cell 4 is reset to the zero address instead of
                // keeping the old value.
                while (Index < (1 + 1 + 10))
                {
                    Row.Cells[Index++].Value = DefaultIpAddr_O;
                }
            }
        }

        /// <summary>
        /// Maps a trap status to a cell colour. Unknown is shown like the partial states, and any
        /// status not listed here stays light gray.
        /// </summary>
        private Color StatusToColor(LocalIpTrapConfigStatus _Status_e)
        {
            Color Color = Color.LightGray;

            // Any status that no case below lists keeps the light gray default set above.
            switch (_Status_e)
            {
                // Not configured
                case LocalIpTrapConfigStatus.InsufficientRights: 
                    Color = Color.Red;
                    break;

                // Partially configured entries
                case LocalIpTrapConfigStatus.NotInService: 
                case LocalIpTrapConfigStatus.NotReady: 
                case LocalIpTrapConfigStatus.Unknown: 
                    Color = Color.Orange;
                    break;

                // Configured
                case LocalIpTrapConfigStatus.OK: 
                    Color = Color.LightGreen;
                    break;
            }

            return Color;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when present. The base Form then releases
            // the controls it owns.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogServerConfiguration));
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_bgWorker = new System.ComponentModel.BackgroundWorker();
            this.m_GridServer = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTrapCfgStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIPAddress10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxServerSelection = new System.Windows.Forms.GroupBox();
            this.m_labelStatus = new System.Windows.Forms.Label();
            this.m_buttonRemove = new System.Windows.Forms.Button();
            this.m_buttonAddLocal = new System.Windows.Forms.Button();
            this.m_labelIPAddress = new System.Windows.Forms.Label();
            this.m_comboBoxIPAddress = new System.Windows.Forms.ComboBox();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridServer)).BeginInit();
            this.groupBoxServerSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonClose.Location = new System.Drawing.Point(860, 462);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(75, 23);
            this.m_buttonClose.TabIndex = 4;
            this.m_buttonClose.Text = "Close";
            this.m_buttonClose.UseVisualStyleBackColor = true;
            // 
            // m_bgWorker
            // 
            this.m_bgWorker.WorkerReportsProgress = true;
            this.m_bgWorker.WorkerSupportsCancellation = true;
            // 
            // m_GridServer
            // 
            this.m_GridServer.AllowUserToAddRows = false;
            this.m_GridServer.AllowUserToDeleteRows = false;
            this.m_GridServer.AllowUserToResizeRows = false;
            this.m_GridServer.BackgroundColor = System.Drawing.SystemColors.Control;
            this.m_GridServer.ColumnHeadersHeight = 20;
            this.m_GridServer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_GridServer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.ColumnTrapCfgStatus,
            this.ColumnIPAddress1,
            this.ColumnIPAddress2,
            this.ColumnIPAddress3,
            this.ColumnIPAddress4,
            this.ColumnIPAddress5,
            this.ColumnIPAddress6,
            this.ColumnIPAddress7,
            this.ColumnIPAddress8,
            this.ColumnIPAddress9,
            this.ColumnIPAddress10});
            this.m_GridServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GridServer.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_GridServer.GridColor = System.Drawing.SystemColors.Control;
            this.m_GridServer.Location = new System.Drawing.Point(3, 16);
            this.m_GridServer.Name = "m_GridServer";
            this.m_GridServer.ReadOnly = true;
            this.m_GridServer.RowHeadersVisible = false;
            this.m_GridServer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_GridServer.Size = new System.Drawing.Size(935, 342);
            this.m_GridServer.TabIndex = 5;
            this.m_GridServer.SelectionChanged += new System.EventHandler(this.m_GridServer_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Host Name";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 150;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // ColumnTrapCfgStatus
            // 
            this.ColumnTrapCfgStatus.HeaderText = "LocalIP";
            this.ColumnTrapCfgStatus.Name = "ColumnTrapCfgStatus";
            this.ColumnTrapCfgStatus.ReadOnly = true;
            this.ColumnTrapCfgStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnTrapCfgStatus.Width = 60;
            // 
            // ColumnIPAddress1
            // 
            this.ColumnIPAddress1.HeaderText = "IPAddress 1";
            this.ColumnIPAddress1.Name = "ColumnIPAddress1";
            this.ColumnIPAddress1.ReadOnly = true;
            this.ColumnIPAddress1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress1.Width = 70;
            // 
            // ColumnIPAddress2
            // 
            this.ColumnIPAddress2.HeaderText = "IPAddress 2";
            this.ColumnIPAddress2.Name = "ColumnIPAddress2";
            this.ColumnIPAddress2.ReadOnly = true;
            this.ColumnIPAddress2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress2.Width = 70;
            // 
            // ColumnIPAddress3
            // 
            this.ColumnIPAddress3.HeaderText = "IPAddress 3";
            this.ColumnIPAddress3.Name = "ColumnIPAddress3";
            this.ColumnIPAddress3.ReadOnly = true;
            this.ColumnIPAddress3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress3.Width = 70;
            // 
            // ColumnIPAddress4
            // 
            this.ColumnIPAddress4.HeaderText = "IPAddress 4";
            this.ColumnIPAddress4.Name = "ColumnIPAddress4";
            this.ColumnIPAddress4.ReadOnly = true;
            this.ColumnIPAddress4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress4.Width = 70;
            // 
            // ColumnIPAddress5
            // 
            this.ColumnIPAddress5.HeaderText = "IPAddress 5";
            this.ColumnIPAddress5.Name = "ColumnIPAddress5";
            this.ColumnIPAddress5.ReadOnly = true;
            this.ColumnIPAddress5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress5.Width = 70;
            // 
            // ColumnIPAddress6
            // 
            this.ColumnIPAddress6.HeaderText = "IPAddress 6";
            this.ColumnIPAddress6.Name = "ColumnIPAddress6";
            this.ColumnIPAddress6.ReadOnly = true;
            this.ColumnIPAddress6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress6.Width = 70;
            // 
            // ColumnIPAddress7
            // 
            this.ColumnIPAddress7.HeaderText = "IPAddress 7";
            this.ColumnIPAddress7.Name = "ColumnIPAddress7";
            this.ColumnIPAddress7.ReadOnly = true;
            this.ColumnIPAddress7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress7.Width = 70;
            // 
            // ColumnIPAddress8
            // 
            this.ColumnIPAddress8.HeaderText = "IPAddress 8";
            this.ColumnIPAddress8.Name = "ColumnIPAddress8";
            this.ColumnIPAddress8.ReadOnly = true;
            this.ColumnIPAddress8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress8.Width = 70;
            // 
            // ColumnIPAddress9
            // 
            this.ColumnIPAddress9.HeaderText = "IPAddress 9";
            this.ColumnIPAddress9.Name = "ColumnIPAddress9";
            this.ColumnIPAddress9.ReadOnly = true;
            this.ColumnIPAddress9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress9.Width = 70;
            // 
            // ColumnIPAddress10
            // 
            this.ColumnIPAddress10.HeaderText = "IPAddress 10";
            this.ColumnIPAddress10.Name = "ColumnIPAddress10";
            this.ColumnIPAddress10.ReadOnly = true;
            this.ColumnIPAddress10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIPAddress10.Width = 80;
            // 
            // groupBoxServerSelection
            // 
            this.groupBoxServerSelection.Controls.Add(this.m_GridServer);
            this.groupBoxServerSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxServerSelection.Location = new System.Drawing.Point(0, 0);
            this.groupBoxServerSelection.Name = "groupBoxServerSelection";
            this.groupBoxServerSelection.Size = new System.Drawing.Size(941, 361);
            this.groupBoxServerSelection.TabIndex = 6;
            this.groupBoxServerSelection.TabStop = false;
            this.groupBoxServerSelection.Text = "Trap Configuration";
            // 
            // m_labelStatus
            // 
            this.m_labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelStatus.AutoSize = true;
            this.m_labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelStatus.Location = new System.Drawing.Point(15, 431);
            this.m_labelStatus.MinimumSize = new System.Drawing.Size(360, 18);
            this.m_labelStatus.Name = "m_labelStatus";
            this.m_labelStatus.Size = new System.Drawing.Size(360, 18);
            this.m_labelStatus.TabIndex = 7;
            this.m_labelStatus.Text = "Idle";
            this.m_labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonRemove
            // 
            this.m_buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonRemove.Location = new System.Drawing.Point(221, 368);
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_buttonRemove.Size = new System.Drawing.Size(86, 23);
            this.m_buttonRemove.TabIndex = 3;
            this.m_buttonRemove.Text = "Remove";
            this.m_buttonRemove.UseVisualStyleBackColor = true;
            this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
            // 
            // m_buttonAddLocal
            // 
            this.m_buttonAddLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonAddLocal.Location = new System.Drawing.Point(221, 395);
            this.m_buttonAddLocal.Name = "m_buttonAddLocal";
            this.m_buttonAddLocal.Size = new System.Drawing.Size(86, 23);
            this.m_buttonAddLocal.TabIndex = 4;
            this.m_buttonAddLocal.Text = "Add Local IP";
            this.m_buttonAddLocal.UseVisualStyleBackColor = true;
            this.m_buttonAddLocal.Click += new System.EventHandler(this.m_buttonAddLocal_Click);
            // 
            // m_labelIPAddress
            // 
            this.m_labelIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelIPAddress.AutoSize = true;
            this.m_labelIPAddress.Location = new System.Drawing.Point(15, 371);
            this.m_labelIPAddress.Name = "m_labelIPAddress";
            this.m_labelIPAddress.Size = new System.Drawing.Size(61, 13);
            this.m_labelIPAddress.TabIndex = 8;
            this.m_labelIPAddress.Text = "IP Address:";
            // 
            // m_comboBoxIPAddress
            // 
            this.m_comboBoxIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_comboBoxIPAddress.FormattingEnabled = true;
            this.m_comboBoxIPAddress.Location = new System.Drawing.Point(82, 368);
            this.m_comboBoxIPAddress.Name = "m_comboBoxIPAddress";
            this.m_comboBoxIPAddress.Size = new System.Drawing.Size(121, 21);
            this.m_comboBoxIPAddress.TabIndex = 9;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_progressBar.Location = new System.Drawing.Point(15, 461);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(360, 22);
            this.m_progressBar.TabIndex = 10;
            // 
            // CDialogServerConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonClose;
            this.ClientSize = new System.Drawing.Size(941, 493);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_comboBoxIPAddress);
            this.Controls.Add(this.m_labelIPAddress);
            this.Controls.Add(this.m_buttonRemove);
            this.Controls.Add(this.m_buttonAddLocal);
            this.Controls.Add(this.m_labelStatus);
            this.Controls.Add(this.groupBoxServerSelection);
            this.Controls.Add(this.m_buttonClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1200, 531);
            this.MinimumSize = new System.Drawing.Size(949, 531);
            this.Name = "CDialogServerConfiguration";
            this.Text = "Trap Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogServerConfiguration_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_GridServer)).EndInit();
            this.groupBoxServerSelection.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_buttonClose;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only worker in the dialog. Every action goes through it, and its IsBusy flag is the
        /// one guard against overlapping runs.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_bgWorker;
        /// <summary>
        /// Read-only and not sortable. UpdateGrid therefore reads the machine back from cell 0 and
        /// expects rows in their original order.
        /// </summary>
        private System.Windows.Forms.DataGridView m_GridServer;
        private System.Windows.Forms.GroupBox groupBoxServerSelection;
        private System.Windows.Forms.Label m_labelStatus;
        private System.Windows.Forms.Button m_buttonRemove;
        private System.Windows.Forms.Button m_buttonAddLocal;
        private System.Windows.Forms.Label m_labelIPAddress;
        /// <summary>
        /// Holds IPAddress objects rather than strings, so the Remove click can cast SelectedItem
        /// straight back to IPAddress.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboBoxIPAddress;
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTrapCfgStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress5;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress6;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress7;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress8;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress9;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress10;
    }
}
