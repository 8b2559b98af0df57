using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using ZenroLin.Host;
using ZenroLin.TorbetorXserver;
using ZenroLin.TorbetorCommon;

namespace CaldeVik.TorbetorXServer
{
    public partial class CDialogKwdFiles : Form
    {
        /// <summary>
        /// Supplies the groups and hosts shown in the tree and is handed to the installer.
        /// </summary>
        private IHostMgr m_XNetMgr_O;

        // Event handle for the interaction with user
        private EventWaitHandle m_RetryEvent;
        /// <summary>
        /// Auto-reset: each Set releases a single wait and then the event returns to unsignalled.
        /// </summary>
        private EventWaitHandle m_SkipEvent;
        private EventWaitHandle m_AbortEvent;
        
        // Worker pattern object
        private CKwdInstaller m_KwdInstaller_O;

        public CDialogKwdFiles(IHostMgr _XNetMgr_O)
        {
            // Init
            InitializeComponent();

            // Save XNetMgr
            m_XNetMgr_O = _XNetMgr_O;

            // Create instance
            m_KwdInstaller_O = new CKwdInstaller(_XNetMgr_O);

            // Create user response event handles
            m_RetryEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            // The dialog creates the events and hands the same instances to the installer, which
            // waits on them for the user's choice.
            m_SkipEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_AbortEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

            // Set in the CKwdInstaller
            m_KwdInstaller_O.RetryEvent = m_RetryEvent;
            // Must be assigned before any upload starts, since the installer uses these shared
            // handles.
            m_KwdInstaller_O.SkipEvent = m_SkipEvent;
            m_KwdInstaller_O.AbortEvent = m_AbortEvent;
        }

        //==========================================================================================
        // init
        //
        // Description: Updates the GUI
        //
        // Parameters: none
        //
        public void init()
        {
            // Stop tree view updateUI
            m_treeViewXNet.BeginUpdate();

            // Clear the tree view
            m_treeViewXNet.Nodes.Clear();

            // Create XNet root node
            TreeNode RootNode_O = new TreeNode("XNet", 1, 1);

            // Add root node
            m_treeViewXNet.Nodes.Add(RootNode_O);

            // Select root node
            m_treeViewXNet.SelectedNode = RootNode_O;

            // Loop on all group
            for (int GroupIndex_i = 0; GroupIndex_i < m_XNetMgr_O.GetNbGroups(); GroupIndex_i++)
            {
                // Get the group to browse
                CHostGroup Group_O = m_XNetMgr_O.GetGroup(GroupIndex_i);

                // Create new tree node for the hub
                TreeNode GroupTreeNode_O = new CGroupTreeNode(Group_O, 1, 1);

                // Loop on all host within this group
                foreach (IHost Host_O in Group_O.GetHosts())
                {
                    // Check if device is an TORBETOR X Server
                    if (Host_O.HostType_e == HostType.Server)
                    {
                        // First add root node
                        if (RootNode_O.Nodes.IndexOf(GroupTreeNode_O) < 0)
                        {
                            // A group node is attached only once it holds at least one XServer
                            // host, so groups without one never appear; the IndexOf check stops it
                            // being added again for each further host.
                            RootNode_O.Nodes.Add(GroupTreeNode_O);
                        }

                        // Create new tree node for the host
                        TreeNode HostTreeNode_O = new CHostTreeNode(Host_O, 1, 1);

                        // Add this device to the group tree node
                        GroupTreeNode_O.Nodes.Add(HostTreeNode_O);
                    }
                }
            }

            // Expand all tree view node
            m_treeViewXNet.ExpandAll();

            // Resume treeview update
            m_treeViewXNet.EndUpdate();

            // Update UI
            updateButtons();
        }

        //==========================================================================================
        // mWorker_RunWorkerCompleted
        //
        // Description: Async. Install worker completion
        //
        // Parameters: none
        //
        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // IsBusy is already false here, so the buttons return to their idle state.
            updateButtons();

            // Check for error
            if (e.Error != null)
            {
                // Add progress UI
                addLine("");

                // An exception thrown by the installer ends up here rather than in e.Result.
                addLine("the keyword upload process aborted due to the following error:");
                addLine(e.Error.Message);

                MessageBox.Show(e.Error.Message);
            }
            else if (e.Cancelled)
            {
                // Add progress UI
                addLine("");

                // Cancelled is true only if the installer set Cancel on the DoWorkEventArgs it was
                // given.
                addLine("the keyword upload process has been cancelled at the user request");
            }
            else
            {
                // Success ?
                if ((KWD_UPLOAD_RESULT)e.Result == KWD_UPLOAD_RESULT.KWD_UPLOAD_RESULT_SUCCEEDED)
                {
                    addLine("========== Keyword upload succeeded ==========");
                }
                else
                {
                    addLine("========== Keyword upload failed ==========");

                    MessageBox.Show("Keyword upload failed", "Keyword upload", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        //==========================================================================================
        // mWorker_ProgressChanged
        //
        // Description: Async. Install worker in progress. Update UI
        //
        // Parameters: none
        //
        private void mWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Set progress bar percentage
            m_progressBar.Value = e.ProgressPercentage;

            // Get currently processed server
            KWD_UPLOAD_PROGRESS Progress_o = (KWD_UPLOAD_PROGRESS)e.UserState;
            
            // Get server name
            string ServerInfo_s = (Progress_o.pServerName_c == "" ? Progress_o.pStatus_c : Progress_o.pServerName_c + ": " + Progress_o.pStatus_c);

            // New progress ?
            if (Progress_o.Progress_b)
            {
                // Add progress UI
                ServerInfo_s += " " + Convert.ToString(Progress_o.PercentComplete_i) + "% completed (" + Convert.ToString(Progress_o.BytesTotal_S64) + " bytes)";

                // Update
                ReplaceLastLine(ServerInfo_s);
            }
            else
            {
                // Add progress UI
                addLine(ServerInfo_s);
            }

            // A failed step waits in the installer for the user's answer: each answer sets
            // exactly one event (as in CDialogInstallation), closing the box counts as Abort
            if (Progress_o.ProgressStatus_e != ProgressStatus.OK)
            {
                DialogResult Result_e = MessageBox.Show(Progress_o.pStatus_c, Progress_o.pServerName_c, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                if (Result_e == DialogResult.Retry)
                {
                    m_RetryEvent.Set();
                }
                else if (Result_e == DialogResult.Ignore)
                {
                    m_SkipEvent.Set();
                }
                else
                {
                    m_AbortEvent.Set();
                }
            }
        }

        //==========================================================================================
        // CDialogKwdFiles_FormClosing
        //
        // Description: The dialog cannot close while the worker runs (it may wait for an answer)
        //
        // Parameters: C# event notification variable
        //
        private void CDialogKwdFiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }

        //==========================================================================================
        // mWorker_DoWork
        //
        // Description: Async. Install worker
        //
        // Parameters: none
        //
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get bantagground worker instance
            BackgroundWorker worker = sender as BackgroundWorker;

            // Get hosts list
            ArrayList HostList_O = (ArrayList)e.Argument;

            // Set the BGW
            m_KwdInstaller_O.BgWorker = worker;
            // Hands over the worker and its event args so the installer can report progress and
            // flag cancellation itself.
            m_KwdInstaller_O.DoWorkEventArgs = e;

            // Return value
            e.Result = m_KwdInstaller_O.Install((ArrayList)HostList_O[0], m_LabelSelectedVersion.Text);
        }

        //==========================================================================================
        // m_buttonSelectVersion_Click
        //
        // Description: Let user select a keyword file
        //
        // Parameters: C# event notification variable
        //
        private void m_buttonSelectVersion_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();

            fd.CheckFileExists = true;
            fd.Filter = "kwd files (*.kwd)|*.kwd";
            fd.FilterIndex = 1;

            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The file path is kept only in this label; Install and updateButtons both read it
                // from here.
                m_LabelSelectedVersion.Text = fd.FileName;
            }
            // Runs even when the file dialog is dismissed, so the Upload state is rechecked either
            // way.
            updateButtons();
        }

        //==========================================================================================
        // m_treeViewXNet_AfterCheck
        //
        // Description: Treeview node has been (un)checked. Check/uncheck child on parent (un)checked
        //              and enable/disable the apply button
        //
        // Parameters: sender , event notification variable
        //
        void m_treeViewXNet_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The root (no parent) pushes its state to groups and their hosts; a group (parent is
            // root) pushes it to its hosts; a host changes nothing else. The handler is detached
            // while doing this so the Checked assignments to children do not re-enter it.
            TreeNode ChangedNode_O = e.Node;

            // Check that it is not the XNet or a hub node
            if ((ChangedNode_O.Parent == null) || (ChangedNode_O.Parent.Parent == null))
            {
                // Remove handler to avoid double handling
                m_treeViewXNet.AfterCheck -= new TreeViewEventHandler(m_treeViewXNet_AfterCheck);

                // Check for XNet root
                if (ChangedNode_O.Parent == null)
                {
                    // Set all parent node in XNet
                    foreach (TreeNode Child_O in ChangedNode_O.Nodes)
                    {
                        // Set check state
                        Child_O.Checked = ChangedNode_O.Checked;

                        // Check for hubs
                        foreach (TreeNode Child_O2 in Child_O.Nodes)
                        {
                            // Set check state
                            Child_O2.Checked = ChangedNode_O.Checked;
                        }
                    }
                }
                else
                {
                    // Set all parent node in XNet
                    foreach (TreeNode Child_O in ChangedNode_O.Nodes)
                    {
                        // Set check state
                        Child_O.Checked = ChangedNode_O.Checked;
                    }
                }

                // Attach again handler (not use as a check state management is manually done by this function)
                m_treeViewXNet.AfterCheck += new TreeViewEventHandler(m_treeViewXNet_AfterCheck);
                
            }

            // Update applu button (enable/disable)
            updateButtons();
        }

        //==========================================================================================
        // GetSelectedHostList
        //
        // Description: Get lit of selected host in treeview
        //
        // Parameters: None
        //
        private ArrayList GetSelectedHostList()
        {
            // Every node under a group is cast to CHostTreeNode; init only adds such nodes. With
            // an empty tree the list is empty.
            ArrayList HostList_O = new ArrayList();

            // XNet root
            if (m_treeViewXNet.Nodes.Count > 0)
            {
                // Loop on first node (groups)
                foreach (TreeNode Group_O in m_treeViewXNet.Nodes[0].Nodes)
                {
                    // Loop on second node (host)
                    foreach (CHostTreeNode Host_O in Group_O.Nodes)
                    {
                        // only selected boards
                        if (Host_O.Checked)
                        {
                            // The list holds the IHost objects, not the tree nodes.
                            HostList_O.Add(Host_O.Host);
                        }
                    }
                }
            }
            return HostList_O;
        }

        //==========================================================================================
        // m_buttonInstall_Click
        //
        // Description: Kick background update for each selected host
        //
        // Parameters: C# event notification variable
        //
        private void m_buttonInstall_Click(object sender, EventArgs e)
        {
            // Get host to be updated
            ArrayList HostList_O = GetSelectedHostList();

            // Check count
            if (HostList_O.Count == 0)
            {
                // With nothing ticked no run starts and the log is left unchanged.
                return;
            }

            // Clear UI
            m_TextBox.Clear();

            // Create array list of array list (otherwise AsyncWorker makes a copy
            // before calling async function)
            ArrayList Args_O = new ArrayList();

            // Add list
            Args_O.Add(HostList_O);

            // Kick background work
            mWorker.RunWorkerAsync(Args_O);

            // Update UI
            updateButtons();
        }

        //==========================================================================================
        // m_buttonCancel_Click
        //
        // Description: Cancel the update process
        //
        // Parameters: C# event notification variable
        //
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            // Request cancelation
            mWorker.CancelAsync();
        }

        // Various helper functions 
        private void addLine(string _line_s)
        {
            // First verify number of lines
            if (m_TextBox.Lines.GetLength(0) == 0)
            {
                // The first line gets no leading newline so the box does not begin with an empty
                // line.
                m_TextBox.AppendText("> " + _line_s);
            }
            else
            {
                m_TextBox.AppendText(Environment.NewLine + "> " + _line_s);
            }
        }

        /// <summary>
        /// Overwrites the last log line in place so repeated percentage updates for one server do
        /// not pile up. For lines ["a","b"] the box becomes "a", then "&gt; new" is appended on a
        /// new line. On an empty box the result starts with a newline.
        /// </summary>
        private void ReplaceLastLine(string _line_s)
        {
            // First verify number of lines
            int LineCount_i = m_TextBox.Lines.GetLength(0);

            // Delete last line if we have at least one line
            if (LineCount_i > 0)
            {
                // Create new set of line
                String[] NewLines_o = new String[LineCount_i - 1];

                // Copy all but last line
                for (int i = 0; i < LineCount_i - 1; i++)
                {
                    // Lines is read on each pass; the copy is taken before Clear wipes the box.
                    NewLines_o[i] = m_TextBox.Lines[i];
                }

                // Clear text box
                m_TextBox.Clear();

                // Update line
                m_TextBox.Lines = NewLines_o;
            }

            // COpy new line
            m_TextBox.AppendText(Environment.NewLine + "> " + _line_s);
        }

        private void updateButtons()
        {
            // Close, Upload and file selection stay disabled during a run so the worker is not
            // started twice and its settings do not change under it; only Cancel stays usable.
            if (mWorker.IsBusy)
            {
                // Disable buttons
                m_buttonCloseDialog.Enabled = false;
                m_buttonUpload.Enabled = false;
                m_buttonSelectVersion.Enabled = false;

                // Enable cancel
                m_buttonCancel.Enabled = true;
            }
            else
            {
                // Enable close button
                m_buttonCloseDialog.Enabled = true;

                // Check necessary flag for upload
                ArrayList HostList_O = GetSelectedHostList();
                // Upload needs at least one ticked host and a path ending in ".kwd" in any case,
                // e.g. "x.KWD" passes; the null culture means the current culture is used for the
                // comparison.
                m_buttonUpload.Enabled =
                    (HostList_O.Count > 0) &&
                    (m_LabelSelectedVersion.Text.EndsWith(".kwd",true,null));

                // set in other state
                m_buttonSelectVersion.Enabled = true;

                // Disable cancel  button
                m_buttonCancel.Enabled = false;
            }
        }
    }
}
