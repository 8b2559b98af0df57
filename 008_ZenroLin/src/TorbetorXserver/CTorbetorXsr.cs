/*
 * Formatting helpers and fixed display labels for server properties, plus a small struct that
 * describes a remote port. The helpers turn port and disk indexes, RAM sizes and host names into
 * display strings or FTP URLs. The label fields are plain public statics shared by every caller.
 */
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using System;

namespace ZenroLin.TorbetorXserver
{
    /// <summary>
    /// Pairs a port number with a connection type. Its text form shows only the number.
    /// </summary>
    public struct LSM_REMOTE
    {
        public uint PortNumber_U32;
        public LsmRemoteConnectionType ConnectionType_e;
        public override string ToString()
        {
            // For example, port 3 gives "Remote 3" whatever the connection type is.
            return "Remote " + PortNumber_U32;
        }
    }
    public class CTorbetorXsrvProperty
    {
        /// <summary>
        /// Converts a 0-based index to a 1-based label, so index 0 gives "RS 422 #1".
        /// </summary>
        public static string S_GetPortRS422ID(int _PortIndex_n)
        {
            return "RS 422 #" + (_PortIndex_n + 1);
        }

        /// <summary>
        /// Hands the work to CXServerV1, so disk labels match that class.
        /// </summary>
        public static string S_GetDiskID(int _DiskIndex_n)
        {
            return CXServerV1.S_GetDiskID(_DiskIndex_n);
        }

        /// <summary>
        /// Because the argument is unsigned, only 0 meets the test and shows "/". Any other value,
        /// such as 512, shows "512 MB".
        /// </summary>
        public static string S_RamCapacityToString(uint _RamCapacity_U32)
        {
            if (_RamCapacity_U32 <= 0)
                return "/";
            return _RamCapacity_U32 + " MB";
        }

        /// <summary>
        /// Display labels for property rows. These are public static fields rather than constants,
        /// so any caller can change them at run time.
        /// </summary>
        static public string S_Genlock_s = "Genlock";
        static public string S_AnalogLTC_s = "Analog LTC";
        static public string S_PSU_s = "PSU";
        static public string S_LocalClips_s = "Loc. Clips";
        static public string S_IPAddressMtpc1_s = "LAN PC1 IP Address";
        static public string S_IPMaskMtpc1_s = "LAN PC1 Subnet Mask";
        static public string S_DefaultGatewayMtpc1_s = "LAN PC1 Default Gateway";
        static public string S_OperStatusMtpc1_s = "LAN PC1 Oper Status";
        static public string S_IpModeMtpc1_s = "LAN PC1 Mode";

        static public string S_IPAddressMtpc2_s = "LAN PC2 IP Address";
        static public string S_IPMaskMtpc2_s = "LAN PC2 Subnet Mask";
        static public string S_DefaultGatewayMtpc2_s = "LAN PC2 Default Gateway";
        static public string S_OperStatusMtpc2_s = "LAN PC2 Oper Status";
        static public string S_IpModeMtpc2_s = "LAN PC2 Mode";
        static public string S_PhysAddressMtpc2_s = "LAN PC2 Phys. address";
        static public string S_IPAddressMtpcXNet_s = "XNet IP Address";
        static public string S_IPMaskMtpcXNet_s = "XNet Subnet Mask";
        static public string S_DefaultGatewayMtpcXNet_s = "XNet Default Gateway";
        static public string S_XNetPhys_s = "PortXnet Phys. Interface";
        static public string S_OperStatusXnet_s = "Xnet Oper Status";
        static public string S_GgbPort1_s = "Gbe Port1 IP Address";
        static public string S_GgbIpMask1_s = "Gbe Port1 Subnet Mask";
        static public string S_GgbDefaultGateway1_s = "Gbe Port1 Default Gateway";
        static public string S_OperStatusGbe1_s = "Gbe Port1 Oper Status";
        static public string S_GgbPhysIf1_s = "Gbe Port1 Phys. Interface";

        static public string S_GgbPort2_s = "Gbe Port2 IP Address";
        static public string S_GgbIpMask2_s = "Gbe Port2 Subnet Mask";
        static public string S_GgbDefaultGateway2_s = "Gbe Port2 Default Gateway";
        static public string S_OperStatusGbe2_s = "Gbe Port2 Oper Status";
        static public string S_GgbPhysIf2_s = "Gbe Port2 Phys. Interface";

        static public string S_PhysAddressGigE1_s = "Gbe Port1 Phys. address";
        static public string S_PhysAddressGigE2_s = "Gbe Port2 Phys. address";
        static public string S_ConController_s = "Controller";
        /// <summary>
        /// Number of controller entries, kept as a modifiable static like the labels around it.
        /// </summary>
        static public int S_nbMaxController = 6;

        static public string S_VideoStandard_s = "Video Std";
        static public string S_AVChannels_s = "AV Channels";
        static public string S_CodecConfig_s = "Codec Config";
        static public string S_OnAirCodec_s = "On Air Codec";
        static public string S_IntraBitRate_s = "Intra Bitrate";
        static public string S_IntraCodec_s = "Intra Codec";
        static public string S_LongGopBitRate_s = "LongGOP Bitrate";
        static public string S_LongGopCodec_s = "LongGOP Codec";
        static public string S_LowResBitRate_s = "Lo-Res Bitrate";
        static public string S_LowResCodec_s = "Lo-Res Codec";

        static public string S_Interface_s = "Interface";
        static public string S_HDR_s = "HDR";

        /// <summary>
        /// Twelve remaining-capacity labels, numbered 1 to 12 in order.
        /// </summary>
        static public string S_RemCapacityRec1_s = "Rem. Cap 1";
        static public string S_RemCapacityRec2_s = "Rem. Cap 2";
        static public string S_RemCapacityRec3_s = "Rem. Cap 3";
        static public string S_RemCapacityRec4_s = "Rem. Cap 4";
        static public string S_RemCapacityRec5_s = "Rem. Cap 5";
        static public string S_RemCapacityRec6_s = "Rem. Cap 6";
        static public string S_RemCapacityRec7_s = "Rem. Cap 7";
        static public string S_RemCapacityRec8_s = "Rem. Cap 8";
        static public string S_RemCapacityRec9_s = "Rem. Cap 9";
        static public string S_RemCapacityRec10_s = "Rem. Cap 10";
        static public string S_RemCapacityRec11_s = "Rem. Cap 11";
        static public string S_RemCapacityRec12_s = "Rem. Cap 12";
        /// <summary>
        /// Separate speed and camera-count labels for the two SLSM units.
        /// </summary>
        static public string S_SLSMSpeed01_s = "SLSM #1 speed";
        static public string S_SLSMSpeed02_s = "SLSM #2 speed";
        static public string S_SLSMNumberCam01_s = "SLSM #1 number of cameras";
        static public string S_SLSMNumberCam02_s = "SLSM #2 number of cameras";
        static public string S_RemCapacity_s = "Rem. Capacity";
        static public string S_NomCapacity_s = "Nom. Capacity";
        static public string S_Raid_s = "RAID";
        static public string S_RaidType_s = "RAID Type";
        static public string S_DiskStatus_s = "Disk";
        static public string S_StorageType_s = "Storage Type";
        static public string S_PSUHDX_s = "PSU HDX";
        static public string S_FanHDX_s = "Fan HDX";
        static public string S_StrThermal_s = "Disk Thermal";
        static public string S_StrEnclType_s = "Enclosure Type";
        static public string S_StrLoopRec_s = "Loop Recording";
        static public string S_StrRecMode_s = "Clip Capacity";
        static public string S_FieldCounterStatus_s = "Rec Train Expiration";

        static public string S_FacilityName = "Facility Name";
        static public string S_CfgMode = "Base Config";
        static public string S_TimeSyncCfg = "TimeSync Cfg";
        static public string S_TimeSyncPeriod = "TimeSync Period";

        static public string S_ClipDefCopyMode = "Clip Def. Copy Mode";

        static public string S_SDTINbNetClips_s = "Net. Clips";
        static public string S_SDTIConnexionStatus_s = "XNET Status";
        static public string S_SDTITraffic_s = "Traffic";
        static public string S_SDTIDBStatus_s = "DB Status";
        static public string S_SDTISpeed_s = "SDTI";
        static public string S_SDTINetName_s = "Net Name";
        static public string S_SDTINetNumber_s = "Net Number";
        static public string S_SDTITypeCfg_s = "Net Type Cfg";
        static public string S_SDTIType_s = "Net Type";

        static public string S_SDTIClipEditByNetwork_s = "Clip Edit By Network";

        static public string S_XNetVisibility_s = "Visibility";
        static public string S_XNetServer_s = "Server";
        static public string S_GigEOpenConn_s = "GigE Open Conn.";
        static public string S_HWRevision = "HW Edition";

        static public string S_BoardTemperature = "Temp. Hxx Board";
        static public string S_CPUTemperature = "Temp. Hxx CPU";
        static public string S_MemoryTemperature = "Temp. Hxx Memory";
        static public string S_StorageTemperature = "Temp. Storage";
        static public string S_VCodecTemperature = "Temp. VCodec";
        static public string S_Status = "Status";
        static public string S_Locked = "Locker";
        static public string S_ClockMacAddress = "Mac Address";
        static public string S_FrameRate = "Frame Rate";

        static public string S_MasterModule = "Master Module";
        static public string S_Profile = "Profile";
        static public string S_Domain = "Domain";
        static public string S_SFPMonitoring = "SFP";

        /// <summary>
        /// Builds an FTP URL with user information and the host appended as given, with no port or
        /// path. When explorer is true one account is used, and when it is false another. The first
        /// argument does not change the result.
        /// </summary>
        public static string S_GetFtpCredentials(bool isPinguServer, string hostNameOrIpAddress, bool explorer  )
        {
            string credentials;
            if (explorer)
            {
                credentials = "ftp://torbetorData:PASSWORD_PLACEHOLDER@" + hostNameOrIpAddress;
            }
            else
            {
                credentials = "ftp://xnetmonitor:PASSWORD_PLACEHOLDER@" + hostNameOrIpAddress;
            }
            return credentials;
        }
    }
}
