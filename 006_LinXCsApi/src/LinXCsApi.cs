/*
 * Binds the native LinXApi.Dll to .NET through P/Invoke: constants, enums and Pack = 1 structs
 * mirror the library's byte layouts, and static extern methods call its exports directly. Most
 * calls return a uint result code that is compared against the BOFERR_* constants, where
 * BOFERR_NO_ERROR means success. Connections are opaque IntPtr handles passed from call to call.
 * LINX_AVSP_IpConnect returns a connection, LINX_AVSP_OpenPhysicalChannel turns it into a channel
 * handle, and LINX_AVSP_OpenLogicalChannel turns that into an AV channel handle for state and
 * control calls. Three managed overloads, LINX_CFG_GetList, LINX_MGT_Discover and
 * LINX_AVSP_GetEvent, copy variable-length native arrays through a temporary unmanaged buffer into
 * caller arrays. Structs that hold arrays offer a constructor taking an ignored int, which
 * allocates those arrays at their declared sizes.
 */
using System;
using System.Runtime.InteropServices;

namespace LinXCsApi
{
    /// <summary>
    /// Every member is either a nested type or static, and the class declares no instance fields,
    /// so callers use it as LinXCsApi.LINX_… without creating an instance.
    /// </summary>
    public class LinXCsApi
    {
    /* Constants definition */
    public const uint LINX_VERSION = 0x01030004;/* 1.3.4 */
    public const uint LINX_MAXLOCALDATABASERECORD = 6000;

    /* Max number of IP connection */
    public const uint LINX_CONNECTION_MAX = 32;


    /* Max number of XT server detected in subnetwork */
    public const uint LINX_XTSERVER_MAX = 64;

    /* Timeout value when no specify   */
    public const uint LINX_AVSP_DEFAULT_TIMEOUT = 1000;

    /* Ip port definition   */
    public const ushort LINX_TCP_CMD_PORT = 50000;
    public const ushort LINX_UDP_DSP_PORT = 50100;
    public const ushort LINX_UDP_BROADCAST_PORT = 50001;
    public const ushort LINX_UDP_PLAYER_PORT = 50200;


    /***********************************************************
     * Discovering mechanism definition                        *
     ***********************************************************/
    public const uint UDP_BROADCAST_PAYLOAD_SIZE = 500;

    /// <summary>
    /// Values for LINX_BROADCAST_CMD.Cmd_E and for the _Cmd_E argument of LINX_MGT_SendRequest. As
    /// in the other enums here, the _MAX member counts the real values, so GETCONFIG (1) is the
    /// last usable command and 2 marks the end.
    /// </summary>
    public enum UDP_BROADCAST_CMDID : uint
    {
        UDP_BROADCAST_CMDID_NONE = 0x00,
        /* Get config */
        UDP_BROADCAST_CMDID_GETCONFIG = 0x01,

        UDP_BROADCAST_CMDID_MAX = 0x02,
        /// <summary>
        /// The enum already has a uint base, so it takes 4 bytes inside the packed structs; this
        /// member only makes 0xFFFFFFFF a named value of the type.
        /// </summary>
        UDP_BROADCAST_CMDID_ALIGNON32BITS = 0xFFFFFFFF, /* Force alignment on 32 bits */
    }

    public enum IPINTERFACE_TYPE : uint
    {
        IPINTERFACE_TYPE_MTPC = 0x00,
        IPINTERFACE_TYPE_GBE1 = 0x01,
        IPINTERFACE_TYPE_GBE2 = 0x02,

        IPINTERFACE_TYPE_MAX = 0x03,
        IPINTERFACE_TYPE_ALIGNON32BITS = 0xFFFFFFFF, /* Force alignment on 32 bits */
    }

    /* Has to be 500 bytes max for discovering purpose */
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct LINX_BROADCAST_CMD
    {
		/// <summary>
		/// With Pack = 1 the three 4-byte header fields take 12 bytes and the inline payload takes
		/// 500 more. The marshaled struct is therefore 512 bytes, with the payload starting at
		/// offset 12.
		/// </summary>
		public uint MagicNumber_U32;
		public UDP_BROADCAST_CMDID Cmd_E;
		public uint PayloadSize_U32;		/* Must be less than UDP_BROADCAST_PAYLOAD_SIZE   */
		/// <summary>
		/// ByValArray copies the payload inline as exactly UDP_BROADCAST_PAYLOAD_SIZE bytes, so the
		/// managed array is expected to hold 500 elements whatever PayloadSize_U32 says.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)UDP_BROADCAST_PAYLOAD_SIZE)]
		public byte[] pPayload_U8;

		/// <summary>
		/// The int argument is ignored; the constructor exists so the payload array is allocated at
		/// its declared length. default(LINX_BROADCAST_CMD) leaves pPayload_U8 null, so build the
		/// struct this way before passing it by ref to LINX_MGT_GetResult.
		/// </summary>
		public LINX_BROADCAST_CMD(int _NotUsed_i)
		{
			MagicNumber_U32 = 0;
			Cmd_E = UDP_BROADCAST_CMDID.UDP_BROADCAST_CMDID_NONE;
			PayloadSize_U32 = 0;
			pPayload_U8 = new byte[UDP_BROADCAST_PAYLOAD_SIZE];
		}
	}


    /***********************************************************
     * CSTI                                                    *
     ***********************************************************/

    /* Frame & Timecode fields description  */
    public enum LINX_TIMECODE_STANDARD : uint
    {
        LINX_TIMECODE_STANDARD_PAL = 0x00,
        LINX_TIMECODE_STANDARD_NTSC_NODROP = 0x01,
        LINX_TIMECODE_STANDARD_NTSC_DROP = 0x02,

        LINX_TIMECODE_STANDARD_MAX = 0x03,
        LINX_TIMECODE_STANDARD_ALIGNON32BITS = 0xFFFFFFFF,
    }

    public enum LINX_TIMECODE_TYPE : uint
    {
        LINX_TIMECODE_TYPE_HANC_VITC = 0x00,
        LINX_TIMECODE_TYPE_HANC_LTC = 0x01,
        LINX_TIMECODE_TYPE_ANAL_LTC = 0x02,

        LINX_TIMECODE_TYPE_MAX = 0x03,
        LINX_TIMECODE_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
    }

    /* Timecode structure definition */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_TIMECODE
    {
		/// <summary>
		/// Field order and widths give a 25-byte layout with Pack = 1. Two 4-byte enums come first,
		/// then day and month bytes, a 2-byte year at offset 10, five bytes from hour to parity,
		/// and the 8-byte user argument at offset 17 with no padding. The same 25 bytes are
		/// embedded inline wherever a LINX_TIMECODE field appears.
		/// </summary>
		public LINX_TIMECODE_STANDARD TimecodeStandard_E;
		public LINX_TIMECODE_TYPE TimecodeType_E;
		public byte Day_U8;
		public byte Month_U8;
		public ushort Year_U16;
		public byte Hour_U8;
		public byte Minute_U8;
		public byte Second_U8;
		public byte Frame_U8;
		public byte Parity_U8;
		/// <summary>
		/// LINX_GetTimecodeUserArg and LINX_SetTimecodeUserArg read and write this field on its
		/// own. LINX_TimecodeToString takes a separate flag, _AddUserArgInfo_B, that names this
		/// value.
		/// </summary>
		public ulong UserArg_U64;
		/// <summary>
		/// The type defaults to ANAL_LTC (2), not to the zero value HANC_VITC. So new
		/// LINX_TIMECODE(0) differs from default(LINX_TIMECODE) in TimecodeType_E, while every
		/// other field is zero in both.
		/// </summary>
		public LINX_TIMECODE(int _NotUsed_i)
		{
			TimecodeStandard_E = LINX_TIMECODE_STANDARD.LINX_TIMECODE_STANDARD_PAL;
			TimecodeType_E = LINX_TIMECODE_TYPE.LINX_TIMECODE_TYPE_ANAL_LTC;
			Day_U8 = Month_U8 = Hour_U8 = Minute_U8 = Second_U8 = Frame_U8 = Parity_U8 = 0;
			Year_U16 = 0;
			UserArg_U64 = 0;
		}
	}

    /// <summary>
    /// Passed as the operation to LINX_TimeCodeOperation, which takes an input timecode and an
    /// argument timecode and writes its result to an out timecode. MAX = 8 counts the operations 0
    /// to 7.
    /// </summary>
    public enum LINX_TIMECODE_OPERATION : uint
    {
        LINX_TIMECODE_OPERATION_ADDFIELD = 0x00,
        LINX_TIMECODE_OPERATION_SUBFIELD = 0x01,
        LINX_TIMECODE_OPERATION_SUB = 0x02,
        LINX_TIMECODE_OPERATION_LOWER = 0x03,
        LINX_TIMECODE_OPERATION_EQUAL = 0x04,
        LINX_TIMECODE_OPERATION_GREATER = 0x05,
        LINX_TIMECODE_OPERATION_LOWEROREQUAL = 0x06,
        LINX_TIMECODE_OPERATION_GREATEROREQUAL = 0x07,

        LINX_TIMECODE_OPERATION_MAX = 0x08,
        LINX_TIMECODE_OPERATION_ALIGNON32BITS = 0xFFFFFFFF,
    }


    /***********************************************************
     * LinX API Initialization                                 *
     ***********************************************************/

    /* LinX API initialization structure */
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct LINX_INITIALIZE_PARAM
    {
		/// <summary>
		/// Passed by ref to LINX_Initialize. With Pack = 1 the three uints take 12 bytes and the
		/// log buffer 256, giving 268 bytes.
		/// </summary>
		public uint NbMaxLinXConnection_U32;    /* Max number of AV and DSP connection */
		public uint NbMaxPlayer_U32;            /* Max number of player when AV player not used */
		public uint LogFlag_U32;
		/// <summary>
		/// This is a raw byte buffer rather than a string, so the CharSet setting does not convert
		/// it. Text goes in as bytes followed by a zero, which leaves room for at most 255
		/// characters.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public byte[] pLogOutput_c;

		public LINX_INITIALIZE_PARAM(int _NotUsed_i)
		{
			NbMaxLinXConnection_U32 = 0;
			NbMaxPlayer_U32 = 0;
			LogFlag_U32 = 0;
			pLogOutput_c = new byte[256];
			// New arrays are already zero-filled, so this leaves the buffer unchanged; a zero at
			// index 0 makes it read as an empty string.
			pLogOutput_c[0] = 0;
		}
	}


    /***********************************************************
     * IP connection                                           *
     ***********************************************************/
    /* Structure definition for TCP/UDP connection */
    /* Size 6 */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_IPADDRESS
    {
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public byte[] pIpAddress_U8;   /* To be filled in MSB byte ordering */
		public ushort IpPort_U16;

		public LINX_IPADDRESS(int _NotUsed_i)
		{
			pIpAddress_U8 = new byte[4] { 0, 0, 0, 0 };
			IpPort_U16 = 0;
		}
	}


    /***********************************************************
     * CLIP/LSM identifiers                                    *
     ***********************************************************/

    /* Clip/Lsm/Var Identifier definition */
    public enum LINX_CLIPID_TYPE : uint
    {
        /// <summary>
        /// Each kind has its own builder: LINX_SetCLipIdLouth, LINX_SetCLipIdLsm and
        /// LINX_SetCLipIdVar. LINX_GenerateClipId instead takes the kind as an argument.
        /// </summary>
        LINX_CLIPID_TYPE_LOUTH = 0x00,
        LINX_CLIPID_TYPE_LSM = 0x01,
        LINX_CLIPID_TYPE_VAR = 0x02,

        LINX_CLIPID_TYPE_MAX = 0x03,
        LINX_CLIPID_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
    }

    /* Identifiers definition */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_CLIPID
    {
        /// <summary>
        /// Pack = 1 layout: a 4-byte type, a 4-byte size, a 64-byte id buffer and a 4-byte machine
        /// number, 76 bytes in all. The buffer always takes 64 bytes in the layout, whatever
        /// IdSize_U32 holds.
        /// </summary>
        public LINX_CLIPID_TYPE IdType_E;
        public uint IdSize_U32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] pClipId_U8;
        public uint NumMachine_U32;

		/// <summary>
		/// IdType_E starts at LOUTH (0), so apart from the allocated 64-byte array this matches
		/// default(LINX_CLIPID).
		/// </summary>
		public LINX_CLIPID(int _NotUsed_i)
		{
			IdType_E = LINX_CLIPID_TYPE.LINX_CLIPID_TYPE_LOUTH;
			IdSize_U32 = 0;
			pClipId_U8 = new byte[64];
			NumMachine_U32 = 0;
		}
	}


    /***********************************************************
     * AV Channel state                                        *
     ***********************************************************/

    /* Error codes definition */
    public const uint BOFERR_NO_ERROR = 0;
    /// <summary>
    /// The uint-returning calls below report through these codes. BOFERR_NO_ERROR (0) is success,
    /// and each failure code listed has 0xc009 in its upper 16 bits. The three array wrappers treat
    /// any value other than BOFERR_NO_ERROR as failure, and LINX_GetResCodeString accepts any of
    /// these values.
    /// </summary>
    public const uint BOFERR_INVALID_HANDLE_VALUE = 0xc0090001;
    public const uint BOFERR_NOT_ENOUGH_RESOURCE = 0xc0090002;
    public const uint BOFERR_OPERATION_FAILED = 0xc0090003;
    public const uint BOFERR_INTERNAL_ERROR = 0xc0090004;
    public const uint BOFERR_INSTALL_FAILED = 0xc0090005;
    public const uint BOFERR_INVALID_PARAM = 0xc0090101;
    public const uint BOFERR_WRONG_SIZE = 0xc0090102;
    public const uint BOFERR_BUFFER_TOO_SMALL = 0xc0090103;
    public const uint BOFERR_BUFFER_TOO_LARGE = 0xc0090104;
    public const uint BOFERR_WRONG_BUFFER_SIZE = 0xc0090105;
    public const uint BOFERR_INVALID_PROPERTY = 0xc0090106;
    public const uint BOFERR_INVALID_PROPERTY_VALUE = 0xc0090107;
    public const uint BOFERR_BAD_DATA = 0xc0090108;
    /// <summary>
    /// 0xc0090109 is the value the remote-panel LINX_ConnectDspPort summary gives for a protocol
    /// mismatch.
    /// </summary>
    public const uint BOFERR_NOT_FOUND = 0xc0090109;
    public const uint BOFERR_INVALID_SIZE = 0xc009010a;
    public const uint BOFERR_FULL = 0xc009010b;
    public const uint BOFERR_EMPTY = 0xc009010C;
    public const uint BOFERR_ONLY_ONE_INSTANCE = 0xc009010e;
    public const uint BOFERR_INVALID_OPERATION = 0xc009010f;
    public const uint BOFERR_NO_MORE_DATA = 0xc0090110;
    public const uint BOFERR_INVALID_STATE = 0xc0090111;
    public const uint BOFERR_NOT_SUPPORTED = 0xc0090112;
    public const uint BOFERR_INVALID_FORMAT = 0xc0090114;
    public const uint BOFERR_INVALID_PORT_NUMBER = 0xc0090115;
    public const uint BOFERR_INVALID_CHECKSUM = 0xc0090116;
    public const uint BOFERR_INVALID_FAMILY = 0xc0090117;
    public const uint BOFERR_INVALID_COMMAND = 0xc0090118;
    public const uint BOFERR_INVALID_ANSWER = 0xc0090119;
    public const uint BOFERR_INVALID_STACK = 0xc009011a;
    public const uint BOFERR_DB_PACKETLOST = 0xc009011b;
    public const uint BOFERR_TRANSACTIONPENDING = 0xc009011c;
    public const uint BOFERR_NOTRANSACTIONPENDING = 0xc009011d;
    public const uint BOFERR_VALUE_RANGE = 0xc009011e;
    public const uint BOFERR_BAD_TYPE = 0xc009011f;
    public const uint BOFERR_READONLY = 0xc0090120;
    public const uint BOFERR_BADCHANNELTYPE = 0xc0090122;
    public const uint BOFERR_EOF = 0xc0090123;
    public const uint BOFERR_INIT = 0xc0090155;
    public const uint BOFERR_TIMEOUT = 0xc0090201;
    public const uint BOFERR_WRONG_MODE = 0xc0090203;
    public const uint BOFERR_BAD_CRC = 0xc0090204;
    public const uint BOFERR_OVERRUN = 0xc0090205;
    public const uint BOFERR_UNDERRUN = 0xc0090206;
    public const uint BOFERR_ALREADY_OPENED = 0xc0090207;
    public const uint BOFERR_NOT_OPENED = 0xc0090208;
    public const uint BOFERR_RUNNING = 0xc0090209;
    public const uint BOFERR_STOPPED = 0xc0090210;
    public const uint BOFERR_STILL_CONNECTED = 0xc0090211;
    public const uint BOFERR_CANNOT_START = 0xc0090212;
    public const uint BOFERR_CANNOT_STOP = 0xc0090213;
    public const uint BOFERR_NOT_AVAILABLE = 0xc0090214;
    public const uint BOFERR_OPEN = 0xc0090215;
    public const uint BOFERR_CREATE = 0xc0090216;
    public const uint BOFERR_READ = 0xc0090217;
    public const uint BOFERR_WRITE = 0xc0090218;
    public const uint BOFERR_SEEK = 0xc0090219;
    public const uint BOFERR_CLOSE = 0xc0090220;
    public const uint BOFERR_NO_MORE_HANDLE = 0xc0090221;
    public const uint BOFERR_BAD_STATUS = 0xc0090222;
    public const uint BOFERR_CONNECT = 0xc0090223;
    public const uint BOFERR_PURGE = 0xc0090224;
    public const uint BOFERR_NACK_CODE_RANGE = 0xc009FF00;
    public const uint BOFERR_NACK1_CODE_RANGE = 0xc009FE00;

    /// <summary>
    /// Selects the action of LINX_AVSP_ControlLogicalChannel, which receives a
    /// LINX_CHANNEL_CONTROL_PARAM with it. MAX = 7 counts the operations 0 to 6.
    /// </summary>
    public enum LINX_CHANNEL_CONTROL_OP : uint
    {
        LINX_CHANNEL_CONTROL_STOP = 0x00,
        LINX_CHANNEL_CONTROL_START = 0x01,
        LINX_CHANNEL_CONTROL_PAUSE = 0x02,
        LINX_CHANNEL_CONTROL_LIVE = 0x03,
        LINX_CHANNEL_CONTROL_GOTOTIMECODE = 0x04,
        LINX_CHANNEL_CONTROL_FIELDTOTC = 0x05,
        LINX_CHANNEL_CONTROL_TCTOFIELD = 0x06,

        LINX_CHANNEL_CONTROL_MAX = 0x07,
        LINX_CHANNEL_CONTROL_ALIGNON32BITS = 0xFFFFFFFF,
    }

    /// <summary>
    /// With Pack = 1 the struct that follows holds a 25-byte timecode, a 76-byte clip id and eight
    /// 4-byte arguments, 133 bytes in all. It is passed by ref to LINX_AVSP_ControlLogicalChannel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_CHANNEL_CONTROL_PARAM
    {
		public LINX_TIMECODE Timecode_X;
		public LINX_CLIPID ClipId_X;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public uint[] pArg_U32;

		/// <summary>
		/// Calls the nested constructors so that ClipId_X also gets its 64-byte buffer.
		/// default(LINX_CHANNEL_CONTROL_PARAM) would leave both ClipId_X.pClipId_U8 and pArg_U32
		/// null.
		/// </summary>
		public LINX_CHANNEL_CONTROL_PARAM(int _NotUsed_i)
		{
			Timecode_X = new LINX_TIMECODE(0);
			ClipId_X = new LINX_CLIPID(0);
			pArg_U32 = new uint[8];
		}
	}

    /* Physical channel state bit definition */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_AVSP_PHYSICALCHANNEL_STATE
    {
		/// <summary>
		/// Filled through out by LINX_AVSP_GetPhysicalChannelState. The version arrays take 2, 3
		/// and 2 bytes, so with Pack = 1 Time_U32 starts at offset 7. NbClip_U32 sits right after
		/// the percentage byte at offset 16, and the whole struct is 36 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] pProtocolVersion_U8;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public byte[] pServerVersion_U8;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] pMicroCodeVersion_U8;
		public uint Time_U32;                      /* Time since server was run (Sec) */
		/// <summary>
		/// LINX_AVSP_GetServerCapacity returns this capacity and the percentage as two separate
		/// uints; there the percentage is widened from the byte used here.
		/// </summary>
		public uint Capacity_U32;                  /* Storage capacity in fields */
		public byte PercentageCapacity_U8;         /* Percentage of storage capacity */
		public uint NbClip_U32;                    /* Number of clip */
		public byte PortStatus_U8;
		public byte SystemStatus_U8;
		public byte NumMachine_U8;
		public byte ErrorBits_U8;
		public uint NbPlayerLogicalChannel_U32;
		public uint NbRecorderLogicalChannel_U32;
		public uint NbMixPlayerLogicalChannel_U32;

		public LINX_AVSP_PHYSICALCHANNEL_STATE(int _NotUsed_i)
		{
			pProtocolVersion_U8 = new byte[2];
			pServerVersion_U8 = new byte[3];
			pMicroCodeVersion_U8 = new byte[2];
			Time_U32 = 0;
			Capacity_U32 = 0;
			PercentageCapacity_U8 = 0;
			NbClip_U32 = 0;
			PortStatus_U8 = 0;
			SystemStatus_U8 = 0;
			NumMachine_U8 = 0;
			ErrorBits_U8 = 0;
			NbPlayerLogicalChannel_U32 = 0;
			NbRecorderLogicalChannel_U32 = 0;
			NbMixPlayerLogicalChannel_U32 = 0;
		}
	}

	/* Video and audio logical channel identifiers */
	public enum LINX_AVSP_LOGICAL_CHANNEL : uint
    {
        /* Logical channel identifiers */
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_1 = 0x00,
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_2 = 0x01,
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_3 = 0x02,
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_4 = 0x03,
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_5 = 0x04,
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_6 = 0x05,
        /// <summary>
        /// The _MAX members in this enum are counts, not ids. Players use 0 to 5, so
        /// PLAYER_CHANNEL_MAX is 6, which is also the id of RECORDER_CHANNEL_1.
        /// </summary>
        LINX_AVSP_LOGICAL_PLAYER_CHANNEL_MAX = 0x06,

        /// <summary>
        /// Recorder ids continue from the players, so recorder n has id 5 + n: recorder 1 is 6 and
        /// recorder 6 is 11.
        /// </summary>
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_1 = 0x06,
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_2 = 0x07,
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_3 = 0x08,
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_4 = 0x09,
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_5 = 0x0A,
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_6 = 0x0B,
        /// <summary>
        /// This holds the count 6 again, so it equals both PLAYER_CHANNEL_MAX and
        /// RECORDER_CHANNEL_1. Because the values are duplicated, Enum.ToString may return any of
        /// the three names for 6.
        /// </summary>
        LINX_AVSP_LOGICAL_RECORDER_CHANNEL_MAX = 0x06,

        /// <summary>
        /// Mix players follow the recorders as 12, 13 and 14; there are three of them, hence
        /// MIXPLAYER_CHANNEL_MAX = 3.
        /// </summary>
        LINX_AVSP_LOGICAL_MIXPLAYER_CHANNEL_1 = 0x0C,
        LINX_AVSP_LOGICAL_MIXPLAYER_CHANNEL_2 = 0x0D,
        LINX_AVSP_LOGICAL_MIXPLAYER_CHANNEL_3 = 0x0E,
        LINX_AVSP_LOGICAL_MIXPLAYER_CHANNEL_MAX = 0x03,

        /// <summary>
        /// The total number of ids, 6 + 6 + 3 = 15, which is one past the last mix player id, 14.
        /// </summary>
        LINX_AVSP_LOGICAL_CHANNEL_MAX = 0x0F,

        /* Number of logical channel (like recorder and player, excluding mixer channel) */
        LINX_AVSP_LOGICAL_NBCHANNEL = LINX_AVSP_LOGICAL_PLAYER_CHANNEL_MAX,

        LINX_AVSP_LOGICAL_CHANNEL_ALIGNON32BITS = 0xFFFFFFFF,
    }


    /* Logical channel state bit definition */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_AVSP_LOGICALCHANNEL_STATE
    {
		/// <summary>
		/// Filled through out by LINX_AVSP_GetLogicalChannelState on a logical channel handle. With
		/// Pack = 1 the layout is 147 bytes: a 4-byte flag and three bytes, two 25-byte timecodes,
		/// two uints, three bytes, a ushort, a 76-byte clip id and the channel byte.
		/// </summary>
		public uint Player_B;
		public byte Status_U8;
		public byte After_U8;
		public byte Before_U8;
		public LINX_TIMECODE TodOnAir_X;
		public LINX_TIMECODE UsrOnAir_X;
		public uint TimeLeft_U32;
		public uint Time_U32;
		public byte Error_U8;
		public byte Event_U8;
		public byte State_U8;
		public ushort Speed_U16;
		public LINX_CLIPID ClipIdOnAir_X;
		public byte ChannelId_U8;

		/// <summary>
		/// Uses the nested constructors, so both timecodes carry ANAL_LTC and the clip id has its
		/// 64-byte array, instead of the zero type and null array that default gives.
		/// </summary>
		public LINX_AVSP_LOGICALCHANNEL_STATE(int _NotUsed_i)
		{
			Player_B = 0;
			Status_U8 = 0;
			After_U8 = 0;
			Before_U8 = 0;
			TodOnAir_X = new LINX_TIMECODE(0);
			UsrOnAir_X = new LINX_TIMECODE(0);
			TimeLeft_U32 = 0;
			Time_U32 = 0;
			Error_U8 = 0;
			Event_U8 = 0;
			State_U8 = 0;
			Speed_U16 = 0;
			ClipIdOnAir_X = new LINX_CLIPID(0);
			ChannelId_U8 = 0;
		}
	}

    /* Channel statistics */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_AVSP_CHANNEL_STATISTICS
    {
		/// <summary>
		/// Filled through out by LINX_AVSP_GetChannelStatistics. Six uint counters, two command
		/// bytes, two execution-time uints and two last-error bytes make 36 bytes with Pack = 1.
		/// </summary>
		public uint NbTxError_U32;
		public uint NbRxError_U32;
		public uint NbRetry_U32;
		public uint NbRetryMax_U32;
		public uint NbByteTx_U32;
		public uint NbByteRx_U32;
		public byte LastCmd1_U8;
		public byte LastCmd2_U8;
		public uint LastExecutionTime_U32;
		public uint MaxExecutionTime_U32;
		public byte LastNackError_U8;
		public byte LastNack1Error_U8;

		public LINX_AVSP_CHANNEL_STATISTICS(int _NotUsed_i)
		{
			NbTxError_U32 = 0;
			NbRxError_U32 = 0;
			NbRetry_U32 = 0;
			NbRetryMax_U32 = 0;
			NbByteTx_U32 = 0;
			NbByteRx_U32 = 0;
			LastCmd1_U8 = 0;
			LastCmd2_U8 = 0;
			LastExecutionTime_U32 = 0;
			MaxExecutionTime_U32 = 0;
			LastNackError_U8 = 0;
			LastNack1Error_U8 = 0;
		}
	}

    /***********************************************************
     * CSTI INFO                                               *
     ***********************************************************/


    public enum LINX_CMDID : uint
    {
        /// <summary>
        /// Command ids sent by LINX_SendCommand and reported back by LINX_GetCommand on a
        /// LINX_IpConnect handle. MAX = 6 counts ids 0 to 5.
        /// </summary>
        LINX_CMD_XTSERVERPARAM = 0x00,
        LINX_CMD_CONSOLEDATA = 0x01,
        LINX_CMD_OPENDSPPORT = 0x02,
        LINX_CMD_CLOSEDSPPORT = 0x03,
        LINX_CMD_SNMPDATA = 0x04,
        LINX_CMD_RESET = 0x05,

        LINX_CMD_MAX = 0x06,
        LINX_CMD_ALIGNON32BITS = 0xFFFFFFFF,
    }

    /* XT Server description */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_XTSERVERINFO
    {
		/// <summary>
		/// This is the element type of the array LINX_MGT_Discover fills, and it is also embedded
		/// in LINX_XTSERVERPARAM. With Pack = 1 it is 4 + 32 + 18 + 40 + 64 = 158 bytes: version,
		/// name, three 6-byte addresses, ten uints and sixteen spare uints.
		/// </summary>
		public uint Version_U32;           /* XT-Server info version */
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] pName_c;             /* Server name */
		/// <summary>
		/// The three addresses are marshaled inline, one after another. Each element needs its own
		/// 4-byte address array, which the constructor creates by building each one with new
		/// LINX_IPADDRESS(0).
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public LINX_IPADDRESS[] pIpAddress_X;
		public uint MulticamVersion_U32;
		public uint uCodeVersion_U32;
		public uint SerialNumber_U32;
		public uint NumUser_U32;
		public uint NumMachineLocal_U32;
		public uint TypeMachine_U32;
		public uint TypeSdti_U32;
		public uint VideoStandard_U32;
		public uint AudioMode_U32;
		public uint CodecType_U32;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public uint[] pSpare_U32;

		public LINX_XTSERVERINFO(int _NotUsed_i)
		{
			Version_U32 = 0;
			pName_c = new byte[32];
			pIpAddress_X = new LINX_IPADDRESS[3] { new LINX_IPADDRESS(0), new LINX_IPADDRESS(0), new LINX_IPADDRESS(0) };
			MulticamVersion_U32 = 0;
			uCodeVersion_U32 = 0;
			SerialNumber_U32 = 0;
			NumUser_U32 = 0;
			NumMachineLocal_U32 = 0;
			TypeMachine_U32 = 0;
			TypeSdti_U32 = 0;
			VideoStandard_U32 = 0;
			AudioMode_U32 = 0;
			CodecType_U32 = 0;
			pSpare_U32 = new uint[16];
		}
	}

    /* XT Protocol description */
    /* Size 16 */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_XTPROTOCOLINFO
    {
		/// <summary>
		/// Element of the six-entry protocol array inside LINX_XTSERVERPARAM.
		/// </summary>
		public uint Id_U32;
		public uint Type_U32;
		public uint Controller_U32;
		public uint State_U32;

		public LINX_XTPROTOCOLINFO(int _NotUsed_i)
		{
			Id_U32 = 0;
			Type_U32 = 0;
			Controller_U32 = 0;
			State_U32 = 0;
		}
	}

    /* XT Server Parameters */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_XTSERVERPARAM
    {
		/// <summary>
		/// Filled through out by LINX_AVSP_GetServerParameters. Pack = 1 lays out the version, six
		/// 16-byte protocol entries, the 158-byte server info and 64 uints: 4 + 96 + 158 + 256 =
		/// 514 bytes.
		/// </summary>
		public uint Version_U32;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		LINX_XTPROTOCOLINFO[] pProtocol_X;
		LINX_XTSERVERINFO XtServerInfo_X;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public uint[] pDummy_U32;

		public LINX_XTSERVERPARAM(int _NotUsed_i)
		{
			Version_U32 = 0;
			XtServerInfo_X = new LINX_XTSERVERINFO(0);
			// The six entries match SizeConst = 6 above. Each is built with its constructor,
			// though all four of its fields would be zero anyway.
			pProtocol_X = new LINX_XTPROTOCOLINFO[6] { new LINX_XTPROTOCOLINFO(0), new LINX_XTPROTOCOLINFO(0), new LINX_XTPROTOCOLINFO(0), new LINX_XTPROTOCOLINFO(0), new LINX_XTPROTOCOLINFO(0), new LINX_XTPROTOCOLINFO(0) };
			pDummy_U32 = new uint[64];
		}
	}

    /* LINX event Queues */
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_AVSP_EVENT
    {
		/// <summary>
		/// Element type of the array returned by the LINX_AVSP_GetEvent wrapper. With Pack = 1 an
		/// event holds 12 bytes of small fields, two 25-byte timecodes, two 76-byte clip ids, then
		/// 128 and 512 bytes of custom data, 854 bytes in all.
		/// </summary>
		public byte EventType_U8;
		public byte NumMachine_U8;
		public ushort ErrorCode_U16;
		public byte Camera_U8;
		public byte NumUser_U8;
		public ushort Status_U16;
		public uint NumSerial_U32;
		public LINX_TIMECODE Tc1_X;
		public LINX_TIMECODE Tc2_X;
		public LINX_CLIPID ClipId1_X;
		public LINX_CLIPID ClipId2_X;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] pCustomData_c;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] pCustomData_U8;

		public LINX_AVSP_EVENT(int _NotUsed_i)
		{
			EventType_U8 = 0;
			NumMachine_U8 = 0;
			ErrorCode_U16 = 0;
			Camera_U8 = 0;
			NumUser_U8 = 0;
			Status_U16 = 0;
			NumSerial_U32 = 0;
			Tc1_X = new LINX_TIMECODE(0);
			Tc2_X = new LINX_TIMECODE(0);
			ClipId1_X = new LINX_CLIPID(0);
			ClipId2_X = new LINX_CLIPID(0);
			pCustomData_c = new byte[128];
			// A zero at index 0 makes the 128-byte text buffer read as empty; the fresh array is
			// already zero.
			pCustomData_c[0] = 0;
			pCustomData_U8 = new byte[512];
		}
	}



    /***********************************************************
     * CSTI XT server configuration                            *
     ***********************************************************/
    /* Configuration max */
    /* Config name max length (with null terminating char) */
    public const uint LINX_XTSERVERCONFIGINFO_MAX_NAME_LEN = 32;
    public const uint LINX_XTSERVERCONFIGINFO_CONFIG_MAX = 16;

    /* XT server configuration structure */
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct LINX_XTSERVERCONFIGINFO
    {
		/// <summary>
		/// Element type for LINX_CFG_GetList and the input to LINX_CFG_Define. With Pack = 1 it
		/// holds the id, a 32-byte name and seven uints: 4 + 32 + 28 = 64 bytes.
		/// </summary>
		public uint ConfigId_U32;             /* Identifier */
		/// <summary>
		/// The 32 bytes include the terminator, so a name holds at most 31 characters. The
		/// constructor sizes the array from LINX_XTSERVERCONFIGINFO_MAX_NAME_LEN, which has the
		/// same value.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] pConfigName_c;        /* Configuration name */
		public uint CodecType_U32;
		public uint BitRate_U32;              /* When data Type == IR provide the rate */
		public uint NbIns_U32;
		public uint NbOuts_U32;
		public uint NbMonosPerChannel_U32;
		public uint VideoStandard_U32;
		public uint AudioMode_U32;

		public LINX_XTSERVERCONFIGINFO(int _NotUsed_i)
		{
			ConfigId_U32 = 0;
			pConfigName_c = new byte[LINX_XTSERVERCONFIGINFO_MAX_NAME_LEN];
			CodecType_U32 = 0;
			BitRate_U32 = 0;
			NbIns_U32 = 0;
			NbOuts_U32 = 0;
			NbMonosPerChannel_U32 = 0;
			VideoStandard_U32 = 0;
			AudioMode_U32 = 0;
		}
	}


    /***********************************************************
     * UDP player                                              *
     ***********************************************************/

    public enum LINX_UDPPLAYER_CHANNEL : uint
    {
        /// <summary>
        /// Players are 0 to 5 and MAX = 6 counts them; NONE = 7 sits past MAX, outside the player
        /// id range.
        /// </summary>
        LINX_UDPPLAYER_CHANNEL_PLAYER1 = 0x00,
        LINX_UDPPLAYER_CHANNEL_PLAYER2 = 0x01,
        LINX_UDPPLAYER_CHANNEL_PLAYER3 = 0x02,
        LINX_UDPPLAYER_CHANNEL_PLAYER4 = 0x03,
        LINX_UDPPLAYER_CHANNEL_PLAYER5 = 0x04,
        LINX_UDPPLAYER_CHANNEL_PLAYER6 = 0x05,

        LINX_UDPPLAYER_CHANNEL_MAX = 0x06,
        LINX_UDPPLAYER_CHANNEL_NONE = 0x07,
        LINX_UDPPLAYER_CHANNEL_ALIGNON32BITS = 0xFFFFFFFF,
    }

    /// <summary>
    /// Every field is a uint, int or IntPtr, so the struct is blittable and passing it by ref gives
    /// the native side a pointer to the caller's own copy. Its size depends on pointer width.
    /// Sixteen uints and four ints make 80 bytes, so with four IntPtrs the struct is 96 bytes in a
    /// 32-bit process and 112 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LINX_UDPPLAYER_AVDATA
    {
		/* Data to be decoded */
		public uint NbDataToDecode_U32;
		/// <summary>
		/// Holds only an address. The memory it points to is separate from the struct and must stay
		/// valid for as long as a call reads it.
		/// </summary>
		public IntPtr pDataToDecode_U8;

		/* Decoded data */
		public uint Format_U32;
		public uint PictureWidth_U32;
		public uint PictureHeight_U32;
		public uint EvenField_U32;
		public uint DataPitch_U32;
		public uint NbVideoDataDecoded_U32;
		public IntPtr pVideoDataDecoded_U8;
		public uint NbAudioDataDecoded_U32;
		public IntPtr pAudioDataDecoded_U8;
		public uint NbAvPacketGot_U32;
		public uint NbAvPacketLost_U32;
		public uint NbAvPacketDecodedOk_U32;
		public uint NbAvPacketDecodedBad_U32;
		public uint NbPictureBlitted_U32;
		public uint NbAudioFramePlayed_U32;
		public IntPtr Wnd_h;     /* HWND */
		public int WndPosX_i;
		public int WndPosY_i;
		public int WndWidth_i;
		public int WndHeight_i;
		public uint LeftDspAudioChannel_U32;
		public uint RightDspAudioChannel_U32;

		/* Constructor */
		public LINX_UDPPLAYER_AVDATA(int _NotUsed_i)
		{
			// Every field becomes zero or IntPtr.Zero, so this gives the same value as
			// default(LINX_UDPPLAYER_AVDATA).
			NbDataToDecode_U32 = 0;
			pDataToDecode_U8 = IntPtr.Zero;
			Format_U32 = 0;
			PictureWidth_U32 = 0;
			PictureHeight_U32 = 0;
			EvenField_U32 = 0;
			DataPitch_U32 = 0;
			NbVideoDataDecoded_U32 = 0;
			pVideoDataDecoded_U8 = IntPtr.Zero;
			NbAvPacketGot_U32 = 0;
			NbAvPacketLost_U32 = 0;
			NbAvPacketDecodedOk_U32 = 0;
			NbAvPacketDecodedBad_U32 = 0;
			NbPictureBlitted_U32 = 0;
			NbAudioFramePlayed_U32 = 0;
			NbAudioDataDecoded_U32 = 0;
			pAudioDataDecoded_U8 = IntPtr.Zero;
			Wnd_h = IntPtr.Zero;
			WndPosX_i = 0;
			WndPosY_i = 0;
			WndWidth_i = 0;
			WndHeight_i = 0;
			LeftDspAudioChannel_U32 = 0;
			RightDspAudioChannel_U32 = 0;
		}

	}


    ~LinXCsApi()
    {
        Delete();
    }

    public void Delete()
    {
    }


    /***********************************************************
     * API functions                                           *
     ***********************************************************/

    /* Version */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetVersion(out uint _pVersion_U32);  // uint* _pVersion_U32

    /* Init function */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_Initialize(ref LINX_INITIALIZE_PARAM _pLinxInitializeParam_X);  // LINX_INITIALIZE_PARAM* _pLinxInitializeParam_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_Shutdown();

    /* Clip identifier functions */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetCLipIdLouth(out LINX_CLIPID _pClipId_X, byte[] _pClipId_U8);  // LINX_CLIPID* _pClipId_X, uint8* _pClipId_U8

    /// <summary>
    /// The out parameter makes the struct an output only; the id is built from the LSM number, the
    /// camera byte and the machine number.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetCLipIdLsm(out LINX_CLIPID _pClipId_X, uint _NumLsm_U32, byte _Camera_U8, uint _NumMachine_U32);  // LINX_CLIPID* _pClipId_X, uint32 _NumLsm_U32, uint8 _Camera_U8, uint32 _NumMachine_U32

    /// <summary>
    /// The byte array is passed as a pointer to its first element, and _Size_U32 says how many
    /// bytes to take from it. The result lands in the 64-byte buffer of the clip id.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetCLipIdVar(out LINX_CLIPID _pClipId_X, uint _Size_U32, byte[] _pClipId_U8, uint _NumMachine_U32);  // LINX_CLIPID* _pClipId_X, uint32 _Size_U32, uint8* _pClipId_U8, uint32 _NumMachine_U32

    /// <summary>
    /// The StringBuilder is marshaled as an ANSI character buffer. _pNbMaxChar_U32 passes the
    /// caller's character limit, and because it is ref the native side can write a value back. Give
    /// the StringBuilder at least that capacity.
    /// </summary>
    [DllImport("LinXApi.Dll", CharSet = CharSet.Ansi)]
    public extern static uint LINX_ClipIdToString(ref LINX_CLIPID _pClipId_X, ref uint _pNbMaxChar_U32, System.Text.StringBuilder _pString_c);  // LINX_CLIPID* _pClipId_X, uint32* _pNbMaxChar_U32, uint8* _pString_c

    /// <summary>
    /// Builds a clip id of the requested kind from a serial number and writes it into the out
    /// struct.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GenerateClipId(uint _SerialNumber_U32, LINX_CLIPID_TYPE IdType_E, out LINX_CLIPID _pClipId_X);  // uint32 _SerialNumber_U32, LINX_CLIPID_TYPE IdType_E, LINX_CLIPID* _pClipId_X

    /* IP Address functions */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetIpAddress(out LINX_IPADDRESS _pIpAddress_X, byte _Ip1_U8, byte _Ip2_U8, byte _Ip3_U8, byte _Ip4_U8, ushort _Port_U16);  // LINX_IPADDRESS* _pIpAddress_X, uint8 _Ip1_U8, uint8 _Ip2_U8, uint8 _Ip3_U8, uint8 _Ip4_U8, uint16 _Port_U16

    /// <summary>
    /// Same buffer and count convention as LINX_ClipIdToString, applied to an IP address struct.
    /// </summary>
    [DllImport("LinXApi.Dll", CharSet = CharSet.Ansi)]
    public extern static uint LINX_IpAdressToString(ref LINX_IPADDRESS _pIpAddress_X, ref uint _pNbMaxChar_U32, System.Text.StringBuilder _pString_c);  // LINX_IPADDRESS* _pIpAddress_X, uint32* _pNbMaxChar_U32, uint8* _pString_c

    /* Timecode functions */
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetTimecode(out LINX_TIMECODE _pTimecode_X, LINX_TIMECODE_STANDARD _TimecodeStandard_E, LINX_TIMECODE_TYPE _TimecodeType_E, byte _Day_U8, byte _Month_U8, ushort _Year_U16, byte _Hour_U8, byte _Minute_U8, byte _Second_U8, byte _Frame_U8, byte _Parity_U8, ulong _UserArg_U64);  // LINX_TIMECODE* _pTimecode_X, LINX_TIMECODE_STANDARD _TimecodeStandard_E, LINX_TIMECODE_TYPE _TimecodeType_E, uint8 _Day_U8, uint8 _Month_U8, uint16 _Year_U16, uint8 _Hour_U8, uint8 _Minute_U8, uint8 _Second_U8, uint8 _Frame_U8, uint8 _Parity_U8, uint64 _UserArg_U64

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetTimecodeUserArg(out LINX_TIMECODE _pTimecode_X, ulong _UserArg_U64);  // LINX_TIMECODE* _pTimecode_X, uint64 _UserArg_U64

    /// <summary>
    /// The timecode goes in by ref, and the 64-bit user argument comes back through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetTimecodeUserArg(ref LINX_TIMECODE _pTimecode_X, out ulong _pUserArg_U64);  // LINX_TIMECODE* _pTimecode_X, uint64* _pUserArg_U64

    /// <summary>
    /// _AddUserArgInfo_B is passed as a uint flag; the count and the StringBuilder follow the same
    /// convention as LINX_ClipIdToString.
    /// </summary>
    [DllImport("LinXApi.Dll", CharSet = CharSet.Ansi)]
    public extern static uint LINX_TimecodeToString(ref LINX_TIMECODE _pTimecodeIn_X, uint _AddUserArgInfo_B, ref uint _pNbMaxChar_U32, System.Text.StringBuilder _pString_c);  // LINX_TIMECODE* _pTimecodeIn_X, uint32 _AddUserArgInfo_B, uint32* _pNbMaxChar_U32, uint8* _pString_c


    /* Timecode made operation */
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_TimeCodeOperation(ref LINX_TIMECODE _pTimecodeIn_X,LINX_TIMECODE_OPERATION _TimecodeOperation_E, ref LINX_TIMECODE _pTimecodeArg_X,out LINX_TIMECODE _pTimecodeOut_X);  // LINX_TIMECODE* _pTimecodeIn_X, LINX_TIMECODE_OPERATION _TimecodeOperation_E, LINX_TIMECODE* _pTimecodeArg_X,LINX_TIMECODE* _pTimecodeOut_X

    /* Variable depot */
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetVarTableLongIntegerParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, ulong _VarTableVal_U64);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint64 _VarTableVal_U64

    /// <summary>
    /// The Set calls differ only in the value type they store for a LINX_PARAMID on a handle:
    /// 64-bit, 32-bit, float, string, timecode or clip id. The handle is an IntPtr obtained from
    /// one of the connect or open calls.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetVarTableIntegerParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint _VarTableVal_U32);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint32 _VarTableVal_U32

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetVarTableFloatParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, float _VarTableVal_f);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, float _VarTableVal_f

    /// <summary>
    /// The value is sent from a StringBuilder as ANSI text.
    /// </summary>
    [DllImport("LinXApi.Dll", CharSet = CharSet.Ansi)]
    public extern static uint LINX_SetVarTableStringParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, System.Text.StringBuilder _pVarTableVal_c);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint8* _pVarTableVal_c

    /// <summary>
    /// Timecode and clip id values go in by ref.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetVarTableTimecodeParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, ref LINX_TIMECODE _pTimecode_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, LINX_TIMECODE* _pTimecode_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SetVarTableClipIdParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, ref LINX_CLIPID _pClipId_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, LINX_CLIPID* _pClipId_X

    /// <summary>
    /// Each Get call mirrors a Set call and returns the stored value through out for the same
    /// handle and LINX_PARAMID.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetVarTableLongIntegerParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, out ulong _pVarTableVal_U64);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint64* _pVarTableVal_U64

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetVarTableIntegerParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, out uint _pVarTableVal_U32);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint32* _pVarTableVal_U32

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetVarTableFloatParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, out float _pVarTableVal_f);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, float* _pVarTableVal_f

    /// <summary>
    /// No length argument comes with the StringBuilder, so its capacity is the only buffer size the
    /// native side is given; set that capacity before the call.
    /// </summary>
    [DllImport("LinXApi.Dll", CharSet = CharSet.Ansi)]
    public extern static uint LINX_GetVarTableStringParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, System.Text.StringBuilder _pVarTableVal_c);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, uint8* _pVarTableVal_c

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetVarTableTimecodeParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, out LINX_TIMECODE _pTimecode_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, LINX_TIMECODE* _pTimecode_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetVarTableClipIdParam(IntPtr _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, out LINX_CLIPID _pClipId_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_PARAMID _VarTableParamId_E, LINX_CLIPID* _pClipId_X

    /* IP connection functions */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_IpConnect(uint _TimeOut_U32, ref LINX_IPADDRESS _pLocalIp_X, ref LINX_IPADDRESS _pTargetIp_X, uint _ChannelTimeout_U32, out IntPtr _ppConnectionId);  // uint32 _TimeOut_U32, LINX_IPADDRESS* _pLocalIp_X, LINX_IPADDRESS* _pTargetIp_X, uint32 _ChannelTimeout_U32, LINX_CONNECTIONID* _ppConnectionId

    /// <summary>
    /// Takes the handle that LINX_IpConnect returned through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_IpDisconnect(IntPtr _pConnectionId);  // LINX_CONNECTIONID _pConnectionId

    /// <summary>
    /// Both arrays are blittable, so they are pinned and passed as pointers to their first element.
    /// _NbArg_U32 and _PayloadSize_U32 say how many uints and bytes to send.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_SendCommand(IntPtr _pConnectionId, LINX_CMDID _Cmd_E, uint _NbArg_U32, uint[] _pArg_U32, uint _PayloadSize_U32, byte[] _pPayload_U8);  // LINX_CONNECTIONID _pConnectionId, LINX_CMDID _Cmd_E, uint32 _NbArg_U32, uint32* _pArg_U32, uint32 _PayloadSize_U32, uint8* _pPayload_U8

    /// <summary>
    /// The caller allocates _pArg_U32 and _pPayload_U8. Because they are pinned rather than copied,
    /// native writes land in them directly. The command id and payload size come back through out;
    /// no argument count is returned.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_GetCommand(IntPtr _pConnectionId, uint _TimeOut_U32, out LINX_CMDID _pCmd_E, uint[] _pArg_U32, out uint _pPayloadSize_U32, byte[] _pPayload_U8);  // LINX_CONNECTIONID _pConnectionId, uint32 _TimeOut_U32, LINX_CMDID* _pCmd_E, uint32* _pArg_U32, uint32* _pPayloadSize_U32, uint8* _pPayload_U8

    /* IP DSP port functions */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_ConnectDspPort(uint _TimeOut_U32, ref LINX_IPADDRESS _pLocalIp_X, ref LINX_IPADDRESS _pTargetIp_X, uint _DspId_U32, out IntPtr _ppConnectionId);  // uint32 _TimeOut_U32, LINX_IPADDRESS* _pLocalIp_X, LINX_IPADDRESS* _pTargetIp_X, uint32 _DspId_U32, LINX_CONNECTIONID* _ppConnectionId

    /// <summary>
    /// _pNbToRead_U32 goes in by ref so the native side can write a count back; the byte buffer is
    /// filled in place.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_ReadDspPort(IntPtr _pConnectionId, uint _TimeOut_U32, ref uint _pNbToRead_U32, byte[] _pBuffer_U8);  // LINX_CONNECTIONID _pConnectionId, uint32 _TimeOut_U32, uint32* _pNbToRead_U32, uint8* _pBuffer_U8

    /// <summary>
    /// Sends the first _NbToWrite_U32 bytes of the buffer over the DSP port handle.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_WriteDspPort(IntPtr _pConnectionId, uint _NbToWrite_U32, byte[] _pBuffer_U8);  // LINX_CONNECTIONID _pConnectionId, uint32 _NbToWrite_U32, uint8* _pBuffer_U8

    /// <summary>
    /// Takes a timeout along with the DSP port handle.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_PurgeDspPort(IntPtr _pConnectionId, uint _TimeOut_U32);  // LINX_CONNECTIONID _pConnectionId, uint32 _TimeOut_U32

    /// <summary>
    /// Takes a handle returned by a LINX_ConnectDspPort call.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_DisconnectDspPort(IntPtr _pConnectionId);  // LINX_CONNECTIONID _pConnectionId

    /* Remote panel DSP port (LinXDevice) */

    public enum LINX_SPIPPORT : uint
    {
        /// <summary>
        /// Port numbers 0 to 7 for the _DspPort_E argument of the remote-panel LINX_ConnectDspPort.
        /// </summary>
        LINX_SPIPPORT_0 = 0,
        LINX_SPIPPORT_1 = 1,
        LINX_SPIPPORT_2 = 2,
        LINX_SPIPPORT_3 = 3,
        LINX_SPIPPORT_4 = 4,
        LINX_SPIPPORT_5 = 5,
        LINX_SPIPPORT_6 = 6,
        LINX_SPIPPORT_7 = 7,
    }

    public enum LINX_SPIPPROTOCOL : uint
    {
        LINX_SPIP_PROTOCOL_EVSREMOTE = 0,
        LINX_SPIP_PROTOCOL_XSENSEREMOTE = 1,
        LINX_SPIP_PROTOCOL_XTNANOREMOTE = 2,
        LINX_SPIP_PROTOCOL_EVSGOREMOTE = 3,
    }

    /// <summary>
    /// Opens remote-panel port _DspPort_E of the XT linked by _pConnectionId with remote protocol
    /// _Protocol_E; 0xC0090109 when the remote on that port speaks another protocol. Same export
    /// as the LINX_ConnectDspPort above, in the form the device calls.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_ConnectDspPort(IntPtr _pConnectionId, ref LINX_IPADDRESS _pTargetIp_X, LINX_SPIPPORT _DspPort_E, LINX_SPIPPROTOCOL _Protocol_E, ref IntPtr _ppDspConnectionId);  // LINX_CONNECTIONID _pConnectionId, LINX_IPADDRESS* _pTargetIp_X, uint32 _DspPort_E, uint32 _Protocol_E, LINX_CONNECTIONID* _ppDspConnectionId

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_KeepAlive(IntPtr _pConnectionId);  // LINX_CONNECTIONID _pConnectionId

    /// <summary>
    /// Takes a result code returned by the other calls and returns text for it; the return value is
    /// marshaled from an ANSI string.
    /// </summary>
    [DllImport("LinXApi.Dll", CharSet = CharSet.Ansi)]
    public extern static string LINX_GetResCodeString(uint _ResCode_U32);  // uint32 _ResCode_U32

    /* XT Server configuration */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_CFG_GetList(IntPtr _pChannelConnectionId,ref uint _pNbValidConfig_U32, IntPtr _pListOfConfig_X);  // LINX_CONNECTIONID _pChannelConnectionId,uint32* _pNbValidConfig_U32, LINX_XTSERVERCONFIGINFO* pListOfConfig_X

    /// <summary>
    /// Array form of the IntPtr overload. The caller supplies an array with at least one element
    /// and room for the count passed in _pNbValidConfig_U32. That count goes to the native side by
    /// ref, and on BOFERR_NO_ERROR the value it holds afterwards says how many entries are copied
    /// back. For 16 entries the temporary buffer is 16 * 64 = 1024 bytes. On any other result the
    /// array keeps its previous contents.
    /// </summary>
    public static uint LINX_CFG_GetList(IntPtr _pChannelConnectionId, ref uint _pNbValidConfig_U32, ref LINX_XTSERVERCONFIGINFO[] _pListOfConfig_X)
	{
        // Element 0 is read only for its type. Marshal.SizeOf gives the unmanaged layout size, 64
        // bytes here, and an empty array throws IndexOutOfRangeException at this point.
        int sz = Marshal.SizeOf(_pListOfConfig_X[0]);
        int len = sz * (int)_pNbValidConfig_U32;
        // AllocHGlobal memory is not zeroed; its content is whatever the native call writes.
        IntPtr ptr = Marshal.AllocHGlobal(len);
        IntPtr p;
        // The IntPtr last argument selects the extern overload rather than this method.
        uint Err = LINX_CFG_GetList(_pChannelConnectionId, ref _pNbValidConfig_U32, ptr);
		if (Err == BOFERR_NO_ERROR)
		{
			p = ptr;
			// The bound is the count after the call, not the one passed in.
			for (uint i = 0; i < _pNbValidConfig_U32; i++)
			{
				// PtrToStructure creates a new struct with freshly allocated arrays, replacing
				// element i completely.
				_pListOfConfig_X[i] = (LINX_XTSERVERCONFIGINFO)Marshal.PtrToStructure(p, typeof(LINX_XTSERVERCONFIGINFO));
				// Moves forward one entry. Entry i starts at i * sz, so entry 3 starts at byte
				// 192.
				p += sz;
			}
		}
		// Freed on success and failure alike; the copies made above hold no reference to this
		// buffer.
		Marshal.FreeHGlobal(ptr);
        return Err;
    }

    /// <summary>
    /// Returns a configuration index through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_CFG_GetCurrent(IntPtr _pChannelConnectionId, out uint _pCurrentConfigIndex_U32);  // LINX_CONNECTIONID _pChannelConnectionId, uint32* _pCurrentConfigIndex_U32

    /// <summary>
    /// The configuration goes in by ref; LINX_CFG_Apply below takes only the handle.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_CFG_Define(IntPtr _pChannelConnectionId, ref LINX_XTSERVERCONFIGINFO _pConfig_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_XTSERVERCONFIGINFO* _pConfig_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_CFG_Apply(IntPtr _pChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId

    /* Discovering mechanism */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_MGT_Connect(ref LINX_IPADDRESS _pLocalIp_X, out IntPtr _ppConnectionId);  // LINX_IPADDRESS* _pLocalIp_X, LINX_CONNECTIONID* _ppConnectionId

    /// <summary>
    /// The payload is passed as a pointer to the array's first byte, with its length in
    /// _PayloadSize_U32. The command id comes from UDP_BROADCAST_CMDID.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_MGT_SendRequest(IntPtr _pConnectionId, UDP_BROADCAST_CMDID _Cmd_E, uint _PayloadSize_U32, byte[] _pPayload_U8);  // LINX_CONNECTIONID _pConnectionId, UDP_BROADCAST_CMDID _Cmd_E, uint32 _PayloadSize_U32, uint8* _pPayload_U8

    /// <summary>
    /// LINX_BROADCAST_CMD holds an array, so it is copied in and out around the call. Construct it
    /// with new LINX_BROADCAST_CMD(0) so the 500-byte payload array exists.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_MGT_GetResult(IntPtr _pConnectionId, uint _TimeOut_U32, ref LINX_BROADCAST_CMD _pRequest_X);

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_MGT_Disconnect(IntPtr _pConnectionId);

    /// <summary>
    /// Private, so outside code reaches discovery through the array overload below. The explicit
    /// EntryPoint binds it to the native export of the same name.
    /// </summary>
    [DllImport("LinXApi.Dll", EntryPoint = "LINX_MGT_Discover")]
    private extern static uint LINX_MGT_Discover(ref LINX_IPADDRESS _pLocalIp_X, ref uint _pNbXtDetected_U32, IntPtr _pListOfXt_X);

    /// <summary>
    /// Same buffer pattern as the LINX_CFG_GetList wrapper, for LINX_XTSERVERINFO entries of 158
    /// bytes. Sized for LINX_XTSERVER_MAX = 64 servers, the temporary buffer is 64 * 158 = 10112
    /// bytes. _pNbXtDetected_U32 passes the array's capacity in and, on success, holds the number
    /// of entries copied.
    /// </summary>
    public static uint LINX_MGT_Discover(ref LINX_IPADDRESS _pLocalIp_X, ref uint _pNbXtDetected_U32, ref LINX_XTSERVERINFO[] _pListOfXt_X)
	{
        // Reads element 0 only for its layout size, so the array must not be empty.
        int sz = Marshal.SizeOf(_pListOfXt_X[0]);
        int len = sz * (int)_pNbXtDetected_U32;
        IntPtr ptr = Marshal.AllocHGlobal(len);
        IntPtr p;
        // _pLocalIp_X is passed by ref straight to the native call, so any change the native side
        // makes is visible to the caller.
        uint Err = LINX_MGT_Discover(ref _pLocalIp_X, ref _pNbXtDetected_U32, ptr);
		if (Err == BOFERR_NO_ERROR)
		{
			p = ptr;
			for (uint i = 0; i < _pNbXtDetected_U32; i++)
			{
				// Each element is replaced by a new struct whose name and address arrays are
				// filled from the buffer.
				_pListOfXt_X[i] = (LINX_XTSERVERINFO)Marshal.PtrToStructure(p, typeof(LINX_XTSERVERINFO));
				p += sz;
			}
		}
		// Released on every path once the native call has returned.
		Marshal.FreeHGlobal(ptr);
        return Err;
    }


    /* AV port control */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_IpConnect(uint _TimeOut_U32, ref LINX_IPADDRESS _pLocalIp_X, ref LINX_IPADDRESS _pTargetIp_X, uint _ChannelTimeout_U32, out IntPtr _ppConnectionId);  // uint32 _TimeOut_U32, LINX_IPADDRESS* _pLocalIp_X, LINX_IPADDRESS* _pTargetIp_X, uint32 _ChannelTimeout_U32, LINX_CONNECTIONID* _ppConnectionId

    /// <summary>
    /// Takes the handle that LINX_AVSP_IpConnect returned through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_IpDisconnect(IntPtr _pConnectionId);  // LINX_CONNECTIONID _pConnectionId

    /// <summary>
    /// The channel kind comes from LINX_AVSP_PHYSICAL_CHANNEL and the timecode standard from
    /// LINX_TIMECODE_STANDARD. The resulting handle is what the database, capacity, event and
    /// variable-table calls take as their channel connection.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_OpenPhysicalChannel(uint _TimeOut_U32, IntPtr _pConnectionId, LINX_AVSP_PHYSICAL_CHANNEL _Channel_E, uint _ChannelTimeout_U32, LINX_TIMECODE_STANDARD _TimecodeStandard_E, out IntPtr _ppChannelConnectionId);  // uint32 _TimeOut_U32, LINX_CONNECTIONID _pConnectionId, LINX_AVSP_PHYSICAL_CHANNEL _Channel_E, uint32 _ChannelTimeout_U32, LINX_TIMECODE_STANDARD _TimecodeStandard_E, LINX_CONNECTIONID* _ppChannelConnectionId

    /// <summary>
    /// Takes the handle that LINX_AVSP_OpenPhysicalChannel returned through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_ClosePhysicalChannel(IntPtr _pChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId

    /// <summary>
    /// The out struct is the 514-byte LINX_XTSERVERPARAM; because it holds arrays, it is marshaled
    /// as a copy rather than pinned.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetServerParameters(IntPtr _pChannelConnectionId, out LINX_XTSERVERPARAM _pXtServerParam_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_XTSERVERPARAM* _pXtServerParam_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetPhysicalChannelState(IntPtr _pChannelConnectionId, out LINX_AVSP_PHYSICALCHANNEL_STATE _pPhysicalChannelState_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_AVSP_PHYSICALCHANNEL_STATE* _pPhysicalChannelState_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetChannelStatistics(IntPtr _pChannelConnectionId, out LINX_AVSP_CHANNEL_STATISTICS _pChannelStat_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_AVSP_CHANNEL_STATISTICS* _pChannelStat_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetInputTimecode(IntPtr _pChannelConnectionId, out LINX_TIMECODE _pTcInSrc_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_TIMECODE* _pTcInSrc_X

    /// <summary>
    /// Returns the same two values found in the physical channel state, each as a uint.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetServerCapacity(IntPtr _pChannelConnectionId, out uint _pCapacityInField_U32, out uint _pPercentageCapacity_U32);  // LINX_CONNECTIONID _pChannelConnectionId, uint32* _pCapacityInField_U32, uint32* _pPercentageCapacity_U32

    /// <summary>
    /// The table to clear is chosen from LINX_SERVER_TABLE: train, clip database or in/out
    /// timecode.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_ClearServerTable(IntPtr _pChannelConnectionId, LINX_SERVER_TABLE _ServerTable_E);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_SERVER_TABLE _ServerTable_E

    /// <summary>
    /// Takes the source clip with its in and out timecodes, then the destination clip with its in
    /// timecode. LINX_AVSP_CreateClip below takes the identical argument list.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_CopyClip(IntPtr _pChannelConnectionId, ref LINX_CLIPID _pClipIdSrc_X, ref LINX_TIMECODE _pTcInSrc_X, ref LINX_TIMECODE _pTcOutSrc_X, ref LINX_CLIPID _pClipIdDst_X, ref LINX_TIMECODE _pTcInDst_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_CLIPID* _pClipIdSrc_X, LINX_TIMECODE* _pTcInSrc_X, LINX_TIMECODE* _pTcOutSrc_X, LINX_CLIPID* _pClipIdDst_X, LINX_TIMECODE* _pTcInDst_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_CreateClip(IntPtr _pChannelConnectionId, ref LINX_CLIPID _pClipIdSrc_X, ref LINX_TIMECODE _pTcInSrc_X, ref LINX_TIMECODE _pTcOutSrc_X, ref LINX_CLIPID _pClipIdDst_X, ref LINX_TIMECODE _pTcInDst_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_CLIPID* _pClipIdSrc_X, LINX_TIMECODE* _pTcInSrc_X, LINX_TIMECODE* _pTcOutSrc_X, LINX_CLIPID* _pClipIdDst_X, LINX_TIMECODE* _pTcInDst_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_DeleteClip(IntPtr _pChannelConnectionId, ref LINX_CLIPID _pClipId_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_CLIPID* _pClipId_X

    /// <summary>
    /// Returns the clip count through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_SynchronizeDatabase(IntPtr _pChannelConnectionId, out uint _pNbClipInDatabase_U32);  // LINX_CONNECTIONID _pChannelConnectionId, uint32* _pNbClipInDatabase_U32

    /// <summary>
    /// Apart from the result code, GetFirst returns only a clip count and GetNext returns nothing,
    /// so no clip fields come back through these calls. Clip values are read with the
    /// LINX_AVSP_PARAMID_CLIP_* ids and the LINX_GetVarTable*Param calls on a channel handle.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetFirstClipMetadata(IntPtr _pChannelConnectionId, out uint _pNbClipInDatabase_U32);  // LINX_CONNECTIONID _pChannelConnectionId, uint32* _pNbClipInDatabase_U32

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetNextClipMetadata(IntPtr _pChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetClipMetadata(IntPtr _pChannelConnectionId, ref LINX_CLIPID _pClipId_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_CLIPID* _pClipId_X

    /// <summary>
    /// Commit and Rollback below take only the channel handle, so the clip named here is identified
    /// by that handle alone until one of them runs.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_BeginUpdateTransaction(IntPtr _pChannelConnectionId, ref LINX_CLIPID _pClipId_X);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_CLIPID* _pClipId_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_CommitUpdateTransaction(IntPtr _pChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_RollbackUpdateTransaction(IntPtr _pChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId

    /// <summary>
    /// Private raw form; the public overload below supplies the buffer.
    /// </summary>
    [DllImport("LinXApi.Dll", EntryPoint = "LINX_AVSP_GetEvent")]
    private extern static uint LINX_AVSP_GetEvent(IntPtr _pChannelConnectionId, uint _TimeOut_U32, uint _PollingPeriod_U32, ref uint _pNbMaxAvspEvent_U32, IntPtr _pAvspEvent_X);  // LINX_CONNECTIONID _pChannelConnectionId, uint32 _TimeOut_U32, uint32 _PollingPeriod_U32, uint32* _pNbMaxAvspEvent_U32, LINX_AVSP_EVENT* _pAvspEvent_X

    /// <summary>
    /// Same buffer pattern as the LINX_CFG_GetList wrapper, with 854-byte LINX_AVSP_EVENT entries.
    /// Asking for 8 events allocates 8 * 854 = 6832 bytes. _pNbMaxAvspEvent_U32 goes in as the most
    /// events the array can take and, on success, holds the number copied back. _TimeOut_U32 and
    /// _PollingPeriod_U32 pass straight through to the native call.
    /// </summary>
    public static uint LINX_AVSP_GetEvent(IntPtr _pChannelConnectionId, uint _TimeOut_U32, uint _PollingPeriod_U32, ref uint _pNbMaxAvspEvent_U32, ref LINX_AVSP_EVENT[] _pAvspEvent_X)
	{
        // Element 0 supplies only the layout size, so pass a non-empty array.
        int sz = Marshal.SizeOf(_pAvspEvent_X[0]);
        int len = sz * (int)_pNbMaxAvspEvent_U32;
        IntPtr ptr = Marshal.AllocHGlobal(len);
        IntPtr p;

        // The event count is updated in place, so the loop below reads the value as it stands
        // after the call.
        uint Err = LINX_AVSP_GetEvent(_pChannelConnectionId, _TimeOut_U32, _PollingPeriod_U32, ref _pNbMaxAvspEvent_U32, ptr);
        if (Err == BOFERR_NO_ERROR)
        {
            p = ptr;
            for (uint i = 0; i < _pNbMaxAvspEvent_U32; i++)
            {
                // Each copy brings new timecode, clip id and custom-data arrays from the buffer.
                _pAvspEvent_X[i] = (LINX_AVSP_EVENT)Marshal.PtrToStructure(p, typeof(LINX_AVSP_EVENT));
                p += sz;
            }
        }
        // Released whether or not the native call succeeded.
        Marshal.FreeHGlobal(ptr);
        return Err;
    }

    /// <summary>
    /// Opens one id from LINX_AVSP_LOGICAL_CHANNEL on a physical channel handle. It returns a
    /// separate handle for the state, parameter and control calls below.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_OpenLogicalChannel(IntPtr _pChannelConnectionId, LINX_AVSP_LOGICAL_CHANNEL _LogicalChannel_E, uint _OpenMode_U32, out IntPtr _ppAvChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId, LINX_AVSP_LOGICAL_CHANNEL _LogicalChannel_E, uint32 _OpenMode_U32, LINX_CONNECTIONID* _ppAvChannelConnectionId

    /// <summary>
    /// Takes the handle that LINX_AVSP_OpenLogicalChannel returned through out.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_CloseLogicalChannel(IntPtr _pAvChannelConnectionId);  // LINX_CONNECTIONID _pAvChannelConnectionId

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_GetLogicalChannelState(IntPtr _pAvChannelConnectionId, out LINX_AVSP_LOGICALCHANNEL_STATE _pLogicalChannelState_X);  // LINX_CONNECTIONID _pAvChannelConnectionId, LINX_AVSP_LOGICALCHANNEL_STATE* _pLogicalChannelState_X

    /// <summary>
    /// The clip and its in and out timecodes all go in by ref.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_LogicalPlayerParameter(IntPtr _pAvChannelConnectionId, ref LINX_CLIPID _pClipIdSrc_X, ref LINX_TIMECODE _pTcInSrc_X, ref LINX_TIMECODE _pTcOutSrc_X);  // LINX_CONNECTIONID _pAvChannelConnectionId, LINX_CLIPID* _pClipIdSrc_X, LINX_TIMECODE* _pTcInSrc_X, LINX_TIMECODE* _pTcOutSrc_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_LogicalRecorderParameter(IntPtr _pAvChannelConnectionId, uint _Arg_U32);  // LINX_CONNECTIONID _pAvChannelConnectionId, uint32 _Arg_U32

    /// <summary>
    /// The parameter struct contains arrays, so it is copied to native memory and back around the
    /// call rather than pinned.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_ControlLogicalChannel(IntPtr _pAvChannelConnectionId, LINX_CHANNEL_CONTROL_OP _ChannelControlOp_E, ref LINX_CHANNEL_CONTROL_PARAM _pChannelControlParam_X);  // LINX_CONNECTIONID _pAvChannelConnectionId, LINX_CHANNEL_CONTROL_OP _ChannelControlOp_E, LINX_CHANNEL_CONTROL_PARAM* _pChannelControlParam_X

    /* Udp connection */

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_UDPPLAYER_IpConnect(LINX_UDPPLAYER_CHANNEL _Player_E, uint _HeartbeatTimeout_U32, uint _TimeOut_U32, uint _Mode_U32, ref LINX_IPADDRESS _pLocalIp_X, ref LINX_IPADDRESS _pTargetIp_X, out IntPtr _ppConnectionId);  // LINX_UDPPLAYER_CHANNEL _Player_E, uint32 _HeartbeatTimeout_U32, uint32 _TimeOut_U32, uint32 _Mode_U32, LINX_IPADDRESS* _pLocalIp_X, LINX_IPADDRESS* _pTargetIp_X, LINX_CONNECTIONID* _ppConnectionId

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_UDPPLAYER_IpDisconnect(IntPtr _pConnectionId);  // LINX_CONNECTIONID _pConnectionId

    /// <summary>
    /// LINX_UDPPLAYER_IpConnect takes a heartbeat timeout; this call takes only the connection
    /// handle.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_UDPPLAYER_Heartbeat(IntPtr _pConnectionId);  // LINX_CONNECTIONID _pConnectionId

    /// <summary>
    /// GetData, DecodeData and BlitData all take the same LINX_UDPPLAYER_AVDATA by ref, so one
    /// instance can carry values written by one call into the next.
    /// </summary>
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_UDPPLAYER_GetData(IntPtr _pConnectionId, uint _TimeOut_U32, ref LINX_UDPPLAYER_AVDATA _pAvData_X);  // LINX_CONNECTIONID _pConnectionId, uint32 _TimeOut_U32, LINX_UDPPLAYER_AVDATA* _pAvData_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_UDPPLAYER_DecodeData(IntPtr _pConnectionId, ref LINX_UDPPLAYER_AVDATA _pAvData_X);  // LINX_CONNECTIONID _pConnectionId, LINX_UDPPLAYER_AVDATA* _pAvData_X

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_UDPPLAYER_BlitData(IntPtr _pConnectionId, ref LINX_UDPPLAYER_AVDATA _pAvData_X);  // LINX_CONNECTIONID _pConnectionId, LINX_UDPPLAYER_AVDATA* _pAvData_X

    /* Debug */
    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_MakeAvspTransaction(IntPtr _pConnectionId, uint _TimeOut_U32, uint _NbRetry_U32, byte _Cmd1_U8, byte _Cmd2_U8, uint _NbData_U32, byte[] _pData_U8, IntPtr _pCallbackArg, out uint _pNbResultData_U32, byte[] _pResultData_U8);  // LINX_CONNECTIONID _pConnectionId, uint32 _TimeOut_U32, uint32 _NbRetry_U32, uint8 _Cmd1_U8, uint8 _Cmd2_U8, uint32 _NbData_U32, uint8* _pData_U8, uint8* _pCallbackArg, uint32* _pNbResultData_U32, uint8* _pResultData_U8

    [DllImport("LinXApi.Dll")]
    public extern static uint LINX_AVSP_OutputAvspVarTableValue(IntPtr _pChannelConnectionId);  // LINX_CONNECTIONID _pChannelConnectionId

    [DllImport("LinXApi.Dll")]
    extern static public uint LINX_AVSP_OutputLinXConnectionTable(string _pTitle_c);  // uint8 * _pTitle_c

    /* Parameters definition */
    public enum LINX_PARAMID : uint
    {
        /// <summary>
        /// LINX_PARAMID_FIRST is 1000, and the generic ids count up from it. CONNECTTIMEOUT is
        /// 1000, NBRETRY 1001 and IOTIMEOUT 1002. The two polling ids are 1003 and 1004, and the
        /// debug ids run from 1005 to 1009, which is LINX_PARAMID_LAST.
        /// </summary>
        LINX_PARAMID_FIRST = 1000,

        /* Generic Identifiers */
        LINX_PARAMID_UNKNOWN = 0x00,
        /// <summary>
        /// Each member after this one takes the previous value plus one. Inserting or moving a
        /// member therefore shifts every later value, and those numbers are what the native library
        /// receives.
        /// </summary>
        LINX_PARAMID_CONNECTTIMEOUT = LINX_PARAMID_FIRST,
        LINX_PARAMID_NBRETRY,
        LINX_PARAMID_IOTIMEOUT,

        /* State transition polling */
        LINX_PARAMID_STATETRANSITIONPOLLINGTIMEOUT,
        LINX_PARAMID_STATETRANSITIONPOLLINGPERIOD,

        /* Debug */
        LINX_PARAMID_DBGINT,
        LINX_PARAMID_DBGINTIP,
        LINX_PARAMID_DBGFLOAT,
        LINX_PARAMID_DBGSTRING,
        LINX_PARAMID_DBGTIMECODE,

        LINX_PARAMID_LAST = LINX_PARAMID_DBGTIMECODE,

        /* AVSP Paramids */
        LINX_AVSP_PARAMID_FIRST = 2000,

        /* AVSP Identifiers */
        LINX_AVSP_PARAMID_UNKNOWN = 0x00,
        /// <summary>
        /// AVSP ids start at 2000 and run implicitly through 51 members, ending with CAMPREF at
        /// 2050. LINX_AVSP_PARAMID_UNKNOWN and LINX_PARAMID_UNKNOWN share the value 0.
        /// </summary>
        LINX_AVSP_PARAMID_CLIP_CLIPVERSION = LINX_AVSP_PARAMID_FIRST,
        LINX_AVSP_PARAMID_CLIP_STATUS,
        LINX_AVSP_PARAMID_CLIP_CLIPNAME,
        LINX_AVSP_PARAMID_CLIP_SHORTIN,
        LINX_AVSP_PARAMID_CLIP_SHORTOUT,
        LINX_AVSP_PARAMID_CLIP_OFFSETTC,
        LINX_AVSP_PARAMID_CLIP_USERBITS,
        LINX_AVSP_PARAMID_CLIP_SESSION,
        LINX_AVSP_PARAMID_CLIP_STATUSXFILE,
        LINX_AVSP_PARAMID_CLIP_FILLANDKEYTYPE,
        LINX_AVSP_PARAMID_CLIP_UNICODEFLAG,
        LINX_AVSP_PARAMID_CLIP_FILLANDKEY,
        LINX_AVSP_PARAMID_CLIP_INDEXKEY0,
        LINX_AVSP_PARAMID_CLIP_INDEXKEY1,
        LINX_AVSP_PARAMID_CLIP_INDEXKEY2,
        LINX_AVSP_PARAMID_CLIP_INDEXKEY3,
        LINX_AVSP_PARAMID_CLIP_INDEXKEY4,
        LINX_AVSP_PARAMID_CLIP_CLIPID,
        LINX_AVSP_PARAMID_CLIP_NUMCLIPLSM,
        LINX_AVSP_PARAMID_CLIP_LOCKUSER,
        LINX_AVSP_PARAMID_CLIP_IDMATERIAL,
        LINX_AVSP_PARAMID_CLIP_CLIPIDSOURCE,
        LINX_AVSP_PARAMID_CLIP_CLIPNAMESOURCE,
        LINX_AVSP_PARAMID_CLIP_OFFSETREF,
        LINX_AVSP_PARAMID_CLIP_CAMERA,
        LINX_AVSP_PARAMID_CLIP_NUMMACHINE,
        LINX_AVSP_PARAMID_CLIP_IN,
        LINX_AVSP_PARAMID_CLIP_OUT,
        LINX_AVSP_PARAMID_CLIP_SEQ,
        LINX_AVSP_PARAMID_CLIP_NUMMACHINESOURCE,
        LINX_AVSP_PARAMID_CLIP_ASPECTRATIO,
        LINX_AVSP_PARAMID_CLIP_VIDEOFORMAT,
        LINX_AVSP_PARAMID_CLIP_TYPE_TC_USR,
        LINX_AVSP_PARAMID_CLIP_VIDEOCOMPRESSIONTYPE,
        LINX_AVSP_PARAMID_CLIP_VIDEOCOMPRESSIONRATE,
        LINX_AVSP_PARAMID_CLIP_NBCHANNELAV,
        LINX_AVSP_PARAMID_CLIP_VAR_ID_32,
        LINX_AVSP_PARAMID_CLIP_VAR_ID_32_CUR_SIZE,
        LINX_AVSP_PARAMID_CLIP_TIMECODE_USR_SOURCE,
        LINX_AVSP_PARAMID_CLIP_TIMECODE_TOD_SOURCE,
        LINX_AVSP_PARAMID_CLIP_TIMECODE_USR_CURRENT,
        LINX_AVSP_PARAMID_CLIP_TIMECODE_TOD_CURRENT,
        LINX_AVSP_PARAMID_CLIP_BITPROTECT,
        LINX_AVSP_PARAMID_CLIP_SOURCE_PRIMARY_TC,
        LINX_AVSP_PARAMID_CLIP_CURRENT_PRIMARY_TC,
        LINX_AVSP_PARAMID_CLIP_PENDING,
        LINX_AVSP_PARAMID_CLIP_RECORDING,
        LINX_AVSP_PARAMID_CLIP_AUDIO_MODE,
        LINX_AVSP_PARAMID_CLIP_QUALITY,
        LINX_AVSP_PARAMID_CLIP_COPYING,
        LINX_AVSP_PARAMID_CLIP_CAMPREF,

        /// <summary>
        /// Equals 2050, the last AVSP id.
        /// </summary>
        LINX_AVSP_PARAMID_LAST = LINX_AVSP_PARAMID_CLIP_CAMPREF,

        LINX_AVSP_PARAMID_ALIGNON32BITS = 0xFFFFFFFF,   /* Force alignment on 32 bits */
    }

    /* XT Server tables */
    public enum LINX_SERVER_TABLE : uint
    {
        /// <summary>
        /// Argument to LINX_AVSP_ClearServerTable.
        /// </summary>
        LINX_SERVER_TABLE_TRAIN = 0x00,     /* Train table */
        LINX_SERVER_TABLE_CLIP = 0x01,      /* Clip database */
        LINX_SERVER_TABLE_TIMECODE = 0x02,  /* In/Out TC table */

        LINX_SERVER_TABLE_MAX = 0x03,
        LINX_SERVER_TABLE_ALIGNON32BITS = 0xFFFFFFFF,
    }

    /* Physical channel identifiers */
    public enum LINX_AVSP_PHYSICAL_CHANNEL : uint
    {
        /// <summary>
        /// Argument to LINX_AVSP_OpenPhysicalChannel; MAX = 3 counts the three kinds.
        /// </summary>
        LINX_AVSP_PHYSICAL_CHANNEL_DATABASE = 0x00,
        LINX_AVSP_PHYSICAL_CHANNEL_AVCHANNEL = 0x01,
        LINX_AVSP_PHYSICAL_CHANNEL_POLLING = 0x02,
        LINX_AVSP_PHYSICAL_CHANNEL_MAX = 0x03,
        LINX_AVSP_PHYSICAL_CHANNEL_ALIGNON32BITS = 0xFFFFFFFF,
    }

}
}
