/*
 * Defines the data model and contract for monitoring an XServer. Its enums cover signals, network
 * links, channels, codecs, controllers, storage, enclosures, disks and RAID sets, and each struct
 * carries one table row or one grouped reading. IXServer extends ITorbetorMachine with read-only
 * snapshots and with commands that take a Hashtable of parameters and return a HostErrorStatus.
 * Several data sets come as an internal *_ENTRY struct and a public struct whose field types
 * differ. Most enums start at 1, so a zero-initialised field holds no named member; those that
 * start at 0 default to their first member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenroLin.TorbetorCommon;
using ZenroLin.Host;

namespace ZenroLin.TorbetorXserver
{
    /// <summary>
    /// Unlike most enums here it starts at 0, so a zero-initialised field reads as Unknown; Running
    /// is 1 and Halted is 8.
    /// </summary>
    internal enum TorbetorElState
    {
        Unknown,
        Running,
        InMaintenance,
        Faulty,
        Disabled,
        Idling,
        Initializing,
        Resetting,
        Halted,
    }
    /// <summary>
    /// Values are implicit from Unknown = 1 and end at RefInPTP = 9. They do not line up with
    /// IoSignalType: IoSignalType_LtcIn is 3 while LtcIn here is 4, so a cast by value turns
    /// IoSignalType_LtcIn into RefInTriLevel.
    /// </summary>
    internal enum SignalType
    {
        Unknown = 1,
        RefInBlackBurst,
        RefInTriLevel,
        LtcIn,
        VideoIn,
        AudioAnalogIn,
        AudioAESIn,
        AudioEmbedIn,
        RefInPTP,
    }
    /// <summary>
    /// One I/O signal row typed with IoSignalType and IoSignalState; AVSIGNAL_ENTRY below holds an
    /// alias, type and state using the separate SignalType and SignalState enums.
    /// </summary>
    internal struct sIoSignalEntry
    {
        public string m_SignalAlias_s;
        public IoSignalType m_SignalType_e;
        public IoSignalState m_SignalState_e;
    }
    internal struct AVSIGNAL_ENTRY
    {
        public string Alias_s;
        public SignalType Type_e;
        public SignalState State_e;
    }
    internal enum IoSignalType
    {
        IoSignalType_Unknown = 1,
        IoSignalType_ReferenceIn,
        IoSignalType_LtcIn,
        IoSignalType_SdtiInOut,
    }
    /// <summary>
    /// Six states numbered 1 to 6, Failure being 6; SignalState below has only four, so neither can
    /// be cast to the other without changing meaning.
    /// </summary>
    internal enum IoSignalState
    {
        Unknown = 1,
        NotDetected,
        Detected,
        Degraded,
        IncorrectFormat,
        Failure,
    }
    internal enum SignalState
    {
        Unknown = 1,
        Valid,
        Corrupted,
        Missing
    }
    internal enum NbLocalClipState
    {
        Unknown = 1,
        Ok,
        AboveThreshold,
        Full
    }

    /// <summary>
    /// NetType and NetTypeCfg give Client, Server and Master the values 2, 3 and 4, but NetTypeOp
    /// puts NotApplicable at 2 and moves them to 3, 4 and 5. Casting NetTypeCfg.Server (3) to
    /// NetTypeOp yields Client, so map these enums by name.
    /// </summary>
    internal enum NetType
    {
        Unknown = 1,
        Client,
        Server,
        Master
    }
    internal enum NetVisibility
    {
        Unknown = 1,
        XNet,
        Local
    }
    internal enum NetServer
    {
        Unknown = 1,
        Allowed,
        Preferred,
        Forbidden
    }
    internal enum NetSpeed
    {
        Unknown = 1,
        Off,       
        Relay540,  //- Format 525 (540p) – HD Down Converter (For XT2 family)
        NoRelay540 , //   – Format 525 (540p)
        NoRelay1485 ,//   – Format 720p (1484,25 Mb/s)
        NoRelay2970 ,//   – Format 1080i, 1080psf and 1080p-29 (2976 Mb/s)
        NoRelay6G,   //  Format 1080p-25, 1080p-30 , 2Kp-24, 2Kp-25and 2Kp-30(5952 Mb/s)
        XnetVia,     // LSM    
        XnetGo       // Plain

    }
    /// <summary>
    /// NotApplicable is 7 here, while XNetTrafficState puts it at 5.
    /// </summary>
    internal enum XNetConState
    {
        Unknown = 1,
        NotConnected,
        Connecting,
        Connected,
        Disconnecting,
        ConnectionFault, 
        NotApplicable
    }
    internal enum XNetTrafficState
    {
        Unknown = 1,
        Normal,
        Heavy,
        Corrupted,
        NotApplicable
    }
    internal enum NetTypeCfg
    {
        Unknown = 1,
        Client,
        Server,
        Master,
        NotApplicable
    }

    internal enum NetTypeOp
    {
        Unknown = 1,
        NotApplicable,
        Client,
        Server,
        Master
    }
    /// <summary>
    /// Its only field is an AggregatorState, whose members start at 1, so a default HARDWARE_ENTRY
    /// holds 0, which is no named state.
    /// </summary>
    internal struct HARDWARE_ENTRY
    {
        public AggregatorState Aggregator;
    }

    /// <summary>
    /// Value_U32 is unsigned, so this row cannot carry a reading below zero; State is a separate
    /// field and is not computed from Value_U32 by the struct.
    /// </summary>
    internal struct TEMPERATURE_ENTRY
    {
        public uint Index_U32;
        public uint Value_U32;
        public TemperatureState State;
    }

    public enum TemperatureState
    {
        Unknown = 1,
        Ok,
        Warning,
        Critical
    }

    /// <summary>
    /// Each fixed sensor pairs a UInt16 reading, at most 65,535, with its own TemperatureState.
    /// VCodec and VCodecState are ArrayLists that stay null in a default instance until assigned,
    /// so readers check for null before indexing.
    /// </summary>
    public struct SERVER_HARDWARE_TEMPERATURE
    {
        public UInt16 Board;
        public TemperatureState BoardState;
        public UInt16 CPU;
        public TemperatureState CPUState;
        public UInt16 Memory;
        public TemperatureState MemoryState;
        public UInt16 Storage;
        public TemperatureState StorageState;
        public ArrayList VCodec;
        public ArrayList VCodecState;
    }

    public struct SERVER_SYSTEM_INFO
    {
        public uint OsRamCapacity_U32; 
        public string HardwareEdition_s;
    }

    internal enum ClipEdit
    {
        Unknown = 1,
        Yes,
        No
    }
    internal enum CapacityStatus
    {
        Unknown = 1,
        OK,
        Warning,
        Full
    }
    internal enum StrType
    {
        Unknown = 1,
        Internal,
        External
    }

    /// <summary>
    /// Public counterpart to StrType with InternalBay inserted at 3, which moves External from 3 to
    /// 4; a cast from StrType.External therefore gives InternalBay.
    /// </summary>
    public enum XsrvStrEnclType
    {
        Unknown = 1,
        Internal,
        InternalBay,
        External
    }
    public enum RaidType
    {
        Unknown = 1,
        Type1,
        Type2,
        Type3,
        Type4
    }

    public struct BOARD
    {
        public string pName_c;
        public string pVersion_c;
    }

    public struct CODE
    {
        public string pName_c;
        public int Number_i;
    }

    /// <summary>
    /// Connection, name and state are held as text here, whereas CONTROLLER_ENTRY uses enums and a
    /// connection number; ControllerAlertState_e defaults to OK because AlertState.OK is 0.
    /// </summary>
    public struct CONTROLLER
    {
        public string Connection_s;
        public string pName_c;
        public string pState_c;
        public AlertState ControllerAlertState_e;
    }

    /// <summary>
    /// Public RAID record holding RAID_ENTRY's fields plus a name string, with the status field
    /// named Status_e instead of RaidStatus_e.
    /// </summary>
    public struct RAID
    {
        public string pName_c;
        public UInt32 RaidIndex_U32;
        public RaidStatus Status_e;
        public UInt32 RebuildProgress_U32;
        public UInt32 ReadRetry_U32;
        public UInt32 ReadFailed_U32;
        public UInt32 WriteRetry_U32;
        public UInt32 WriteFailed_U32;
    }

    internal struct RAID_ENTRY
    {
        public UInt32 RaidIndex_U32;
        public RaidStatus RaidStatus_e;
        public UInt32 RebuildProgress_U32;
        public UInt32 ReadRetry_U32;
        public UInt32 ReadFailed_U32;
        public UInt32 WriteRetry_U32;
        public UInt32 WriteFailed_U32;
    }

    /// <summary>
    /// Every descriptive field is a string, so capacity, time codes and controller settings are
    /// stored as text; AlertState_e defaults to OK (0) in a new instance.
    /// </summary>
    public struct CHANNEL
    {
        public string Descr_s;
        public string State_s;
        public string Cfg_s;
        public string RemCapacity_s;
        public string LtcTimeCode_s;
        public string UserTimeCode_s;
        public string PrimaryCtrl_s;
        public string SecondaryCtrl_s;
        public string CtrlMode_s;
        public string OsdCtrl_s;
        public AlertState AlertState_e;
    }
    internal enum XsrvAsLackLicencesType
    {
        Unknown = 1,
        No,
        Detected
    }
    internal enum XsrvAvChnState
    {
        Unknown = 1,
        RecIdle,
        Recording,
        Idle,
        Live,
        EmptyPlaylist,
        Cueing,
        Ready,
        Playing
    }
    internal enum XsrvAvChnType
    {
        Unknown = 1,
        Player,
        Recorder
    }
    internal enum XsrvAvChanStreamStatusType
    {
        Unknown = 1,
        NotApplicable,
        Ok,
        Bad,
        Missing
    }
    internal enum XsrvAvChnCtrlMode
    {
        Unknown = 1,
        NotApplicable,
        Primary,
        Secondary,
        Parallel
    }
    internal enum XsrvAvChnOsdCtrl
    {
        Unknown = 1,
        NotApplicable,
        Main,
        Secondary
    }
    internal enum XsrvTimeSyncCfg
    {
        Unknown = 1,
        Yes,
        No
    }
    internal enum XsrvClipDefCopyMode
    {
        Unknown = 1,
        Sdti,
        GigE
    }
    internal enum XsrvVideoStd
    {
        Unknown = 1,
        SD525,
        SD625,
        HD720,
        HD1080,
        UHDTV4K,
        SHV8K
    }
    /// <summary>
    /// Value 2 has no name: PAL is set to 3 and NTSC follows as 4, so a raw 2 cast to this enum
    /// prints as the number 2.
    /// </summary>
    internal enum XsrvVideoSystem
    {
        Unknown = 1,
        PAL = 3,
        NTSC,
    }
    internal enum XsrvVideoEncodBitDepth
    {
        BitDepthUnknown = 1,
        BitDepth8Bit,
        BitDepth10Bit
    }
    /// <summary>
    /// Every value after Unknown = 1 is implicit, so SuperMotion3xTorbetorParityDeprecated is 8 and
    /// UltraMotion10xTorbetorParity is 21. Inserting or reordering a member renumbers every later
    /// one and changes the meaning of values already stored or received, so new members go at the
    /// end.
    /// </summary>
    internal enum XsvrAvChnCfg
    {
        Unknown = 1,
        Recorder,
        Player,
        RecDualLink,
        PlayDualLink,
        Rec3DDualLink,
        Play3DDualLink,
        SuperMotion3xTorbetorParityDeprecated,
        SuperMotion3xIdenticalParity,
        SuperMotion3xTorbetorParity,
        SuperMotion2xTorbetorParity,
        Rec3D,
        Play3D,
        SuperMotion3xDualLinkTorbetorParity,
        SuperMotion2xDualLinkTorbetorParity,
        SuperMotion3x3DDualLinkTorbetorParity,
        SuperMotion2x3DDualLinkTorbetorParity,
        SuperMotion3x3DTorbetorParity,
        SuperMotion2x3DTorbetorParity,
        SuperMotion6xTorbetorParity,
        UltraMotion10xTorbetorParity //for 16p 12G 
    }
    /// <summary>
    /// The underscore in _12G is needed because a C# identifier cannot start with a digit; _12G is
    /// 8 and XIP is 9.
    /// </summary>
    internal enum XsrvAvChnWiringType
    {
        Unknown = 1,
        SingleLinkSdi,
        DualLinkSdi,
        DualLinkSdiTorbetor,
        ThreeGLevelA,
        ThreeGLevelB,
        ThreeGLevelBTorbetor,
        _12G,
        XIP
    }
    internal enum XsrvAvChn3DUsage
    {
        Unknown = 1,
        Yes,
        No
    }
    internal enum XsrvAvChnTwinRecUsage
    {
        Unknown = 1,
        Yes,
        No
    }
    /// <summary>
    /// Declaration order does not follow the numbers in the names: Slsm10X is 7, Slsm8X 8 and
    /// Slsm16X 9, so comparing values does not compare those multipliers.
    /// </summary>
    internal enum XsrvAvChnSlsmType
    {
        Unknown = 1,
        NotApplicable,
        Slsm2X,
        Slsm3X,
        Slsm4X,
        Slsm6X,
        Slsm10X,
        Slsm8X,
        Slsm16X
    }
    internal enum XsrvAvChnHDRType
    {
        Unknown = 1,
        None,
        PQ,
        SLog3,
        VLog,
        HLG
    }
    internal enum XsrvAvChnColorGamutType
    {
        Unknown = 1,
        Rec709,
        Rec2020,
        Rec601
    }
    internal enum XsrvCfgMode
    {
        Unknown = 1,
        MulticamLSM,
        LsmReplayOnly,
        SportLight,
        Server,
        Spotbox,
        VideoDelay,
        TwoChannelVTR,
        XSense,
        NeXT,
        FillAndKeyDualXSense,
        FillAndKeyDualSpotbox
    }
    internal enum XsrvDualLsmMode
    {
        Unknown = 1,
        NotApplicable,
        Enabled,
        Disabled
    }
    public enum EthPhysIfType
    {
        Unknown = 1,
        NotApplicable,
        OneGbeH3x,
        GatewayPc,
        OneGbeOnTge,
        TenGbeOnTge
    }

    public enum IfRedundancy
    {
        Unknown = 1,
        Enable,
        Disable,
        NotApplicable
    }
    public enum IfIdentifier
    {
        Unknown = 1,
        NoInterface,
        PcLan1,
        PcLan2,
        Gbe1,
        Gbe2
    }
    public enum IpMode
    {
        Unknown = 1,
        Static,
        DHCP
    }
    /// <summary>
    /// Address, mask and gateway are plain strings, so nothing here checks that they parse as IP
    /// addresses; the IfRedundancy, IfIdentifier and IpMode fields start at 1 and read as an
    /// unnamed 0 in a new entry.
    /// </summary>
    public struct ETHCFG_ENTRY
    {
        public string IpAddress_s;
        public string IpMask_s;
        public string DefGateway_s;
        public Host.IfOperStatus IfOperStatus_e;
        public EthPhysIfType EthPhysIfType_e;
        public string IfPhysAddress;
        public IfRedundancy IfRedundancy_e;
        public IfIdentifier IfIdentifier_e;
        public IpMode IpMode_e;
    }

    public enum IPInterfaceType
    {
        Unknown = 1,   // when not applicable
        SFPType,
        QSFPType
    }

    /// <summary>
    /// Apart from Unknown = 1, members follow the numbers in their names in ascending order, from
    /// Speed1G = 2 to Speed100G = 9. Unknown sorts below all of them, so it has to be excluded
    /// before values are compared.
    /// </summary>
    public enum IPIntefaceSpeed
    {
        Unknown = 1, // when not applicable
        Speed1G,
        Speed10G,
        Speed12_5G,
        Speed20G,
        Speed25G,
        Speed40G,
        Speed50G,
        Speed100G
    }

    public enum IPInterfaceStatus
    {
        Unknown = 1,
        Active,
        Inactive
    }

    public enum IPInterfaceExternal
    {
        Unknown = 1,
        True,
        False
    }

    /// <summary>
    /// Type, Speed, Status and External all start at 1, so each holds an unnamed 0 in a new entry
    /// until it is filled.
    /// </summary>
    public struct INTERFACE_IP_ENTRY
    {
        public IPInterfaceType Type;
        public string Name;  // eg_ xp3: Highest number of SFP and lower numbers of QSFP
        public IPIntefaceSpeed Speed;
        public IPInterfaceStatus Status;
        public IPInterfaceExternal External;
        public string MacAddress;
        public UInt32 TxBandwidth;  // value / 2048 to transform in bits/s
        public UInt32 RxBandwidth;
    }

    /// <summary>
    /// Storage snapshot returned through IXServer.StorageInfo_X. Its three collections are null in
    /// a default instance; Enclosures_O is an ordered ArrayList, while Disks_O and Raids_O are
    /// Hashtables looked up by key.
    /// </summary>
    public struct STORAGE_INFO
    {
        public XsrvStrType StrType_e;
        public UInt32 RemainingCapacity_U32;
        public UInt32 NominalCapacity_U32;
        public RaidType RaidType_e;
        public ArrayList Enclosures_O;
        public Hashtable Disks_O;
        public Hashtable Raids_O;

        public LoopRecording LoopRec_e;
        public UInt32 FieldCounter_U32;
        public RecFieldCounterStatus FieldCounterStatus_e;
    }

    public enum PsuRedundancy
    {
        Unknown = 1,
        NoRedundancy,
        Ok,
        Psu1Fault,
        Psu2Fault
    }

    /// <summary>
    /// Where the internal FansState distinguishes Fan1Fault (4) and Fan2Fault (5), this enum has a
    /// single FansFault (4), so a cast turns Fan2Fault into an unnamed 5.
    /// </summary>
    public enum XsrvFansState
    {
        Unknown = 1,
        NoFans,
        FansOk,
        FansFault
    }

    internal enum FansState
    {
        Unknown = 1,
        NoFans,
        FansOk,
        Fan1Fault,
        Fan2Fault
    }

    public enum XsrvStrType
    {
        Unknown = 1,
        ParallelScsi,
        Sas
    }

    public enum Thermal
    {
        Unknown = 1,
        TemperatureOk,
        Rising,
        Overheating
    }
    internal enum DbState
    {
        Unknown = 1,
        Ok,
        Corrupted,
    }

    /// <summary>
    /// Shares OK, ICMPError and SNMPError (0 to 2) with ProgressStatus, but from 3 on the two
    /// differ: 3 is KwdUploadError here and VersionUploadError there, and 4 is tooManyKwds here and
    /// NotEnoughFreeDiskSpace there.
    /// </summary>
    public enum KwdInstallProgressStatus
    {
        OK = 0,
        ICMPError,
        SNMPError,
        KwdUploadError,
        tooManyKwds
    }
    /// <summary>
    /// ProgressStatus_e is typed ProgressStatus, not KwdInstallProgressStatus; PercentComplete_i is
    /// a plain int, so nothing in the struct keeps it within 0 to 100.
    /// </summary>
    public struct KWD_UPLOAD_PROGRESS
    {
        public string pStatus_c;
        public string pServerName_c;
        public IHost Server_O;

        public ProgressStatus ProgressStatus_e;
        public bool Progress_b;
        public int PercentComplete_i;
        public Int64 BytesTotal_S64;
    }

    /// <summary>
    /// A default instance has both flags false, PercentComplete_i 0 and ProgressStatus_e OK, since
    /// ProgressStatus.OK is 0.
    /// </summary>
    public struct INSTALL_PROGRESS
    {
        public string pStatus_c;
        public string pServerName_c;
        public IHost Server_O;
        public ProgressStatus ProgressStatus_e;
        public bool ProgressInPercentage_b;
        public bool ProgressInStatus_B;
        public int PercentComplete_i;
        public Int64 BytesTotal_S64;
    }

    public enum ProgressStatus
    {
        OK = 0,
        ICMPError,
        SNMPError,
        VersionUploadError,
        NotEnoughFreeDiskSpace,
        tooManyVersions,
        BadAgentVersion,
        ServerIsInFaultyState,
        NotEnoughPhysicalMemory,
        PhysicalMemoryWarning,
        InvalidOsVersion
    }

    /// <summary>
    /// Where ENCLOSURE_ENTRY stores a raw Fans_U32 number, this public view holds fan state both as
    /// an XsrvFansState and as text in FansState_s.
    /// </summary>
    public struct ENCLOSURE
    {
        public uint Index_U32;
        public XsrvStrEnclType Type_e;
        public PsuRedundancy RedundantPsu_e;
        public XsrvFansState FansState_e;
        public string FansState_s;
        public Thermal Thermal_e;
    }

    internal struct ENCLOSURE_ENTRY
    {
        public uint Index_U32;
        public XsrvStrEnclType Type_e;
        public PsuRedundancy RedundantPsu_e;
        public uint Fans_U32;
        public Thermal Thermal_e;
    }

    /// <summary>
    /// Only two members, NoWarning = 1 and Warning = 2, so a default value is neither.
    /// </summary>
    public enum RaidAccessWarning
    {
        NoWarning = 1,
        Warning
    }

    public enum DskState
    {
        Unknown = 1,
        Ok,
        Disconnected,
        NotPresent,
        Spare,
        NotValid,
        NotUsed
    }

    public enum AggregatorState
    {
        Unknown = 1,
        Connected,
        Disconnected,
    }

    /// <summary>
    /// Capacity_i is a signed int and holds at most 2,147,483,647, half the range of
    /// DISK_ENTRY.Capacity_U32. Temperature_i is signed and can hold values below zero.
    /// DskAlertState_e and DskTempAlertState_e both default to OK (0).
    /// </summary>
    public struct DISK
    {
        public uint EnclIndex_U32;
        public uint EnclLabel_U32;
        public uint RaidIndex_U32;
        public DskState Status_e;
        public AlertState DskAlertState_e;
        public string pName_c;
        public string pModel_c;
        public string pRevLevel_c;
        public string pSN_c;
        public int Temperature_i;
        public int Capacity_i;
        public AlertState DskTempAlertState_e;
        public int SectorSize_i;
    }

    /// <summary>
    /// Internal disk row that also carries DiskIndex_U32, which the public DISK struct lacks; DISK
    /// has a pName_c text field instead.
    /// </summary>
    internal struct DISK_ENTRY
    {
        public UInt32 DiskIndex_U32;
        public UInt32 EnclIndex_U32;
        public UInt32 EnclLabel_U32;
        public UInt32 RaidIndex_U32;
        public UInt32 Capacity_U32;
        public DskState Status_e;
        public string pModel_c;
        public string pRevLevel_c;
        public string pSN_c;
        public int Temperature_i;
        public int SectorSize_i;
    }

    public enum RaidStatus
    {
        Unknown = 1,
        OK,
        RebuildInProgress,
        Degraded,
        Failed
    }

    public struct VERSION_ENTRY
    {
        public int Id_i;
        public string Name_s;
    }

    /// <summary>
    /// Extends ITorbetorMachine, so an XServer also exposes the product list, agent revision and
    /// trap-target operations. Each command returns a HostErrorStatus, and any data a command reads
    /// back arrives through a ref or out parameter.
    /// </summary>
    public interface IXServer : ITorbetorMachine
    {
        TorbetorPrdtState PrdtState_e { get; }
        string SoftwareRev_s { get; }
        System.Collections.Hashtable Boards_O { get; }
        System.Collections.Hashtable Ctrlers_O { get; }
        System.Collections.ArrayList Codes_O { get; }
        System.Collections.ArrayList Channels_O { get; }
        STORAGE_INFO StorageInfo_X { get; }
        SERVER_SYSTEM_INFO SrvSystemInfo_X { get; }
        SERVER_HARDWARE_TEMPERATURE SrvHardTemperature { get; }
        List<SFP_BANDWIDTH_ENTRY> SfpBandwidth { get; }
        List<ETHCFG_ENTRY> EthCfg { get; }
        List<INTERFACE_IP_ENTRY> IpInterface { get; }
        PcLanState PcLanMode { get; }


        HostErrorStatus Halt(Hashtable _htParams);
        HostErrorStatus StartLogExtraction(Hashtable _htParams);
        /// <summary>
        /// _Finished_b is passed by ref, so the caller has to assign it before the call, as C#
        /// requires for ref arguments.
        /// </summary>
        HostErrorStatus LogExtractionFinished(Hashtable _htParams, ref bool _Finished_b);
        /// <summary>
        /// _HddFreeKBytes_U32 is a ref uint, so the caller initialises it first; the result is
        /// capped at 4,294,967,295 by its 32-bit type.
        /// </summary>
        HostErrorStatus GetHddFreeKBytes(Hashtable _htParams, int _DiskNumber, ref uint _HddFreeKBytes_U32);
        /// <summary>
        /// As an out parameter, _PinguCmdStatus_S is assigned by any implementation that returns
        /// normally, so callers need not initialise it.
        /// </summary>
        HostErrorStatus InstallLinuxVersion(Hashtable _htParams, string _PinguCmd_S, out string _PinguCmdStatus_S);
        HostErrorStatus Reboot(Hashtable _htParams);
        HostErrorStatus ResetAlertsTreshold();
        HostErrorStatus UpdateCodes(Hashtable _htParams);
        HostErrorStatus UpdateBoards(Hashtable _htParams);
        HostErrorStatus UpdateRamCapacity(Hashtable _htParams);

        uint CurrentRevision { get; }
        List<string> InstalledVersions_O { get; }
        HostErrorStatus UpdateInstalledVersionAndCurrentRevision(Hashtable _htParams);
        HostErrorStatus RemoveInstalledVersion(Hashtable _htParams, string _VersionName_s);
        HostErrorStatus UpdateLsmRemote(Hashtable _htParams);
        List<LSM_REMOTE> LsmRemote_O { get; }
    }

    /// <summary>
    /// LogExtractionState and AdminState start at 0, so a zero-initialised field reads as Unknown.
    /// </summary>
    internal enum LogExtractionState
    {
        Unknown = 0,
        Ready,
        Busy
    }

    internal enum AdminState
    {
        Unknown = 0,
        Reboot,
        ExtractLog,
        Halt
    }

    /// <summary>
    /// Implicit values run from Unknown = 1 to DVCPRO_HD = 13, then BetaCodec jumps to 64, so 14 to
    /// 63 are unnamed.
    /// </summary>
    internal enum CodecType
    {
        Unknown = 1,
        MJPEG_TORBETOR,
        MJPEG_Std,
        MJPEG_Proxy,
        MPEG2_IField,
        MPEG2_IFrame,
        IMX,
        Avid_DNxHD_Lo,
        Avid_DNxHD_Hi,
        ProRes422,
        ProRes422_HQ,
        DVCPRO_50,
        DVCPRO_HD,
        BetaCodec = 64
    }
    /// <summary>
    /// Values have gaps: 16, 18 to 20, 24 to 29 and 38 to 39 are unnamed, and named members stop at
    /// 47 before NotApplicable = 199 and Unknown = 200. Unlike the other enums, 1 names a codec
    /// rather than Unknown, and casting an unnamed number such as 16 gives a value that
    /// Enum.IsDefined rejects.
    /// </summary>
    internal enum Codec
    {
        SDMjpegStd = 1,
        IMX30,
        IMX40,
        IMX50,
        HDMjpegTorbetor,
        HDMjpegStd,
        SDMjpegLowRes,
        AvidDNxHD8bLow,
        AvidDNxHD8bHigh,
        AvidDNxHD10bHigh,
        SDMPEG2Intra,
        HDMPEG2Intra,
        HDMJPEG4BandesMSBF,
        AppleProRes422,
        AppleProRes422HQ,
        AppleProRes422LT = 17,
        DVCPRO = 21,
        DVCPRO50,
        DVCPROHD,
        AVCIntra100 = 30,
        AVCIntra50,
        HdXdCam,
        LowResSDMjpegStd,
        XAVCIntra100,
        XAVC300,
        XAVC480,
        LowResH264,
        XAVCIntra200 = 40,
        DNxHR_SQ,
        DNxHR_HQ,
        DNxHR_HQX,
        AVCUltra,
        AppelProRes4k422LT,
        AppelProRes4k422SQ,
        AppelProRes4k422HQ,
        NotApplicable = 199,
        Unknown = 200
    }
    /// <summary>
    /// Progressive is 3 here, but ScanMode below has Na = 1, Progressive = 4 and Interlaced = 5, so
    /// a cast of InterlacedMode.Progressive to ScanMode gives Other.
    /// </summary>
    internal enum InterlacedMode
    {
        Unknown = 1,
        Interlaced,
        Progressive
    }
    internal enum ScanMode
    {
        Na = 1,
        Unknown,
        Other,
        Progressive,
        Interlaced
    }

    internal enum ControllerConType
    {
        Unknown = 1,
        RS422,
        RS232,
        Ethernet
    }

    internal enum ControllerState
    {
        Unknown = 1,
        Defined,
        Connected,
        Disconnected
    }

    /// <summary>
    /// Values are implicit, from Unknown = 1 to TORBETORLsmGORemote = 21, so new kinds are appended
    /// at the end to keep existing numbers.
    /// </summary>
    internal enum ControllerType
    {
        Unknown = 1,
        NoController,
        TORBETORRemote,
        AVSP,
        SonyBVW75,
        DD35,
        VDCP,
        Odetics,
        IPDP,
        EditRec,
        OdeticsFK,
        VDCP_FK,
        TouchScreen,
        Hypermotion,
        VDCPMix,
        Evertz,
        LinX,
        EVSXTnanoRemote,
        EVSXSenseRemote,
        NeXT,
        TORBETORLsmGORemote
    }

    /// <summary>
    /// Stores connection type and connection number as separate fields, while the public CONTROLLER
    /// has only a Connection_s string.
    /// </summary>
    internal struct CONTROLLER_ENTRY
    {
        public uint Index_U32;
        public ControllerConType ConType_e;
        public uint ConNumber_U32;
        public ControllerType Type_e;
        public ControllerState State_e;
    }

    internal enum ServerType
    {
        Unknown = 1,
        XT2_6U,
        XT2_4U,
        XL2_6U,
        XS_5U,
    }

    /// <summary>
    /// PAL is 2 here but 3 in XsrvVideoSystem, and NTSC is 3 here but 4 there, so the two enums
    /// cannot be cast into each other.
    /// </summary>
    internal enum VideoStd
    {
        Unknown = 1,
        PAL,
        NTSC,
        NTSCJ
    }
    internal enum DualLink3DMode
    {
        Unknown = 1,
        On,
        Off
    }
    internal enum RecordingMode
    {
        Unknown = 1,
        Global,
        PerChannel
    }
    /// <summary>
    /// PTPMonitoringFramerate and PTPMonitoringProfile each add a NotSupported member besides
    /// Unknown = 1, while PTPMonitoringLocked and PTPMonitoringStatus have only two named states.
    /// </summary>
    internal enum PTPMonitoringLocked
    {
        Unknown = 1,
        Yes,
        No
    }
    internal enum PTPMonitoringFramerate
    {
        Unknown = 1,
        Framerate25,
        Framerate2997,
        NotSupported
    }
    internal enum PTPMonitoringProfile
    {
        Unknown = 1,
        Ieee15882008,
        Aes672015,
        Smpte2059,
        InteropDefaultAesSmpte,
        InteropAesSmpte,
        NotSupported
    }
    internal enum PTPMonitoringStatus
    {
        Unknown = 1,
        Ok,
        Bad
    }

    public enum LoopRecording
    {
        Unknown = 1,
        On,
        Off
    }

    public enum RecFieldCounterStatus
    {
        Unknown = 1,
        Normal,
        Warning,
        Critical,
        LimitReached
    }

    /// <summary>
    /// RS422 is 0, so a default LsmRemoteConnectionType reads as RS422 rather than as an unknown
    /// state.
    /// </summary>
    public enum LsmRemoteConnectionType
    {
        RS422 = 0,
        Ethernet
    }

    public enum PcLanState
    {
        Unknown = 1,
        PcLanModeSingle,
        PcLanModeRedundancy,
        PcLanModeDual
    }

    /// <summary>
    /// Each row has an index and four UInt32 figures: a receive and transmit pair for SFP C and
    /// another for SFP D.
    /// </summary>
    public struct SFP_BANDWIDTH_ENTRY
    {
        public UInt32 Index_U32;
        public UInt32 SFP_C_Rx_U32;
        public UInt32 SFP_C_Tx_U32;
        public UInt32 SFP_D_Rx_U32;
        public UInt32 SFP_D_Tx_U32;
    }

    public enum OSDiv0Status
    {
        Unknown = 1,
        NotOccurred,
        Occurred
    }

    /// <summary>
    /// No member is 0: Success is 1 and Failure is 2, so a default value is neither.
    /// </summary>
    public enum SystemBackup
    {
        Success = 1,
        Failure
    }
    /// <summary>
    /// Unknown is 0 here, so an unset field reads as Unknown, whereas OSDiv0Status puts Unknown at
    /// 1.
    /// </summary>
    public enum SystemResponsiveness
    {
        Unknown = 0,
        Responsive,
        UnResponsive
    }

}
