/*
 * Runs host monitoring and holds its shared state. The constructor creates DataBase and Install
 * folders under CUtility.WorkingDirectory_s. Configuration calls are forwarded to an AppSettings
 * instance holding the host groups, and alerts go to a CAlertsDB. MonitorXNet runs on a
 * BackgroundWorker thread: it polls every host, stores its alerts, checks a trap listener between
 * hosts and while waiting, and repeats each polling period until cancelled. While it runs,
 * m_Running_b is true, and reset, the two loaders, group changes and NotifyNewSettings refuse to
 * act. Each progress report first waits on an auto-reset event that DataRequest signals.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Threading;
using SNMPDll;

namespace ZenroLin
{
    public enum MonitoringStatus
    {
        Stopped,
        Active
    }

    public class CXNetMgr
    {
        /// <summary>
        /// The leading backslash lets each name be appended straight to the working directory to
        /// form a subfolder path.
        /// </summary>
        private static String S_DataBase_s = "\\DataBase";
        private static String S_Install_s = "\\Install";

        public CXNetMgr() 
        {
            m_Running_b = false;
            m_DBChanged_b = false;
            if (!Directory.Exists(CUtility.WorkingDirectory_s + S_DataBase_s))
            {
                Directory.CreateDirectory(CUtility.WorkingDirectory_s + S_DataBase_s);
            }
            if (!Directory.Exists(CUtility.WorkingDirectory_s + S_Install_s))
            {
                Directory.CreateDirectory(CUtility.WorkingDirectory_s + S_Install_s);
            }

            m_AlertsDB_O = new CAlertsDB(CUtility.WorkingDirectory_s + S_DataBase_s);
            // The event is created signaled and auto-reset. The first WaitOne passes at once and
            // clears it, so every later report waits for another DataRequest call.
            m_DataRequestEvent = new System.Threading.EventWaitHandle(true, System.Threading.EventResetMode.AutoReset);
            // m_Running_b was just set to false, so this always builds the initial AppSettings.
            reset(false);
        }

        /// <summary>
        /// Ignored while monitoring runs, so the AppSettings the loop reads is not replaced under
        /// it. The flag is passed through to the AppSettings constructor.
        /// </summary>
        public void reset(bool _deleteCfgFile_s)
        {
            if (!m_Running_b)
            {
                m_appSettings = new AppSettings(CUtility.WorkingDirectory_s, _deleteCfgFile_s);
            }
        }

        public void SetSettingsFileName(string _NetConfigFileName_s)
        {
            m_appSettings.SetFileName(_NetConfigFileName_s);
        }


        /// <summary>
        /// Refused while monitoring. After a successful load, each host of every group is
        /// registered with the alerts database through InsertHost.
        /// </summary>
        public bool LoadSettings()
        {
            if (m_Running_b)
            {
                return false;
            }

            if (!m_appSettings.Load())
            {
                return false;
            }


            // Create Database for each host
            ArrayList lHosts_O = GetHosts();
            foreach (CHost lHost_O in lHosts_O)
            {
                m_AlertsDB_O.InsertHost(lHost_O);
            }

            return true;
        }

        /// <summary>
        /// Unlike LoadSettings, this does not check the result of Load and does not register hosts
        /// with the alerts database. It returns true whenever monitoring is stopped.
        /// </summary>
        public bool LoadDefaultSettings()
        {
            if (m_Running_b)
            {
                return false;
            }

            m_appSettings.init();
            m_appSettings.Load();
            return true;
        }

        public void SetSettings(Object _Settings_O, string _ID_s)
        {
            m_appSettings.SetSettings(_Settings_O, _ID_s);
        }

        public Hashtable GetSettings()
        {
            return m_appSettings.GetSettings();
        }

        public Object GetSetting(string _Key_s)
        {
            return m_appSettings.GetSetting(_Key_s);
        }

        public Int32 GetNbGroups()
        {
            return m_appSettings.GetNbGroups();
        }

        public CHostGroup GetGroup(Int32 _GroupIndex_n)
        {
            return m_appSettings.GetGroup(_GroupIndex_n);
        }

        public CHostGroup GetGroup(string _GroupName_s)
        {
            return m_appSettings.GetGroup(_GroupName_s);
        }


        public void SaveSettings()
        {
            m_appSettings.Save();
        }

        public bool IsSettingsFileValid()
        {
            return m_appSettings.IsSettingsFileValid();
        }

        public bool SetupHasChanged
        {
            get { return m_appSettings.HasChanged; }
        }

        public bool AddGroup(string _GroupName_s)
        {
            if (m_Running_b)
            {
                return false;
            }
            return m_appSettings.AddGroup(_GroupName_s);
        }

        public bool RemoveGroup(string _GroupName_s)
        {
            if (m_Running_b)
            {
                return false;
            }
            else
            {
                return m_appSettings.RemoveGroup(_GroupName_s);
            }
        }

        public ArrayList HostProperties_O
        {
            get { return m_appSettings.HostProperties_O; }
        }

        /// <summary>
        /// Scans all groups and returns the first host whose address string matches exactly, or
        /// null if none does.
        /// </summary>
        public CHost GetHostByIPAddress(string _IPAddress_s)
        {
            ArrayList lHosts_O = GetHosts();
            foreach (CHost lHost_O in lHosts_O)
            {
                if (lHost_O.IPAddress_s == _IPAddress_s)
                {
                    return lHost_O;
                }
            }
            return null;
        }

        /// <summary>
        /// Querying clears m_DBChanged_b and UpdateDB sets it again. HasDbChanged is therefore true
        /// only when alerts were written after the last SetDateInterval or GetAlerts call.
        /// </summary>
        public void SetDateInterval(DateTime _StartDate_X, DateTime _EndDate_X)
        {
            m_DBChanged_b = false;
            m_AlertsDB_O.SetDateInterval(_StartDate_X, _EndDate_X);
        }

        public ArrayList GetAlerts(ArrayList _Hosts_O, CAlert.AlertCriterion_e _AlertCriterion_e)
        {
            m_DBChanged_b = false;
            return m_AlertsDB_O.GetAlerts( _Hosts_O, _AlertCriterion_e);
        }

        public void AckAlerts(ArrayList _Hosts_O)
        {
            m_AlertsDB_O.AckAlerts(_Hosts_O);
        }

        /// <summary>
        /// An empty alert list writes nothing and leaves the changed flag as it was.
        /// </summary>
        public void UpdateDB(ArrayList _Alerts_O, string _pIPAddress_c)
        {
            if (_Alerts_O.Count > 0)
            {
                m_AlertsDB_O.Update(_Alerts_O, _pIPAddress_c);
                m_DBChanged_b = true;
            }
        }

        public bool HasDbChanged
        {
            get { return m_DBChanged_b; }
        }

        public void UpdateNACK_Alert()
        {
            m_AlertsDB_O.UpdateNACK_Alert(GetHosts());
        }

        /// <summary>
        /// Adds up the per-group sums; with no groups the total is 0.
        /// </summary>
        public UInt32 GetNbNACK_Alert()
        {
            UInt32 retNbNACK_Alert_U32 = 0;
            for (int j = 0; j < GetNbGroups(); j++)
            {
                CHostGroup lGroup_O = GetGroup(j);
                retNbNACK_Alert_U32 += lGroup_O.GetNbNACK_Alert();
            }
            return retNbNACK_Alert_U32;
        }
        
        /// <summary>
        /// Uses the same precedence as CHostGroup.GetStatus, with two differences. With no groups
        /// the result is NotResponding. A group reporting Unknown, which only an empty group does,
        /// has no case and leaves the result unchanged. Example: groups Warning, empty,
        /// NotResponding give Warning, and an OK group plus an empty group give OK.
        /// </summary>
        public AlertState GetStatus()
        {
            if (GetNbGroups() == 0)
            {
                return AlertState.NotResponding;
            }
            AlertState eStatus = AlertState.OK;
            for (int i = 0; i < GetNbGroups(); i++)
            {
                CHostGroup lGroup_O = GetGroup(i);
                switch (lGroup_O.GetStatus())
                {
                    case AlertState.NotOK:
                        eStatus = AlertState.NotOK;
                        break;
                    case AlertState.Warning:
                        if (eStatus == AlertState.OK || eStatus == AlertState.NotResponding)
                        {
                            eStatus = AlertState.Warning;
                        }
                        break;
                    case AlertState.NotResponding:
                        if (eStatus == AlertState.OK)
                        {
                            eStatus = AlertState.NotResponding;
                        }
                        break;
                }
                if (eStatus == AlertState.NotOK)
                {
                    break;
                }
            }
            return eStatus;
        }

        public string DefaultSettingsDirectory_s
        {
            get { return m_appSettings.DefaultSettingsDirectory_s; }
        }

        public string InstallDirectory_s
        {
            get { return CUtility.WorkingDirectory_s + S_Install_s; }
        }

        public string DownloadedLogsDirectory_s
        {
            get { return m_appSettings.DownloadedLogsDirectory_s; }
        }

        /// <summary>
        /// Builds a fresh flat list in group order. Each call rereads the groups, so hosts added or
        /// removed between calls show up.
        /// </summary>
        public ArrayList GetHosts()
        {
            ArrayList hostList = new ArrayList();
            for (int j = 0; j < GetNbGroups(); j++)
            {
                CHostGroup hostGroup = GetGroup(j);
                hostList.AddRange(hostGroup.GetHosts());
            }
            return hostList;
        }

        /// <summary>
        /// Skipped while monitoring runs; otherwise every host's alert thresholds are reset.
        /// </summary>
        public void NotifyNewSettings()
        {
            if (m_Running_b)
            {
                return;
            }

            ArrayList hostList = GetHosts();

            foreach (CHost lHost in hostList)
            {
                lHost.ResetAlertsTreshold();
            }
        }

        public MonitoringStatus MonitoringStatus
        {
            get
            {
               if (!m_Running_b)
                {
                    return MonitoringStatus.Stopped;
                }
               return MonitoringStatus.Active;
            }
        }

        /// <summary>
        /// DataRequest comes first so the opening report does not wait on the consumer. The host
        /// list is taken once before the loop, so hosts added later are not polled until
        /// MonitorXNet starts again. Settings, by contrast, are reread at the start of each cycle.
        /// </summary>
        public void MonitorXNet(BackgroundWorker worker, DoWorkEventArgs e)
        {
            DataRequest();

            m_Running_b = true;
            bool bDone = false;
            string pStatus_c = "";
            ArrayList NotificationList_O = new ArrayList();
            bool bFirstPolling = true;
            
            // Started before the first poll and stopped only after the loop ends, so ProcessTrap
            // can be called between hosts and during every wait.
            CSNMPTrapListener TrapListener_O = new CSNMPTrapListener(this);

            TrapListener_O.Start();

            // Read Dirty bits from DB
            UpdateNACK_Alert();


            ArrayList Hosts_O = GetHosts();
            Int32 NbHosts_n = Hosts_O.Count;
            

            // Thread loop
            while (!bDone)
            {
                Hashtable settings       = this.GetSettings() as Hashtable;

                // SNMP Polling loop
                DateTime tmpStartingDate = DateTime.Now;
                Int32 HostCount_n = 0;
                foreach (CHost Host_O in Hosts_O)
                {
                    // Cancellation does not skip the current host: it is still polled and
                    // reported, and the loop breaks after the trap check below. e.Cancel marks the
                    // worker's run as cancelled for its completion handler.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        bDone = true;
                    }

                    // The counter is incremented before use, so the text reads, for example,
                    // "Polling <address> (host 1/7)" for the first host.
                    pStatus_c = "Polling " + Host_O.IPAddress_s + " (host " + ++HostCount_n + "/" + NbHosts_n + ")";
                    NotifyNewData(worker, new POLLING_STATUS(pStatus_c,false));

                    ArrayList pAlerts_O = new ArrayList();

                    // Defaults to SnmpError so that an exception thrown by Update, which is
                    // swallowed, counts as a failed poll. Alerts reach the database only after
                    // Success.
                    HostErrorStatus ePollStatus_e = HostErrorStatus.SnmpError;
                    try
                    {
                        ePollStatus_e = Host_O.Update(settings, pAlerts_O); ;
                    }
                    catch
                    {
                    }
                    if (ePollStatus_e == HostErrorStatus.Success)
                    {
                        if (pAlerts_O.Count > 0)
                        {
                            UpdateDB(pAlerts_O, Host_O.IPAddress_s);
                        }
                    }
                    // The status is reported a second time with the changed flag set, after the
                    // host's results have been applied.
                    NotifyNewData(worker, new POLLING_STATUS(pStatus_c, true));

                    
                    // Check traps while polling
                    TrapResult          eTrapResult_e = TrapListener_O.ProcessTrap(settings, NotificationList_O);
                    if (eTrapResult_e == TrapResult.TrapReceived)
                    {
                        TRAP_INFO   lTrapInfo_X = (TRAP_INFO)NotificationList_O[NotificationList_O.Count - 1];
                        pStatus_c = "Notification received from " + lTrapInfo_X.Host_O.IPAddress_s;

                        NotifyNewData(worker, new POLLING_STATUS(pStatus_c, true));
                        NotificationList_O.Clear();
                        Thread.Sleep(300);
                    }
                    else if (eTrapResult_e == TrapResult.Error)
                    {
                        CSNMPError lError_O = (CSNMPError)NotificationList_O[0];
                        SnmpErrorType eErrorType_e = SnmpErrorType.Other;
                        if (   (lError_O.ExceptionType_e == ErrorType.SocketException)
                            && ((int)lError_O.SnmpClassStatus == -21))
                        {
                            eErrorType_e = SnmpErrorType.PortInUse; 
                        }
                        POLLING_STATUS   lErrorStatus_X = new POLLING_STATUS("Error",false);
                        lErrorStatus_X.m_TrapErrorStatus_X = new SNMP_ERROR_STATUS(eErrorType_e,lError_O.ErrorDescription_s);
                        NotifyNewData(worker, lErrorStatus_X);
                    }

                    if (bDone)
                    {
                        break;
                    }
                }

                pStatus_c = "End polling";
                // FirstTimeAllHostsPolled_b is set only on the first "End polling" report, even
                // when cancellation cut that first pass short.
                POLLING_STATUS lPollingStatus_X = new POLLING_STATUS(pStatus_c, false);
                if (bFirstPolling)
                {
                    lPollingStatus_X.FirstTimeAllHostsPolled_b = true;
                    bFirstPolling = false;
                }
                NotifyNewData(worker, lPollingStatus_X);

                // Wait for polling period
                TimeSpan ElapsedTime = DateTime.Now.Subtract(tmpStartingDate);
                // Unboxing needs the stored setting to be exactly a UInt32; otherwise this cast
                // throws InvalidCastException.
                UInt32 PollingTimeInSec_U32 = (UInt32)m_appSettings.GetSetting(AppSettings.Key_SNMPPollingPeriodInSec_s);
                while (ElapsedTime.TotalSeconds < PollingTimeInSec_U32 && !bDone)
                {
                    // Check to see if the background process was cancelled.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        bDone = true;
                    }
                    Thread.Sleep(200);
                    ElapsedTime = DateTime.Now.Subtract(tmpStartingDate);

                    // Each step sends a report such as "Waiting 15/60 sec". Because each report
                    // waits on DataRequest, a consumer that signals slowly makes every step take
                    // longer.
                    pStatus_c = "Waiting " + (int)ElapsedTime.TotalSeconds + "/" +PollingTimeInSec_U32 + " sec";
                    NotifyNewData(worker, new POLLING_STATUS(pStatus_c,false));

                    // Check traps while waiting
                    TrapResult eTrapResult_e = TrapListener_O.ProcessTrap(settings, NotificationList_O);
                    if (eTrapResult_e == TrapResult.TrapReceived)
                    {
                        TRAP_INFO lTrapInfo_X = (TRAP_INFO)NotificationList_O[NotificationList_O.Count - 1];
                        pStatus_c = "Notification received from " + lTrapInfo_X.Host_O.IPAddress_s;

                        NotifyNewData(worker, new POLLING_STATUS(pStatus_c, true));
                        NotificationList_O.Clear();
                        Thread.Sleep(300);
                    }
                    else if (eTrapResult_e == TrapResult.Error)
                    {
                        CSNMPError lError_O = (CSNMPError)NotificationList_O[0];
                        SnmpErrorType eErrorType_e = SnmpErrorType.Other;
                        if (   (lError_O.ExceptionType_e == ErrorType.SocketException)
                            && ((int)lError_O.SnmpClassStatus == -21))
                        {
                            eErrorType_e = SnmpErrorType.PortInUse; 
                        }
                        POLLING_STATUS lErrorStatus_X = new POLLING_STATUS("Error",false);
                        lErrorStatus_X.m_TrapErrorStatus_X = new SNMP_ERROR_STATUS(eErrorType_e,lError_O.ErrorDescription_s);
                        NotifyNewData(worker, lErrorStatus_X);
                    }
                }
            }
            // Reached only after cancellation has ended the loop.
            TrapListener_O.stop();
            
            m_Running_b = false;
        }

        /// <summary>
        /// Several calls made before the next wait still release only one report, since the event
        /// holds a single signal.
        /// </summary>
        public void DataRequest()
        {
             m_DataRequestEvent.Set();
        }

        /// <summary>
        /// Blocks the worker thread, with no timeout, until DataRequest has signaled. It then
        /// forwards the status as the progress user state with a percentage of 0.
        /// </summary>
        private void NotifyNewData(BackgroundWorker _worker, POLLING_STATUS PollingStatus_X)
        {
            if (m_DataRequestEvent.WaitOne())
            {
                _worker.ReportProgress(0, PollingStatus_X);
            }
        }
        
        bool m_Running_b;
        bool m_DBChanged_b;
        CAlertsDB m_AlertsDB_O;
        AppSettings m_appSettings;

        // Sync
        private EventWaitHandle m_DataRequestEvent;

     }
}
