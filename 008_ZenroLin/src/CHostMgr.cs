/*
 * Manages the monitored hosts and their alerts: settings, groups and hosts come from an
 * AppSettings object, and alerts are written to and read from a CAlertsDB opened on the alerts
 * database folder. MonitorXNet runs on a BackgroundWorker thread, and while it runs m_Running_b
 * makes loading settings, adding or removing groups and resetting thresholds refuse to act. Each
 * cycle polls the hosts in turn, writes new alerts to the database, drains received SNMP traps,
 * then waits out the polling period. Progress reports pass through an auto-reset event, so the
 * consuming thread must call DataRequest after each report before the worker can send the next.
 * LoadDefaultSettings also moves files from the old folders under the program folder to the
 * per-user folders when the current configuration file is missing and an old one exists.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using ZenroLin.DataBase;
using ZenroLin.Host;

using SNMPDll;
using ZenroLin.TorbetorXserver;

namespace ZenroLin
{
    class CHostMgr : IHostMgr
    {
        /// <summary>
        /// True only while MonitorXNet runs; it is set after that method's first DataRequest and
        /// cleared after the trap listener stops.
        /// </summary>
        private bool m_Running_b;
        /// <summary>
        /// Dirty flag: UpdateDB sets it when it writes at least one alert, and SetDateInterval or
        /// GetAlerts clear it when alerts are read again, so HasDbChanged tells a reader whether
        /// its view is stale.
        /// </summary>
        private bool m_DBChanged_b;
        private CAlertsDB m_AlertsDB_O;

        private AppSettings m_appSettings;

        // Synchronization between polling thread and main thread (used to send shared data between the 2 threads)
        EventWaitHandle m_DataRequestEvent;

        public CHostMgr()
        {
            m_Running_b = false;
            m_DBChanged_b = false;
            m_AlertsDB_O = new CAlertsDB(Repository.DataBaseDirectory);
            // Starts signaled and resets itself on each successful wait, so the first
            // NotifyNewData passes at once and every later one blocks until DataRequest sets it
            // again.
            m_DataRequestEvent = new EventWaitHandle(true, EventResetMode.AutoReset);
            m_appSettings = new AppSettings();
        }

        public void Reset()
        {
            m_appSettings.ResetNetConfig();
        }

        public bool SetNetConfigFileName(string _NetConfigFileName_s)
        {
            return m_appSettings.SetNetConfigFileName(_NetConfigFileName_s);
        }
        /// <summary>
        /// Refuses while monitoring runs or when Load fails; otherwise passes each host of every
        /// group to the alerts database's InsertHost.
        /// </summary>
        public bool LoadSettings()
        {
            if (m_Running_b == true)
            {
                return false;
            }

            if (!m_appSettings.Load())
            {
                return false;
            }

            foreach (IHost IHost_O in GetHosts())
            {
                m_AlertsDB_O.InsertHost(IHost_O);
            }

            return true;
        }

        /// <summary>
        /// Migrates only when the current configuration file is missing and the old one exists,
        /// otherwise just loads. It returns false only while monitoring runs and true in every
        /// other case, whatever Load reports.
        /// </summary>
        public bool LoadDefaultSettings()
        {
            if (m_Running_b == true)
            {
                return false;
            }

            if (File.Exists(m_appSettings.CfgFilePath) == false && File.Exists(m_appSettings.DeprecatedCfgFilePath))
            {
                // Every migration step, including each caught exception, is written to this log
                // instead of being raised to the caller.
                string logFilePath = Path.Combine(Repository.XNetMonitorLogsDirectory, "Compatibility.log");

                // The old configuration files are copied before Load is called, so Load runs with
                // them already in the new folder.
                copyFiles(Repository.DeprecatedConfigDirectory, Repository.ConfigDirectory, logFilePath);

                try
                {
                    CUtility.S_ToLogFile(logFilePath, "Load configuration");
                    m_appSettings.Load();
                    CUtility.S_ToLogFile(logFilePath, "Net config file name: " + m_appSettings.NetConfigFilePath);
                    // The saved network configuration path may still point into the old folder;
                    // when a file of the same name was copied to the new folder, the setting is
                    // repointed there and the user configuration saved. Example: net.xml in the
                    // old Configuration folder becomes net.xml in the per-user Configuration
                    // folder.
                    if (m_appSettings.NetConfigFilePath != string.Empty && Path.GetDirectoryName(m_appSettings.NetConfigFilePath) == Repository.DeprecatedConfigDirectory)
                    {
                        string filePath = Path.Combine(Repository.ConfigDirectory, Path.GetFileName(m_appSettings.NetConfigFilePath));
                        if (File.Exists(filePath))
                        {
                            CUtility.S_ToLogFile(logFilePath, "Update net config file name in config.xml: new net config file name: " + filePath);
                            m_appSettings.SetNetConfigFileName(filePath);
                            m_appSettings.SaveUserConfig();
                        }
                    }
                }
                catch (Exception e)
                {
                    CUtility.S_ToLogFile(logFilePath, e.ToString());
                }

                // Each old folder is deleted after its copy attempt; the old modules folder is
                // deleted without any copy.
                deleteDir(Repository.DeprecatedConfigDirectory, logFilePath);

                deleteDir(Repository.DeprecatedModulesDirectory, logFilePath);

                copyFiles(Repository.DeprecatedDataBaseDirectory, Repository.DataBaseDirectory, logFilePath);
                deleteDir(Repository.DeprecatedDataBaseDirectory, logFilePath);

                copyFiles(Repository.DeprecatedMibsDirectory, Repository.MibsDirectory, logFilePath);
                deleteDir(Repository.DeprecatedMibsDirectory, logFilePath);
            }
            else
            {
                m_appSettings.Load();
            }
            return true;
        }
        
        public void SetSettings(object _Settings_O, string _ID_s)
        {
            m_appSettings.SetSettings(_Settings_O, _ID_s);
        }

        public Hashtable GetSettings()
        {
            return m_appSettings.GetSettings();
        }

        public object GetSetting(string _Key_s)
        {
            return m_appSettings.GetSetting(_Key_s);
        }

        public int GetNbGroups()
        {
            return m_appSettings.GetNbGroups();
        }

        public CHostGroup GetGroup(int _GroupIndex_n)
        {
            return m_appSettings.GetGroup(_GroupIndex_n);
        }

        public CHostGroup GetGroup(string _GroupName_s)
        {
            return m_appSettings.GetGroup(_GroupName_s);
        }

        public void SaveConfig()
        {
            m_appSettings.SaveUserConfig();
            m_appSettings.SaveNetworkConfig();
        }

        public bool IsNetConfigFileValid()
        {
            return m_appSettings.IsNetConfigFileValid();
        }

        public bool SetupHasChanged
        {
            get
            {
                return m_appSettings.HasChanged;
            }
        }

        /// <summary>
        /// Short-circuits: while monitoring runs, AppSettings is not touched and false is returned.
        /// </summary>
        public bool AddGroup(string _GroupName_s)
        {
            return (m_Running_b == false && m_appSettings.AddGroup(_GroupName_s));
        }

        public bool RemoveGroup(string _GroupName_s)
        {
            return (m_Running_b == false && m_appSettings.RemoveGroup(_GroupName_s));
        }

        public ArrayList HostProperties_O
        {
            get
            {
                return m_appSettings.HostProperties_O;
            }
        }
        
        /// <summary>
        /// Compares the string forms of the addresses and returns the first match in group order,
        /// or null when no host's GetIpAddress value matches.
        /// </summary>
        public IHost GetHostByIPAddress(IPAddress ipAddress)
        {
            foreach (IHost IHost_O in GetHosts())
            {
                if (IHost_O.GetIpAddress().ToString() == ipAddress.ToString())
                {
                    return IHost_O;
                }
            }
            return null;
        }

        public IHost GetHostByHostNameOrIpAddress(string _hostNameOrIpAddress_s)
        {
            IHost host = null;

            foreach (IHost hostCur in GetHosts())
            {
                if (string.Compare(hostCur.hostNameOrIpAddress, _hostNameOrIpAddress_s, true) == 0)
                {
                    host = hostCur;
                    break;
                }
            }

            if (host == null)
            {
                IPAddress ipAddress = null;
                if (IPAddress.TryParse(_hostNameOrIpAddress_s, out ipAddress))
                {
                    host = GetHostByIPAddress(ipAddress);
                }
            }
            return host;
        }

        /// <summary>
        /// Set the date interval
        /// </summary>
        /// <remarks>Retrieve all the alerts from the database</remarks>
        public void SetDateInterval(DateTime _StartDate_X, DateTime _EndDate_X)
        {
            // Reading alerts for a new interval counts as seeing the latest changes, so the dirty
            // flag is cleared first.
            m_DBChanged_b = false;
            m_AlertsDB_O.SetDateInterval(_StartDate_X, _EndDate_X);
        }

        public ArrayList GetAlerts(ArrayList _Hosts_O, CAlert.AlertCriterion_e _AlertCriterion_e)
        {
            m_DBChanged_b = false;
            return m_AlertsDB_O.GetAlerts(_Hosts_O, _AlertCriterion_e);
        }

        /// <summary>
        /// Acknowledge all the alerts that have triggered for the specified hosts
        /// </summary>
        /// <param name="_Hosts_O">The hostsfor which we want to acknowledge alert</param>
        /// <remarks>The alerts are removed from the not acknowledged section. All the changes are set to the database.</remarks>
        public void AckAlerts(ArrayList _Hosts_O)
        {
            m_AlertsDB_O.AckAlerts(_Hosts_O);
        }

        public void UpdateDB(ArrayList _Alerts_O, string _hostNameOrIpAddress_c)
        {
            // An empty list leaves both the database and the dirty flag untouched.
            if (_Alerts_O.Count > 0)
            {
                m_AlertsDB_O.Update(_Alerts_O, _hostNameOrIpAddress_c);
                m_DBChanged_b = true;
            }
        }

        public bool HasDbChanged
        {
            get
            {
                return m_DBChanged_b;
            }
        }

        /// <summary>
        /// Update the NACK alerts taking into accounts the ACK alerts
        /// </summary>
        public void UpdateNACK_Alert()
        {
            m_AlertsDB_O.UpdateNACK_Alert(GetHosts());
        }

        /// <summary>
        /// Get the number of NACK alerts for all the groups
        /// </summary>
        /// <returns>The total number of NACK alerts for all the groups</returns>
        public UInt32 GetNbNACK_Alert()
        {
            // Sums the per-group counts in an unsigned 32-bit total.
            UInt32 nbNack = 0;
            for (int i = 0; i < GetNbGroups(); ++i)
            {
                CHostGroup group = GetGroup(i);
                nbNack += group.GetNbNACK_Alert();
            }
            return nbNack;
        }

        /// <summary>
        /// Return the alert state of the system
        /// </summary>
        public AlertState GetStatus()
        {
            // A configuration with no groups at all is reported as NotResponding.
            if (GetNbGroups() == 0)
            {
                return AlertState.NotResponding;
            }

            // Combines group states by severity: NotOK outranks Warning, which outranks
            // NotResponding, which outranks OK. Example: groups OK, NotResponding, Warning move
            // the result from OK to NotResponding to Warning.
            AlertState Rslt_e = AlertState.OK;
 
            for (int i = 0; i < GetNbGroups(); ++i)
            {
                switch (GetGroup(i).GetStatus())
                {
                    case AlertState.NotOK:
                        Rslt_e = AlertState.NotOK;
                        break;
                    case AlertState.Warning:
                        if (Rslt_e == AlertState.OK || Rslt_e == AlertState.NotResponding)
                        {
                            Rslt_e = AlertState.Warning;
                        }
                        break;
                    case AlertState.NotResponding:
                        if (Rslt_e == AlertState.OK)
                        {
                            Rslt_e = AlertState.NotResponding;
                        }
                        break;
                }

                // Nothing outranks NotOK, so the remaining groups are not queried.
                if (Rslt_e == AlertState.NotOK)
                {
                    break;
                }
            }

            return Rslt_e;
        }

        public string DownloadedLogsDirectory_s
        {
            get
            {
                // Full path: the extractions start 7zG.exe in the program's folder, not the current one
                return Path.GetFullPath(m_appSettings.DownloadedLogsDirectory_s);
            }
        }
        /// <summary>
        /// Builds a new flat list from all groups, in group order, on each call, so every lookup
        /// that uses it rebuilds the list.
        /// </summary>
        public ArrayList GetHosts()
        {
            ArrayList Hosts_O = new ArrayList();
            for (int i = 0; i < GetNbGroups(); ++i)
            {
                CHostGroup group = GetGroup(i);
                Hosts_O.AddRange(group.GetHosts());
            }
            return Hosts_O;
        }

        /// <summary>
        /// Skipped while monitoring runs; otherwise each host that has an XServer object gets its
        /// alert thresholds reset.
        /// </summary>
        public void NotifyNewSettings()
        {
            if (m_Running_b == true)
            {
                return;
            }

            foreach (IHost IHost_O in GetHosts())
            {
                IXServer TorbetorXServer_O = IHost_O.TorbetorXServer_O;

                if (TorbetorXServer_O != null)
                {
                    TorbetorXServer_O.ResetAlertsTreshold();
                }
            }
        }

        public MonitoringStatus MonitoringStatus
        {
            get
            {
                if (m_Running_b == false)
                {
                    return MonitoringStatus.Stopped;
                }
                return MonitoringStatus.Active;
            }
        }

        /// <summary>
        /// Runs the monitoring loop for the worker's DoWork handler and returns only after it sees
        /// cancellation, which it marks by setting e.Cancel.
        /// </summary>
        public void MonitorXNet(BackgroundWorker worker, DoWorkEventArgs e)
        {
            //Avoid to remain waiting for the first request
            DataRequest();

            // From here until the end of the method, the calls that check m_Running_b refuse to
            // act.
            m_Running_b = true;

            bool Interrupted_b = false;

            string Msg_s = "";

            ArrayList TrapInfoTab_O = new ArrayList();

            // Marks the first end-of-cycle report with FirstTimeAllHostsPolled_b; the flag is set
            // even when that first cycle was cut short by cancellation.
            bool FirstTimePolling_b = true;

            //Simultenously launch of udp trap receiver
            CSNMPTrapListener trap_O = new CSNMPTrapListener(this);
            // The listener is started before polling and is drained with ProcessTrap on this same
            // thread, after each host and during each wait.
            trap_O.Start();
            UpdateNACK_Alert();

            // The host list is taken once, so this loop polls the same hosts in every cycle and
            // does not see later group changes.
            ArrayList hosts_O = GetHosts();
            int nbHosts = hosts_O.Count;
            
            //Access to hosts from Host manager
            foreach (CHost host_O in hosts_O)
            {
                // The loop casts each entry to CHost, so every host here must be a CHost.
                host_O.ResetPolling();
            }

            while (Interrupted_b == false)
            {
                // Settings are read again at the start of each cycle and passed to every host
                // update and trap check in that cycle.
                Hashtable settings = GetSettings();
                DateTime start = DateTime.Now;

                int hostIndex = 0;

                foreach (IHost IHost_O in hosts_O)
                {
                    // On cancellation the current host is still polled and traps still checked
                    // before the loop breaks below.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        Interrupted_b = true;
                    }

                    Msg_s = "Polling " + IHost_O.hostNameOrIpAddress + " (host " + ++hostIndex + "/" + nbHosts + ")";
                    NotifyNewData(worker, new POLLING_STATUS(Msg_s, false));

                    // Get the info
                    ArrayList alerts = new ArrayList();
                    // Exceptions from one host's update are discarded so the remaining hosts are
                    // still polled; alerts added to the list before the exception are still
                    // written.
                    try
                    {
                        IHost_O.Update(settings, alerts, (CTrapData)null);
                    }
                    catch
                    {
                    }

                    // Update our db
                    if (alerts.Count > 0)
                    {
                        UpdateDB(alerts, IHost_O.hostNameOrIpAddress);
                    }
                    
                    NotifyNewData(worker, new POLLING_STATUS(Msg_s, true));

                    // Check for incoming traps
                    TrapResult Rslt_X = trap_O.ProcessTrap(settings, TrapInfoTab_O);

                    // ProcessTrap appends to TrapInfoTab_O; on a received trap the newest entry is
                    // a TRAP_INFO, and the list is cleared after it is reported.
                    if (Rslt_X == TrapResult.TrapReceived)
                    {
                        TRAP_INFO TrapInfo_X = (TRAP_INFO)TrapInfoTab_O[TrapInfoTab_O.Count - 1];
                        Msg_s = "Notification received from " + TrapInfo_X.Host_O.hostNameOrIpAddress;
                        NotifyNewData(worker, new POLLING_STATUS(Msg_s, true));
                        TrapInfoTab_O.Clear();
                        Thread.Sleep(300);
                    }
                    else if (Rslt_X == TrapResult.Error)
                    {
                        // On an error the first entry is read as a CSNMPError; a UDP receive
                        // failure of the classic SNMP type is reported as PortInUse, any other
                        // error as Other.
                        CSNMPError SNMPError_O = (CSNMPError)TrapInfoTab_O[0];

                        SnmpErrorType Type_e = SnmpErrorType.Other;

                        if ((SNMPError_O.ExceptionType_e == SNMPDll.ErrorType.SnmpClassicType) && (SNMPError_O.SnmpClassStatus == SnmpClassStatus.UdpReceiveFailed))
                        {
                            Type_e = SnmpErrorType.PortInUse;
                        }

                        POLLING_STATUS PollingStatus_x = new POLLING_STATUS("Error", false);
                        PollingStatus_x.m_TrapErrorStatus_X = new SNMP_ERROR_STATUS(Type_e, SNMPError_O.ErrorDescription_s);
                        NotifyNewData(worker, PollingStatus_x);
                    }

                    if (Interrupted_b == true)
                    {
                        break;
                    }
                } //for each host

                Msg_s = "End polling";

                POLLING_STATUS pollingEndStat = new POLLING_STATUS(Msg_s, false);
                if (FirstTimePolling_b == true)
                {
                    pollingEndStat.FirstTimeAllHostsPolled_b = true;
                    FirstTimePolling_b = false;
                }
                NotifyNewData(worker, pollingEndStat);

                // Time is measured from the start of the cycle, so polling time counts toward the
                // period. Example: a 60 s period and a 45 s cycle leave about 15 s of waiting in
                // 200 ms steps, while a 70 s cycle starts the next one at once.
                TimeSpan polling_XNet_duration = DateTime.Now.Subtract(start);
                // The stored setting must be a boxed UInt32; unboxing any other type throws.
                UInt32 PollingPeriod_n = (UInt32)m_appSettings.GetSetting(AppSettings.Key_SNMPPollingPeriodInSec_s);
                // On cancellation this pass still sleeps, reports and checks traps once more
                // before the loop ends.
                while (polling_XNet_duration.TotalSeconds < PollingPeriod_n && Interrupted_b == false)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        Interrupted_b = true;
                    }
                    Thread.Sleep(200);
                    polling_XNet_duration = DateTime.Now.Subtract(start);

                    Msg_s = "Waiting " + (int)polling_XNet_duration.TotalSeconds + "/" + PollingPeriod_n + " sec";

                    NotifyNewData(worker, new POLLING_STATUS(Msg_s, false));

                    // Check for incoming traps (while waiting for next polling)
                    TrapResult Rslt_x = trap_O.ProcessTrap(settings, TrapInfoTab_O);

                    if (Rslt_x == TrapResult.TrapReceived)
                    {
                        TRAP_INFO TrapInfo_x = (TRAP_INFO)TrapInfoTab_O[TrapInfoTab_O.Count - 1];
                        Msg_s = "Notification received from " + TrapInfo_x.Host_O.hostNameOrIpAddress;
                        NotifyNewData(worker, new POLLING_STATUS(Msg_s, true));
                        TrapInfoTab_O.Clear();
                        Thread.Sleep(300);
                    }
                    else if (Rslt_x == TrapResult.Error)
                    {
                        CSNMPError SNMPError_x = (CSNMPError)TrapInfoTab_O[0];

                        SnmpErrorType Type_x = SnmpErrorType.Other;

                        if ((SNMPError_x.ExceptionType_e == SNMPDll.ErrorType.SnmpClassicType) && (SNMPError_x.SnmpClassStatus == SnmpClassStatus.UdpReceiveFailed))
                        {
                            Type_x = SnmpErrorType.PortInUse;
                        }

                        POLLING_STATUS PollingStatus_x = new POLLING_STATUS("Error", false);
                        PollingStatus_x.m_TrapErrorStatus_X = new SNMP_ERROR_STATUS(Type_x, SNMPError_x.ErrorDescription_s);
                        NotifyNewData(worker, PollingStatus_x);
                    }
                }
                
            } // while
            // Reached only after cancellation ends the outer loop; the running flag is cleared
            // after the listener stops.
            trap_O.stop();
            m_Running_b = false;
        }

        /// <summary>
        /// Give the access to the data for the xnet monitor core thread.
        /// </summary>
        /// <remarks>The data should be no more used after that method call.</remarks>
        public void DataRequest()
        {
            // A set event lets exactly one waiting or future NotifyNewData through, and several
            // calls before a report still let only one through.
            m_DataRequestEvent.Set();
        }

        /// <summary>
        /// Blocks the polling thread until the consumer has called DataRequest, then forwards the
        /// status with a progress value of 0.
        /// </summary>
        private void NotifyNewData(BackgroundWorker _worker, POLLING_STATUS PollingStatus_X)
        {
            if (m_DataRequestEvent.WaitOne() == true)
            {
                _worker.ReportProgress(0, PollingStatus_X);
            }
        }

        /// <summary>
        /// Does nothing if the folder is missing; the first failure stops the deletion, leaving the
        /// remaining contents in place, and only its message is logged.
        /// </summary>
        private static void deleteDir(string _dir, string _logFile)
        {
            if (Directory.Exists(_dir))
            {
                try
                {
                    CUtility.S_ToLogFile(_logFile, "Delete directory " + _dir);
                    DeleteFileSystemInfo(new DirectoryInfo(_dir));
                }
                catch (Exception  e)
                {
                    CUtility.S_ToLogFile(_logFile, e.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Attributes such as read-only are cleared first so Delete does not fail on them, and
        /// children are deleted depth-first because DirectoryInfo.Delete() without arguments
        /// removes only an empty directory.
        /// </summary>
        private static void DeleteFileSystemInfo(FileSystemInfo fsi)
        {
            fsi.Attributes = FileAttributes.Normal;
            if (fsi is DirectoryInfo)
            {
                DirectoryInfo di = (DirectoryInfo)fsi;

                foreach (FileSystemInfo sysInfo in di.GetFileSystemInfos())
                {
                    DeleteFileSystemInfo(sysInfo);
                }
            }
            fsi.Delete();
        }

        /// <summary>
        /// Returns false without copying if either folder is missing. Only files directly in the
        /// source folder are copied, never subfolders; File.Copy does not overwrite, so a file
        /// already at the target throws, is logged and makes the result false, and the remaining
        /// files are still tried.
        /// </summary>
        private static bool copyFiles(string _sourceDir, string _targetDir, string _logFile)
        {
            if (Directory.Exists(_sourceDir) == false || Directory.Exists(_targetDir) == false)
            {
                return false;
            }

            bool success_b = true;
            foreach (string f in Directory.GetFiles(_sourceDir))
            {
                string dest_s = string.Empty;
                try
                {
                    dest_s = Path.Combine(_targetDir, Path.GetFileName(f));
                    CUtility.S_ToLogFile(_logFile, string.Format("Copy file {0} to {1}", f, dest_s));
                    File.Copy(f, dest_s);
                }
                catch (Exception e)
                {
                    success_b = false;
                    CUtility.S_ToLogFile(_logFile, e.Message.ToString());
                }
            }

            return success_b;
        }
    }
}
