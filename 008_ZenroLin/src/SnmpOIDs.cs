/*
 * Internal enums, usable only inside this assembly. Each member carries a StringValue attribute
 * holding a text label that may differ from the member name, such as "Not Detected" for
 * NotDetected or "Sdti In/out" for IoSignalType_SdtiInOut. Most start at 1 and let later members
 * count up implicitly, so their numbers follow declaration order and inserting a member would
 * shift every later value.
 */
namespace ZenroLin
{
    internal enum ServerType
    {
        /// <summary>
        /// Implicit numbering gives XT2_6U 2, XT2_4U 3, XL2_6U 4 and XS_5U 5.
        /// </summary>
        [StringValue("Unknown")]        Unknown = 1,
        [StringValue("XT2-6U")]         XT2_6U,
        [StringValue("XT2-4U")]         XT2_4U,
        [StringValue("XL2-6U")]         XL2_6U,
        [StringValue("XS-5U")]          XS_5U
    };

    internal enum VideoStd
    {
        [StringValue("Unknown")]        Unknown     = 1,
        [StringValue("PAL")]            PAL,
        [StringValue("NTSC")]           NTSC,
        [StringValue("NTSC-J")]         NTSCJ
    };

    /// <summary>
    /// Values are explicit and run from 1 to 13, then jump to 64 for BetaCodec, so values 14 to 63
    /// match no member.
    /// </summary>
    internal enum CodecType
    {
        [StringValue("Unknown")]        Unknown         = 1,
        [StringValue("MJPEG TORBETOR")]      MJPEG_TORBETOR       = 2,
        [StringValue("MJPEG StdProd")]  MJPEG_Std       = 3,
        [StringValue("MJPEG Proxy")]    MJPEG_Proxy     = 4,
        [StringValue("I-Field MPEG2")]  MPEG2_IField    = 5,
        [StringValue("I-Frame MPEG2")]  MPEG2_IFrame    = 6,
        [StringValue("IMX")]            IMX             = 7,
        [StringValue("Avid DNxHD Lo")]  Avid_DNxHD_Lo   = 8,
        [StringValue("Avid DNxHD Hi")]  Avid_DNxHD_Hi   = 9,
        [StringValue("Apple ProRes422(LT)")]     ProRes422      = 10,
        [StringValue("Apple ProRes422(HQ)")]  ProRes422_HQ   = 11,
        [StringValue("DVCPRO50")]       DVCPRO_50       = 12,
        [StringValue("DVCPRO HD")]      DVCPRO_HD       = 13,
        [StringValue("Beta Codec ")]    BetaCodec       = 64
    };

    internal enum CapacityStatus
    {
        [StringValue("Unknown")]        Unknown = 1,
        [StringValue("OK")]             OK,
        [StringValue("Warning")]        Warning,
        [StringValue("Full")]           Full
    };

    internal enum NetType
    {
        [StringValue("Unknown")]        Unknown     = 1,
        [StringValue("Client")]         Client,
        [StringValue("Server")]         Server,
        [StringValue("Master")]         Master
    };

    /// <summary>
    /// Off is 2, Relay540 3, NoRelay540 4 and NoRelay1485 5. The labels add the rate in
    /// parentheses.
    /// </summary>
    internal enum NetSpeed
    {
        [StringValue("Unknown")]           Unknown         = 1,
        [StringValue("Off")]               Off               , 
        [StringValue("Relay (540Mb/s)")]   Relay540        , 
        [StringValue("No Relay (540Mb/s)")]NoRelay540      , 
        [StringValue("No Relay (1485Mb/s)")]NoRelay1485     
    };

    /// <summary>
    /// Unlike the other enums here, members repeat the type name as a prefix; the values are 1 to
    /// 4.
    /// </summary>
    internal enum IoSignalType
    { 
        [StringValue("Unknown")]           IoSignalType_Unknown          = 1,
        [StringValue("Reference In")]      IoSignalType_ReferenceIn      = 2,
        [StringValue("Ltc In")]            IoSignalType_LtcIn            = 3,
        [StringValue("Sdti In/out")]       IoSignalType_SdtiInOut        = 4
    }

    internal enum IoSignalState
    { 
        [StringValue("Unknown")]           Unknown         = 1,
        [StringValue("Not Detected")]      NotDetected     = 2,
        [StringValue("Detected")]          Detected        = 3,
        [StringValue("Degraded")]          Degraded        = 4,
        [StringValue("Incorrect Format")]  IncorrectFormat = 5,
        [StringValue("Failure")]           Failure         = 6

    }

    internal enum NbLocalClipState
    {
        [StringValue("Unknown")]           Unknown         = 1,
        [StringValue("Ok")]                Ok,          
        [StringValue("Above threshold")]   AboveThreshold, 
        [StringValue("Full")]              Full             
    }

    /// <summary>
    /// Present is 2, Disconnected 3 and NotPresent 4.
    /// </summary>
    internal enum DskState
    {
        [StringValue("Unknown")]           Unknown         = 1,
        [StringValue("Present")]           Present,  
        [StringValue("Disconnected")]      Disconnected, 
        [StringValue("Not Present")]       NotPresent
    }

    /// <summary>
    /// Counting on from Unknown = 1, Hypermotion ends at 14.
    /// </summary>
    internal enum ControllerType
    {
        [StringValue("Unknown")]            Unknown     = 1,
        [StringValue("No Controller")]      NoController,
        [StringValue("TORBETORRemote")]          TORBETORRemote,
        [StringValue("AVSP")]               AVSP,
        [StringValue("Sony BVW-75")]        SonyBVW75,
        [StringValue("DD35")]               DD35,
        [StringValue("VDCP")]               VDCP,
        [StringValue("Odetics")]            Odetics,
        [StringValue("IPDP-Plus")]          IPDP,
        [StringValue("EditRec")]            EditRec,
        [StringValue("Odetics FK")]         OdeticsFK,
        [StringValue("VDCP FK")]            VDCP_FK,
        [StringValue("Touch Screen")]       TouchScreen,
        [StringValue("Hypermotion")]        Hypermotion
    }

    internal enum ControllerState
    {
        [StringValue("Unknown")]            Unknown = 1,
        [StringValue("Defined")]            Defined,
        [StringValue("Connected")]          Connected,
        [StringValue("Disconnected")]       Disconnected
    }

    internal enum DualLink3DMode
    {
        [StringValue("Unknown")]           Unknown   = 1,
        [StringValue("On")]                On,       
        [StringValue("Off")]               Off       
    }


    /// <summary>
    /// This is the only enum here that starts at 0, so its default value is Unknown. In the others
    /// the default, 0, matches no member.
    /// </summary>
    internal enum LogExtractionState
    {
        [StringValue("Unknown")]            Unknown     = 0,
        [StringValue("Ready")]              Ready,
        [StringValue("Busy")]               Busy
    }

    internal enum StrType
    {
        [StringValue("Unknown")]            Unknown     = 1,
        [StringValue("Internal")]           Internal,
        [StringValue("External")]           External
    }
}
