/*
 * Switches the right-hand pane between a host grid and a set of host tabs, following the tree.
 * Init stores the tree and the manager and passes the manager to the grid and the storage view.
 * NotifyNewTreeNodeSelected picks the page for the selected node, and NotifyNewData refreshes
 * whichever view is shown. UpdateHostViews builds the host tab list from what the host carries.
 * The MIB browser is initialised only when its tab is first opened. Init must run before either
 * Notify method, because both read the tree field, which starts as null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenroLin.Host;
using CaldeVik.Host;
using CaldeVik.TorbetorMachine;
using CaldeVik.TorbetorXServer;

namespace CaldeVik
{
    /// <summary>
    /// Right-hand pane of the main view. It follows the tree selection: the host table
    /// (CXNetGridView) for the root and the groups, the host tabs for a host. The switch is a
    /// CWinappTabControl, whose tabs are not shown.
    /// </summary>
    public class CSwitchContainerCtrl : UserControl
    {
        private CXNetTreeClass m_XNetTreeView;
        private IHostMgr m_XNetMgr;
        /// <summary>
        /// Once set, this stays true for the control's lifetime, so mHostViewMibBrowser.Init runs
        /// at most once.
        /// </summary>
        private bool mMibBrowserInitialized_b;

        public CSwitchContainerCtrl()
        {
            InitializeComponent();
            m_XNetTreeView = null;
            m_XNetMgr = null;
            mMibBrowserInitialized_b = false;
        }

        /// <summary>
        /// Must be called before the control is shown: every view reads the manager.
        /// </summary>
        public void Init(CXNetTreeClass _XNetTreeView, IHostMgr _XNetMgr)
        {
            m_XNetTreeView = _XNetTreeView;
            m_XNetMgr = _XNetMgr;
            mXNetGridView.Init(_XNetMgr);
            mServerStorage.Init(_XNetMgr);
        }

        public CXNetGridView XNetGridView
        {
            get { return mXNetGridView; }
        }

        /// <summary>
        /// Shows the view of the selected node: the table of the root or of a group, or the tabs of
        /// a host (machine or host values, storage of a server, MIB browser).
        /// </summary>
        public void NotifyNewTreeNodeSelected()
        {
            TreeNode tnSelected = m_XNetTreeView.SelectedNode;
            if (tnSelected == null)
            {
                return;
            }

            CHostTreeNode tnHost = tnSelected as CHostTreeNode;
            if (tnHost == null)
            {
                mXNetGridView.setSelectedNode(tnSelected);
                mXNetGridView.UpdateListView();
                mTabControlSwitch.SelectedTab = mTabPageGrid;
            }
            else
            {
                // The browser gets each selected host even before its own Init has run; that Init
                // is deferred to the tab handler.
                mHostViewMibBrowser.SelectedHost_O = tnHost.Host;
                UpdateHostViews(tnHost.Host);
                mTabControlSwitch.SelectedTab = mTabPageHost;
            }
        }

        /// <summary>
        /// Called after each polling update and after new settings: the shown view reads the hosts
        /// again.
        /// </summary>
        public void NotifyNewData()
        {
            CHostTreeNode tnHost = m_XNetTreeView.SelectedNode as CHostTreeNode;
            if (tnHost == null)
            {
                mXNetGridView.UpdateListView();
            }
            else
            {
                UpdateHostViews(tnHost.Host);
            }
        }

        /// <summary>
        /// A host with a machine gets the machine view (products and host values), any other host
        /// the host values only; a server also gets its storage. The tabs are rebuilt only when
        /// this list changes, so the tab the user chose stays selected.
        /// </summary>
        private void UpdateHostViews(IHost _Host_O)
        {
            List<TabPage> pages = new List<TabPage>();
            // The machine tab and the plain host tab exclude each other. A host with a machine and
            // a server gets [Machine, Storage, MIB Browser]; a host with neither gets [Host, MIB
            // Browser].
            pages.Add(_Host_O.TorbetorMachine_O != null ? mTabPageTorbetorMachine : mTabPageHostView);
            if (_Host_O.TorbetorXServer_O != null)
            {
                pages.Add(mTabPageStorage);
            }
            pages.Add(mTabPageMibBrowser);

            // Pages are compared by reference and position, so a different count or order forces a
            // rebuild.
            bool samePages_b = (pages.Count == mTabControlHost.TabPages.Count);
            for (int i = 0; samePages_b && i < pages.Count; i++)
            {
                samePages_b = (mTabControlHost.TabPages[i] == pages[i]);
            }
            if (!samePages_b)
            {
                // The selection is read before Clear, since clearing drops it. It is restored only
                // when that page is still in the new list.
                TabPage selected = mTabControlHost.SelectedTab;
                mTabControlHost.TabPages.Clear();
                mTabControlHost.TabPages.AddRange(pages.ToArray());
                if (selected != null && pages.Contains(selected))
                {
                    mTabControlHost.SelectedTab = selected;
                }
            }

            // Only the view whose page was put in the list above is refreshed; the other keeps
            // stale values but is not shown.
            if (_Host_O.TorbetorMachine_O != null)
            {
                mTorbetorMachineViewCtrl.UpdateValues(_Host_O);
            }
            else
            {
                mHostViewCtrl.UpdateValues(_Host_O);
            }
            if (_Host_O.TorbetorXServer_O != null)
            {
                mServerStorage.UpdateValues(_Host_O.TorbetorXServer_O);
            }
        }

        /// <summary>
        /// The MIB browser compiles every MIB file when initialised, so this is done the first time
        /// its tab is shown.
        /// </summary>
        private void mTabControlHost_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mTabControlHost.SelectedTab == mTabPageMibBrowser && !mMibBrowserInitialized_b)
            {
                // The flag is set before Init is called, so if Init throws it is not tried again
                // on a later tab change.
                mMibBrowserInitialized_b = true;
                mHostViewMibBrowser.Init(m_XNetMgr);
            }
        }

        /// <summary>
        /// A double-click on a group or host row selects its node in the tree, which then switches
        /// the view. The grid is rebuilt after the click event has returned.
        /// </summary>
        private void mXNetGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            object selection = mXNetGridView.GetSelectedGroupOrHost();
            if (selection is IHost)
            {
                // The closure captures the selection, and the tree resolves the node from its
                // ToString text. BeginInvoke posts the call to the message loop, so the tree
                // change and the grid rebuild it causes run after this handler returns.
                BeginInvoke((MethodInvoker)delegate { m_XNetTreeView.SelectHostNode(selection.ToString()); });
            }
            else if (selection is CHostGroup)
            {
                BeginInvoke((MethodInvoker)delegate { m_XNetTreeView.SelectGroupNode(selection.ToString()); });
            }
        }

        private void mXNetGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Column width changes are forwarded to the grid.
            mXNetGridView.NotifyColumnWidthHasChanged(e);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the host view and MIB browser pages start in mTabControlHost; the machine and
        /// storage pages are parented here but shown only when UpdateHostViews adds them.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTabControlSwitch = new CaldeVik.CWinappTabControl();
            this.mTabPageGrid = new System.Windows.Forms.TabPage();
            this.mXNetGridView = new CaldeVik.CXNetGridView();
            this.mTabPageHost = new System.Windows.Forms.TabPage();
            this.mTabControlHost = new System.Windows.Forms.TabControl();
            this.mTabPageHostView = new System.Windows.Forms.TabPage();
            this.mHostViewCtrl = new CaldeVik.Host.CHostViewCtrl();
            this.mTabPageTorbetorMachine = new System.Windows.Forms.TabPage();
            this.mTorbetorMachineViewCtrl = new CaldeVik.TorbetorMachine.CTorbetorMachineViewCtrl();
            this.mTabPageStorage = new System.Windows.Forms.TabPage();
            this.mServerStorage = new CaldeVik.TorbetorXServer.CServerStorage();
            this.mTabPageMibBrowser = new System.Windows.Forms.TabPage();
            this.mHostViewMibBrowser = new CaldeVik.Host.CHostViewMibBrowser();
            this.mTabControlSwitch.SuspendLayout();
            this.mTabPageGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mXNetGridView)).BeginInit();
            this.mTabPageHost.SuspendLayout();
            this.mTabControlHost.SuspendLayout();
            this.mTabPageHostView.SuspendLayout();
            this.mTabPageTorbetorMachine.SuspendLayout();
            this.mTabPageStorage.SuspendLayout();
            this.mTabPageMibBrowser.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTabControlSwitch
            // 
            this.mTabControlSwitch.Controls.Add(this.mTabPageGrid);
            this.mTabControlSwitch.Controls.Add(this.mTabPageHost);
            this.mTabControlSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTabControlSwitch.Location = new System.Drawing.Point(0, 0);
            this.mTabControlSwitch.Name = "mTabControlSwitch";
            this.mTabControlSwitch.SelectedIndex = 0;
            this.mTabControlSwitch.Size = new System.Drawing.Size(685, 404);
            this.mTabControlSwitch.TabIndex = 0;
            // 
            // mTabPageGrid
            // 
            this.mTabPageGrid.Controls.Add(this.mXNetGridView);
            this.mTabPageGrid.Name = "mTabPageGrid";
            this.mTabPageGrid.Text = "Hosts";
            // 
            // mXNetGridView
            // 
            this.mXNetGridView.AllowUserToAddRows = false;
            this.mXNetGridView.AllowUserToDeleteRows = false;
            this.mXNetGridView.AllowUserToResizeRows = false;
            this.mXNetGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mXNetGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // CXNetGridView sets its rows 16 pixels high; Mono draws no text in a cell its font
            // does not fit, and its 8.25 pt default font does not fit there.
            this.mXNetGridView.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.mXNetGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mXNetGridView.MultiSelect = false;
            this.mXNetGridView.Name = "mXNetGridView";
            this.mXNetGridView.ReadOnly = true;
            this.mXNetGridView.RowHeadersVisible = false;
            this.mXNetGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mXNetGridView.TabIndex = 0;
            this.mXNetGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mXNetGridView_CellDoubleClick);
            this.mXNetGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.mXNetGridView_ColumnWidthChanged);
            // 
            // mTabPageHost
            // 
            this.mTabPageHost.Controls.Add(this.mTabControlHost);
            this.mTabPageHost.Name = "mTabPageHost";
            this.mTabPageHost.Text = "Host";
            // 
            // mTabControlHost
            // 
            this.mTabControlHost.Controls.Add(this.mTabPageHostView);
            this.mTabControlHost.Controls.Add(this.mTabPageMibBrowser);
            this.mTabControlHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTabControlHost.Name = "mTabControlHost";
            this.mTabControlHost.SelectedIndex = 0;
            this.mTabControlHost.TabIndex = 0;
            this.mTabControlHost.SelectedIndexChanged += new System.EventHandler(this.mTabControlHost_SelectedIndexChanged);
            // 
            // mTabPageHostView
            // 
            this.mTabPageHostView.AutoScroll = true;
            this.mTabPageHostView.Controls.Add(this.mHostViewCtrl);
            this.mTabPageHostView.Name = "mTabPageHostView";
            this.mTabPageHostView.Text = "Host";
            // 
            // mHostViewCtrl
            // 
            this.mHostViewCtrl.Location = new System.Drawing.Point(0, 0);
            this.mHostViewCtrl.Name = "mHostViewCtrl";
            this.mHostViewCtrl.TabIndex = 0;
            // 
            // mTabPageTorbetorMachine
            // 
            this.mTabPageTorbetorMachine.AutoScroll = true;
            this.mTabPageTorbetorMachine.Controls.Add(this.mTorbetorMachineViewCtrl);
            this.mTabPageTorbetorMachine.Name = "mTabPageTorbetorMachine";
            this.mTabPageTorbetorMachine.Text = "Machine";
            // 
            // mTorbetorMachineViewCtrl
            // 
            this.mTorbetorMachineViewCtrl.Location = new System.Drawing.Point(0, 0);
            this.mTorbetorMachineViewCtrl.Name = "mTorbetorMachineViewCtrl";
            this.mTorbetorMachineViewCtrl.TabIndex = 0;
            // 
            // mTabPageStorage
            // 
            this.mTabPageStorage.AutoScroll = true;
            this.mTabPageStorage.Controls.Add(this.mServerStorage);
            this.mTabPageStorage.Name = "mTabPageStorage";
            this.mTabPageStorage.Text = "Storage";
            // 
            // mServerStorage
            // 
            this.mServerStorage.Location = new System.Drawing.Point(0, 0);
            this.mServerStorage.Name = "mServerStorage";
            this.mServerStorage.TabIndex = 0;
            // 
            // mTabPageMibBrowser
            // 
            this.mTabPageMibBrowser.Controls.Add(this.mHostViewMibBrowser);
            this.mTabPageMibBrowser.Name = "mTabPageMibBrowser";
            this.mTabPageMibBrowser.Text = "MIB Browser";
            // 
            // mHostViewMibBrowser
            // 
            this.mHostViewMibBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mHostViewMibBrowser.Name = "mHostViewMibBrowser";
            this.mHostViewMibBrowser.TabIndex = 0;
            // 
            // CSwitchContainerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mTabControlSwitch);
            this.Name = "CSwitchContainerCtrl";
            this.Size = new System.Drawing.Size(685, 404);
            this.mTabControlSwitch.ResumeLayout(false);
            this.mTabPageGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mXNetGridView)).EndInit();
            this.mTabPageHost.ResumeLayout(false);
            this.mTabControlHost.ResumeLayout(false);
            this.mTabPageHostView.ResumeLayout(false);
            this.mTabPageTorbetorMachine.ResumeLayout(false);
            this.mTabPageStorage.ResumeLayout(false);
            this.mTabPageMibBrowser.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// mTabControlSwitch holds two pages, the grid and the host tabs. The views below are
        /// reached through the pages that UpdateHostViews places in mTabControlHost.
        /// </summary>
        private CWinappTabControl mTabControlSwitch;
        private TabPage mTabPageGrid;
        private CXNetGridView mXNetGridView;
        private TabPage mTabPageHost;
        private TabControl mTabControlHost;
        private TabPage mTabPageHostView;
        private CHostViewCtrl mHostViewCtrl;
        private TabPage mTabPageTorbetorMachine;
        private CTorbetorMachineViewCtrl mTorbetorMachineViewCtrl;
        private TabPage mTabPageStorage;
        private CServerStorage mServerStorage;
        private TabPage mTabPageMibBrowser;
        private CHostViewMibBrowser mHostViewMibBrowser;
    }
}
