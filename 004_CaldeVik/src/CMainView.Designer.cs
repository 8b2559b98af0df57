namespace CaldeVik
{
    partial class CMainView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMainView));
            this.m_BgWorkerPolling = new System.ComponentModel.BackgroundWorker();
            this.m_statusStrip = new System.Windows.Forms.StatusStrip();
            this.m_toolStripPollingStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_menuStrip = new System.Windows.Forms.MenuStrip();
            this.m_toolStripMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuOrganizeColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuInstallation = new System.Windows.Forms.ToolStripMenuItem();
            this.mInstallVersionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mRemoveInstalledVersionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keywordFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuDiscover = new System.Windows.Forms.ToolStripMenuItem();
            this.trapConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuStartMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuStopMonitoring = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mUserManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_panelCapacity = new System.Windows.Forms.Panel();
            this.m_labelUsedCapacity = new System.Windows.Forms.Label();
            this.m_PieChartCtrl = new System.Drawing.PieChart.PieChartControl();
            this.m_labelRemCapacityValue = new System.Windows.Forms.Label();
            this.m_labelRemCapacity = new System.Windows.Forms.Label();
            this.m_labelUsedCapacityValue = new System.Windows.Forms.Label();
            this.m_splitContainerSecondary = new System.Windows.Forms.SplitContainer();
            this.m_XNetTreeView = new CXNetTreeClass();
            this.m_SwitchContainerCtrl = new CaldeVik.CSwitchContainerCtrl();
            this.m_AlertViewCtrl = new CaldeVik.CAlertViewCtrl();
            this.m_statusStrip.SuspendLayout();
            this.m_menuStrip.SuspendLayout();
            this.m_splitContainerMain.Panel1.SuspendLayout();
            this.m_splitContainerMain.Panel2.SuspendLayout();
            this.m_splitContainerMain.SuspendLayout();
            this.m_panelCapacity.SuspendLayout();
            this.m_splitContainerSecondary.Panel1.SuspendLayout();
            this.m_splitContainerSecondary.Panel2.SuspendLayout();
            this.m_splitContainerSecondary.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BgWorkerPolling
            // 
            this.m_BgWorkerPolling.WorkerReportsProgress = true;
            this.m_BgWorkerPolling.WorkerSupportsCancellation = true;
            // 
            // m_statusStrip
            // 
            this.m_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripPollingStatus});
            this.m_statusStrip.Location = new System.Drawing.Point(0, 583);
            this.m_statusStrip.Name = "m_statusStrip";
            this.m_statusStrip.Size = new System.Drawing.Size(886, 22);
            this.m_statusStrip.TabIndex = 0;
            this.m_statusStrip.Text = "statusStrip1";
            // 
            // m_toolStripPollingStatus
            // 
            this.m_toolStripPollingStatus.Name = "m_toolStripPollingStatus";
            this.m_toolStripPollingStatus.Size = new System.Drawing.Size(94, 17);
            this.m_toolStripPollingStatus.Text = "Polling not started";
            // 
            // m_menuStrip
            // 
            this.m_menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuFile,
            this.m_toolStripMenuTools,
            this.m_toolStripMenuMonitoring,
            this.helpToolStripMenuItem});
            this.m_menuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_menuStrip.Name = "m_menuStrip";
            this.m_menuStrip.Size = new System.Drawing.Size(886, 24);
            this.m_menuStrip.TabIndex = 1;
            this.m_menuStrip.Text = "menuStrip1";
            // 
            // m_toolStripMenuFile
            // 
            this.m_toolStripMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuFileNew,
            this.m_toolStripMenuOpen,
            this.m_toolStripMenuSave,
            this.m_toolStripMenuSaveAs,
            this.m_toolStripMenuExit});
            this.m_toolStripMenuFile.Name = "m_toolStripMenuFile";
            this.m_toolStripMenuFile.Size = new System.Drawing.Size(35, 20);
            this.m_toolStripMenuFile.Text = "File";
            // 
            // m_toolStripMenuFileNew
            // 
            this.m_toolStripMenuFileNew.Name = "m_toolStripMenuFileNew";
            this.m_toolStripMenuFileNew.Size = new System.Drawing.Size(135, 22);
            this.m_toolStripMenuFileNew.Text = "New";
            this.m_toolStripMenuFileNew.Click += new System.EventHandler(this.FileNewMenuItem_Click);
            // 
            // m_toolStripMenuOpen
            // 
            this.m_toolStripMenuOpen.Name = "m_toolStripMenuOpen";
            this.m_toolStripMenuOpen.Size = new System.Drawing.Size(135, 22);
            this.m_toolStripMenuOpen.Text = "Open...";
            this.m_toolStripMenuOpen.Click += new System.EventHandler(this.FileOpenMenuItem_Click);
            // 
            // m_toolStripMenuSave
            // 
            this.m_toolStripMenuSave.Name = "m_toolStripMenuSave";
            this.m_toolStripMenuSave.Size = new System.Drawing.Size(135, 22);
            this.m_toolStripMenuSave.Text = "Save";
            this.m_toolStripMenuSave.Click += new System.EventHandler(this.FileSaveMenuItem_Click);
            // 
            // m_toolStripMenuSaveAs
            // 
            this.m_toolStripMenuSaveAs.Name = "m_toolStripMenuSaveAs";
            this.m_toolStripMenuSaveAs.Size = new System.Drawing.Size(135, 22);
            this.m_toolStripMenuSaveAs.Text = "Save as...";
            this.m_toolStripMenuSaveAs.Click += new System.EventHandler(this.FileSaveAsMenuItem_Click);
            // 
            // m_toolStripMenuExit
            // 
            this.m_toolStripMenuExit.Name = "m_toolStripMenuExit";
            this.m_toolStripMenuExit.Size = new System.Drawing.Size(135, 22);
            this.m_toolStripMenuExit.Text = "Exit";
            this.m_toolStripMenuExit.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // m_toolStripMenuTools
            // 
            this.m_toolStripMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuSettings,
            this.m_toolStripMenuOrganizeColumns,
            this.m_toolStripMenuInstallation,
            this.m_toolStripMenuDiscover,
            this.trapConfigurationToolStripMenuItem});
            this.m_toolStripMenuTools.Name = "m_toolStripMenuTools";
            this.m_toolStripMenuTools.Size = new System.Drawing.Size(44, 20);
            this.m_toolStripMenuTools.Text = "Tools";
            // 
            // m_toolStripMenuSettings
            // 
            this.m_toolStripMenuSettings.Name = "m_toolStripMenuSettings";
            this.m_toolStripMenuSettings.Size = new System.Drawing.Size(175, 22);
            this.m_toolStripMenuSettings.Text = "Settings...";
            this.m_toolStripMenuSettings.Click += new System.EventHandler(this.SettingsMenuItem_Click);
            // 
            // m_toolStripMenuOrganizeColumns
            // 
            this.m_toolStripMenuOrganizeColumns.Name = "m_toolStripMenuOrganizeColumns";
            this.m_toolStripMenuOrganizeColumns.Size = new System.Drawing.Size(175, 22);
            this.m_toolStripMenuOrganizeColumns.Text = "Organize Columns";
            this.m_toolStripMenuOrganizeColumns.Click += new System.EventHandler(this.OrganizeColumnsMenuItem_Click);
            // 
            // m_toolStripMenuInstallation
            // 
            this.m_toolStripMenuInstallation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInstallVersionsToolStripMenuItem,
            this.mRemoveInstalledVersionsToolStripMenuItem,
            this.keywordFilesToolStripMenuItem});
            this.m_toolStripMenuInstallation.Name = "m_toolStripMenuInstallation";
            this.m_toolStripMenuInstallation.Size = new System.Drawing.Size(175, 22);
            this.m_toolStripMenuInstallation.Text = "Server";
            // 
            // mInstallVersionsToolStripMenuItem
            // 
            this.mInstallVersionsToolStripMenuItem.Name = "mInstallVersionsToolStripMenuItem";
            this.mInstallVersionsToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.mInstallVersionsToolStripMenuItem.Text = "Install versions";
            this.mInstallVersionsToolStripMenuItem.Click += new System.EventHandler(this.InstallationMenuItem_Click);
            // 
            // mRemoveInstalledVersionsToolStripMenuItem
            // 
            this.mRemoveInstalledVersionsToolStripMenuItem.Name = "mRemoveInstalledVersionsToolStripMenuItem";
            this.mRemoveInstalledVersionsToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.mRemoveInstalledVersionsToolStripMenuItem.Text = "Remove installed versions";
            this.mRemoveInstalledVersionsToolStripMenuItem.Click += new System.EventHandler(this.RemoveInstalledVersionMenuItem_Click);
            // 
            // keywordFilesToolStripMenuItem
            // 
            this.keywordFilesToolStripMenuItem.Name = "keywordFilesToolStripMenuItem";
            this.keywordFilesToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.keywordFilesToolStripMenuItem.Text = "Keyword files";
            this.keywordFilesToolStripMenuItem.Click += new System.EventHandler(this.keywordFilesToolStripMenuItem_Click);
            // 
            // m_toolStripMenuDiscover
            // 
            this.m_toolStripMenuDiscover.Name = "m_toolStripMenuDiscover";
            this.m_toolStripMenuDiscover.Size = new System.Drawing.Size(175, 22);
            this.m_toolStripMenuDiscover.Text = "Discover...";
            this.m_toolStripMenuDiscover.Click += new System.EventHandler(this.DiscoverMenuItem_Click);
            // 
            // trapConfigurationToolStripMenuItem
            // 
            this.trapConfigurationToolStripMenuItem.Name = "trapConfigurationToolStripMenuItem";
            this.trapConfigurationToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.trapConfigurationToolStripMenuItem.Text = "Trap Configuration";
            this.trapConfigurationToolStripMenuItem.Click += new System.EventHandler(this.trapConfigurationToolStripMenuItem_Click);
            // 
            // m_toolStripMenuMonitoring
            // 
            this.m_toolStripMenuMonitoring.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuStartMonitoring,
            this.m_toolStripMenuStopMonitoring});
            this.m_toolStripMenuMonitoring.Name = "m_toolStripMenuMonitoring";
            this.m_toolStripMenuMonitoring.Size = new System.Drawing.Size(241, 263);
            this.m_toolStripMenuMonitoring.Text = "Monitoring";
            // 
            // m_toolStripMenuStartMonitoring
            // 
            this.m_toolStripMenuStartMonitoring.Name = "m_toolStripMenuStartMonitoring";
            this.m_toolStripMenuStartMonitoring.Size = new System.Drawing.Size(109, 22);
            this.m_toolStripMenuStartMonitoring.Text = "Start";
            this.m_toolStripMenuStartMonitoring.Click += new System.EventHandler(this.StartPollingMenuItem_Click);
            // 
            // m_toolStripMenuStopMonitoring
            // 
            this.m_toolStripMenuStopMonitoring.Enabled = false;
            this.m_toolStripMenuStopMonitoring.Name = "m_toolStripMenuStopMonitoring";
            this.m_toolStripMenuStopMonitoring.Size = new System.Drawing.Size(109, 22);
            this.m_toolStripMenuStopMonitoring.Text = "Stop";
            this.m_toolStripMenuStopMonitoring.Click += new System.EventHandler(this.StopPollingMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mUserManualToolStripMenuItem,
            this.mAboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // mUserManualToolStripMenuItem
            // 
            this.mUserManualToolStripMenuItem.Name = "mUserManualToolStripMenuItem";
            this.mUserManualToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.mUserManualToolStripMenuItem.Text = "User Manual...";
            this.mUserManualToolStripMenuItem.Click += new System.EventHandler(this.mUserManualToolStripMenuItem_Click);
            // 
            // mAboutToolStripMenuItem
            // 
            this.mAboutToolStripMenuItem.Name = "mAboutToolStripMenuItem";
            this.mAboutToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.mAboutToolStripMenuItem.Text = "About...";
            this.mAboutToolStripMenuItem.Click += new System.EventHandler(this.mAboutToolStripMenuItem_Click);
            // 
            // m_splitContainerMain
            // 
            this.m_splitContainerMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerMain.Location = new System.Drawing.Point(0, 24);
            this.m_splitContainerMain.Name = "m_splitContainerMain";
            // 
            // m_splitContainerMain.Panel1
            // 
            this.m_splitContainerMain.Panel1.Controls.Add(this.m_XNetTreeView);
            this.m_splitContainerMain.Panel1.Controls.Add(this.m_panelCapacity);
            // 
            // m_splitContainerMain.Panel2
            // 
            this.m_splitContainerMain.Panel2.Controls.Add(this.m_splitContainerSecondary);
            this.m_splitContainerMain.Size = new System.Drawing.Size(886, 559);
            this.m_splitContainerMain.SplitterDistance = 193;
            this.m_splitContainerMain.TabIndex = 2;
            // 
            // m_ImageList
            // 
            for (int i = 0; i < 48; i++) this.m_ImageList.Images.Add((System.Drawing.Image)resources.GetObject("m_ImageList.Image" + i));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Status_Gray.png");
            this.m_ImageList.Images.SetKeyName(1, "Status_Green.png");
            this.m_ImageList.Images.SetKeyName(2, "Status_Orange.png");
            this.m_ImageList.Images.SetKeyName(3, "Status_Red.png");
            this.m_ImageList.Images.SetKeyName(4, "GX.png");
            this.m_ImageList.Images.SetKeyName(5, "GX_Gray.png");
            this.m_ImageList.Images.SetKeyName(6, "GX_Green.png");
            this.m_ImageList.Images.SetKeyName(7, "GX_Red.png");
            this.m_ImageList.Images.SetKeyName(8, "IPD.png");
            this.m_ImageList.Images.SetKeyName(9, "IPD_Gray.png");
            this.m_ImageList.Images.SetKeyName(10, "IPD_Green.png");
            this.m_ImageList.Images.SetKeyName(11, "IPD_Red.png");
            this.m_ImageList.Images.SetKeyName(12, "Screen.png");
            this.m_ImageList.Images.SetKeyName(13, "Screen_Gray.png");
            this.m_ImageList.Images.SetKeyName(14, "Screen_Green.png");
            this.m_ImageList.Images.SetKeyName(15, "Screen_Red.png");
            this.m_ImageList.Images.SetKeyName(16, "XFile.png");
            this.m_ImageList.Images.SetKeyName(17, "XFile_Gray.png");
            this.m_ImageList.Images.SetKeyName(18, "XFile_Green.png");
            this.m_ImageList.Images.SetKeyName(19, "XFile_Red.png");
            this.m_ImageList.Images.SetKeyName(20, "XL.png");
            this.m_ImageList.Images.SetKeyName(21, "XL_Gray.png");
            this.m_ImageList.Images.SetKeyName(22, "XL_Green.png");
            this.m_ImageList.Images.SetKeyName(23, "XL_Red.png");
            this.m_ImageList.Images.SetKeyName(24, "XS.png");
            this.m_ImageList.Images.SetKeyName(25, "XS_Gray.png");
            this.m_ImageList.Images.SetKeyName(26, "XS_Green.png");
            this.m_ImageList.Images.SetKeyName(27, "XS_Red.png");
            this.m_ImageList.Images.SetKeyName(28, "XSNano.png");
            this.m_ImageList.Images.SetKeyName(29, "XSNano_Gray.png");
            this.m_ImageList.Images.SetKeyName(30, "XSNano_Green.png");
            this.m_ImageList.Images.SetKeyName(31, "XSNano_Red.png");
            this.m_ImageList.Images.SetKeyName(32, "XT2plus.png");
            this.m_ImageList.Images.SetKeyName(33, "XT2plus_Gray.png");
            this.m_ImageList.Images.SetKeyName(34, "XT2plus_Green.png");
            this.m_ImageList.Images.SetKeyName(35, "XT2plus_Red.png");
            this.m_ImageList.Images.SetKeyName(36, "XT_4U6U.png");
            this.m_ImageList.Images.SetKeyName(37, "XT_4U6U_Gray.png");
            this.m_ImageList.Images.SetKeyName(38, "XT_4U6U_Green.png");
            this.m_ImageList.Images.SetKeyName(39, "XT_4U6U_Red.png");
            this.m_ImageList.Images.SetKeyName(40, "XT_Nano.png");
            this.m_ImageList.Images.SetKeyName(41, "XT_Nano_Gray.png");
            this.m_ImageList.Images.SetKeyName(42, "XT_Nano_Green.png");
            this.m_ImageList.Images.SetKeyName(43, "XT_Nano_Red.png");
            this.m_ImageList.Images.SetKeyName(44, "XT_NeXT.png");
            this.m_ImageList.Images.SetKeyName(45, "XT_NeXt_Gray.png");
            this.m_ImageList.Images.SetKeyName(46, "XT_NeXt_Green.png");
            this.m_ImageList.Images.SetKeyName(47, "XT_NeXt_Red.png");    
            // 
            // m_panelCapacity
            // 
            this.m_panelCapacity.Controls.Add(this.m_labelUsedCapacity);
            this.m_panelCapacity.Controls.Add(this.m_PieChartCtrl);
            this.m_panelCapacity.Controls.Add(this.m_labelRemCapacityValue);
            this.m_panelCapacity.Controls.Add(this.m_labelRemCapacity);
            this.m_panelCapacity.Controls.Add(this.m_labelUsedCapacityValue);
            this.m_panelCapacity.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelCapacity.Location = new System.Drawing.Point(0, 363);
            this.m_panelCapacity.Name = "m_panelCapacity";
            this.m_panelCapacity.Size = new System.Drawing.Size(189, 192);
            this.m_panelCapacity.TabIndex = 6;
            // 
            // m_labelUsedCapacity
            // 
            this.m_labelUsedCapacity.AutoSize = true;
            this.m_labelUsedCapacity.Location = new System.Drawing.Point(6, 10);
            this.m_labelUsedCapacity.Name = "m_labelUsedCapacity";
            this.m_labelUsedCapacity.Size = new System.Drawing.Size(79, 13);
            this.m_labelUsedCapacity.TabIndex = 2;
            this.m_labelUsedCapacity.Text = "Used Capacity:";
            // 
            // m_PieChartCtrl
            // 
            this.m_PieChartCtrl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_PieChartCtrl.Location = new System.Drawing.Point(0, 67);
            this.m_PieChartCtrl.Name = "m_PieChartCtrl";
            this.m_PieChartCtrl.Size = new System.Drawing.Size(189, 125);
            this.m_PieChartCtrl.TabIndex = 1;
            this.m_PieChartCtrl.ToolTips = null;
            // 
            // m_labelRemCapacityValue
            // 
            this.m_labelRemCapacityValue.AutoSize = true;
            this.m_labelRemCapacityValue.Location = new System.Drawing.Point(92, 38);
            this.m_labelRemCapacityValue.Name = "m_labelRemCapacityValue";
            this.m_labelRemCapacityValue.Size = new System.Drawing.Size(53, 13);
            this.m_labelRemCapacityValue.TabIndex = 5;
            this.m_labelRemCapacityValue.Text = "Unknown";
            // 
            // m_labelRemCapacity
            // 
            this.m_labelRemCapacity.AutoSize = true;
            this.m_labelRemCapacity.Location = new System.Drawing.Point(6, 38);
            this.m_labelRemCapacity.Name = "m_labelRemCapacity";
            this.m_labelRemCapacity.Size = new System.Drawing.Size(79, 13);
            this.m_labelRemCapacity.TabIndex = 3;
            this.m_labelRemCapacity.Text = "Rem. Capacity:";
            // 
            // m_labelUsedCapacityValue
            // 
            this.m_labelUsedCapacityValue.AutoSize = true;
            this.m_labelUsedCapacityValue.Location = new System.Drawing.Point(92, 10);
            this.m_labelUsedCapacityValue.Name = "m_labelUsedCapacityValue";
            this.m_labelUsedCapacityValue.Size = new System.Drawing.Size(53, 13);
            this.m_labelUsedCapacityValue.TabIndex = 4;
            this.m_labelUsedCapacityValue.Text = "Unknown";
            // 
            // m_splitContainerSecondary
            // 
            this.m_splitContainerSecondary.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_splitContainerSecondary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerSecondary.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainerSecondary.Name = "m_splitContainerSecondary";
            this.m_splitContainerSecondary.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainerSecondary.Panel1
            // 
            this.m_splitContainerSecondary.Panel1.Controls.Add(this.m_SwitchContainerCtrl);
            // 
            // m_splitContainerSecondary.Panel2
            // 
            this.m_splitContainerSecondary.Panel2.Controls.Add(this.m_AlertViewCtrl);
            this.m_splitContainerSecondary.Size = new System.Drawing.Size(689, 559);
            this.m_splitContainerSecondary.SplitterDistance = 408;
            this.m_splitContainerSecondary.TabIndex = 0;
            // 
            // m_XNetTreeView
            // 
            this.m_XNetTreeView.AllowDrop = true;
            this.m_XNetTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_XNetTreeView.HideSelection = false;
            this.m_XNetTreeView.ImageIndex = 0;
            this.m_XNetTreeView.ImageList = this.m_ImageList;
            this.m_XNetTreeView.Location = new System.Drawing.Point(0, 0);
            this.m_XNetTreeView.Name = "m_XNetTreeView";
            this.m_XNetTreeView.SelectedImageIndex = 0;
            this.m_XNetTreeView.ShowNodeToolTips = true;
            this.m_XNetTreeView.Size = new System.Drawing.Size(189, 363);
            this.m_XNetTreeView.TabIndex = 7;
            this.m_XNetTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AfterSelect);
            // 
            // m_SwitchContainerCtrl
            // 
            this.m_SwitchContainerCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SwitchContainerCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_SwitchContainerCtrl.Name = "m_SwitchContainerCtrl";
            this.m_SwitchContainerCtrl.Size = new System.Drawing.Size(685, 404);
            this.m_SwitchContainerCtrl.TabIndex = 0;
            // 
            // m_AlertViewCtrl
            // 
            this.m_AlertViewCtrl.AutoSize = true;
            this.m_AlertViewCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AlertViewCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_AlertViewCtrl.Name = "m_AlertViewCtrl";
            this.m_AlertViewCtrl.Size = new System.Drawing.Size(685, 143);
            this.m_AlertViewCtrl.TabIndex = 0;
            // 
            // CMainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 605);
            this.Controls.Add(this.m_splitContainerMain);
            this.Controls.Add(this.m_statusStrip);
            this.Controls.Add(this.m_menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_menuStrip;
            this.Name = "CMainView";
            this.Text = "XNet Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.m_statusStrip.ResumeLayout(false);
            this.m_statusStrip.PerformLayout();
            this.m_menuStrip.ResumeLayout(false);
            this.m_menuStrip.PerformLayout();
            this.m_splitContainerMain.Panel1.ResumeLayout(false);
            this.m_splitContainerMain.Panel2.ResumeLayout(false);
            this.m_splitContainerMain.ResumeLayout(false);
            this.m_panelCapacity.ResumeLayout(false);
            this.m_panelCapacity.PerformLayout();
            this.m_splitContainerSecondary.Panel1.ResumeLayout(false);
            this.m_splitContainerSecondary.Panel2.ResumeLayout(false);
            this.m_splitContainerSecondary.Panel2.PerformLayout();
            this.m_splitContainerSecondary.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.BackgroundWorker m_BgWorkerPolling;
        private System.Windows.Forms.StatusStrip m_statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel m_toolStripPollingStatus;
        private System.Windows.Forms.MenuStrip m_menuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuFile;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuOpen;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuSave;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuSaveAs;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuExit;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuTools;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuMonitoring;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuSettings;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuOrganizeColumns;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuInstallation;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuDiscover;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuStartMonitoring;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuStopMonitoring;
        private System.Windows.Forms.SplitContainer m_splitContainerMain;
        private System.Windows.Forms.Label m_labelUsedCapacity;
        private System.Drawing.PieChart.PieChartControl m_PieChartCtrl;
        private System.Windows.Forms.Label m_labelRemCapacityValue;
        private System.Windows.Forms.Label m_labelUsedCapacityValue;
        private System.Windows.Forms.Label m_labelRemCapacity;
        private System.Windows.Forms.SplitContainer m_splitContainerSecondary;
        private CAlertViewCtrl m_AlertViewCtrl;
        private System.Windows.Forms.Panel m_panelCapacity;
        private CSwitchContainerCtrl m_SwitchContainerCtrl;
        private CXNetTreeClass m_XNetTreeView;
        private System.Windows.Forms.ImageList m_ImageList;
        private System.Windows.Forms.ToolStripMenuItem mInstallVersionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mRemoveInstalledVersionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keywordFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trapConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mUserManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mAboutToolStripMenuItem;
     }
}
