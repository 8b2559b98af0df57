/*
 * Shows a snapshot of one host in a WinForms user control: five state values in labels, plus three
 * read-only grids for drives, network interfaces and processes. The constructor calls
 * InitializeComponent once to build the layout. After that, UpdateValues is the only code that
 * changes what is shown. Each call reads the IHost, clears all three grids and rebuilds their
 * rows. The order in which columns are added to each grid fixes the cell indices UpdateValues
 * writes to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik.Host
{
    public class CHostViewCtrl : UserControl
    {
        public CHostViewCtrl() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies each state variable's GetValue text into its value label unchanged, then rebuilds
        /// the three grids. It touches controls, so callers run it on the UI thread.
        /// </summary>
        public void UpdateValues(IHost _Host_O)
        {
            StateVariable _Variable_O;
            _Variable_O = _Host_O.GetStateVar(CHostProperty.S_Name_s);
            mLabelSysNameValue.Text = _Variable_O.GetValue();
            _Variable_O = _Host_O.GetStateVar(CHostProperty.S_DeviceProcessorLoad_s);
            mLabelCpuUsageValue.Text = _Variable_O.GetValue();
            _Variable_O = _Host_O.GetStateVar(CHostProperty.S_SystemPhysicalMemory_s);
            mLabelPhysicalMemoryValue.Text = _Variable_O.GetValue();
            _Variable_O = _Host_O.GetStateVar(CHostProperty.S_SystemUpTime_s);
            mLabelSysUpTimeValue.Text = _Variable_O.GetValue();
            _Variable_O = _Host_O.GetStateVar(CHostProperty.S_SystemDate_s);
            mLabelDateTimeValue.Text = _Variable_O.GetValue();

            ArrayList _Drives_O = _Host_O.Drives_O;
            mGridViewDrives.Rows.Clear();
            foreach (DRIVE _Drives in _Drives_O)
            {
                // Sized from the drive grid's three columns; indices 0 to 2 follow the column
                // order set in InitializeComponent.
                string[] _Row_O = new string[mGridViewDrives.Columns.Count];
                _Row_O[0] = _Drives.Descr_s;
                double _TotalSpace_i64 = _Drives.TotalCapacity;
                // Capacities are put into doubles before dividing, so this is floating-point
                // division. For example, TotalCapacity 512000 and UsedCapacity 256000 give 500.0
                // total and (512000 - 256000) / 1024 = 250.0 free.
                double _TotalSpaceGig = _TotalSpace_i64 / 1024;
                double _UsedSpace_i64 = _Drives.UsedCapacity;
                double _FreeSpaceGig = (_TotalSpace_i64 - _UsedSpace_i64) / 1024;
                // The ".0" format keeps one decimal and drops the leading zero below 1, so 0.5
                // shows as ".5 GB".
                _Row_O[1] = _TotalSpaceGig.ToString(".0") +" GB";
                _Row_O[2] = _FreeSpaceGig.ToString(".0") +" GB";
                mGridViewDrives.Rows.Add(_Row_O);

            }
            ArrayList _Interface_O = _Host_O.Interfaces_O;
            mGridViewInterfaces.Rows.Clear();
            // Tracks the index of the row just added, which is correct because the grid was
            // cleared first. The cell colouring relies on this index.
            int _RowIndex_i32 = 0;
            foreach (INTERFACE_INFO _Interface_s in _Interface_O)
            {
                string[] _Row_O = new string[mGridViewInterfaces.Columns.Count];
                // Increments in the same order as the nine interface columns; adding or moving a
                // column means changing this sequence too.
                int _Index_i32 = 0;

                _Row_O[_Index_i32++] = _Interface_s.Descr_s;
                _Row_O[_Index_i32++] = _Interface_s.OperStatus_e.ToString();
                _Row_O[_Index_i32++] = _Interface_s.Mtu_U32.ToString();
                _Row_O[_Index_i32++] = _Interface_s.Speed_s;
                _Row_O[_Index_i32++] = _Interface_s.PhysAddress_s;
                _Row_O[_Index_i32++] = _Interface_s.IpAddress_s;
                _Row_O[_Index_i32++] = _Interface_s.NetMask_s;
                // The "#,#" format adds group separators, and a zero counter shows as an empty
                // cell rather than "0".
                _Row_O[_Index_i32++] = _Interface_s.InOctets_U32.ToString("#,#");
                _Row_O[_Index_i32++] = _Interface_s.OutOctest_U32.ToString("#,#");
                mGridViewInterfaces.Rows.Add(_Row_O);
                // Cell 1 is the Status column. Down turns red, and any other status sets it back
                // to white.
                mGridViewInterfaces.Rows[_RowIndex_i32++].Cells[1].Style.BackColor =
                    _Interface_s.OperStatus_e == IfOperStatus.Down ? Color.Red : Color.White;
            }
            ArrayList _ProcessInfo_O = _Host_O.ProcessInfo_O;
            mGridViewProcess.Rows.Clear();
            // Hides the whole Process box when the list is empty. The grid has already been
            // cleared, so no old rows remain behind it.
            if (_ProcessInfo_O.Count > 0)
            {
                mGroupBoxProcess.Visible = true;
                // Reset because the process grid numbers its rows from zero on its own.
                _RowIndex_i32 = 0;
                foreach (PROCESS_INFO _ProcessInfo_s in _ProcessInfo_O)
                {
                    // Fixed at two entries to match the Name and Status columns of the process
                    // grid.
                    string[] _Row_O = new string[2];
                    _Row_O[0] = _ProcessInfo_s.Name_s;
                    _Row_O[1] = _ProcessInfo_s.State_e.ToString();
                    
                    mGridViewProcess.Rows.Add(_Row_O);
                    // Only NotRunning is marked red; every other state resets the cell to white.
                    mGridViewProcess.Rows[_RowIndex_i32++].Cells[1].Style.BackColor =
                        _ProcessInfo_s.State_e == ProcessState.NotRunning ? Color.Red : Color.White;
                }                
            }
            else
            {
                mGroupBoxProcess.Visible = false;
            }
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose. The base call then
        /// disposes the child controls.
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
        /// Creates every control, suspends layout while positions and columns are set, then resumes
        /// layout. Calling UpdateValues before this would find null fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.mGroupBoxDrives = new System.Windows.Forms.GroupBox();
            this.mGridViewDrives = new System.Windows.Forms.DataGridView();
            this.mGroupBoxComputer = new System.Windows.Forms.GroupBox();
            this.mLabelSysNameValue = new System.Windows.Forms.Label();
            this.mLabelSysName = new System.Windows.Forms.Label();
            this.mLabelCpuUsageValue = new System.Windows.Forms.Label();
            this.mLabelCpuUsage = new System.Windows.Forms.Label();
            this.mLabelPhysicalMemoryValue = new System.Windows.Forms.Label();
            this.mLabelPhysicalMemory = new System.Windows.Forms.Label();
            this.mLabelSysUpTimeValue = new System.Windows.Forms.Label();
            this.mLabelDateTimeValue = new System.Windows.Forms.Label();
            this.mLabelSysUpTime = new System.Windows.Forms.Label();
            this.mLabelDateTime = new System.Windows.Forms.Label();
            this.mGroupBoxProcess = new System.Windows.Forms.GroupBox();
            this.mGridViewProcess = new System.Windows.Forms.DataGridView();
            this.mGroupBoxInterfaces = new System.Windows.Forms.GroupBox();
            this.mGridViewInterfaces = new System.Windows.Forms.DataGridView();
            this.ColumnDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTotalSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFreeSpace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfOperStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfMtu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfPhysicalAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfNetMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfNicIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIfNicOut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProcessName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProcessStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mGroupBoxDrives.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewDrives)).BeginInit();
            this.mGroupBoxComputer.SuspendLayout();
            this.mGroupBoxProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewProcess)).BeginInit();
            this.mGroupBoxInterfaces.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewInterfaces)).BeginInit();
            this.SuspendLayout();
            // 
            // mGroupBoxDrives
            // 
            this.mGroupBoxDrives.Controls.Add(this.mGridViewDrives);
            this.mGroupBoxDrives.Location = new System.Drawing.Point(324, 3);
            this.mGroupBoxDrives.Name = "mGroupBoxDrives";
            this.mGroupBoxDrives.Size = new System.Drawing.Size(449, 173);
            this.mGroupBoxDrives.TabIndex = 4;
            this.mGroupBoxDrives.TabStop = false;
            this.mGroupBoxDrives.Text = "Drives";
            // 
            // mGridViewDrives
            // 
            this.mGridViewDrives.AllowUserToAddRows = false;
            this.mGridViewDrives.AllowUserToDeleteRows = false;
            this.mGridViewDrives.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mGridViewDrives.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridViewDrives.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridViewDrives.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDescr,
            this.ColumnTotalSize,
            this.ColumnFreeSpace});
            this.mGridViewDrives.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridViewDrives.Location = new System.Drawing.Point(3, 16);
            this.mGridViewDrives.Name = "mGridViewDrives";
            this.mGridViewDrives.ReadOnly = true;
            this.mGridViewDrives.RowHeadersVisible = false;
            this.mGridViewDrives.Size = new System.Drawing.Size(443, 154);
            this.mGridViewDrives.TabIndex = 0;
            // 
            // mGroupBoxComputer
            // 
            this.mGroupBoxComputer.Controls.Add(this.mLabelSysNameValue);
            this.mGroupBoxComputer.Controls.Add(this.mLabelSysName);
            this.mGroupBoxComputer.Controls.Add(this.mLabelCpuUsageValue);
            this.mGroupBoxComputer.Controls.Add(this.mLabelCpuUsage);
            this.mGroupBoxComputer.Controls.Add(this.mLabelPhysicalMemoryValue);
            this.mGroupBoxComputer.Controls.Add(this.mLabelPhysicalMemory);
            this.mGroupBoxComputer.Controls.Add(this.mLabelSysUpTimeValue);
            this.mGroupBoxComputer.Controls.Add(this.mLabelDateTimeValue);
            this.mGroupBoxComputer.Controls.Add(this.mLabelSysUpTime);
            this.mGroupBoxComputer.Controls.Add(this.mLabelDateTime);
            this.mGroupBoxComputer.Location = new System.Drawing.Point(13, 3);
            this.mGroupBoxComputer.Name = "mGroupBoxComputer";
            this.mGroupBoxComputer.Size = new System.Drawing.Size(305, 173);
            this.mGroupBoxComputer.TabIndex = 3;
            this.mGroupBoxComputer.TabStop = false;
            this.mGroupBoxComputer.Text = "Computer";
            // 
            // mLabelSysNameValue
            // 
            this.mLabelSysNameValue.AutoSize = true;
            this.mLabelSysNameValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // Mono: measured by TextRenderer, an AutoSize label leaves out its 3D border and then draws
            // no text in its 15-pixel box; measured as GDI+ text it is sized to fit.
            this.mLabelSysNameValue.UseCompatibleTextRendering = true;
            this.mLabelSysNameValue.Location = new System.Drawing.Point(140, 27);
            this.mLabelSysNameValue.MinimumSize = new System.Drawing.Size(120, 15);
            this.mLabelSysNameValue.Name = "mLabelSysNameValue";
            this.mLabelSysNameValue.Size = new System.Drawing.Size(120, 15);
            this.mLabelSysNameValue.TabIndex = 23;
            this.mLabelSysNameValue.Text = "Unknown";
            // 
            // mLabelSysName
            // 
            this.mLabelSysName.AutoSize = true;
            this.mLabelSysName.Location = new System.Drawing.Point(6, 27);
            this.mLabelSysName.Name = "mLabelSysName";
            this.mLabelSysName.Size = new System.Drawing.Size(38, 13);
            this.mLabelSysName.TabIndex = 22;
            this.mLabelSysName.Text = "Name:";
            // 
            // mLabelCpuUsageValue
            // 
            this.mLabelCpuUsageValue.AutoSize = true;
            this.mLabelCpuUsageValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLabelCpuUsageValue.UseCompatibleTextRendering = true;
            this.mLabelCpuUsageValue.Location = new System.Drawing.Point(140, 52);
            this.mLabelCpuUsageValue.MinimumSize = new System.Drawing.Size(120, 15);
            this.mLabelCpuUsageValue.Name = "mLabelCpuUsageValue";
            this.mLabelCpuUsageValue.Size = new System.Drawing.Size(120, 15);
            this.mLabelCpuUsageValue.TabIndex = 21;
            this.mLabelCpuUsageValue.Text = "Unknown";
            // 
            // mLabelCpuUsage
            // 
            this.mLabelCpuUsage.AutoSize = true;
            this.mLabelCpuUsage.Location = new System.Drawing.Point(6, 52);
            this.mLabelCpuUsage.Name = "mLabelCpuUsage";
            this.mLabelCpuUsage.Size = new System.Drawing.Size(66, 13);
            this.mLabelCpuUsage.TabIndex = 20;
            this.mLabelCpuUsage.Text = "CPU Usage:";
            // 
            // mLabelPhysicalMemoryValue
            // 
            this.mLabelPhysicalMemoryValue.AutoSize = true;
            this.mLabelPhysicalMemoryValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLabelPhysicalMemoryValue.UseCompatibleTextRendering = true;
            this.mLabelPhysicalMemoryValue.Location = new System.Drawing.Point(140, 79);
            this.mLabelPhysicalMemoryValue.MinimumSize = new System.Drawing.Size(120, 15);
            this.mLabelPhysicalMemoryValue.Name = "mLabelPhysicalMemoryValue";
            this.mLabelPhysicalMemoryValue.Size = new System.Drawing.Size(120, 15);
            this.mLabelPhysicalMemoryValue.TabIndex = 19;
            this.mLabelPhysicalMemoryValue.Text = "Unknown";
            // 
            // mLabelPhysicalMemory
            // 
            this.mLabelPhysicalMemory.AutoSize = true;
            this.mLabelPhysicalMemory.Location = new System.Drawing.Point(6, 79);
            this.mLabelPhysicalMemory.Name = "mLabelPhysicalMemory";
            this.mLabelPhysicalMemory.Size = new System.Drawing.Size(89, 13);
            this.mLabelPhysicalMemory.TabIndex = 18;
            this.mLabelPhysicalMemory.Text = "Physical Memory:";
            // 
            // mLabelSysUpTimeValue
            // 
            this.mLabelSysUpTimeValue.AutoSize = true;
            this.mLabelSysUpTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLabelSysUpTimeValue.UseCompatibleTextRendering = true;
            this.mLabelSysUpTimeValue.Location = new System.Drawing.Point(140, 107);
            this.mLabelSysUpTimeValue.MinimumSize = new System.Drawing.Size(120, 15);
            this.mLabelSysUpTimeValue.Name = "mLabelSysUpTimeValue";
            this.mLabelSysUpTimeValue.Size = new System.Drawing.Size(120, 15);
            this.mLabelSysUpTimeValue.TabIndex = 17;
            this.mLabelSysUpTimeValue.Text = "Unknown";
            // 
            // mLabelDateTimeValue
            // 
            this.mLabelDateTimeValue.AutoSize = true;
            this.mLabelDateTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mLabelDateTimeValue.UseCompatibleTextRendering = true;
            this.mLabelDateTimeValue.Location = new System.Drawing.Point(140, 135);
            this.mLabelDateTimeValue.MinimumSize = new System.Drawing.Size(120, 15);
            this.mLabelDateTimeValue.Name = "mLabelDateTimeValue";
            this.mLabelDateTimeValue.Size = new System.Drawing.Size(120, 15);
            this.mLabelDateTimeValue.TabIndex = 17;
            this.mLabelDateTimeValue.Text = "Unknown";
            // 
            // mLabelSysUpTime
            // 
            this.mLabelSysUpTime.AutoSize = true;
            this.mLabelSysUpTime.Location = new System.Drawing.Point(6, 107);
            this.mLabelSysUpTime.Name = "mLabelSysUpTime";
            this.mLabelSysUpTime.Size = new System.Drawing.Size(50, 13);
            this.mLabelSysUpTime.TabIndex = 16;
            this.mLabelSysUpTime.Text = "Up Time:";
            // 
            // mLabelDateTime
            // 
            this.mLabelDateTime.AutoSize = true;
            this.mLabelDateTime.Location = new System.Drawing.Point(6, 135);
            this.mLabelDateTime.Name = "mLabelDateTime";
            this.mLabelDateTime.Size = new System.Drawing.Size(59, 13);
            this.mLabelDateTime.TabIndex = 16;
            this.mLabelDateTime.Text = "Date Time:";
            // 
            // mGroupBoxProcess
            // 
            this.mGroupBoxProcess.Controls.Add(this.mGridViewProcess);
            this.mGroupBoxProcess.Location = new System.Drawing.Point(13, 324);
            this.mGroupBoxProcess.Name = "mGroupBoxProcess";
            this.mGroupBoxProcess.Size = new System.Drawing.Size(246, 158);
            this.mGroupBoxProcess.TabIndex = 5;
            this.mGroupBoxProcess.TabStop = false;
            this.mGroupBoxProcess.Text = "Process";
            // 
            // mGridViewProcess
            // 
            this.mGridViewProcess.AllowUserToAddRows = false;
            this.mGridViewProcess.AllowUserToDeleteRows = false;
            this.mGridViewProcess.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mGridViewProcess.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridViewProcess.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridViewProcess.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnProcessName,
            this.ColumnProcessStatus});
            this.mGridViewProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridViewProcess.Location = new System.Drawing.Point(3, 16);
            this.mGridViewProcess.Name = "mGridViewProcess";
            this.mGridViewProcess.ReadOnly = true;
            this.mGridViewProcess.RowHeadersVisible = false;
            this.mGridViewProcess.Size = new System.Drawing.Size(240, 139);
            this.mGridViewProcess.TabIndex = 0;
            // 
            // mGroupBoxInterfaces
            // 
            this.mGroupBoxInterfaces.Controls.Add(this.mGridViewInterfaces);
            this.mGroupBoxInterfaces.Location = new System.Drawing.Point(13, 182);
            this.mGroupBoxInterfaces.Name = "mGroupBoxInterfaces";
            this.mGroupBoxInterfaces.Size = new System.Drawing.Size(760, 136);
            this.mGroupBoxInterfaces.TabIndex = 6;
            this.mGroupBoxInterfaces.TabStop = false;
            this.mGroupBoxInterfaces.Text = "Interfaces";
            // 
            // mGridViewInterfaces
            // 
            this.mGridViewInterfaces.AllowUserToAddRows = false;
            this.mGridViewInterfaces.AllowUserToDeleteRows = false;
            this.mGridViewInterfaces.BackgroundColor = System.Drawing.SystemColors.Control;
            this.mGridViewInterfaces.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridViewInterfaces.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridViewInterfaces.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIfDescr,
            this.ColumnIfOperStatus,
            this.ColumnIfMtu,
            this.ColumnIfSpeed,
            this.ColumnIfPhysicalAddress,
            this.ColumnIpAddress,
            this.ColumnIfNetMask,
            this.ColumnIfNicIn,
            this.ColumnIfNicOut});
            this.mGridViewInterfaces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridViewInterfaces.Location = new System.Drawing.Point(3, 16);
            this.mGridViewInterfaces.Name = "mGridViewInterfaces";
            this.mGridViewInterfaces.ReadOnly = true;
            this.mGridViewInterfaces.RowHeadersVisible = false;
            this.mGridViewInterfaces.Size = new System.Drawing.Size(754, 117);
            this.mGridViewInterfaces.TabIndex = 0;
            // 
            // ColumnDescr
            // 
            this.ColumnDescr.HeaderText = "Name";
            this.ColumnDescr.Name = "ColumnDescr";
            this.ColumnDescr.ReadOnly = true;
            this.ColumnDescr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnDescr.Width = 200;
            // 
            // ColumnTotalSize
            // 
            this.ColumnTotalSize.HeaderText = "Total Size";
            this.ColumnTotalSize.Name = "ColumnTotalSize";
            this.ColumnTotalSize.ReadOnly = true;
            this.ColumnTotalSize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnFreeSpace
            // 
            this.ColumnFreeSpace.HeaderText = "Free Space";
            this.ColumnFreeSpace.Name = "ColumnFreeSpace";
            this.ColumnFreeSpace.ReadOnly = true;
            this.ColumnFreeSpace.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnIfDescr
            // 
            this.ColumnIfDescr.HeaderText = "Description";
            this.ColumnIfDescr.Name = "ColumnIfDescr";
            this.ColumnIfDescr.ReadOnly = true;
            this.ColumnIfDescr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnIfOperStatus
            // 
            this.ColumnIfOperStatus.HeaderText = "Status";
            this.ColumnIfOperStatus.Name = "ColumnIfOperStatus";
            this.ColumnIfOperStatus.ReadOnly = true;
            this.ColumnIfOperStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIfOperStatus.Width = 40;
            // 
            // ColumnIfMtu
            // 
            this.ColumnIfMtu.HeaderText = "MTU";
            this.ColumnIfMtu.Name = "ColumnIfMtu";
            this.ColumnIfMtu.ReadOnly = true;
            this.ColumnIfMtu.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIfMtu.Width = 50;
            // 
            // ColumnIfSpeed
            // 
            this.ColumnIfSpeed.HeaderText = "Speed";
            this.ColumnIfSpeed.Name = "ColumnIfSpeed";
            this.ColumnIfSpeed.ReadOnly = true;
            this.ColumnIfSpeed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnIfPhysicalAddress
            // 
            this.ColumnIfPhysicalAddress.HeaderText = "Phys. Address";
            this.ColumnIfPhysicalAddress.Name = "ColumnIfPhysicalAddress";
            this.ColumnIfPhysicalAddress.ReadOnly = true;
            this.ColumnIfPhysicalAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnIpAddress
            // 
            this.ColumnIpAddress.HeaderText = "IP Address";
            this.ColumnIpAddress.Name = "ColumnIpAddress";
            this.ColumnIpAddress.ReadOnly = true;
            this.ColumnIpAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIpAddress.Width = 90;
            // 
            // ColumnIfNetMask
            // 
            this.ColumnIfNetMask.HeaderText = "Net Mask";
            this.ColumnIfNetMask.Name = "ColumnIfNetMask";
            this.ColumnIfNetMask.ReadOnly = true;
            this.ColumnIfNetMask.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIfNetMask.Width = 80;
            // 
            // ColumnIfNicIn
            // 
            this.ColumnIfNicIn.HeaderText = "NIC IN";
            this.ColumnIfNicIn.Name = "ColumnIfNicIn";
            this.ColumnIfNicIn.ReadOnly = true;
            this.ColumnIfNicIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIfNicIn.Width = 90;
            // 
            // ColumnIfNicOut
            // 
            this.ColumnIfNicOut.HeaderText = "NIC OUT";
            this.ColumnIfNicOut.Name = "ColumnIfNicOut";
            this.ColumnIfNicOut.ReadOnly = true;
            this.ColumnIfNicOut.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIfNicOut.Width = 90;
            // 
            // ColumnProcessName
            // 
            this.ColumnProcessName.HeaderText = "Name";
            this.ColumnProcessName.Name = "ColumnProcessName";
            this.ColumnProcessName.ReadOnly = true;
            this.ColumnProcessName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnProcessName.Width = 120;
            // 
            // ColumnProcessStatus
            // 
            this.ColumnProcessStatus.HeaderText = "Status";
            this.ColumnProcessStatus.Name = "ColumnProcessStatus";
            this.ColumnProcessStatus.ReadOnly = true;
            this.ColumnProcessStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnProcessStatus.Width = 90;
            // 
            // CHostViewCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mGroupBoxInterfaces);
            this.Controls.Add(this.mGroupBoxProcess);
            this.Controls.Add(this.mGroupBoxDrives);
            this.Controls.Add(this.mGroupBoxComputer);
            this.Name = "CHostViewCtrl";
            this.Size = new System.Drawing.Size(789, 500);
            this.mGroupBoxDrives.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewDrives)).EndInit();
            this.mGroupBoxComputer.ResumeLayout(false);
            this.mGroupBoxComputer.PerformLayout();
            this.mGroupBoxProcess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewProcess)).EndInit();
            this.mGroupBoxInterfaces.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewInterfaces)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Container for non-control components. Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox mGroupBoxDrives;
        private System.Windows.Forms.GroupBox mGroupBoxComputer;
        private System.Windows.Forms.Label mLabelSysUpTimeValue;
        private System.Windows.Forms.Label mLabelDateTimeValue;
        private System.Windows.Forms.Label mLabelSysUpTime;
        private System.Windows.Forms.Label mLabelDateTime;
        private System.Windows.Forms.DataGridView mGridViewDrives;
        private System.Windows.Forms.Label mLabelPhysicalMemoryValue;
        private System.Windows.Forms.Label mLabelPhysicalMemory;
        private System.Windows.Forms.Label mLabelCpuUsageValue;
        private System.Windows.Forms.Label mLabelCpuUsage;
        private System.Windows.Forms.Label mLabelSysNameValue;
        private System.Windows.Forms.Label mLabelSysName;
        private System.Windows.Forms.GroupBox mGroupBoxProcess;
        private System.Windows.Forms.DataGridView mGridViewProcess;
        private System.Windows.Forms.GroupBox mGroupBoxInterfaces;
        private System.Windows.Forms.DataGridView mGridViewInterfaces;
        /// <summary>
        /// Column fields. Their order in each AddRange call, not their declaration order here, sets
        /// the cell indices used by UpdateValues.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTotalSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFreeSpace;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnProcessName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnProcessStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfOperStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfMtu;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfPhysicalAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIpAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfNetMask;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfNicIn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIfNicOut;
    }
}
