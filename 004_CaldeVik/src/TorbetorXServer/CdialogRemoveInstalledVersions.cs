/*
 * Lists every host that has a TorbetorXServer object in a grid and lets the user pick servers and
 * installed versions. It then runs either a version query or a removal on a BackgroundWorker. The
 * constructor builds the shared _servers dictionary, and Init picks a log file and creates one
 * grid row per server. Click handlers only flip Selected and NeedRefresh flags on the Server and
 * version objects. Refresh and Remove pass that same dictionary to mBgWorker_DoWork, which changes
 * it on the worker thread while ProgressChanged and RunWorkerCompleted redraw the grid from it on
 * the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenroLin;
using ZenroLin.TorbetorCommon;
using ZenroLin.Host;

namespace CaldeVik.TorbetorXServer
{
    public class CDialogRemoveInstalledVersions : Form
    {
        /// <summary>
        /// Selects which branch mBgWorker_DoWork runs: Update queries installed versions, and
        /// Remove deletes the selected ones.
        /// </summary>
        private enum Action
        {
            Nothing,
            Update,
            Remove
        }

        /// <summary>
        /// Argument handed to RunWorkerAsync. Servers is the dialog's own _servers dictionary, so
        /// the worker changes the same objects the grid reads.
        /// </summary>
        private struct BGWORKER_PARAM
        {
            public Dictionary<String, Server> Servers;
            public Action Action;
        }

        /// <summary>
        /// Carried as UserState with each progress report; Status_s becomes the status strip text.
        /// </summary>
        private struct BGWORKER_PROGRESS
        {
            public String Status_s;
        }

        /// <summary>
        /// Source of the hosts and of the settings Hashtable passed to every server call.
        /// </summary>
        readonly IHostMgr _xNetMgr;
        /// <summary>
        /// Keyed by hostNameOrIpAddress; every handler and refresh method looks servers up here by
        /// the server-name cell value.
        /// </summary>
        readonly Dictionary<String, Server> _servers;
        /// <summary>
        /// Path of the run log, set by Init and used by ToLogFile.
        /// </summary>
        String _logFileName;

        /// <summary>
        /// When pServerNameC matches a key in _servers, that server is preselected, flagged for
        /// redraw and queried at once through the Refresh handler.
        /// </summary>
        public CDialogRemoveInstalledVersions(IHostMgr xNetMgr, String pServerNameC = "")
        {
            _xNetMgr = xNetMgr;
            InitializeComponent();
            _servers = new Dictionary<String, Server>();
            // Only hosts whose TorbetorXServer_O is non-null get a Server; if two hosts share a
            // name, the later one overwrites the earlier one.
            foreach (IHost myHost in _xNetMgr.GetHosts())
            {
                if (myHost.TorbetorXServer_O != null)
                {
                    _servers[myHost.hostNameOrIpAddress] = new Server(myHost);
                }
            }
            mToolStripStatusLabel.Text = "";
            mToolStripProgressBar.Value = 0;
            _logFileName = string.Empty;
            checkBox_all.Checked = false;

            if (_servers.ContainsKey(pServerNameC))
            {
                _servers[pServerNameC].Selected = true;
                _servers[pServerNameC].NeedRefresh = true;
                btn_refresh_Click(null, null);
            }
        }

        /// <summary>
        /// Creates the grid rows that RefreshGrid and the click handler iterate, so it has to run
        /// before the grid is used.
        /// </summary>
        public void Init()
        {
            // Takes the first unused number, starting at 1. If RemoveInstalledVersion-1.log and
            // -2.log exist, the loop stops at n = 2 and uses -3.log.
            for (Int32 n = 0; ; n++)
            {
                _logFileName = System.IO.Path.Combine(Repository.InstallationLogsDirectory, "RemoveInstalledVersion-" + (n + 1) + ".log");
                if (!System.IO.File.Exists(_logFileName))
                {
                    break;
                }
            }

            // Generate grid rows (Rows.Add throws for a count of 0: none without servers)
            if (_servers.Count > 0)
            {
                mDataGridViewVersions.Rows.Add(_servers.Count);
            }
            // Row i gets the Id of the i-th server in dictionary enumeration order; later lookups
            // read this cell back as the key.
            for (int i = 0; i < _servers.Count; i++)
            {
                mDataGridViewVersions.Rows[i].Cells[ColumnServerName.Index].Value = _servers.Values.ToArray()[i].Id;
            }

            // Remove stays disabled until RefreshButtons finds at least one selected version.
            Multicam14WarningLabel.Visible = false;
            m_buttonRemove.Enabled = false;
        }

        /// <summary>
        /// Wired to CellClick, so it fires for a click anywhere in a cell, not only on its content.
        /// Clicks on the header row have RowIndex -1 and are ignored.
        /// </summary>
        private void mDataGridViewVersions_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            this.mDataGridViewVersions.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
            // While the worker runs it reads and writes these Server objects, so selection changes
            // are ignored until it finishes.
            if (mBgWorker.IsBusy)
            {
                return;
            }
            
            String serverName = (String)mDataGridViewVersions.Rows[e.RowIndex].Cells[ColumnServerName.Index].Value;
            if (e.ColumnIndex == ColumnCheckBox.Index)
            {
                // The checkbox column is read-only, so the tick is stored in Server.Selected and
                // written back into the cell by RefreshGrid.
                _servers[serverName].Selected = !_servers[serverName].Selected;
            }
            else if (e.ColumnIndex == ColumnServerName.Index)
            {
                // Clicking the name toggles the whole row. With no version selected, check is true
                // and all versions become selected; with one or more selected, all are cleared.
                Boolean check = _servers[serverName].Versions.Values.Count(version => version.Selected) == 0;
                foreach (var version in _servers[serverName].Versions)
                {
                    version.Value.Selected = check;
                }
            }
            else if (e.ColumnIndex >= ColumnVersion2.Index && e.ColumnIndex <= ColumnVersion10.Index)
            {
                // Empty version cells hold String.Empty, which is not a version key, so clicking
                // them changes nothing.
                DataGridViewCell cell = mDataGridViewVersions.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell.Value is String && _servers[serverName].Versions.ContainsKey((String)cell.Value))
                {
                    String versionName = (String)cell.Value;
                    _servers[serverName].Versions[versionName].Selected = !_servers[serverName].Versions[versionName].Selected;
                }
            }
            // Every click path marks the row, because RefreshGrid redraws only rows flagged
            // NeedRefresh.
            _servers[serverName].NeedRefresh = true;
            RefreshGrid();
            RefreshButtons();
        }

        /// <summary>
        /// Sets the server checkbox on every row to the master value; version selections are left
        /// unchanged.
        /// </summary>
        private void checkBox_all_CheckedChanged(object sender, EventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                return;
            }

            foreach (var server in _servers.Values)
            {
                server.Selected = checkBox_all.Checked;
                server.NeedRefresh = true;
            }
            RefreshGrid();
            RefreshButtons();
        }

        /// <summary>
        /// Queries only servers whose Selected flag is set.
        /// </summary>
        private void btn_refresh_Click(object sender, EventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                return;
            }
            var bgWorkerParam = new BGWORKER_PARAM
            {
                Action = Action.Update,
                Servers = _servers
            };

            // RunWorkerAsync makes IsBusy true immediately, so the RefreshButtons call that
            // follows locks the controls.
            mBgWorker.RunWorkerAsync(bgWorkerParam);
            RefreshButtons();
        }

        /// <summary>
        /// Removes every selected version on every server, whether or not that server's row is
        /// ticked.
        /// </summary>
        private void m_buttonRemove_Click(object sender, EventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                return;
            }

            var bgWorkerParam = new BGWORKER_PARAM
            {
                Action = Action.Remove,
                Servers = _servers
            };

            mBgWorker.RunWorkerAsync(bgWorkerParam);
            RefreshButtons();
        }

        #region backgroundWorker
        /// <summary>
        /// Blocks closing while a run is in progress; the Close button is also disabled then.
        /// </summary>
        private void CDialogRemoveInstalledVersions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the worker thread and reports each step before doing it.
        /// </summary>
        private void mBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Settings are fetched once and passed to every server call in this run.
            Hashtable settings = _xNetMgr.GetSettings();

            var argument = (BGWORKER_PARAM)e.Argument;
            var bgWorkerProgress = new BGWORKER_PROGRESS();

            Boolean removeFailedFlag = false;
            Int32 n = 0;

            switch (argument.Action)
            {
                case Action.Update:
                {
                    // The count is a Single so the percentage keeps its fraction. With 3 selected
                    // servers, n = 1, 2, 3 gives 33, 66 and 100, so the bar reaches 100 as the
                    // last server starts.
                    var nbServers = (Single)argument.Servers.Values.Count(server => server.Selected);
                    foreach (var server in argument.Servers.Values.Where(server => server.Selected))
                    {
                        server.Status = ServerStatus.Processing;
                        bgWorkerProgress.Status_s = "Get installed versions from " + server.Id;
                        ToLogFile(bgWorkerProgress.Status_s);
                        int percentage = (Int32)(100 * ++n / nbServers);
                        worker?.ReportProgress(percentage, bgWorkerProgress);
                        // Any result other than Success is logged as a timeout.
                        if (server.UpdateInstalledVersionAndCurrentRevision(settings) != HostErrorStatus.Success)
                        {
                            ToLogFile("\t - Timeout");
                        }
                        else
                        {
                            ToLogFile("\t - " + server.CurrentVersion + "(current)");
                            foreach (KeyValuePair<String, Version> kvp in server.Versions)
                            {
                                ToLogFile("\t - " + kvp);
                            }
                        }
                    }
                    break;
                }

                case Action.Remove:
                {
                    // Counted over all servers before the loop. With 2 versions selected on one
                    // server and 1 on another, the reports are 33, 66 and 100.
                    Int32 totalOperations = _servers.Values.Sum(server => server.Versions.Values.Count(version => version.Selected));
                    foreach (var server in argument.Servers.Values)
                    {
                        foreach (var version in server.Versions.Values.Where(version => version.Selected))
                        {
                            server.Versions[version.Name].Status = VersionStatus.Processing;
                            bgWorkerProgress.Status_s = "Remove version " + version.Name + " from " + server.Id;
                            ToLogFile(bgWorkerProgress.Status_s);
                            // The cast to Single means a zero total never reaches the division,
                            // because with nothing selected the inner loop does not run.
                            int percentage = (Int32)(100 * ++n / (Single)totalOperations);
                            worker?.ReportProgress(percentage, bgWorkerProgress);
                            if (server.RemoveInstalledVersion(settings, version.Name) != HostErrorStatus.Success)
                            {
                                ToLogFile("ERROR: Remove version " + version.Name + " from " + server.Id + " failed!");
                                removeFailedFlag = true;
                            }
                            else
                            {
                                ToLogFile("Remove version " + version.Name + " from " + server.Id + " Success!");
                            }
                        }
                        // Called once per server after its selected versions are processed, even
                        // when it had none selected.
                        server.RefreshVersions();
                    }
                    break;
                }
            }
            // 1 means at least one removal failed; an Update run always yields 0.
            e.Result = removeFailedFlag ? 1 : 0;
        }

        /// <summary>
        /// Runs on the UI thread, so it can touch controls. It updates the status strip and redraws
        /// the flagged rows.
        /// </summary>
        private void mBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BGWORKER_PROGRESS result = (BGWORKER_PROGRESS)e.UserState;
            mToolStripStatusLabel.Text = result.Status_s;
            mToolStripProgressBar.Value = e.ProgressPercentage;
            RefreshGrid();
        }

        /// <summary>
        /// IsBusy is already false when this runs, so the closing RefreshButtons call unlocks the
        /// controls.
        /// </summary>
        private void mBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mToolStripStatusLabel.Text = "";
            mToolStripProgressBar.Value = 0;

            // The warning appears only after a Remove run in which at least one removal failed.
            // A worker that threw has no Result: its error is shown instead.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if ((int)e.Result > 0)
            {
                MessageBox.Show("Some versions have not been successfully removed. Remove these versions via the Maintenance\\Versions menu on the server.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            RefreshGrid();
            RefreshButtons();
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Each redrawn row sets the warning label's visibility, so the last flagged row in grid
        /// order decides whether it is shown.
        /// </summary>
        private void RefreshGrid()
        {
            foreach (DataGridViewRow row in mDataGridViewVersions.Rows)
            {
                String serverName = (String)row.Cells[ColumnServerName.Index].Value;
                if (_servers[serverName].NeedRefresh)
                {
                    RefreshServerCheckBox(row, serverName);
                    RefreshVersions(row, serverName);
                    Multicam14WarningLabel.Visible = _servers[serverName].Versions.Values.Count(version => version.Status == VersionStatus.LowerThan15) > 0;
                }
            }
        }

        /// <summary>
        /// Pink marks a Timeout status, gray marks Processing, and any other status is white.
        /// </summary>
        private void RefreshServerCheckBox(DataGridViewRow row, String serverName)
        {
            DataGridViewCell cell = row.Cells[ColumnCheckBox.Index];
            cell.Value = _servers[serverName].Selected;
            switch (_servers[serverName].Status)
            {
                case ServerStatus.Timeout:
                    cell.Style.BackColor = Color.LightPink;
                    break;
                case ServerStatus.Processing:
                    cell.Style.BackColor = Color.LightGray;
                    break;
                default:
                    cell.Style.BackColor = Color.White;
                    break;
            }
        }

        /// <summary>
        /// ColumnVersion1 shows the current version's name, or null if there is none. The nine
        /// columns ColumnVersion2 to ColumnVersion10 show Versions keys in enumeration order, so
        /// any version past the ninth is not shown, and unused slots are blank on white.
        /// </summary>
        private void RefreshVersions(DataGridViewRow row, String serverName)
        {
            Server server = _servers[serverName];
            row.Cells[ColumnVersion1.Index].Value = server.CurrentVersion?.Name;

            Int32 index = 0;
            for (Int32 i = ColumnVersion2.Index; i <= ColumnVersion10.Index; i++)
            {
                String name = String.Empty;
                Color bgColor = Color.White;
                Color fgColor = Color.Black;
                if (index < server.Versions.Count)
                {
                    name = server.Versions.Keys.ToArray()[index];
                    // Selection outranks status: a selected version stays black even while
                    // Processing or after RemoveFailed.
                    if (_servers[serverName].Versions[name].Selected)
                    {
                        bgColor = Color.Black;
                        fgColor = Color.White;
                    }
                    else if (_servers[serverName].Versions[name].Status == VersionStatus.Processing)
                    {
                        bgColor = Color.LightGray;
                        fgColor = Color.Black;
                    }
                    else if (_servers[serverName].Versions[name].Status == VersionStatus.RemoveFailed)
                    {
                        bgColor = Color.LightPink;
                        fgColor = Color.Black;
                    }
                }
                row.Cells[i].Value = name;
                row.Cells[i].Style.BackColor = bgColor;
                row.Cells[i].Style.ForeColor = fgColor;
                index++;
            }
        }

        /// <summary>
        /// While busy every control is locked, including Close. Afterwards Remove is enabled only
        /// if some version on some server is selected.
        /// </summary>
        private void RefreshButtons()
        {
            if (mBgWorker.IsBusy)
            {
                checkBox_all.Enabled = false;
                btn_refresh.Enabled = false;
                m_buttonRemove.Enabled = false;
                m_buttonClose.Enabled = false;
                mDataGridViewVersions.Enabled = false;
                return;
            }

            checkBox_all.Enabled = true;
            btn_refresh.Enabled = true;
            m_buttonClose.Enabled = true;
            mDataGridViewVersions.Enabled = true;

            Boolean removeEnable = _servers.Values.Sum(server => server.Versions.Values.Count(version => version.Selected)) != 0;
            m_buttonRemove.Enabled = removeEnable;
        }
        #endregion

        /// <summary>
        /// Appends the message to the file chosen in Init through CUtility.S_ToLogFile.
        /// </summary>
        private void ToLogFile(string message)
        {
            CUtility.S_ToLogFile(_logFileName, message);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, columns and event wiring. The grid and the checkbox column are
        /// read-only, which is why selection is kept in the Server objects.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogRemoveInstalledVersions));
            System.Windows.Forms.DataGridViewCellStyle rowsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle version1CellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.mDataGridViewVersions = new System.Windows.Forms.DataGridView();
            this.ColumnCheckBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnServerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mStatusStripProgress = new System.Windows.Forms.StatusStrip();
            this.mToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.mToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_buttonRemove = new System.Windows.Forms.Button();
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.mBgWorker = new System.ComponentModel.BackgroundWorker();
            this.Multicam14WarningLabel = new System.Windows.Forms.Label();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.checkBox_all = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.mDataGridViewVersions)).BeginInit();
            this.mStatusStripProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // mDataGridViewVersions
            // 
            this.mDataGridViewVersions.AllowUserToAddRows = false;
            this.mDataGridViewVersions.AllowUserToDeleteRows = false;
            this.mDataGridViewVersions.AllowUserToResizeRows = false;
            resources.ApplyResources(this.mDataGridViewVersions, "mDataGridViewVersions");
            this.mDataGridViewVersions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDataGridViewVersions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheckBox,
            this.ColumnServerName,
            this.ColumnVersion1,
            this.ColumnVersion2,
            this.ColumnVersion3,
            this.ColumnVersion4,
            this.ColumnVersion5,
            this.ColumnVersion6,
            this.ColumnVersion7,
            this.ColumnVersion8,
            this.ColumnVersion9,
            this.ColumnVersion10});
            this.mDataGridViewVersions.MultiSelect = false;
            this.mDataGridViewVersions.Name = "mDataGridViewVersions";
            this.mDataGridViewVersions.ReadOnly = true;
            this.mDataGridViewVersions.RowHeadersVisible = false;
            rowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            rowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.mDataGridViewVersions.RowsDefaultCellStyle = rowsDefaultCellStyle;
            this.mDataGridViewVersions.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mDataGridViewVersions_CellContentClick);
            // 
            // ColumnCheckBox
            // 
            this.ColumnCheckBox.FalseValue = "false";
            this.ColumnCheckBox.Frozen = true;
            resources.ApplyResources(this.ColumnCheckBox, "ColumnCheckBox");
            this.ColumnCheckBox.IndeterminateValue = "false";
            this.ColumnCheckBox.Name = "ColumnCheckBox";
            this.ColumnCheckBox.ReadOnly = true;
            this.ColumnCheckBox.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnCheckBox.TrueValue = "true";
            // 
            // ColumnServerName
            // 
            this.ColumnServerName.Frozen = true;
            resources.ApplyResources(this.ColumnServerName, "ColumnServerName");
            this.ColumnServerName.Name = "ColumnServerName";
            this.ColumnServerName.ReadOnly = true;
            this.ColumnServerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion1
            // 
            version1CellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ColumnVersion1.DefaultCellStyle = version1CellStyle;
            this.ColumnVersion1.Frozen = true;
            resources.ApplyResources(this.ColumnVersion1, "ColumnVersion1");
            this.ColumnVersion1.Name = "ColumnVersion1";
            this.ColumnVersion1.ReadOnly = true;
            this.ColumnVersion1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion2
            // 
            resources.ApplyResources(this.ColumnVersion2, "ColumnVersion2");
            this.ColumnVersion2.Name = "ColumnVersion2";
            this.ColumnVersion2.ReadOnly = true;
            this.ColumnVersion2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion3
            // 
            resources.ApplyResources(this.ColumnVersion3, "ColumnVersion3");
            this.ColumnVersion3.Name = "ColumnVersion3";
            this.ColumnVersion3.ReadOnly = true;
            this.ColumnVersion3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion4
            // 
            resources.ApplyResources(this.ColumnVersion4, "ColumnVersion4");
            this.ColumnVersion4.Name = "ColumnVersion4";
            this.ColumnVersion4.ReadOnly = true;
            this.ColumnVersion4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion5
            // 
            resources.ApplyResources(this.ColumnVersion5, "ColumnVersion5");
            this.ColumnVersion5.Name = "ColumnVersion5";
            this.ColumnVersion5.ReadOnly = true;
            this.ColumnVersion5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion6
            // 
            resources.ApplyResources(this.ColumnVersion6, "ColumnVersion6");
            this.ColumnVersion6.Name = "ColumnVersion6";
            this.ColumnVersion6.ReadOnly = true;
            this.ColumnVersion6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion7
            // 
            resources.ApplyResources(this.ColumnVersion7, "ColumnVersion7");
            this.ColumnVersion7.Name = "ColumnVersion7";
            this.ColumnVersion7.ReadOnly = true;
            this.ColumnVersion7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion8
            // 
            resources.ApplyResources(this.ColumnVersion8, "ColumnVersion8");
            this.ColumnVersion8.Name = "ColumnVersion8";
            this.ColumnVersion8.ReadOnly = true;
            this.ColumnVersion8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion9
            // 
            resources.ApplyResources(this.ColumnVersion9, "ColumnVersion9");
            this.ColumnVersion9.Name = "ColumnVersion9";
            this.ColumnVersion9.ReadOnly = true;
            this.ColumnVersion9.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnVersion10
            // 
            resources.ApplyResources(this.ColumnVersion10, "ColumnVersion10");
            this.ColumnVersion10.Name = "ColumnVersion10";
            this.ColumnVersion10.ReadOnly = true;
            this.ColumnVersion10.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnVersion10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mStatusStripProgress
            // 
            this.mStatusStripProgress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mToolStripProgressBar,
            this.mToolStripStatusLabel});
            resources.ApplyResources(this.mStatusStripProgress, "mStatusStripProgress");
            this.mStatusStripProgress.Name = "mStatusStripProgress";
            // 
            // mToolStripProgressBar
            // 
            this.mToolStripProgressBar.Name = "mToolStripProgressBar";
            resources.ApplyResources(this.mToolStripProgressBar, "mToolStripProgressBar");
            // 
            // mToolStripStatusLabel
            // 
            this.mToolStripStatusLabel.Name = "mToolStripStatusLabel";
            resources.ApplyResources(this.mToolStripStatusLabel, "mToolStripStatusLabel");
            // 
            // m_buttonRemove
            // 
            resources.ApplyResources(this.m_buttonRemove, "m_buttonRemove");
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_buttonRemove.UseVisualStyleBackColor = true;
            this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
            // 
            // m_buttonClose
            // 
            resources.ApplyResources(this.m_buttonClose, "m_buttonClose");
            this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.UseVisualStyleBackColor = true;
            // 
            // mBgWorker
            // 
            this.mBgWorker.WorkerReportsProgress = true;
            this.mBgWorker.WorkerSupportsCancellation = true;
            this.mBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mBgWorker_DoWork);
            this.mBgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mBgWorker_ProgressChanged);
            this.mBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mBgWorker_RunWorkerCompleted);
            // 
            // Multicam14WarningLabel
            // 
            resources.ApplyResources(this.Multicam14WarningLabel, "Multicam14WarningLabel");
            this.Multicam14WarningLabel.Name = "Multicam14WarningLabel";
            // 
            // btn_refresh
            // 
            resources.ApplyResources(this.btn_refresh, "btn_refresh");
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // checkBox_all
            // 
            resources.ApplyResources(this.checkBox_all, "checkBox_all");
            this.checkBox_all.Name = "checkBox_all";
            this.checkBox_all.UseVisualStyleBackColor = true;
            this.checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
            // 
            // CDialogRemoveInstalledVersions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonClose;
            this.Controls.Add(this.checkBox_all);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.Multicam14WarningLabel);
            this.Controls.Add(this.m_buttonClose);
            this.Controls.Add(this.m_buttonRemove);
            this.Controls.Add(this.mStatusStripProgress);
            this.Controls.Add(this.mDataGridViewVersions);
            this.Name = "CDialogRemoveInstalledVersions";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogRemoveInstalledVersions_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.mDataGridViewVersions)).EndInit();
            this.mStatusStripProgress.ResumeLayout(false);
            this.mStatusStripProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView mDataGridViewVersions;
        private System.Windows.Forms.StatusStrip mStatusStripProgress;
        private System.Windows.Forms.Button m_buttonRemove;
        private System.Windows.Forms.Button m_buttonClose;
        /// <summary>
        /// Reports progress, and its DoWork, ProgressChanged and RunWorkerCompleted handlers carry
        /// each run from start to finish.
        /// </summary>
        private System.ComponentModel.BackgroundWorker mBgWorker;
        private System.Windows.Forms.ToolStripProgressBar mToolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel mToolStripStatusLabel;
        private System.Windows.Forms.Label Multicam14WarningLabel;
        private System.Windows.Forms.Button btn_refresh;
        private System.Windows.Forms.CheckBox checkBox_all;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnServerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion5;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion6;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion7;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion8;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion9;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion10;
        #endregion
    }
}
