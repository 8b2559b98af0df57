using System;
using ZenroLin.Host;

namespace ZenroLin.TorbetorXserver
{
    /// <summary>
    /// Struttura di un canale audio/video del server
    /// &#139;ms&#155;
    /// <code>
    /// typedef struct XsrvAVChanEntry
    /// {
    ///  char Descr_s [C_ASCII_DESCRIPTOR_SIZE_U16];
    ///  //
    ///  uint32_t RecTimeToDskFull_U32;
    ///  char LTCTimeCode_s[C_TIMECODE_SIZE] ;
    ///  char UserTimeCode_s[C_TIMECODE_SIZE] ;
    ///  enum XsrvAvChnState State_e;
    ///  uint32_t PrimaryCtrl_U32;
    ///  uint32_t SecondaryCtrl_U32;
    ///  enum XsrvAvChnCtrlMode CtrlMode_e;
    ///  enum XsrvAvChnOsdCtrl OsdCtrl_e;
    ///  /// Width of the share in mS
    ///  /// Must be between 100mS and CLIP_DURATION_MS mS
    ///  uint32_t RecShare_U32;
    ///  enum Codec IntraCodec_e;
    ///  uint32_t IntraBitRate_U32; /// For record channel only, in Kb/s.
    ///  enum Codec LongGopCodec_e;
    ///  uint32_t LongGopBitRate_U32; ///For record channel only, in Kb/s.
    ///  enum Codec LowResCodec_e;
    ///  uint32_t LowResBitRate_U32; ///For record channel only, in Kb/s.
    ///  enum XsrvAvChnType ChnType_e;
    ///  enum XsrvAvChnWiringType WiringType_e;
    ///  enum XsrvAvChn3DUsage ThreeDUsage_e;
    ///  enum XsrvAvChnSlsmType SlsmType_e;
    ///  enum XsrvAvChnTwinRecUsage TwinRecUsage;
    ///  
    ///  enum SignalState VideoInState_e;
    ///  enum SignalState AudioEmbedInState_e;
    ///  enum XsrvAvChnHDRType HDRType;
    ///  enum XsrvAvChnColorGamutType ColorGamutType;
    ///  enum XsrvAvChanStreamStatusType StreamStatus;
    ///  uint32_t StreamDelay;
    ///
    ///} XSRV_AV_CHANNEL_ENTRY;
    /// </code>
    /// &#139;me&#155;
    /// </summary>
#pragma warning disable CS0169, CS0649
    struct AV_CHANNEL_ENTRY
    {
        /// <summary>
        /// Descriptor
        /// &#139;ms&#155;
        /// <code>char Descr_s [C_ASCII_DESCRIPTOR_SIZE_U16];</code>
        /// &#139;me&#155;
        /// </summary>
        public string Descr_s;

        public uint RecTimeToDskFull_U32;
        public string LTCTimeCode_s;
        public string UserTimeCode_s;
        public XsrvAvChnState State_e;
        public uint PrimaryCtrl_U32;
        public uint SecondaryCtrl_U32;
        public XsrvAvChnCtrlMode CtrlMode_e;
        public XsrvAvChnOsdCtrl OsdCtrl_e;
        public uint RecShare_U32;
        public Codec IntraCodec_e;
        public uint IntraBitRate_U32;
        public Codec LongGopCodec_e;
        public uint LongGopBitRate_U32;
        public Codec LowResCodec_e;
        public uint LowResBitRate_U32;
        public XsrvAvChnType ChnType_e;
        public XsrvAvChnWiringType WiringType_e;
        public XsrvAvChn3DUsage ThreeDUsage_e;
        public XsrvAvChnSlsmType SlsmType_e;
        public XsrvAvChnTwinRecUsage TwinRecUsage;
        public SignalState VideoInState_e;
        public SignalState AudioEmbedInState_e;
        public XsrvAvChnHDRType HDRType;
        public XsrvAvChnColorGamutType ColorGamutType;
        public XsrvAvChanStreamStatusType StreamStatus;
        public uint StreamDelay;

        /// <summary>
        /// Builds a short readable label for the channel, e.g. Recorder, twin rec Yes, 3D Yes,
        /// Slsm4X gives "TwinRec3D SLSM 4x". It never returns null.
        /// </summary>
        public override string ToString()
        {
            string repr = "";
            // An Unknown channel type yields an empty string: no role, 3D, slow-motion or wiring
            // text is added, even if those fields hold known values.
            if (ChnType_e != XsrvAvChnType.Unknown)
            {
                switch (ChnType_e)
                {
                    case XsrvAvChnType.Player:
                        repr += "Play";
                        break;
                    case XsrvAvChnType.Recorder:
                        // A recorder with twin recording prints "TwinRec" in place of "Rec"; a
                        // player ignores TwinRecUsage for its role label.
                        if (TwinRecUsage == XsrvAvChnTwinRecUsage.Yes)
                        {
                            repr += "TwinRec";
                        }
                        else
                        {
                            repr += "Rec";
                        }
                        break;
                    // Any other known type adds no role text, but the 3D, slow-motion and wiring
                    // parts below are still appended, so the result may begin with "3D" or a
                    // space.
                    default:
                        break;
                }
                if (ThreeDUsage_e == XsrvAvChn3DUsage.Yes)
                {
                    // "3D" is appended with no separator, giving labels such as "Play3D" or
                    // "TwinRec3D".
                    repr += "3D";
                }
                // Each slow-motion label carries its own leading space. Types not listed,
                // including Unknown, add nothing. The 10x mode is labelled U-Motion rather than
                // SLSM.
                switch (SlsmType_e)
                {
                    case XsrvAvChnSlsmType.Slsm2X:
                        repr += " SLSM 2x";
                        break;
                    case XsrvAvChnSlsmType.Slsm3X:
                        repr += " SLSM 3x";
                        break;
                    case XsrvAvChnSlsmType.Slsm4X:
                        repr += " SLSM 4x";
                        break;
                    case XsrvAvChnSlsmType.Slsm6X:
                        repr += " SLSM 6x";
                        break;
                    case XsrvAvChnSlsmType.Slsm8X:
                        repr += " SLSM 8x";
                        break;
                    case XsrvAvChnSlsmType.Slsm10X:
                        repr += " U-Motion 10x";
                        break;
                    case XsrvAvChnSlsmType.Slsm16X:
                        repr += " SLSM 16x";
                        break;
                    default:
                        break;
                }

                // Wiring is appended only when the channel is not a twin recorder, so a TwinRec
                // channel never shows Dual or 3G suffixes even if WiringType_e is set to one of
                // them.
                if (TwinRecUsage != XsrvAvChnTwinRecUsage.Yes)
                {
                    // Only the dual-link and 3G wirings are named here. Single-link, 12G, XIP and
                    // Unknown add nothing, unlike InterfaceToString, which labels every wiring
                    // type.
                    switch (WiringType_e)
                    {
                        case XsrvAvChnWiringType.DualLinkSdi:
                            repr += " Dual";
                            break;
                        case XsrvAvChnWiringType.DualLinkSdiTorbetor:
                            repr += " Dual TORBETOR";
                            break;
                        case XsrvAvChnWiringType.ThreeGLevelA:
                            repr += " 3G Level-A";
                            break;
                        case XsrvAvChnWiringType.ThreeGLevelB:
                            repr += " 3G Level-B";
                            break;
                        case XsrvAvChnWiringType.ThreeGLevelBTorbetor:
                            repr += " 3G Level-B TORBETOR";
                            break;
                        default:
                            break;
                    }
                }

            }
            return repr;
        }
    }

    /// <summary>
    /// Server Converter
    /// </summary>

    class TorbetorServerConverter
    {

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChnType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChnType</returns>
        public static XsrvAvChnType XsrvAvChnTypeFromU32(uint _U32)
        {
            XsrvAvChnType en = XsrvAvChnType.Unknown;
            // Only 1..3 are cast. 0 and anything above 3 stay Unknown, so raw values outside the
            // range never become undefined enum values. The same pattern holds for every FromU32
            // method below, each with its own upper bound.
            if (_U32 >= 1 && _U32 <= 3)
                    en = (XsrvAvChnType)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChnWiringType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChnWiringType</returns>
        public static XsrvAvChnWiringType XsrvAvChnWiringTypeFromU32(uint _U32)
        {
            XsrvAvChnWiringType en = XsrvAvChnWiringType.Unknown;
            // Accepts 1..9. A raw 10 or 0 gives Unknown.
            if (_U32 >= 1 && _U32 <= 9)
                    en = (XsrvAvChnWiringType)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChn3DUsage
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChn3DUsage</returns>
        public static XsrvAvChn3DUsage XsrvAvChn3DUsageFromU32(uint _U32)
        {
            XsrvAvChn3DUsage en = XsrvAvChn3DUsage.Unknown;
            if (_U32 >= 1 && _U32 <= 3)
                    en = (XsrvAvChn3DUsage)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChnSlsmType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChnSlsmType</returns>
        public static XsrvAvChnSlsmType XsrvAvChnSlsmTypeFromU32(uint _U32)
        {
            XsrvAvChnSlsmType en = XsrvAvChnSlsmType.Unknown;
            // Accepts 1..9. Whether every number in that range has a named member is decided by
            // the enum, not by this check.
            if (_U32 >= 1 && _U32 <= 9)
                    en = (XsrvAvChnSlsmType)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChnTwinRecUsage
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChnTwinRecUsage</returns>
        public static XsrvAvChnTwinRecUsage XsrvAvChnTwinRecUsageFromU32(uint _U32)
        {
            XsrvAvChnTwinRecUsage en = XsrvAvChnTwinRecUsage.Unknown;
            if (_U32 >= 1 && _U32 <= 3)
                en = (XsrvAvChnTwinRecUsage)(int)_U32;
            return en;

        }
        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChnHDRType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChnHDRType</returns>
        public static XsrvAvChnHDRType XsrvAvChnHDRTypeFromU32(uint _U32)
        {
            XsrvAvChnHDRType en = XsrvAvChnHDRType.Unknown;
            // Accepts 1..6. HDRToString names only five types, so any other accepted value prints
            // "Unknown".
            if (_U32 >= 1 && _U32 <= 6)
                en = (XsrvAvChnHDRType)(int)_U32;
            return en;
        }

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChnColorGamutType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChnColorGamutType</returns>
        public static XsrvAvChnColorGamutType XsrvAvChnColorGamutTypeFromU32(uint _U32)
        {
            XsrvAvChnColorGamutType en = XsrvAvChnColorGamutType.Unknown;
            // Accepts 1..4. ColorGamutToString names only three gamuts, so the remaining accepted
            // value prints "Unknown".
            if (_U32 >= 1 && _U32 <= 4)
                en = (XsrvAvChnColorGamutType)(int)_U32;
            return en;
        }

        /// <summary>
        /// Converte un valore Uint32_t in XsrvAvChanStreamStatusType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo XsrvAvChanStreamStatusType</returns>
        public static XsrvAvChanStreamStatusType XsrvAvChnStreamStatusTypeFromU32(uint _U32)
        {
            XsrvAvChanStreamStatusType en = XsrvAvChanStreamStatusType.Unknown;
            // Accepts 1..5. Out-of-range stream status values become Unknown.
            if (_U32 >= 1 && _U32 <= 5)
                en = (XsrvAvChanStreamStatusType)(int)_U32;
            return en;
        }

        /// <summary>
        /// Converte un valore Uint32_t in IfOperStatus
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo IfOperStatus</returns>
        public static ZenroLin.Host.IfOperStatus IfOperStatusFromU32(uint _U32)
        {
            ZenroLin.Host.IfOperStatus en = ZenroLin.Host.IfOperStatus.Unknown;
            // Value 5 is excluded along with anything outside 1..8, so a raw 5 maps to Unknown
            // rather than being cast to whatever member may share that number. Any value above 8
            // or equal to 0 also falls back to Unknown.
            if (_U32 >= 1 && _U32 <= 8 && _U32!=5)
                en = (ZenroLin.Host.IfOperStatus)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in EthPhysIfType
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo EthPhysIfType</returns>
        public static EthPhysIfType EthPhysIfTypeFromU32(uint _U32)
        {
            EthPhysIfType en = EthPhysIfType.Unknown;
            // Accepts 1..6. EthPhysIfTypeToString labels five named types plus Unknown.
            if (_U32 >= 1 && _U32 <= 6)
                en = (EthPhysIfType)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in IfRedundancy
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo IfRedundancy</returns>
        public static IfRedundancy EthPhysRedundancyFromU32(uint _U32)
        {
            IfRedundancy en = IfRedundancy.Unknown;
            // Accepts 1..4. Only IfRedundancy.Enable changes how IfOperationalStatusToString
            // builds its text.
            if (_U32 >= 1 && _U32 <= 4)
                en = (IfRedundancy)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte un valore Uint32_t in IfIdentifier
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo IfIdentifier</returns>
        public static IfIdentifier EthPhysIfIdentifierFromU32(uint _U32)
        {
            IfIdentifier en = IfIdentifier.Unknown;
            // Accepts 1..6. Values outside that range become Unknown.
            if (_U32 >= 1 && _U32 <= 6)
                en = (IfIdentifier)(int)_U32;
            return en;

        }

        /// <summary>
        /// Converte IfOperationalStatus in string
        /// </summary>
        /// <param name="ifOperStatus"></param>
        /// <param name="ifRedundancy"></param>
        /// <returns>la stringa contenete lo stato operativo dell'interfaccia</returns>
        public static string IfOperationalStatusToString(ZenroLin.Host.IfOperStatus ifOperStatus, IfRedundancy ifRedundancy)
        {
            string st = "";
            // With redundancy enabled, the status describes a team of links, so the two degraded
            // states name which team link is down and other states get a "Team " prefix. Not
            // present is shown the same way in both branches.
            if (ifRedundancy == IfRedundancy.Enable)
            {
                switch (ifOperStatus)
                {
                    case ZenroLin.Host.IfOperStatus.Degraded1_down:
                        st = "Team link1 down";
                        break;
                    case ZenroLin.Host.IfOperStatus.Degraded2_down:
                        st = "Team link2 down";
                        break;
                    case ZenroLin.Host.IfOperStatus.NotPresent:
                        st = "Not present";
                        break;
                    default:
                        // Falls back to the enum member name, so renaming an IfOperStatus member
                        // changes the text shown to users.
                        st = "Team " + ifOperStatus.ToString();
                        break;
                }
            }
            else
            {
                switch (ifOperStatus)
                {
                    case ZenroLin.Host.IfOperStatus.Degraded1_down:
                        st = "Link1 down";
                        break;
                    case ZenroLin.Host.IfOperStatus.Degraded2_down:
                        // The spacing differs from the team branch on purpose or not, but callers
                        // comparing strings will see "Link1 down" yet "Link 2 down".
                        st = "Link 2 down";
                        break;
                    case ZenroLin.Host.IfOperStatus.NotPresent:
                        st = "Not present";
                        break;
                    default:
                        // Uses the raw enum name, with no prefix, for every non-degraded state.
                        st = ifOperStatus.ToString();
                        break;
                }
            }
            return st;
        }

        /// <summary>
        /// Converte un valore Uint32_t in IpMode
        /// </summary>
        /// <param name="_U32"></param>
        /// <returns>l'enum di tipo IpMode</returns>
        public static IpMode EthPhysIfIpModeFromU32(uint _U32)
        {
            IpMode en = IpMode.Unknown;
            // Accepts 1..3. Values outside that range become Unknown.
            if (_U32 >= 1 && _U32 <= 3)
                en = (IpMode)(int)_U32;
            return en;

        }


        /// <summary>
        /// Converte EthPhysIfType in string
        /// </summary>
        /// <param name="ethPhysIfType"></param>
        /// <returns>la stringa corrispondente</returns>
        public static string EthPhysIfTypeToString(EthPhysIfType ethPhysIfType)
        {
            string st = "";
            // The explicit Unknown case shares the default, so out-of-range casts also print
            // "Unknown".
            switch (ethPhysIfType)
            {
                case EthPhysIfType.NotApplicable:
                    st = "Not Applicable";
                    break;
                case EthPhysIfType.OneGbeH3x:
                    st = "Gigabit-H3X";
                    break;
                case EthPhysIfType.GatewayPc:
                    st = "Gateway PC";
                    break;
                case EthPhysIfType.OneGbeOnTge:
                    st = "1Gbe on TGE";
                    break;
                case EthPhysIfType.TenGbeOnTge:
                    st = "10Gbe on TGE";
                    break;
                case EthPhysIfType.Unknown:
                default:
                    st = "Unknown";
                    break;
            }
            return st;
        }

        /// <summary>
        /// Converte NetSpeed in string
        /// </summary>
        /// <param name="netSpeed"></param>
        /// <returns>la stringa corrispondente</returns>
        public static string NetSpeedToString(NetSpeed netSpeed)
        {
            string st = "";
            // The labels are fixed display text. The "Xnet- GO" spelling is returned exactly as
            // written.
            switch (netSpeed)
            {
                case NetSpeed.NoRelay1485:
                    st = "No relay 1485";
                    break;
                case NetSpeed.NoRelay2970:
                    st = "No relay 2970";
                    break;
                case NetSpeed.NoRelay540:
                    st = "No relay 540";
                    break;
                case NetSpeed.Relay540:
                    st = "Relay 540";
                    break;
                case NetSpeed.NoRelay6G:
                    st = "No relay 6G";
                    break;
                case NetSpeed.XnetVia:
                    st = "Xnet Via";
                    break;
                case NetSpeed.XnetGo:
                    st = "Xnet- GO";
                    break;
                case NetSpeed.Off:
                    st = "Off";
                    break;
                case NetSpeed.Unknown:
                default:
                    st = "Unknown";
                    break;
            }
            return st;
        }

        /// <summary>
        /// Converte XsrvAvChnWiringType in string
        /// </summary>
        /// <param name="type"></param>
        /// <returns>la stringa corrispondente</returns>
        public static string InterfaceToString(XsrvAvChnWiringType type)
        {
            // Returns a label for every wiring type and never returns null. Values without a case,
            // including Unknown, give "Unknown".
            switch (type)
            {
                case XsrvAvChnWiringType.SingleLinkSdi:
                    return "HD-SDI";
                case XsrvAvChnWiringType.DualLinkSdi:
                    return "Dual";
                case XsrvAvChnWiringType.DualLinkSdiTorbetor:
                    return "Dual TORBETOR";
                case XsrvAvChnWiringType.ThreeGLevelA:
                    return "3G Level-A";
                case XsrvAvChnWiringType.ThreeGLevelB:
                    return "3G Level-B";
                case XsrvAvChnWiringType.ThreeGLevelBTorbetor:
                    return "3G Level-B TORBETOR";
                case XsrvAvChnWiringType._12G:
                    return "12G";
                case XsrvAvChnWiringType.XIP:
                    return "XIP";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Converte XsrvAvChnHDRType in string
        /// </summary>
        /// <param name="type"></param>
        /// <returns>la stringa corrispondente</returns>
        public static string HDRToString(XsrvAvChnHDRType type)
        {
            // Any HDR type without a case, including Unknown and any other accepted raw value,
            // falls through to "Unknown".
            switch (type)
            {
                case XsrvAvChnHDRType.HLG:
                    return "HLG";
                case XsrvAvChnHDRType.None:
                    return "None (SDR)";
                case XsrvAvChnHDRType.PQ:
                    return "PQ";
                case XsrvAvChnHDRType.SLog3:
                    return "S-Log3";
                case XsrvAvChnHDRType.VLog:
                    return "V-Log";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Converte XsrvAvChnColorGamutType in string
        /// </summary>
        /// <param name="type"></param>
        /// <returns>la stringa corrispondente</returns>
        public static string ColorGamutToString(XsrvAvChnColorGamutType type)
        {
            // Only Rec601, Rec709 and Rec2020 have labels. Everything else reads "Unknown".
            switch (type)
            {
                case XsrvAvChnColorGamutType.Rec601:
                    return "Rec601";
                case XsrvAvChnColorGamutType.Rec2020:
                    return "Rec2020";
                case XsrvAvChnColorGamutType.Rec709:
                    return "Rec709";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Converte IPInterfaceStatus in string
        /// </summary>
        /// <param name="status"></param>
        /// <returns>la stringa corrispondente</returns>
        public static string IPInterfaceStatusToString(IPInterfaceStatus status)
        {
            // Only Active and Inactive have labels. Every other status reads "Unknown".
            switch (status)
            {
                case IPInterfaceStatus.Active:
                    return "Active";
                case IPInterfaceStatus.Inactive:
                    return "Inactive";
                default:
                    return "Unknown";
            }
        }
    }


}
