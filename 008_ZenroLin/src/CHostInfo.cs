/*
 * Shared value types for host monitoring: the AlertState scale used to rank hosts and groups, an
 * internal AdminState, and plain field holders for modules, controllers, disks, RAID counters and
 * named codes.
 */
using System;

namespace ZenroLin
{
    public enum AlertState
    {
        OK = 0,
        NotOK = 1,
        Warning = 2,
        NotResponding = 3,
        /// <summary>
        /// Property marks a value that is displayed rather than judged. The group and overall
        /// status switches have no case for it, and CPC uses it for the host address and name.
        /// </summary>
        Property = 4,
        Unknown = 5
    };

    internal enum AdminState
    {
        Unknown = 0,
        Reboot = 1,
        ExtractLog = 2,
        StopMulticam = 3
    }

    public struct MODULE
    {
        public String pName_c;
        public String pVersion_c;
    }

    public struct CONTROLLER
    {
        public String pName_c;
        public String pState_c;
        public AlertState ControllerAlertState_e;
    }

    public struct DISK
    {
        public String pName_c;
        public String pModel_c;
        public String pRevLevel_c;
        public String pState_c;
        public String pSN_c;
        public int Temperature_i;
        public int Capacity_i;
        public AlertState DskAlertState_e;
        public AlertState DskTempAlertState_e;
    }

    public struct RAID
    {
        public String pName_c;
        public String pRebuild_c;
        public UInt32 ReadRetry_U32;
        public UInt32 ReadFailed_U32;
        public UInt32 WriteRetry_U32;
        public UInt32 WriteFailed_U32;
    }

    public struct CODE
    {
        public String pName_c;
        public Int32 Number_i;
    }
}
