/*
 * Declares the contract for a host manager, plus the enums and plain structs that carry host,
 * network interface, process, storage and SNMP data between callers. The interface groups
 * operations by concern: network config file handling, settings, host groups, host lookup, alert
 * database access and monitoring. The structs hold no logic and are filled and read by
 * implementing code. Collections are untyped ArrayList and Hashtable, so element types are not
 * checked by the compiler.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.ComponentModel;
using System.Security.Principal;

using ZenroLin.DataBase;

namespace ZenroLin.Host
{
    // **********************************************************************
    // Public interface

    public interface IHostMgr
    {
        // Directories
        String DownloadedLogsDirectory_s { get; }

        // Net config file
        void Reset();
        Boolean SetNetConfigFileName(String _NetConfigFileName_s);
        void SaveConfig();
        Boolean IsNetConfigFileValid();
        Boolean SetupHasChanged { get; }

        // Settings
        Boolean LoadSettings();
        Boolean LoadDefaultSettings();
        void SetSettings(Object _Settings_O, String _ID_s);
        Hashtable GetSettings();
        Object GetSetting(String _Key_s);
        void NotifyNewSettings();

        // Groups
        Int32 GetNbGroups();
        /// <summary>
        /// The two overloads look up a group by position or by name.
        /// </summary>
        CHostGroup GetGroup(Int32 _GroupIndex_n);
        CHostGroup GetGroup(String _GroupName_s);
        Boolean AddGroup(String _GroupName_s);
        Boolean RemoveGroup(String _GroupName_s);

        // Hosts
        ArrayList GetHosts();
        IHost GetHostByIPAddress(IPAddress ipAddress);
        IHost GetHostByHostNameOrIpAddress(String _hostNameOrIpAddress_s);

        // Host control panel
        ArrayList HostProperties_O { get; }

        // Database
        void SetDateInterval(DateTime _StartDate_X, DateTime _EndDate_X);
        ArrayList GetAlerts(ArrayList _Hosts_O, CAlert.AlertCriterion_e _AlertCriterion_e);
        void AckAlerts(ArrayList _Hosts_O);
        void UpdateDB(ArrayList _Alerts_O, String _hostNameOrIpAddress_c);
        Boolean HasDbChanged { get; }
        void UpdateNACK_Alert();
        UInt32 GetNbNACK_Alert();

        // Monitoring
        AlertState GetStatus();
        MonitoringStatus MonitoringStatus { get; }
        /// <summary>
        /// The parameters match the BackgroundWorker DoWork handler signature, so an implementation
        /// can be attached to that event and run on a worker thread.
        /// </summary>
        void MonitorXNet(BackgroundWorker worker, DoWorkEventArgs e);

        void DataRequest();
    }

    // **********************************************************************
    // Enumerations

    public enum MonitoringStatus
    {
        /// <summary>
        /// Stopped is 0, so an uninitialised MonitoringStatus field or default(MonitoringStatus)
        /// reads as Stopped.
        /// </summary>
        Stopped = 0,
        Active = 1,

    }

    /// <summary>
    /// Visible only within this assembly; UPDATE_PARAMS carries one value of it per update request.
    /// </summary>
    internal enum PollingOption
    {
        /// <summary>
        /// None is 0 and is therefore the default value of a PollingOption field.
        /// </summary>
        None = 0,
        All = 1,
        Config = 2,
        Status = 3,
        Minor = 4
    }

    /// <summary>
    /// Inside ZenroLin.Host this name resolves to this enum rather than System.OperatingSystem,
    /// because types in the enclosing namespace take precedence over those imported by using
    /// System.
    /// </summary>
    public enum OperatingSystem
    {
        Unknown = 0,
        WindowsCe = 1,
        LinuX = 2,

    }

    public enum ProcessState
    {
        Unknown = 0,
        Running = 1,
        NotRunning = 2,
    }

    /// <summary>
    /// Values are explicit and not consecutive: 5 has no member, so casting a raw 5 to this type
    /// gives an unnamed value rather than an error.
    /// </summary>
    public enum IfOperStatus
    {
        Up = 1,
        Down = 2,
        Testing = 3,
        Unknown = 4,
        NotPresent = 6,
        Degraded1_down = 7,
        Degraded2_down = 8,
    }

    public enum OIDType
    {
        Scalar = 0,
        /// <summary>
        /// Column and Entry take the implicit values 1 and 2, following Scalar = 0.
        /// </summary>
        Column,
        Entry,
    }

    // **********************************************************************
    // Public data structure

    public struct INTERFACE_INFO
    {
        public String Descr_s;
        public UInt32 Mtu_U32;
        public String Speed_s;
        public String PhysAddress_s;
        public String IpAddress_s;
        public String NetMask_s;
        public IfOperStatus OperStatus_e;
        public UInt32 InOctets_U32;
        public UInt32 OutOctest_U32;
    }

    public struct PROCESS_INFO
    {
        public String Name_s;
        public ProcessState State_e;
    }

    /// <summary>
    /// Pairs the error status of an SNMP request with its results table.
    /// </summary>
    public struct SNMP_DATA
    {
        public SNMP_ERROR_STATUS ErrorStatus_X;
        public Hashtable htResults;
    }

    /// <summary>
    /// Operation_e selects GetValues, Walk or SetValue for the OIDs listed in pOIDs.
    /// </summary>
    public struct SNMP_GET_PARAM
    {
        public Hashtable htPollParams;
        public String[] pOIDs;
        public SnmpOperation Operation_e;
    }

    public struct SNMP_RESULT
    {
        public String OIDs;
        public String Value_s;
    }

    /// <summary>
    /// Unlike the get parameters, this holds a single OID, the value to write and its SNMP type.
    /// </summary>
    public struct SNMP_SET_PARAM
    {
        public Hashtable htPollParams;
        public String OIDs;
        public String Value_s;
        public SNMPDll.SNMPOIDType Type_e;
    }

    // **********************************************************************
    // Private struct

    struct IP_ADDR_ENTRY
    {
        public UInt32 IfIndex_U32;
        public String IpAddr_s;
        public String IpNetMask_s;
    }

    struct PROCESS_STATUS
    {
        public String Name_s;
        public AlertState AlertState_e;
    }

    struct STORAGE_ENTRY
    {
        public UInt32 StrIndex;
        public String Type_s;
        public String Descr_s;
        public UInt64 AllocUnits;
        public UInt64 Size;
        public UInt64 Used;
    }

    struct UPDATE_PARAMS
    {
        public Hashtable htPollingParams_O;     // Parameters
        public Hashtable htTrapResults_O;       // Trap results since previous call
        public PollingOption PollingOption_e;
    }

    /// <summary>
    /// Bundles the outcome of one update: overall alert state, raised alerts, state variables and
    /// the SNMP error category.
    /// </summary>
    struct UPDATE_RESULTS
    {
        public AlertState AlertState_e;
        public ArrayList Alerts_O;
        public Hashtable StateVariables_O;
        public SnmpErrorType SnmpErrorType_e;
    }
}
