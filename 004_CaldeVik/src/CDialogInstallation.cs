/*
 * Lists the host manager's server hosts in a checkable tree, lets the user pick a .zip or .tar.gz
 * version file, and runs the installation on a BackgroundWorker through CServerInstaller. init
 * builds the tree, and every check change or file choice goes through updateButtons, which gates
 * the Install button. The worker reports progress messages that are written as lines in the log
 * box. A non-OK status opens a message box on the UI thread, and the user's answer goes back
 * through one of three auto-reset events shared with the installer. On completion the buttons are
 * restored and the log reports the error, the cancellation, or success or failure from the integer
 * result.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZenroLin;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using ZenroLin.Host;
using CaldeVik.TorbetorXServer;

namespace CaldeVik
{
    /// <summary>
    /// Modal installation dialog; the same form instance owns the tree, the worker, and the
    /// installer the worker drives.
    /// </summary>
    public class CDialogInstallation : Form
    {
        /// <summary>
        /// Source of groups, hosts and settings; used for the tree and again when handling the
        /// too-many-versions status.
        /// </summary>
        private IHostMgr                             m_XNetMgr_O;
        /// <summary>
        /// Created once per dialog and reused by every run, since DoWork only replaces its worker
        /// and event-args references before each Install.
        /// </summary>
        private CServerInstaller                     m_CServerInstaller_O;
        /// <summary>
        /// Set from the UI thread when the user chooses Retry, or Continue on the memory warning,
        /// or after removing versions.
        /// </summary>
        private EventWaitHandle                      m_RetryEvent;
        /// <summary>
        /// Set when the user chooses Ignore/OK to skip the current step or server.
        /// </summary>
        private EventWaitHandle                      m_SkipEvent;
        /// <summary>
        /// Set when the user aborts, and also for any answer that is not one of the recognised
        /// choices, such as closing a box.
        /// </summary>
        private EventWaitHandle                      m_AbortEvent;

        /// <summary>
        /// InitializeComponent must run before anything else touches the controls; the installer is
        /// built afterwards and receives the event handles before any install can start.
        /// </summary>
        public CDialogInstallation( IHostMgr _XNetMgr_O )
        {
            m_XNetMgr_O = _XNetMgr_O;

            InitializeComponent();

            m_CServerInstaller_O = new CServerInstaller( _XNetMgr_O );

            // AutoReset means each Set releases a single waiting thread and then returns the
            // handle to non-signalled, so one answer cannot be consumed twice.
            m_RetryEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_SkipEvent = new EventWaitHandle( false, EventResetMode.AutoReset );
            m_AbortEvent = new EventWaitHandle( false, EventResetMode.AutoReset );

            // Sharing these handles lets the answer chosen in ProgressChanged on the UI thread
            // reach the installer running on the worker thread.
            m_CServerInstaller_O.RetryEvent = m_RetryEvent;
            m_CServerInstaller_O.SkipEvent = m_SkipEvent;
            m_CServerInstaller_O.AbortEvent = m_AbortEvent;
        }

        /// <summary>
        /// Rebuilds the tree from scratch as root, then groups, then hosts, so GetSelectedHostList
        /// and UpdateTree can rely on that fixed three-level shape.
        /// </summary>
        public void init()
        {
            m_treeViewXNet.BeginUpdate();
            m_treeViewXNet.Nodes.Clear();
            TreeNode treeNd_XNet = new TreeNode( "XNet", 1, 1 );
            m_treeViewXNet.Nodes.Add( treeNd_XNet );
            m_treeViewXNet.SelectedNode = treeNd_XNet;
            // The group count is read on every pass rather than cached; GetGroup is indexed from 0
            // to that count minus one.
            for( int groupIndex = 0; groupIndex < m_XNetMgr_O.GetNbGroups(); groupIndex++ )
            {
                //Format group
                CHostGroup hostGroup = m_XNetMgr_O.GetGroup( groupIndex );
                // The group node is built for every group but only attached below once a server
                // host turns up in it.
                TreeNode treeNd_Group = new CGroupTreeNode( hostGroup, 1, 1 );


                //Populate Servers of Group
                ArrayList hostList = new ArrayList( hostGroup.GetHosts() );
                // The list is a copy of GetHosts, so the loop walks a snapshot rather than the
                // group's own collection.
                foreach( IHost hostCurr in hostList )
                {
                    //Keep only Servers
                    if( hostCurr.HostType_e == HostType.Server )
                    {
                        // Adds the group on its first server only; a group with no Server-type
                        // hosts never appears, and later servers reuse the node already attached.
                        if( treeNd_XNet.Nodes.IndexOf( treeNd_Group ) == -1 )
                        {
                            treeNd_XNet.Nodes.Add( treeNd_Group );
                        }

                        //Format Host
                        TreeNode treeNd_Host = new CHostTreeNode( hostCurr, 1, 1 );
                        
                        IXServer torbetorXServer_O = hostCurr.TorbetorXServer_O;
                        // A null XServer or an empty revision string both give the "(version ??)"
                        // suffix; UpdateTree repeats this rule when refreshing labels.
                        if( torbetorXServer_O != null && torbetorXServer_O.SoftwareRev_s != String.Empty )
                        {
                            treeNd_Host.Text += "  (" + torbetorXServer_O.SoftwareRev_s + ")";
                        }
                        else
                        {
                            treeNd_Host.Text += "  (version ??)";
                        }

                        //Add to Group
                        treeNd_Group.Nodes.Add( treeNd_Host );
                    }
                }
            }
            m_treeViewXNet.ExpandAll();
            m_treeViewXNet.EndUpdate();
            // Called after the tree is filled so the Install state reflects the new (initially
            // unchecked) nodes.
            updateButtons();
        }

        /// <summary>
        /// Only accepts a file whose name passes CheckVersionFileFormat; a rejected choice or a
        /// cancelled dialog leaves the previously selected path in the label unchanged.
        /// </summary>
        private void m_buttonSelectVersion_Click( object sender, EventArgs e )
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.CheckFileExists = true;
            fd.Filter = "Version files|*.zip;*.tar.gz";
            fd.FilterIndex = 1;

            if( fd.ShowDialog() == DialogResult.OK )
            { 
                string fileVersion;
                bool isLinux;
                if (CServerInstaller.CheckVersionFileFormat(fd.FileName, out fileVersion, out isLinux))
                {
                    // Correct version format
                    m_LabelSelectedVersion.Text = fd.FileName;
                }
                else
                {
                    // Incorrect version format
                    MessageBox.Show("Invalid name format, the installation file shall have one of these structures (with xxxxxx as version number): \nxxxxxx.zip OR Multicam_xx.xx.xx.xxxxx.tar.gz\nxxxxxx_for_XNetMonitor.zip", "Invalid file format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Runs whatever the outcome, so Install is re-evaluated against the label text, and
            // host labels are rebuilt from the hosts' current revisions.
            updateButtons();
            UpdateTree();
        }

        /// <summary>
        /// A check on the root cascades to every group and host, a check on a group cascades to its
        /// hosts, and a host check changes only itself; parents are never updated from their
        /// children.
        /// </summary>
        private void m_treeViewXNetAfterChecked( object sender, TreeViewEventArgs e )
        {
            UpdateTree();
            TreeNode treeNode = e.Node;

            // Group or host
            if( treeNode.Parent is null || treeNode.Parent.Parent is null )
            {
                // Detached while children are set, because each assignment to Checked would raise
                // AfterCheck again and recurse through this handler; it is reattached right after.
                m_treeViewXNet.AfterCheck -= new TreeViewEventHandler( m_treeViewXNetAfterChecked );
                // Group
                if( treeNode.Parent is null )
                {
                    foreach( TreeNode treeNodeChild in treeNode.Nodes )
                    {
                        treeNodeChild.Checked = treeNode.Checked;
                        foreach( TreeNode treeNodeChildChild in treeNodeChild.Nodes )
                        {
                            treeNodeChildChild.Checked = treeNode.Checked;
                        }
                    }
                }
                // Host
                else
                {
                    foreach( TreeNode treeNodeChild in treeNode.Nodes )
                    {
                        treeNodeChild.Checked = treeNode.Checked;
                    }
                }
                m_treeViewXNet.AfterCheck += new TreeViewEventHandler( m_treeViewXNetAfterChecked );
            }

            updateButtons();
        }

        /// <summary>
        /// Collects the Host of every checked node at the third level, in tree order; returns an
        /// empty list when the tree has no root, which disables Install.
        /// </summary>
        private ArrayList GetSelectedHostList()
        {
            ArrayList returnValue = new ArrayList();
            if( m_treeViewXNet.Nodes.Count > 0 )
            {
                foreach( TreeNode treeNode in m_treeViewXNet.Nodes[0].Nodes )
                {
                    // The foreach casts every node under a group to CHostTreeNode, relying on init
                    // adding nothing else at that level.
                    foreach( CHostTreeNode hostTreeNode in treeNode.Nodes )
                    {
                        if( hostTreeNode.Checked )
                        {
                            returnValue.Add( hostTreeNode.Host );
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Refreshes host labels to name plus revision without rebuilding nodes, so check states
        /// survive; it does nothing unless exactly one root exists, i.e. after init.
        /// </summary>
        private void UpdateTree()
        {
            m_treeViewXNet.BeginUpdate();
            if (m_treeViewXNet.Nodes.Count == 1)
            {
                foreach (CGroupTreeNode hostGroupNode in m_treeViewXNet.Nodes[0].Nodes)
                {
                    CHostGroup hostGroup = hostGroupNode.HostGroup;
                    foreach (CHostTreeNode hostNode in hostGroupNode.Nodes)
                    {
                        IHost host = hostNode.Host;
                        hostNode.Text = host.Name_s;
                        IXServer torbetorXServer_O = host.TorbetorXServer_O;
                        if (torbetorXServer_O != null && torbetorXServer_O.SoftwareRev_s != String.Empty)
                        {
                            hostNode.Text += "  (" + host.TorbetorXServer_O.SoftwareRev_s + ")";
                        }
                        else
                        {
                            hostNode.Text += "  (version ??)";
                        }
                    }
                }

            }
            m_treeViewXNet.EndUpdate();
        }

        /// <summary>
        /// Does nothing when no host is checked; otherwise, after the user confirms, clears the log
        /// and starts the worker with the host list wrapped as element 0 of an ArrayList, which
        /// DoWork unwraps.
        /// </summary>
        private void m_buttonInstall_Click( object sender, EventArgs e )
        {
            ArrayList selectedHostList_a = GetSelectedHostList();
            if( selectedHostList_a.Count == 0 )
            {
                return;
            }

            if( MessageBox.Show( "This action will stop and reboot the selected servers. Are you sure you want to proceed?", 
                                 "Start Installation Confirmation", MessageBoxButtons.YesNo, 
                                 MessageBoxIcon.Exclamation ) == DialogResult.Yes )
            {
                m_TextBox.Clear();
                ArrayList workerArg_a = new ArrayList();
                workerArg_a.Add( selectedHostList_a );

                m_bgWorkerInstallation.RunWorkerAsync( workerArg_a );

                // Called after RunWorkerAsync so IsBusy is already true and only Cancel stays
                // enabled.
                updateButtons();
            }
        }

        private void CDialogInstallation_FormClosing( object sender, FormClosingEventArgs e )
        {
            // The dialog cannot close while the worker runs: it may wait for the user's answer.
            if( m_bgWorkerInstallation.IsBusy )
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending; RunWorkerCompleted reports a cancellation
        /// only if the DoWork side marks the event args as cancelled.
        /// </summary>
        private void m_buttonCancel_Click( object sender, EventArgs e )
        {
            m_bgWorkerInstallation.CancelAsync();
        }

        /// <summary>
        /// Prefixes each entry with "&gt; " and adds a line break only when the box already has
        /// text: empty box plus "a" gives "&gt; a", then adding "b" gives "&gt; a", newline, "&gt;
        /// b".
        /// </summary>
        private void addLine( string _line_s )
        {
            if( m_TextBox.Lines.GetLength(0) == 0 )
            {
                m_TextBox.AppendText( "> " + _line_s );
            }
            else
            {
                m_TextBox.AppendText( Environment.NewLine + "> " + _line_s );
            }
            m_TextBox.ScrollToCaret();
        }

        /// <summary>
        /// Rebuilds the box from all lines except the last, then appends the new text, so repeated
        /// progress updates overwrite one line: "&gt; a","&gt; 10%" then "20%" becomes "&gt;
        /// a","&gt; 20%".
        /// </summary>
        private void ReplaceLastLine( string _line_s )
        {
            int m = m_TextBox.Lines.GetLength( 0 );
            if( m > 0 )
            {
                string[] lines = new string[m - 1];
                for( int i = 0; i < m - 1; ++i )
                    lines[i] = m_TextBox.Lines[i];

                m_TextBox.Clear();
                m_TextBox.Lines = lines;
            }
            
            m_TextBox.AppendText( Environment.NewLine + "> " + _line_s );
            m_TextBox.ScrollToCaret();
        }

        private void updateButtons()
        {
            // While the worker runs, only Cancel is available. Closing the dialog (FormClosing
            // refuses it) or starting a second run is not possible, since RunWorkerAsync would
            // throw on a busy worker.
            if( m_bgWorkerInstallation.IsBusy )
            {
                m_buttonCloseDialog.Enabled = false;
                m_buttonInstall.Enabled = false;
                m_buttonSelectVersion.Enabled = false;
                m_buttonCancel.Enabled = true;
            }
            else
            {
                m_buttonCloseDialog.Enabled = true;
                ArrayList selectedHostList_a = GetSelectedHostList();
                // EndsWith with ignoreCase true, so "pkg.ZIP" and "pkg.Tar.Gz" both count; an
                // empty label, as before any file is chosen, keeps Install disabled even with
                // hosts checked.
                m_buttonInstall.Enabled = (selectedHostList_a.Count > 0 && (m_LabelSelectedVersion.Text.EndsWith(".zip", true, null) || m_LabelSelectedVersion.Text.EndsWith(".tar.gz", true, null)));
                m_buttonSelectVersion.Enabled = true;
                m_buttonCancel.Enabled = false;
            }

        }

        /// <summary>
        /// Runs on the worker thread; the installer receives this worker and these event args
        /// before Install so it can report progress through them, and the path is read from the
        /// label text.
        /// </summary>
        private void bgWorkerInstallation_DoWork( object sender, DoWorkEventArgs e )
        {
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            ArrayList workerArg_a = e.Argument as ArrayList;

            m_CServerInstaller_O.BgWorker = bgWorker;
            m_CServerInstaller_O.DoWorkEventArgs = e;

            // Install's return value becomes e.Result, which RunWorkerCompleted casts to int, with
            // 0 meaning success.
            e.Result = m_CServerInstaller_O.Install( workerArg_a[0] as ArrayList, m_LabelSelectedVersion.Text );
        }

        /// <summary>
        /// Buttons are updated first because IsBusy is already false here, re-enabling Close,
        /// Install and the version picker.
        /// </summary>
        private void bgWorkerInstallation_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            updateButtons();

            // if an error occurred
            if (e.Error != null)
            {
                addLine("");
                addLine("the Installation aborted due to the following error:");
                addLine(e.Error.Message);

                MessageBox.Show(e.Error.Message);
            }
            // if the operation was aborted
            else if (e.Cancelled)
            {
                addLine("");
                addLine("the Installation has been cancelled at the user request");
            }
            else
            {
                // Any non-zero result counts as failure: the log gets the failure banner, a box is
                // shown and the progress bar is reset to 0.
                if ((int)e.Result == 0)
                {
                    addLine("========== Installation succeeded ==========");
                    m_progressBar.Value = 100;
                }
                else
                {
                    addLine("========== Installation failed ==========");
                    MessageBox.Show("Installation failed", "Installation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_progressBar.Value = 0;
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread; ProgressPercentage must lie within the bar's default 0 to 100
        /// range or setting Value throws, and UserState must be an INSTALL_PROGRESS or the cast
        /// throws.
        /// </summary>
        private void bgWorkerInstallation_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            m_progressBar.Value = e.ProgressPercentage;

            INSTALL_PROGRESS message = (INSTALL_PROGRESS)e.UserState;

            // An empty server name gives the status alone; otherwise "srv1" and "Copying" give
            // "srv1: Copying".
            String buildMsg_s = (message.pServerName_c == "") ? message.pStatus_c : message.pServerName_c + ": " + message.pStatus_c;

            // Status-style progress overwrites the last line with the bare status and no server
            // prefix; percentage progress overwrites it with e.g. "srv1: Copying 40% completed
            // (1048576 bytes)"; all other messages add a new line.
            if( message.ProgressInStatus_B )
            {
                ReplaceLastLine( message.pStatus_c );
            }
            else if( message.ProgressInPercentage_b )
            {
                buildMsg_s += " " + message.PercentComplete_i + "% completed (" + message.BytesTotal_S64 + " bytes)";
                ReplaceLastLine( buildMsg_s );
            }
            else
            {
                addLine( buildMsg_s );
            }

            if (message.ProgressStatus_e != ProgressStatus.OK)
            {
                // critical error: none in 008, whose installer waits for the user's answer after
                // every status it reports, and a box that sets no event would leave it waiting.
                if (false)
                {
                    MessageBox.Show(message.pStatus_c, message.pServerName_c, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (message.ProgressStatus_e == ProgressStatus.BadAgentVersion || message.ProgressStatus_e == ProgressStatus.NotEnoughPhysicalMemory)
                {
                    DialogResult res = MessageBox.Show(message.pStatus_c, message.pServerName_c, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    // Skip (ignore)
                    if (res == DialogResult.OK)
                    {
                        m_SkipEvent.Set();
                    }
                    // Abort
                    else
                    {
                        m_AbortEvent.Set();
                    }
                }
                else if (message.ProgressStatus_e == ProgressStatus.PhysicalMemoryWarning)
                {
                    CustomMessageBox.MsgBox msgbox = new CustomMessageBox.MsgBox(message.pStatus_c, message.pServerName_c, MessageBoxIcon.Warning);

                    string[] buttons = new string[] { "Abort", "Continue" };
                    DialogResult[] dialogResults = new DialogResult[] { DialogResult.Abort, DialogResult.Ignore };
                    msgbox.SetButtons(buttons, dialogResults, 2);

                    DialogResult result = msgbox.ShowDialog(this);

                    // Ignore
                    if (result == DialogResult.Ignore)
                    {
                        m_RetryEvent.Set();
                    }
                    // Abort
                    else
                    {
                        m_AbortEvent.Set();
                    }
                }
                else if (message.ProgressStatus_e == ProgressStatus.tooManyVersions)
                {
                    // no more space for the version?
                    IXServer xserver = message.Server_O.TorbetorXServer_O;
                    Hashtable table = m_XNetMgr_O.GetSettings();
                    bool defaultCritErr = true;

                    HostErrorStatus result;
                    // The assignment sits inside the short-circuit test, so result is only set,
                    // and the refresh only runs, when the server object exists.
                    if ((xserver != null) && ((result = xserver.UpdateInstalledVersionAndCurrentRevision( table )) == HostErrorStatus.Success))
                    {
                        int nbInstovers, nbInstovers5;
                        if (CServerInstaller.GetNbOfInstalledVersions(xserver.InstalledVersions_O, out nbInstovers, out nbInstovers5))
                        {
                            if (nbInstovers + nbInstovers5 > 0)
                            {
                                int max = (nbInstovers5 > 0) ? 10 : 5; // five characters or more: max = 10 else 5

                                if (MessageBox.Show("The maximum number of installable versions has been reached (max " + max + "). Remove one or more versions on the server.", message.pServerName_c, MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    CDialogRemoveInstalledVersions dialogRemoveInstalledVersions_O = new CDialogRemoveInstalledVersions(m_XNetMgr_O, message.Server_O.hostNameOrIpAddress);
                                    dialogRemoveInstalledVersions_O.Init();

                                    dialogRemoveInstalledVersions_O.ShowDialog();

                                    // Retry is sent once the removal dialog closes, whatever was
                                    // removed; clearing the flag keeps the fallback box from
                                    // setting a second event for the same message.
                                    defaultCritErr = false;
                                    m_RetryEvent.Set();
                                }
                            }
                        }
                    }

                    // Reached when the server is null, the refresh or count fails, the count is
                    // zero, or the user cancels the removal offer; the answer then follows the
                    // usual Abort/Retry/Ignore mapping.
                    if (defaultCritErr)
                    {
                        DialogResult result_2 = MessageBox.Show(message.pStatus_c, message.pServerName_c, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                        switch (result_2)
                        {
                            // Retry
                            case DialogResult.Retry:
                                m_RetryEvent.Set();
                                break;
                            // Skip (Ignore)
                            case DialogResult.Ignore:
                                m_SkipEvent.Set();
                                break;
                            // Abort
                            default:
                                m_AbortEvent.Set();
                                break;
                        }
                    }
                }
                // Non critical error
                else
                {
                    // Every remaining non-OK status gets the same three-way choice; default
                    // catches Abort and any other result so the installer always receives one
                    // event per message.
                    DialogResult result = MessageBox.Show(message.pStatus_c, message.pServerName_c, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                    switch (result)
                    {
                        // Retry
                        case DialogResult.Retry:
                            m_RetryEvent.Set();
                            break;
                        // Skip (Ignore)
                        case DialogResult.Ignore:
                            m_SkipEvent.Set();
                            break;
                        // Abort
                        default:
                            m_AbortEvent.Set();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when present before the base Form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer components;
        private TreeView m_treeViewXNet;
        private Button m_buttonCloseDialog;
        private BackgroundWorker m_bgWorkerInstallation;
        private ProgressBar m_progressBar;
        private Label m_VersionLabel;
        private Button m_buttonSelectVersion;
        private Button m_buttonInstall;
        private Label m_LabelSelectedVersion;
        private Button m_buttonCancel;
        private RichTextBox m_TextBox;
        /// <summary>
        /// Besides layout, this wires the AfterCheck, click, closing and worker handlers, and
        /// enables progress reporting and cancellation on the worker, without which ReportProgress
        /// and CancelAsync throw InvalidOperationException. The Close button's Cancel DialogResult,
        /// also set as the form's CancelButton, closes the dialog on click or Escape, subject to
        /// the FormClosing veto while the worker is busy.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDialogInstallation));
            this.m_treeViewXNet = new System.Windows.Forms.TreeView();
            this.m_buttonCloseDialog = new System.Windows.Forms.Button();
            this.m_bgWorkerInstallation = new System.ComponentModel.BackgroundWorker();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_VersionLabel = new System.Windows.Forms.Label();
            this.m_buttonSelectVersion = new System.Windows.Forms.Button();
            this.m_buttonInstall = new System.Windows.Forms.Button();
            this.m_LabelSelectedVersion = new System.Windows.Forms.Label();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_TextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_treeViewXNet
            // 
            this.m_treeViewXNet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_treeViewXNet.CheckBoxes = true;
            this.m_treeViewXNet.Location = new System.Drawing.Point(13, 12);
            this.m_treeViewXNet.Name = "m_treeViewXNet";
            this.m_treeViewXNet.Size = new System.Drawing.Size(280, 493);
            this.m_treeViewXNet.TabIndex = 0;
            this.m_treeViewXNet.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewXNetAfterChecked);
            // 
            // m_buttonCloseDialog
            // 
            this.m_buttonCloseDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCloseDialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCloseDialog.Location = new System.Drawing.Point(745, 509);
            this.m_buttonCloseDialog.Name = "m_buttonCloseDialog";
            this.m_buttonCloseDialog.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCloseDialog.TabIndex = 3;
            this.m_buttonCloseDialog.Text = "Close";
            this.m_buttonCloseDialog.UseVisualStyleBackColor = true;
            // 
            // m_bgWorkerInstallation
            // 
            this.m_bgWorkerInstallation.WorkerReportsProgress = true;
            this.m_bgWorkerInstallation.WorkerSupportsCancellation = true;
            this.m_bgWorkerInstallation.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerInstallation_DoWork);
            this.m_bgWorkerInstallation.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerInstallation_RunWorkerCompleted);
            this.m_bgWorkerInstallation.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorkerInstallation_ProgressChanged);
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(299, 480);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(521, 23);
            this.m_progressBar.TabIndex = 5;
            // 
            // m_VersionLabel
            // 
            this.m_VersionLabel.AutoSize = true;
            this.m_VersionLabel.Location = new System.Drawing.Point(296, 29);
            this.m_VersionLabel.Name = "m_VersionLabel";
            this.m_VersionLabel.Size = new System.Drawing.Size(45, 13);
            this.m_VersionLabel.TabIndex = 6;
            this.m_VersionLabel.Text = "Version:";
            // 
            // m_buttonSelectVersion
            // 
            this.m_buttonSelectVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSelectVersion.Location = new System.Drawing.Point(795, 24);
            this.m_buttonSelectVersion.Name = "m_buttonSelectVersion";
            this.m_buttonSelectVersion.Size = new System.Drawing.Size(25, 23);
            this.m_buttonSelectVersion.TabIndex = 8;
            this.m_buttonSelectVersion.Text = "...";
            this.m_buttonSelectVersion.UseVisualStyleBackColor = true;
            this.m_buttonSelectVersion.Click += new System.EventHandler(this.m_buttonSelectVersion_Click);
            // 
            // m_buttonInstall
            // 
            this.m_buttonInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonInstall.Location = new System.Drawing.Point(586, 509);
            this.m_buttonInstall.Name = "m_buttonInstall";
            this.m_buttonInstall.Size = new System.Drawing.Size(72, 23);
            this.m_buttonInstall.TabIndex = 9;
            this.m_buttonInstall.Text = "Install";
            this.m_buttonInstall.UseVisualStyleBackColor = true;
            this.m_buttonInstall.Click += new System.EventHandler(this.m_buttonInstall_Click);
            // 
            // m_LabelSelectedVersion
            // 
            this.m_LabelSelectedVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LabelSelectedVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LabelSelectedVersion.Location = new System.Drawing.Point(347, 27);
            this.m_LabelSelectedVersion.MinimumSize = new System.Drawing.Size(295, 20);
            this.m_LabelSelectedVersion.Name = "m_LabelSelectedVersion";
            this.m_LabelSelectedVersion.Size = new System.Drawing.Size(440, 20);
            this.m_LabelSelectedVersion.TabIndex = 10;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.Location = new System.Drawing.Point(664, 509);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 11;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_TextBox
            // 
            this.m_TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox.Location = new System.Drawing.Point(299, 53);
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.ReadOnly = true;
            this.m_TextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.m_TextBox.Size = new System.Drawing.Size(521, 421);
            this.m_TextBox.TabIndex = 12;
            this.m_TextBox.Text = "";
            // 
            // CDialogInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCloseDialog;
            this.ClientSize = new System.Drawing.Size(832, 546);
            this.Controls.Add(this.m_TextBox);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_LabelSelectedVersion);
            this.Controls.Add(this.m_buttonInstall);
            this.Controls.Add(this.m_buttonSelectVersion);
            this.Controls.Add(this.m_VersionLabel);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_buttonCloseDialog);
            this.Controls.Add(this.m_treeViewXNet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(695, 414);
            this.Name = "CDialogInstallation";
            this.Text = "Installation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDialogInstallation_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
