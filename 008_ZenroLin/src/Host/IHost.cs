/*
 * Declares what a monitored host exposes: its address and name, host kind, operating system and
 * current alert state, optional Torbetor machine and XServer views, a Hashtable of state variables
 * with keyed lookup, and drive, interface and process lists. A NACK alert counter can be set
 * directly or reset, incremented and decremented. Update and Ping each take a Hashtable of
 * parameters, and the longer Update overload also receives an alert list and trap data.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using SNMPDll;
using ZenroLin.TorbetorXserver;
using ZenroLin.TorbetorCommon;

namespace ZenroLin.Host
{
    /// <summary>
    /// OK is 0, so an AlertState field left at its default reads as OK, not Unknown.
    /// </summary>
    public enum AlertState
    {
        OK,
        NotOK,
        Warning,
        NotResponding,
        Property,
        Unknown
    }

    /// <summary>
    /// XServer, Xserver and TorbetorXserverV1 all equal XServerDeprecatedMib (0); TorbetorMachine
    /// is 1, PC 2 and Unknown 3. Because four names share 0, ToString on that value may print any
    /// of them, so compare by value, not by name.
    /// </summary>
    internal enum HostBaseType   // Derived Host classes in order to distinguish
    {
        XServerDeprecatedMib,  // or TORBETOR Server before 2014
        XServer = XServerDeprecatedMib,
        Xserver = XServerDeprecatedMib,
        TorbetorXserverV1 = XServerDeprecatedMib,
        TorbetorMachine,
        PC,
        Unknown
    }

    /// <summary>
    /// AXS and El_Torbetor_Agent have the same value as Server (0), so a switch can use only one of
    /// the three as a case label; PC is 1 and Unknown is 2.
    /// </summary>
    public enum HostType
    {
        Server,  //Server TORBETOR the previously named XServer
        AXS = Server,
        El_Torbetor_Agent = Server,
        PC,
        Unknown
    }

    internal enum TorbetorMachineType
    {
        Unknown,
        XServer,
        Other
    }

    internal enum TorbetorPrdtMibSupportCheck
    {
        Unknown,
        Supported,
        NotSupported
    }

    /// <summary>
    /// ifType of the interfaces table (IANAifType-MIB values).
    /// </summary>
    internal enum IfType
    {
        /// <summary>
        /// Only these two codes are named; any other number stored in IF_ENTRY.Type_e keeps that
        /// number, prints as the number in ToString and fails Enum.IsDefined.
        /// </summary>
        other = 1,
        softwareLoopback = 24
    }

    internal struct IF_ENTRY
    {
        public UInt32 IfIndex_U32;
        public string Descr_s;
        public IfType Type_e;
        public UInt32 Mtu_U32;
        public UInt32 Speed_U32;
        public string PhysAddress_s;
        public IfOperStatus OperStatus_e;
        public UInt32 InOctets_U32;
        public UInt32 OutOctest_U32;
    }

    /// <summary>
    /// Both capacities are UInt64, so subtracting UsedCapacity from a smaller TotalCapacity wraps
    /// to a huge number instead of going negative.
    /// </summary>
    public struct DRIVE
    {
        public string Descr_s;
        public UInt64 UsedCapacity;
        public UInt64 TotalCapacity;
    }

    public interface IHost
    {
        IPAddress GetIpAddress();
        string hostNameOrIpAddress { get; }
        string Name_s { get; }
        string Description_s { get; }
        HostType HostType_e { get; }
        AlertState AlertState_e { get; }
        OperatingSystem OperatingSystem_e { get; }
        ITorbetorMachine TorbetorMachine_O { get; }
        ZenroLin.TorbetorXserver.IXServer TorbetorXServer_O { get; }
        Hashtable StateVariables_O { get; }
        StateVariable GetStateVar(string _Key);
        UInt32 NbNACK_Alert_U32 { get; set; }
        void ResetNbNACK_Alert();
        void IncrementNACKALert();
        void DecrementNACKALert();
        void ResetPolling();
        HostErrorStatus Update(Hashtable _htParams);
        HostErrorStatus Update(Hashtable _htParams, ArrayList _Alerts_O, CTrapData _TrapData_O);
        IPStatus Ping(Hashtable _htParams);

        ArrayList Drives_O { get; }
        ArrayList Interfaces_O { get; }
        ArrayList ProcessInfo_O { get; set; }
    }
}
