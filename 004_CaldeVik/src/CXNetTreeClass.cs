/*
 * Shows the monitored network as a three-level tree: a root, one node per host group held by the
 * manager, and one node per host in each group. It keeps those nodes, their status icons, alert
 * counts and right-click menus in step with the manager's model. Init stores the manager and three
 * views, then RootNodes builds the tree and UpdateNodes fills in texts, icons and host menus;
 * callers re-run UpdateNodes and the Notify methods when status, settings or the monitoring state
 * change. Each menu item carries its tree node in Tag, so the click handlers find their group or
 * host from the sender, update the manager's model and the tree, and several then call
 * RefreshMainView so the other views follow. Dragging a host moves it within or between groups in
 * both the tree and the group model, with a reversible line as the drop marker and before and
 * after move events raised around it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CaldeVik.Host;
using CaldeVik.TorbetorXServer;
using ZenroLin;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using ZenroLin.Host;
using CaldeVik;
using System.Threading;
using System.Net;
using XNetReporting;

/// <summary>
/// A TreeView whose node kinds set its behaviour: the root is a plain TreeNode, groups are
/// CGroupTreeNode and hosts are CHostTreeNode, and several methods cast children on the assumption
/// that every child of the root is a group and every child of a group is a host.
/// </summary>
public class CXNetTreeClass : TreeView
{
    /// <summary>
    /// Node currently underlined by the drop marker during a drag, or null when no marker is on
    /// screen; DrawLine and EraseLine keep it matched to what is drawn, because a reversible line
    /// is removed only by drawing it again.
    /// </summary>
    private TreeNode m_nodTrait;
    /// <summary>
    /// Source of groups, hosts, status, NACK alert counts and settings; it is null until Init, so
    /// nothing that builds or updates nodes may run before Init.
    /// </summary>
    private IHostMgr m_XNetMgr;
    /// <summary>
    /// The three views below are only told to refresh, through RefreshMainView, after the tree or
    /// the model changes.
    /// </summary>
    private CSwitchContainerCtrl m_SwitchContainerCtrl;
    private CAlertViewCtrl m_AlertViewCtrl;
    private CMainView m_CMainView;

    /// <summary>
    /// Only wires the drag and drop handlers; the tree stays empty until Init supplies the manager
    /// and builds the nodes.
    /// </summary>
    public CXNetTreeClass()
    {
        m_XNetMgr = null;
        m_allowNodeMove_b = true;

        // Without AllowDrop the control raises no DragOver or DragDrop, so DoDragDrop in the mouse
        // move handler would find no drop target here.
        this.AllowDrop = true;
        this.MouseDown += new MouseEventHandler(CtlTreeViewWithMove_MouseDown);
        this.DragOver += new DragEventHandler(CtlTreeViewWithMove_DragOver);
        this.MouseMove += new MouseEventHandler(CtlTreeViewWithMove_MouseMove);
        this.DragDrop += new DragEventHandler(CtlTreeViewWithMove_DragDrop);

        // Needed for the ToolTipText that UpdateHostNode writes on host nodes to appear.
        ShowNodeToolTips = true;
    }

    /// <summary>
    /// Must be called once before any other public method, since every node-building path reads
    /// m_XNetMgr and RefreshMainView uses the three views.
    /// </summary>
    public void Init(IHostMgr _XNetMgr, CSwitchContainerCtrl _SwitchContainerCtrl, CaldeVik.CAlertViewCtrl _AlertViewCtrl, CaldeVik.CMainView _cMainView)
    {
        m_XNetMgr = _XNetMgr;
        m_SwitchContainerCtrl = _SwitchContainerCtrl;
        m_AlertViewCtrl = _AlertViewCtrl;
        m_CMainView = _cMainView;

        // Builds the whole tree from the manager at once, so the tree reflects the groups and
        // hosts that exist at Init time.
        RootNodes();
    }

    /// <summary>
    /// Order of the refresh: the switch container first, then the alert view only when asked, then
    /// the capacity display. The alert view is fed getHostList, so it follows the tree's current
    /// selection, which must therefore be set before this call.
    /// </summary>
    private void RefreshMainView(bool _RefreshAlert)
    {
        m_SwitchContainerCtrl.NotifyNewTreeNodeSelected();

        // Handlers that add or remove groups or hosts pass false; the SNMP report and refresh
        // handlers pass true because their poll can change the alerts.
        if (_RefreshAlert)
        {
            m_AlertViewCtrl.UpdateAlertViewer(this.getHostList());
        }

        m_CMainView.UpdateCapacity();
    }

    /// <summary>
    /// Rebuilds the tree from scratch: clears it, adds the root with its own menu, one group node
    /// per group with its hosts, then lets UpdateNodes write texts, icons and the host menus. Any
    /// expansion state and selection held before the call are lost and the root ends up selected.
    /// </summary>
    public void RootNodes()
    {
        // BeginUpdate and EndUpdate hold back repainting while nodes are cleared and added, so the
        // tree is drawn once when the build is finished.
        BeginUpdate();
        Nodes.Clear();

        TreeNode tnRoot = new TreeNode("XNet", 1, 1);

        // Add particular options relative to the root
        ToolStripMenuItem mnuAddGroup = new ToolStripMenuItem();
        mnuAddGroup.Name = "AddGroup";
        mnuAddGroup.Text = "Add group...";
        mnuAddGroup.Click += new EventHandler(AddGroupMenuItem_Click);
        // AddGroupMenuItem_Click reads the root back from this Tag to know where to attach the new
        // group node.
        mnuAddGroup.Tag = tnRoot;

        ContextMenuStrip myContextMenuStrip = new ContextMenuStrip();
        myContextMenuStrip.Items.Add(
          mnuAddGroup
          );

        tnRoot.ContextMenuStrip = myContextMenuStrip;

        Nodes.Add(tnRoot);
        // UpdateNodes and getHostList read SelectedNode without a null check, so a selection must
        // exist from here on.
        SelectedNode = tnRoot;

        // Add a tree node for each group
        for (int i = 0; i < m_XNetMgr.GetNbGroups(); i++)
        {
            // Group nodes get their menu here; host nodes get theirs only later, from
            // UpdateHostNode through UpdateNodes.
            TreeNode tnGroup = new CGroupTreeNode(m_XNetMgr.GetGroup(i), 1, 1);
            UpdateContextMenuStrip(
              tnGroup,
              m_XNetMgr.MonitoringStatus,
              (bool)m_XNetMgr.GetSetting(AppSettings.Key_XTRebootEnabled_s),
              (bool)m_XNetMgr.GetSetting(AppSettings.Key_ServerExplorerEnabled_s));

            tnRoot.Nodes.Add(tnGroup);

            // AddBranch recognises a group node by its parent's text starting with "XNet", which
            // holds here because the root still has its plain text at this point.
            AddBranch(tnGroup);
        }

        // Expanding before EndUpdate makes every group show its hosts in the single repaint.
        ExpandAll();
        EndUpdate();

        // Required after the build: it sets each host node's text, icon and context menu, and
        // NotifyNewSettings and NotifyNewMonitoringStatus read host menus without a null check.
        UpdateNodes();
    }

    /// <summary>
    /// Rewrites text and icon of the root, every group and every host from the manager's current
    /// state, then sets the selected icon of the selected node. Safe to call repeatedly, since
    /// every text is rebuilt from its base value rather than appended to.
    /// </summary>
    public void UpdateNodes()
    {
        BeginUpdate();

        // The tree is expected to hold exactly one top-level node, the root; with any other count
        // only the selected node's icon is updated.
        if (Nodes.Count == 1)
        {
            TreeNode tnRoot = Nodes[0];
            tnRoot.ImageIndex = StatusToImageIndex(m_XNetMgr.GetStatus());
            // Text is reset before the count is appended, so repeated updates do not pile up
            // counts.
            tnRoot.Text = "XNet";
            UInt32 uiNbNackAlert = m_XNetMgr.GetNbNACK_Alert();
            // Example: with 4 NACK alerts the root reads "XNet   (4)"; with none it stays "XNet".
            // Groups use a single space, as in "Studio (2)".
            if (uiNbNackAlert > 0)
                tnRoot.Text += "   (" + uiNbNackAlert + ")";

            // The foreach casts each root child to CGroupTreeNode, and the inner loop casts each
            // group child to CHostTreeNode; a node of another type under the root or a group would
            // throw here.
            foreach (CGroupTreeNode tnGroup in tnRoot.Nodes)
            {
                CHostGroup hgGroup = tnGroup.HostGroup;
                tnGroup.ImageIndex = StatusToImageIndex(hgGroup.GetStatus());
                tnGroup.Text = hgGroup.ToString();

                uiNbNackAlert = hgGroup.GetNbNACK_Alert();
                if (uiNbNackAlert > 0)
                    tnGroup.Text += " (" + uiNbNackAlert + ")";

                foreach (CHostTreeNode tnHost in tnGroup.Nodes)
                {
                    UpdateHostNode(tnHost);
                }
            }
        }

        // Only the selected node gets a SelectedImageIndex that follows its status, so the
        // highlighted node shows the same status icon as when unselected. The root is told apart
        // by having no parent; groups and hosts by their node type.
        if (SelectedNode.Parent == null)
        {
            SelectedNode.SelectedImageIndex = StatusToImageIndex(m_XNetMgr.GetStatus());
        }
        else
        {
            CGroupTreeNode GroupNode = SelectedNode as CGroupTreeNode;

            if (GroupNode != null)
            {
                SelectedNode.SelectedImageIndex = StatusToImageIndex(GroupNode.HostGroup.GetStatus());
            }
            else
            {
                CHostTreeNode host = SelectedNode as CHostTreeNode;
                if (host != null)
                    SelectedNode.SelectedImageIndex = StatusToImageIndex(host.Host);
            }
        }

        EndUpdate();
    }

    /// <summary>
    /// Rebuilds one host node from its IHost: text from name, alert count and a compatibility mark,
    /// tooltip from the host's string, icon from product type and alert state, and the context menu
    /// for its type. Called after any change that may replace or re-poll the host.
    /// </summary>
    private void UpdateHostNode(CHostTreeNode _tnHost)
    {
        IHost NewHost = _tnHost.Host;
        _tnHost.Text = NewHost.Name_s;
        UInt32 uiNbNackAlert = NewHost.NbNACK_Alert_U32;
        // Example: a host named "srv1" with 2 NACK alerts and an agent whose revision status is
        // NotOK reads "srv1 (2)!".
        if (uiNbNackAlert > 0)
            _tnHost.Text += " (" + uiNbNackAlert + ")";
        _tnHost.ToolTipText = NewHost.ToString();

        ITorbetorMachine torbetorMachine = NewHost.TorbetorMachine_O;
        // Only hosts with a machine object can be marked; hosts without one show no "!" whatever
        // their state.
        if (torbetorMachine != null && torbetorMachine.AgentSoftRev_X.Status_e == AgentSoftRevStatus.NotOK)
        {
            _tnHost.Text += "!";
            _tnHost.ToolTipText += ": XNet Monitor incompatible with this product version";
        }

        _tnHost.ImageIndex = StatusToImageIndex(NewHost);
        // Passes the current monitoring status and the two settings, but UpdateContextMenuStrip
        // applies them only when it builds a new menu for this node.
        UpdateContextMenuStrip(
          _tnHost,
          m_XNetMgr.MonitoringStatus,
          (bool)m_XNetMgr.GetSetting(AppSettings.Key_XTRebootEnabled_s),
          (bool)m_XNetMgr.GetSetting(AppSettings.Key_ServerExplorerEnabled_s));
    }

    /// <summary>
    /// Used for the root and group icons; NotResponding and unknown states fall back to image 0.
    /// </summary>
    private int StatusToImageIndex(AlertState _State_e)
    {
        int imgIndex = 0;

        switch (_State_e)
        {
            case AlertState.OK:
                imgIndex = 1;
                break;

            case AlertState.NotOK:
                imgIndex = 3;
                break;

            case AlertState.Warning:
                imgIndex = 2;
                break;

            case AlertState.NotResponding:
                break;

            default:
                break;
        }

        return imgIndex;
    }

    /// <summary>
    /// The icon index is the base of a block for the product type plus an offset for the alert
    /// state, so each type has icons 1 to 3 above its base. Example: an IPDirector host (base 8) in
    /// Warning gives 8 + 3 = 11.
    /// </summary>
    private int StatusToImageIndex(IHost _host)
    {
        // Stays Unknown, and so falls to the base of 12, when the host has no machine object or
        // its product list is null or empty.
        TorbetorPdrtType PRDT_Type = TorbetorPdrtType.Unknown;

        ITorbetorMachine torbetorMachine = _host.TorbetorMachine_O;
        if (torbetorMachine != null)
        {
            // Only the first product description in the list picks the icon block; any further
            // products are not looked at.
            ArrayList prdts = torbetorMachine.Prdts_O;
            if (prdts != null && prdts.Count > 0)
            {
                PRDT_Type = ((PRDT_DESCRIPTION)prdts[0]).PdrtType_e;
            }
        }

        int imgIndex = 0;

        switch (PRDT_Type)
        {
            case TorbetorPdrtType.SrvGX:
                {
                    imgIndex = 4;
                    break;
                }
            case TorbetorPdrtType.IPDirector:
                {
                    imgIndex = 8;
                    break;
                }
            case TorbetorPdrtType.XFile:
            case TorbetorPdrtType.XFile2:
            case TorbetorPdrtType.XFile3:
                {
                    imgIndex = 16;
                    break;
                }
            case TorbetorPdrtType.SrvXL6U:
                {
                    imgIndex = 20;
                    break;
                }
            case TorbetorPdrtType.SrvXS5U:
            case TorbetorPdrtType.SrvXS6U:
            case TorbetorPdrtType.SrvXS4U:
            case TorbetorPdrtType.SrvXS36U:
            case TorbetorPdrtType.SrvXS34U:
            case TorbetorPdrtType.SrvXS4K:
            case TorbetorPdrtType.SrvXSVia:
                {
                    imgIndex = 24;
                    break;
                }
            case TorbetorPdrtType.SrvXSnano:
                {
                    imgIndex = 28;
                    break;
                }
            case TorbetorPdrtType.SrvXT2Plus:
                {
                    imgIndex = 32;
                    break;
                }
            case TorbetorPdrtType.SrvXT4U:
            case TorbetorPdrtType.SrvXT6U:
            case TorbetorPdrtType.SrvXT34U:
            case TorbetorPdrtType.SrvXT36U:
            case TorbetorPdrtType.SrvXT4K:
            case TorbetorPdrtType.SrvXTVia:
            case TorbetorPdrtType.SrvXTGo:
            case TorbetorPdrtType.SrvXTGoSSM:
                {
                    imgIndex = 36;
                    break;
                }
            case TorbetorPdrtType.SrvXTnano:
                {
                    imgIndex = 40;
                    break;
                }
            case TorbetorPdrtType.SrvNeXT:
                {
                    imgIndex = 44;
                    break;
                }
            // Unknown and every product type not listed share the base 12, so such a host still
            // shows an icon with a status offset.
            case TorbetorPdrtType.Unknown:
            default:
                {
                    imgIndex = 12;
                    break;
                }
        }

        // Example: an SrvGX host (base 4) that is OK gives 4 + 2 = 6; a host of unknown product
        // that is NotResponding gives 12 + 1 = 13.
        int offsetfromAlertState = getOffsetfromAlertState(_host.AlertState_e);
        return imgIndex + offsetfromAlertState;
    }

    /// <summary>
    /// OK adds 2, NotOK and Warning both add 3, and every other state, NotResponding included, adds 1.
    /// </summary>
    private int getOffsetfromAlertState(AlertState _alertState)
    {
        int offsetFromState = 0;

        switch (_alertState)
        {
            case AlertState.OK:
                offsetFromState = 2;
                break;
            case AlertState.NotOK:
            case AlertState.Warning:
                offsetFromState = 3;
                break;
            default:
                offsetFromState = 1;
                break;
        }

        return offsetFromState;
    }

    /// <summary>
    /// Refills a group node with one CHostTreeNode per host of its group, in the group's order; the
    /// new host nodes have no text or menu until UpdateHostNode runs on them.
    /// </summary>
    private void AddBranch(TreeNode tn)
    {
        tn.Nodes.Clear();
        // Only children of the root, found by its text starting with "XNet", are filled with
        // hosts; any other node is just cleared. The root's text gains the alert count as soon as
        // selecting it (RootNodes) refreshes the alert view and the tree.
        if (tn.Parent != null && tn.Parent.Text.StartsWith("XNet"))
        {
            // The cast to CGroupTreeNode relies on every node whose parent's text starts with
            // "XNet" being a group node, which holds for children of the root.
            ArrayList aShotsArray = ((CGroupTreeNode)tn).HostGroup.GetHosts();

            foreach (object aObject in aShotsArray)
            {
                IHost shots = (IHost)aObject;

                TreeNode tn_Host = new CHostTreeNode(shots, 1, 1);
                tn.Nodes.Add(tn_Host);
            }

        }
    }

    /// <summary>
    /// Returns the hosts behind the current selection: all the manager's hosts for the root, the
    /// group's hosts for a group, a one-item list for a host, and null for any other node.
    /// RefreshMainView passes this list to the alert view.
    /// </summary>
    public ArrayList getHostList()
    {
        TreeNode tnSelection = SelectedNode;
        ArrayList hostList = null;

        // The root is found by having no parent and groups by a parent that is the root, since a
        // group's own name may start with "XNet" as the root's text does.
        if (tnSelection.Parent == null || tnSelection.Parent.Parent == null)
        {
            if (tnSelection.Parent == null)
            {
                hostList = m_XNetMgr.GetHosts();
            }
            else
            {
                hostList = ((CGroupTreeNode)tnSelection).HostGroup.GetHosts();
            }
        }
        else
        {
            // The selection is two or more levels down here; if it is not a host node the method
            // returns null.
            CHostTreeNode hostNode = tnSelection as CHostTreeNode;

            if (hostNode != null)
            {
                hostList = new ArrayList();
                hostList.Add(hostNode.Host);
            }
        }

        // The root and group cases return the lists from the manager and the group as they come;
        // only the host case builds a new list.
        return hostList;
    }

    /// <summary>
    /// Gives a host or group node the menu for its kind: ten items for a Server, five for a PC or
    /// Unknown host, three for a group. A new menu is built only when the node has none or its item
    /// count differs from that kind's count; otherwise the existing menu and its Enabled flags are
    /// left as they are.
    /// </summary>
    private void UpdateContextMenuStrip(
        TreeNode _tn_O,
        MonitoringStatus _MonitoringStatus_e,
        bool _EnableXTReboot,
        bool _EnableServerExplorer)
    {
        // Stays null when the node already has the right menu or is neither a host nor a group
        // node, and then the node keeps its menu untouched.
        ContextMenuStrip myContextMenuStrip = null;

        CHostTreeNode htn = _tn_O as CHostTreeNode;
        if (htn != null)
        {
            IHost host = htn.Host;
            if (host.HostType_e == HostType.Server)
            {
                // The menu is rebuilt only when the node has none or its item count differs from
                // the ten items added here (a host that has just changed type).
                if (_tn_O.ContextMenuStrip == null || _tn_O.ContextMenuStrip.Items.Count != 10)
                {
                    ToolStripMenuItem mnuEditHost = new ToolStripMenuItem();
                    mnuEditHost.Text = "Edit...";
                    mnuEditHost.Name = "Edit";
                    mnuEditHost.Click += new EventHandler(EditHostMenuItem_Click);

                    ToolStripMenuItem mnuRemoveHost = new ToolStripMenuItem();
                    mnuRemoveHost.Text = "Remove";
                    mnuRemoveHost.Name = "Remove";
                    mnuRemoveHost.Click += new EventHandler(RemoveHostMenuItem_Click);

                    ToolStripMenuItem mnuRebootHost = new ToolStripMenuItem();
                    mnuRebootHost.Text = "Reboot";
                    mnuRebootHost.Name = "RebootServer";
                    // Reboot and Explore take the current settings only when the menu is built;
                    // later setting changes reach them through NotifyNewSettings.
                    mnuRebootHost.Enabled = _EnableXTReboot;
                    mnuRebootHost.Click += new EventHandler(RebootXTMenuItem_Click);

                    ToolStripMenuItem mnuExtractLogsHost = new ToolStripMenuItem();
                    mnuExtractLogsHost.Name = "ExtractLogs";
                    mnuExtractLogsHost.Text = "Extract logs";
                    mnuExtractLogsHost.Click += new EventHandler(ExtractLogsXTMenuItem_Click);

                    ToolStripMenuItem mnuExploreXTHost = new ToolStripMenuItem();
                    mnuExploreXTHost.Name = "Explore";
                    mnuExploreXTHost.Text = "Explore...";
                    mnuExploreXTHost.Enabled = _EnableServerExplorer;
                    mnuExploreXTHost.Click += new EventHandler(ExploreXTMenuItem_Click);

                    ToolStripMenuItem mnuRemoteDesktopHost = new ToolStripMenuItem();
                    mnuRemoteDesktopHost.Name = "RemoteDesktop";
                    mnuRemoteDesktopHost.Text = "Remote Desktop...";
                    mnuRemoteDesktopHost.Click += new EventHandler(RemoteDesktopMenuItem_Click);

                    ToolStripMenuItem mnuLsmRemoteHost = new ToolStripMenuItem();
                    mnuLsmRemoteHost.Name = "LsmRemote";
                    mnuLsmRemoteHost.Text = "LSM Remote...";
                    mnuLsmRemoteHost.Click += new EventHandler(LsmRemoteMenuItem_Click);

                    ToolStripMenuItem mnuExtractXServer = new ToolStripMenuItem();
                    mnuExtractXServer.Name = "XServerReport";
                    mnuExtractXServer.Text = "Extract SNMP Information";
                    mnuExtractXServer.Click += new EventHandler(CreateReportMenuItem_Click);

                    ToolStripMenuItem mnuRefreshXServer = new ToolStripMenuItem();
                    mnuRefreshXServer.Name = "Refresh";
                    mnuRefreshXServer.Text = "Refresh SNMP Information";
                    mnuRefreshXServer.Click += new EventHandler(RefreshMenuItem_Click);

                    ToolStripMenuItem mnuXServerWebCfg = new ToolStripMenuItem();
                    mnuXServerWebCfg.Name = "WebCfg";
                    mnuXServerWebCfg.Text = "Web configuration...";
                    mnuXServerWebCfg.Click += new EventHandler(XServerWebCfgMenuItem_Click);


                    // The count of ten items added here is what the rebuild check compares
                    // against, so adding or removing an item means changing that check too.
                    myContextMenuStrip = new ContextMenuStrip();
                    myContextMenuStrip.Items.Add(mnuEditHost);
                    myContextMenuStrip.Items.Add(mnuRemoveHost);
                    myContextMenuStrip.Items.Add(mnuRebootHost);
                    myContextMenuStrip.Items.Add(mnuExtractLogsHost);
                    myContextMenuStrip.Items.Add(mnuExploreXTHost);
                    myContextMenuStrip.Items.Add(mnuRemoteDesktopHost);
                    myContextMenuStrip.Items.Add(mnuLsmRemoteHost);
                    myContextMenuStrip.Items.Add(mnuExtractXServer);
                    myContextMenuStrip.Items.Add(mnuRefreshXServer);
                    myContextMenuStrip.Items.Add(mnuXServerWebCfg);
                }
            }
            else if ((host.HostType_e == HostType.PC || host.HostType_e == HostType.Unknown) &&
              ((_tn_O.ContextMenuStrip == null) || (_tn_O.ContextMenuStrip.Items.Count != 5)))
            {
                // PC and Unknown hosts share the five-item menu, compared against 5 in the rebuild
                // check; a host of any other type that is not a Server keeps whatever menu it has.
                ToolStripMenuItem mnuEditHost = new ToolStripMenuItem();
                mnuEditHost.Text = "Edit...";
                mnuEditHost.Name = "Edit";
                mnuEditHost.Click += new EventHandler(EditHostMenuItem_Click);

                ToolStripMenuItem mnuRemoveHost = new ToolStripMenuItem();
                mnuRemoveHost.Text = "Remove";
                mnuRemoveHost.Name = "Remove";
                mnuRemoveHost.Click += new EventHandler(RemoveHostMenuItem_Click);

                ToolStripMenuItem mnuExtractLogsHost = new ToolStripMenuItem();
                mnuExtractLogsHost.Name = "ExtractLogs";
                mnuExtractLogsHost.Text = "Extract logs";
                mnuExtractLogsHost.Click += new EventHandler(ExtractLogsXTMenuItem_Click);

                ToolStripMenuItem mnuRemoteDesktopHost = new ToolStripMenuItem();
                mnuRemoteDesktopHost.Name = "RemoteDesktop";
                mnuRemoteDesktopHost.Text = "Remote Desktop...";
                mnuRemoteDesktopHost.Click += new EventHandler(RemoteDesktopMenuItem_Click);

                ToolStripMenuItem mnuRefreshXServer = new ToolStripMenuItem();
                mnuRefreshXServer.Name = "Refresh";
                mnuRefreshXServer.Text = "Refresh SNMP Information";
                mnuRefreshXServer.Click += new EventHandler(RefreshMenuItem_Click);

                myContextMenuStrip = new ContextMenuStrip();
                myContextMenuStrip.Items.Add(mnuEditHost);
                myContextMenuStrip.Items.Add(mnuRemoveHost);
                myContextMenuStrip.Items.Add(mnuExtractLogsHost);
                myContextMenuStrip.Items.Add(mnuRemoteDesktopHost);
                myContextMenuStrip.Items.Add(mnuRefreshXServer);
            }
        }
        else if (_tn_O is CGroupTreeNode &&
          ((_tn_O.ContextMenuStrip == null) || (_tn_O.ContextMenuStrip.Items.Count != 3)))
        {
            // Group menus hold three items, compared against 3 in the rebuild check; the root's
            // own menu is built in RootNodes, not here.
            ToolStripMenuItem mnuRefreshAll = new ToolStripMenuItem();
            mnuRefreshAll.Text = "Refresh SNMP for group";
            mnuRefreshAll.Name = "Refresh";
            mnuRefreshAll.Click += new EventHandler(RefreshHostMenuItem_Click);

            ToolStripMenuItem mnuAddHost = new ToolStripMenuItem();
            mnuAddHost.Text = "Add host...";
            mnuAddHost.Name = "Add host";
            mnuAddHost.Click += new EventHandler(AddHostMenuItem_Click);

            ToolStripMenuItem mnuRemoveGroup = new ToolStripMenuItem();
            mnuRemoveGroup.Text = "Remove";
            mnuRemoveGroup.Name = "Remove";
            mnuRemoveGroup.Click += new EventHandler(RemoveGroupMenuItem_Click);

            myContextMenuStrip = new ContextMenuStrip();
            myContextMenuStrip.Items.Add(mnuRefreshAll);
            myContextMenuStrip.Items.Add(mnuAddHost);
            myContextMenuStrip.Items.Add(mnuRemoveGroup);
        }

        if (myContextMenuStrip != null)
        {
            // Every item added above is a ToolStripMenuItem, so the foreach cast holds for menus
            // built here.
            foreach (ToolStripMenuItem mnuItem in myContextMenuStrip.Items)
            {
                // Click handlers recover their node from this Tag, so every item must be tagged
                // with the node before the menu is attached.
                mnuItem.Tag = _tn_O;

                // Items named Edit or Remove, for hosts and groups alike, start enabled only while
                // monitoring is stopped, matching what NotifyNewMonitoringStatus sets later.
                if (mnuItem.Name == "Edit" || mnuItem.Name == "Remove")
                {
                    mnuItem.Enabled = (_MonitoringStatus_e == MonitoringStatus.Stopped);
                }
            }

            _tn_O.ContextMenuStrip = myContextMenuStrip;
        }
    }

    /// <summary>
    /// Sent by the root's "Add group..." item, whose Tag is the root; asks for a name, has the
    /// manager create the group and, only if that succeeds, adds a group node with its menu under
    /// the root.
    /// </summary>
    private void AddGroupMenuItem_Click(object sender, EventArgs e)
    {
        // Get the node to which the child node has to be added
        TreeNode tnTag = (TreeNode)((ToolStripMenuItem)sender).Tag;

        // Ask for the name of the new group
        CaldeVik.CDialogAddGroup cDialogAddGroup = new CaldeVik.CDialogAddGroup();
        // A cancelled dialog or an empty name adds nothing; if AddGroup returns false the tree is
        // left unchanged too.
        if (cDialogAddGroup.ShowDialog() == DialogResult.OK &&
            cDialogAddGroup.pGroupName_c != "")
        {
            // Create the new group
            if (m_XNetMgr.AddGroup(cDialogAddGroup.pGroupName_c))
            {
                // Add node to the tree
                TreeNode tnNewGroup = new CGroupTreeNode(m_XNetMgr.GetGroup(cDialogAddGroup.pGroupName_c), 1, 1);
                // The new group is fetched back from the manager by name, so the node wraps the
                // manager's own group object.
                UpdateContextMenuStrip(
                  tnNewGroup,
                  m_XNetMgr.MonitoringStatus,
                  (bool)m_XNetMgr.GetSetting(AppSettings.Key_XTRebootEnabled_s),
                  (bool)m_XNetMgr.GetSetting(AppSettings.Key_ServerExplorerEnabled_s));

                // The new group node starts with no host nodes, as the group has just been
                // created.
                tnTag.Nodes.Add(tnNewGroup);
                tnTag.Expand();

                // Update main view
                this.RefreshMainView(false);
            }
        }
    }

    /// <summary>
    /// Removes the group from the manager by its string form and drops the node only when the
    /// manager reports success, so a refused removal leaves the tree unchanged.
    /// </summary>
    private void RemoveGroupMenuItem_Click(object sender, EventArgs e)
    {
        // Get the group node to be removed
        CGroupTreeNode tnTag = (CGroupTreeNode)((ToolStripMenuItem)sender).Tag;

        TreeNode tnParent = tnTag.Parent;
        if (m_XNetMgr.RemoveGroup(tnTag.HostGroup.ToString()) == true)
        {
            tnParent.Nodes.Remove(tnTag);

            this.RefreshMainView(false);
        }
    }

    /// <summary>
    /// Applies changed settings to host menus in place, found by item name, without rebuilding
    /// them; group and root menus are not touched.
    /// </summary>
    public void NotifyNewSettings(bool _EnableXTReboot, bool _EnableServerExplorer, bool _LsmRemoteEnabled_B)
    {
        if (Nodes.Count == 1)
        {
            // Loop the groups
            foreach (TreeNode tnGroup in Nodes[0].Nodes)
            {
                // Loop the hosts of the group
                foreach (TreeNode tnHost in tnGroup.Nodes)
                {
                    // Loop the menu of each host
                    foreach (ToolStripMenuItem mnuHost in tnHost.ContextMenuStrip.Items)
                    {
                        // Items are matched by Name, so a renamed item in UpdateContextMenuStrip
                        // would no longer follow these settings.
                        if (mnuHost.Name == "RebootServer")
                        {
                            mnuHost.Enabled = _EnableXTReboot;
                        }
                        else if (mnuHost.Name == "Explore")
                        {
                            mnuHost.Enabled = _EnableServerExplorer;
                        }
                        else if (mnuHost.Name == "LsmRemote")
                        {
                            mnuHost.Enabled = _LsmRemoteEnabled_B;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enables or disables editing according to whether monitoring is stopped: every item of the
    /// root and group menus, Edit and Remove on host menus, and host dragging.
    /// </summary>
    public void NotifyNewMonitoringStatus(MonitoringStatus _MonitoringStatus_e)
    {
        bool MonitoringStopped_B = (_MonitoringStatus_e == MonitoringStatus.Stopped);

        if (Nodes.Count == 1)
        {
            TreeNode tnRoot = Nodes[0];
            // Every root and group item, including Add group, Add host and Refresh SNMP for group,
            // is gated here, while UpdateContextMenuStrip gates only Edit and Remove on new menus.
            foreach (ToolStripMenuItem mnuItem in tnRoot.ContextMenuStrip.Items)
            {
                mnuItem.Enabled = MonitoringStopped_B;
            }

            // Loop the groups
            foreach (TreeNode tnGroup in tnRoot.Nodes)
            {
                foreach (ToolStripMenuItem mnuItem in tnGroup.ContextMenuStrip.Items)
                {
                    mnuItem.Enabled = MonitoringStopped_B;
                }

                // Loop the hosts of the group
                foreach (TreeNode tnHost in tnGroup.Nodes)
                {
                    // Loop the menu of each host
                    foreach (ToolStripMenuItem mnuHost in tnHost.ContextMenuStrip.Items)
                    {
                        if (mnuHost.Name == "Edit" || mnuHost.Name == "Remove")
                        {
                            mnuHost.Enabled = MonitoringStopped_B;
                        }
                    }
                }
            }
        }

        // MouseDown and MouseMove read this flag, so host dragging is possible only while
        // monitoring is stopped.
        m_allowNodeMove_b = MonitoringStopped_B;
    }

    /// <summary>
    /// Selects the first group whose string form equals the given ID and stops; an unmatched ID
    /// leaves the selection unchanged.
    /// </summary>
    public void SelectGroupNode(string _GroupID_s)
    {
        if (Nodes.Count == 1)
        {
            // Loop the groups
            foreach (CGroupTreeNode tnGroup in Nodes[0].Nodes)
            {
                if (tnGroup.HostGroup.ToString() == _GroupID_s)
                {
                    SelectedNode = tnGroup;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Searches every group in order and selects the first host whose string form matches; when the
    /// same host string appears in several groups, the earliest group wins.
    /// </summary>
    public void SelectHostNode(string _HostID_s)
    {
        if (Nodes.Count == 1)
        {
            // Loop the groups
            foreach (TreeNode tnGroup in Nodes[0].Nodes)
            {
                // Loop the hosts of the group
                foreach (CHostTreeNode tnHost in tnGroup.Nodes)
                {
                    if (tnHost.Host.ToString() == _HostID_s)
                    {
                        SelectedNode = tnHost;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls every host of the group in turn: each gets its own modal report dialog, then its node
    /// and the main view are refreshed before the next host. An empty group shows no dialog and
    /// refreshes nothing.
    /// </summary>
    private void RefreshHostMenuItem_Click(object sender, EventArgs e)
    {
        // Get the group associated to this node
        CGroupTreeNode tnTag = (CGroupTreeNode)((ToolStripMenuItem)sender).Tag;
        if (tnTag != null)
        {
            foreach (TreeNode tnGroupChild in tnTag.Nodes)
            {
                IHost host = ((CHostTreeNode)tnGroupChild).Host;

                // The two false flags differ from the true values used by
                // CreateReportMenuItem_Click and RefreshMenuItem_Click; this refresh also leaves
                // the alert view out of RefreshMainView.
                CaldeVik.TorbetorXServer.CDialogHtmlReport cDialogHtmlReport = new CaldeVik.TorbetorXServer.CDialogHtmlReport(m_XNetMgr, host, false, false);
                cDialogHtmlReport.ShowDialog();

                UpdateHostNode((CHostTreeNode)tnGroupChild);

                this.RefreshMainView(false);
            }
        }
    }

    /// <summary>
    /// Asks for a name or address and adds a new Unknown host to this group, both in the group
    /// model and as a node; a host the manager already knows is refused with a warning.
    /// </summary>
    private void AddHostMenuItem_Click(object sender, EventArgs e)
    {
        // Get the group node to which the child node has to be added
        CGroupTreeNode tnTag = (CGroupTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnTag != null)
        {
            // Ask for the name of the new host
            CaldeVik.CDialogAddHost cDialogAddHost = new CaldeVik.CDialogAddHost();

            if (cDialogAddHost.ShowDialog() == DialogResult.OK)
            {
                // Retreive the host
                string HostNameOrIpAddress = cDialogAddHost.HostNameOrIpAddress;
                // The lookup goes through the manager, so a host already present in any group
                // counts as a duplicate, not only one in this group.
                IHost AddHost = m_XNetMgr.GetHostByHostNameOrIpAddress(HostNameOrIpAddress);

                // A host already known to the manager is not added again; a new one starts as
                // Unknown with no process list.
                if (AddHost == null)
                {
                    // A new host starts as Unknown with a null process list; its real type is
                    // learned later by polling.
                    AddHost = CHostProvider.S_CreateInstance(HostNameOrIpAddress, HostType.Unknown, null);

                    // Add the host to the hosts provider
                    tnTag.HostGroup.AddHost(AddHost);

                    // Add the node to the tree 
                    TreeNode tnHost = new CHostTreeNode(AddHost, 1, 1);
                    tnTag.Nodes.Add(tnHost);
                    tnTag.Expand();

                    // Update this node in the tree
                    UpdateHostNode((CHostTreeNode)tnHost);

                    // Update main view
                    this.RefreshMainView(false);
                }
                else
                {
                    // Example: entering an address already used by a host of another group shows
                    // this warning and changes nothing.
                    MessageBox.Show("Host " + cDialogAddHost.HostNameOrIpAddress + " has already been added.", "Add Host",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }

    /// <summary>
    /// Edits a host by building a new host object and swapping it in with ReplaceHost; the node
    /// takes the new host and is redrawn only if the group accepts the swap. The main view is not
    /// refreshed here.
    /// </summary>
    private void EditHostMenuItem_Click(object sender, EventArgs e)
    {
        // Get the tree node
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnHost.Parent != null)
        {
            // Get the group associated to this node
            CGroupTreeNode tnGroup = tnHost.Parent as CGroupTreeNode;

            // The old host decides the dialog: plain PC editing when it has neither a machine nor
            // a server object, address-only editing otherwise.
            IHost cHostOld = tnHost.Host;

            // Hosts with neither a machine nor a server object are edited as plain PCs and keep
            // their type and process list; others are recreated as Unknown.
            if (cHostOld.TorbetorMachine_O == null && cHostOld.TorbetorXServer_O == null)
            {
                CaldeVik.CDialogEditPC cDialog = new CaldeVik.CDialogEditPC();
                cDialog.Init(cHostOld);
                if (cDialog.ShowDialog() == DialogResult.OK)
                {
                    // Check if host was actually modified: its address or its process list
                    ArrayList oldProcessList = new ArrayList();
                    foreach (PROCESS_INFO processInfo in cHostOld.ProcessInfo_O)
                        oldProcessList.Add(processInfo.Name_s);
                    // Process lists are compared as names joined by newlines, so order matters:
                    // ["a","b"] against ["a","b"] is no change, but against ["b","a"] it is, and a
                    // new host is built even with the same address.
                    if (cDialog.HostNameOrIpAddress != cHostOld.hostNameOrIpAddress
                        || string.Join("\n", oldProcessList.ToArray()) != string.Join("\n", cDialog.GetProcessList().ToArray()))
                    {
                        // The new host keeps the old host's type and takes the dialog's process
                        // list.
                        IHost cHostNew = CHostProvider.S_CreateInstance(cDialog.HostNameOrIpAddress, cHostOld.HostType_e, cDialog.GetProcessList());

                        // Replace host in the hosts array
                        if (tnGroup.HostGroup.ReplaceHost(cHostOld, cHostNew) == true)
                        {
                            // Replace host to the tree node
                            tnHost.Host = cHostNew;

                            // Update this node in the tree
                            UpdateHostNode(tnHost);
                        }
                    }
                }
            }
            else
            {
                CaldeVik.CDialogEditXT cDialog = new CaldeVik.CDialogEditXT();
                cDialog.Init(cHostOld);
                if (cDialog.ShowDialog() == DialogResult.OK)
                {
                    // Check if host was actually modified...
                    if (cDialog.HostNameOrIpAddress != cHostOld.hostNameOrIpAddress)
                    {
                        // A changed address drops the old host's known type; the new host must be
                        // polled again to learn it.
                        IHost cHostNew = CHostProvider.S_CreateInstance(cDialog.HostNameOrIpAddress, HostType.Unknown, null);

                        // Replace host in the hosts array
                        if (tnGroup.HostGroup.ReplaceHost(cHostOld, cHostNew) == true)
                        {
                            // Replace host to the tree node
                            tnHost.Host = cHostNew;

                            // Update this node in the tree
                            UpdateHostNode(tnHost);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes the host out of its group model, then removes the node and refreshes the main view;
    /// the host's parent is cast to CGroupTreeNode, as every host node sits under a group.
    /// </summary>
    private void RemoveHostMenuItem_Click(object sender, EventArgs e)
    {
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnHost != null && tnHost.Parent != null)
        {
            // Get the group associated to this node
            CGroupTreeNode tnGroup = (CGroupTreeNode)(tnHost.Parent);

            // Remove host to the hosts provider
            tnGroup.HostGroup.RemoveHost(tnHost.Host);

            // Remove the node from the tree
            tnGroup.Nodes.Remove(tnHost);

            // Refresh
            this.RefreshMainView(false);
        }
    }

    /// <summary>
    /// Reboots only Server hosts and only after a Yes on the confirmation; the settings are passed
    /// to the server object's Reboot.
    /// </summary>
    private void RebootXTMenuItem_Click(object sender, EventArgs e)
    {
        CHostTreeNode tnXTNode = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;
        IHost host = tnXTNode.Host;
        // The menu with Reboot is built only for Servers, but the type is read again here as the
        // host may have changed since.
        if (host.HostType_e == HostType.Server)
        {
            if (MessageBox.Show("Are you sure you want to reboot server " + host.hostNameOrIpAddress + "?",
                                "Server reboot", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                host.TorbetorXServer_O.Reboot(m_XNetMgr.GetSettings());
            }
        }
    }

    /// <summary>
    /// Starts log extraction in a non-modal dialog: the server dialog for Server hosts, the PC
    /// dialog for every other type. Unknown hosts are polled first so their type can be learned
    /// before the choice.
    /// </summary>
    private void ExtractLogsXTMenuItem_Click(object sender, EventArgs e)
    {
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnHost != null)
        {
            // For Unknown hosts a failed poll only shows a warning; extraction still goes ahead.
            if (tnHost.Host.HostType_e == HostType.Unknown &&
                tnHost.Host.Update(m_XNetMgr.GetSettings()) != HostErrorStatus.Success)
            {
                MessageBox.Show("No response from host " + tnHost.Host.hostNameOrIpAddress,
                                "Log extraction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Read after the poll above, so an Unknown host that the poll has turned into a Server
            // takes this branch.
            if (tnHost.Host.HostType_e == HostType.Server)
            {
                // IsBusy_b is static, so only one server log extraction can run at a time across
                // all hosts; a second request shows the dialog's own message instead.
                if (CaldeVik.CDialogExtractLogs.IsBusy_b)
                {
                    MessageBox.Show(CaldeVik.CDialogExtractLogs.ErrorMsg_s, CaldeVik.CDialogExtractLogs.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (MessageBox.Show("The log extraction process may affect the playback of server " + tnHost.Host.Name_s +
                                        ". Are you sure you want to proceed?", "Logs extraction", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Show, not ShowDialog: the tree stays usable while logs are extracted.
                        CaldeVik.CDialogExtractLogs cDialogExtractLogs = new CaldeVik.CDialogExtractLogs(m_XNetMgr, tnHost.Host);
                        cDialogExtractLogs.Show();
                    }
                }
            }
            else if (tnHost != null)
            {
                // Reached by PC hosts and by hosts still Unknown after the poll; the PC dialog has
                // its own static busy flag, separate from the server one.
                if (CDialogPcExtractLog.IsBusy_b)
                {
                    MessageBox.Show(CDialogPcExtractLog.ErrorMsg_s, CDialogPcExtractLog.Title_s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    CDialogPcExtractLog cDialogExtractLogs = new CDialogPcExtractLog(m_XNetMgr, tnHost.Host);
                    cDialogExtractLogs.Show();
                }
            }
        }
    }

    /// <summary>
    /// Opens the system file explorer on a Server host, but only after a ping answers; otherwise a
    /// warning names the host.
    /// </summary>
    private void ExploreXTMenuItem_Click(object sender, EventArgs e)
    {
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnHost != null && tnHost.Host.HostType_e == HostType.Server)
        {
            // Ping is a single ICMP check with the manager's settings; any status other than
            // Success is treated as no answer.
            if (tnHost.Host.Ping(m_XNetMgr.GetSettings()) != System.Net.NetworkInformation.IPStatus.Success)
            {
                MessageBox.Show("No response to ICMP polling", tnHost.Host.Name_s, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                Process process = new Process();

                process.StartInfo.FileName = "explorer.exe";
                process.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;

                // The argument is the string from S_GetFtpCredentials, given whether the host runs
                // LinuX and its address, with a trailing "/".
                string Arguments = CTorbetorXsrvProperty.S_GetFtpCredentials(tnHost.Host.OperatingSystem_e == ZenroLin.Host.OperatingSystem.LinuX, tnHost.Host.hostNameOrIpAddress, true) + "/";
                process.StartInfo.Arguments = Arguments;
                process.Start();
            }
        }
    }

    /// <summary>
    /// Opens a remote session: LinXConsole.exe for Server hosts, mstsc for PC hosts. Unknown hosts
    /// are polled first and use whichever branch their learned type matches; a host still Unknown
    /// does nothing further.
    /// </summary>
    private void RemoteDesktopMenuItem_Click(object sender, EventArgs e)
    {
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnHost != null)
        {
            // The poll can change HostType_e, which is why the type checks below come after it.
            if (tnHost.Host.HostType_e == HostType.Unknown)
            {
                if (tnHost.Host.Update(m_XNetMgr.GetSettings()) != HostErrorStatus.Success)
                {
                    MessageBox.Show("No response from host " + tnHost.Host.hostNameOrIpAddress,
                                    "Log extraction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // The Server path checks, in order, the window limit, the user's confirmation, a fresh
            // poll, the server object and address, and the agent version before starting the
            // console.
            if (tnHost.Host.HostType_e == HostType.Server)
            {
                // Under Mono, the name of a process of the whole list that has exited meanwhile cannot be read
                Process[] localProcesses = Process.GetProcessesByName("LinXConsole");
                // Counts running consoles; the name is checked again inside the loop as the
                // comment above explains.
                uint iProcessWindows = 0;

                foreach (Process localProecess in localProcesses)
                {
                    if (localProecess.ProcessName == "LinXConsole")
                    {
                        iProcessWindows++;
                    }
                }

                // Example: with 5 consoles already running the request is refused; with 4 a fifth
                // may be opened.
                if (iProcessWindows >= 5)
                {
                    MessageBox.Show("Maximum 5 simultaneous remote desktop windows are allowed.", "Remote Desktop", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (MessageBox.Show("This operation will allow you to take control of the server and potentially affect the recording/playout. Are you sure?",
                                      tnHost.Host.ToString(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // Polled again after confirmation so the IP address and agent revision used
                    // below are current.
                    if (tnHost.Host.Update(m_XNetMgr.GetSettings()) != HostErrorStatus.Success)
                    {
                        MessageBox.Show(tnHost.Host.ToString() + ": no response to SNMP Polling.",
                                              tnHost.Host.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        IPAddress ipAddr = tnHost.Host.GetIpAddress();
                        IXServer torbetorXServer = tnHost.Host.TorbetorXServer_O;

                        // Both a server object and a real address are required; IPAddress.None
                        // means no usable address, and then nothing starts and no message is
                        // shown.
                        if (torbetorXServer != null && !ipAddr.Equals(IPAddress.None))
                        {
                            Process remote = new Process();
                            remote.StartInfo.FileName = "LinXConsole.exe";
                            uint majVersion = 0;
                            uint minVersion = 0;
                            // The agent revision decides the console directory; GetLssDirectory
                            // shows its own message and returns null for versions it does not
                            // accept.
                            CUtility.S_ParseVersion(torbetorXServer.AgentSoftRev_X.Revision_s, out majVersion, out minVersion);
                            String lssDir = GetLssDirectory(majVersion, minVersion);

                            if (lssDir == null)
                            {
                                return;
                            }

                            remote.StartInfo.WorkingDirectory = lssDir;
                            // The local address passed is the one S_getBestLocalIpAddress picks
                            // for reaching the server address.
                            IPAddress bestAddress = CUtility.S_getBestLocalIpAddress(ipAddr);
                            remote.StartInfo.Arguments = "/r=250 /l=" + bestAddress.ToString() + " /x=" + ipAddr.ToString();
                            remote.Start();
                        }
                    }
                }
            }
            else if (tnHost.Host.HostType_e == HostType.PC)
            {
                // Any failure to start mstsc is swallowed, so the user sees nothing when it cannot
                // be launched.
                try
                {
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.FileName = "mstsc";
                    psi.Arguments = "/v:" + tnHost.Host.hostNameOrIpAddress;
                    Process p = new Process();
                    p.StartInfo = psi;
                    p.Start();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// return the version directory in the Lss Directory
    /// </summary>
    /// <param name="majorVersion"></param>
    /// <param name="minorVersion"></param>
    /// <returns></returns>
    private string GetLssDirectory(uint majorVersion, uint minorVersion)
    {
        // Only agent major version 2 with minor 8 or above maps to the bundled console directory:
        // 2.8 and 2.12 are accepted, 2.7 and 3.0 get the message and null. Both remote handlers
        // stop when null comes back.
        if (majorVersion == 2 && minorVersion >= 8)
        {
            return Path.Combine(Application.StartupPath, "LssConsole", "Version010005");
        }
        else
        {
            MessageBox.Show("This version of XNet Monitor is not compatible with this device.");
            return null;
        }
    }

    /// <summary>
    /// Takes control of one remote of a server through LinXDevice.exe: the user picks a remote,
    /// confirms, and the agent version and host address are checked before the program starts.
    /// </summary>
    private void LsmRemoteMenuItem_Click(object sender, EventArgs e)
    {
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnHost != null)
        {
            CDialogLsmRemoteSelection dialog = new CaldeVik.TorbetorXServer.CDialogLsmRemoteSelection(m_XNetMgr, tnHost.Host);
            dialog.Init();

            // A cancelled dialog, a remote number of 0 or a declined warning all stop here; the
            // number is shown to the user in the warning as selected.
            if (dialog.ShowDialog() == DialogResult.OK &&
                dialog.RemotePort_U32 > 0 &&
                MessageBox.Show("Warning, you are about to take entire control over Remote " + dialog.RemotePort_U32 + ". " +
                                "The operator on that remote will not be able to work anymore. Are you sure ?",
                                tnHost.Host.ToString(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK &&
                dialog.RemotePort_U32 > 0)
            {
                Process remote = new Process();
                remote.StartInfo.FileName = "LinXDevice.exe";

                uint majVersion = 0;
                uint minVersion = 0;
                // The revision already held by the server object is used here; unlike the console
                // path, the host is not polled again first.
                CUtility.S_ParseVersion(tnHost.Host.TorbetorXServer_O.AgentSoftRev_X.Revision_s, out majVersion, out minVersion);
                String lssDir = GetLssDirectory(majVersion, minVersion);

                if (lssDir == null)
                {
                    return;
                }

                remote.StartInfo.WorkingDirectory = lssDir;

                IPAddress ipAddr = tnHost.Host.GetIpAddress();

                if (!ipAddr.Equals(IPAddress.None))
                {
                    IPAddress bestAddress = CUtility.S_getBestLocalIpAddress(ipAddr);
                    // The /p argument is one less than the number shown to the user: remote 3 is
                    // passed as /p=2.
                    remote.StartInfo.Arguments = "/r=250 /l=" + bestAddress.ToString() + " /x=" + ipAddr + " /p=" + (dialog.RemotePort_U32 - 1).ToString();

                    remote.Start();
                }
            }
        }
    }

    /// <summary>
    /// Shows a modal SNMP report for a host that has a server object, then redraws the host node
    /// and refreshes the main view including alerts, since the poll may have changed them.
    /// </summary>
    private void CreateReportMenuItem_Click(object sender, EventArgs e)
    {
        // Get the host of the associated node
        CHostTreeNode tnXServer = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnXServer != null && tnXServer.Host != null && tnXServer.Host.TorbetorXServer_O != null)
        {
            // The two true flags are what set this apart from the plain refresh, which passes
            // false then true.
            CaldeVik.TorbetorXServer.CDialogHtmlReport cDialogHtmlReport = new CaldeVik.TorbetorXServer.CDialogHtmlReport(m_XNetMgr, tnXServer.Host, true, true);
            cDialogHtmlReport.ShowDialog();

            UpdateHostNode(tnXServer);

            // True here refreshes the alert view for the current selection, not only for this
            // host.
            this.RefreshMainView(true);
        }
    }

    /// <summary>
    /// Re-polls any host through the report dialog, with or without a server object, then redraws
    /// its node and refreshes the main view with alerts.
    /// </summary>
    private void RefreshMenuItem_Click(object sender, EventArgs e)
    {
        // Get the host of the associated node
        CHostTreeNode tnHost = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;
        if (tnHost != null)
        {
            IHost host = tnHost.Host;
            if (host != null)
            {
                // Flags false then true: the same dialog as CreateReportMenuItem_Click with the
                // first option off.
                CaldeVik.TorbetorXServer.CDialogHtmlReport cDialogHtmlReport = new CaldeVik.TorbetorXServer.CDialogHtmlReport(m_XNetMgr, host, false, true);
                cDialogHtmlReport.ShowDialog();

                UpdateHostNode(tnHost);

                this.RefreshMainView(true);
            }
        }
    }

    /// <summary>
    /// Opens the server's web configuration page in a browser, after making sure the agent revision
    /// is known and is at least 2.10, and after the user confirms.
    /// </summary>
    private void XServerWebCfgMenuItem_Click(object sender, EventArgs e)
    {
        // Get the host of the associated node : could be XServer
        CHostTreeNode tnXServer = (CHostTreeNode)((ToolStripMenuItem)sender).Tag;

        if (tnXServer != null && tnXServer.Host != null && tnXServer.Host.TorbetorXServer_O != null)
        {
            string Revision_s = tnXServer.Host.TorbetorXServer_O.AgentSoftRev_X.Revision_s;

            // "??" is treated as a revision not yet read: the host is polled once and the revision
            // read again; if the poll fails a warning is shown and the method goes no further.
            if (Revision_s == "??")
            {
                if (tnXServer.Host.Update(m_XNetMgr.GetSettings()) != HostErrorStatus.Success)
                {
                    MessageBox.Show("no response to SNMP Polling", tnXServer.Host.ToString(),
                                          MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    Revision_s = tnXServer.Host.TorbetorXServer_O.AgentSoftRev_X.Revision_s;
                }
            }

            if (Revision_s != "??")
            {
                UInt32 majVersion;
                UInt32 minVersion;
                // The version is parsed from the server object again, which after a successful
                // poll holds the same revision as Revision_s.
                CUtility.S_ParseVersion(tnXServer.Host.TorbetorXServer_O.AgentSoftRev_X.Revision_s, out majVersion, out minVersion);

                // Minor is compared as a number, so 2.9 is refused and 2.10 accepted; any major
                // version other than 2 is refused.
                if (majVersion == 2 && minVersion >= 10)
                {
                    if (MessageBox.Show("Warning, you are about to be able to change the configuration of the server. Are you sure?",
                                         tnXServer.Host.ToString(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        // The page is always requested over plain http at the host's name or
                        // address, under /cfgweb/.
                        string url = "http://" + tnXServer.Host.hostNameOrIpAddress + "/cfgweb/";

                        try
                        {
                            // Mono 6 no longer hands a URL to the desktop (mono/mono#19836): elsewhere
                            // than on Windows it goes to xdg-open.
                            if (Environment.OSVersion.Platform == PlatformID.Unix)
                                System.Diagnostics.Process.Start("xdg-open", url);
                            else
                                System.Diagnostics.Process.Start(url);
                        }
                        catch (System.ComponentModel.Win32Exception noBrowser)
                        {
                            // Only a Win32Exception with this error code shows its message; other
                            // Win32Exceptions end the method without a message.
                            if (noBrowser.ErrorCode == -2147467259)
                            {
                                MessageBox.Show(noBrowser.Message);
                            }
                        }
                        catch (System.Exception other)
                        {
                            MessageBox.Show(other.Message);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("This version of the multicam does not support the web configuration interface", 
                                    tnXServer.Host.ToString(), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }

    // Added to enable Drag and Drop
    #region void ITreeShotsWithMove_AfterNodeMove(object sender, AfterNodeMoveEventArgs e)

    /// <summary>Defines the delegate used for the AfterNodeMove event </summary>
    public delegate void AfterNodeMoveHandler(object sender, AfterNodeMoveEventArgs e);

    /// <summary>Raised after the node has been moved. </summary>
    public event AfterNodeMoveHandler AfterNodeMove;

    /// <summary>Raises the AfterNodeMove event. </summary>
    /// <param name="e">Provides data for the event.</param>
    protected virtual void OnAfterNodeMove(AfterNodeMoveEventArgs e)
    {
        // Raised from DragDrop after the node and the host have both been moved; the handler list
        // is read then, so a handler added during the drag still receives it.
        if (AfterNodeMove != null)
            AfterNodeMove(this, e);
    }
    #endregion

    #region void CtlTreeViewWithMove_BeforeNodeMove(object sender, BeforeNodeMoveEventArgs e)

    /// <summary>Defines the delegate used for the BeforeNodeMove event </summary>
    public delegate void BeforeNodeMoveHandler(object sender, BeforeNodeMoveEventArgs e);

    /// <summary>Raised before the node is being moved. </summary>
    public event BeforeNodeMoveHandler BeforeNodeMove;

    /// <summary>Raises the BeforeNodeMove event. </summary>
    /// <param name="e">Provides data for the event.</param>
    protected virtual void OnBeforeNodeMove(BeforeNodeMoveEventArgs e)
    {
        // Raised from MouseMove before the drag starts; a handler that sets Cancel prevents the
        // drag entirely.
        if (BeforeNodeMove != null)
            BeforeNodeMove(this, e);
    }
    #endregion

    #region public class BeforeNodeMoveEventArgs : EventArgs

    /// <summary>
    /// Provides data for the BeforeNodeMove event.
    /// </summary>
    public class BeforeNodeMoveEventArgs : EventArgs
    {
        private TreeNode m_movedNode;
        /// <summary>
        /// Starts false, so a move goes ahead unless some BeforeNodeMove handler sets it.
        /// </summary>
        private bool m_cancel;

        /// <summary>
        /// Initializes a new instance of the BeforeNodeMoveEventArgs class.
        /// </summary>
        /// <param name="movedNode">The tree node to be moved.</param>
        public BeforeNodeMoveEventArgs(TreeNode movedNode)
        {
            m_movedNode = movedNode;
            m_cancel = false;
        }


        /// <summary>
        /// Used to access the node being moved.
        /// </summary>
        public TreeNode MovedNode
        {
            get { return m_movedNode; }
        }


        /// <summary>
        /// Used to cancel the move operation.
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }
    }
    #endregion public class BeforeNodeMoveEventArgs : EventArgs

    #region public class AfterNodeMoveEventArgs : EventArgs

    /// <summary>
    /// Provides data for the AfterNodeMove event.
    /// </summary>
    public class AfterNodeMoveEventArgs : EventArgs
    {
        private TreeNode m_movedNode;
        /// <summary>
        /// Holds the index passed by DragDrop, which is the drop target's position, or 0 for a drop
        /// on a group.
        /// </summary>
        private int m_newIndex;

        /// <summary>
        /// Initializes a new instance of the AfterNodeMoveEventArgs class.
        /// </summary>
        /// <param name="movedNode">The tree node that is being moved.</param>
        /// <param name="newIndex">The new index of the moved tree node.</param>
        public AfterNodeMoveEventArgs(TreeNode movedNode, int newIndex)
        {
            m_movedNode = movedNode;
            m_newIndex = newIndex;
        }


        /// <summary>
        /// Used to get the tree node that is being moved.
        /// </summary>
        public TreeNode MovedNode
        {
            get { return m_movedNode; }
        }


        /// <summary>
        /// Used to get the new index of the tree node being moved.
        /// </summary>
        public int NewIndex
        {
            get { return m_newIndex; }
        }

        #endregion public class AfterNodeMoveEventArgs
    }

    /// <summary>
    /// The host node being dragged; it is set only while DoDragDrop runs and reset right after, so
    /// non-null means a drag is in progress.
    /// </summary>
    TreeNode m_tnSourceDragHost_O = null;
    /// <summary>
    /// Node under the last left-button press; MouseMove starts a drag only from this same node, so
    /// moving in from another node with the button held starts nothing.
    /// </summary>
    TreeNode m_tnMouseDown_O = null;

    /// <summary>
    /// Records the pressed node only while moving is allowed; when it is not, the stored node stays
    /// as it was, and MouseMove checks the same flag anyway.
    /// </summary>
    private void CtlTreeViewWithMove_MouseDown(
      object sender,
      MouseEventArgs e)
    {
        if (m_allowNodeMove_b && e.Button == MouseButtons.Left)
        {
            m_tnMouseDown_O = GetNodeAt(e.X, e.Y);
        }
    }

    /// <summary>
    /// Starts true and is changed only by NotifyNewMonitoringStatus, true while monitoring is
    /// stopped.
    /// </summary>
    private bool m_allowNodeMove_b = true;

    /// <summary>
    /// Starts a drag of a host node when the left button moves over the node it was pressed on; the
    /// whole drag runs inside DoDragDrop, and the marker and drag state are cleared when it
    /// returns.
    /// </summary>
    private void CtlTreeViewWithMove_MouseMove(
      object sender,
      MouseEventArgs e)
    {
        // The null check on the drag source keeps mouse moves during a drag from starting a second
        // one.
        if (m_allowNodeMove_b &&
          m_tnSourceDragHost_O == null && e.Button == MouseButtons.Left)
        {
            // Only HostNode can be moved. Group node can not
            CHostTreeNode tnHost = GetNodeAt(e.X, e.Y) as CHostTreeNode;
            // Group nodes and the root fail the cast to CHostTreeNode, so only hosts can be
            // dragged.
            if (tnHost != null && tnHost == m_tnMouseDown_O)
            {
                BeforeNodeMoveEventArgs args = new BeforeNodeMoveEventArgs(tnHost);
                OnBeforeNodeMove(args);
                if (!args.Cancel)
                {
                    // Set before DoDragDrop so DragOver can refuse the dragged node itself as a
                    // target and DragDrop knows which host moves.
                    m_tnSourceDragHost_O = tnHost;

                    SelectedNode = tnHost;

                    // DoDragDrop blocks until the drop or cancel; the data is an empty string
                    // because the handlers use the stored source node, not the drag data.
                    DoDragDrop("", DragDropEffects.Move);

                    // Clears a marker left on screen when the drag ends without a drop here, for
                    // example when it is cancelled.
                    EraseLine();
                    m_tnSourceDragHost_O = null;
                }
            }
        }
    }

    /// <summary>
    /// Moves the drop marker to the given node: the old marker is erased only when it is under
    /// another node, so repeated DragOver calls on the same node leave it drawn instead of toggling
    /// it off.
    /// </summary>
    private void DrawLine(TreeNode nod)
    {
        // Redrawing on the same node would erase the line, since reversible lines cancel out when
        // drawn twice.
        if (m_nodTrait != null && m_nodTrait != nod)  // erase old
        {
            EraseLine();
        }

        // After erasing, or when nothing was drawn, the new line is drawn and its node remembered
        // for the next erase.
        if (m_nodTrait == null)  // if erased, draw new
        {
            InternalDrawLine(nod);
            m_nodTrait = nod;
        }
    }

    /// <summary>
    /// Erases by drawing the same reversible lines again on the remembered node, then forgets it;
    /// with no marker drawn it does nothing.
    /// </summary>
    private void EraseLine()
    {
        if (m_nodTrait != null)
        {
            InternalDrawLine(m_nodTrait);
            m_nodTrait = null;
        }
    }

    /// <summary>
    /// Draws three reversible black lines along the node's bottom edge, one pixel above and one
    /// below; calling it twice with the same node restores the screen.
    /// </summary>
    private void InternalDrawLine(TreeNode nod)
    {
        // Reversible lines are drawn in screen coordinates, so the node's client bounds are
        // converted first; the marker follows the node's text bounds, not the full row width.
        Rectangle rect = this.RectangleToScreen(nod.Bounds);
        Point pt = new Point(rect.X, rect.Y + rect.Height);
        Point pt2 = new Point(rect.X + rect.Width, rect.Y + rect.Height);

        ControlPaint.DrawReversibleLine(pt, pt2, Color.Black);

        // The point moves up one pixel for the second line, then down two for the third, ending
        // one pixel below the edge.
        pt.Offset(0, -1);
        pt2.Offset(0, -1);
        ControlPaint.DrawReversibleLine(pt, pt2, Color.Black);

        pt.Offset(0, 2);
        pt2.Offset(0, 2);
        ControlPaint.DrawReversibleLine(pt, pt2, Color.Black);
    }

    /// <summary>
    /// Decides during the drag whether the node under the pointer can take the drop and moves the
    /// marker there; the root, empty space and the dragged node itself refuse the drop and clear
    /// the marker.
    /// </summary>
    private void CtlTreeViewWithMove_DragOver(
      object sender,
      DragEventArgs e)
    {
        Point pt = this.PointToClient(new Point(e.X, e.Y));
        TreeNode tn = GetNodeAt(pt);

        // DragEventArgs give screen coordinates, hence PointToClient above; a node with no parent
        // is the root, so only groups and hosts other than the source qualify.
        if (tn != null && tn.Parent != null && tn != m_tnSourceDragHost_O)
        {
            e.Effect = DragDropEffects.Move;
            DrawLine(tn);
        }
        else
        {
            e.Effect = DragDropEffects.None;
            EraseLine();
        }
    }

    /// <summary>
    /// Performs the move: a drop on a host puts the dragged host just after it in that host's
    /// group, a drop on a group puts it first in that group. In both cases the node and the group
    /// model are updated in the same order, the moved node is selected and AfterNodeMove is raised.
    /// </summary>
    private void CtlTreeViewWithMove_DragDrop(
      object sender,
      DragEventArgs e)
    {
        // The effect comes from the last DragOver, so only drops over an accepted target reach the
        // move.
        if (e.Effect == DragDropEffects.Move)
        {
            EraseLine();

            Point pt = this.PointToClient(new Point(e.X, e.Y));
            TreeNode tn = GetNodeAt(pt);
            // Null when the drag did not start in this tree's MouseMove, and then nothing moves.
            CHostTreeNode tnSourceDragShots = m_tnSourceDragHost_O as CHostTreeNode;
            if (tnSourceDragShots != null && tn != null)
            {
                CGroupTreeNode tnSourceGroup = tnSourceDragShots.Parent as CGroupTreeNode;
                if (tnSourceGroup != null)
                {
                    CHostTreeNode tnNewShotsGroup = tn as CHostTreeNode;
                    if (tnNewShotsGroup != null)
                    {
                        CGroupTreeNode tnParent = tnNewShotsGroup.Parent as CGroupTreeNode;
                        if (tnParent != null)
                        {

                            // remove old shot
                            tnSourceGroup.Nodes.Remove(tnSourceDragShots);
                            // remove old shot from group
                            tnSourceGroup.HostGroup.RemoveHost(tnSourceDragShots.Host);

                            // The index is read after the source was removed. Example with hosts
                            // [A,B,C]: dropping A on C leaves [B,C], C is at 1, A goes to 2 giving
                            // [B,C,A]; dropping C on A leaves [A,B], A is at 0, C goes to 1 giving
                            // [A,C,B].
                            int index = tnParent.Nodes.IndexOf(tn);
                            // Node and host model take the same position, index + 1, so the tree
                            // and the group keep the same order.
                            tnParent.Nodes.Insert(index + 1, tnSourceDragShots);
                            // add shot to new group
                            tnParent.HostGroup.InsertHost(index + 1, tnSourceDragShots.Host);

                            SelectedNode = m_tnSourceDragHost_O;
                            // The event carries index, the drop target's position, while the moved
                            // node now sits at index + 1.
                            OnAfterNodeMove(new AfterNodeMoveEventArgs(m_tnSourceDragHost_O, index));
                        }
                    }
                    else
                    {
                        CGroupTreeNode tnNewGroup = tn as CGroupTreeNode;
                        if (tnNewGroup != null)
                        {
                            // remove old shot
                            tnSourceGroup.Nodes.Remove(tnSourceDragShots);
                            // remove old shot from group
                            tnSourceGroup.HostGroup.RemoveHost(tnSourceDragShots.Host);
                            // A drop on a group node always puts the host at the top of that
                            // group, in the tree and in the model.
                            tnNewGroup.Nodes.Insert(0, tnSourceDragShots);
                            // add shot to new group
                            tnNewGroup.HostGroup.InsertHost(0, tnSourceDragShots.Host);

                            SelectedNode = m_tnSourceDragHost_O;
                            // A drop on a group reports index 0, which is where the host was
                            // inserted.
                            OnAfterNodeMove(new AfterNodeMoveEventArgs(m_tnSourceDragHost_O, 0));
                        }
                    }
                }
            }
        }
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.ResumeLayout(false);
    }
}
