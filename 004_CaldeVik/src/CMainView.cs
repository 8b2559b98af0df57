/*
 * Runs the main monitoring window: a host tree on the left, a grid container over an alert view on
 * the right, and a capacity pie chart under the tree. The constructor wires one shared host
 * manager into the tree, alert view and grid container, loads the default settings and pulls the
 * polling timeouts back into range. Menu handlers load or save XML configurations, open tool
 * dialogs, and start or stop a BackgroundWorker that runs the manager's MonitorXNet loop. Progress
 * reports from that loop refresh the status bar, tree, grid, alerts and capacity on the UI thread.
 * Closing the window waits for running log downloads and for polling to stop, and the m_Exit_b
 * flag carries the exit request across the worker's completion.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.PieChart;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZenroLin;
using ZenroLin.TorbetorXserver;
using ZenroLin.Host;
using CaldeVik.TorbetorXServer;

namespace CaldeVik
{
    public partial class CMainView : Form
    {
        #region Private variables

        /// <summary>
        /// Set only when a close is requested while polling runs. The completion handler then exits
        /// the application, and the FormClosing that the exit raises skips the save prompt.
        /// </summary>
        private bool m_Exit_b;
        /// <summary>
        /// The shared manager from CHostMgrProvider.GetInstance. The tree, the alert view, the grid
        /// container and every tool dialog receive this same instance.
        /// </summary>
        private IHostMgr m_XNetMgr;

        #endregion

        #region Contructor

        /// <summary>
        /// The child controls are initialised before LoadDefaultSettings because the success path
        /// of the load immediately calls reset, RootNodes and NotifyNewSettings on them.
        /// </summary>
        public CMainView()
        {
            this.InitializeComponent();

            // Initialize pie chart
            this.m_PieChartCtrl.LeftMargin = 5;
            // Slot 0 of every pie array is the used share and slot 1 the remaining share.
            // UpdateCapacity fills both slots in that order.
            this.m_PieChartCtrl.RightMargin = 5;
            this.m_PieChartCtrl.TopMargin = 5;
            this.m_PieChartCtrl.BottomMargin = 5;
            this.m_PieChartCtrl.FitChart = true;
            this.m_PieChartCtrl.SliceRelativeHeight = 0.2f;
            // SliceRelativeHeight and EdgeLineWidth are assigned again further down, and the later
            // values (0.05 and 1) are the ones in effect.
            this.m_PieChartCtrl.InitialAngle = 180;
            this.m_PieChartCtrl.EdgeLineWidth = 1f;
            // Shows the whole pie as remaining (0 used, 100 remaining) until UpdateCapacity finds
            // a host with nominal capacity. UpdateCapacity restores this same state when no host
            // has capacity.
            this.m_PieChartCtrl.Values = new decimal[] { 0.0M, 100.0M };
            this.m_PieChartCtrl.SliceRelativeDisplacements = new float[] { 0.0f, 0.0f };
            this.m_PieChartCtrl.Texts = new string[] {"", ""};
            this.m_PieChartCtrl.Colors = new Color[] { Color.DarkBlue, Color.Magenta };
            this.m_PieChartCtrl.ShadowStyle = ShadowStyle.GradualShadow;
            this.m_PieChartCtrl.SliceRelativeHeight = .05f;
            this.m_PieChartCtrl.EdgeColorType = EdgeColorType.SurfaceColor;
            this.m_PieChartCtrl.EdgeLineWidth = 1f;
            this.m_PieChartCtrl.ForeColor = Color.LightGray;

            // Repository supplies the directories used below: the config directory, the server-log
            // directories and the logs directory.
            Repository.Init(Application.StartupPath);
            m_XNetMgr = CHostMgrProvider.GetInstance();
            this.m_XNetTreeView.Init(this.m_XNetMgr, this.m_SwitchContainerCtrl, this.m_AlertViewCtrl, this);
            this.m_AlertViewCtrl.Init(this.m_XNetMgr, this.m_XNetTreeView);
            this.m_SwitchContainerCtrl.Init(this.m_XNetTreeView, this.m_XNetMgr);
            this.m_Exit_b = false;
            this.m_BgWorkerPolling.DoWork += new DoWorkEventHandler(this.bgWorkerPolling_DoWork);
            this.m_BgWorkerPolling.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorkerPolling_RunWorkerCompleted);
            this.m_BgWorkerPolling.ProgressChanged += new ProgressChangedEventHandler(this.bgWorkerPolling_ProgressChanged);
            
            // Every step below runs only when the default settings load. The GetSetting casts
            // require the stored values to be exactly ArrayList, bool and string, or they throw
            // InvalidCastException.
            if (this.m_XNetMgr.LoadDefaultSettings() == true)
            {
                this.m_SwitchContainerCtrl.XNetGridView.reset((System.Collections.ArrayList)this.m_XNetMgr.GetSetting(AppSettings.Key_HostTableColumnSettings_s));
                this.m_XNetTreeView.RootNodes();
                this.m_XNetTreeView.NotifyNewSettings((bool)this.m_XNetMgr.GetSetting(AppSettings.Key_XTRebootEnabled_s), (bool)this.m_XNetMgr.GetSetting(AppSettings.Key_ServerExplorerEnabled_s), (bool) this.m_XNetMgr.GetSetting(AppSettings.Key_LsmRemoteEnabled_s));

                // Update default setting version as the default path has been changed 
                // for server log download.
                try 
                {
                    // Settings that still hold the deprecated server-log directory are moved to
                    // the new default and saved right away. Any failure here is only written to
                    // Compatibility.log and does not stop start-up.
                    if ((string)this.m_XNetMgr.GetSetting(AppSettings.Key_DownloadedLogDirectorySettings_s)== Repository.DeprecatedXtServerLogsDefaultDirectory) 
                    {
                        this.m_XNetMgr.SetSettings(Repository.XtServerLogsDefaultDirectory, AppSettings.Key_DownloadedLogDirectorySettings_s);                       
                        this.m_XNetMgr.SaveConfig();
                        MessageBox.Show("The default path for server logs has been changed to \""
                            + Repository.XtServerLogsDefaultDirectory
                            + "\" in order to avoid some access rights problems", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (System.Exception e)
                {
                    // Unexpected error
                    ZenroLin.CUtility.S_ToLogFile(Path.Combine(Repository.XNetMonitorLogsDirectory, "Compatibility.log"), string.Format("Error while changing the default directoty for XT server logs: {0}", e.ToString()));
                }

                // Check timeout
                Hashtable settings = this.m_XNetMgr.GetSettings();
                // Unboxing needs the stored values to be boxed UInt32. A value of any other
                // numeric type would throw here.
                UInt32 snmpTimeOut_U32 = (UInt32)settings[AppSettings.Key_SNMPPollingTimeOutInMilliSec_s];
                UInt32 icmpTimeOut_U32 = (UInt32)settings[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s];

                // The accepted SNMP range is 3000 to 20000 ms inclusive. For example, a stored
                // 2500 or 25000 is replaced by 3000, while 3000 itself is kept.
                if (snmpTimeOut_U32 < 3000 || snmpTimeOut_U32 > 20000)
                {
                    MessageBox.Show("SNMP timeout is out of range. Set default value to 3s", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.m_XNetMgr.SetSettings(3000U, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
                }

                // The accepted ICMP range is 250 to 5000 ms inclusive, and anything outside it
                // becomes 500.
                if (icmpTimeOut_U32 < 250 || icmpTimeOut_U32 > 5000)
                {
                    MessageBox.Show("ICMP timeout is out of range. Set default value to 500ms", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.m_XNetMgr.SetSettings(500U, AppSettings.Key_ICMPPollingTimeOutInMilliSec_s);
                }
            }
        }
        #endregion

        #region Implementations

        /// <summary>
        /// Closing is refused while either log-extraction dialog reports IsBusy_b. The first busy
        /// check that matches shows its message and cancels the close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If log download is runnig make sure GUI can not be closed and show the "Please wait..." message
            if (CDialogExtractLogs.IsBusy_b == true)
            {
                MessageBox.Show(CDialogExtractLogs.ErrorMsg_s, CDialogExtractLogs.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }
            // If XDMS log download is runnig make sure GUI can not be closed and show the "Please wait..." message
            if (CaldeVik.Host.CDialogPcExtractLog.IsBusy_b == true)
            {
                MessageBox.Show(CaldeVik.Host.CDialogPcExtractLog.ErrorMsg_s, CaldeVik.Host.CDialogPcExtractLog.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }
            // m_Exit_b is false on the first close attempt, so the user is asked to save only
            // once. The second FormClosing, raised by Application.Exit after polling ends, skips
            // this prompt.
            if (this.m_XNetMgr.SetupHasChanged == true
                && m_Exit_b == false
                && MessageBox.Show("Do you want to save changes to the current configuration?", "Save configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                if (this.m_XNetMgr.IsNetConfigFileValid() == true)
                {
                    FileSaveMenuItem();
                }
                else
                {
                    FileSaveAsMenuItem();
                }
            }
            // A running worker cannot be abandoned, so the close is cancelled and the form hidden.
            // CancelAsync only requests a stop, and the close completes later, when
            // bgWorkerPolling_RunWorkerCompleted sees m_Exit_b and calls Application.Exit.
            if (this.m_BgWorkerPolling.IsBusy == true)
            {
                this.m_Exit_b = true;
                this.m_BgWorkerPolling.CancelAsync();
                e.Cancel = true;
                CDialogCloseApplication dialog = new CDialogCloseApplication(); ;
                dialog.Show();
                this.Visible = false;
            }
        }
 
        /// <summary>
        /// Creating a new configuration is blocked during log downloads and ignored while polling
        /// runs. The New item is also disabled while polling.
        /// </summary>
        private void FileNewMenuItem_Click(object sender, EventArgs e)
        {
            // If log download is runnig show the "Please wait..." message
            if (CDialogExtractLogs.IsBusy_b == true)
            {
                MessageBox.Show(CDialogExtractLogs.ErrorMsg_s, CDialogExtractLogs.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (CaldeVik.Host.CDialogPcExtractLog.IsBusy_b == true)
            {
                MessageBox.Show(CaldeVik.Host.CDialogPcExtractLog.ErrorMsg_s, CaldeVik.Host.CDialogPcExtractLog.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Resets the manager, rebuilds an empty tree and then opens the discovery dialog so
            // the new configuration can be filled with hosts.
            if (this.m_BgWorkerPolling.IsBusy == false)
            {
				// Monitoring is not running, enable "Discover" collection
                this.m_XNetMgr.Reset();
                this.m_XNetTreeView.RootNodes();
                this.InitializeDiscoverDialog();
            }
        }

        private void FileOpenMenuItem_Click(object sender, EventArgs e)
        {
            // If log download is runnig show the "Please wait..." message
            if (CDialogExtractLogs.IsBusy_b == true)
            {
                MessageBox.Show(CDialogExtractLogs.ErrorMsg_s, CDialogExtractLogs.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (CaldeVik.Host.CDialogPcExtractLog.IsBusy_b == true)
            {
                MessageBox.Show(CaldeVik.Host.CDialogPcExtractLog.ErrorMsg_s, CaldeVik.Host.CDialogPcExtractLog.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Only existing .xml files can be chosen, starting in the repository's config
            // directory.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Repository.ConfigDirectory;
            dialog.CheckFileExists = true;
            dialog.Filter = "Xml files (*.xml)|*.xml";
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // If SetNetConfigFileName fails, the && skips LoadSettings. A failure of either
                // call shows "Invalid file" and leaves the views unchanged.
                if (this.m_XNetMgr.SetNetConfigFileName(dialog.FileName) == true 
                    && this.m_XNetMgr.LoadSettings() == true)
                {
                    // Refreshes the grid columns, the tree and the feature flags in the same order
                    // as the constructor's default-settings path.
                    this.m_SwitchContainerCtrl.XNetGridView.reset((System.Collections.ArrayList)this.m_XNetMgr.GetSetting(AppSettings.Key_HostTableColumnSettings_s));
                    this.m_XNetTreeView.RootNodes();
                    this.m_XNetTreeView.NotifyNewSettings((bool)this.m_XNetMgr.GetSetting(AppSettings.Key_XTRebootEnabled_s), (bool)this.m_XNetMgr.GetSetting(AppSettings.Key_ServerExplorerEnabled_s), (bool)this.m_XNetMgr.GetSetting(AppSettings.Key_LsmRemoteEnabled_s));
                }
                else 
                {
                    MessageBox.Show("Invalid file");
                }
            }
        }

        /// <summary>
        /// Without a valid current config file there is nowhere to save, so the user is sent to the
        /// Save As dialog.
        /// </summary>
        private void FileSaveMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_XNetMgr.IsNetConfigFileValid() == true)
            {
                FileSaveMenuItem();
            }
            else
            {
                FileSaveAsMenuItem();
            }
        }

        /// <summary>
        /// Copies the grid's current column layout into the settings before SaveConfig, so the
        /// saved file also holds the column setup.
        /// </summary>
        private void FileSaveMenuItem()
        {
            this.m_XNetMgr.SetSettings(
                this.m_SwitchContainerCtrl.XNetGridView.getSettings()
                , AppSettings.Key_HostTableColumnSettings_s);
            this.m_XNetMgr.SaveConfig();
        }

        private void FileSaveAsMenuItem_Click(object sender, EventArgs e)
        {
            FileSaveAsMenuItem();
        }

        /// <summary>
        /// CheckFileExists is false so a new file name can be entered. Cancelling the dialog saves
        /// nothing, and a name that SetNetConfigFileName rejects shows "Invalid file" with nothing
        /// saved.
        /// </summary>
        private void FileSaveAsMenuItem()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Repository.ConfigDirectory;
            dialog.Filter = "Xml files (*.xml)|*.xml";
            dialog.CheckFileExists = false;
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (this.m_XNetMgr.SetNetConfigFileName(dialog.FileName) == true)
                {
                    this.m_XNetMgr.SetSettings(this.m_SwitchContainerCtrl.XNetGridView.getSettings(), AppSettings.Key_HostTableColumnSettings_s);
                    this.m_XNetMgr.SaveConfig();
                }
                else 
                {
                    MessageBox.Show("Invalid file");
                }
            }
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Tells the dialog whether polling is running, through IsBusy.
        /// </summary>
        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            SettingsDialog dialog = new SettingsDialog();
            dialog.SetDefaultSettings(this.m_XNetMgr.GetSettings(), this.m_BgWorkerPolling.IsBusy);
            dialog.ShowDialog();

            // The values are read back and stored whatever way the dialog was closed.
            this.m_XNetMgr.SetSettings(dialog.NumberOfClipThreshold(), AppSettings.Key_NumberOfClipThreshold_s);
            this.m_XNetMgr.SetSettings(dialog.RemCapThresholdInPercentage(), AppSettings.Key_RemCapThresholdInPercentage_s);
            this.m_XNetMgr.SetSettings(dialog.SNMPPollingPeriodInSec(), AppSettings.Key_SNMPPollingPeriodInSec_s);
            this.m_XNetMgr.SetSettings(dialog.SNMPTimeOutInMilliSec(), AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            this.m_XNetMgr.SetSettings(dialog.ICMPTimeOutInMilliSec(), AppSettings.Key_ICMPPollingTimeOutInMilliSec_s);
            this.m_XNetMgr.SetSettings(dialog.ICMPPingPollingEnabled(), AppSettings.Key_ICMPPollingEnabled_s);
            this.m_XNetMgr.SetSettings(dialog.XTRebootEnabled(), AppSettings.Key_XTRebootEnabled_s);
            this.m_XNetMgr.SetSettings(dialog.DownloadedLogsDirectory_s, AppSettings.Key_DownloadedLogDirectorySettings_s);
            this.m_XNetMgr.SetSettings(dialog.SnmpLogsEnabled, AppSettings.Key_SnmpLogEnabled_s);
            this.m_XNetMgr.SetSettings(dialog.ServerExplorerEnabled, AppSettings.Key_ServerExplorerEnabled_s);
            this.m_XNetMgr.SetSettings(dialog.TempInCelsius_B, AppSettings.Key_TemperatureInCelsius_s);
            this.m_XNetMgr.SetSettings(dialog.LsmRemoteEnabled_B, AppSettings.Key_LsmRemoteEnabled_s);


            // After the manager's values change, the tree gets the three feature flags, the grid
            // is redrawn and the manager is told to apply the new settings.
            this.m_XNetTreeView.NotifyNewSettings(dialog.XTRebootEnabled(), dialog.ServerExplorerEnabled, dialog.LsmRemoteEnabled_B);
            this.m_SwitchContainerCtrl.NotifyNewData();
            this.m_XNetMgr.NotifyNewSettings();

        }

        /// <summary>
        /// Applies the chosen columns, rebinds the grid to the selected tree node and redraws it.
        /// The new layout goes into the settings but reaches the file only on the next save.
        /// </summary>
        private void OrganizeColumnsMenuItem_Click(object sender, EventArgs e)
        {
            CDialogOrganizeColumns dialog = new CDialogOrganizeColumns();
            dialog.Init(this.m_SwitchContainerCtrl.XNetGridView.getSelectedColumns(), this.m_XNetMgr.HostProperties_O);
            dialog.ShowDialog();
            this.m_SwitchContainerCtrl.XNetGridView.setSelectedColumns(dialog.SelectedColumnNames);
            this.m_SwitchContainerCtrl.XNetGridView.setSelectedNode(this.m_XNetTreeView.SelectedNode);
            this.m_SwitchContainerCtrl.XNetGridView.UpdateListView();
            this.m_XNetMgr.SetSettings(this.m_SwitchContainerCtrl.XNetGridView.getSettings(), AppSettings.Key_HostTableColumnSettings_s);
        }

        private void InstallationMenuItem_Click(object sender, EventArgs e)
        {
            CDialogInstallation dialog = new CDialogInstallation(this.m_XNetMgr);
            dialog.init();
            dialog.ShowDialog();
        }

        private void RemoveInstalledVersionMenuItem_Click(object sender, EventArgs e)
        {
            // The empty string passed as the second argument is handed to the dialog as is.
            CDialogRemoveInstalledVersions dialog = new CDialogRemoveInstalledVersions(this.m_XNetMgr, "");
            dialog.Init();
            dialog.ShowDialog();
        }

        private void trapConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CDialogServerConfiguration dialog = new CDialogServerConfiguration(this.m_XNetMgr);
            dialog.Init();
            dialog.ShowDialog();
        }
 
        private void DiscoverMenuItem_Click(object sender, EventArgs e)
        {
            InitializeDiscoverDialog();
        }

        private void keywordFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CDialogKwdFiles dialog = new CDialogKwdFiles(this.m_XNetMgr);
            dialog.init();
            dialog.ShowDialog();
        }

     
        /// <summary>
        /// Discovery may add hosts and column settings, so after the modal dialog closes the grid
        /// is reset from the stored column settings and the tree is rebuilt.
        /// </summary>
        private void InitializeDiscoverDialog()
        {
            CDialogAutoDiscovery dialog = new CDialogAutoDiscovery(this.m_XNetMgr);
            dialog.ShowDialog();
            this.m_SwitchContainerCtrl.XNetGridView.reset((System.Collections.ArrayList)this.m_XNetMgr.GetSetting(AppSettings.Key_HostTableColumnSettings_s));
            this.m_XNetTreeView.RootNodes();
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException on a busy worker, so a second start is
        /// ignored here.
        /// </summary>
        private void StartPollingMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_BgWorkerPolling.IsBusy == true)
            {
                return;
            }
            // New, Open, Start and Discover stay disabled until bgWorkerPolling_RunWorkerCompleted
            // enables them again, and Stop is enabled only during this period.
            this.m_toolStripMenuFileNew.Enabled = false;
            this.m_toolStripMenuOpen.Enabled = false;
            this.m_toolStripMenuStartMonitoring.Enabled = false;
            this.m_toolStripMenuStopMonitoring.Enabled = true;
            this.m_toolStripMenuDiscover.Enabled = false;

            // An empty list is passed as the worker argument and reaches MonitorXNet through the
            // DoWorkEventArgs.
            System.Collections.ArrayList argument = new System.Collections.ArrayList();
            this.m_BgWorkerPolling.RunWorkerAsync(argument);
            this.m_XNetTreeView.NotifyNewMonitoringStatus(MonitoringStatus.Active);
        }

        private void StopPollingMenuItem_Click(object sender, EventArgs e)
        {
            // Only sets CancellationPending, and the designer enables WorkerSupportsCancellation
            // so this call is allowed. Polling ends when the MonitorXNet loop notices the request,
            // and the menus reset in the completion handler.
            this.m_BgWorkerPolling.CancelAsync();
        }

        /// <summary>
        /// Sums storage over the hosts the tree currently lists. Hosts without a TorbetorXServer_O
        /// are skipped.
        /// </summary>
        public void UpdateCapacity()
        {
            // Update used capacity for pie chart
            System.Collections.ArrayList list = this.m_XNetTreeView.getHostList();
            // Totals cover only the hosts the tree currently returns from getHostList, which the
            // AfterSelect handler refreshes on each selection.
            UInt32 remainingCapacity_U32 = 0;
            UInt32 nominalCapacity_U32 = 0;
            for (int i = 0; i < list.Count; i++)
            {
                IXServer server = ((IHost)list[i]).TorbetorXServer_O;
                if (server != null)
                {
                    remainingCapacity_U32 += server.StorageInfo_X.RemainingCapacity_U32;
                    nominalCapacity_U32 += server.StorageInfo_X.NominalCapacity_U32;
                }
            }

            // If no server then reset capacity
            if (nominalCapacity_U32 == 0)
            {
                this.m_labelUsedCapacityValue.Text = "Unknown";
                this.m_labelRemCapacityValue.Text = "Unknown";
                this.m_PieChartCtrl.Texts = new string[] { "", "" };
                this.m_PieChartCtrl.Values = new decimal[] { 0.0M, 100.0M };
                this.m_PieChartCtrl.ToolTips = new string[] { "", "" };
                return;
            }

            // Used capacity is nominal minus remaining, and both labels are formatted by
            // CUtility.S_TimeInSecToString.
            this.m_labelUsedCapacityValue.Text = CUtility.S_TimeInSecToString(nominalCapacity_U32 - remainingCapacity_U32);
            this.m_labelRemCapacityValue.Text = CUtility.S_TimeInSecToString(remainingCapacity_U32);

            double remaining = remainingCapacity_U32;
            double nominal = nominalCapacity_U32;
            // Example: remaining 1234 and nominal 5000 give 24.68 %. The fraction 0.68 is above
            // 0.5, so remainingPerc becomes 25 and usedPerc 75. An exact .5 is not rounded up, and
            // the < 100 test keeps remainingPerc at most 100 so usedPerc cannot wrap.
            double percentage = (remaining * 100.0) / nominal;
            UInt32 remainingPerc = (UInt32)percentage;
            if ((percentage - ((UInt32)percentage) > 0.5) && (remainingPerc < 100))
            {
                remainingPerc++;
            }
            UInt32 usedPerc = 100 - remainingPerc;

            this.m_PieChartCtrl.Texts = new string[] { "Used", "Remaining" };
            this.m_PieChartCtrl.Values = new decimal[] { usedPerc, remainingPerc};
            string usedStr = usedPerc.ToString() + " %";
            string remainStr = remainingPerc.ToString() + " %";
            this.m_PieChartCtrl.ToolTips = new string[] { usedStr, remainStr };

        }

        /// <summary>
        /// Copying ImageIndex to SelectedImageIndex keeps the node's own icon when it is selected,
        /// instead of the designer's fixed SelectedImageIndex of 0.
        /// </summary>
        private void AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.m_XNetTreeView.SelectedNode.SelectedImageIndex = this.m_XNetTreeView.SelectedNode.ImageIndex;
            // The grid, the alert view and the capacity pie all follow the tree's current
            // selection.
            this.m_SwitchContainerCtrl.NotifyNewTreeNodeSelected();
            System.Collections.ArrayList machineList = this.m_XNetTreeView.getHostList();
            this.m_AlertViewCtrl.UpdateAlertViewer(machineList);
            this.UpdateCapacity();
        }

        private void mUserManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo();
                // The user manual PDF under the Help folder next to the executable is opened by
                // its file URL, so the shell's default viewer handles it.
                sInfo.FileName = "file:///" + Application.StartupPath + "\\Help\\XNetMonitor_userman.pdf";
                System.Diagnostics.Process proc = new System.Diagnostics.Process(); 
                proc.StartInfo = sInfo;
                // Any exception from starting the viewer is caught and nothing is shown to the
                // user.
                proc.Start();    
            }
            catch (Exception) { }            
        }

        private void mAboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CaldeVik.Main.CDialogAbout Dialog = new CaldeVik.Main.CDialogAbout();
            Dialog.ShowDialog();
        }

        #endregion

        #region Threads

        /// <summary>
        /// Runs on a worker thread. Passing the worker and its event args lets MonitorXNet report
        /// progress, check CancellationPending and set Cancel or Result, and it must not touch
        /// controls directly.
        /// </summary>
        private void bgWorkerPolling_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            this.m_XNetMgr.MonitorXNet(bgWorker, e);
        }

        /// <summary>
        /// Raised on the UI thread once MonitorXNet returns, whether it stopped on cancellation or
        /// on its own. It reverses every menu change made by StartPollingMenuItem_Click.
        /// </summary>
        private void bgWorkerPolling_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.m_toolStripMenuFileNew.Enabled = true;
            this.m_toolStripMenuOpen.Enabled = true;
            this.m_toolStripMenuStartMonitoring.Enabled = true;
            this.m_toolStripMenuStopMonitoring.Enabled = false;
            this.m_toolStripMenuDiscover.Enabled = true;
            this.m_toolStripPollingStatus.Text = "Polling ended";
            this.m_XNetTreeView.NotifyNewMonitoringStatus(this.m_XNetMgr.MonitoringStatus);
            // Completes a close that FormClosing postponed while polling was running.
            if (this.m_Exit_b == true)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Raised on the UI thread for each progress report. UserState must be a POLLING_STATUS or
        /// the cast throws.
        /// </summary>
        private void bgWorkerPolling_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            POLLING_STATUS pollingStatus = (POLLING_STATUS)e.UserState;
            this.m_toolStripPollingStatus.Text = pollingStatus.pStatus_c;
            if (pollingStatus.HostStateChanged_b == true)
            {
                // Tree, grid and capacity are refreshed on every host state change, while the
                // alert view is rebuilt only when the manager reports HasDbChanged.
                this.m_XNetTreeView.UpdateNodes();
                this.m_SwitchContainerCtrl.NotifyNewData();
                System.Collections.ArrayList machineList = this.m_XNetTreeView.getHostList();
                if (this.m_XNetMgr.HasDbChanged == true)
                {
                    this.m_AlertViewCtrl.UpdateAlertViewer(machineList);
                }
                this.UpdateCapacity();
            }

            //Check for trap configuration
            if (pollingStatus.FirstTimeAllHostsPolled_b == true)
            {
                foreach (IHost host in m_XNetMgr.GetHosts())
                {
                    ZenroLin.TorbetorCommon.ITorbetorMachine machine = host.TorbetorMachine_O;
                    if ((machine != null) && (machine.LocalIpTrapConfigStatus_e == ZenroLin.TorbetorCommon.LocalIpTrapConfigStatus.InsufficientRights))
                    {
                        MessageBox.Show("Some servers cannot be configured to send notifications. Go to 'Tools -> Trap Configuration' menu to fix the problem.", "Server Configuration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }
                }
            }

            // PortInUse gets a fixed warning about port 162, the standard SNMP trap port. Every
            // other error shows the description passed up from the socket layer.
            if (pollingStatus.m_TrapErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                if (pollingStatus.m_TrapErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.PortInUse)
                {
                    MessageBox.Show("Port 162 is already in use. XNet Monitor will not be able to receive notifications.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                }
                else
                {
                    //Display error returned by socket layer
                    MessageBox.Show(pollingStatus.m_TrapErrorStatus_X.m_SnmpErrorDescription, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Called at the end of every progress report, after the views have been refreshed.
            this.m_XNetMgr.DataRequest();
        }

        #endregion

    }
}
