/*
 * A DataGridView that lists hosts by host group, with one header row per group and one row per
 * host product, and with columns taken from a list of property names. The column list is an
 * ArrayList of Hashtables, each holding a name and a width. reset fills it with defaults when it
 * is empty, setSelectedColumns rebuilds it, and NotifyColumnWidthHasChanged writes resized widths
 * back into it. setSelectedNode rebuilds the columns, the empty rows and the parallel mRowInfos_O
 * list for a tree node, and UpdateListView then fills each host cell and colours it by alert
 * state. Init must supply the host manager before the root table is built or the column dialog
 * opens.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Resources;
using ZenroLin;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace CaldeVik
{
    public class CXNetGridView : DataGridView
    {
        /// <summary>
        /// Ordered column settings, each entry a Hashtable keyed by AppSettings.Key_ColumnName_s
        /// and Key_ColumnWidth_s. After setSelectedNode, grid column i matches entry i, and
        /// UpdateListView and NotifyColumnWidthHasChanged rely on that.
        /// </summary>
        private ArrayList m_HostTableColumnSettings_0;
        /// <summary>
        /// Set by Init and null until then, so building the root table or opening the column dialog
        /// earlier throws a NullReferenceException.
        /// </summary>
        private IHostMgr m_XNetMgr;
        /// <summary>
        /// Last node given to setSelectedNode. The column dialog handler uses it to rebuild the
        /// same table, and width changes are recorded only while it is the root or a group node.
        /// </summary>
        private TreeNode m_SelectedTn_O;
        /// <summary>
        /// One CRowInfo per grid row, in row order; rows are looked up here by row index.
        /// </summary>
        private ArrayList mRowInfos_O;

        public CXNetGridView()
        {
            m_XNetMgr = null;
            // Starts with an empty row list and the default column set.
            reset(null);
        }

        public void Init(IHostMgr _XNetMgr)
        {
            m_XNetMgr = _XNetMgr;
        }

        /// <summary>
        /// Replaces the row list and the column settings; grid rows are not touched, so
        /// setSelectedNode must follow, as the column dialog handler does. A non-empty list is kept
        /// by reference. A null list, or an empty one (which is then filled in place), gets 13
        /// default columns with widths from s_GetDefaultColumnWidth.
        /// </summary>
        public void reset(ArrayList _HostTableColumnSettings_0)
        {
            mRowInfos_O = new ArrayList();
            m_HostTableColumnSettings_0 = (_HostTableColumnSettings_0 != null) ? _HostTableColumnSettings_0 :
                                                                                 new ArrayList();
            if (m_HostTableColumnSettings_0.Count == 0)
            {
                string[] tab1_column_0 = { CHostProperty.S_Name_s,
                                           CTorbetorPrdtProperty.S_SerialNumber_s,
                                           CTorbetorPrdtProperty.S_SoftRev_s,
                                           CTorbetorPrdtProperty.S_State_s,
                                           CTorbetorXsrvProperty.S_Genlock_s,
                                           CTorbetorXsrvProperty.S_AnalogLTC_s,
                                           CTorbetorXsrvProperty.S_DiskStatus_s,
                                           CTorbetorXsrvProperty.S_PSU_s,
                                           CTorbetorXsrvProperty.S_SDTIConnexionStatus_s,
                                           CTorbetorXsrvProperty.S_SDTITraffic_s,
                                           CTorbetorXsrvProperty.S_SDTIDBStatus_s,
                                           CTorbetorXsrvProperty.S_LocalClips_s,
                                           CTorbetorXsrvProperty.S_RemCapacity_s};
                Hashtable columnWidths = s_GetDefaultColumnWidth();
                for (int index = 0; index < tab1_column_0.GetLength(0); index++)
                {
                    Hashtable hashTable = new Hashtable();
                    hashTable.Add(AppSettings.Key_ColumnName_s, tab1_column_0[index]);
                    // Every default name needs an entry in the width table, since unboxing a
                    // missing (null) entry to int throws.
                    hashTable.Add(AppSettings.Key_ColumnWidth_s, (int)columnWidths[tab1_column_0[index]]);
                    m_HostTableColumnSettings_0.Add(hashTable);
                }
            }
        }

        /// <summary>
        /// Uses the current cell's row to pick its CRowInfo and returns its host, or for a header
        /// row its group. Returns null when there is no current cell (Y is -1) or the row lies past
        /// the row list.
        /// </summary>
        public object GetSelectedGroupOrHost()
        {
            int index = CurrentCellAddress.Y;
            if (index >= 0 && index < mRowInfos_O.Count)
            {
                CRowInfo rowInfo = (CRowInfo)mRowInfos_O[index];
                if (rowInfo.Host_O != null)
                {
                    return rowInfo.Host_O;
                }
                else if (rowInfo.HostGroup_O != null)
                {
                    return rowInfo.HostGroup_O;
                }
            }

            return null;
        }
        /// <summary>
        /// Rebuilds the table for a tree node. A null node is stored but leaves the grid as it is.
        /// Otherwise rows, columns and row infos are all cleared first, then refilled with empty
        /// cells for UpdateListView to fill.
        /// </summary>
        public void setSelectedNode(TreeNode _tn)
        {
            m_SelectedTn_O = _tn;
            if (m_SelectedTn_O == null)
            {
                return;
            }

            mRowInfos_O.Clear();
            this.Rows.Clear();
            this.Columns.Clear();

            // Only the root node and group nodes (children of the root) get a table; any other
            // node leaves the grid empty.
            if (m_SelectedTn_O.Parent == null || m_SelectedTn_O.Parent.Parent == null)
            {
                // Each call makes a new context menu shared by every header cell of this table;
                // its single item opens the column dialog.
                ToolStripMenuItem ToolStripMenuItemSelectColumn = new ToolStripMenuItem();
                ToolStripMenuItemSelectColumn.Name = "SelectColumn";
                ToolStripMenuItemSelectColumn.Text = "Select columns...";
                ToolStripMenuItemSelectColumn.Click += new System.EventHandler(this.ToolStripMenuItemSelectColumn_Click);
                ContextMenuStrip ContextMenuStrip = new ContextMenuStrip();
                ContextMenuStrip.Items.Add(ToolStripMenuItemSelectColumn);

                //Need many columns
                int NbCol = m_HostTableColumnSettings_0.Count;
                // Setting ColumnCount creates that many columns, which are then named and sized in
                // settings order.
                this.ColumnCount = NbCol;

                for (int index = 0; index < NbCol; index++)
                {
                    Hashtable hashTable = (Hashtable)m_HostTableColumnSettings_0[index];
                    this.Columns[index].Name = hashTable[AppSettings.Key_ColumnName_s].ToString();
                    // The width is parsed from its string form, so an entry holding either an int
                    // or a numeric string works.
                    this.Columns[index].Width = int.Parse(hashTable[AppSettings.Key_ColumnWidth_s].ToString());
                    // Sorting stays off because rows must keep the order of mRowInfos_O, which is
                    // indexed by row number.
                    this.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.Columns[index].HeaderCell.ContextMenuStrip = ContextMenuStrip;
                }

                // All entries are null, so every added row starts with empty cells.
                object[] tData = new string[Columns.Count];
                ArrayList gr_Hosts = new ArrayList();
                // The root node lists every group of the manager, in its order. A group node lists
                // only its own group, and only if it is a CGroupTreeNode; otherwise the table has
                // columns but no rows.
                if (m_SelectedTn_O.Parent == null)
                {
                    for (int index = 0; index < m_XNetMgr.GetNbGroups(); index++)
                    {
                        CHostGroup xxx = m_XNetMgr.GetGroup(index);
                        gr_Hosts.Add(xxx);
                    }
                }
                else
                {
                    CGroupTreeNode cgtn = m_SelectedTn_O as CGroupTreeNode;
                    if (cgtn != null)
                    {
                        gr_Hosts.Add(cgtn.HostGroup);
                    }
                }
                // Row infos are built flat: a header row per group, then for each host one row per
                // product, or a single row with index 0 when the host has no machine or an empty
                // product list. For example, a group with host A (2 products) and host B (no
                // machine) gives the rows group, A/0, A/1, B/0.
                foreach (CHostGroup group in gr_Hosts)
                {
                    mRowInfos_O.Add(new CRowInfo(group));

                    ArrayList hosts = group.GetHosts();
                    for (int index = 0; index < hosts.Count; index++)
                    {
                        IHost host0 = (IHost)hosts[index];
                        ITorbetorMachine torbetorMachine = host0.TorbetorMachine_O;
                        if (torbetorMachine != null)
                        {
                            ArrayList prdts = torbetorMachine.Prdts_O;
                            if (prdts.Count == 0)
                            {
                                mRowInfos_O.Add(new CRowInfo(host0, 0));
                            }
                            else
                            {
                                for (int index0 = 0; index0 < prdts.Count; index0++)
                                {
                                    mRowInfos_O.Add(new CRowInfo(host0, index0));
                                }
                            }
                        }
                        else
                        {
                            mRowInfos_O.Add(new CRowInfo(host0, 0));
                        }
                    }
                }
                foreach (CRowInfo rowInfo in mRowInfos_O)
                {
                    // Grid rows are added in the same order as the row infos, so row i matches
                    // mRowInfos_O[i].
                    this.Rows.Add(tData);
                    if (rowInfo.HostGroup_O != null)
                    {
                        foreach (DataGridViewCell cell in this.Rows[this.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.White;
                            cell.Style.BackColor = Color.Gray;
                        }
                        // Header rows show the group's text in the first column, white on grey.
                        // UpdateListView leaves them alone because they carry no host.
                        this.Rows[this.Rows.Count-1].Cells[0].Value = rowInfo.HostGroup_O.ToString();
                    }
                }

                foreach (DataGridViewRow row in Rows)
                {
                    // Every row, header rows included, gets a fixed height of 16 pixels.
                    row.Height = 16;
                }
            }
        }

        /// <summary>
        /// Refreshes the cells of every host row from current host data. It walks grid rows and row
        /// infos in step by index, so it assumes both lists still match, as setSelectedNode leaves
        /// them.
        /// </summary>
        public void UpdateListView()
        {            
            int rowindex = 0;
            foreach (DataGridViewRow row in this.Rows)
            {
                CRowInfo rowInfo = (CRowInfo)mRowInfos_O[rowindex];
                IHost host1 = rowInfo.Host_O;
                if (host1 != null)
                {
                    DataGridViewCellCollection cells = row.Cells;
                    // Column i is paired with settings entry i, which holds because
                    // setSelectedNode built the columns from this same list.
                    for (int i = 0; i < m_HostTableColumnSettings_0.Count; i++)
                    {
                        string columnname = ((Hashtable)m_HostTableColumnSettings_0[i])[AppSettings.Key_ColumnName_s].ToString();
                        // If no branch below sets them, the cell shows empty text with state
                        // Unknown, which is coloured like OK.
                        string value = "";
                        AlertState state = AlertState.Unknown;
                        if (columnname == CHostProperty.S_AlertState_s)
                        {
                            value = host1.AlertState_e.ToString();
                            state = host1.AlertState_e;
                        }
                        else if (columnname == CTorbetorPrdtProperty.S_State_s ||
                                 columnname == CTorbetorPrdtProperty.S_Type_s ||
                                 columnname == CTorbetorPrdtProperty.S_SoftRev_s ||
                                 columnname == CTorbetorPrdtProperty.S_SerialNumber_s)
                        {
                            // Product columns read the product at the row's index. A host without
                            // a machine falls back to its state variable of the same name.
                            ITorbetorMachine machine = host1.TorbetorMachine_O;
                            if (machine != null)
                            {
                                ArrayList prdts = machine.Prdts_O;
                                // Guards an index beyond the list, such as index 0 of an empty
                                // product list; the cell then keeps the empty default.
                                if (prdts.Count > rowInfo.PrdtIndex_i)
                                {
                                    PRDT_DESCRIPTION prdtd = (PRDT_DESCRIPTION)prdts[rowInfo.PrdtIndex_i];
                                    if (columnname == CTorbetorPrdtProperty.S_State_s)
                                    {
                                        value = prdtd.PrdtState_e.ToString();
                                        // Any product state other than Running shows as NotOK
                                        // (red).
                                        state = (prdtd.PrdtState_e == TorbetorPrdtState.Running) ? AlertState.OK : AlertState.NotOK;
                                    }
                                    else if (columnname == CTorbetorPrdtProperty.S_Type_s)
                                    {
                                        value = CTorbetorPrdtProperty.S_TorbetorPdrtTypeToString(prdtd.PdrtType_e);
                                        // Property marks plain information, so the cell gets the
                                        // row stripe rather than an alert colour.
                                        state = AlertState.Property;
                                    }
                                    else if (columnname == CTorbetorPrdtProperty.S_SoftRev_s)
                                    {
                                        value = prdtd.SoftwareRev_s;
                                        state = AlertState.Property;
                                    }
                                    else if (columnname == CTorbetorPrdtProperty.S_SerialNumber_s)
                                    {
                                        value = prdtd.SerialNumber_s;
                                        state = AlertState.Property;
                                    }
                                }
                            }
                            else
                            {
                                StateVariable ss = host1.GetStateVar(columnname);
                                value = ss.GetValue();
                                state = ss.GetState();
                            }
                        }
                        else
                        {
                            // Any other column name is looked up as a host state variable, which
                            // gives both the text and the alert state.
                            StateVariable ss = host1.GetStateVar(columnname);
                            value = ss.GetValue();
                            state = ss.GetState();
                        }
                        cells[i].Value = value;
                        // The row index is passed so that neutral cells keep the alternating
                        // stripe.
                        cells[i].Style.BackColor = StatusToColor(state, rowindex);
                    }
                }
                rowindex++;
            }
        }

        /// <summary>
        /// Maps an alert state to a cell background: red for NotOK, orange for Warning, light grey
        /// for NotResponding. Unknown, OK and Property stripe by row, white on even or negative
        /// indexes and grey 225,225,225 on odd ones. For example, an OK cell in row 3 gets the grey
        /// stripe. Any other state stays white.
        /// </summary>
        private Color StatusToColor(AlertState _State_e, int _index)
        {
            Color color = Color.White;

            switch (_State_e)
            {
            case AlertState.NotOK:
                color = Color.Red;
                break;
            case AlertState.Warning:
                color = Color.Orange;
                break;
            case AlertState.NotResponding:
                color = Color.LightGray;
                break;
            case AlertState.Unknown:               
            case AlertState.OK:
            case AlertState.Property:
                if (_index < 0 || (_index % 2) == 0)
                {
                    color = Color.White;
                }
                else
                {
                    color = Color.FromArgb(225, 225, 225);
                }
                break;
            }
            return color;
        }

        /// <summary>
        /// Shows the column dialog with the current column names and the manager's host properties,
        /// then applies the chosen names, rebuilds the rows for the same node and refills them.
        /// setSelectedColumns reads the widths of the existing columns, so it must run before
        /// setSelectedNode clears them.
        /// </summary>
        private void ToolStripMenuItemSelectColumn_Click(Object sender, EventArgs e)
        {
            CDialogOrganizeColumns cdoc = new CDialogOrganizeColumns();
            cdoc.Init(getSelectedColumns(), m_XNetMgr.HostProperties_O);
            cdoc.ShowDialog();
            setSelectedColumns(cdoc.SelectedColumnNames);
            setSelectedNode(m_SelectedTn_O);
            UpdateListView();
        }

        /// <summary>
        /// Mono's DataGridView never opens a cell's ContextMenuStrip, so there a right click on a
        /// column header opens the "Select columns..." menu itself.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // The base handler runs first, so header click events are still raised on every
            // platform.
            base.OnColumnHeaderMouseClick(e);
            if (e.Button == MouseButtons.Right && Columns[e.ColumnIndex].HeaderCell.ContextMenuStrip != null
                && Type.GetType("Mono.Runtime") != null)
            {
                Columns[e.ColumnIndex].HeaderCell.ContextMenuStrip.Show(this, PointToClient(MousePosition));
            }
        }
        public ArrayList getSettings()
        {
            // Returns the live list rather than a copy, so changes made through it apply to this
            // grid.
            return m_HostTableColumnSettings_0;
        }
        /// <summary>
        /// Writes a resized column's width into the settings entry at the same index. This happens
        /// only while the root or a CGroupTreeNode is shown, the nodes that have a table; indexes
        /// outside the settings list are ignored.
        /// </summary>
        public void NotifyColumnWidthHasChanged(DataGridViewColumnEventArgs e)
        {
            if (m_SelectedTn_O != null)
            {
                CGroupTreeNode cgtn = m_SelectedTn_O as CGroupTreeNode;
                if (m_SelectedTn_O.Parent == null || cgtn != null)
                {
                    DataGridViewColumn column = e.Column;
                    if (column.Index >= 0 && column.Index < m_HostTableColumnSettings_0.Count)
                    {
                        Hashtable hashTable = (Hashtable)m_HostTableColumnSettings_0[column.Index];
                        hashTable[AppSettings.Key_ColumnWidth_s] = column.Width;
                        m_HostTableColumnSettings_0[column.Index] = hashTable;
                    }
                }
            }
        }

        /// <summary>
        /// Column names in the current display order, in the form the column dialog takes.
        /// </summary>
        public ArrayList getSelectedColumns()
        {
            ArrayList wa = new ArrayList();
            foreach (Hashtable h in m_HostTableColumnSettings_0)
            {
                string key = h[AppSettings.Key_ColumnName_s].ToString();
                wa.Add(key);
            }

            return wa;
        }

        /// <summary>
        /// Builds new settings from the chosen names, in their order. The width comes from an
        /// existing column whose header text equals the name, else from the default table, else 70.
        /// For example, a shown column resized to 130 keeps 130, and an unknown name that is not
        /// shown gets 70. Ends in reset, so the grid must then be rebuilt through setSelectedNode.
        /// </summary>
        public void setSelectedColumns(ArrayList _SelectedColumnNames)
        {
            ArrayList wa = new ArrayList();
            Hashtable columnWidths = s_GetDefaultColumnWidth();
            foreach (string name in _SelectedColumnNames)
            {
                Hashtable hashTable = new Hashtable();
                hashTable.Add(AppSettings.Key_ColumnName_s, name);
                int columnWidth = 70;
                Boolean widthExist = false;
                for (int index = 0; index < this.Columns.Count; index++)
                {
                    if (Columns[index].HeaderText == name)
                    {
                        columnWidth = Columns[index].Width;
                        widthExist = true;
                        break;
                    }
                }
                if (!widthExist && columnWidths.ContainsKey(name))
                {
                    columnWidth = (int)columnWidths[name];
                }
                hashTable.Add(AppSettings.Key_ColumnWidth_s, columnWidth);
                wa.Add(hashTable);
            }

            this.reset(wa);
        }

        /// <summary>
        /// Builds a fresh table of default pixel widths keyed by column name on each call.
        /// Hashtable.Add throws on a duplicate key, so every name listed, the generated port names
        /// included, must be distinct.
        /// </summary>
        private static Hashtable s_GetDefaultColumnWidth()
        {
            Hashtable typesAndDefaultWidth = new Hashtable();

            typesAndDefaultWidth.Add(CHostProperty.S_Device_s, 75);
            typesAndDefaultWidth.Add(CHostProperty.S_IPAddress_s, 75);
            typesAndDefaultWidth.Add(CHostProperty.S_Name_s, 105);
            typesAndDefaultWidth.Add(CHostProperty.S_SystemDate_s, 150);
            typesAndDefaultWidth.Add(CHostProperty.S_SystemUpTime_s, 150);
            typesAndDefaultWidth.Add(CHostProperty.S_SystemPhysicalMemory_s, 120);
            typesAndDefaultWidth.Add(CHostProperty.S_DeviceProcessorLoad_s, 120);
            typesAndDefaultWidth.Add(CHostProperty.S_PCFreeDiskSpace, 110);
            typesAndDefaultWidth.Add(CHostProperty.S_AlertState_s, 82);
            typesAndDefaultWidth.Add(CHostProperty.S_RunningProcesses_s, 100);
            typesAndDefaultWidth.Add(CHostProperty.S_MTU_s, 100);
            typesAndDefaultWidth.Add(CTorbetorPrdtProperty.S_Type_s, 100);
            typesAndDefaultWidth.Add(CTorbetorPrdtProperty.S_State_s, 79);
            typesAndDefaultWidth.Add(CTorbetorPrdtProperty.S_SerialNumber_s, 38);
            typesAndDefaultWidth.Add(CTorbetorPrdtProperty.S_SoftRev_s, 100);
            typesAndDefaultWidth.Add(CTorbetorPrdtProperty.S_AgentSoftRev_s, 92);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_Genlock_s, 54);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_AnalogLTC_s, 69);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_PSU_s, 54);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTIConnexionStatus_s, 80);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTITraffic_s, 54);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTIDBStatus_s, 61);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_DiskStatus_s, 151);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_LocalClips_s, 59);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTINbNetClips_s, 58);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacity_s, 88);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_NomCapacity_s, 82);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTISpeed_s, 73);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTINetName_s, 65);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTINetNumber_s, 70);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTIType_s, 57);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec1_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec2_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec3_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec4_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec5_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec6_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec7_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec8_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec9_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec10_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec11_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_RemCapacityRec12_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IPAddressMtpc1_s, 112);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IPMaskMtpc1_s, 123);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc1_s, 140);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_OperStatusMtpc1_s, 116);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IpModeMtpc1_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IPAddressMtpc2_s, 112);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IPMaskMtpc2_s, 123);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc2_s, 140);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_OperStatusMtpc2_s, 116);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IpModeMtpc2_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GgbPort1_s, 96);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GgbIpMask1_s, 108);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway1_s, 124);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GgbPort2_s, 96);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GgbIpMask2_s, 108);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway2_s, 124);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_OperStatusGbe1_s, 121);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_OperStatusGbe2_s, 121);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_PSUHDX_s, 61);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_FanHDX_s, 57);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_StrThermal_s, 75);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_StrEnclType_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_StrLoopRec_s, 95);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_StrRecMode_s, 80);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_StorageType_s, 120);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_ConController_s, 200);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_VideoStandard_s, 68);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_AVChannels_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IntraBitRate_s, 90);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_IntraCodec_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_SDTIClipEditByNetwork_s, 109);
            typesAndDefaultWidth.Add(CHostProperty.S_SnmpNbTimeOut, 87);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_CodecConfig_s, 135);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_OnAirCodec_s, 120);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_LongGopBitRate_s, 111);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_LongGopCodec_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_LowResBitRate_s, 100);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_LowResCodec_s, 100);
            // Adds one entry per controller port, numbers 0 through S_nbMaxController - 1, each 75
            // pixels wide.
            for (int num = 0; num < CTorbetorXsrvProperty.S_nbMaxController; num++)
            {
                typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GetPortRS422ID(num), 75);
            }
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_ClipDefCopyMode, 110);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_GigEOpenConn_s, 97);
            typesAndDefaultWidth.Add(CTorbetorXsrvProperty.S_FieldCounterStatus_s, 125);
            return typesAndDefaultWidth;
        }
    }
}
