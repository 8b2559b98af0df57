/*
 * A WinForms control that shows one server's storage in labels and four grids: the RAID grid, the
 * enclosure ("Arrays") grid, the disk status grid and the disk temperature grid. Init must run
 * before the first UpdateValues, because the host manager is null after construction and
 * UpdateValues reads a setting from it. Each UpdateValues call refreshes the two detail dialogs
 * and clears the grids when the server description changes. It builds the grid layout once the
 * storage type is known, then rewrites every label and cell. The selected RAID column, held in a
 * field, shades that RAID's disks, and a selection change re-runs UpdateValues with the stored
 * server.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZenroLin;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using ZenroLin.Host;

namespace CaldeVik.TorbetorXServer
{
  // Storage panel of the TorbetorXServer machine: capacity, RAIDs, enclosures and disks.
  public partial class CServerStorage : UserControl
  {
    /// <summary>
    /// Number of enclosure rows in the SAS layout; row r stands for enclosure index S_MaxEncl_i -
    /// r, so index 5 lands in row 0 and index 1 in row 4.
    /// </summary>
    private static int S_MaxEncl_i = 5;

    /// <summary>
    /// Server last passed in; its Description_s decides whether a call is for a new server, and the
    /// selection handler passes it back to UpdateValues. When the description matches, the earlier
    /// object is kept.
    /// </summary>
    private IXServer mXSrv_O;
    private CDialogDiskDetails mDiskDetails_O;
    private CDialogRaidDetails mRaidDetails_O;
    /// <summary>
    /// One-based RAID number (selected column index + 1), compared with each disk's RaidIndex_U32;
    /// reset to 1 whenever a new server is shown.
    /// </summary>
    private int mSelectedRaid_i;
    private IHostMgr m_XNetMgr;

    //=========================================================================================================
    // Constructor
    //=========================================================================================================
    public CServerStorage()
    {
      InitializeComponent();
      m_XNetMgr = null;
      mXSrv_O = null;
      // Both dialogs are created once and reused: UpdateValues reloads them on every call and the
      // handlers only show them.
      mDiskDetails_O = new CDialogDiskDetails();
      mRaidDetails_O = new CDialogRaidDetails();
      mSelectedRaid_i = 1;
    }

    public void Init(IHostMgr _XNetMgr)
    {
      // Must be called before UpdateValues, which reads the temperature-unit setting through this
      // manager.
      m_XNetMgr = _XNetMgr;
    }

    //================================================================================
    // Update the Values displayed by recalculating TextBox.Text.
    //================================================================================
    public void UpdateValues(IXServer _XSrv_O)
    {
      // A null server changes nothing, not even the dialogs.
      if (null == _XSrv_O)
        return;

      // The stored setting must be a boxed bool or the cast throws; the disk dialog receives the
      // inverse flag.
      bool celsius = (bool)m_XNetMgr.GetSetting(AppSettings.Key_TemperatureInCelsius_s);

      mDiskDetails_O.UpdateValues(_XSrv_O, !celsius);
      mRaidDetails_O.UpdateValues(_XSrv_O);

      // If this is a different server, clear grids
      if (null == mXSrv_O || mXSrv_O.Description_s != _XSrv_O.Description_s)
      {
        // Emptying the RAID grid's rows is what makes the setup block below rebuild every layout;
        // the Arrays grid keeps its designer columns and loses only its rows.
        mXSrv_O = _XSrv_O;
        mGridRaid.Rows.Clear();
        mGridRaid.Columns.Clear();
        mGridDiskStatus.Rows.Clear();
        mGridDiskStatus.Columns.Clear();
        mGridDiskTemp.Rows.Clear();
        mGridDiskTemp.Columns.Clear();
        mGridArrays.Rows.Clear();
        mSelectedRaid_i = 1;
      }

      StateVariable stateVar_O;
      STORAGE_INFO storageInfo_X = _XSrv_O.StorageInfo_X;
      ArrayList encls_O = storageInfo_X.Enclosures_O;
      Hashtable raids_O = storageInfo_X.Raids_O;
      Hashtable disks_O = storageInfo_X.Disks_O;

      // If storage has been recognized & we haven't setup the grids, do it now.
      if (0 == mGridRaid.Rows.Count && XsrvStrType.Unknown != storageInfo_X.StrType_e)
      {
        // SAS gets 5 * 3 + 1 = 16 RAID columns, any other known type gets 3; headers are
        // one-based, so column 0 reads "1".
        mGridRaid.ColumnCount = XsrvStrType.Sas == storageInfo_X.StrType_e ? S_MaxEncl_i * 3 + 1 : 3;
        for (int i_i = 0; i_i < mGridRaid.ColumnCount; i_i++)
        {
          mGridRaid.Columns[i_i].HeaderText = (i_i + 1).ToString();
          mGridRaid.Columns[i_i].Name = "ColumnRaid" + i_i;
          mGridRaid.Columns[i_i].ReadOnly = true;
          mGridRaid.Columns[i_i].Width = 30;
          mGridRaid.Columns[i_i].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        String[] columnList;
        {
          columnList = new String[mGridRaid.Columns.Count];
          // This single empty row marks the grids as set up, so later calls skip this block until
          // a new server clears it.
          mGridRaid.Rows.Add(columnList);
        }
        if (XsrvStrType.Sas == storageInfo_X.StrType_e)
        {
          columnList = new String[mGridArrays.Columns.Count];
          for (int i_i = 0; i_i < S_MaxEncl_i; i_i++)
          {
            if (i_i < 4)
            {
              // Placeholder labels for the five SAS rows: rows 0 to 3 read EXT4 down to EXT1 and
              // row 4 reads INT1; present enclosures overwrite them below.
              int indx = 4 - i_i;
              columnList[0] = "EXT" + indx.ToString();
            }
            else
            {
              int indx = S_MaxEncl_i - i_i;
              columnList[0] = "INT" + indx.ToString();
            }
            mGridArrays.Rows.Add(columnList);
          }
        }
        else
        {
          // Non-SAS storage uses one row, shared by every enclosure.
          columnList = new String[mGridArrays.Columns.Count];
          mGridArrays.Rows.Add(columnList);
        }

        // Both disk grids get the same layout, so a disk's row and column are valid in both or
        // neither.
        InitDiskGrid(mGridDiskStatus, storageInfo_X.StrType_e);
        InitDiskGrid(mGridDiskTemp, storageInfo_X.StrType_e);
      }

      // Fill in labels at top of view.
      stateVar_O = _XSrv_O.GetStateVar(CTorbetorXsrvProperty.S_RemCapacity_s);
      m_labelRemCapValue.Text = stateVar_O.GetValue();
      stateVar_O = _XSrv_O.GetStateVar(CTorbetorXsrvProperty.S_NomCapacity_s);
      m_LabelNomCapValue.Text = stateVar_O.GetValue();
      mLabelStrTypeValue.Text = storageInfo_X.StrType_e.ToString();
      stateVar_O = _XSrv_O.GetStateVar(CTorbetorXsrvProperty.S_RaidType_s);
      mLabelRaidTypeValue.Text = stateVar_O.GetValue();

      // For each enclosure
      for (int i_i = 0; i_i < encls_O.Count; i_i++)
      {
        int enclIndx_i;
        ENCLOSURE encl_X = (ENCLOSURE)encls_O[i_i];

        // Same row mapping as the placeholder labels; an index of 0 gives row 5 and is skipped by
        // the bounds check. For non-SAS every enclosure writes row 0, so the last one in the list
        // wins.
        enclIndx_i = XsrvStrType.Sas == storageInfo_X.StrType_e ? S_MaxEncl_i - (int)encl_X.Index_U32 : 0;

        if (enclIndx_i >= 0 && enclIndx_i < mGridArrays.Rows.Count)
        {
          String enclLabel = String.Empty;
          // External indexes above 1 are shown one lower, e.g. index 5 becomes "EXT4", matching
          // the label placed in row 0; index 1 stays "EXT1".
          uint index = XsrvStrEnclType.External == encl_X.Type_e && 1 < encl_X.Index_U32 ? encl_X.Index_U32 - 1 : encl_X.Index_U32;
          switch (encl_X.Type_e)
          {
            case XsrvStrEnclType.Internal:
            case XsrvStrEnclType.InternalBay:
              enclLabel = "INT" + index;
              break;
            case XsrvStrEnclType.External:
              enclLabel = "EXT" + index;
              break;
          }
          mGridArrays.Rows[enclIndx_i].Cells[0].Value = enclLabel;

          Color cellColour = Color.White;
          String cellValue = String.Empty;
          // Only PSU faults turn the cell red; Unknown and unlisted values leave it blank and
          // white.
          switch (encl_X.RedundantPsu_e)
          {
            case PsuRedundancy.NoRedundancy:
              cellValue = "/";
              break;
            case PsuRedundancy.Ok:
              cellValue = "OK";
              break;
            case PsuRedundancy.Psu1Fault:
              cellValue = "!PSU1";
              cellColour = Color.Red;
              break;
            case PsuRedundancy.Psu2Fault:
              cellValue = "!PSU2";
              cellColour = Color.Red;
              break;
            case PsuRedundancy.Unknown:
            default:
              break;
          }
          mGridArrays.Rows[enclIndx_i].Cells[1].Value = cellValue;
          mGridArrays.Rows[enclIndx_i].Cells[1].Style.BackColor = cellColour;

          cellColour = Color.White;
          switch (encl_X.FansState_e)
          {
            case XsrvFansState.FansFault:
              cellColour = Color.Red;
              break;
            default:
              break;
          }
          // The text comes from the enclosure and may be null, which shows an empty cell; only the
          // FansFault state is colored.
          mGridArrays.Rows[enclIndx_i].Cells[2].Value = encl_X.FansState_s; // Yes, String or null
          mGridArrays.Rows[enclIndx_i].Cells[2].Style.BackColor = cellColour;

          cellColour = Color.White;
          String tempterat = String.Empty;
          // Rising is orange, Overheating red; Unknown leaves the cell blank.
          switch (encl_X.Thermal_e)
          {
            case Thermal.Rising:
              tempterat = "Rising";
              cellColour = Color.Orange;
              break;
            case Thermal.Overheating:
              tempterat = "Overheating";
              cellColour = Color.Red;
              break;
            case Thermal.TemperatureOk:
              tempterat = "OK";
              break;
            case Thermal.Unknown:
            default:
              break;
          }
          mGridArrays.Rows[enclIndx_i].Cells[3].Value = tempterat;
          mGridArrays.Rows[enclIndx_i].Cells[3].Style.BackColor = cellColour;
        }
      }

      // Fill in the RAID info
      if (0 < mGridRaid.Rows.Count)
      {
        // Every column of the single RAID row is rewritten, so columns past the last RAID are
        // blanked back to white.
        DataGridViewCellCollection cellList = mGridRaid.Rows[0].Cells;
        for (int col_i = 0; col_i < cellList.Count; col_i++)
        {
          Color cellColour = Color.White;
          String cellValue = String.Empty;
          // Raids are looked up by Hashtable key equal to the column index, so key 0 fills the
          // first column.
          if (col_i < raids_O.Count)
          {
            RAID raid_X = (RAID)raids_O[col_i];
            cellValue = "R" + raid_X.RaidIndex_U32;
            switch (raid_X.Status_e)
            {
              case RaidStatus.Unknown: cellColour = Color.LightGray; break;
              case RaidStatus.OK: cellColour = Color.White; break;
              // During a rebuild the cell shows the progress, e.g. "42%", in place of the R label.
              case RaidStatus.RebuildInProgress: cellValue = raid_X.RebuildProgress_U32.ToString() + "%"; cellColour = Color.Orange; break;
              case RaidStatus.Degraded:
              case RaidStatus.Failed: cellColour = Color.Red; break;
            }
          }
          cellList[col_i].Value = cellValue;
          cellList[col_i].Style.BackColor = cellColour;
        }
      }

      // Fill in the enclosure label of the disk grids for single-box storage.
      if (0 < mGridDiskStatus.Rows.Count && 0 < mGridDiskStatus.Rows[0].Cells.Count &&
          XsrvStrType.ParallelScsi == storageInfo_X.StrType_e && 0 < encls_O.Count)
      {
        // Parallel SCSI has a single row, whose label cell takes the first enclosure's label.
        // Unlike the Arrays grid, the external index is not shifted here.
        ENCLOSURE encl_X = (ENCLOSURE)encls_O[0];
        String enclLabel = String.Empty;
        switch (encl_X.Type_e)
        {
          case XsrvStrEnclType.Internal:
          case XsrvStrEnclType.InternalBay:
            enclLabel = "INT" + encl_X.Index_U32;
            break;
          case XsrvStrEnclType.External:
            enclLabel = "EXT" + encl_X.Index_U32;
            break;
        }
        mGridDiskStatus.Rows[0].Cells[0].Value = enclLabel;
        mGridDiskTemp.Rows[0].Cells[0].Value = enclLabel;
      }

      // Fill in disk info
      for (int col_i = 0; col_i < disks_O.Count; col_i++)
      {
        // Disks are read by consecutive keys from 0, and the first missing key ends the loop, so
        // any disks after a gap are not shown.
        if (!disks_O.Contains(col_i))
          break;

        DISK disk_X = (DISK)disks_O[col_i];
        // The row follows the enclosure mapping used for the Arrays grid; EnclLabel_U32 is used
        // directly as the column, and column 0 is the label column.
        int enclIndx_i = XsrvStrType.Sas == storageInfo_X.StrType_e ? S_MaxEncl_i - (int)disk_X.EnclIndex_U32 : 0;
        int enclLabel_i = (int)disk_X.EnclLabel_U32;

        if (enclIndx_i >= 0 && enclIndx_i < mGridDiskStatus.Rows.Count &&
          enclLabel_i >= 0 && enclLabel_i < mGridDiskStatus.Rows[enclIndx_i].Cells.Count)
        {
          // Disk STATUS
          Color cellColour = Color.White;
          // Gray background marks healthy disks that belong to the currently selected RAID.
          if (DskState.Ok == disk_X.Status_e && disk_X.RaidIndex_U32 == mSelectedRaid_i)
            cellColour = Color.LightGray;

          // Foreground color flags unused or disconnected disks in red and spares in green; other
          // states stay black.
          Color haloColour = Color.Black;
          String cellValue = String.Empty;
          switch (disk_X.Status_e)
          {
            case DskState.Ok:
              cellValue = "R" + disk_X.RaidIndex_U32;
              break;
            case DskState.NotUsed:
              haloColour = Color.Red;
              cellValue = "xx";
              break;
            case DskState.Spare:
              haloColour = Color.Green;
              cellValue = "sp";
              break;
            case DskState.Disconnected:
              haloColour = Color.Red;
              cellValue = "??";
              break;
            default:
              break;
          }
          mGridDiskStatus.Rows[enclIndx_i].Cells[enclLabel_i].Value = cellValue;
          mGridDiskStatus.Rows[enclIndx_i].Cells[enclLabel_i].Style.BackColor = cellColour;
          mGridDiskStatus.Rows[enclIndx_i].Cells[enclLabel_i].Style.ForeColor = haloColour;
        }

        if (enclIndx_i >= 0 && enclIndx_i < mGridDiskTemp.Rows.Count &&
          enclLabel_i >= 0 && enclLabel_i < mGridDiskTemp.Rows[enclIndx_i].Cells.Count)
        {
          // Disk TEMPERATURE
          Color cellColour = Color.White;
          if (DskState.Ok == disk_X.Status_e && disk_X.RaidIndex_U32 == mSelectedRaid_i)
            cellColour = Color.LightGray;

          Color haloColour = Color.Black;
          String cellValue = String.Empty;
          String tempStr = "";
          // A reading of 0 or below shows an empty cell. Fahrenheit uses integer math: 40 gives 32
          // + 360 / 5 = 104, and 37 gives 32 + 333 / 5 = 98, truncated.
          if (0 < disk_X.Temperature_i)
          {
            int tempDisplay_i = disk_X.Temperature_i;
            if (!celsius)
            {
              tempDisplay_i = (32 + (tempDisplay_i * 9 / 5));
            }
            tempStr = tempDisplay_i.ToString();
          }
          cellValue = tempStr;

          // Alert state colors only the text, so the gray shading of the selected RAID still
          // shows.
          switch (disk_X.DskTempAlertState_e)
          {
            case AlertState.NotOK:
              haloColour = Color.Red;
              break;
            case AlertState.Warning:
              haloColour = Color.Orange;
              break;
            default:
              break;
          }
          mGridDiskTemp.Rows[enclIndx_i].Cells[enclLabel_i].Value = cellValue;
          mGridDiskTemp.Rows[enclIndx_i].Cells[enclLabel_i].Style.BackColor = cellColour;
          mGridDiskTemp.Rows[enclIndx_i].Cells[enclLabel_i].Style.ForeColor = haloColour;
        }
      }
    }

    #region Control Handlers

    private void m_LabelNomCap_Click(object sender, EventArgs e)
    {

    }

    //================================================================================
    // Display the Details dialog for double-click of a Disk.
    //================================================================================
    private void mGridDisk_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Shows whatever the last UpdateValues loaded; the clicked cell is not passed to the dialog.
      mDiskDetails_O.ShowDialog();
    }

    //================================================================================
    // Display the Details dialog for double-click of a Raid.
    //================================================================================
    private void mGridRaid_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      mRaidDetails_O.ShowDialog();
    }

    //================================================================================
    // Keep track of the selected (or most recently selected) RAID.
    //================================================================================
    private void mGridRaid_SelectionChanged(object sender, EventArgs e)
    {
      DataGridViewSelectedCellCollection selectedCells = mGridRaid.SelectedCells;
      if (0 < selectedCells.Count)
      {
        // Column 0 selects RAID 1. Re-running UpdateValues repaints the disk shading for the new
        // RAID; before any server is shown, the stored server is null and nothing happens.
        mSelectedRaid_i = selectedCells[0].ColumnIndex + 1;
        this.UpdateValues(mXSrv_O);
      }
    }

    private void mButtonDiskDetails_Click(object sender, EventArgs e)
    {
      mDiskDetails_O.ShowDialog();
    }

    #endregion Control Handlers

    //================================================================================
    // Initialize the Grid for disk status or disk temperature.
    //================================================================================
    private void InitDiskGrid(DataGridView _DiskGrid_O, XsrvStrType _XsrvStrType_e)
    {
      String[] columnList;
      if (XsrvStrType.Sas == _XsrvStrType_e)
      {
        // SAS disk grids have a label column plus 24 slot columns numbered 1 to 24, one row per
        // enclosure.
        _DiskGrid_O.ColumnCount = 25;
        for (int i_i = 0; i_i < _DiskGrid_O.ColumnCount; i_i++)
        {
          _DiskGrid_O.Columns[i_i].HeaderText = (i_i == 0) ? "" : i_i.ToString();
          _DiskGrid_O.Columns[i_i].Name = "ColumnDisk" + i_i;
          _DiskGrid_O.Columns[i_i].ReadOnly = true;
          _DiskGrid_O.Columns[i_i].Width = (i_i == 0) ? 35 : 30;
          _DiskGrid_O.Columns[i_i].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        columnList = new String[_DiskGrid_O.Columns.Count];
        for (int i_i = 0; i_i < S_MaxEncl_i; i_i++)
        {
          if (i_i < 4)
          {
            int indx = 4 - i_i;
            columnList[0] = "EXT" + indx.ToString();
          }
          else
          {
            int indx = S_MaxEncl_i - i_i;
            columnList[0] = "INT" + indx.ToString();
          }
          _DiskGrid_O.Rows.Add(columnList);
        }
      }
      else
      {
        // Other storage types get a label column plus 15 disk columns, with headers from
        // S_GetDiskID for indexes 0 to 14.
        _DiskGrid_O.ColumnCount = 16;
        for (int i_i = 0; i_i < _DiskGrid_O.ColumnCount; i_i++)
        {
          _DiskGrid_O.Columns[i_i].HeaderText = (i_i == 0) ? "" : CTorbetorXsrvProperty.S_GetDiskID(i_i - 1);
          _DiskGrid_O.Columns[i_i].Name = "ColumnDisk" + i_i;
          _DiskGrid_O.Columns[i_i].ReadOnly = true;
          _DiskGrid_O.Columns[i_i].Width = (i_i == 0) ? 35 : 30;
        }

        columnList = new String[_DiskGrid_O.Columns.Count];
        _DiskGrid_O.Rows.Add(columnList);
      }
    }

    #region Auto-Generated Code
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Both the RAID and disk status grids wire CellDoubleClick to the handlers
    /// named for content double-clicks, and the temperature grid has no double-click handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_groupBoxGeneral = new System.Windows.Forms.GroupBox();
      this.mLabelStrTypeValue = new System.Windows.Forms.Label();
      this.mLabelStrType = new System.Windows.Forms.Label();
      this.mLabelRaidTypeValue = new System.Windows.Forms.Label();
      this.mLabelRaidType = new System.Windows.Forms.Label();
      this.m_LabelNomCapValue = new System.Windows.Forms.Label();
      this.m_LabelNomCap = new System.Windows.Forms.Label();
      this.m_labelRemCapValue = new System.Windows.Forms.Label();
      this.m_labelRemainCap = new System.Windows.Forms.Label();
      this.mGroupBoxRaid = new System.Windows.Forms.GroupBox();
      this.mGridRaid = new System.Windows.Forms.DataGridView();
      this.mGroupBoxDiskStatus = new System.Windows.Forms.GroupBox();
      this.mGridDiskStatus = new System.Windows.Forms.DataGridView();
      this.mButtonDiskDetails = new System.Windows.Forms.Button();
      this.mGroupBoxArrays = new System.Windows.Forms.GroupBox();
      this.mGridArrays = new System.Windows.Forms.DataGridView();
      this.ColumnArrayHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnExtPsu = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnExtFans = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnExtThermal = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.mGroupBoxDiskTemp = new System.Windows.Forms.GroupBox();
      this.mGridDiskTemp = new System.Windows.Forms.DataGridView();
      this.m_groupBoxGeneral.SuspendLayout();
      this.mGroupBoxRaid.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mGridRaid)).BeginInit();
      this.mGroupBoxDiskStatus.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mGridDiskStatus)).BeginInit();
      this.mGroupBoxArrays.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mGridArrays)).BeginInit();
      this.mGroupBoxDiskTemp.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mGridDiskTemp)).BeginInit();
      this.SuspendLayout();
      // 
      // m_groupBoxGeneral
      // 
      this.m_groupBoxGeneral.Controls.Add(this.mLabelStrTypeValue);
      this.m_groupBoxGeneral.Controls.Add(this.mLabelStrType);
      this.m_groupBoxGeneral.Controls.Add(this.mLabelRaidTypeValue);
      this.m_groupBoxGeneral.Controls.Add(this.mLabelRaidType);
      this.m_groupBoxGeneral.Controls.Add(this.m_LabelNomCapValue);
      this.m_groupBoxGeneral.Controls.Add(this.m_LabelNomCap);
      this.m_groupBoxGeneral.Controls.Add(this.m_labelRemCapValue);
      this.m_groupBoxGeneral.Controls.Add(this.m_labelRemainCap);
      this.m_groupBoxGeneral.Location = new System.Drawing.Point(9, 3);
      this.m_groupBoxGeneral.Name = "m_groupBoxGeneral";
      this.m_groupBoxGeneral.Size = new System.Drawing.Size(487, 79);
      this.m_groupBoxGeneral.TabIndex = 17;
      this.m_groupBoxGeneral.TabStop = false;
      this.m_groupBoxGeneral.Text = "General";
      // 
      // mLabelStrTypeValue
      // 
      this.mLabelStrTypeValue.AutoSize = true;
      this.mLabelStrTypeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      // Mono: measured by TextRenderer, an AutoSize label leaves out its 3D border and then draws
      // no text in its 15-pixel box; measured as GDI+ text it is sized to fit.
      this.mLabelStrTypeValue.UseCompatibleTextRendering = true;
      this.mLabelStrTypeValue.Location = new System.Drawing.Point(347, 16);
      this.mLabelStrTypeValue.MinimumSize = new System.Drawing.Size(100, 15);
      this.mLabelStrTypeValue.Name = "mLabelStrTypeValue";
      this.mLabelStrTypeValue.Size = new System.Drawing.Size(100, 15);
      this.mLabelStrTypeValue.TabIndex = 9;
      this.mLabelStrTypeValue.Text = "Unknown";
      // 
      // mLabelStrType
      // 
      this.mLabelStrType.AutoSize = true;
      this.mLabelStrType.Location = new System.Drawing.Point(245, 16);
      this.mLabelStrType.Name = "mLabelStrType";
      this.mLabelStrType.Size = new System.Drawing.Size(70, 13);
      this.mLabelStrType.TabIndex = 8;
      this.mLabelStrType.Text = "Storage type:";
      // 
      // mLabelRaidTypeValue
      // 
      this.mLabelRaidTypeValue.AutoSize = true;
      this.mLabelRaidTypeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.mLabelRaidTypeValue.UseCompatibleTextRendering = true;
      this.mLabelRaidTypeValue.Location = new System.Drawing.Point(347, 43);
      this.mLabelRaidTypeValue.MinimumSize = new System.Drawing.Size(100, 15);
      this.mLabelRaidTypeValue.Name = "mLabelRaidTypeValue";
      this.mLabelRaidTypeValue.Size = new System.Drawing.Size(100, 15);
      this.mLabelRaidTypeValue.TabIndex = 7;
      this.mLabelRaidTypeValue.Text = "Unknown";
      // 
      // mLabelRaidType
      // 
      this.mLabelRaidType.AutoSize = true;
      this.mLabelRaidType.Location = new System.Drawing.Point(245, 45);
      this.mLabelRaidType.Name = "mLabelRaidType";
      this.mLabelRaidType.Size = new System.Drawing.Size(59, 13);
      this.mLabelRaidType.TabIndex = 6;
      this.mLabelRaidType.Text = "RAID type:";
      // 
      // m_LabelNomCapValue
      // 
      this.m_LabelNomCapValue.AutoSize = true;
      this.m_LabelNomCapValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_LabelNomCapValue.UseCompatibleTextRendering = true;
      this.m_LabelNomCapValue.Location = new System.Drawing.Point(121, 45);
      this.m_LabelNomCapValue.MinimumSize = new System.Drawing.Size(100, 15);
      this.m_LabelNomCapValue.Name = "m_LabelNomCapValue";
      this.m_LabelNomCapValue.Size = new System.Drawing.Size(100, 15);
      this.m_LabelNomCapValue.TabIndex = 5;
      this.m_LabelNomCapValue.Text = "Unknown";
      // 
      // m_LabelNomCap
      // 
      this.m_LabelNomCap.AutoSize = true;
      this.m_LabelNomCap.Location = new System.Drawing.Point(11, 45);
      this.m_LabelNomCap.Name = "m_LabelNomCap";
      this.m_LabelNomCap.Size = new System.Drawing.Size(92, 13);
      this.m_LabelNomCap.TabIndex = 4;
      this.m_LabelNomCap.Text = "Nominal Capacity:";
      this.m_LabelNomCap.Click += new System.EventHandler(this.m_LabelNomCap_Click);
      // 
      // m_labelRemCapValue
      // 
      this.m_labelRemCapValue.AutoSize = true;
      this.m_labelRemCapValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_labelRemCapValue.UseCompatibleTextRendering = true;
      this.m_labelRemCapValue.Location = new System.Drawing.Point(121, 20);
      this.m_labelRemCapValue.MinimumSize = new System.Drawing.Size(100, 15);
      this.m_labelRemCapValue.Name = "m_labelRemCapValue";
      this.m_labelRemCapValue.Size = new System.Drawing.Size(100, 15);
      this.m_labelRemCapValue.TabIndex = 1;
      this.m_labelRemCapValue.Text = "Unknown";
      // 
      // m_labelRemainCap
      // 
      this.m_labelRemainCap.AutoSize = true;
      this.m_labelRemainCap.Location = new System.Drawing.Point(11, 20);
      this.m_labelRemainCap.Name = "m_labelRemainCap";
      this.m_labelRemainCap.Size = new System.Drawing.Size(104, 13);
      this.m_labelRemainCap.TabIndex = 0;
      this.m_labelRemainCap.Text = "Remaining Capacity:";
      // 
      // mGroupBoxRaid
      // 
      this.mGroupBoxRaid.Controls.Add(this.mGridRaid);
      this.mGroupBoxRaid.Location = new System.Drawing.Point(9, 88);
      this.mGroupBoxRaid.Name = "mGroupBoxRaid";
      this.mGroupBoxRaid.Size = new System.Drawing.Size(487, 66);
      this.mGroupBoxRaid.TabIndex = 18;
      this.mGroupBoxRaid.TabStop = false;
      this.mGroupBoxRaid.Text = "RAID";
      // 
      // mGridRaid
      // 
      this.mGridRaid.AllowUserToAddRows = false;
      this.mGridRaid.AllowUserToDeleteRows = false;
      this.mGridRaid.AllowUserToResizeRows = false;
      this.mGridRaid.BackgroundColor = System.Drawing.SystemColors.Control;
      this.mGridRaid.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.mGridRaid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.mGridRaid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGridRaid.Location = new System.Drawing.Point(3, 16);
      this.mGridRaid.MultiSelect = false;
      this.mGridRaid.Name = "mGridRaid";
      this.mGridRaid.ReadOnly = true;
      this.mGridRaid.RowHeadersVisible = false;
      this.mGridRaid.Size = new System.Drawing.Size(481, 47);
      this.mGridRaid.TabIndex = 0;
      this.mGridRaid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridRaid_CellContentDoubleClick);
      this.mGridRaid.SelectionChanged += new System.EventHandler(this.mGridRaid_SelectionChanged);
      // 
      // mGroupBoxDiskStatus
      // 
      this.mGroupBoxDiskStatus.Controls.Add(this.mGridDiskStatus);
      this.mGroupBoxDiskStatus.Location = new System.Drawing.Point(9, 160);
      this.mGroupBoxDiskStatus.Name = "mGroupBoxDiskStatus";
      this.mGroupBoxDiskStatus.Size = new System.Drawing.Size(769, 157);
      this.mGroupBoxDiskStatus.TabIndex = 19;
      this.mGroupBoxDiskStatus.TabStop = false;
      this.mGroupBoxDiskStatus.Text = "Disk status";
      // 
      // mGridDiskStatus
      // 
      this.mGridDiskStatus.AllowUserToAddRows = false;
      this.mGridDiskStatus.AllowUserToDeleteRows = false;
      this.mGridDiskStatus.BackgroundColor = System.Drawing.SystemColors.Control;
      this.mGridDiskStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.mGridDiskStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.mGridDiskStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGridDiskStatus.Location = new System.Drawing.Point(3, 16);
      this.mGridDiskStatus.Name = "mGridDiskStatus";
      this.mGridDiskStatus.ReadOnly = true;
      this.mGridDiskStatus.RowHeadersVisible = false;
      this.mGridDiskStatus.Size = new System.Drawing.Size(763, 138);
      this.mGridDiskStatus.TabIndex = 0;
      this.mGridDiskStatus.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridDisk_CellContentDoubleClick);
      // 
      // mButtonDiskDetails
      // 
      this.mButtonDiskDetails.Location = new System.Drawing.Point(9, 486);
      this.mButtonDiskDetails.Name = "mButtonDiskDetails";
      this.mButtonDiskDetails.Size = new System.Drawing.Size(100, 23);
      this.mButtonDiskDetails.TabIndex = 2;
      this.mButtonDiskDetails.Text = "Disk Details...";
      this.mButtonDiskDetails.UseVisualStyleBackColor = true;
      this.mButtonDiskDetails.Click += new System.EventHandler(this.mButtonDiskDetails_Click);
      // 
      // mGroupBoxArrays
      // 
      this.mGroupBoxArrays.Controls.Add(this.mGridArrays);
      this.mGroupBoxArrays.Location = new System.Drawing.Point(502, 3);
      this.mGroupBoxArrays.Name = "mGroupBoxArrays";
      this.mGroupBoxArrays.Size = new System.Drawing.Size(276, 151);
      this.mGroupBoxArrays.TabIndex = 20;
      this.mGroupBoxArrays.TabStop = false;
      this.mGroupBoxArrays.Text = "Arrays";
      // 
      // mGridArrays
      // 
      this.mGridArrays.AllowUserToAddRows = false;
      this.mGridArrays.AllowUserToDeleteRows = false;
      this.mGridArrays.BackgroundColor = System.Drawing.SystemColors.Control;
      this.mGridArrays.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.mGridArrays.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.mGridArrays.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnArrayHeader,
            this.ColumnExtPsu,
            this.ColumnExtFans,
            this.ColumnExtThermal});
      this.mGridArrays.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGridArrays.Location = new System.Drawing.Point(3, 16);
      this.mGridArrays.Name = "mGridArrays";
      this.mGridArrays.ReadOnly = true;
      this.mGridArrays.RowHeadersVisible = false;
      this.mGridArrays.Size = new System.Drawing.Size(270, 132);
      this.mGridArrays.TabIndex = 0;
      // 
      // ColumnArrayHeader
      // 
      this.ColumnArrayHeader.HeaderText = "";
      this.ColumnArrayHeader.Name = "ColumnArrayHeader";
      this.ColumnArrayHeader.ReadOnly = true;
      this.ColumnArrayHeader.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnArrayHeader.Width = 35;
      // 
      // ColumnExtPsu
      // 
      this.ColumnExtPsu.HeaderText = "PSU";
      this.ColumnExtPsu.Name = "ColumnExtPsu";
      this.ColumnExtPsu.ReadOnly = true;
      this.ColumnExtPsu.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnExtPsu.Width = 40;
      // 
      // ColumnExtFans
      // 
      this.ColumnExtFans.HeaderText = "Fans";
      this.ColumnExtFans.Name = "ColumnExtFans";
      this.ColumnExtFans.ReadOnly = true;
      this.ColumnExtFans.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnExtFans.Width = 90;
      // 
      // ColumnExtThermal
      // 
      this.ColumnExtThermal.HeaderText = "Thermal";
      this.ColumnExtThermal.Name = "ColumnExtThermal";
      this.ColumnExtThermal.ReadOnly = true;
      this.ColumnExtThermal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // mGroupBoxDiskTemp
      // 
      this.mGroupBoxDiskTemp.Controls.Add(this.mGridDiskTemp);
      this.mGroupBoxDiskTemp.Location = new System.Drawing.Point(9, 323);
      this.mGroupBoxDiskTemp.Name = "mGroupBoxDiskTemp";
      this.mGroupBoxDiskTemp.Size = new System.Drawing.Size(769, 157);
      this.mGroupBoxDiskTemp.TabIndex = 20;
      this.mGroupBoxDiskTemp.TabStop = false;
      this.mGroupBoxDiskTemp.Text = "Disk temperature";
      // 
      // mGridDiskTemp
      // 
      this.mGridDiskTemp.AllowUserToAddRows = false;
      this.mGridDiskTemp.AllowUserToDeleteRows = false;
      this.mGridDiskTemp.BackgroundColor = System.Drawing.SystemColors.Control;
      this.mGridDiskTemp.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.mGridDiskTemp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.mGridDiskTemp.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGridDiskTemp.Location = new System.Drawing.Point(3, 16);
      this.mGridDiskTemp.Name = "mGridDiskTemp";
      this.mGridDiskTemp.ReadOnly = true;
      this.mGridDiskTemp.RowHeadersVisible = false;
      this.mGridDiskTemp.Size = new System.Drawing.Size(763, 138);
      this.mGridDiskTemp.TabIndex = 0;
      // 
      // CServerStorage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.mGroupBoxDiskTemp);
      this.Controls.Add(this.mButtonDiskDetails);
      this.Controls.Add(this.mGroupBoxArrays);
      this.Controls.Add(this.mGroupBoxDiskStatus);
      this.Controls.Add(this.mGroupBoxRaid);
      this.Controls.Add(this.m_groupBoxGeneral);
      this.MinimumSize = new System.Drawing.Size(787, 519);
      this.Name = "CServerStorage";
      this.Size = new System.Drawing.Size(787, 519);
      this.m_groupBoxGeneral.ResumeLayout(false);
      this.m_groupBoxGeneral.PerformLayout();
      this.mGroupBoxRaid.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mGridRaid)).EndInit();
      this.mGroupBoxDiskStatus.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mGridDiskStatus)).EndInit();
      this.mGroupBoxArrays.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mGridArrays)).EndInit();
      this.mGroupBoxDiskTemp.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mGridDiskTemp)).EndInit();
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox m_groupBoxGeneral;
    private System.Windows.Forms.Label m_LabelNomCapValue;
    private System.Windows.Forms.Label m_LabelNomCap;
    private System.Windows.Forms.Label m_labelRemCapValue;
    private System.Windows.Forms.Label m_labelRemainCap;
    private System.Windows.Forms.GroupBox mGroupBoxRaid;
    private System.Windows.Forms.DataGridView mGridRaid;
    private System.Windows.Forms.GroupBox mGroupBoxDiskStatus;
    private System.Windows.Forms.DataGridView mGridDiskStatus;
    private System.Windows.Forms.GroupBox mGroupBoxArrays;
    private System.Windows.Forms.DataGridView mGridArrays;
    private System.Windows.Forms.Label mLabelRaidTypeValue;
    private System.Windows.Forms.Label mLabelRaidType;
    private System.Windows.Forms.Label mLabelStrTypeValue;
    private System.Windows.Forms.Label mLabelStrType;
    private DataGridViewTextBoxColumn ColumnArrayHeader;
    private DataGridViewTextBoxColumn ColumnExtPsu;
    private DataGridViewTextBoxColumn ColumnExtFans;
    private DataGridViewTextBoxColumn ColumnExtThermal;
    private System.Windows.Forms.Button mButtonDiskDetails;
    private System.Windows.Forms.GroupBox mGroupBoxDiskTemp;
    private System.Windows.Forms.DataGridView mGridDiskTemp;
    #endregion
  }
}
