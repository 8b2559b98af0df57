/*
 * Mirrors the state of a media server's SNMP agent into typed fields and fixed-size tables. The
 * four GetOIDs methods build request lists from the major and minor agent version parsed out of
 * mAgentSoftRev_s, and from counts learned in earlier replies. Update walks a table of results,
 * sends each OID to a field or table row by prefix, and converts its text value. Only Update sets
 * the channel, enclosure, RAID and disk counts, so the request loops that depend on them produce
 * nothing until those counts have been polled. Separate methods issue one-off get and set requests
 * for installed versions, controllers, RAM capacity and a shell command.
 */
using System;
using System.Collections;
using SNMPDll;
using ZenroLin.TorbetorCommon;
using ZenroLin.Host;

namespace ZenroLin.TorbetorXserver
{
    /// <summary>
    /// Extends CTorbetorXServerMib by overriding its four OID-list hooks and Update. The
    /// constructor creates every table and sets every scalar to a neutral value. Update then
    /// overwrites those values in place. The public getters hand out the arrays themselves, not
    /// copies, so a caller holding an array sees later polls without reading the property again.
    /// The one exception is the Ethernet table, which ResetEthernetConfig replaces with a new
    /// array.
    /// </summary>
    class CTorbetorServerXServerMib : CTorbetorXServerMib
    {
        #region private members

        /// <summary>
        /// These bounds size the tables the constructor creates. Update ignores any row index at or
        /// above the matching bound. The count handlers also refuse totals above their bound, so
        /// the per-row request loops driven by those counts never address a slot past the end of an
        /// array.
        /// </summary>
        public static int S_MaxSignal_i = 2;
        /// <summary>
        /// Caps m_NbEnclosures_U32. A reported enclosure count of 6 would be refused and the
        /// previous count kept.
        /// </summary>
        public static int S_MaxEncl_i = 5;
        /// <summary>
        /// Caps m_NbRaids_U32 and sizes m_StrRaid_X. Each RAID row adds seven OIDs to the status
        /// poll, so at most 112.
        /// </summary>
        public static int S_MaxRaid_i = 16;        // was 12
        /// <summary>
        /// Caps m_NbDisks_U32 and sizes m_StrDiskTable_X. A full disk table adds 108 × 9 OIDs to
        /// the status poll, or 108 × 10 once sector size is requested from minor 31.
        /// </summary>
        public static int S_MaxDisk_i = 108;       // was 71
        public static int S_MaxController_i = 8;
        /// <summary>
        /// Ten name OIDs plus one revision OID give the eleven-entry request array in
        /// UpdateInstalledVersionAndCurrentRevision.
        /// </summary>
        public static int S_MaxInstalledVersions_i = 10;
        /// <summary>
        /// Also bounds the embedded signal slots in Update. Indexes 2 up to 2 + 2 × 12 = 26
        /// (exclusive) are mapped onto the twelve input channels.
        /// </summary>
        public static int S_MaxRec = 12;
        public static int S_MaxPlayer = 12;
        /// <summary>
        /// With both halves at 12, the loops over input plus output channels run to at most 24,
        /// which equals the length of m_pChnEntry_X.
        /// </summary>
        public static int S_MaxChn = S_MaxRec + S_MaxPlayer;           // inputs (S_MaxRec) + outputs (S_MaxPlayers)
        public static int S_MaxVCodec = 8;
        /// <summary>
        /// Must match the six entries ResetEthernetConfig allocates, because Update indexes
        /// m_pEthCfg_X with any index below this value.
        /// </summary>
        public static int S_MaxEthCfgEntry = 6;    // win only
        /// <summary>
        /// Sizes m_SFPBandwidth and bounds the SFP request loop in GetOIDsStatusVar. Eight rows
        /// times five columns gives forty OIDs.
        /// </summary>
        public static int S_MaxSFP = 8;
        /// <summary>
        /// Twenty-two interfaces times eight columns give 176 OIDs in the status poll once minor 38
        /// is reached.
        /// </summary>
        public static int S_MaxIPInterface = 22;

        //--- root elements ---
        private static string S_OIDRootElementSrvMib = "1.3.6.1.4.1.5353.3.2.1.";

        //--- hardware (Xserver 5.8srv7 and more) ---
        private static string S_OIDSrvHardware = S_OIDRootElementSrvMib + "1.";
        /// <summary>
        /// Scalar OIDs end in ".0" and are compared whole. Table columns end in a dot, and a row
        /// number is appended when a request is built. Update then recovers that row with
        /// CUtility.S_GetArrayIndexFromOID.
        /// </summary>
        private static string S_OIDHardRedundantPsu = S_OIDSrvHardware + "2.0";
        private static string S_OIDHardEdition = S_OIDSrvHardware + "3.0";
        /// <summary>
        /// The three columns of the V-Codec temperature table share the row numbers 1 to
        /// S_MaxVCodec. The constructor presets each row's Index_U32 until the agent's own index
        /// column overwrites it.
        /// </summary>
        private static string S_OIDHardVCodecTempIndex = S_OIDSrvHardware + "4.1.1."; // append 1-8
        private static string S_OIDHardVCodecTempValue = S_OIDSrvHardware + "4.1.2."; // append 1-8
        private static string S_OIDHardVCodecTempState = S_OIDSrvHardware + "4.1.3."; // append 1-8
        private static string S_OIDHardBoardTemp = S_OIDSrvHardware + "5.0";
        private static string S_OIDHardCPUTemp = S_OIDSrvHardware + "6.0";
        private static string S_OIDHardMemoryTemp = S_OIDSrvHardware + "7.0";
        private static string S_OIDHardStorageTemp = S_OIDSrvHardware + "8.0";
        private static string S_OIDHardBoardTempState = S_OIDSrvHardware + "9.0";
        private static string S_OIDHardCPUTempState = S_OIDSrvHardware + "10.0";
        private static string S_OIDHardMemoryTempState = S_OIDSrvHardware + "11.0";
        private static string S_OIDHardStorageTempState = S_OIDSrvHardware + "12.0";
        /// <summary>
        /// Requested only from minor 36, inside the hardware block of GetOIDsStatusConst.
        /// </summary>
        private static string S_OIDHardAggregatorState = S_OIDSrvHardware + "13.0";  // Xserder 7.2, read-only

        //--- connections ---
        private static string S_OIDSrvConnections = S_OIDRootElementSrvMib + "2.";

        //  ethernet interface configuration
        private static string S_OIDConIpAddress        = S_OIDSrvConnections + "1.1.2."; // append 1-6
        /// <summary>
        /// Address, mask and gateway values are stored as the raw strings received. Status, type,
        /// redundancy, identifier and IP mode columns go through TorbetorServerConverter, and the
        /// physical address is decoded from the value's bytes.
        /// </summary>
        private static string S_OIDConIpMask           = S_OIDSrvConnections + "1.1.3."; // append 1-6
        private static string S_OIDConDefGateway       = S_OIDSrvConnections + "1.1.4."; // append 1-6
        private static string S_OIDConEthOperStatus    = S_OIDSrvConnections + "1.1.5."; // append 1-6
        private static string S_OIDConEthPhysIfType    = S_OIDSrvConnections + "1.1.6."; // append 1-6
        private static string S_OIDConIfPhysAddress    = S_OIDSrvConnections + "1.1.7."; // append 1-6
        private static string S_OIDConIfPhysRedundancy = S_OIDSrvConnections + "1.1.8."; // append 1-6
        private static string S_OIDConIfIdentifier     = S_OIDSrvConnections + "1.1.9."; // append 1-6
        private static string S_OIDConIfIpMode         = S_OIDSrvConnections + "1.1.10."; // append 1-6

        //  controller
        private static string S_OIDConType      = S_OIDSrvConnections + "2.1.2."; // append 1-8
        /// <summary>
        /// The number of controller rows polled comes from S_GetNbController, at most 8, which
        /// matches S_MaxController_i.
        /// </summary>
        private static string S_OIDConCtrNumber = S_OIDSrvConnections + "2.1.3."; // append 1-8
        private static string S_OIDConController = S_OIDSrvConnections + "2.1.4."; // append 1-8
        private static string S_OIDConState = S_OIDSrvConnections + "2.1.5."; // append 1-8

        //  signals
        private static string S_OIDSignalAlias = S_OIDSrvConnections + "3.1.2."; // append 1-2
        /// <summary>
        /// Rows 1 and 2 of the state column fill m_pSignal_X. Higher rows carry per-channel video
        /// and embedded audio states, which Update splits by even and odd index.
        /// </summary>
        private static string S_OIDSignalType = S_OIDSrvConnections + "3.1.3."; // append 1-2
        private static string S_OIDSignalState = S_OIDSrvConnections + "3.1.4."; // append 1-2

        //  PC-LAN mode (win)
        private static string S_OIDPcLanMode = S_OIDSrvConnections + "4.0";

        //  ip interface
        private static string S_OIDIPInterfaceType     = S_OIDSrvConnections + "5.1.2."; // append 1-22
        /// <summary>
        /// The IP interface table is polled as a whole, from minor 38, for all 22 rows regardless
        /// of how many interfaces the agent reports.
        /// </summary>
        private static string S_OIDIPInterfaceName     = S_OIDSrvConnections + "5.1.3."; // append 1-22
        private static string S_OIDIPInterfaceSpeed    = S_OIDSrvConnections + "5.1.4."; // append 1-22
        private static string S_OIDIPInterfaceStatus   = S_OIDSrvConnections + "5.1.5."; // append 1-22
        private static string S_OIDIPInterfaceExternal = S_OIDSrvConnections + "5.1.6."; // append 1-22
        private static string S_OIDIPInterfaceMacAddress = S_OIDSrvConnections + "5.1.7."; // append 1-22
        private static string S_OIDIPInterfaceTxBandwidth = S_OIDSrvConnections + "5.1.8."; // append 1-22
        private static string S_OIDIPInterfaceRxBandwidth = S_OIDSrvConnections + "5.1.9."; // append 1-22

        //--- audio/video ---
        private static string S_OIDSrvAudioVideo = S_OIDRootElementSrvMib + "3.";

        //  global
        private static string S_OIDAvNbInChannel = S_OIDSrvAudioVideo + "1.0";
        private static string S_OIDAvNbOutChannel = S_OIDSrvAudioVideo + "2.0";
        /// <summary>
        /// These three scalars set the channel counts. Two of them bound every per-channel loop in
        /// the GetOIDs methods.
        /// </summary>
        private static string S_OIDAvNbAudioChannel = S_OIDSrvAudioVideo + "3.0";

        //  a/v channel
        private static string S_OIDAvChnDescr            = S_OIDSrvAudioVideo + "4.1.2."; // append 1-16
        /// <summary>
        /// This legacy column packs channel type, wiring, 3D use and super-motion type into one
        /// value. It is requested only below minor 21, and Update splits it with the ToAvChn
        /// helpers.
        /// </summary>
        private static string S_OIDAvChnCfg              = S_OIDSrvAudioVideo + "4.1.3."; // append 1-16
        private static string S_OIDChnIntraVideoCodec    = S_OIDSrvAudioVideo + "4.1.4."; // append 1-16
        private static string S_OIDChnVideoEncodBitDepth = S_OIDSrvAudioVideo + "4.1.5."; // append 1-16
        private static string S_OIDChnIntraVideoBitRate  = S_OIDSrvAudioVideo + "4.1.6."; // append 1-16
        private static string S_OIDChnVideoStandard      = S_OIDSrvAudioVideo + "4.1.7."; // append 1-16
        private static string S_OIDChnInterlaced         = S_OIDSrvAudioVideo + "4.1.8."; // append 1-16
        private static string S_OIDChnVideoSystem        = S_OIDSrvAudioVideo + "4.1.9."; // append 1-16
        /// <summary>
        /// Polled only for input channels, since the loop in GetOIDsStatusVar runs to
        /// m_AvNbInChannel_U32.
        /// </summary>
        private static string S_OIDChnRecTimeToDiskFull  = S_OIDSrvAudioVideo + "4.1.10."; // append 1-8
        private static string S_OIDChnLtcTimeCode         = S_OIDSrvAudioVideo + "4.1.11."; // append 1-16
        private static string S_OIDChnUserTimeCode       = S_OIDSrvAudioVideo + "4.1.12."; // append 1-16
        private static string S_OIDChnState              = S_OIDSrvAudioVideo + "4.1.13."; // append 1-16
        private static string S_OIDChnPrimaryCtrl        = S_OIDSrvAudioVideo + "4.1.14."; // append 1-16
        private static string S_OIDChnSecondaryCtrl      = S_OIDSrvAudioVideo + "4.1.15."; // append 1-16
        private static string S_OIDChnCtrlMode           = S_OIDSrvAudioVideo + "4.1.16."; // append 1-16
        private static string S_OIDChnOsdCtrl            = S_OIDSrvAudioVideo + "4.1.17."; // append 1-16
        /// <summary>
        /// Requested only for rows up to the input count, and only for major 2 from minor 5 or
        /// major 4.
        /// </summary>
        private static string S_OIDChnRecShare           = S_OIDSrvAudioVideo + "4.1.18."; // append 1-12
        private static string S_OIDChnLongGopVideoCodec    = S_OIDSrvAudioVideo + "4.1.20."; // append 1-16
        private static string S_OIDChnLongGopVideoBitRate  = S_OIDSrvAudioVideo + "4.1.21."; // append 1-16
        private static string S_OIDChnLowResVideoCodec     = S_OIDSrvAudioVideo + "4.1.23."; // append 1-16
        private static string S_OIDChnLowResVideoBitRate   = S_OIDSrvAudioVideo + "4.1.24."; // append 1-16
        /// <summary>
        /// Columns 27 to 31 replace the legacy configuration column from minor 21. Color gamut and
        /// HDR follow from minor 32.
        /// </summary>
        private static string S_OIDChnType                   = S_OIDSrvAudioVideo + "4.1.27."; // append 1-16
        private static string S_OIDChnWiringType             = S_OIDSrvAudioVideo + "4.1.28."; // append 1-16
        private static string S_OIDChn3DUsage                = S_OIDSrvAudioVideo + "4.1.29."; // append 1-16
        private static string S_OIDChnSlsmType               = S_OIDSrvAudioVideo + "4.1.30."; // append 1-16
        private static string S_OIDChnTwinRecUsage           = S_OIDSrvAudioVideo + "4.1.31."; // append 1-16
        private static string S_OIDChnHDR                    = S_OIDSrvAudioVideo + "4.1.32."; // append 1-16
        private static string S_OIDChnColorGamut             = S_OIDSrvAudioVideo + "4.1.33."; // append 1-16
        /// <summary>
        /// Stream status is requested from minor 35. Update also accepts the delay column if it
        /// arrives, but neither GetOIDs method requests it.
        /// </summary>
        private static string S_OIDChnStreamsStatus          = S_OIDSrvAudioVideo + "4.1.34."; // append 1-16
        private static string S_OIDChnStreamsDelay           = S_OIDSrvAudioVideo + "4.1.35."; // append 1-16


        //--- storage ---
        private static string S_OIDSrvStorage = S_OIDRootElementSrvMib + "4.";

        //  storage global
        private static string S_OIDStrNominalcap = S_OIDSrvStorage + "1.0";
        /// <summary>
        /// Capacity scalars are stored as received. The StrNominalCap_U32 getter reconciles them.
        /// </summary>
        private static string S_OIDStrRemaincap = S_OIDSrvStorage + "2.0";
        /// <summary>
        /// Zero values for this status are ignored in Update, so the capacity status stays Unknown
        /// until the agent reports a non-zero state.
        /// </summary>
        private static string S_OIDStrCapStatus = S_OIDSrvStorage + "4.0";
        private static string S_OIDStrType = S_OIDSrvStorage + "5.0";
        /// <summary>
        /// Enclosure, RAID and disk counts are validated against their maximums in Update. They
        /// drive the per-row loops of the enclosure, RAID and disk tables.
        /// </summary>
        private static string S_OIDStrNbEnclosure = S_OIDSrvStorage + "7.0";
        private static string S_OIDStrNbRaid = S_OIDSrvStorage + "8.0";
        private static string S_OIDStrRaidType = S_OIDSrvStorage + "9.0";
        private static string S_OIDStrNbDisk = S_OIDSrvStorage + "10.0";

        //  storage table enclosure
        private static string S_OIDSrvStorageEncl = S_OIDSrvStorage + "11.";
        /// <summary>
        /// Enclosure type is polled with the configuration values. PSU, fans and thermal are polled
        /// with the status values.
        /// </summary>
        private static string S_OIDStrEncType = S_OIDSrvStorageEncl + "1.2.";  // append 1-S_MaxEncl_i
        private static string S_OIDStrEncRedundantPsu = S_OIDSrvStorageEncl + "1.5.";
        private static string S_OIDStrEncFans = S_OIDSrvStorageEncl + "1.6.";
        private static string S_OIDStrEncThermal = S_OIDSrvStorageEncl + "1.7.";

        //  storage table raid
        private static string S_OIDSrvStorageRaid = S_OIDSrvStorage + "12.";
        /// <summary>
        /// All seven RAID columns are polled per row for rows 1 to m_NbRaids_U32.
        /// </summary>
        private static string S_OIDStrRaidIndex = S_OIDSrvStorageRaid + "1.1."; // append 1-S_MaxRaid_i
        private static string S_OIDStrRaidStatus = S_OIDSrvStorageRaid + "1.2.";
        private static string S_OIDStrRaidRebuildProgress = S_OIDSrvStorageRaid + "1.3.";
        private static string S_OIDStrRaidReadRetry = S_OIDSrvStorageRaid + "1.4.";
        private static string S_OIDStrRaidReadFailed = S_OIDSrvStorageRaid + "1.5.";
        private static string S_OIDStrRaidWriteRetry = S_OIDSrvStorageRaid + "1.6.";
        private static string S_OIDStrRaidWriteFailed = S_OIDSrvStorageRaid + "1.7.";

        //  storage table disk
        private static string S_OIDSrvStorageDisk = S_OIDSrvStorage + "13."; //append 1-S_MaxDisk_i
        /// <summary>
        /// Each disk row is requested column by column, nine columns plus the sector size column
        /// from minor 31.
        /// </summary>
        private static string S_OIDStrDskEnclIndex = S_OIDSrvStorageDisk + "1.2.";
        private static string S_OIDStrDskEnclLabel = S_OIDSrvStorageDisk + "1.3.";
        private static string S_OIDStrDskRaidIndex = S_OIDSrvStorageDisk + "1.4.";
        private static string S_OIDStrDskModel = S_OIDSrvStorageDisk + "1.5.";
        private static string S_OIDStrDskSN = S_OIDSrvStorageDisk + "1.6.";
        private static string S_OIDStrDskRevLevel = S_OIDSrvStorageDisk + "1.7.";
        private static string S_OIDStrDskCapacity = S_OIDSrvStorageDisk + "1.8.";
        private static string S_OIDStrDskTemperature = S_OIDSrvStorageDisk + "1.9.";
        private static string S_OIDStrDskState = S_OIDSrvStorageDisk + "1.10.";
        /// <summary>
        /// Update parses this with int.Parse. The constructor default of -1 therefore remains until
        /// an agent at minor 31 or above reports a value.
        /// </summary>
        private static string S_OIDStrDskSectorSize = S_OIDSrvStorageDisk + "1.11.";   // xserver 7.2 and more

        /// <summary>
        /// Zero values are skipped in Update, so loop recording and recording mode stay Unknown
        /// until a positive value arrives.
        /// </summary>
        private static string S_OIDStrLoopRec = S_OIDSrvStorage + "14.0";
        private static string S_OIDStrRecMode = S_OIDSrvStorage + "15.0";
        private static string S_OIDStrFieldCounter = S_OIDSrvStorage + "16.0";
        private static string S_OIDStrFieldCounterStatus = S_OIDSrvStorage + "17.0";

        /// <summary>
        /// Requested from minor 33. Below that, the constructor defaults NoWarning and Success
        /// remain in force.
        /// </summary>
        private static string S_RaidAccessWarninStatus = S_OIDSrvStorage + "18.0";
        private static string S_SystemBackupWarningStatus = S_OIDSrvStorage + "19.0";

        //--- system ---
        private static string S_OIDSrvSystem = S_OIDRootElementSrvMib + "5.";
        /// <summary>
        /// Remaining capacity and its status are polled for major 3, major 4, or major 2 from minor
        /// 3. RAM capacity is polled from minor 12, or on demand through UpdateRamCapacity.
        /// </summary>
        private static string S_OIDOsRemaincap = S_OIDSrvSystem + "2.0";
        private static string S_OIDOsCapStatus = S_OIDSrvSystem + "4.0";
        private static string S_OIDOsRamCap = S_OIDSrvSystem + "5.0";
        private static string S_OIDOsDiv0Status = S_OIDSrvSystem + "6.0";
        /// <summary>
        /// Requested from minor 35 and matched by Equals in the system branch of Update.
        /// </summary>
        private static string S_OIDOsSystemResponsiveness = S_OIDSrvSystem + "8.0"; // win only

        //--- monitoring ---
        private static string S_OIDSrvMonitoring = S_OIDRootElementSrvMib + "6.";

        //-- SFP bandwidth monitoring
        private static string S_OIDSrvSFPBandwidthTable    = S_OIDSrvMonitoring + "10.1.";
        /// <summary>
        /// Every SFP column is handled in Update's separate monitoring block, outside the SRV MIB
        /// chain. SFP OIDs also pass the SRV MIB prefix test, but that chain has no branch for
        /// them.
        /// </summary>
        private static string S_OIDSrvSFPBandwidthIndex    = S_OIDSrvSFPBandwidthTable + "1.";    // append 1-2
        private static string S_OIDSrvSFPBandwidthSFP_C_Rx = S_OIDSrvSFPBandwidthTable + "2.";    // append 1-2
        private static string S_OIDSrvSFPBandwidthSFP_C_Tx = S_OIDSrvSFPBandwidthTable + "3.";    // append 1-2
        private static string S_OIDSrvSFPBandwidthSFP_D_Rx = S_OIDSrvSFPBandwidthTable + "4.";    // append 1-2
        private static string S_OIDSrvSFPBandwidthSFP_D_Tx = S_OIDSrvSFPBandwidthTable + "5.";    // append 1-2

        //-- PTP Monitoring

        private static string S_OIDSrvMonitoringPTP      = S_OIDRootElementSrvMib + "7.";
        /// <summary>
        /// The PTP root is a sibling of the monitoring root, not a child of it. PTP OIDs therefore
        /// do not pass the S_OIDSrvMonitoring test and are handled by their own block in Update.
        /// </summary>
        private static string S_OIDSrvPTPStatus          = S_OIDSrvMonitoringPTP + "1.0";
        private static string S_OIDSrvPTPLocked          = S_OIDSrvMonitoringPTP + "2.0";
        private static string S_OIDSrvPTPClockMacAddress = S_OIDSrvMonitoringPTP + "3.0";
        private static string S_OIDSrvPTPFramerate       = S_OIDSrvMonitoringPTP + "4.0";
        private static string S_OIDSrvPTPMasterModule    = S_OIDSrvMonitoringPTP + "5.0";
        private static string S_OIDSrvPTPProfile         = S_OIDSrvMonitoringPTP + "6.0";
        private static string S_OIDSrvPTPDomain          = S_OIDSrvMonitoringPTP + "7.0";


        //-------------------- XSRV MIB --------------------

        //--- root elements ---
        private static string S_OIDRootElementXsrvMib = "1.3.6.1.4.1.5353.3.2.2.";

        //--- auxiliary state ---
        private static string S_OIDXSrvAuxState = S_OIDRootElementXsrvMib + "1.";
        /// <summary>
        /// Facility name is polled from minor 10 and the four licence shortage values from minor
        /// 41. All are matched by Equals.
        /// </summary>
        private static string S_OIDXSrvAsFacilityName = S_OIDXSrvAuxState + "4.0";
        private static string S_OIDXSrvAsLackLicences24 = S_OIDXSrvAuxState + "5.0";
        private static string S_OIDXSrvAsLackLicences1 = S_OIDXSrvAuxState + "6.0";
        private static string S_OIDXSrvAsLackLicences10M = S_OIDXSrvAuxState + "7.0";
        private static string S_OIDXSrvAsLackLicencesStopped = S_OIDXSrvAuxState + "8.0";

        //--- configuration ---
        private static string S_OIDXSrvCfg = S_OIDRootElementXsrvMib + "2.";
        /// <summary>
        /// Configuration mode is always part of the constant configuration poll. Time sync values
        /// are in the status poll, with the copy mode from minor 9.
        /// </summary>
        private static string S_OIDCfgMode = S_OIDXSrvCfg + "1.0";
        private static string S_OIDCfgTimeSyncCfg = S_OIDXSrvCfg + "2.0";
        private static string S_OIDCfgTimeSyncPeriod = S_OIDXSrvCfg + "3.0";
        private static string S_OIDCfgClipDefCopyMode = S_OIDXSrvCfg + "5.0";
        private static string S_OIDCfgDualLsmMode = S_OIDXSrvCfg + "6.0";

        //--- x-net ---
        private static string S_OIDXSrvXNet = S_OIDRootElementXsrvMib + "3.";
        /// <summary>
        /// Number, name and speed are polled once with the configuration. The remaining x-net
        /// values are polled with the status, with visibility and server replacing the two type
        /// values from minor 33.
        /// </summary>
        private static string S_OIDXNeNumber = S_OIDXSrvXNet + "1.0";
        private static string S_OIDXNetName = S_OIDXSrvXNet + "2.0";
        private static string S_OIDXNetSpeed = S_OIDXSrvXNet + "3.0";
        private static string S_OIDXNetTypeCfg = S_OIDXSrvXNet + "4.0";
        private static string S_OIDXNetTypeOp = S_OIDXSrvXNet + "5.0";
        private static string S_OIDXNetClipEdit = S_OIDXSrvXNet + "6.0";
        private static string S_OIDXNetNbLocalClip = S_OIDXSrvXNet + "7.0";
        private static string S_OIDXNetNbLocalClipState = S_OIDXSrvXNet + "9.0";
        private static string S_OIDXNetNbNetClip = S_OIDXSrvXNet + "10.0";
        private static string S_OIDXNetDbState = S_OIDXSrvXNet + "11.0";
        private static string S_OIDXNetConState = S_OIDXSrvXNet + "12.0";
        private static string S_OIDXNetTrafficState = S_OIDXSrvXNet + "13.0";
        private static string S_OIDXNetVisibiliy = S_OIDXSrvXNet + "14.0";
        private static string S_OIDXNetServer = S_OIDXSrvXNet + "15.0";

        //--- GigE ---
        private static string S_OIDXSrvGigE = S_OIDRootElementXsrvMib + "4.";
        /// <summary>
        /// Both GigE counters are polled from minor 9 and stored unchecked as unsigned integers.
        /// </summary>
        private static string S_OIDGigEOpenConn = S_OIDXSrvGigE + "1.0";
        private static string S_OIDGigEMaxConn = S_OIDXSrvGigE + "2.0";

        //-------------------------------------------------------
        private static string S_OIDRootXServerExprMib = "1.3.6.1.4.1.5353.6.1.";
        /// <summary>
        /// Update has no branch for this root. These OIDs are used only by the version-listing,
        /// version-removal and shell command methods, which read or write them directly.
        /// </summary>
        private static string S_OIDExprRemoveVersion = S_OIDRootXServerExprMib + "2.4.0";
        private static string S_OIDExprVersionName = S_OIDRootXServerExprMib + "2.5.1.2."; // append 1-9
        /// <summary>
        /// InstallLinuxVersion writes the command here after first writing a pending marker into
        /// the status OID below, then reads that status back on later calls.
        /// </summary>
        private static string S_OidExprPinguShellCmd_S = S_OIDRootXServerExprMib + "4.1.0";
        private static string S_OidExprPinguShellCmdStatus_S = S_OIDRootXServerExprMib + "4.2.0";
        /// <summary>
        /// Appended as the last OID after the ten version name OIDs in
        /// UpdateInstalledVersionAndCurrentRevision.
        /// </summary>
        private static string S_OidExprVersionRevision_S = S_OIDRootXServerExprMib + "2.6.0";
#endregion

#region overriden

        /// <summary>
        /// Builds the list of configuration values read once per agent. Each group is gated on the
        /// parsed major and minor version. Several of these values, the input and output channel
        /// counts and the enclosure count, feed the loops of GetOIDsConfigVar and GetOIDsStatusVar.
        /// </summary>
        protected override ArrayList GetOIDsConfigConst()
        {
            UInt32 MajorVersion_U32;
            UInt32 MinorVersion_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out MajorVersion_U32, out MinorVersion_U32);
            // True for major 2 with minor 31 or above; minor 31 itself counts. Any other major
            // gives false.
            bool b_IsVersionGreaterThan2_31 = ((2 == MajorVersion_U32) && !(MinorVersion_U32 < 31));

            ArrayList OidsList_O = new ArrayList();

            //-- Ethernet --
            if ((2 == MajorVersion_U32) && (25 <= MinorVersion_U32))    //25 = 5.8srv7 !!!
            {
                // Rows 2 and 3 of the physical address column from minor 25, and row 4 from minor
                // 31. Minor 30 therefore gets two rows and minor 31 three.
                OidsList_O.Add(S_OIDConIfPhysAddress + "2");
                OidsList_O.Add(S_OIDConIfPhysAddress + "3");
            }
            if (b_IsVersionGreaterThan2_31)
            {
                OidsList_O.Add(S_OIDConIfPhysAddress + "4");
            }

            //-- Signal Alias --
            OidsList_O.Add(S_OIDSignalAlias + "1");
            // Only the two fixed signal rows are read here. The per-channel signal rows are
            // requested later with the status values.
            OidsList_O.Add(S_OIDSignalAlias + "2");

            //-- Signal Type --
            OidsList_O.Add(S_OIDSignalType + "1");
            OidsList_O.Add(S_OIDSignalType + "2");

            //-- Signal State (see also Status Var)--
            OidsList_O.Add(S_OIDSignalState + "1");
            OidsList_O.Add(S_OIDSignalState + "2");

            //-- A/V Info --
            OidsList_O.Add(S_OIDAvNbInChannel);
            // Row 1 of each channel column is requested here. In Update, interlace, video system
            // and bit depth ignore the row and fill global fields. Video standard, codec and bit
            // rate fill per-channel or input/output fields.
            OidsList_O.Add(S_OIDAvNbOutChannel);
            OidsList_O.Add(S_OIDAvNbAudioChannel);
            OidsList_O.Add(S_OIDChnVideoStandard + "1");
            OidsList_O.Add(S_OIDChnInterlaced + "1");
            OidsList_O.Add(S_OIDChnVideoSystem + "1");
            OidsList_O.Add(S_OIDChnIntraVideoCodec + "1");
            OidsList_O.Add(S_OIDChnVideoEncodBitDepth + "1");
            OidsList_O.Add(S_OIDChnIntraVideoBitRate + "1");
            //LongGop
            if ((2 == MajorVersion_U32) && (20 <= MinorVersion_U32))
            {
                // The gate at minor 20 matches AgentVersionChangedHandler, which resets these
                // columns to NotApplicable for agents below minor 20.
                OidsList_O.Add(S_OIDChnLongGopVideoCodec + "1");
                OidsList_O.Add(S_OIDChnLongGopVideoBitRate + "1");
                OidsList_O.Add(S_OIDChnLowResVideoCodec + "1");
                OidsList_O.Add(S_OIDChnLowResVideoBitRate + "1");
            }

            //-- Storage --
            OidsList_O.Add(S_OIDStrNominalcap);
            // The enclosure count read here bounds the enclosure loops in GetOIDsConfigVar and
            // GetOIDsStatusVar. The RAID and disk counts bound the status loops.
            OidsList_O.Add(S_OIDStrType);
            OidsList_O.Add(S_OIDStrNbEnclosure);
            OidsList_O.Add(S_OIDStrNbRaid);
            OidsList_O.Add(S_OIDStrRaidType);
            OidsList_O.Add(S_OIDStrNbDisk);
            // True for major 2 from minor 5 and for major 4. Any major 3 agent gets neither value,
            // so both stay Unknown.
            if (((2 == MajorVersion_U32) && ((5 <= MinorVersion_U32) || (7 <= MinorVersion_U32))) || (4 == MajorVersion_U32))
            {
                OidsList_O.Add(S_OIDStrLoopRec);
                OidsList_O.Add(S_OIDStrRecMode);
            }

            //-- System --
            if ((2 == MajorVersion_U32) && (12 <= MinorVersion_U32))
                OidsList_O.Add(S_OIDOsRamCap);

            //-- Auxiliary State --
            if ((2 == MajorVersion_U32) && (10 <= MinorVersion_U32))
                OidsList_O.Add(S_OIDXSrvAsFacilityName);

            // The four licence shortage values are added together from minor 41. Below that the
            // fields keep their default enum value.
            if ((2 == MajorVersion_U32) && (41 <= MinorVersion_U32))
            {
                OidsList_O.Add(S_OIDXSrvAsLackLicences24);
                OidsList_O.Add(S_OIDXSrvAsLackLicences1);
                OidsList_O.Add(S_OIDXSrvAsLackLicences10M);
                OidsList_O.Add(S_OIDXSrvAsLackLicencesStopped);
            }

            //-- Configuration --
            OidsList_O.Add(S_OIDCfgMode);
            // Dual mode is read from minor 26. Below that m_XsrvDualLsmMode_e stays Unknown.
            if ((2 == MajorVersion_U32) && (26 <= MinorVersion_U32))
                OidsList_O.Add(S_OIDCfgDualLsmMode);

            //-- X-Net --
            OidsList_O.Add(S_OIDXNeNumber);
            // The x-net name is passed through CUtility.S_strCheck in Update, and the number is
            // parsed unchecked as an unsigned integer.
            OidsList_O.Add(S_OIDXNetName);
            OidsList_O.Add(S_OIDXNetSpeed);

            return OidsList_O;
        }

        /// <summary>
        /// Builds per-channel and per-enclosure configuration requests. It relies on
        /// m_AvNbInChannel_U32, m_AvNbOutChannel_U32 and m_NbEnclosures_U32, which only Update
        /// sets. Run before those counts are known, it returns an empty list apart from the
        /// version-gated output standard.
        /// </summary>
        protected override ArrayList GetOIDsConfigVar()
        {
            ArrayList OidsList_O = new ArrayList();

            UInt32 MajorVersion_U32;
            UInt32 MinorVersion_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out MajorVersion_U32, out MinorVersion_U32);

            // Walks inputs first, then outputs. With 4 inputs and 2 outputs, i runs 1 to 6: rows 1
            // to 4 are inputs and rows 5 and 6 outputs.
            for (int i = 1; i <= (m_AvNbInChannel_U32 + m_AvNbOutChannel_U32); i++)
            {
                // From minor 21 the split columns are requested. Below it only the legacy packed
                // column is requested, and Update derives the same four fields from it.
                if ((2 == MajorVersion_U32) && (21 <= MinorVersion_U32))  // Xsrv 7.1 SM2.0
                {
                    OidsList_O.Add(S_OIDChnType + i);
                    OidsList_O.Add(S_OIDChnWiringType + i);
                    OidsList_O.Add(S_OIDChn3DUsage + i);
                    OidsList_O.Add(S_OIDChnSlsmType + i);
                    // This check runs only inside the minor 21 block, so twin recording usage
                    // starts at minor 22.
                    if (22 <= MinorVersion_U32)
                        OidsList_O.Add(S_OIDChnTwinRecUsage + i);

                    // Repeats the major check already implied by the enclosing block. The effect
                    // is color gamut and HDR from minor 32.
                    if ((2 == MajorVersion_U32) && (32 <= MinorVersion_U32))  // Xsrv 7.7 SM2.0
                    {
                        OidsList_O.Add(S_OIDChnColorGamut + i);
                        OidsList_O.Add(S_OIDChnHDR + i);
                    }
                }
                else
                    OidsList_O.Add(S_OIDAvChnCfg + i);

                //-- Rec Share --
                if (i <= m_AvNbInChannel_U32)
                {
                    // Same version test as the loop recording gate in GetOIDsConfigConst, applied
                    // only to input rows.
                    if (((2 == MajorVersion_U32) && ((5 <= MinorVersion_U32) || (7 <= MinorVersion_U32))) || (4 == MajorVersion_U32))
                        OidsList_O.Add(S_OIDChnRecShare + i);
                }
                // codec
                if (m_AvNbOutChannel_U32 > 0 && (i == m_AvNbInChannel_U32 + 1))
                {
                    // Only the first output row gets codec requests. With 4 inputs and 2 outputs
                    // that is row 5, and row 6 gets none.
                    OidsList_O.Add(S_OIDChnIntraVideoCodec + i);
                    if ((2 == MajorVersion_U32) && (20 <= MinorVersion_U32))
                    {
                        OidsList_O.Add(S_OIDChnLongGopVideoCodec + i);
                    }
                }
            }

            // encl type
            for (uint u32_Encl = 1; u32_Encl <= m_NbEnclosures_U32; u32_Encl++)
            {
                // One type request per reported enclosure, rows 1 to m_NbEnclosures_U32, which
                // Update keeps at 5 or fewer.
                OidsList_O.Add(S_OIDStrEncType + u32_Encl);
            }

            if ((2 == MajorVersion_U32) && (33 <= MinorVersion_U32) && m_AvNbOutChannel_U32 > 0)   // xsrv 7.7
            {
                // With 4 inputs this requests row 5. Update sends any row other than the first to
                // m_ChnVideoOutStandard_e.
                OidsList_O.Add(S_OIDChnVideoStandard + (m_AvNbInChannel_U32 + 1));
            }

            return OidsList_O;
        }

        /// <summary>
        /// Builds the list of status values that depend only on the agent version, not on counts
        /// learned from replies. The Ethernet, controller, hardware and x-net groups widen at
        /// minors 9, 23, 31, 32, 33, 34, 36 and 38.
        /// </summary>
        protected override ArrayList GetOIDsStatusConst()
        {
            UInt32 MajorVersion_U32;
            UInt32 MinorVersion_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out MajorVersion_U32, out MinorVersion_U32);
            bool b_IsVersionGreaterThan2_31 = ((2 == MajorVersion_U32) && !(MinorVersion_U32 < 31));
            bool b_IsVersionGreaterThan2_38 = ((2 == MajorVersion_U32) && !(MinorVersion_U32 < 38));

            // Number of redundancy rows requested below: 4 normally, 6 from minor 38.
            Int32 s32_MaxEthCfgEntry = 4;
            if(b_IsVersionGreaterThan2_38)
                s32_MaxEthCfgEntry = 6;

            ArrayList Oids_O = new ArrayList();

            Oids_O.Add(S_OIDHardRedundantPsu);
            // The hardware temperature group starts at minor 32. Per-sensor states and the V-Codec
            // state column follow at minor 34, and the aggregator at minor 36.
            if ((2 == MajorVersion_U32) && (32 <= MinorVersion_U32))
            {
                Oids_O.Add(S_OIDHardEdition);
                Oids_O.Add(S_OIDHardBoardTemp);
                Oids_O.Add(S_OIDHardCPUTemp);
                Oids_O.Add(S_OIDHardMemoryTemp);
                Oids_O.Add(S_OIDHardStorageTemp);
                
                if (34 <= MinorVersion_U32)
                {
                    Oids_O.Add(S_OIDHardBoardTempState);
                    Oids_O.Add(S_OIDHardCPUTempState);
                    Oids_O.Add(S_OIDHardMemoryTempState);
                    Oids_O.Add(S_OIDHardStorageTempState);
                }

                // V-Codec temperature states
                for (UInt32 u32_VCodec = 1; u32_VCodec <= S_MaxVCodec; u32_VCodec++)
                {
                    // Always requests all S_MaxVCodec rows, whatever the fitted hardware. Update
                    // ignores rows whose index is not below 8.
                    Oids_O.Add(S_OIDHardVCodecTempIndex + u32_VCodec);
                    Oids_O.Add(S_OIDHardVCodecTempValue + u32_VCodec);
                    if (34 <= MinorVersion_U32)
                        Oids_O.Add(S_OIDHardVCodecTempState + u32_VCodec);
                }
                if (36 <= MinorVersion_U32)
                {
                    Oids_O.Add(S_OIDHardAggregatorState);
                }
            }

            //-- Ethernet & IP Configuration --
            Oids_O.Add(S_OIDConIpAddress + "2");
            // Rows 2 and 3 are always requested. Rows 1 and 4 follow from minor 31, and row 6 from
            // minor 38. No row 5 appears in the address, mask or gateway columns.
            Oids_O.Add(S_OIDConIpAddress + "3");
            if (b_IsVersionGreaterThan2_31)
            {
                Oids_O.Add(S_OIDConIpAddress + "1");
                Oids_O.Add(S_OIDConIpAddress + "4");
            }
            if (b_IsVersionGreaterThan2_38)
                Oids_O.Add(S_OIDConIpAddress + "6");

            // Unlike the address column, mask and gateway rows 1 to 3 are requested regardless of
            // version.
            Oids_O.Add(S_OIDConIpMask + "1");
            Oids_O.Add(S_OIDConIpMask + "2");
            Oids_O.Add(S_OIDConIpMask + "3");
            if (b_IsVersionGreaterThan2_31)
                Oids_O.Add(S_OIDConIpMask + "4");
            if (b_IsVersionGreaterThan2_38)
                Oids_O.Add(S_OIDConIpMask + "6");

            Oids_O.Add(S_OIDConDefGateway + "1");
            Oids_O.Add(S_OIDConDefGateway + "2");
            Oids_O.Add(S_OIDConDefGateway + "3");
            if (b_IsVersionGreaterThan2_31)
                Oids_O.Add(S_OIDConDefGateway + "4");
            if (b_IsVersionGreaterThan2_38)
                Oids_O.Add(S_OIDConDefGateway + "6");

            // Operational status starts with rows 2 and 3 at minor 9. At minor 38 it reaches rows
            // 1, 2, 3, 4 and 6.
            if ((2 == MajorVersion_U32) && (9 <= MinorVersion_U32))
            {
                Oids_O.Add(S_OIDConEthOperStatus + "2");
                Oids_O.Add(S_OIDConEthOperStatus + "3");
            }
            if (b_IsVersionGreaterThan2_31)
            {
                Oids_O.Add(S_OIDConEthOperStatus + "1");
                Oids_O.Add(S_OIDConEthOperStatus + "4");
            }
            if (b_IsVersionGreaterThan2_38)
            {
                Oids_O.Add(S_OIDConEthOperStatus + "6");
            }

            // Physical interface type is only ever requested for rows 2 and 3. The other slots
            // keep the values ResetEthernetConfig preset.
            if ((2 == MajorVersion_U32) && (23 <= MinorVersion_U32))
            {
                Oids_O.Add(S_OIDConEthPhysIfType + "2");
                Oids_O.Add(S_OIDConEthPhysIfType + "3");
            }


            //-- Ethernet PC-Lan --
            if (b_IsVersionGreaterThan2_38)
                Oids_O.Add(S_OIDPcLanMode);

            //IfRedundancy & IfIdentifier & IpMode
            if (b_IsVersionGreaterThan2_31)
            {
                // Identifier and IP mode start at rows 4 and 1 from minor 31, and row 6 joins from
                // minor 38.
                Oids_O.Add(S_OIDConIfIdentifier + "4");
                Oids_O.Add(S_OIDConIfIpMode + "1");
                Oids_O.Add(S_OIDConIfIpMode + "4");
                // At minor 31 this adds redundancy rows 1 to 4. From minor 38 it adds rows 1 to 6,
                // including row 5, unlike the columns above.
                for (int i = 1; i <= s32_MaxEthCfgEntry; i++)
                {
                    Oids_O.Add(S_OIDConIfPhysRedundancy + i);
                }
            }
            if (b_IsVersionGreaterThan2_38)
            {
                Oids_O.Add(S_OIDConIfIpMode + "6");
                Oids_O.Add(S_OIDConIfIdentifier + "6");
            }

            //-- Connection controller --
            int s32_NbController_i = S_GetNbController(MajorVersion_U32, MinorVersion_U32);
            // For major 2 at minor 9, S_GetNbController gives 8, so 32 OIDs are added: four
            // columns for each controller row.
            for (uint u32_Controller = 1; u32_Controller <= s32_NbController_i; u32_Controller++)
            {
                Oids_O.Add(S_OIDConType + u32_Controller);
                Oids_O.Add(S_OIDConCtrNumber + u32_Controller);
                Oids_O.Add(S_OIDConController + u32_Controller);
                Oids_O.Add(S_OIDConState + u32_Controller);
            }

            //-- Signal State --
            Oids_O.Add(S_OIDSignalState + "1");
            // Signal rows 1 and 2 also appear in the constant configuration list, so their state
            // is refreshed on every status poll as well.
            Oids_O.Add(S_OIDSignalState + "2");
            
            //-- Storage --
            Oids_O.Add(S_OIDStrNominalcap);
            // Nominal capacity is repeated here from the configuration list, so the
            // StrNominalCap_U32 getter compares two values from the same poll.
            Oids_O.Add(S_OIDStrRemaincap);
            Oids_O.Add(S_OIDStrCapStatus);
            //-- System --
            if (3 == MajorVersion_U32 || 4 == MajorVersion_U32 || ((2 == MajorVersion_U32) && (3 <= MinorVersion_U32)))
            {
                // Remaining capacity and its status are requested for major 3 or 4 regardless of
                // minor, and for major 2 from minor 3.
                Oids_O.Add(S_OIDOsRemaincap);
                Oids_O.Add(S_OIDOsCapStatus);
            }

            //-- Configuration --
            Oids_O.Add(S_OIDCfgTimeSyncCfg);
            // The raw period is stored unscaled. The TimeSyncPeriod getter divides it by 100.
            Oids_O.Add(S_OIDCfgTimeSyncPeriod);
            if ((2 == MajorVersion_U32) && (9 <= MinorVersion_U32))
                Oids_O.Add(S_OIDCfgClipDefCopyMode);

            //-- X-Net --
            Oids_O.Add(S_OIDXNetClipEdit);
            // Clip edit, counts, database, connection and traffic states are requested for every
            // agent version.
            Oids_O.Add(S_OIDXNetNbLocalClip);
            Oids_O.Add(S_OIDXNetNbLocalClipState);
            Oids_O.Add(S_OIDXNetNbNetClip);
            Oids_O.Add(S_OIDXNetDbState);
            Oids_O.Add(S_OIDXNetConState); //Xsrv 5.8 and more
            Oids_O.Add(S_OIDXNetTrafficState);  //Xsrv 7.0 and more
            // From minor 33, visibility and server replace the configured and operational type
            // values, which then keep their last stored values.
            if ((2 == MajorVersion_U32) && (33 <= MinorVersion_U32))
            {
                Oids_O.Add(S_OIDXNetVisibiliy);  //Xsrv 7.7 and more
                Oids_O.Add(S_OIDXNetServer);  //Xsrv 7.7 and more
            }
            else
            {
                Oids_O.Add(S_OIDXNetTypeCfg);
                Oids_O.Add(S_OIDXNetTypeOp);
            }

            //-- A/V --
            Oids_O.Add(S_OIDAvNbInChannel);

            //-- Storage --
            Oids_O.Add(S_OIDStrNbEnclosure);
            // The three table counts are polled with the status. A change in them resizes the
            // per-row loops in the next GetOIDsStatusVar call.
            Oids_O.Add(S_OIDStrNbRaid);
            Oids_O.Add(S_OIDStrNbDisk);
            Oids_O.Add(S_OIDStrType);

            //GigE
            if ((2 == MajorVersion_U32) && (9 <= MinorVersion_U32))
            {
                // Both GigE counters are added only from minor 9. Below that, both fields stay 0
                // from the constructor.
                Oids_O.Add(S_OIDGigEOpenConn);
                Oids_O.Add(S_OIDGigEMaxConn);                
            }
               
            return Oids_O;
        }

        /// <summary>
        /// Builds the fast-changing status requests. Most groups loop over the input, output,
        /// enclosure, RAID and disk counts that Update stored from earlier polls. The rest are
        /// gated on minor versions 21 to 38.
        /// </summary>
        protected override ArrayList GetOIDsStatusVar()
        {
            ArrayList Oids_O = new ArrayList();

            UInt32 MajorVersion_U32;
            UInt32 MinorVersion_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out MajorVersion_U32, out MinorVersion_U32);

            //-- A/V --
            for (int i = 1; i <= m_AvNbInChannel_U32; i++)
            {
                // One time-to-disk-full value per input row, rows 1 to m_AvNbInChannel_U32.
                Oids_O.Add(S_OIDChnRecTimeToDiskFull + i);
            }

            //-- Signal State (Xsrv 5.8 and 7.1 and more) --
            if ((2 == MajorVersion_U32) && (21 <= MinorVersion_U32))
            {
                // Two rows per input channel, starting at row 3. With 4 inputs u32_Sig runs 0 to
                // 7, so rows 3 to 10 are requested.
                for (uint u32_Sig = 0; u32_Sig < (2 * m_AvNbInChannel_U32); u32_Sig++)
                {
                    // Offset 3 skips the two fixed signal rows. Update then splits the higher rows
                    // into a video state and an embedded audio state per channel.
                    int OidIndex_i = 3 + (int)u32_Sig;
                    Oids_O.Add(S_OIDSignalState + OidIndex_i);
                }
            }

            //-- Input channels -- !!! USE OIDS before S_OIDChnWiringType !!!
            for (int i = 1; i <= (m_AvNbInChannel_U32 + m_AvNbOutChannel_U32); i++)
            {
                // Eight per-channel values for every input and output row, plus stream status from
                // minor 35. With 12 + 12 channels that is up to 216 OIDs.
                Oids_O.Add(S_OIDAvChnDescr + i);
                Oids_O.Add(S_OIDChnLtcTimeCode + i);
                Oids_O.Add(S_OIDChnUserTimeCode + i);
                Oids_O.Add(S_OIDChnState + i);
                Oids_O.Add(S_OIDChnPrimaryCtrl + i);
                Oids_O.Add(S_OIDChnSecondaryCtrl + i);
                Oids_O.Add(S_OIDChnCtrlMode + i);
                Oids_O.Add(S_OIDChnOsdCtrl + i);
                if ((2 == MajorVersion_U32) && (35 <= MinorVersion_U32))  // Xsrv 7.7 SM2.0
                {
                    Oids_O.Add(S_OIDChnStreamsStatus + i);
                }
            }

            //-- Slave Storage Enclosures Table --
            for (uint u32_Encl = 1; u32_Encl <= m_NbEnclosures_U32; u32_Encl++)
            {
                // Three status columns per enclosure row. The enclosure type is read with the
                // configuration instead.
                Oids_O.Add(S_OIDStrEncRedundantPsu + u32_Encl);
                Oids_O.Add(S_OIDStrEncFans + u32_Encl);
                Oids_O.Add(S_OIDStrEncThermal + u32_Encl);
            }

            //-- Raid Table --
            for (uint u32_Raid = 1; u32_Raid <= m_NbRaids_U32; u32_Raid++)
            {
                // Seven columns per RAID row. The rebuild progress default of 100 stays until the
                // agent's value arrives.
                Oids_O.Add(S_OIDStrRaidIndex + u32_Raid);
                Oids_O.Add(S_OIDStrRaidStatus + u32_Raid);
                Oids_O.Add(S_OIDStrRaidReadRetry + u32_Raid);
                Oids_O.Add(S_OIDStrRaidReadFailed + u32_Raid);
                Oids_O.Add(S_OIDStrRaidWriteRetry + u32_Raid);
                Oids_O.Add(S_OIDStrRaidWriteFailed + u32_Raid);
                Oids_O.Add(S_OIDStrRaidRebuildProgress + u32_Raid);
            }

            //-- Disk Table --
            for (uint u32_Disk = 1; u32_Disk <= m_NbDisks_U32; u32_Disk++)   //slicing
            {
                // Disk columns are requested together for rows 1 to m_NbDisks_U32. Sector size is
                // added from minor 31.
                Oids_O.Add(S_OIDStrDskTemperature + u32_Disk);
                Oids_O.Add(S_OIDStrDskState + u32_Disk);
                Oids_O.Add(S_OIDStrDskEnclIndex + u32_Disk);
                Oids_O.Add(S_OIDStrDskEnclLabel + u32_Disk);
                Oids_O.Add(S_OIDStrDskRaidIndex + u32_Disk);
                Oids_O.Add(S_OIDStrDskModel + u32_Disk);
                Oids_O.Add(S_OIDStrDskRevLevel + u32_Disk);
                Oids_O.Add(S_OIDStrDskSN + u32_Disk);
                Oids_O.Add(S_OIDStrDskCapacity + u32_Disk);
                //7.2 and more
                if ((2 == MajorVersion_U32) && (31 <= MinorVersion_U32))
                    Oids_O.Add(S_OIDStrDskSectorSize + u32_Disk);
            }

            //-- Storage -- (Xsrv 5.9 and more)
            if ((2 == MajorVersion_U32) && (22 <= MinorVersion_U32))
            {
                // Field counter and its status are requested from minor 22 and are parsed in
                // Update without a zero check.
                Oids_O.Add(S_OIDStrFieldCounter);
                Oids_O.Add(S_OIDStrFieldCounterStatus);
            }

            //-- Raid Access Warning (Xsrv 7.7 and more) 
            if ((2 == MajorVersion_U32) && (33 <= MinorVersion_U32))
            {
                // Both warning statuses are requested from minor 33. Below that the constructor
                // defaults remain.
                Oids_O.Add(S_SystemBackupWarningStatus);
                Oids_O.Add(S_RaidAccessWarninStatus);
            }

            //-- System -- (Xsrv 7.7 and more)
            if ((2 == MajorVersion_U32) && (33 <= MinorVersion_U32))
            {
                // Requested from minor 33 and stored by a direct enum cast of the parsed value.
                Oids_O.Add(S_OIDOsDiv0Status);
            }

            //-- System -- (Xsrv 7.9 and more)
            if ((2 == MajorVersion_U32) && (35 <= MinorVersion_U32))
            {
                // Requested from minor 35 and matched by Equals in the system branch of Update.
                Oids_O.Add(S_OIDOsSystemResponsiveness);
            }

            //-- Monitoring (Xsrv 8.2 and more)
            if ((2 == MajorVersion_U32) && (36 <= MinorVersion_U32))
            {
                // The PTP block starts at minor 36. Its seven scalars are handled in Update's
                // separate PTP block.
                Oids_O.Add(S_OIDSrvPTPStatus);
                Oids_O.Add(S_OIDSrvPTPLocked);
                Oids_O.Add(S_OIDSrvPTPClockMacAddress);
                Oids_O.Add(S_OIDSrvPTPFramerate);
                Oids_O.Add(S_OIDSrvPTPMasterModule);
                Oids_O.Add(S_OIDSrvPTPProfile);
                Oids_O.Add(S_OIDSrvPTPDomain);
            }

            //-- SFP bandwidth monitoring table (Xsrv 8.2 and more)
            if ((2 == MajorVersion_U32) && (37 == MinorVersion_U32)) // Xsrv 8.2 only
            {
                // Requested only when the minor is exactly 37. Agents at 36 or at 38 and above
                // send no SFP requests, and m_SFPBandwidth keeps its last values.
                for (uint u32_SFP = 1; u32_SFP <= S_MaxSFP; u32_SFP++)    // SFP0 !!8E
                {
                    Oids_O.Add(S_OIDSrvSFPBandwidthIndex    + u32_SFP);
                    Oids_O.Add(S_OIDSrvSFPBandwidthSFP_C_Rx + u32_SFP);
                    Oids_O.Add(S_OIDSrvSFPBandwidthSFP_C_Tx + u32_SFP);
                    Oids_O.Add(S_OIDSrvSFPBandwidthSFP_D_Rx + u32_SFP);
                    Oids_O.Add(S_OIDSrvSFPBandwidthSFP_D_Tx + u32_SFP);
                }
            }

            //-- Ethernet bandwidth monitoring (Xsrv 8.2 and more)
            if ((2 == MajorVersion_U32) && (38 <= MinorVersion_U32))
            {
                // From minor 38 all 22 interface rows are requested every status poll, eight
                // columns each.
                for (UInt32 u32_IfIndex = 1; u32_IfIndex <= S_MaxIPInterface; u32_IfIndex++)
                {
                    Oids_O.Add(S_OIDIPInterfaceType + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceName + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceSpeed + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceStatus + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceExternal + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceMacAddress + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceTxBandwidth + u32_IfIndex);
                    Oids_O.Add(S_OIDIPInterfaceRxBandwidth + u32_IfIndex);
                }
            }
            return Oids_O;
        }

        /// <summary>
        /// Reports true unconditionally.
        /// </summary>
        protected override bool IsLatestMib()
        {
            return true;
        }

        /// <summary>
        /// Builds every table at its full size with neutral values, so that getters and Update can
        /// index them before any poll arrives. The version-change handler is attached here so later
        /// version changes can reset version-dependent columns.
        /// </summary>
        public CTorbetorServerXServerMib(CSNMP _Snmp_O)
            : base(_Snmp_O)
        {
            // AgentVersionChangedHandler reads mAgentSoftRev_s, not its argument, to decide which
            // groups to reset.
            mAgentVersionChangedHandler += AgentVersionChangedHandler;

            // PSU and PC-LAN mode start Unknown. The hardware temperatures and edition are left at
            // their field defaults, 0 and null, until polled.
            m_RedundantPsu_e = PsuRedundancy.Unknown;
            m_PcLanMode_e = PcLanState.Unknown;
            // Must come before anything reads m_pEthCfg_X, since that array is created only inside
            // ResetEthernetConfig.
            ResetEthernetConfig();
            // All 22 interface slots start Unknown or empty, and keep those values for agents
            // below minor 38.
            m_IpInterface_X = new INTERFACE_IP_ENTRY[S_MaxIPInterface];
            for (uint u32 = 0; u32 < S_MaxIPInterface; u32++)
            {
                m_IpInterface_X[u32].Type = IPInterfaceType.Unknown;
                m_IpInterface_X[u32].Name = string.Empty;
                m_IpInterface_X[u32].Speed = IPIntefaceSpeed.Unknown;
                m_IpInterface_X[u32].Status = IPInterfaceStatus.Unknown;
                m_IpInterface_X[u32].External = IPInterfaceExternal.Unknown;
                m_IpInterface_X[u32].MacAddress = string.Empty;
                m_IpInterface_X[u32].TxBandwidth = 0;
                m_IpInterface_X[u32].RxBandwidth = 0;
            }

            m_SFPBandwidth = new SFP_BANDWIDTH_ENTRY[S_MaxSFP];
            for (uint u32 = 0; u32 < S_MaxSFP; u32++)
            {
                // Preset indexes are 1-based: slot 0 shows Index_U32 1. The agent's index column,
                // when polled, overwrites this.
                m_SFPBandwidth[u32].Index_U32 = u32 + 1;
                m_SFPBandwidth[u32].SFP_C_Rx_U32 = 0;
                m_SFPBandwidth[u32].SFP_C_Tx_U32 = 0;
                m_SFPBandwidth[u32].SFP_D_Rx_U32 = 0;
                m_SFPBandwidth[u32].SFP_D_Tx_U32 = 0;
            }

            m_HardwareVCodecTemp = new TEMPERATURE_ENTRY[S_MaxVCodec];
            for (uint u32 = 0; u32 < S_MaxVCodec; u32++)
            {
                // Same 1-based preset as the SFP rows. Slot u32 reads index u32 + 1.
                m_HardwareVCodecTemp[u32].Index_U32 = u32 + 1;
                m_HardwareVCodecTemp[u32].Value_U32 = 0;
                m_HardwareVCodecTemp[u32].State = TemperatureState.Unknown;
            }


            m_pController_X = new CONTROLLER_ENTRY[S_MaxController_i];
            for (UInt32 u32 = 0; u32 < S_MaxController_i; u32++)
            {
                // Controller slots get 1-based indexes and Unknown types. Update leaves those
                // Unknown values in place when the agent reports 0.
                m_pController_X[u32].Index_U32 = u32 + 1;
                m_pController_X[u32].ConType_e = ControllerConType.Unknown;
                m_pController_X[u32].ConNumber_U32 = 0;
                m_pController_X[u32].Type_e = ControllerType.Unknown;
                m_pController_X[u32].State_e = ControllerState.Unknown;
            }

            m_pSignal_X = new AVSIGNAL_ENTRY[S_MaxSignal_i];
            for (UInt32 u32 = 0; u32 < S_MaxSignal_i; u32++)
            {
                // Only the two fixed signal rows are kept here. Per-channel signal states live in
                // the channel entries.
                m_pSignal_X[u32].Alias_s = "";
                m_pSignal_X[u32].Type_e = SignalType.Unknown;
                m_pSignal_X[u32].State_e = SignalState.Unknown;
            }

            m_ChnVideoInStandard_e = XsrvVideoStd.Unknown;
            m_ChnVideoOutStandard_e = XsrvVideoStd.Unknown;
            // Channel counts start at 0, so the channel loops in GetOIDsConfigVar and
            // GetOIDsStatusVar produce no OIDs until Update has stored a count.
            m_AvNbInChannel_U32 = 0;
            m_AvNbOutChannel_U32 = 0;
            m_AvNbAudioChannel_U32 = 0;
            m_ChnInterlacedMode_e = InterlacedMode.Unknown;
            m_ChnVideoSystem_e = XsrvVideoSystem.Unknown;
            m_VideoEncodBitDepth_e = XsrvVideoEncodBitDepth.BitDepthUnknown;
            //-----
            m_pChnEntry_X = new AV_CHANNEL_ENTRY[S_MaxChn];
            // All 24 channel slots are cleared, covering 12 inputs followed by 12 outputs.
            for (UInt32 u32 = 0; u32 < S_MaxChn; u32++)
            {

                m_pChnEntry_X[u32].Descr_s = string.Empty;
                m_pChnEntry_X[u32].RecTimeToDskFull_U32 = 0;
                m_pChnEntry_X[u32].LTCTimeCode_s = string.Empty;
                m_pChnEntry_X[u32].UserTimeCode_s = string.Empty;
                m_pChnEntry_X[u32].State_e = XsrvAvChnState.Unknown;
                m_pChnEntry_X[u32].PrimaryCtrl_U32 = 0;
                m_pChnEntry_X[u32].SecondaryCtrl_U32 = 0;
                m_pChnEntry_X[u32].CtrlMode_e = XsrvAvChnCtrlMode.Unknown;
                m_pChnEntry_X[u32].OsdCtrl_e = XsrvAvChnOsdCtrl.Unknown;
                m_pChnEntry_X[u32].RecShare_U32 = 0;
                m_pChnEntry_X[u32].IntraCodec_e = Codec.Unknown;
                m_pChnEntry_X[u32].IntraBitRate_U32 = 0;

                m_pChnEntry_X[u32].ChnType_e = XsrvAvChnType.Unknown;
                m_pChnEntry_X[u32].WiringType_e = XsrvAvChnWiringType.Unknown;
                m_pChnEntry_X[u32].ThreeDUsage_e = XsrvAvChn3DUsage.Unknown;
                m_pChnEntry_X[u32].SlsmType_e = XsrvAvChnSlsmType.Unknown;
                m_pChnEntry_X[u32].TwinRecUsage = XsrvAvChnTwinRecUsage.Unknown;
                m_pChnEntry_X[u32].HDRType = XsrvAvChnHDRType.Unknown;
                m_pChnEntry_X[u32].ColorGamutType = XsrvAvChnColorGamutType.Unknown;
                m_pChnEntry_X[u32].StreamStatus = XsrvAvChanStreamStatusType.Unknown;
                m_pChnEntry_X[u32].StreamDelay = 0;

                // Filled from signal rows above 2 in Update: even indexes set the video state, odd
                // indexes the embedded audio state.
                m_pChnEntry_X[u32].VideoInState_e = SignalState.Unknown;
                m_pChnEntry_X[u32].AudioEmbedInState_e = SignalState.Unknown;
            }

            // Must follow the allocation of m_pChnEntry_X above, because it writes the long-GOP
            // and low-res fields of every slot.
            ResetMultiEssenceData();

            m_StrNominalCap_U32 = 0;
            m_StrRemainCap_U32 = 0;
            m_CapacityStatus_e = CapacityStatus.Unknown;
            m_StrType_e = XsrvStrType.Unknown;
            // All three counts start at 0. The enclosure, RAID and disk loops are therefore empty
            // until the storage counts are polled.
            m_NbEnclosures_U32 = m_NbRaids_U32 = m_NbDisks_U32 = 0;
            m_RaidType_e = RaidType.Unknown;

            // Disk slots get 1-based indexes and "Unknown" text so a display shows placeholders
            // before the first disk poll.
            m_StrDiskTable_X = new DISK_ENTRY[S_MaxDisk_i];
            for (UInt32 u32 = 0; u32 < S_MaxDisk_i; u32++)
            {
                m_StrDiskTable_X[u32].DiskIndex_U32 = u32 + 1;
                m_StrDiskTable_X[u32].EnclIndex_U32 = 0;
                m_StrDiskTable_X[u32].EnclLabel_U32 = 0;
                m_StrDiskTable_X[u32].Capacity_U32 = 0;
                m_StrDiskTable_X[u32].Status_e = DskState.Unknown;
                m_StrDiskTable_X[u32].pModel_c = "Unknown";
                m_StrDiskTable_X[u32].pRevLevel_c = "Unknown";
                m_StrDiskTable_X[u32].pSN_c = "Unknown";
                // -1 marks a temperature or sector size that has not been read yet. Update stores
                // whatever int.Parse gives, including negative values.
                m_StrDiskTable_X[u32].Temperature_i = -1; //ABNORMAL
                m_StrDiskTable_X[u32].SectorSize_i = -1;
            }

            m_pEncl_X = new ENCLOSURE_ENTRY[S_MaxEncl_i];
            for (UInt32 u32 = 0; u32 < S_MaxEncl_i; u32++)
            {
                m_pEncl_X[u32].Index_U32 = u32 + 1;
                m_pEncl_X[u32].Type_e = XsrvStrEnclType.Unknown;
                m_pEncl_X[u32].Thermal_e = Thermal.Unknown;
                m_pEncl_X[u32].RedundantPsu_e = PsuRedundancy.Unknown;
                m_pEncl_X[u32].Fans_U32 = 0;
            }

            // RAID slots keep index 0 until the agent's index column arrives, unlike disks and
            // enclosures, which get 1-based presets.
            m_StrRaid_X = new RAID_ENTRY[S_MaxRaid_i];
            for (UInt32 u32 = 0; u32 < S_MaxRaid_i; u32++)
            {
                m_StrRaid_X[u32].RaidIndex_U32 = 0;
                m_StrRaid_X[u32].RaidStatus_e = RaidStatus.Unknown;
                // Rebuild progress starts at 100 rather than 0, so an unpolled RAID does not
                // appear to be rebuilding from scratch.
                m_StrRaid_X[u32].RebuildProgress_U32 = 100;
                m_StrRaid_X[u32].ReadRetry_U32 = 0;
                m_StrRaid_X[u32].ReadFailed_U32 = 0;
                m_StrRaid_X[u32].WriteRetry_U32 = 0;
                m_StrRaid_X[u32].WriteFailed_U32 = 0;
            }

            m_LoopRecording_e = LoopRecording.Unknown;
            m_RecordingMode_e = RecordingMode.Unknown;
            m_FieldCounter_U32 = 0;
            m_FieldCounterStatus_e = RecFieldCounterStatus.Unknown;
            // These two start at non-Unknown values. Agents below minor 33, which never poll them,
            // therefore report NoWarning and Success.
            m_RaidAccessWarning = RaidAccessWarning.NoWarning;
            m_SystemBackupWarning = SystemBackup.Success;

            // System capacities start at 0. RAM capacity is also reset to 0 at the start of each
            // UpdateRamCapacity call.
            m_OsRemainCap_U32 = 0;
            m_OsCapacityStatus_e = CapacityStatus.Unknown;
            m_OsRamCap_U32 = 0;
            m_OSDiv0Status = OSDiv0Status.Unknown;
            m_OsSystemResponsiveness = SystemResponsiveness.Unknown;

            m_XsrvCfgMode_e = XsrvCfgMode.Unknown;
            m_XsrvTimeSyncCfg_e = XsrvTimeSyncCfg.Unknown;
            // Stored raw. The public getter divides by 100, so a stored 0 reads back as 0.
            m_TimeSyncPeriod = 0;
            m_ClipDefCopyMode_e = XsrvClipDefCopyMode.Unknown;
            m_XsrvDualLsmMode_e = XsrvDualLsmMode.Unknown;

            // X-net values start Unknown or empty. Zero replies for the enum values are skipped in
            // Update, so Unknown can persist.
            m_XNetNumber_U32 = 0;
            m_XNetTypeCfg_e = NetTypeCfg.Unknown;
            m_XNetTypeOp_e = NetTypeOp.Unknown;
            m_XNetVisibility_e = NetVisibility.Unknown;
            m_XNetServer_e = NetServer.Unknown;
            m_XNetName_s = "";
            m_XNetSpeed_e = NetSpeed.Unknown;
            m_XNetConState_e = XNetConState.Unknown;
            m_XNetTrafficState_e = XNetTrafficState.Unknown;
            m_XNetDbState_e = DbState.Unknown;
            m_XNetClipEdit_e = ClipEdit.Unknown;
            m_XNetNbLocalClip_U32 = 0;
            m_NbLocalClipState_e = NbLocalClipState.Unknown;
            m_XNetNbNetClip_U32 = 0;

            // Both counters use one chained assignment. They stay 0 for agents below minor 9.
            m_GigEOpenConn_U32 = m_GigEMaxConn_U32 = 0;
  
            // Ten version slots, matching the ten name OIDs requested by
            // UpdateInstalledVersionAndCurrentRevision.
            m_pInstalledVersions_X = new VERSION_ENTRY[S_MaxInstalledVersions_i];
            for (int i = 0; i < S_MaxInstalledVersions_i; i++)
            {
                // Id_i is 1-based and is the value RemoveInstalledVersion sends to the agent.
                m_pInstalledVersions_X[i].Id_i = i + 1;
                m_pInstalledVersions_X[i].Name_s = string.Empty;
            }
            // Stays 0 until UpdateInstalledVersionAndCurrentRevision reads the revision OID.
            m_currentRevision = 0;
        }

        /// <summary>
        /// Creates a fresh six-entry Ethernet table with per-slot presets. Because the reference is
        /// replaced, any array obtained earlier through pEthCfg_X keeps the old values and is no
        /// longer updated. It runs from the constructor, and from the version handler for agents
        /// that are not major 2 or are below minor 31.
        /// </summary>
        private void ResetEthernetConfig()
        {
            //-- Ethernet Config --
            m_pEthCfg_X = new ETHCFG_ENTRY[6];
            // LAN1
            m_pEthCfg_X[0].IfOperStatus_e = IfOperStatus.Up;
            // Slot 0 is preset to Up with static IP, since not every agent version sends its
            // status row. Physical type is NotApplicable.
            m_pEthCfg_X[0].EthPhysIfType_e = EthPhysIfType.NotApplicable;
            m_pEthCfg_X[0].IfRedundancy_e = IfRedundancy.Unknown;
            m_pEthCfg_X[0].IfIdentifier_e = IfIdentifier.PcLan1;
            m_pEthCfg_X[0].IpMode_e = IpMode.Static;
            // GBE 1
            m_pEthCfg_X[1].IfOperStatus_e = IfOperStatus.Unknown;
            // Slots 1 and 2 start Unknown for status and physical type. Those are the rows polled
            // first, from minors 9 and 23.
            m_pEthCfg_X[1].EthPhysIfType_e = EthPhysIfType.Unknown;
            m_pEthCfg_X[1].IfRedundancy_e = IfRedundancy.Unknown;
            m_pEthCfg_X[1].IfIdentifier_e = IfIdentifier.Gbe1;
            m_pEthCfg_X[1].IpMode_e = IpMode.Static;
            // GBE2
            m_pEthCfg_X[2].IfOperStatus_e = IfOperStatus.Unknown;
            m_pEthCfg_X[2].EthPhysIfType_e = EthPhysIfType.Unknown;
            m_pEthCfg_X[2].IfRedundancy_e = IfRedundancy.Unknown;
            m_pEthCfg_X[2].IfIdentifier_e = IfIdentifier.Gbe2;
            m_pEthCfg_X[2].IpMode_e = IpMode.Static;
            // Not used
            m_pEthCfg_X[3].IfOperStatus_e = IfOperStatus.Unknown;
            // Slots 3 and 4 are preset with Unknown identifier and IP mode. The IP mode rows
            // requested never reach them, although redundancy rows are polled there from minor 31.
            m_pEthCfg_X[3].EthPhysIfType_e = EthPhysIfType.NotApplicable;
            m_pEthCfg_X[3].IfRedundancy_e = IfRedundancy.Unknown;
            m_pEthCfg_X[3].IfIdentifier_e = IfIdentifier.Unknown;
            m_pEthCfg_X[3].IpMode_e = IpMode.Unknown;
            // Not Used
            m_pEthCfg_X[4].IfOperStatus_e = IfOperStatus.Unknown;
            m_pEthCfg_X[4].EthPhysIfType_e = EthPhysIfType.NotApplicable;
            m_pEthCfg_X[4].IfRedundancy_e = IfRedundancy.Unknown;
            m_pEthCfg_X[4].IfIdentifier_e = IfIdentifier.Unknown;
            m_pEthCfg_X[4].IpMode_e = IpMode.Unknown;
            // LAN 2
            m_pEthCfg_X[5].IfOperStatus_e = IfOperStatus.Up;  //ABNORMAL: LAN 2 virtual
            // Slot 5 carries the PC-LAN 2 identifier with static IP and Up status. Its rows are
            // requested from minor 38.
            m_pEthCfg_X[5].EthPhysIfType_e = EthPhysIfType.NotApplicable;
            m_pEthCfg_X[5].IfRedundancy_e = IfRedundancy.Unknown;
            m_pEthCfg_X[5].IfIdentifier_e = IfIdentifier.PcLan2;
            m_pEthCfg_X[5].IpMode_e = IpMode.Static;
        }

        /// <summary>
        /// Applies one batch of poll results. Each entry is found by its position key, its OID is
        /// routed through nested prefix tests to a field or table row, and its text is parsed into
        /// the target type. A value that does not fit the target type is logged and skipped, and
        /// the batch continues.
        /// </summary>
        public override void Update(Hashtable _htPollResults_O)
        {
            // Result keys are consecutive integers from 1. The loop stops at the first missing
            // key, so entries after a gap are never read.
            Int32 i = 1;
            while (_htPollResults_O.Contains(i))
            {
                // Each result is a Hashtable with a "value" entry holding a CSnmpData and an "oid"
                // entry holding the OID string.
                CSnmpData SnmpData_O = (CSnmpData)((Hashtable)_htPollResults_O[i])["value"];
                string sSnmpData = SnmpData_O.ToString();
                // The OID string decides the branch. The text form of the value is what most
                // branches parse.
                string Oid_S = (string)((Hashtable)_htPollResults_O[i])["oid"];

                // Only OverflowException is caught. A negative or oversized number given to
                // uint.Parse lands there, for example "-1" read as an unsigned count.
                try
                {
                    //-- root elements --
                    //-------------------- SRV MIB --------------------
                    if (Oid_S.StartsWith(S_OIDRootElementSrvMib))
                    {
                        //--- hardware ---
                        if (Oid_S.StartsWith(S_OIDSrvHardware))
                        {
                            // PSU redundancy is compared with Equals because it is a scalar. Most
                            // other hardware scalars use StartsWith on their full ".0" OID, which
                            // has the same effect for exact OIDs.
                            if (Oid_S.Equals(S_OIDHardRedundantPsu))
                                m_RedundantPsu_e = (PsuRedundancy)uint.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardEdition))
                                m_HardwareEdition = CUtility.S_strCheck(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardVCodecTempIndex))
                            {
                                // The index is used directly as an array slot, so the check
                                // against S_MaxVCodec keeps it inside the eight-entry table.
                                // Larger indexes are dropped silently.
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxVCodec)
                                {
                                    // The agent's index column overwrites the 1-based index the
                                    // constructor preset in that slot.
                                    m_HardwareVCodecTemp[Index_U32].Index_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDHardVCodecTempValue))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxVCodec)
                                {
                                    m_HardwareVCodecTemp[Index_U32].Value_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDHardVCodecTempState))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);

                                if (Index_U32 < S_MaxVCodec)
                                {
                                    // States are parsed as ushort before the enum cast, so a value
                                    // above 65535 raises the overflow that is logged.
                                    m_HardwareVCodecTemp[Index_U32].State = (TemperatureState)ushort.Parse(sSnmpData);
                                }
                            }

                            else if (Oid_S.StartsWith(S_OIDHardBoardTemp))
                                m_HardwareBoardTemp = ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardBoardTempState))
                                m_HardwareBoardTempState = (TemperatureState)ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardCPUTemp))
                                m_HardwareCPUTemp = ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardCPUTempState))
                                m_HardwareCPUTempState = (TemperatureState)ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardMemoryTemp))
                                m_HardwareMemoryTemp = ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardMemoryTempState))
                                m_HardwareMemoryTempState = (TemperatureState)ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardStorageTemp))
                                m_HardwareStorageTemp = ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardStorageTempState))
                                m_HardwareStorageTempState = (TemperatureState)ushort.Parse(sSnmpData);
                            else if (Oid_S.StartsWith(S_OIDHardAggregatorState))
                                m_HardwareAggregatorState = (AggregatorState)ushort.Parse(sSnmpData);
                        }
                        //--- connections ---
                        else if (Oid_S.StartsWith(S_OIDSrvConnections))
                        {
                            //  ethernet interface configuration
                            if (Oid_S.StartsWith(S_OIDConIpAddress))
                            {
                                // Each Ethernet column checks its index against S_MaxEthCfgEntry,
                                // which equals the six slots ResetEthernetConfig creates.
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].IpAddress_s = sSnmpData;
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConIpMask))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].IpMask_s = sSnmpData;
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConDefGateway))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].DefGateway_s = sSnmpData;
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConEthOperStatus))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    // Numeric codes go through TorbetorServerConverter rather than
                                    // a direct enum cast. The slot's value becomes whatever that
                                    // converter returns.
                                    m_pEthCfg_X[Index_U32].IfOperStatus_e = TorbetorServerConverter.IfOperStatusFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConEthPhysIfType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].EthPhysIfType_e = TorbetorServerConverter.EthPhysIfTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConIfPhysAddress))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    // The physical address is decoded from the raw bytes of the
                                    // value, not from its text form.
                                    m_pEthCfg_X[Index_U32].IfPhysAddress = CUtility.S_DecodePhysAddress(SnmpData_O.Bytes());
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConIfPhysRedundancy))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].IfRedundancy_e = TorbetorServerConverter.EthPhysRedundancyFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConIfIdentifier))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].IfIdentifier_e = TorbetorServerConverter.EthPhysIfIdentifierFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConIfIpMode))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxEthCfgEntry)
                                {
                                    m_pEthCfg_X[Index_U32].IpMode_e = TorbetorServerConverter.EthPhysIfIpModeFromU32(uint.Parse(sSnmpData));
                                }
                            }

                            //  controller
                            else if (Oid_S.StartsWith(S_OIDConType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                // A reported 0 is ignored, so the slot keeps Unknown or its last
                                // value. The same zero rule applies to the controller type and
                                // state below.
                                if ((Index_U32 < S_MaxController_i) && (0 < uint.Parse(sSnmpData)))
                                {
                                    m_pController_X[Index_U32].ConType_e = (ControllerConType)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConCtrNumber))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxController_i)
                                {
                                    // The controller number is stored even when 0, unlike the type
                                    // and state columns.
                                    m_pController_X[Index_U32].ConNumber_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConController))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if ((Index_U32 < S_MaxController_i) && (0 < uint.Parse(sSnmpData)))
                                {
                                    m_pController_X[Index_U32].Type_e = (ControllerType)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDConState))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if ((Index_U32 < S_MaxController_i) && (0 < uint.Parse(sSnmpData)))
                                {
                                    m_pController_X[Index_U32].State_e = (ControllerState)uint.Parse(sSnmpData);
                                }
                            }

                            //  signals
                            else if (Oid_S.StartsWith(S_OIDSignalAlias))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxSignal_i)
                                {
                                    m_pSignal_X[Index_U32].Alias_s = CUtility.S_strCheck(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDSignalType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxSignal_i)
                                {
                                    m_pSignal_X[Index_U32].Type_e = (SignalType)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDSignalState))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                // Indexes 0 and 1 fill the two fixed signal entries. Larger
                                // indexes fall through to the per-channel split below.
                                if (Index_U32 < S_MaxSignal_i)
                                {
                                    m_pSignal_X[Index_U32].State_e = (SignalState)uint.Parse(sSnmpData);
                                }
                                //Per channel embedded audio states
                                else if (Index_U32 < (2 + 2 * S_MaxRec))
                                {
                                    // Index 2 gives channel 0 video state, index 3 gives channel 0
                                    // audio state, and index 4 gives channel 1 video state. Index
                                    // 25 gives channel 11 audio state, the last one accepted.
                                    uint u32_Channel = (Index_U32 - 2) / 2;
                                    //EMBEDDED VIDEO SIGNALS
                                    if ((Index_U32 % 2) == 0)
                                        m_pChnEntry_X[u32_Channel].VideoInState_e = (SignalState)uint.Parse(sSnmpData);
                                    else //EMBEDDED AUDIO SIGNALS
                                        m_pChnEntry_X[u32_Channel].AudioEmbedInState_e = (SignalState)uint.Parse(sSnmpData);
                                }
                            }

                            //  PC-LAN mode (win)
                            else if (Oid_S.Equals(S_OIDPcLanMode))
                            {
                                // Parsed as ushort before the enum cast and stored whether zero or
                                // not.
                                m_PcLanMode_e = (PcLanState)ushort.Parse(sSnmpData);
                            }
                            //  IP Interface
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    // IP interface columns accept any parsed value, including 0,
                                    // for slots below 22.
                                    m_IpInterface_X[Index_U32].Type = (IPInterfaceType)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceName))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    // Name and MAC text are stored as received, without
                                    // CUtility.S_strCheck, unlike most other strings in this
                                    // method.
                                    m_IpInterface_X[Index_U32].Name = sSnmpData;
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceSpeed))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    m_IpInterface_X[Index_U32].Speed = (IPIntefaceSpeed)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceStatus))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    m_IpInterface_X[Index_U32].Status = (IPInterfaceStatus)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceExternal))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    m_IpInterface_X[Index_U32].External = (IPInterfaceExternal)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceMacAddress))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    m_IpInterface_X[Index_U32].MacAddress = sSnmpData;
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceTxBandwidth))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    m_IpInterface_X[Index_U32].TxBandwidth = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDIPInterfaceRxBandwidth))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxIPInterface)
                                {
                                    m_IpInterface_X[Index_U32].RxBandwidth = uint.Parse(sSnmpData);
                                }
                            }
                        }
                        //--- audio/video ---
                        else if (Oid_S.StartsWith(S_OIDSrvAudioVideo))
                        {
                            //--- a/v channel ---
                            if (Oid_S.StartsWith(S_OIDChnIntraVideoBitRate))
                            {
                                // Intra bit rate is stored even when 0. The codec branch below
                                // skips a zero reading.
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].IntraBitRate_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnIntraVideoCodec))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if ((Index_U32 < S_MaxChn) && (0 < uint.Parse(sSnmpData)))
                                {
                                    m_pChnEntry_X[Index_U32].IntraCodec_e = (Codec)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnVideoEncodBitDepth))
                            {
                                // Bit depth ignores the row in the OID and goes into one global
                                // field. Zero is skipped, so BitDepthUnknown stays until a
                                // positive value arrives.
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_VideoEncodBitDepth_e = (XsrvVideoEncodBitDepth)uint.Parse(sSnmpData);
                                }
                            }

                            //--- global ---
                            else if (Oid_S.Equals(S_OIDAvNbInChannel))
                            {
                                uint tmp;
                                // TryParse leaves the count unchanged on non-numeric text instead
                                // of throwing.
                                if (uint.TryParse(sSnmpData, out tmp))
                                {
                                    // A count above 12 is refused and the previous count kept.
                                    // This holds the input rows within the first half of
                                    // m_pChnEntry_X.
                                    if (tmp <= S_MaxRec)
                                        m_AvNbInChannel_U32 = tmp;
                                }
                            }
                            else if (Oid_S.Equals(S_OIDAvNbOutChannel))
                            {
                                uint tmp;
                                if (uint.TryParse(sSnmpData, out tmp))
                                {
                                    // Same rule for outputs: at most 12, so inputs plus outputs
                                    // never exceed S_MaxChn.
                                    if (tmp <= S_MaxPlayer)
                                        m_AvNbOutChannel_U32 = tmp;
                                }
                            }
                            else if (Oid_S.Equals(S_OIDAvNbAudioChannel))
                            {
                                // The audio channel count has no upper bound and feeds no loop in
                                // this class.
                                m_AvNbAudioChannel_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.StartsWith(S_OIDChnVideoStandard))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);

                                // Index 0 sets the input standard. Any larger index sets the
                                // single output standard, so with several output rows the last one
                                // processed wins.
                                if ((0 < uint.Parse(sSnmpData)) && (Index_U32 == 0))
                                {
                                    m_ChnVideoInStandard_e = (XsrvVideoStd)uint.Parse(sSnmpData);
                                }
                                if ((0 < uint.Parse(sSnmpData)) && (Index_U32 > 0))
                                {
                                    m_ChnVideoOutStandard_e = (XsrvVideoStd)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnInterlaced))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_ChnInterlacedMode_e = (InterlacedMode)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnVideoSystem))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_ChnVideoSystem_e = (XsrvVideoSystem)uint.Parse(sSnmpData);
                                }
                            }
                            //--- a/v channel ---
                            else if (Oid_S.StartsWith(S_OIDAvChnDescr))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].Descr_s = CUtility.S_strCheck(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDAvChnCfg))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    // The legacy packed value is cast straight to XsvrAvChnCfg and
                                    // then split into the four newer per-channel fields.
                                    XsvrAvChnCfg XsvrAvChnCfg_e = (XsvrAvChnCfg)uint.Parse(sSnmpData);
                                    if (XsvrAvChnCfg_e == XsvrAvChnCfg.SuperMotion3xTorbetorParityDeprecated)
                                    {
                                        // The deprecated code is rewritten to its current
                                        // equivalent before mapping, so both codes produce the
                                        // same four derived fields.
                                        XsvrAvChnCfg_e = XsvrAvChnCfg.SuperMotion3xTorbetorParity;
                                    }

                                    m_pChnEntry_X[Index_U32].ChnType_e = ToAvChnType(XsvrAvChnCfg_e);
                                    m_pChnEntry_X[Index_U32].WiringType_e = ToAvChnWiringType(XsvrAvChnCfg_e);
                                    m_pChnEntry_X[Index_U32].ThreeDUsage_e = ToAvChn3DUsage(XsvrAvChnCfg_e);
                                    m_pChnEntry_X[Index_U32].SlsmType_e = ToAvChnSlsmType(XsvrAvChnCfg_e);
                                    // The legacy value carries no twin recording information, so
                                    // that field is reset to Unknown on every legacy update.
                                    m_pChnEntry_X[Index_U32].TwinRecUsage = XsrvAvChnTwinRecUsage.Unknown;
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnRecTimeToDiskFull))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    // Indexed by channel row. Only input rows are ever requested,
                                    // so output slots keep 0.
                                    m_pChnEntry_X[Index_U32].RecTimeToDskFull_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnLtcTimeCode))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].LTCTimeCode_s = CUtility.S_strCheck(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnUserTimeCode))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].UserTimeCode_s = CUtility.S_strCheck(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnState))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].State_e = (XsrvAvChnState)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnPrimaryCtrl))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].PrimaryCtrl_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnSecondaryCtrl))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].SecondaryCtrl_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnCtrlMode))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].CtrlMode_e = (XsrvAvChnCtrlMode)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnOsdCtrl))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].OsdCtrl_e = (XsrvAvChnOsdCtrl)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnRecShare))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    // Share value is stored for any slot below 24, although only
                                    // input rows are requested.
                                    m_pChnEntry_X[Index_U32].RecShare_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnLongGopVideoBitRate))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    // Long-GOP and low-res bit rates are stored even when 0. Their
                                    // codec branches skip a zero reading.
                                    m_pChnEntry_X[Index_U32].LongGopBitRate_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnLongGopVideoCodec))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if ((Index_U32 < S_MaxChn) && (0 < uint.Parse(sSnmpData)))
                                {
                                    m_pChnEntry_X[Index_U32].LongGopCodec_e = (Codec)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnLowResVideoBitRate))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].LowResBitRate_U32 = uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnLowResVideoCodec))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if ((Index_U32 < S_MaxChn) && (0 < uint.Parse(sSnmpData)))
                                {
                                    m_pChnEntry_X[Index_U32].LowResCodec_e = (Codec)uint.Parse(sSnmpData);
                                }
                            }


                            else if (Oid_S.StartsWith(S_OIDChnType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    // The split channel columns use TorbetorServerConverter. They
                                    // overwrite whatever the legacy column derived, if both
                                    // arrive.
                                    m_pChnEntry_X[Index_U32].ChnType_e = TorbetorServerConverter.XsrvAvChnTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnWiringType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].WiringType_e = TorbetorServerConverter.XsrvAvChnWiringTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChn3DUsage))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].ThreeDUsage_e = TorbetorServerConverter.XsrvAvChn3DUsageFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnSlsmType))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].SlsmType_e = TorbetorServerConverter.XsrvAvChnSlsmTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnTwinRecUsage))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].TwinRecUsage = TorbetorServerConverter.XsrvAvChnTwinRecUsageFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnHDR))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].HDRType = TorbetorServerConverter.XsrvAvChnHDRTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnColorGamut))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].ColorGamutType = TorbetorServerConverter.XsrvAvChnColorGamutTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnStreamsStatus))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    m_pChnEntry_X[Index_U32].StreamStatus = TorbetorServerConverter.XsrvAvChnStreamStatusTypeFromU32(uint.Parse(sSnmpData));
                                }
                            }
                            else if (Oid_S.StartsWith(S_OIDChnStreamsDelay))
                            {
                                uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                if (Index_U32 < S_MaxChn)
                                {
                                    // Stored as received for any slot below 24, when the agent
                                    // sends it.
                                    m_pChnEntry_X[Index_U32].StreamDelay = uint.Parse(sSnmpData);
                                }
                            }

                        }
                        //--- storage ---
                        else if (Oid_S.StartsWith(S_OIDSrvStorage))
                        {
                            //-- storage enclosure --
                            if (Oid_S.StartsWith(S_OIDSrvStorageEncl))
                            {
                                // Enclosure columns check against S_MaxEncl_i. Type, PSU and
                                // thermal also skip a zero reading.
                                if (Oid_S.StartsWith(S_OIDStrEncType))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if ((Index_U32 < S_MaxEncl_i) && (0 < uint.Parse(sSnmpData)))
                                    {
                                        m_pEncl_X[Index_U32].Type_e = (XsrvStrEnclType)uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrEncRedundantPsu))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if ((Index_U32 < S_MaxEncl_i) && (0 < uint.Parse(sSnmpData)))
                                    {
                                        m_pEncl_X[Index_U32].RedundantPsu_e = (PsuRedundancy)uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrEncFans))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxEncl_i)
                                    {
                                        // Fan counts accept 0, so a zero reply is stored rather
                                        // than skipped.
                                        m_pEncl_X[Index_U32].Fans_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrEncThermal))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if ((Index_U32 < S_MaxEncl_i) && (0 < uint.Parse(sSnmpData)))
                                    {
                                        m_pEncl_X[Index_U32].Thermal_e = (Thermal)uint.Parse(sSnmpData);
                                    }
                                }
                            }

                            //-- storage raid --
                            else if (Oid_S.StartsWith(S_OIDSrvStorageRaid))
                            {
                                if (Oid_S.StartsWith(S_OIDStrRaidIndex))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxRaid_i)
                                    {
                                        // The agent's own RAID index is stored in the slot,
                                        // replacing the 0 preset.
                                        m_StrRaid_X[Index_U32].RaidIndex_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrRaidStatus))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if ((Index_U32 < S_MaxRaid_i) && (0 < uint.Parse(sSnmpData)))
                                    {
                                        m_StrRaid_X[Index_U32].RaidStatus_e = (RaidStatus)uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrRaidRebuildProgress))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxRaid_i)
                                    {
                                        // Progress is stored as received and replaces the default
                                        // of 100.
                                        m_StrRaid_X[Index_U32].RebuildProgress_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrRaidReadRetry))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxRaid_i)
                                    {
                                        m_StrRaid_X[Index_U32].ReadRetry_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrRaidReadFailed))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxRaid_i)
                                    {
                                        m_StrRaid_X[Index_U32].ReadFailed_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrRaidWriteRetry))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxRaid_i)
                                    {
                                        m_StrRaid_X[Index_U32].WriteRetry_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrRaidWriteFailed))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxRaid_i)
                                    {
                                        m_StrRaid_X[Index_U32].WriteFailed_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                            }
                            //-- storage disk --
                            else if (Oid_S.StartsWith(S_OIDSrvStorageDisk))
                            {
                                if (Oid_S.StartsWith(S_OIDStrDskCapacity))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        m_StrDiskTable_X[Index_U32].Capacity_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskState))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if ((Index_U32 < S_MaxDisk_i) && (0 < uint.Parse(sSnmpData)))
                                    {
                                        m_StrDiskTable_X[Index_U32].Status_e = (DskState)uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskTemperature))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        // int.Parse accepts negative text here, so a negative
                                        // temperature is stored rather than logged as an overflow.
                                        m_StrDiskTable_X[Index_U32].Temperature_i = int.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskSN))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        m_StrDiskTable_X[Index_U32].pSN_c = CUtility.S_strCheck(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskEnclIndex))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if ((Index_U32 < S_MaxDisk_i) && (0 < uint.Parse(sSnmpData)))
                                    {
                                        // A zero enclosure index is skipped, so the preset 0
                                        // stays. The label and RAID index columns accept 0.
                                        m_StrDiskTable_X[Index_U32].EnclIndex_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskEnclLabel))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        m_StrDiskTable_X[Index_U32].EnclLabel_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskRaidIndex))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        m_StrDiskTable_X[Index_U32].RaidIndex_U32 = uint.Parse(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskModel))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        m_StrDiskTable_X[Index_U32].pModel_c = CUtility.S_strCheck(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskRevLevel))
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        m_StrDiskTable_X[Index_U32].pRevLevel_c = CUtility.S_strCheck(sSnmpData);
                                    }
                                }
                                else if (Oid_S.StartsWith(S_OIDStrDskSectorSize))   //xsrv 7.2 and more
                                {
                                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                                    if (Index_U32 < S_MaxDisk_i)
                                    {
                                        // Sector size also uses int.Parse, so -1 can be both the
                                        // placeholder and a value read from the agent.
                                        m_StrDiskTable_X[Index_U32].SectorSize_i = int.Parse(sSnmpData);
                                    }
                                }
                            } //storage
                            else if (Oid_S.Equals(S_OIDStrNominalcap))
                            {
                                // Stored as received. The StrNominalCap_U32 getter returns the
                                // remaining capacity instead when that is larger.
                                m_StrNominalCap_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDStrRemaincap))
                            {
                                m_StrRemainCap_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDStrType))
                            {
                                // Zero is skipped. A non-zero type is stored and logged through
                                // m_Snmp_O.
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_StrType_e = (XsrvStrType)uint.Parse(sSnmpData);
                                    m_Snmp_O.ToLogFile("Str. Type: " + m_StrType_e.ToString());
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrNbEnclosure))
                            {
                                uint tmp;
                                // The same TryParse-and-cap rule as the channel counts. Up to 5 is
                                // stored and logged, and anything else keeps the previous count.
                                if (uint.TryParse(sSnmpData, out tmp))
                                {
                                    if (tmp <= S_MaxEncl_i)
                                    {
                                        m_NbEnclosures_U32 = tmp;
                                        m_Snmp_O.ToLogFile("Nb Enclosures: " + m_NbEnclosures_U32);
                                    }
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrNbRaid))
                            {
                                uint tmp;
                                if (uint.TryParse(sSnmpData, out tmp))
                                {
                                    // At most 16, matching the length of m_StrRaid_X that the RAID
                                    // loop indexes.
                                    if (tmp <= S_MaxRaid_i)
                                    {
                                        m_NbRaids_U32 = tmp;
                                        m_Snmp_O.ToLogFile("Nb RAIDs: " + m_NbRaids_U32);
                                    }
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrNbDisk))
                            {
                                uint tmp;
                                if (uint.TryParse(sSnmpData, out tmp))
                                {
                                    // At most 108, matching the length of m_StrDiskTable_X.
                                    if (tmp <= S_MaxDisk_i)
                                    {
                                        m_NbDisks_U32 = tmp;
                                        m_Snmp_O.ToLogFile("Nb Disks: " + m_NbDisks_U32);
                                    }
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrCapStatus))
                            {
                                // Capacity status, RAID type, loop recording and recording mode
                                // all skip zero readings.
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_CapacityStatus_e = (CapacityStatus)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrRaidType))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_RaidType_e = (RaidType)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrLoopRec))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_LoopRecording_e = (LoopRecording)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrRecMode))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_RecordingMode_e = (RecordingMode)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDStrFieldCounter))
                            {
                                // The field counter and its status are stored without a zero
                                // check.
                                m_FieldCounter_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDStrFieldCounterStatus))
                            {
                                m_FieldCounterStatus_e = (RecFieldCounterStatus)uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_RaidAccessWarninStatus))   //Xsrv 7.7 and more
                            {
                                // The warning statuses are cast directly, so a reply of 0 replaces
                                // the NoWarning and Success defaults.
                                m_RaidAccessWarning = (RaidAccessWarning)uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_SystemBackupWarningStatus))//Xsrv 7.7 and more
                            {
                                m_SystemBackupWarning = (SystemBackup)uint.Parse(sSnmpData);
                            }
                        }
                        //--- system ---
                        else if (Oid_S.StartsWith(S_OIDSrvSystem))
                        {
                            // System scalars use Equals. Only the capacity status skips a zero
                            // reading.
                            if (Oid_S.Equals(S_OIDOsRemaincap))
                            {
                                m_OsRemainCap_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDOsCapStatus))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_OsCapacityStatus_e = (CapacityStatus)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDOsRamCap))
                            {
                                m_OsRamCap_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDOsDiv0Status))
                            {
                                m_OSDiv0Status = (OSDiv0Status)uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDOsSystemResponsiveness))
                            {
                                m_OsSystemResponsiveness = (SystemResponsiveness)uint.Parse(sSnmpData);
                            }
                        }
                    }
                    //-------------------------------------------------------
                    //-------------------- XSRV MIB --------------------
                    else if (Oid_S.StartsWith(S_OIDRootElementXsrvMib))
                    {
                        //--- auxiliary state ---
                        if (Oid_S.StartsWith(S_OIDXSrvAuxState))
                        {
                            // These tests are separate ifs rather than an else chain. Since each
                            // compares with Equals against a different OID, at most one of them
                            // matches.
                            if (Oid_S.Equals(S_OIDXSrvAsFacilityName))
                            {
                                m_FacilityName_s = CUtility.S_strCheck(sSnmpData);
                            }
                            if (Oid_S.Equals(S_OIDXSrvAsLackLicences24))
                            {
                                // Licence shortage values are cast directly to
                                // XsrvAsLackLicencesType, with no zero check.
                                m_LackLicences24_s = (XsrvAsLackLicencesType)uint.Parse(sSnmpData);
                            }
                            if (Oid_S.Equals(S_OIDXSrvAsLackLicences1))
                            {
                                m_LackLicences1_s = (XsrvAsLackLicencesType)uint.Parse(sSnmpData);
                            }
                            if (Oid_S.Equals(S_OIDXSrvAsLackLicences10M))
                            {
                                m_LackLicences10M_s = (XsrvAsLackLicencesType)uint.Parse(sSnmpData);
                            }
                            if (Oid_S.Equals(S_OIDXSrvAsLackLicencesStopped))
                            {
                                m_LackLicencesStopped_s = (XsrvAsLackLicencesType)uint.Parse(sSnmpData);
                            }
                        }
                        //--- configuration ---
                        else if (Oid_S.StartsWith(S_OIDXSrvCfg))
                        {
                            if (Oid_S.Equals(S_OIDCfgMode))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XsrvCfgMode_e = (XsrvCfgMode)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDCfgTimeSyncCfg))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XsrvTimeSyncCfg_e = (XsrvTimeSyncCfg)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDCfgTimeSyncPeriod))
                            {
                                // TryParse keeps the previous period on non-numeric text. The
                                // signed result is then cast to UInt32 for storage.
                                Int32 tmp = 0;
                                if (Int32.TryParse(sSnmpData, out tmp))
                                {
                                    m_TimeSyncPeriod = (UInt32)tmp;
                                }
                            }
                            else if (Oid_S.Equals(S_OIDCfgClipDefCopyMode))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_ClipDefCopyMode_e = (XsrvClipDefCopyMode)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDCfgDualLsmMode))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XsrvDualLsmMode_e = (XsrvDualLsmMode)uint.Parse(sSnmpData);
                                }
                            }
                        }
                        //--- x-net ---
                        else if (Oid_S.StartsWith(S_OIDXSrvXNet))
                        {
                            // X-net name uses CUtility.S_strCheck. The number and clip counts are
                            // parsed as unsigned with no zero check.
                            if (Oid_S.Equals(S_OIDXNetName))
                            {
                                m_XNetName_s = CUtility.S_strCheck(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDXNeNumber))
                            {
                                m_XNetNumber_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDXNetSpeed))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    // Speed, types, visibility, server, clip edit, clip state,
                                    // database, connection and traffic states all skip zero
                                    // readings.
                                    m_XNetSpeed_e = (NetSpeed)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetTypeCfg))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetTypeCfg_e = (NetTypeCfg)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetTypeOp))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetTypeOp_e = (NetTypeOp)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetVisibiliy))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetVisibility_e = (NetVisibility)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetServer))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetServer_e = (NetServer)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetClipEdit))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetClipEdit_e = (ClipEdit)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetNbLocalClip))
                            {
                                m_XNetNbLocalClip_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDXNetNbLocalClipState))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_NbLocalClipState_e = (NbLocalClipState)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetNbNetClip))
                            {
                                m_XNetNbNetClip_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDXNetDbState))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetDbState_e = (DbState)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetConState))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetConState_e = (XNetConState)uint.Parse(sSnmpData);
                                }
                            }
                            else if (Oid_S.Equals(S_OIDXNetTrafficState))
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_XNetTrafficState_e = (XNetTrafficState)uint.Parse(sSnmpData);
                                }
                            }
                            //-------------------- X-GIG --------------------
                        }
                        else if (Oid_S.StartsWith(S_OIDXSrvGigE))
                        {
                            // GigE counters are stored as received, including 0.
                            if (Oid_S.Equals(S_OIDGigEOpenConn))
                            {
                                m_GigEOpenConn_U32 = uint.Parse(sSnmpData);
                            }
                            else if (Oid_S.Equals(S_OIDGigEMaxConn))
                            {
                                m_GigEMaxConn_U32 = uint.Parse(sSnmpData);
                            }
                        }
                    }
                    //-------------------- SFP bandwidth monitoring --------------------
                    if (Oid_S.StartsWith(S_OIDSrvMonitoring))
                    {
                        // This block runs after the main chain because monitoring OIDs also start
                        // with the SRV MIB root but match none of its branches.
                        if (Oid_S.StartsWith(S_OIDSrvSFPBandwidthIndex))    // SFP0 !!8E
                        {
                            uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                            if (Index_U32 < S_MaxSFP)
                            {
                                // The SFP index column overwrites the 1-based preset from the
                                // constructor.
                                m_SFPBandwidth[Index_U32].Index_U32 = uint.Parse(sSnmpData);
                            }
                        }
                        else if (Oid_S.StartsWith(S_OIDSrvSFPBandwidthSFP_C_Rx))
                        {
                            uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                            if (Index_U32 < S_MaxSFP)
                            {
                                // A zero bandwidth reading is skipped, so the previous non-zero
                                // value remains until a positive value arrives.
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_SFPBandwidth[Index_U32].SFP_C_Rx_U32 = uint.Parse(sSnmpData);
                                }
                            }
                        }
                        else if (Oid_S.StartsWith(S_OIDSrvSFPBandwidthSFP_C_Tx))
                        {
                            uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                            if (Index_U32 < S_MaxSFP)
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_SFPBandwidth[Index_U32].SFP_C_Tx_U32 = uint.Parse(sSnmpData);
                                }
                            }
                        }
                        else if (Oid_S.StartsWith(S_OIDSrvSFPBandwidthSFP_D_Rx))
                        {
                            uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                            if (Index_U32 < S_MaxSFP)
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_SFPBandwidth[Index_U32].SFP_D_Rx_U32 = uint.Parse(sSnmpData);
                                }
                            }
                        }
                        else if (Oid_S.StartsWith(S_OIDSrvSFPBandwidthSFP_D_Tx))
                        {
                            uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                            if (Index_U32 < S_MaxSFP)
                            {
                                if (uint.Parse(sSnmpData) > 0)
                                {
                                    m_SFPBandwidth[Index_U32].SFP_D_Tx_U32 = uint.Parse(sSnmpData);
                                }
                            }
                        }
                    }
                    //-------------------- SRV MIB --------------------
                    //-------------------- PTP Monitoring --------------------
                    if (Oid_S.StartsWith(S_OIDSrvMonitoringPTP))
                    {

                        // PTP values are compared with Equals and stored with direct casts or as
                        // unsigned integers, with no zero check.
                        if (Oid_S.Equals(S_OIDSrvPTPStatus))
                        {
                            m_PTPStatus = (PTPMonitoringStatus)uint.Parse(sSnmpData);
                        }
                        else if (Oid_S.Equals(S_OIDSrvPTPLocked))
                        {
                            m_PTPLocked = (PTPMonitoringLocked)uint.Parse(sSnmpData);
                        }
                        else if (Oid_S.Equals(S_OIDSrvPTPClockMacAddress))
                        {
                            // The clock MAC is kept as the text form of the value. The interface
                            // physical addresses, by contrast, are decoded from bytes.
                            m_PTPClockMacAddress = sSnmpData;
                        }
                        else if (Oid_S.Equals(S_OIDSrvPTPFramerate))
                        {
                            m_PTPFrameRate = (PTPMonitoringFramerate)uint.Parse(sSnmpData);
                        }
                        else if (Oid_S.Equals(S_OIDSrvPTPMasterModule))
                        {
                            m_PTPMasterModule = uint.Parse(sSnmpData);
                        }
                        else if (Oid_S.Equals(S_OIDSrvPTPProfile))
                        {
                            m_PTPProfile = (PTPMonitoringProfile)uint.Parse(sSnmpData);
                        }
                        else if (Oid_S.Equals(S_OIDSrvPTPDomain))
                        {
                            m_PTPDomain = uint.Parse(sSnmpData);
                        }
                    }
                }
                catch (System.OverflowException e)
                {
                    // The failing OID and the exception message are logged. The loop still
                    // advances to the next key.
                    m_Snmp_O.ToLogFile("Error with OID: " + Oid_S + " message: " + e.Message);
                }

                i++;
            }
        }

        /// <summary>
        /// Fetches the ten installed version names and the current revision in one get request. It
        /// fills m_pInstalledVersions_X and m_currentRevision. Any SNMP error returns SnmpError and
        /// leaves both as they were.
        /// </summary>
        public HostErrorStatus UpdateInstalledVersionAndCurrentRevision(Hashtable _htParams)
        {
            m_Snmp_O.ToLogFile("Update Installed Version");

            SNMP_GET_PARAM SnmpGetParams_X;
            SnmpGetParams_X.Operation_e = SnmpOperation.GetValues;
            SnmpGetParams_X.htPollParams = _htParams;
            // One slot per version name, plus a last slot for the revision OID: eleven in total.
            SnmpGetParams_X.pOIDs = new string[S_MaxInstalledVersions_i + 1];

            for (UInt32 u32 = 0; u32 < S_MaxInstalledVersions_i; u32++)
            {
                // Slot u32 asks for row u32 + 1, so rows 1 to 10 are requested.
                SnmpGetParams_X.pOIDs[u32] = S_OIDExprVersionName + (u32 + 1);
            }

            // The revision is the last entry, after the ten name OIDs.
            SnmpGetParams_X.pOIDs[S_MaxInstalledVersions_i] = S_OidExprVersionRevision_S;

            SNMP_DATA SnmpData_X = m_Snmp_O.SnmpGetRequest(SnmpGetParams_X);

            // On any SNMP error nothing is parsed and the stored names and revision keep their
            // previous values.
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // Results are read by consecutive key from 1 until a key is missing, the same walk
            // Update uses.
            Int32 i = 1;
            while (SnmpData_X.htResults.Contains(i))
            {
                string sSnmpData = ((CSnmpData)((Hashtable)SnmpData_X.htResults[i])["value"]).ToString();
                string Oid_S = (string)((Hashtable)SnmpData_X.htResults[i])["oid"];

                if (Oid_S.StartsWith(S_OIDExprVersionName))
                {
                    uint Index_U32 = CUtility.S_GetArrayIndexFromOID(Oid_S);
                    if (Index_U32 < S_MaxInstalledVersions_i)
                    {
                        // Names are stored for slots below 10. A row the agent leaves empty keeps
                        // whatever S_strCheck makes of its text.
                        m_pInstalledVersions_X[Index_U32].Name_s = CUtility.S_strCheck(sSnmpData);
                    }
                }
                else if (Oid_S.StartsWith(S_OidExprVersionRevision_S))
                {
                    // uint.Parse is not wrapped in a try here, so any parse exception leaves this
                    // method.
                    m_currentRevision = uint.Parse(sSnmpData);
                }

                i++;
            }

            // Success means the request succeeded. It does not mean that every row was present.
            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Asks the agent to remove one installed version by writing its Id_i, as an Integer32, to
        /// the removal OID. The result reports only whether the set request succeeded.
        /// </summary>
        public HostErrorStatus RemoveInstalledVersion(Hashtable _htParams, VERSION_ENTRY _Version_X)
        {
            m_Snmp_O.ToLogFile("Remove installed version: " + _Version_X.Name_s + ", id " + _Version_X.Id_i);

            SNMP_SET_PARAM SnmpSetParams_X;
            SnmpSetParams_X.htPollParams = _htParams;
            SnmpSetParams_X.Type_e = SNMPOIDType.Integer32;
            SnmpSetParams_X.OIDs = S_OIDExprRemoveVersion;
            // Id_i is the 1-based slot number the constructor assigned, written as decimal text.
            SnmpSetParams_X.Value_s = _Version_X.Id_i.ToString();

            SNMP_DATA SnmpData_X = m_Snmp_O.SnmpSetRequest(SnmpSetParams_X);
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                // The error type is logged before returning, unlike
                // UpdateInstalledVersionAndCurrentRevision, which returns silently.
                m_Snmp_O.ToLogFile("Remove installed version error " + SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e);
                return HostErrorStatus.SnmpError;
            }

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Re-reads only the controller table in one get request. It feeds the replies through
        /// Update, so the same zero rules and index bounds apply as in a full status poll.
        /// </summary>
        public HostErrorStatus UpdateLsmRemote(Hashtable _htParams)
        {
            m_Snmp_O.ToLogFile("Update LSM Remotes");

            UInt32 MajorVersion_U32;
            UInt32 MinorVersion_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out MajorVersion_U32, out MinorVersion_U32);

            int s32_NbController_i = S_GetNbController(MajorVersion_U32, MinorVersion_U32);
            SNMP_GET_PARAM SnmpGetParams_X;
            SnmpGetParams_X.Operation_e = SnmpOperation.GetValues;
            SnmpGetParams_X.htPollParams = _htParams;
            // Four columns per controller. For major 2 at minor 9 that is 4 × 8 = 32 entries.
            SnmpGetParams_X.pOIDs = new string[4 * s32_NbController_i];

            int i_counter = 0;
            for (uint u32_Controller = 1; u32_Controller <= s32_NbController_i; u32_Controller++)
            {
                // i_counter advances once per column, filling the array in row order: type,
                // number, controller and state for row 1, then row 2.
                SnmpGetParams_X.pOIDs[i_counter++] = S_OIDConType + u32_Controller;
                SnmpGetParams_X.pOIDs[i_counter++] = S_OIDConCtrNumber + u32_Controller;
                SnmpGetParams_X.pOIDs[i_counter++] = S_OIDConController + u32_Controller;
                SnmpGetParams_X.pOIDs[i_counter++] = S_OIDConState + u32_Controller;
            }

            SNMP_DATA SnmpData_X = m_Snmp_O.SnmpGetRequest(SnmpGetParams_X);

            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // Reusing Update means controller replies land in m_pController_X exactly as they do
            // from the status poll.
            Update(SnmpData_X.htResults);

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Runs a shell command on the agent in two modes. A non-empty command first writes a
        /// pending marker to the status OID and then writes the command. An empty command polls
        /// that status and reports SnmpRequestPending while the marker is still there.
        /// _PinguCmdStatus_S names the step that failed, or carries the polled status text.
        /// </summary>
        public HostErrorStatus InstallLinuxVersion(Hashtable _htParams, string _PinguCmd_S, out string _PinguCmdStatus_S)
        {
            // Starts as SnmpError, so every early exit without a successful request reports that
            // error.
            HostErrorStatus ErrorStatus_e = HostErrorStatus.SnmpError;
            SNMP_SET_PARAM SnmpSetParam_X;
            SNMP_GET_PARAM SnmpGetParams_X;
            SNMP_DATA SnmpData_X = new SNMP_DATA();
            SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e = SnmpErrorType.Other;

            // The marker includes a trailing NUL character, and the poll below compares with it
            // including that character.
            string PinguPending_S = "PINGU_EXECUTE_BHA\0";

            if (_PinguCmd_S != "")
            {
                m_Snmp_O.ToLogFile(string.Format("InstallLinuxVersion {0}", _PinguCmd_S));
                // The status message is updated before each step, so on return it names the first
                // request that failed.
                _PinguCmdStatus_S = "Can't start cmd";

                SnmpSetParam_X.htPollParams = _htParams;
                SnmpSetParam_X.Type_e = SNMPOIDType.OctetString;
                // The pending marker is written before the command. A poll made after the command
                // was sent then reads the marker until the agent replaces it.
                SnmpSetParam_X.OIDs = S_OidExprPinguShellCmdStatus_S;
                SnmpSetParam_X.Value_s = PinguPending_S;
                SnmpData_X = m_Snmp_O.SnmpSetRequest(SnmpSetParam_X);
                if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                {
                    _PinguCmdStatus_S = "Can't send cmd";

                    SnmpSetParam_X.htPollParams = _htParams;
                    SnmpSetParam_X.Type_e = SNMPOIDType.OctetString;
                    // The command goes to its own OID only after the status OID was set
                    // successfully.
                    SnmpSetParam_X.OIDs = S_OidExprPinguShellCmd_S;
                    SnmpSetParam_X.Value_s = _PinguCmd_S;
                    SnmpData_X = m_Snmp_O.SnmpSetRequest(SnmpSetParam_X);
                    if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                    {
                        // An empty status with Success means both set requests went through. The
                        // command's own outcome is read by later polls.
                        _PinguCmdStatus_S = "";
                        ErrorStatus_e = HostErrorStatus.Success;
                    }
                }
            }
            else
            {
                // Poll mode: an empty command means read back the status written by the agent.
                _PinguCmdStatus_S = "Can't poll status";

                SnmpGetParams_X.Operation_e = SnmpOperation.GetValues;
                SnmpGetParams_X.htPollParams = _htParams;
                SnmpGetParams_X.pOIDs = new string[] { S_OidExprPinguShellCmdStatus_S };
                SnmpData_X = m_Snmp_O.SnmpGetRequest(SnmpGetParams_X);
                if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                {
                    // Only the single requested OID is read, from result key 1.
                    CSnmpData SnmpData_O = (CSnmpData)((Hashtable)SnmpData_X.htResults[1])["value"];
                    _PinguCmdStatus_S = SnmpData_O.ToString();
                    // Any text other than the exact marker counts as finished, and that text is
                    // returned as the command status.
                    if (_PinguCmdStatus_S != PinguPending_S)
                    {
                        ErrorStatus_e = HostErrorStatus.Success;
                    }
                    else
                    {
                        ErrorStatus_e = HostErrorStatus.SnmpRequestPending;
                    }
                }
            }

            return ErrorStatus_e;
        }

        /// <summary>
        /// Resets version-dependent data when the agent version changes, so values from a newer
        /// agent do not linger for one that no longer reports them. The version is parsed from
        /// mAgentSoftRev_s.
        /// </summary>
        private void AgentVersionChangedHandler(string _agentVersion)
        {
            //Parse version
            UInt32 MajorVersion_U32;
            UInt32 MinorVersion_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out MajorVersion_U32, out MinorVersion_U32);

            // Matches the minor 20 gate for long-GOP and low-res requests in GetOIDsConfigConst
            // and GetOIDsConfigVar.
            if (MajorVersion_U32 != 2 || MinorVersion_U32 < 20)
            {
                ResetMultiEssenceData();
            }
            // Matches the minor 31 gate for the wider Ethernet request set. Older agents fall back
            // to the slot presets in ResetEthernetConfig.
            if (MajorVersion_U32 != 2 || MinorVersion_U32 < 31)
            {
                ResetEthernetConfig();
            }
        }

        /// <summary>
        /// Marks the long-GOP and low-res codec fields of all 24 channel slots NotApplicable and
        /// zeroes their bit rates. Agents that never send these columns then show NotApplicable
        /// rather than stale or Unknown values.
        /// </summary>
        private void ResetMultiEssenceData()
        {
            for (UInt32 u32 = 0; u32 < S_MaxChn; u32++)
            {
                m_pChnEntry_X[u32].LongGopCodec_e = Codec.NotApplicable;
                m_pChnEntry_X[u32].LongGopBitRate_U32 = 0;
                m_pChnEntry_X[u32].LowResCodec_e = Codec.NotApplicable;
                m_pChnEntry_X[u32].LowResBitRate_U32 = 0;
            }
        }

        /// <summary>
        /// Derives the channel type from the legacy packed configuration. Four player
        /// configurations give Player, Unknown stays Unknown, and every other value, including the
        /// super-motion ones, gives Recorder.
        /// </summary>
        private XsrvAvChnType ToAvChnType(XsvrAvChnCfg XsvrAvChnCfg_e)
        {
            XsrvAvChnType XsrvAvChnType_e = XsrvAvChnType.Unknown;

            switch (XsvrAvChnCfg_e)
            {
                case XsvrAvChnCfg.Unknown:
                    XsrvAvChnType_e = XsrvAvChnType.Unknown;
                    break;
                case XsvrAvChnCfg.Player:
                case XsvrAvChnCfg.PlayDualLink:
                case XsvrAvChnCfg.Play3DDualLink:
                case XsvrAvChnCfg.Play3D:
                    XsrvAvChnType_e = XsrvAvChnType.Player;
                    break;
                // The default catches all recorder and super-motion configurations. For example,
                // Rec3D and SuperMotion2xTorbetorParity both map to Recorder.
                default:
                    XsrvAvChnType_e = XsrvAvChnType.Recorder;
                    break;
            }

            return XsrvAvChnType_e;
        }

        /// <summary>
        /// Derives the wiring type from the legacy value. Dual-link codes give DualLinkSdiTorbetor,
        /// the single-link 3D codes give ThreeGLevelBTorbetor, and everything else gives
        /// SingleLinkSdi.
        /// </summary>
        private XsrvAvChnWiringType ToAvChnWiringType(XsvrAvChnCfg XsvrAvChnCfg_e)
        {
            XsrvAvChnWiringType XsrvAvChnWiringType_e = XsrvAvChnWiringType.Unknown;

            switch (XsvrAvChnCfg_e)
            {
                case XsvrAvChnCfg.Unknown:
                    XsrvAvChnWiringType_e = XsrvAvChnWiringType.Unknown;
                    break;
                case XsvrAvChnCfg.RecDualLink:
                case XsvrAvChnCfg.PlayDualLink:
                case XsvrAvChnCfg.Rec3DDualLink:
                case XsvrAvChnCfg.Play3DDualLink:
                case XsvrAvChnCfg.SuperMotion3xDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2xDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion3x3DDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2x3DDualLinkTorbetorParity:
                    XsrvAvChnWiringType_e = XsrvAvChnWiringType.DualLinkSdiTorbetor;
                    break;
                case XsvrAvChnCfg.Rec3D:
                case XsvrAvChnCfg.Play3D:
                case XsvrAvChnCfg.SuperMotion3x3DTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2x3DTorbetorParity:
                    XsrvAvChnWiringType_e = XsrvAvChnWiringType.ThreeGLevelBTorbetor;
                    break;
                // Plain Player, plain recorder and non-3D single-link super-motion codes land
                // here. For example, SuperMotion3xTorbetorParity gives SingleLinkSdi.
                default:
                    XsrvAvChnWiringType_e = XsrvAvChnWiringType.SingleLinkSdi;
                    break;
            }

            return XsrvAvChnWiringType_e;
        }

        /// <summary>
        /// Gives Yes for the eight 3D codes, dual-link or not, No for every other known code, and
        /// Unknown for Unknown.
        /// </summary>
        private XsrvAvChn3DUsage ToAvChn3DUsage(XsvrAvChnCfg XsvrAvChnCfg_e)
        {
            XsrvAvChn3DUsage XsrvAvChn3DUsage_e = XsrvAvChn3DUsage.Unknown;

            switch (XsvrAvChnCfg_e)
            {
                case XsvrAvChnCfg.Unknown:
                    XsrvAvChn3DUsage_e = XsrvAvChn3DUsage.Unknown;
                    break;
                case XsvrAvChnCfg.Rec3DDualLink:
                case XsvrAvChnCfg.Play3DDualLink:
                case XsvrAvChnCfg.Rec3D:
                case XsvrAvChnCfg.Play3D:
                case XsvrAvChnCfg.SuperMotion3x3DDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2x3DDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion3x3DTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2x3DTorbetorParity:
                    XsrvAvChn3DUsage_e = XsrvAvChn3DUsage.Yes;
                    break;
                default:
                    XsrvAvChn3DUsage_e = XsrvAvChn3DUsage.No;
                    break;
            }

            return XsrvAvChn3DUsage_e;
        }

        /// <summary>
        /// Gives the super-motion factor packed in the legacy value. 3x, 2x, 6x and 10x codes map
        /// to their Slsm values, Unknown stays Unknown, and all non-super-motion codes give
        /// NotApplicable.
        /// </summary>
        private XsrvAvChnSlsmType ToAvChnSlsmType(XsvrAvChnCfg XsvrAvChnCfg_e)
        {
            XsrvAvChnSlsmType XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.Unknown;

            switch (XsvrAvChnCfg_e)
            {
                case XsvrAvChnCfg.Unknown:
                    XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.Unknown;
                    break;
                case XsvrAvChnCfg.SuperMotion3xTorbetorParityDeprecated:
                case XsvrAvChnCfg.SuperMotion3xIdenticalParity:
                case XsvrAvChnCfg.SuperMotion3xTorbetorParity:
                case XsvrAvChnCfg.SuperMotion3xDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion3x3DDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion3x3DTorbetorParity:
                    XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.Slsm3X;
                    break;
                case XsvrAvChnCfg.SuperMotion2xTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2xDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2x3DDualLinkTorbetorParity:
                case XsvrAvChnCfg.SuperMotion2x3DTorbetorParity:
                    XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.Slsm2X;
                    break;
                case XsvrAvChnCfg.SuperMotion6xTorbetorParity:
                    XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.Slsm6X;
                    break;
                case XsvrAvChnCfg.UltraMotion10xTorbetorParity:
                    XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.Slsm10X;
                    break;
                // Player and plain recorder codes, such as Play3D, fall through to NotApplicable.
                default:
                    XsrvAvChnSlsmType_e = XsrvAvChnSlsmType.NotApplicable;
                    break;
            }

            return XsrvAvChnSlsmType_e;
        }

        /// <summary>
        /// Fetches only the RAM capacity in a single get. m_OsRamCap_U32 ends as the fresh reading
        /// on success, or 0 on an SNMP error.
        /// </summary>
        public HostErrorStatus UpdateRamCapacity(Hashtable _htParams)
        {
            HostErrorStatus ErrorStatus_e = HostErrorStatus.SnmpError;

            // Cleared first, so a failed request leaves 0 rather than the previous reading.
            m_OsRamCap_U32 = 0;

            m_Snmp_O.ToLogFile("Get Ram capacity");

            SNMP_GET_PARAM SnmpGetParams_X;
            SnmpGetParams_X.Operation_e = SnmpOperation.GetValues;
            SnmpGetParams_X.htPollParams = _htParams;
            SnmpGetParams_X.pOIDs = new string[] { S_OIDOsRamCap, };

            SNMP_DATA SnmpData_X = m_Snmp_O.SnmpGetRequest(SnmpGetParams_X);

            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
            {
                // Reads result key 1, the only OID requested. uint.Parse is not guarded here.
                string sSnmpData = ((CSnmpData)((Hashtable)SnmpData_X.htResults[1])["value"]).ToString();
                m_OsRamCap_U32 = uint.Parse(sSnmpData);
                ErrorStatus_e = HostErrorStatus.Success;
            }

            return ErrorStatus_e;
        }

        /// <summary>
        /// Returns how many controller rows to request. Majors 3 and 4 give 6. Major 2 gives 8 from
        /// minor 8 and 7 below that. Any other major gives the initial 6.
        /// </summary>
        private static int S_GetNbController(UInt32 _MajorVersion_U32, UInt32 _MinorVersion_U32)
        {
            int s32_NbController_i = 6;

            if ((3 == _MajorVersion_U32) || (4 == _MajorVersion_U32))
            {
                s32_NbController_i = 6;
            }
            else if (2 == _MajorVersion_U32)
            {
                // For example, minor 7 gives 7 rows and minor 9 gives 8. Eight is the most this
                // method returns, matching S_MaxController_i.
                s32_NbController_i = ((_MinorVersion_U32 >= 8) ? 8 : 7);
            }

            return s32_NbController_i;
        }

        #endregion

        #region public members
        public PsuRedundancy RedundantPsu_e
        {
            get { return m_RedundantPsu_e; }
        }

        /// <summary>
        /// The array is returned directly, and Update writes into it in place. ResetEthernetConfig
        /// replaces the array, so callers should fetch it again after a version change.
        /// </summary>
        public ETHCFG_ENTRY[] pEthCfg_X
        {
            get { return m_pEthCfg_X; }
        }

        /// <summary>
        /// Always 22 entries. Rows stay Unknown for agents below minor 38, which do not request
        /// this table.
        /// </summary>
        public INTERFACE_IP_ENTRY[] pIpInterface_X
        {
            get { return m_IpInterface_X; }
        }

        public PcLanState PcLanMode_e
        {
            get { return m_PcLanMode_e; }
        }

        //--- connection ---
        public CONTROLLER_ENTRY[] pController_X
        {
            // Always eight entries, even when S_GetNbController polls only 6 or 7. The remaining
            // slots keep Unknown.
            get { return m_pController_X; }
        }

        public AVSIGNAL_ENTRY[] pSignal_X
        {
            get { return m_pSignal_X; }
        }
        //--- audio/video ---
        //  global
        public UInt32 AvNbInChannel_U32
        {
            // Capped at 12 by Update. It gives the number of leading input slots in pChnEntry_X.
            get { return m_AvNbInChannel_U32; }
        }
        public UInt32 AvNbOutChannel_U32
        {
            // Capped at 12. Output rows follow the inputs in pChnEntry_X, starting at slot
            // AvNbInChannel_U32.
            get { return m_AvNbOutChannel_U32; }
        }
        public UInt32 AvNbAudioChannel_U32
        {
            get { return m_AvNbAudioChannel_U32; }
        }
        public XsrvVideoStd ChnVideoInStandard_e
        {
            // Filled from channel index 0 only.
            get { return m_ChnVideoInStandard_e; }
        }
        public XsrvVideoStd ChnVideoOutStandard_e
        {
            // Filled from any channel index above 0, last write wins.
            get { return m_ChnVideoOutStandard_e; }
        }
        public InterlacedMode ChnInterlacedMode_e
        {
            get { return m_ChnInterlacedMode_e; }
        }
        public XsrvVideoSystem ChnVideoSystem_e
        {
            get { return m_ChnVideoSystem_e; }
        }
        public XsrvVideoEncodBitDepth VideoEncodBitDepth_e
        {
            get { return m_VideoEncodBitDepth_e; }
        }
        //  a/v channel
        public AV_CHANNEL_ENTRY[] pChnEntry_X
        {
            // Twenty-four slots: inputs first, then outputs, then unused slots that keep their
            // constructor values.
            get { return m_pChnEntry_X; }
        }

        //--- storage ---
        //  global
        public UInt32 StrRemainCap_U32
        {
            get { return m_StrRemainCap_U32; }
        }
        public UInt32 StrNominalCap_U32
        {
            get {
                // Returns the larger of the two capacities, so the nominal figure never reads
                // below the remaining one. With nominal 500 and remaining 520, it returns 520.
                if (m_StrRemainCap_U32 > m_StrNominalCap_U32)
                    return m_StrRemainCap_U32;
                else
                    return m_StrNominalCap_U32;
            }
        }
        public CapacityStatus CapacityStatus_e
        {
            get { return m_CapacityStatus_e; }
        }
        public XsrvStrType StrType_e
        {
            get { return m_StrType_e; }
        }
        public UInt32 NbEnclosures_U32
        {
            get { return m_NbEnclosures_U32; }
        }
        public UInt32 NbRaids_U32
        {
            get { return m_NbRaids_U32; }
        }
        public UInt32 NbDisks_U32
        {
            get { return m_NbDisks_U32; }
        }
        public RaidType RaidType_e
        {
            get { return m_RaidType_e; }
        }

        //  enclosure & raid table
        public ENCLOSURE_ENTRY[] pEncl_X
        {
            // Five slots. Only the first NbEnclosures_U32 are polled, and the rest keep their
            // presets.
            get { return m_pEncl_X; }
        }
        public RAID_ENTRY[] pStrRaid_X
        {
            // Sixteen slots. Only the first NbRaids_U32 are polled.
            get { return m_StrRaid_X; }
        }
        //  disk table
        public DISK_ENTRY[] pStrDiskTable_X
        {
            // 108 slots. Only the first NbDisks_U32 are polled.
            get { return m_StrDiskTable_X; }
        }

        public LoopRecording LoopRecording_e
        {
            get { return m_LoopRecording_e; }
        }
        public RecordingMode RecordingMode_e
        {
            get { return m_RecordingMode_e; }
        }
        public UInt32 StrFieldCounter_U32
        {
            get { return m_FieldCounter_U32; }
        }
        public RecFieldCounterStatus StrFieldCounterStatus_e
        {
            get { return m_FieldCounterStatus_e; }
        }
        public RaidAccessWarning RaidAccessWarning
        {
            // Reads NoWarning until an agent at minor 33 or above reports a value.
            get { return m_RaidAccessWarning; }
        }
        public SystemBackup SystemBackupWarning
        {
            // Reads Success until an agent at minor 33 or above reports a value.
            get { return m_SystemBackupWarning; }
        }
        //--- system ---
        public UInt32 OsRemainCap_U32
        {
            get { return m_OsRemainCap_U32; }
        }
        public OSDiv0Status OsDiv0Status
        {
            get { return m_OSDiv0Status; }
        }
        public SystemResponsiveness SystemResponsiveness
        {
            get
            { return m_OsSystemResponsiveness; }
        }

        public CapacityStatus OsCapacityStatus_e
        {
            get { return m_OsCapacityStatus_e; }
        }
        public UInt32 OsRamCap_U32
        {
            // 0 before any poll, after a failed UpdateRamCapacity, or for agents below minor 12
            // that are not asked for it in the constant poll.
            get { return m_OsRamCap_U32; }
        }

        //--- hardware ---
        public string HardwareEdition
        {
            // Null until the hardware edition is polled, since neither the constructor nor the
            // field initializer sets it.
            get { return m_HardwareEdition; }
        }
        public UInt16 HardwareBoardTemp
        {
            // 0 until polled, from minor 32. The hardware temperatures keep their field default
            // because the constructor does not set them.
            get { return m_HardwareBoardTemp; }
        }
        public UInt16 HardwareCPUTemp
        {
            get { return m_HardwareCPUTemp; }
        }
        public UInt16 HardwareMemoryTemp
        {
            get { return m_HardwareMemoryTemp; }
        }
        public UInt16 HardwareStorageTemp
        {
            get { return m_HardwareStorageTemp; }
        }
        public TemperatureState HardwareBoardTempState
        {
            get { return m_HardwareBoardTempState; }
        }
        public TemperatureState HardwareCPUTempState
        {
            get { return m_HardwareCPUTempState; }
        }
        public TemperatureState HardwareMemoryTempState
        {
            get { return m_HardwareMemoryTempState; }
        }
        public TemperatureState HardwareStorageTempState
        {
            get { return m_HardwareStorageTempState; }
        }
        public TEMPERATURE_ENTRY[] HardwareVCodecTemp
        {
            // Eight entries with 1-based presets. The state column is filled only from minor 34.
            get { return m_HardwareVCodecTemp; }
        }

        public AggregatorState Aggregator
        {
            // Keeps the enum's zero value until an agent at minor 36 or above reports a value.
            get { return m_HardwareAggregatorState; }
        }

        //--- ethernet bandwidth monitoring table ---
        public SFP_BANDWIDTH_ENTRY[] SfpBandwidth
        {
            // Eight entries. They are refreshed only while the agent reports minor 37.
            get { return m_SFPBandwidth; }
        }



        //--- Auxiliary State ---
        public string FacilityName_s
        {
            // Null until polled, which happens from minor 10.
            get { return m_FacilityName_s; }
        }
        public XsrvAsLackLicencesType AsLackLicences24
        {
            // The four licence shortage values keep their enum's zero value until polled from
            // minor 41.
            get { return m_LackLicences24_s; }
        }
        public XsrvAsLackLicencesType AsLackLicences1
        {
            get { return m_LackLicences1_s; }
        }
        public XsrvAsLackLicencesType AsLackLicences10M
        {
            get { return m_LackLicences10M_s; }
        }
        public XsrvAsLackLicencesType AsLackLicencesStopped
        {
            get { return m_LackLicencesStopped_s; }
        }


        //--- Configuration ---
        public XsrvCfgMode CfgMode_e
        {
            get { return m_XsrvCfgMode_e; }
        }
        public XsrvTimeSyncCfg TimeSyncCfg_e
        {
            get { return m_XsrvTimeSyncCfg_e; }
        }
        public UInt32 TimeSyncPeriod
        {
            // For example, a stored 1500 returns 15. Integer division drops the remainder, so 1599
            // also returns 15.
            get { return m_TimeSyncPeriod / 100; }  //[cs] -> [s]
        }
        public XsrvClipDefCopyMode ClipDefCopyMode_e
        {
            get { return m_ClipDefCopyMode_e; }
        }
        public XsrvDualLsmMode DualLsmMode_e
        {
            get { return m_XsrvDualLsmMode_e; }
        }

        //--- X-Net ---
        public String XNetName_s
        {
            get { return m_XNetName_s; }
        }
        public UInt32 XNetNumber_U32
        {
            get { return m_XNetNumber_U32; }
        }
        public NetTypeCfg XNetTypeCfg_e
        {
            get { return m_XNetTypeCfg_e; }
        }
        public NetTypeOp XNetTypeOp_e
        {
            get { return m_XNetTypeOp_e; }
        }
        public NetVisibility XNetVisibility_e
        {
            get { return m_XNetVisibility_e; }
        }
        public NetServer XNetServer_e
        {
            get { return m_XNetServer_e; }
        }
        public ClipEdit XNetClipEdit_e
        {
            get { return m_XNetClipEdit_e; }
        }
        public NbLocalClipState NbLocalClipState_e
        {
            get { return m_NbLocalClipState_e; }
        }
        public UInt32 XNetNbLocalClip_U32
        {
            get { return m_XNetNbLocalClip_U32; }
        }
        public UInt32 XNetNbNetClip_U32
        {
            get { return m_XNetNbNetClip_U32; }
        }
        public DbState XNetDbState_e
        {
            get { return m_XNetDbState_e; }
        }
        public XNetConState XNetConState_e
        {
            get { return m_XNetConState_e; }
        }
        public XNetTrafficState XNetTrafficState_e
        {
            get { return m_XNetTrafficState_e; }
        }
        public NetSpeed XNetSpeed_e
        {
            get { return m_XNetSpeed_e; }
        }
        //--- GigE ---
        public UInt32 GigEOpenConn_U32
        {
            get { return m_GigEOpenConn_U32; }
        }
        public UInt32 GigEMaxConn_U32
        {
            get { return m_GigEMaxConn_U32; }
        }


        //--- PTP Monitoring
        public PTPMonitoringStatus PTPStatus
        {
            // The PTP getters return their fields' default values until an agent at minor 36 or
            // above is polled.
            get { return m_PTPStatus; }
        }
        public PTPMonitoringLocked PTPLocked
        {
            get { return m_PTPLocked; }
        }
        public string PTPClockMacAddress
        {
            // Null until polled.
            get { return m_PTPClockMacAddress; }
        }
        public PTPMonitoringFramerate PTPFramerate
        {
            get { return m_PTPFrameRate; }
        }
        public UInt32 PTPMasterModule
        {
            get { return m_PTPMasterModule; }
        }
        public PTPMonitoringProfile PTPProfile
        {
            get { return m_PTPProfile; }
        }
        public UInt32 PTPDomain
        {
            get { return m_PTPDomain; }
        }

        public VERSION_ENTRY[] pInstalledVersions_X
        {
            // Ten slots with 1-based Id_i values. Name_s is empty until
            // UpdateInstalledVersionAndCurrentRevision fills it.
            get { return m_pInstalledVersions_X; }
        }

        public UInt32 CurrentRevision
        {
            // 0 until UpdateInstalledVersionAndCurrentRevision succeeds.
            get { return m_currentRevision; }
        }

        #endregion

        #region private members

        //--- hardware ---
        private PsuRedundancy m_RedundantPsu_e;
        /// <summary>
        /// Not assigned in the constructor, so it is null until the hardware edition is polled.
        /// </summary>
        private string m_HardwareEdition;
        private UInt16 m_HardwareBoardTemp;
        private TemperatureState m_HardwareBoardTempState;
        private UInt16 m_HardwareMemoryTemp;
        private TemperatureState m_HardwareMemoryTempState;
        private UInt16 m_HardwareCPUTemp;
        private TemperatureState m_HardwareCPUTempState;
        private UInt16 m_HardwareStorageTemp;
        private TemperatureState m_HardwareStorageTempState;
        /// <summary>
        /// Indexed by the row from the V-Codec OIDs. Rows at or above 8 are dropped by Update.
        /// </summary>
        private TEMPERATURE_ENTRY[] m_HardwareVCodecTemp;
        private AggregatorState m_HardwareAggregatorState;

        //--- connections ---
        private ETHCFG_ENTRY[] m_pEthCfg_X;
        private PcLanState m_PcLanMode_e;
        private INTERFACE_IP_ENTRY[] m_IpInterface_X;
        private CONTROLLER_ENTRY[] m_pController_X;
        private AVSIGNAL_ENTRY[] m_pSignal_X;

        //--- audio/video ---
        private UInt32 m_AvNbInChannel_U32;
        private UInt32 m_AvNbOutChannel_U32;
        private UInt32 m_AvNbAudioChannel_U32;
        private XsrvVideoStd m_ChnVideoInStandard_e;
        private XsrvVideoStd m_ChnVideoOutStandard_e;
        private InterlacedMode m_ChnInterlacedMode_e;
        private XsrvVideoSystem m_ChnVideoSystem_e;
        private XsrvVideoEncodBitDepth m_VideoEncodBitDepth_e;
        /// <summary>
        /// Channel slots: inputs first, then outputs. Both bounded by the capped counts in Update.
        /// </summary>
        private AV_CHANNEL_ENTRY[] m_pChnEntry_X;

        //--- storage ---
        private UInt32 m_StrNominalCap_U32;
        private UInt32 m_StrRemainCap_U32;
        private CapacityStatus m_CapacityStatus_e;
        private XsrvStrType m_StrType_e;
        private UInt32 m_NbEnclosures_U32;
        private UInt32 m_NbRaids_U32;
        private UInt32 m_NbDisks_U32;
        private RaidType m_RaidType_e;
        private ENCLOSURE_ENTRY[] m_pEncl_X;
        private RAID_ENTRY[] m_StrRaid_X;
        private DISK_ENTRY[] m_StrDiskTable_X;
        private LoopRecording m_LoopRecording_e;
        private RecordingMode m_RecordingMode_e;
        private UInt32 m_FieldCounter_U32;
        private RecFieldCounterStatus m_FieldCounterStatus_e;
        private RaidAccessWarning m_RaidAccessWarning;
        private SystemBackup m_SystemBackupWarning;

        //--- system ---
        private UInt32 m_OsRemainCap_U32;
        private CapacityStatus m_OsCapacityStatus_e;
        private UInt32 m_OsRamCap_U32;
        private OSDiv0Status m_OSDiv0Status;
        private SystemResponsiveness m_OsSystemResponsiveness;

        //--- auxiliary state ---
        private string m_FacilityName_s;
        private XsrvAsLackLicencesType m_LackLicences24_s;
        private XsrvAsLackLicencesType m_LackLicences1_s;
        private XsrvAsLackLicencesType m_LackLicences10M_s;
        private XsrvAsLackLicencesType m_LackLicencesStopped_s;

        //--- configuration ---
        private XsrvCfgMode m_XsrvCfgMode_e;
        private XsrvTimeSyncCfg m_XsrvTimeSyncCfg_e;
        /// <summary>
        /// Raw value from the agent. The public getter divides it by 100.
        /// </summary>
        private UInt32 m_TimeSyncPeriod;
        private XsrvClipDefCopyMode m_ClipDefCopyMode_e;
        private XsrvDualLsmMode m_XsrvDualLsmMode_e;

        //--- x-net ---
        private UInt32 m_XNetNumber_U32;
        private string m_XNetName_s;
        private NetSpeed m_XNetSpeed_e;
        private NetTypeCfg m_XNetTypeCfg_e;
        private NetTypeOp m_XNetTypeOp_e;
        private NetVisibility m_XNetVisibility_e;
        private NetServer m_XNetServer_e;
        private ClipEdit m_XNetClipEdit_e;
        private UInt32 m_XNetNbLocalClip_U32;
        private NbLocalClipState m_NbLocalClipState_e;
        private UInt32 m_XNetNbNetClip_U32;
        private DbState m_XNetDbState_e;
        private XNetConState m_XNetConState_e;
        private XNetTrafficState m_XNetTrafficState_e;

        //--- GigE ---
        private UInt32 m_GigEOpenConn_U32;
        private UInt32 m_GigEMaxConn_U32;

        //--- monitoring ---
        private SFP_BANDWIDTH_ENTRY[] m_SFPBandwidth;
        /// <summary>
        /// The PTP fields are not set in the constructor and hold their type defaults until the
        /// first PTP poll.
        /// </summary>
        private PTPMonitoringStatus m_PTPStatus;
        private PTPMonitoringLocked m_PTPLocked;
        /// <summary>
        /// Null until polled.
        /// </summary>
        private string m_PTPClockMacAddress;
        private PTPMonitoringFramerate m_PTPFrameRate;
        private UInt32 m_PTPMasterModule;
        private PTPMonitoringProfile m_PTPProfile;
        private UInt32 m_PTPDomain;

        //--- versions ---
        private VERSION_ENTRY[] m_pInstalledVersions_X;
        /// <summary>
        /// Holds the last revision parsed by UpdateInstalledVersionAndCurrentRevision, 0 before
        /// that.
        /// </summary>
        private UInt32 m_currentRevision;

        #endregion
    }
}
