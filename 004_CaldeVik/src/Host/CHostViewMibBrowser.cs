/*
 * Lets the user browse compiled MIB definitions and query one host over SNMP. Init compiles the
 * MIB repository and lists the loaded module names. Picking a module rebuilds the tree from the
 * grandparent of that module's first real definition. Each tree node keeps its IDefinition in Tag
 * and its definition type as its image index, and the action update handlers read that index to
 * enable Get and Walk in the context menu. Both actions build one OID from the selected node, send
 * it through CSNMP with the host manager's settings to the host set through SelectedHost_O, and
 * list the returned name/value pairs in the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Mib;
using ZenroLin.Host;


namespace CaldeVik.Host
{
    public class CHostViewMibBrowser : UserControl
    {
        /// <summary>
        /// Supplies the poll settings passed with every SNMP request.
        /// </summary>
        private IHostMgr mHostMgr_O = null;
        /// <summary>
        /// Created in Init. The module list, the tree and the OID-to-name lookup for results all
        /// read from it, so Init must run before any of them.
        /// </summary>
        private ZenroLin.Mib.CCompiler mMibCompiler_O = null;
        /// <summary>
        /// Set only through SelectedHost_O and dereferenced by Get and Walk, so it must be assigned
        /// before either action runs.
        /// </summary>
        private IHost m_SelectedHost_O = null;
        private IContainer components = null;
        private TreeView mMibTreeView;
        private DataGridView mResultGridView;
        private SplitContainer mSplitContainerMain;
        private ImageList mImageList;
        private Crad.Windows.Forms.Actions.ActionList mActionList;
        private Crad.Windows.Forms.Actions.Action mActionGet;
        private Crad.Windows.Forms.Actions.Action mActionSet;
        private Crad.Windows.Forms.Actions.Action mActionWalk;
        private ContextMenuStrip mContextMenuStrip;
        private ToolStripMenuItem mToolStripMenuItemGet;
        private ToolStripMenuItem mToolStripMenuItemSet;
        private ToolStripMenuItem mToolStripMenuItemWalk;
        private SplitContainer mSplitContainerSecondary;
        private ListView mListViewModules;
        private ColumnHeader HeaderName;
        private DataGridViewTextBoxColumn ColumnOID;
        private DataGridViewTextBoxColumn ColumnValue;
        /// <summary>
        /// When true, tree labels show the name followed by the Value in brackets, so a definition
        /// named "system" with Value 1 reads "system(1)".
        /// </summary>
        private bool mShowNumber_B = true;
            
        public CHostViewMibBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of calls matters: the compiler is built, compiles the MIB directory and
        /// refreshes its repository before RefreshModules reads LoadedModules_O. RefreshMibTree
        /// then runs while the freshly filled list has no selection, so it only clears the tree.
        /// </summary>
        public void Init( ZenroLin.Host.IHostMgr _HostMgr_O )
        {
            this.mHostMgr_O = _HostMgr_O;
                     
            this.mMibCompiler_O = new ZenroLin.Mib.CCompiler(ZenroLin.Repository.ModulesDirectory);
            
            this.mMibCompiler_O.Init(ZenroLin.Repository.MibsDirectory);
            this.mMibCompiler_O.CompileAll();
            this.mMibCompiler_O.RefreshRepository();

            RefreshModules();
            RefreshMibTree();
        }

        public IHost SelectedHost_O
        {
            set { this.m_SelectedHost_O = value; }
        }

        /// <summary>
        /// Copies the compiler's module names into a list and sorts it, so the list view shows them
        /// alphabetically.
        /// </summary>
        private void RefreshModules()
        {
            mListViewModules.Items.Clear();

            List<string> modules = new List<string>( mMibCompiler_O.LoadedModules_O );

            modules.Sort();
            foreach (string module in modules)
            {
                mListViewModules.Items.Add(module);
            }
        }

        /// <summary>
        /// Orders sibling definitions by Value, so the tree and the search both visit children in
        /// that order rather than in the order the compiler stored them.
        /// </summary>
        private class DefinitionComparer : IComparer<IDefinition>
        {
            public int Compare(IDefinition x, IDefinition y)
            {
                return x.Value.CompareTo(y.Value);
            }
        }

        private void RefreshMibTree()
        {
            mMibTreeView.Nodes.Clear();
        
            // MultiSelect is off, so only the first selected item counts. With no selection the
            // tree stays empty.
            if (mListViewModules.SelectedItems.Count > 0)
            {
                string moduleName = mListViewModules.SelectedItems[0].Text;
                IDefinition rootModule = FindRootModule(this.mMibCompiler_O.MibRoot_O, moduleName);
        
                if (rootModule != null)
                {
                    // Shows the tree from two levels above the found definition, so its parent
                    // branch and siblings are visible around it.
                    TreeNode treeNode = Wrap(rootModule.ParentDefinition.ParentDefinition);
                    mMibTreeView.Nodes.Add(treeNode);
                    mMibTreeView.ExpandAll();
                }
            }
        }
        
        /// <summary>
        /// Depth-first search in sorted-child order. It returns the first definition in the named
        /// module whose type is neither Unknown nor OidValueAssignment, or null when no node
        /// qualifies.
        /// </summary>
        private IDefinition FindRootModule(IDefinition _Definition, string _ModuleName_s)
        {
            if (_Definition.ModuleName == _ModuleName_s && _Definition.Type != DefinitionType.Unknown && _Definition.Type != DefinitionType.OidValueAssignment)
            {
                return _Definition;
            }
        
            List<IDefinition> listIDefinition = new List<IDefinition>(_Definition.Children);
            listIDefinition.Sort(new DefinitionComparer());
        
            foreach (IDefinition definition in listIDefinition)
            {
                IDefinition module = FindRootModule(definition, _ModuleName_s);
                if (module != null)
                {
                    return module;
                }
            }
            return null;
        }

        /// <summary>
        /// Recursively builds the node for a definition and all its descendants, with children
        /// sorted by Value.
        /// </summary>
        private TreeNode Wrap(IDefinition definition)
        {
            TreeNode node = new TreeNode(mShowNumber_B ? string.Format("{0}({1})", definition.Name, definition.Value) : definition.Name);
            node.Tag = definition;
            // Stores the definition type as the image index. This picks the icon, and ValidForGet
            // reads it back to decide whether Get is allowed.
            node.ImageIndex = (int)definition.Type;
            node.SelectedImageIndex = (int)definition.Type;
            // The tooltip shows the definition's alternative text and its Value on the next line.
            node.ToolTipText = new SearchResult(definition).AlternativeText + Environment.NewLine + definition.Value;
        
            List<IDefinition> listIDefinition = new List<IDefinition>(definition.Children);
            listIDefinition.Sort(new DefinitionComparer());
        
            foreach (IDefinition definition2 in listIDefinition)
            {
                node.Nodes.Add(Wrap(definition2));
            }
            return node;
        }

        private void mActionGet_Update(object sender, EventArgs e)
        {
            this.mActionGet.Enabled = ValidForGet(mMibTreeView.SelectedNode);
        }

        private void mActionGet_Execute(object sender, EventArgs e)
        {
            // clean grid
            mResultGridView.Rows.Clear();

            TraceInformation("==== Begin GET ====");

            IDefinition definition = mMibTreeView.SelectedNode.Tag as IDefinition;
            CSNMP _Snmp_O = new CSNMP(this.m_SelectedHost_O.hostNameOrIpAddress);

            SNMP_GET_PARAM param;
            param.Operation_e = SnmpOperation.GetValues;

            param.htPollParams = mHostMgr_O.GetSettings();

            string oid = null;
            // Only Scalar and Column nodes pass ValidForGet. A scalar gets index 0, while a column
            // asks the user for a row index in a modal dialog.
            if (definition.Type == DefinitionType.Scalar)
            {
                oid = CSNMP.S_ConvertOID(definition.GetNumericalForm(), OIDType.Scalar, 0);
            }
            else if (definition.Type == DefinitionType.Column)
            {
                int index;
                using (CDialogGetIndex _DialogGetIndex_O = new CDialogGetIndex())
                {
                    _DialogGetIndex_O.ShowDialog();
                    index = _DialogGetIndex_O.Index;
                }
                // The dialog's int index is cast to uint, so a negative entry wraps to a large
                // value.
                oid = CSNMP.S_ConvertOID(definition.GetNumericalForm(), OIDType.Column, (uint)index);
            }

            param.pOIDs = new string[] { oid };

            SNMP_DATA data = _Snmp_O.SnmpGetRequest(param);


            // Rows are added only when the request reports NoError. Otherwise the grid stays empty
            // because it was cleared at the start.
            if (data.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
            {
                List<SNMP_RESULT> results = CSNMP.S_ConvertSnmpResult(data.htResults);

                foreach (SNMP_RESULT result in results)
                {
                    // Each row holds the name the compiler resolves for the returned OID and the
                    // value as text.
                    mResultGridView.Rows.Add(new string[2] { this.mMibCompiler_O.GetName(result.OIDs), result.Value_s });
                }
            }
         
            TraceInformation("==== End GET ====");
        }

        private void mActionSet_Execute(object sender, EventArgs e)
        {

        }

        private void mActionSet_Update(object sender, EventArgs e)
        {
            this.mActionSet.Enabled = ValidForGet(mMibTreeView.SelectedNode);
        }

        private void mActionWalk_Execute(object sender, EventArgs e)
        {
            // clean grid
            mResultGridView.Rows.Clear();

            TraceInformation("==== Begin GET ====");

            IDefinition definition = mMibTreeView.SelectedNode.Tag as IDefinition;
            CSNMP _Snmp_O = new CSNMP(this.m_SelectedHost_O.hostNameOrIpAddress);

            SNMP_GET_PARAM param;
            param.Operation_e = SnmpOperation.Walk;

            param.htPollParams = mHostMgr_O.GetSettings();

            // A walk starts from the selected definition converted as an Entry with index 0,
            // whatever the node's type.
            param.pOIDs = new string[] { CSNMP.S_ConvertOID(definition.GetNumericalForm(), OIDType.Entry, 0) };

            SNMP_DATA data = _Snmp_O.SnmpGetRequest(param);

            if (data.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
            {
                List<SNMP_RESULT> results = CSNMP.S_ConvertSnmpResult(data.htResults);

                foreach (SNMP_RESULT result in results)
                {
                    mResultGridView.Rows.Add(new string[2] { this.mMibCompiler_O.GetName(result.OIDs), result.Value_s });
                }
            }

            TraceInformation("==== End GET ====");
        }

        private void mActionWalk_Update(object sender, EventArgs e)
        {
            // A walk is allowed on any selected node except the tree's root.
            this.mActionWalk.Enabled = ValidForGetNext(mMibTreeView.SelectedNode);
        }

        private static bool ValidForGet(TreeNode node)
        {
            // Compares the stored image index with the type codes, so it only works for nodes
            // built by Wrap.
            return node != null && ( node.ImageIndex == (int) DefinitionType.Scalar || node.ImageIndex == (int) DefinitionType.Column );
        }
        
            private static bool ValidForGetNext(TreeNode node)
        {
            return node != null && node.Level > 0;
        }
        
      
        private void TraceInformation(string message)
        {
        }

        private void mListViewModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshMibTree();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The context menu items are bound to the actions through SetAction, so each action's
        /// Update handler enables or disables its menu item. The Set action is hidden. Six images
        /// are loaded from the resources, and their positions are what Wrap's type-based image
        /// indexes select.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHostViewMibBrowser));
            this.mMibTreeView = new System.Windows.Forms.TreeView();
            this.mContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mToolStripMenuItemGet = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemSet = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemWalk = new System.Windows.Forms.ToolStripMenuItem();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mResultGridView = new System.Windows.Forms.DataGridView();
            this.mSplitContainerMain = new System.Windows.Forms.SplitContainer();
            this.mSplitContainerSecondary = new System.Windows.Forms.SplitContainer();
            this.mListViewModules = new System.Windows.Forms.ListView();
            this.HeaderName = new System.Windows.Forms.ColumnHeader();
            this.mActionList = new Crad.Windows.Forms.Actions.ActionList();
            this.mActionGet = new Crad.Windows.Forms.Actions.Action();
            this.mActionSet = new Crad.Windows.Forms.Actions.Action();
            this.mActionWalk = new Crad.Windows.Forms.Actions.Action();
            this.ColumnOID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mResultGridView)).BeginInit();
            this.mSplitContainerMain.Panel1.SuspendLayout();
            this.mSplitContainerMain.Panel2.SuspendLayout();
            this.mSplitContainerMain.SuspendLayout();
            this.mSplitContainerSecondary.Panel1.SuspendLayout();
            this.mSplitContainerSecondary.Panel2.SuspendLayout();
            this.mSplitContainerSecondary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mActionList)).BeginInit();
            this.SuspendLayout();
            // 
            // mMibTreeView
            // 
            this.mMibTreeView.ContextMenuStrip = this.mContextMenuStrip;
            this.mMibTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMibTreeView.ImageIndex = 0;
            this.mMibTreeView.ImageList = this.mImageList;
            this.mMibTreeView.Location = new System.Drawing.Point(0, 0);
            this.mMibTreeView.Name = "mMibTreeView";
            this.mMibTreeView.SelectedImageIndex = 0;
            this.mMibTreeView.Size = new System.Drawing.Size(237, 306);
            this.mMibTreeView.TabIndex = 0;
            // 
            // mContextMenuStrip
            // 
            this.mContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mToolStripMenuItemGet,
            this.mToolStripMenuItemSet,
            this.mToolStripMenuItemWalk});
            this.mContextMenuStrip.Name = "mContextMenuStrip";
            this.mContextMenuStrip.Size = new System.Drawing.Size(109, 70);
            // 
            // mToolStripMenuItemGet
            // 
            this.mActionList.SetAction(this.mToolStripMenuItemGet, this.mActionGet);
            this.mToolStripMenuItemGet.Name = "mToolStripMenuItemGet";
            this.mToolStripMenuItemGet.Size = new System.Drawing.Size(108, 22);
            this.mToolStripMenuItemGet.Text = "Get";
            // 
            // mToolStripMenuItemSet
            // 
            this.mActionList.SetAction(this.mToolStripMenuItemSet, this.mActionSet);
            this.mToolStripMenuItemSet.Name = "mToolStripMenuItemSet";
            this.mToolStripMenuItemSet.Size = new System.Drawing.Size(108, 22);
            this.mToolStripMenuItemSet.Text = "Set";
            // 
            // mToolStripMenuItemWalk
            // 
            this.mActionList.SetAction(this.mToolStripMenuItemWalk, this.mActionWalk);
            this.mToolStripMenuItemWalk.Name = "mToolStripMenuItemWalk";
            this.mToolStripMenuItemWalk.Size = new System.Drawing.Size(108, 22);
            this.mToolStripMenuItemWalk.Text = "Walk";
            // 
            // mImageList
            // 
            for (int i = 0; i < 6; i++) this.mImageList.Images.Add((System.Drawing.Image)resources.GetObject("mImageList.Image" + i));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "text-x-generic-template.png");
            this.mImageList.Images.SetKeyName(1, "package-x-generic.png");
            this.mImageList.Images.SetKeyName(2, "text-x-generic.png");
            this.mImageList.Images.SetKeyName(3, "x-office-spreadsheet.png");
            this.mImageList.Images.SetKeyName(4, "application-x-executable.png");
            this.mImageList.Images.SetKeyName(5, "text-x-script.png");
            // 
            // mResultGridView
            // 
            this.mResultGridView.AllowUserToAddRows = false;
            this.mResultGridView.AllowUserToDeleteRows = false;
            this.mResultGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mResultGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mResultGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOID,
            this.ColumnValue});
            this.mResultGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mResultGridView.Location = new System.Drawing.Point(0, 0);
            this.mResultGridView.Name = "mResultGridView";
            this.mResultGridView.ReadOnly = true;
            this.mResultGridView.RowHeadersVisible = false;
            this.mResultGridView.Size = new System.Drawing.Size(402, 423);
            this.mResultGridView.TabIndex = 1;
            // 
            // mSplitContainerMain
            // 
            this.mSplitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSplitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.mSplitContainerMain.Name = "mSplitContainerMain";
            this.mSplitContainerMain.Panel1.Controls.Add(this.mSplitContainerSecondary);
            this.mSplitContainerMain.Panel2.Controls.Add(this.mResultGridView);
            this.mSplitContainerMain.Size = new System.Drawing.Size(643, 423);
            this.mSplitContainerMain.SplitterDistance = 237;
            this.mSplitContainerMain.TabIndex = 3;
            // 
            // mSplitContainerSecondary
            // 
            this.mSplitContainerSecondary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSplitContainerSecondary.Location = new System.Drawing.Point(0, 0);
            this.mSplitContainerSecondary.Name = "mSplitContainerSecondary";
            this.mSplitContainerSecondary.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mSplitContainerSecondary.Panel1.Controls.Add(this.mListViewModules);
            this.mSplitContainerSecondary.Panel2.Controls.Add(this.mMibTreeView);
            this.mSplitContainerSecondary.Size = new System.Drawing.Size(237, 423);
            this.mSplitContainerSecondary.SplitterDistance = 113;
            this.mSplitContainerSecondary.TabIndex = 0;
            // 
            // mListViewModules
            // 
            this.mListViewModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.HeaderName});
            this.mListViewModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mListViewModules.FullRowSelect = true;
            this.mListViewModules.Location = new System.Drawing.Point(0, 0);
            this.mListViewModules.MultiSelect = false;
            this.mListViewModules.Name = "mListViewModules";
            this.mListViewModules.Size = new System.Drawing.Size(237, 113);
            this.mListViewModules.TabIndex = 0;
            this.mListViewModules.UseCompatibleStateImageBehavior = false;
            this.mListViewModules.View = System.Windows.Forms.View.Details;
            this.mListViewModules.SelectedIndexChanged += new System.EventHandler(this.mListViewModules_SelectedIndexChanged);
            // 
            // HeaderName
            // 
            this.HeaderName.Text = "Module Name";
            this.HeaderName.Width = 200;
            // 
            // mActionList
            // 
            this.mActionList.Actions.Add(this.mActionGet);
            this.mActionList.Actions.Add(this.mActionSet);
            this.mActionList.Actions.Add(this.mActionWalk);
            this.mActionList.ContainerControl = null;
            // 
            // mActionGet
            // 
            this.mActionGet.Text = "Get";
            this.mActionGet.ToolTipText = "Get";
            this.mActionGet.Update += new System.EventHandler(this.mActionGet_Update);
            this.mActionGet.Execute += new System.EventHandler(this.mActionGet_Execute);
            // 
            // mActionSet
            // 
            this.mActionSet.Text = "Set";
            this.mActionSet.ToolTipText = "Set";
            this.mActionSet.Visible = false;
            this.mActionSet.Update += new System.EventHandler(this.mActionSet_Update);
            this.mActionSet.Execute += new System.EventHandler(this.mActionSet_Execute);
            // 
            // mActionWalk
            // 
            this.mActionWalk.Text = "Walk";
            this.mActionWalk.ToolTipText = "Walk";
            this.mActionWalk.Update += new System.EventHandler(this.mActionWalk_Update);
            this.mActionWalk.Execute += new System.EventHandler(this.mActionWalk_Execute);
            // 
            // ColumnOID
            // 
            this.ColumnOID.HeaderText = "OID";
            this.ColumnOID.Name = "ColumnOID";
            this.ColumnOID.ReadOnly = true;
            this.ColumnOID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnOID.Width = 180;
            // 
            // ColumnValue
            // 
            this.ColumnValue.HeaderText = "Value";
            this.ColumnValue.Name = "ColumnValue";
            this.ColumnValue.ReadOnly = true;
            this.ColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnValue.Width = 180;
            // 
            // CHostViewMibBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSplitContainerMain);
            this.Name = "CHostViewMibBrowser";
            this.Size = new System.Drawing.Size(643, 423);
            this.mContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mResultGridView)).EndInit();
            this.mSplitContainerMain.Panel1.ResumeLayout(false);
            this.mSplitContainerMain.Panel2.ResumeLayout(false);
            this.mSplitContainerMain.ResumeLayout(false);
            this.mSplitContainerSecondary.Panel1.ResumeLayout(false);
            this.mSplitContainerSecondary.Panel2.ResumeLayout(false);
            this.mSplitContainerSecondary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mActionList)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
