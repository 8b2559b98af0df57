/*
 * Polls a network element over SNMP and keeps its latest element-tree and XT-tree readings in
 * fields, which read-only properties expose. Three override methods build OID lists for the
 * inherited polling code: constant configuration, constant status and variable status.
 * GetValuesElementMib fetches the element identity and I/O signal rows itself. Update walks a
 * result table keyed 1, 2, 3 and so on, and routes each OID string to the field or table slot it
 * fills, first by root prefix and then by exact match or column prefix. The variable status list
 * is sized by channel counts that only Update stores, so the configuration replies must be applied
 * before that list holds anything.
 */
using System;
using System.Collections;
using ZenroLin.Host;
using SNMPDll;

namespace ZenroLin.TorbetorXserver
{
    internal class CTorbetorElementXtMib : CTorbetorXServerMib
    {
        #region Constant

        /// <summary>
        /// Size of the error code table; the constructor allocates and clears all 110 entries.
        /// </summary>
        private static int S_MaxCode_i = 110;
        public static int S_MaxRaid_i = 3;   // Do not change this value
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below S_MaxRaid_i; if
        /// it were moved above, it would read 0. With three RAID groups it gives 5 × 3 = 15 disk
        /// slots, which is the five-per-group split the constructor's RaidIndex formula relies on.
        /// </summary>
        public static int S_MaxDisk_i = 5 * S_MaxRaid_i;
        /// <summary>
        /// Sizes the controller table and the number of controller instances the constant status
        /// list requests (1 to 6).
        /// </summary>
        public static int S_MaxController_i = 6;
        /// <summary>
        /// Also sizes the signal table and the bound Update checks. GetValuesElementMib requests
        /// exactly instances 1 and 2, so the two must be changed together.
        /// </summary>
        public static int S_MaxSignal_i = 2;    //MUST BE > 0
        /// <summary>
        /// Channel table size. Channel replies whose derived index is 6 or more are dropped by
        /// Update, even when GetOIDsStatusVar asks for them.
        /// </summary>
        public static int S_MaxChn = 6;

        #endregion

        #region Member Variables

        /// <summary>
        /// Element-tree readings. They start as Unknown or empty in the constructor and change only
        /// inside Update.
        /// </summary>
        ServerType m_ServerType_e;
        String m_ElSn_s;
        String m_ElSoftwareRev_s;
        TorbetorElState m_ElState_e;
        String m_ElAgentSoftwareRev_s;
        /// <summary>
        /// One row per I/O signal, addressed by the slot Update derives from the OID instance.
        /// </summary>
        sIoSignalEntry[] m_SignalTable_X;

        /// <summary>
        /// Power supply redundancy reported by the access side of the XT tree; the storage side has
        /// its own field, m_xtsStrRedundantPsu_e.
        /// </summary>
        PsuRedundancy m_xtsAsRedundantPsu_e;

        /// <summary>
        /// Three Ethernet configuration rows. Update writes the address, mask and gateway strings
        /// into them as received, only for slots below 3.
        /// </summary>
        ETHCFG_ENTRY[] m_ConCfgTable_X;

        /// <summary>
        /// Controller rows. Each row's type and state come from the status poll, and its index and
        /// connector number are fixed by the constructor.
        /// </summary>
        CONTROLLER_ENTRY[] m_xtsConTable_X;

        PcLanState m_PcLanMode_e;

        /// <summary>
        /// Input and output channel counts come from the configuration poll and set the loop bounds
        /// in GetOIDsStatusVar.
        /// </summary>
        UInt32 m_xtsAvNbInChannel_U32;
        UInt32 m_xtsAvNbOutChannel_U32;
        UInt32 m_xtsAvNbAudioChannel_U32;
        /// <summary>
        /// One video standard per direction. Update picks the input or output field from the OID's
        /// derived index, not from separate OIDs.
        /// </summary>
        VideoStd m_xtsChnVideoInStandard_e;
        VideoStd m_xtsChnVideoOutStandard_e;
        /// <summary>
        /// Scan lines, scan mode, bit rate and codec are each held once for all channels, because
        /// the configuration list asks only for instance 1 of each.
        /// </summary>
        UInt32 m_xtsChnScanLines_U32;
        ScanMode m_xtsChnScanMode_e;
        UInt32 m_xtsChnCompBitRate_U32;
        CodecType m_xtsChnCodecFormat_e;
        DualLink3DMode m_3DMode_e;
        /// <summary>
        /// Per-channel rows for description, state, record time left and time code, filled from the
        /// variable status poll.
        /// </summary>
        AV_CHANNEL_ENTRY[] m_pChnEntry_X;

        /// <summary>
        /// XNet readings. Speed, type, clip edit, database, connection and traffic state ignore a
        /// reported zero; the counts, name and local clip state do not.
        /// </summary>
        NetSpeed m_xtsXNetSpeed_e;
        ClipEdit m_xtsXNetClipEdit_e;
        UInt32 m_xtsXNetNbLocalClip_U32;
        NbLocalClipState m_xtsNbLocalClipState_e;
        UInt32 m_xtsXNetNbNetClip_U32;
        DbState m_xtsXNetDbState_e;
        XNetConState m_xtsXNetConState_e;
        XNetTrafficState m_xtsXNetTrafficState_e;
        String m_xtsXNetName_s;
        UInt32 m_xtsXNetNumber_U32;
        NetType m_xtsXNetType_e;

        StrType m_xtsStrType_e;
        /// <summary>
        /// Nominal and remaining storage capacity are stored exactly as received; StrNominalCap_U32
        /// reconciles them when read.
        /// </summary>
        UInt32 m_xtsStrNominalCap_U32;
        UInt32 m_xtsStrRemainCap_U32;
        CapacityStatus m_CapacityStatus_e;
        PsuRedundancy m_xtsStrRedundantPsu_e;
        FansState m_xtsStrFans_e;
        Thermal m_xtsThermal_e;
        /// <summary>
        /// RAID and disk tables, sized 3 and 15, that Update fills by column and instance number.
        /// </summary>
        RAID_ENTRY[] m_xtsStrRaid_X;
        DISK_ENTRY[] m_xtsStrDiskTable_X;

        CODE[] m_pCode_X;
        #endregion

        #region Constant
        //Element MIB OIDs
        private static String S_OIDRootElementMib = "1.3.6.1.4.1.5353.2.1.";
        /// <summary>
        /// Each OID below is built from a root string by static initialization, which runs top to
        /// bottom. If one were placed above its root, concatenating the still-null root would leave
        /// only the suffix.
        /// </summary>
        private static String S_OIDElType = S_OIDRootElementMib + "1.1";
        private static String S_OIDElState = S_OIDRootElementMib + "1.5";
        private static String S_OIDElSn = S_OIDRootElementMib + "1.3";
        private static String S_OIDElSoftwareRev = S_OIDRootElementMib + "1.4";
        private static String S_OIDAgentSoftRevision = S_OIDRootElementMib + "3.3";
        /// <summary>
        /// Table column prefixes end in a dot so an instance number can be appended directly, and
        /// so a prefix test cannot match a column whose number only begins with the same digits.
        /// </summary>
        private static String S_OIDIoSignalAlias = S_OIDRootElementMib + "4.1.1.2.";
        private static String S_OIDIoSignalType = S_OIDRootElementMib + "4.1.1.3.";
        private static String S_OIDIoSignalState = S_OIDRootElementMib + "4.1.1.4.";
        //XT MIB OIDs
        private static String S_OIDRootXtMib = "1.3.6.1.4.1.5353.3.1.";
        /// <summary>
        /// XT scalars are matched with Equals in Update, and the table columns ending in a dot are
        /// matched with StartsWith.
        /// </summary>
        private static String S_OIDAsRedundantPsu = S_OIDRootXtMib + "1.2";
        private static String S_OIDConIpAddress = S_OIDRootXtMib + "2.1.1.2.";
        private static String S_OIDConIpMask = S_OIDRootXtMib + "2.1.1.3.";
        private static String S_OIDConDefGateway = S_OIDRootXtMib + "2.1.1.4.";
        private static String S_OIDConController = S_OIDRootXtMib + "2.2.1.3.";
        private static String S_OIDConState = S_OIDRootXtMib + "2.2.1.4.";

        /// <summary>
        /// Channel counts and the 3D mode are read once as configuration. The 3.5.1 columns below
        /// are per-channel, with instance numbers starting at 1.
        /// </summary>
        private static String S_OIDAvNbInChannel = S_OIDRootXtMib + "3.1";
        private static String S_OIDAvNbOutChannel = S_OIDRootXtMib + "3.2";
        private static String S_OIDAvNbAudioChannel = S_OIDRootXtMib + "3.3";
        private static String S_OIDAv3DMode = S_OIDRootXtMib + "3.4";
        private static String S_OIDChnDescr = S_OIDRootXtMib + "3.5.1.2.";
        private static String S_OIDChnCodecFormat = S_OIDRootXtMib + "3.5.1.3.";
        private static String S_OIDChnCompBitRate = S_OIDRootXtMib + "3.5.1.4.";
        private static String S_OIDChnVideoStandard = S_OIDRootXtMib + "3.5.1.5.";
        private static String S_OIDChnScanLines = S_OIDRootXtMib + "3.5.1.6.";
        private static String S_OIDChnScanMode = S_OIDRootXtMib + "3.5.1.7.";
        private static String S_OIDChnState = S_OIDRootXtMib + "3.5.1.8.";
        private static String S_OIDChnRecTimeToDiskFull = S_OIDRootXtMib + "3.5.1.9.";
        private static String S_OIDChnTimeCode = S_OIDRootXtMib + "3.5.1.12.";

        /// <summary>
        /// "4.1" is a string prefix of "4.10", "4.11" and "4.12", which is why Update tests these
        /// XNet scalars with Equals and never StartsWith.
        /// </summary>
        private static String S_OIDXNeNumber = S_OIDRootXtMib + "4.1";
        private static String S_OIDXNetName = S_OIDRootXtMib + "4.2";
        private static String S_OIDXNetSpeed = S_OIDRootXtMib + "4.3";
        private static String S_OIDXNetType = S_OIDRootXtMib + "4.4";
        private static String S_OIDXNetClipEdit = S_OIDRootXtMib + "4.5";
        private static String S_OIDXNetNbLocalClip = S_OIDRootXtMib + "4.6";
        private static String S_OIDXNetNbLocalClipState = S_OIDRootXtMib + "4.8";
        private static String S_OIDXNetNbNetClip = S_OIDRootXtMib + "4.9";
        private static String S_OIDXNetDbState = S_OIDRootXtMib + "4.10";
        private static String S_OIDXNetConState = S_OIDRootXtMib + "4.11";
        private static String S_OIDXNetTrafficState = S_OIDRootXtMib + "4.12";

        /// <summary>
        /// Storage scalars, then the RAID columns (instances 1 to 3) and disk columns (instances 1
        /// to 15) that the status and configuration lists expand.
        /// </summary>
        private static String S_OIDStrType = S_OIDRootXtMib + "5.1";
        private static String S_OIDStrNominalcap = S_OIDRootXtMib + "5.3";
        private static String S_OIDStrRemaincap = S_OIDRootXtMib + "5.4";
        private static String S_OIDStrCapStatus = S_OIDRootXtMib + "5.6";
        private static String S_OIDStrRedundantPsu = S_OIDRootXtMib + "5.7";
        private static String S_OIDStrFans = S_OIDRootXtMib + "5.8";
        private static String S_OIDStrThermal = S_OIDRootXtMib + "5.9";
        private static String S_OIDStrRaidRebuild = S_OIDRootXtMib + "5.10.1.2.";
        private static String S_OIDStrRaidReadRetry = S_OIDRootXtMib + "5.10.1.3.";
        private static String S_OIDStrRaidReadFailed = S_OIDRootXtMib + "5.10.1.4.";
        private static String S_OIDStrRaidWriteRetry = S_OIDRootXtMib + "5.10.1.5.";
        private static String S_OIDStrRaidWriteFailed = S_OIDRootXtMib + "5.10.1.6.";
        /// <summary>
        /// Disk capacity, serial, model and revision are requested as constant configuration, while
        /// temperature and state are requested as status.
        /// </summary>
        private static String S_OIDStrDskCapacity = S_OIDRootXtMib + "5.11.1.6.";
        private static String S_OIDStrDskSN = S_OIDRootXtMib + "5.11.1.4.";
        private static String S_OIDStrDskState = S_OIDRootXtMib + "5.11.1.8.";
        private static String S_OIDStrDskTemperature = S_OIDRootXtMib + "5.11.1.7.";
        private static String S_OIDStrDskModel = S_OIDRootXtMib + "5.11.1.3.";
        private static String S_OIDStrDskRevLevel = S_OIDRootXtMib + "5.11.1.5.";
        #endregion

        #region CConfigMibBase
        /// <summary>
        /// Returns a new list on each call with 4 channel counts, 5 first-instance channel columns,
        /// the storage type, 4 columns for each of 15 disks (60) and 3 XNet scalars, which is 73
        /// OIDs in total.
        /// </summary>
        protected override ArrayList GetOIDsConfigConst()
        {
            var olsOIDList_X = new ArrayList();

            // Build a list of all values that have to be read as configuration
            olsOIDList_X.Add(S_OIDAvNbInChannel);
            olsOIDList_X.Add(S_OIDAvNbOutChannel);
            olsOIDList_X.Add(S_OIDAvNbAudioChannel);
            olsOIDList_X.Add(S_OIDAv3DMode);

            // Add just "first instance" of codec format, bit rate, video standard, scan lines & mode
            olsOIDList_X.Add(S_OIDChnCodecFormat + "1");
            olsOIDList_X.Add(S_OIDChnCompBitRate + "1");
            // Update sends a video standard reply to the input field when the derived index is
            // zero and to the output field otherwise. This single instance therefore fills one of
            // the two fields, and the other keeps its earlier value.
            olsOIDList_X.Add(S_OIDChnVideoStandard + "1");
            olsOIDList_X.Add(S_OIDChnScanLines + "1");
            olsOIDList_X.Add(S_OIDChnScanMode + "1");

            olsOIDList_X.Add(S_OIDStrType);
            // The loop runs from 1 to S_MaxDisk_i inclusive because SNMP instance numbers start at
            // 1, giving 60 OIDs for the 15 disks.
            for (int s32Counter_i = 1; s32Counter_i <= S_MaxDisk_i; s32Counter_i++)
            {
                olsOIDList_X.Add(S_OIDStrDskModel + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrDskRevLevel + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrDskSN + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrDskCapacity + s32Counter_i);
            }

            // XNet number, name and speed are read once as configuration; the remaining XNet
            // values are status.
            olsOIDList_X.Add(S_OIDXNeNumber);
            olsOIDList_X.Add(S_OIDXNetName);
            olsOIDList_X.Add(S_OIDXNetSpeed);

            return olsOIDList_X;
        }

        /// <summary>
        /// Returns an empty list on each call, so this class adds no variable configuration OIDs.
        /// </summary>
        protected override ArrayList GetOIDsConfigVar()
        {
            var olsOIDList_X = new ArrayList();  // All variable parameters are handled by the base class

            return olsOIDList_X;
        }
        #endregion

        #region CStatusMibBase

        /// <summary>
        /// Builds 80 OIDs: 12 controller columns, 1 PSU value, 8 Ethernet cells, 8 XNet values, 6
        /// storage scalars, 15 RAID cells and 30 disk cells.
        /// </summary>
        protected override ArrayList GetOIDsStatusConst()
        {
            var olsOIDList_X = new ArrayList();

            // Build a list of all values that have to be read as status
            for (int s32Counter_i = 1; s32Counter_i <= S_MaxController_i; s32Counter_i++)
            {
                // Type and state for controllers 1 to 6. Update keeps only the slots below
                // S_MaxController_i.
                olsOIDList_X.Add(S_OIDConController + s32Counter_i);
                olsOIDList_X.Add(S_OIDConState + s32Counter_i);
            }

            olsOIDList_X.Add(S_OIDAsRedundantPsu);
            // Ethernet address, mask and gateway cells. Update stores each one as the raw reply
            // string in the row given by its derived index.
            olsOIDList_X.Add(S_OIDConIpAddress + "2");
            olsOIDList_X.Add(S_OIDConIpAddress + "3");
            olsOIDList_X.Add(S_OIDConIpMask + "1");
            olsOIDList_X.Add(S_OIDConIpMask + "2");
            olsOIDList_X.Add(S_OIDConIpMask + "3");
            olsOIDList_X.Add(S_OIDConDefGateway + "1");
            olsOIDList_X.Add(S_OIDConDefGateway + "2");
            olsOIDList_X.Add(S_OIDConDefGateway + "3");

            // XNet status scalars. Update ignores a zero for clip edit, database, connection and
            // traffic state and for the net type, but stores the clip counts and the local clip
            // state as received.
            olsOIDList_X.Add(S_OIDXNetClipEdit);
            olsOIDList_X.Add(S_OIDXNetNbLocalClip);
            olsOIDList_X.Add(S_OIDXNetNbLocalClipState);
            olsOIDList_X.Add(S_OIDXNetNbNetClip);
            olsOIDList_X.Add(S_OIDXNetDbState);
            olsOIDList_X.Add(S_OIDXNetConState);
            olsOIDList_X.Add(S_OIDXNetTrafficState);

            olsOIDList_X.Add(S_OIDXNetType);

            // Storage Mib
            olsOIDList_X.Add(S_OIDStrNominalcap);
            // Storage scalars. Capacities and capacity status are stored even when zero, while
            // PSU, fans and thermal ignore a zero.
            olsOIDList_X.Add(S_OIDStrRemaincap);
            olsOIDList_X.Add(S_OIDStrCapStatus);
            olsOIDList_X.Add(S_OIDStrRedundantPsu);
            olsOIDList_X.Add(S_OIDStrFans);
            olsOIDList_X.Add(S_OIDStrThermal);
            // Five RAID columns for each of the 3 groups, giving 15 OIDs.
            for (int s32Counter_i = 1; s32Counter_i <= S_MaxRaid_i; s32Counter_i++)
            {
                olsOIDList_X.Add(S_OIDStrRaidReadRetry + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrRaidReadFailed + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrRaidWriteRetry + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrRaidWriteFailed + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrRaidRebuild + s32Counter_i);
            }
            // Temperature and state for disks 1 to 15, giving 30 OIDs.
            for (int s32Counter_i = 1; s32Counter_i <= S_MaxDisk_i; s32Counter_i++)
            {
                olsOIDList_X.Add(S_OIDStrDskTemperature + s32Counter_i);
                olsOIDList_X.Add(S_OIDStrDskState + s32Counter_i);
            }

            return olsOIDList_X;
        }

        /// <summary>
        /// The list depends on counts that Update stores. Before any configuration reply both
        /// counts are 0 and the list is empty. With 2 inputs and 2 outputs it holds 2 record-time
        /// OIDs plus 3 × 4 descriptive OIDs, which is 14.
        /// </summary>
        protected override ArrayList GetOIDsStatusVar()
        {
            var olsOIDList_X = new ArrayList();

            // Only input channels get a record-time-to-disk-full request, with instances 1 to the
            // input count.
            for (int s32Counter_i = 1; s32Counter_i <= m_xtsAvNbInChannel_U32; s32Counter_i++)
            {
                olsOIDList_X.Add(S_OIDChnRecTimeToDiskFull + s32Counter_i);
            }

            // Description, state and time code are requested for inputs followed by outputs,
            // numbered 1 to in + out. Any instance whose derived index reaches S_MaxChn is still
            // requested but dropped by Update.
            for (int s32Counter_i = 1; s32Counter_i <= m_xtsAvNbInChannel_U32 + m_xtsAvNbOutChannel_U32; s32Counter_i++)
            {
                olsOIDList_X.Add(S_OIDChnDescr + s32Counter_i);
                olsOIDList_X.Add(S_OIDChnState + s32Counter_i);
                olsOIDList_X.Add(S_OIDChnTimeCode + s32Counter_i);
            }

            return olsOIDList_X;
        }

        #endregion

        #region CBase

        /// <summary>
        /// Returns false unconditionally, so base-class behaviour keyed on this flag treats this
        /// MIB layout as not the latest.
        /// </summary>
        protected override bool IsLatestMib()
        {
            return false;
        }
        #endregion

        #region 'Public' Methods

        /// <summary>
        /// Gives every reading a known starting value: Unknown enums, empty strings, zero counters
        /// and fixed-size tables. The properties therefore return defined data before the first
        /// poll has been applied.
        /// </summary>
        public CTorbetorElementXtMib(CSNMP _Snmp_O)
            : base(_Snmp_O)
        {
            //Element Mib
            m_ServerType_e = ServerType.Unknown;
            m_ElState_e = TorbetorElState.Unknown;
            m_ElSn_s = String.Empty;
            m_ElSoftwareRev_s = String.Empty;
            m_ElAgentSoftwareRev_s = String.Empty;
            // Allocates S_MaxSignal_i rows and sets each alias to empty and each type and state to
            // Unknown.
            m_SignalTable_X = new sIoSignalEntry[S_MaxSignal_i];
            for (int s32Counter_i = 0; s32Counter_i < S_MaxSignal_i; s32Counter_i++)
            {
                m_SignalTable_X[s32Counter_i].m_SignalAlias_s = String.Empty;
                m_SignalTable_X[s32Counter_i].m_SignalType_e = IoSignalType.IoSignalType_Unknown;
                m_SignalTable_X[s32Counter_i].m_SignalState_e = IoSignalState.Unknown;
            }

            //XT Mib
            m_xtsAsRedundantPsu_e = PsuRedundancy.Unknown;
            // Three Ethernet rows are allocated with default field values only. Update is what
            // fills their strings.
            m_ConCfgTable_X = new ETHCFG_ENTRY[3];

            //XT Channel
            m_xtsAvNbInChannel_U32 = 0;
            m_xtsAvNbOutChannel_U32 = 0;
            m_xtsAvNbAudioChannel_U32 = 0;
            m_xtsChnVideoInStandard_e = VideoStd.Unknown;
            m_xtsChnVideoOutStandard_e = VideoStd.Unknown;
            m_xtsChnScanLines_U32 = 0;
            m_xtsChnScanMode_e = ScanMode.Unknown;

            // All S_MaxChn channel rows start as Unknown, empty or zero, including control, OSD,
            // wiring, 3D, HDR and colour gamut fields that Update does not touch.
            m_pChnEntry_X = new AV_CHANNEL_ENTRY[S_MaxChn];
            for (uint u32Counter_i = 0; u32Counter_i < S_MaxChn; u32Counter_i++)
            {
                m_pChnEntry_X[u32Counter_i].Descr_s = String.Empty;
                m_pChnEntry_X[u32Counter_i].RecTimeToDskFull_U32 = 0;
                m_pChnEntry_X[u32Counter_i].LTCTimeCode_s = String.Empty;
                m_pChnEntry_X[u32Counter_i].UserTimeCode_s = String.Empty;
                m_pChnEntry_X[u32Counter_i].State_e = XsrvAvChnState.Unknown;
                m_pChnEntry_X[u32Counter_i].PrimaryCtrl_U32 = 0;
                m_pChnEntry_X[u32Counter_i].SecondaryCtrl_U32 = 0;
                m_pChnEntry_X[u32Counter_i].CtrlMode_e = XsrvAvChnCtrlMode.Unknown;
                m_pChnEntry_X[u32Counter_i].OsdCtrl_e = XsrvAvChnOsdCtrl.Unknown;
                m_pChnEntry_X[u32Counter_i].ChnType_e = XsrvAvChnType.Unknown;
                m_pChnEntry_X[u32Counter_i].WiringType_e = XsrvAvChnWiringType.Unknown;
                m_pChnEntry_X[u32Counter_i].ThreeDUsage_e = XsrvAvChn3DUsage.Unknown;
                m_pChnEntry_X[u32Counter_i].SlsmType_e = XsrvAvChnSlsmType.Unknown;

                m_pChnEntry_X[u32Counter_i].HDRType = XsrvAvChnHDRType.Unknown;
                m_pChnEntry_X[u32Counter_i].ColorGamutType = XsrvAvChnColorGamutType.Unknown;
            }

            m_xtsChnCompBitRate_U32 = 0;
            m_xtsChnCodecFormat_e = CodecType.Unknown;
            m_3DMode_e = DualLink3DMode.Unknown;

            //XT XNet
            m_xtsXNetSpeed_e = NetSpeed.Unknown;
            m_xtsXNetClipEdit_e = ClipEdit.Unknown;
            m_xtsXNetNbLocalClip_U32 = 0;
            m_xtsNbLocalClipState_e = NbLocalClipState.Unknown;
            m_xtsXNetNbNetClip_U32 = 0;
            m_xtsXNetDbState_e = DbState.Unknown;
            m_xtsXNetConState_e = XNetConState.Unknown;
            m_xtsXNetTrafficState_e = XNetTrafficState.Unknown;
            m_xtsXNetType_e = NetType.Unknown;
            m_xtsXNetName_s = String.Empty;

            //XT Storage
            m_xtsStrType_e = StrType.Unknown;
            m_xtsStrNominalCap_U32 = 0;
            m_xtsStrRemainCap_U32 = 0;
            m_CapacityStatus_e = CapacityStatus.Unknown;
            m_xtsStrRedundantPsu_e = PsuRedundancy.Unknown;
            m_xtsStrFans_e = FansState.Unknown;
            m_xtsThermal_e = Thermal.Unknown;
            m_xtsStrRaid_X = new RAID_ENTRY[S_MaxRaid_i];
            for (uint u32Counter_i = 0; u32Counter_i < S_MaxRaid_i; u32Counter_i++)
            {
                // Rebuild progress starts at 100 while the retry and failure counters start at 0,
                // and a RAID row that never gets a reply keeps these values.
                m_xtsStrRaid_X[u32Counter_i].RebuildProgress_U32 = 100;
                m_xtsStrRaid_X[u32Counter_i].ReadRetry_U32 = 0;
                m_xtsStrRaid_X[u32Counter_i].WriteRetry_U32 = 0;
                m_xtsStrRaid_X[u32Counter_i].ReadFailed_U32 = 0;
                m_xtsStrRaid_X[u32Counter_i].WriteFailed_U32 = 0;
            }

            m_xtsStrDiskTable_X = new DISK_ENTRY[S_MaxDisk_i];
            for (uint u32Counter_i = 0; u32Counter_i < S_MaxDisk_i; u32Counter_i++)
            {
                // Disk numbers start at 1. The RAID index uses integer division on the slot: slots
                // 0 to 4 give 1, 5 to 9 give 2, and 10 to 14 give 3.
                m_xtsStrDiskTable_X[u32Counter_i].DiskIndex_U32 = u32Counter_i + 1;
                m_xtsStrDiskTable_X[u32Counter_i].RaidIndex_U32 = u32Counter_i / 5 + 1;
                m_xtsStrDiskTable_X[u32Counter_i].Capacity_U32 = 0;
                m_xtsStrDiskTable_X[u32Counter_i].Status_e = DskState.Unknown;
                // Model, revision and serial start as the text "Unknown", not empty. This differs
                // from the empty-string default used for element strings.
                m_xtsStrDiskTable_X[u32Counter_i].pModel_c = "Unknown";
                m_xtsStrDiskTable_X[u32Counter_i].pRevLevel_c = "Unknown";
                m_xtsStrDiskTable_X[u32Counter_i].pSN_c = "Unknown";
                // Temperature and sector size start at -1. Update later stores a signed
                // temperature parsed with Int32.Parse.
                m_xtsStrDiskTable_X[u32Counter_i].Temperature_i = -1;
                m_xtsStrDiskTable_X[u32Counter_i].SectorSize_i = -1;
            }

            //Controller ConTable
            m_xtsConTable_X = new CONTROLLER_ENTRY[S_MaxController_i];
            for (uint u32Counter_i = 0; u32Counter_i < S_MaxController_i; u32Counter_i++)
            {
                // Index and connector number are both slot + 1, so row 0 is controller 1. Every
                // row is given the RS422 connector type, and only its type and state change later.
                m_xtsConTable_X[u32Counter_i].Index_U32 = u32Counter_i + 1;
                m_xtsConTable_X[u32Counter_i].ConType_e = ControllerConType.RS422;
                m_xtsConTable_X[u32Counter_i].ConNumber_U32 = u32Counter_i + 1;
                m_xtsConTable_X[u32Counter_i].Type_e = ControllerType.Unknown;
                m_xtsConTable_X[u32Counter_i].State_e = ControllerState.Unknown;
            }

            //Error codes
            m_pCode_X = new CODE[S_MaxCode_i];
            // Clears all S_MaxCode_i error code entries to an empty name and number 0.
            for (int s32Counter_i = 0; s32Counter_i < S_MaxCode_i; s32Counter_i++)
            {
                m_pCode_X[s32Counter_i].pName_c = String.Empty;
                m_pCode_X[s32Counter_i].Number_i = 0;
            }

        }

        /// <summary>
        /// Requests the element type, serial, software revision, state, agent revision and both I/O
        /// signal rows, 11 OIDs in all, through the inherited GetValues. The caller's parameter
        /// table is passed along, and the inherited method's error type is returned unchanged.
        /// </summary>
        public SnmpErrorType GetValuesElementMib(Hashtable _htParams)
        {
            // Logs the request before any OID is sent, so the log shows the attempt even when
            // GetValues fails.
            m_Snmp_O.ToLogFile("TORBETOR-ELEMENT-MIB: GetValues");

            ArrayList olsOIDList_X = new ArrayList();

            olsOIDList_X.Add(S_OIDElType);
            olsOIDList_X.Add(S_OIDElSn);
            olsOIDList_X.Add(S_OIDElSoftwareRev);
            olsOIDList_X.Add(S_OIDElState);
            olsOIDList_X.Add(S_OIDAgentSoftRevision);
            // Instances 1 and 2 match the two rows that S_MaxSignal_i gives the signal table.
            olsOIDList_X.Add(S_OIDIoSignalAlias + "1");
            olsOIDList_X.Add(S_OIDIoSignalAlias + "2");
            olsOIDList_X.Add(S_OIDIoSignalType + "1");
            olsOIDList_X.Add(S_OIDIoSignalType + "2");
            olsOIDList_X.Add(S_OIDIoSignalState + "1");
            olsOIDList_X.Add(S_OIDIoSignalState + "2");

            return GetValues(_htParams, olsOIDList_X);
        }

        /// <summary>
        /// Results are applied in key order, and each reply overwrites the previous reading. A
        /// value that UInt32.Parse or Int32.Parse rejects throws out of this method, leaving
        /// earlier entries applied and later ones untouched. Enum casts do not check that a number
        /// is a defined member, so an unknown code is stored as it is.
        /// </summary>
        public override void Update(Hashtable _htPollResults_O)
        {
            // Keys are expected to be boxed Int32 values 1, 2, 3 and so on. The loop stops at the
            // first missing key, so with keys 1, 2 and 4 only the first two entries are processed.
            Int32 s32_Counter = 1;
            while (_htPollResults_O.Contains(s32_Counter))
            {
                // Each entry is a Hashtable whose "value" holds a CSnmpData, converted to a string
                // here, and whose "oid" holds the dotted OID text.
                string value_s = ((CSnmpData)((Hashtable)_htPollResults_O[s32_Counter])["value"]).ToString();
                string oid_s = ((String)((Hashtable)_htPollResults_O[s32_Counter])["oid"]);

                // The root prefix decides which branch chain applies. An OID under neither root is
                // skipped without error.
                if (oid_s.StartsWith(S_OIDRootElementMib))
                {
                    if (oid_s.Equals(S_OIDElType))
                    {
                        // The element type has no zero guard, so a reported 0 is stored as it is.
                        m_ServerType_e = (ServerType)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDElState) && UInt32.Parse(value_s) > 0)
                    {
                        // A zero fails the guard above, so the state keeps its previous value
                        // instead of being overwritten with 0.
                        m_ElState_e = (TorbetorElState)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDElSn))
                    {
                        m_ElSn_s = CUtility.S_strCheck(value_s);
                    }
                    else if (oid_s.Equals(S_OIDElSoftwareRev))
                    {
                        m_ElSoftwareRev_s = CUtility.S_strCheck(value_s);
                    }
                    else if (oid_s.Equals(S_OIDAgentSoftRevision))
                    {
                        m_ElAgentSoftwareRev_s = CUtility.S_strCheck(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDIoSignalAlias))
                    {
                        // The slot derived from the OID instance is used directly as the array
                        // index, and the bounds test drops any instance that does not fit the
                        // table.
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxSignal_i)
                        {
                            m_SignalTable_X[u32Arrayindex_U32].m_SignalAlias_s = CUtility.S_strCheck(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDIoSignalType))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxSignal_i)
                        {
                            m_SignalTable_X[u32Arrayindex_U32].m_SignalType_e = (IoSignalType)UInt32.Parse(value_s);
                        }
                    }

                    else if (oid_s.StartsWith(S_OIDIoSignalState))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxSignal_i)
                        {
                            m_SignalTable_X[u32Arrayindex_U32].m_SignalState_e = (IoSignalState)UInt32.Parse(value_s);
                        }
                    }

                }
                else if (oid_s.StartsWith(S_OIDRootXtMib))
                {
                    if (oid_s.Equals(S_OIDAsRedundantPsu) && UInt32.Parse(value_s) > 0)
                    {
                        // A zero redundancy reading is ignored and the previous value stays.
                        m_xtsAsRedundantPsu_e = (PsuRedundancy)UInt32.Parse(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDConIpAddress))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < 3)
                        {
                            // Ethernet cells are stored as raw strings without parsing, so any
                            // text the agent sends is kept.
                            m_ConCfgTable_X[u32Arrayindex_U32].IpAddress_s = value_s;
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDConIpMask))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < 3)
                        {
                            m_ConCfgTable_X[u32Arrayindex_U32].IpMask_s = value_s;
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDConDefGateway))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < 3)
                        {
                            m_ConCfgTable_X[u32Arrayindex_U32].DefGateway_s = value_s;
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDConController))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxController_i)
                        {
                            // Controller type and state are written into the fixed rows the
                            // constructor numbered. Out-of-range instances are dropped.
                            m_xtsConTable_X[u32Arrayindex_U32].Type_e = (ControllerType)UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDConState))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxController_i)
                        {
                            m_xtsConTable_X[u32Arrayindex_U32].State_e = (ControllerState)UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDChnCompBitRate))
                    {
                        // Matched by prefix with no index check, so any instance overwrites this
                        // single field. Only instance 1 is requested, so in practice that is the
                        // value kept.
                        m_xtsChnCompBitRate_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDChnCodecFormat) && UInt32.Parse(value_s) > 0)
                    {
                        // A zero codec reading is ignored, leaving the previous codec.
                        m_xtsChnCodecFormat_e = (CodecType)UInt32.Parse(value_s);
                    }

                    else if (oid_s.Equals(S_OIDAvNbInChannel))
                    {
                        // These counts bound the loops in GetOIDsStatusVar, so they take effect on
                        // the next variable status list that is built.
                        m_xtsAvNbInChannel_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDAvNbOutChannel))
                    {
                        m_xtsAvNbOutChannel_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDAvNbAudioChannel))
                    {
                        m_xtsAvNbAudioChannel_U32 = UInt32.Parse(value_s);

                    }
                    else if (oid_s.Equals(S_OIDAv3DMode))
                    {
                        m_3DMode_e = (DualLink3DMode)UInt32.Parse(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDChnVideoStandard))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        // Index zero selects the input standard and any other index selects the
                        // output standard, so one reply never sets both.
                        if (u32Arrayindex_U32 == 0)
                        {
                            m_xtsChnVideoInStandard_e = (VideoStd)UInt32.Parse(value_s);
                        }

                        if (u32Arrayindex_U32 > 0)
                        {
                            m_xtsChnVideoOutStandard_e = (VideoStd)UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDChnScanLines))
                    {
                        // Like the bit rate, scan lines and scan mode are matched by prefix and
                        // kept once for all channels. A zero scan mode is ignored.
                        m_xtsChnScanLines_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDChnScanMode) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsChnScanMode_e = (ScanMode)UInt32.Parse(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDChnDescr))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        if (u32Arrayindex_U32 < S_MaxChn)
                        {
                            // Channel description, state, record time and time code fill the row
                            // given by the derived index, and only rows below S_MaxChn are
                            // written.
                            m_pChnEntry_X[u32Arrayindex_U32].Descr_s = CUtility.S_strCheck(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDChnState))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxChn)
                        {
                            m_pChnEntry_X[u32Arrayindex_U32].State_e = (XsrvAvChnState)UInt32.Parse(value_s);
                        }
                    }

                    else if (oid_s.StartsWith(S_OIDChnRecTimeToDiskFull))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxChn)
                        {
                            m_pChnEntry_X[u32Arrayindex_U32].RecTimeToDskFull_U32 = UInt32.Parse(value_s);
                        }
                    }

                    else if (oid_s.StartsWith(S_OIDChnTimeCode))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        if (u32Arrayindex_U32 < S_MaxChn)
                        {
                            // The time code column is stored as the LTC string of the channel row.
                            m_pChnEntry_X[u32Arrayindex_U32].LTCTimeCode_s = CUtility.S_strCheck(value_s);
                        }
                    }
                    else if (oid_s.Equals(S_OIDXNetName))
                    {
                        m_xtsXNetName_s = CUtility.S_strCheck(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNeNumber))
                    {
                        // The XNet number has no zero guard. The name is passed through S_strCheck
                        // before it is stored.
                        m_xtsXNetNumber_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetSpeed) && UInt32.Parse(value_s) > 0)
                    {
                        // Speed, type, clip edit, database, connection and traffic state each keep
                        // their previous value when the agent reports 0.
                        m_xtsXNetSpeed_e = (NetSpeed)UInt32.Parse(value_s);
                    }

                    else if (oid_s.Equals(S_OIDXNetType) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsXNetType_e = (NetType)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetClipEdit) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsXNetClipEdit_e = (ClipEdit)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetNbLocalClip))
                    {
                        // Clip counts and the local clip state are stored as received, including
                        // 0.
                        m_xtsXNetNbLocalClip_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetNbLocalClipState))
                    {
                        m_xtsNbLocalClipState_e = (NbLocalClipState)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetNbNetClip))
                    {
                        m_xtsXNetNbNetClip_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetDbState) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsXNetDbState_e = (DbState)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetConState) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsXNetConState_e = (XNetConState)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDXNetTrafficState) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsXNetTrafficState_e = (XNetTrafficState)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrType) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsStrType_e = (StrType)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrNominalcap))
                    {
                        // Both capacities are stored raw and unordered. The StrNominalCap_U32
                        // property resolves which one is reported as nominal.
                        m_xtsStrNominalCap_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrRemaincap))
                    {
                        m_xtsStrRemainCap_U32 = UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrCapStatus))
                    {
                        m_CapacityStatus_e = (CapacityStatus)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrRedundantPsu) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsStrRedundantPsu_e = (PsuRedundancy)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrFans) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsStrFans_e = (FansState)UInt32.Parse(value_s);
                    }
                    else if (oid_s.Equals(S_OIDStrThermal) && UInt32.Parse(value_s) > 0)
                    {
                        m_xtsThermal_e = (Thermal)UInt32.Parse(value_s);
                    }
                    else if (oid_s.StartsWith(S_OIDStrDskCapacity))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxDisk_i)
                        {
                            // Disk capacity is written into the slot derived from the instance,
                            // with no zero guard.
                            m_xtsStrDiskTable_X[u32Arrayindex_U32].Capacity_U32 = UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrDskState))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        // Disk state needs both an in-range slot and a non-zero value, so a
                        // reported 0 leaves the earlier state in place.
                        if (u32Arrayindex_U32 < S_MaxDisk_i && UInt32.Parse(value_s) > 0)
                        {
                            m_xtsStrDiskTable_X[u32Arrayindex_U32].Status_e = (DskState)UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrDskTemperature))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        if (u32Arrayindex_U32 < S_MaxDisk_i)
                        {
                            // This uses Int32.Parse instead of UInt32.Parse, so a negative reading
                            // is stored rather than thrown as an overflow.
                            m_xtsStrDiskTable_X[u32Arrayindex_U32].Temperature_i = Int32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrDskSN))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        if (u32Arrayindex_U32 < S_MaxDisk_i)
                        {
                            // Serial, model and revision pass through S_strCheck before they
                            // replace the "Unknown" placeholders set by the constructor.
                            m_xtsStrDiskTable_X[u32Arrayindex_U32].pSN_c = CUtility.S_strCheck(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrDskModel))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        if (u32Arrayindex_U32 < S_MaxDisk_i)
                        {
                            m_xtsStrDiskTable_X[u32Arrayindex_U32].pModel_c = CUtility.S_strCheck(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrDskRevLevel))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);
                        if (u32Arrayindex_U32 < S_MaxDisk_i)
                        {
                            m_xtsStrDiskTable_X[u32Arrayindex_U32].pRevLevel_c = CUtility.S_strCheck(value_s);
                        }
                    }

                    else if (oid_s.StartsWith(S_OIDStrRaidRebuild))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxRaid_i)
                        {
                            // Any reported progress, including 0, replaces the starting value of
                            // 100.
                            m_xtsStrRaid_X[u32Arrayindex_U32].RebuildProgress_U32 = UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrRaidReadRetry))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxRaid_i)
                        {
                            // Retry and failure counters replace the previous reading; they are
                            // not added to it.
                            m_xtsStrRaid_X[u32Arrayindex_U32].ReadRetry_U32 = UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrRaidReadFailed))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxRaid_i)
                        {
                            m_xtsStrRaid_X[u32Arrayindex_U32].ReadFailed_U32 = UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrRaidWriteRetry))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxRaid_i)
                        {
                            m_xtsStrRaid_X[u32Arrayindex_U32].WriteRetry_U32 = UInt32.Parse(value_s);
                        }
                    }
                    else if (oid_s.StartsWith(S_OIDStrRaidWriteFailed))
                    {
                        UInt32 u32Arrayindex_U32 = CUtility.S_GetArrayIndexFromOID(oid_s);

                        if (u32Arrayindex_U32 < S_MaxRaid_i)
                        {
                            m_xtsStrRaid_X[u32Arrayindex_U32].WriteFailed_U32 = UInt32.Parse(value_s);
                        }
                    }
                }
                // The counter advances whether or not the OID matched a branch, so unknown OIDs do
                // not stop the walk.
                s32_Counter++;
            }

        }

        #endregion

        #region Accessors
        /// <summary>
        /// Holds Unknown until a non-zero element state has been applied by Update.
        /// </summary>
        public TorbetorElState ElState_e
        {
            get
            {
                return m_ElState_e;
            }
        }

        /// <summary>
        /// Empty until Update has applied the agent software revision.
        /// </summary>
        public String ElAgentSoftwareRev_s
        {
            get
            {
                return m_ElAgentSoftwareRev_s;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Holds Unknown until Update has applied the element type reply.
        /// </summary>
        public ServerType ServerType_e
        {
            get { return m_ServerType_e; }
        }
        public String SerialNumber_s { get { return m_ElSn_s; } }
        public String SoftwareRev_s { get { return m_ElSoftwareRev_s; } }
        /// <summary>
        /// Returns the live signal array and not a copy. Callers see each later Update as it
        /// happens, and writes made through the array change this object.
        /// </summary>
        public sIoSignalEntry[] pSignal_X { get { return m_SignalTable_X; } }
        public PsuRedundancy RedundantPsu_e { get { return m_xtsAsRedundantPsu_e; } }

        /// <summary>
        /// The Ethernet, controller and channel properties also return the internal arrays
        /// themselves.
        /// </summary>
        public ETHCFG_ENTRY[] pEthCfg_X { get { return m_ConCfgTable_X; } }

        public PcLanState PcLanMode_e { get { return m_PcLanMode_e; } }

        public CONTROLLER_ENTRY[] pController_X { get { return m_xtsConTable_X; } }
        /// <summary>
        /// Reports the bit rate from channel instance 1, applied to all channels.
        /// </summary>
        public UInt32 ChnVideoBitRate_U32 { get { return m_xtsChnCompBitRate_U32; } }
        public CodecType ChnCodecFormat_e { get { return m_xtsChnCodecFormat_e; } }
        public UInt32 AvNbInChannel_U32 { get { return m_xtsAvNbInChannel_U32; } }
        public UInt32 AvNbOutChannel_U32 { get { return m_xtsAvNbOutChannel_U32; } }
        public UInt32 AvNbAudioChannel_U32 { get { return m_xtsAvNbAudioChannel_U32; } }
        public UInt32 ChnScanLines_U32 { get { return m_xtsChnScanLines_U32; } }
        public ScanMode ChnScanMode_e { get { return m_xtsChnScanMode_e; } }
        /// <summary>
        /// Input and output standards come from the same column, and which one a reply fills is
        /// decided by its derived index in Update.
        /// </summary>
        public VideoStd ChnVideoInStandard_e { get { return m_xtsChnVideoInStandard_e; } }
        public VideoStd ChnVideoOutStandard_e { get { return m_xtsChnVideoOutStandard_e; } }
        public DualLink3DMode DualLink3DMode_e { get { return m_3DMode_e; } }
        public AV_CHANNEL_ENTRY[] pChnEntry_X { get { return m_pChnEntry_X; } }

        public String XNetName_s { get { return m_xtsXNetName_s; } }
        public UInt32 XNetNumber_U32 { get { return m_xtsXNetNumber_U32; } }
        public NetType XNetType_e { get { return m_xtsXNetType_e; } }
        public ClipEdit XNetClipEdit_e { get { return m_xtsXNetClipEdit_e; } }
        public NbLocalClipState NbLocalClipState_e { get { return m_xtsNbLocalClipState_e; } }
        public UInt32 XNetNbLocalClip_U32 { get { return m_xtsXNetNbLocalClip_U32; } }
        public UInt32 XNetNbNetClip_U32 { get { return m_xtsXNetNbNetClip_U32; } }
        public DbState XNetDbState_e { get { return m_xtsXNetDbState_e; } }
        public XNetConState XNetConState_e { get { return m_xtsXNetConState_e; } }
        public XNetTrafficState XNetTrafficState_e { get { return m_xtsXNetTrafficState_e; } }
        public NetSpeed XNetSpeed_e { get { return m_xtsXNetSpeed_e; } }

        public StrType StrType_e { get { return m_xtsStrType_e; } }
        public UInt32 StrRemainCap_U32 { get { return m_xtsStrRemainCap_U32; } }
        /// <summary>
        /// Returns the larger of the two stored capacities, with nominal winning a tie. For
        /// example, nominal 500 with remaining 800 returns 800, and nominal 800 with remaining 500
        /// returns 800.
        /// </summary>
        public UInt32 StrNominalCap_U32
        {
            get
            {
                if (m_xtsStrRemainCap_U32 <= m_xtsStrNominalCap_U32) //Newer Rev1 Boards return remaining capacity in nominal capacity!!
                {
                    return m_xtsStrNominalCap_U32;
                }
                else
                {
                    return m_xtsStrRemainCap_U32;
                }
            }
        }
        public CapacityStatus CapacityStatus_e { get { return m_CapacityStatus_e; } }
        public PsuRedundancy StrRedundantPsu_e { get { return m_xtsStrRedundantPsu_e; } }
        public FansState StrFans_e { get { return m_xtsStrFans_e; } }
        public Thermal StrThermal_e { get { return m_xtsThermal_e; } }
        /// <summary>
        /// RAID rows are returned live, so their rebuild progress reads 100 until a rebuild reply
        /// has been applied.
        /// </summary>
        public RAID_ENTRY[] pStrRaid_X { get { return m_xtsStrRaid_X; } }
        #endregion

        #region Access Methods extension
        /// <summary>
        /// Returns the live disk array. RaidIndex_U32 groups slots in fives, as set by the
        /// constructor.
        /// </summary>
        public DISK_ENTRY[] pStrDiskTable_X { get { return m_xtsStrDiskTable_X; } }
        #endregion
    }
}
