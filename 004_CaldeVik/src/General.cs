/*
 * Declares shared enums and plain data structs that carry status text, user actions, and
 * per-server parameters and progress between parts of the program; none of them hold any
 * behaviour.
 */
#region using declarations
using System.Collections;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ZenroLin.Host;
using CustomMessageBox;
#endregion


namespace CaldeVik {
    /// <summary>
    /// Only success is pinned to 0, so the failure values follow as 1 through 6 in declaration
    /// order, and reordering them changes their numbers.
    /// </summary>
    enum ExtractLogErrorStatus {
        success=0,
        NoResponseToSnmpPolling,
        LogFileExtractionOnServerFailure,
        UserAbort,
        ZipFileDownloadFailure,
        ZipFileRemovalFailure,
        logFilesCompressionFailure
    }

    struct EXTRACT_LOG_STATUS
    {
        public string Status1_s;
        public string Status2_s;
    }

    enum UserAction {
        UpdateTrapTarget = 0,
        RemoveEntry,
        AddLocalIpAdress
    };

    /// <summary>
    /// Because Param_X is a struct field, each result holds its own copy of the server reference
    /// and tab index it was given.
    /// </summary>
    struct BGWORKER_SRV_UPDATE_RESULT
    {
        public BGWORKER_SRV_UPDATE_PARAM Param_X;
        public ZenroLin.TorbetorCommon.HostErrorStatus UpdateStatus_e;
    };

    struct BGWORKER_SRV_UPDATE_PARAM
    {
        public IHost Server_O;
        public int SelectedTabIndex_i;
    };

    struct BGWORKER_PARAM
    {
        public ArrayList Servers_O;
        public System.Net.IPAddress IPAddress_O;
        public UserAction UserAction_e;
    };

    struct BGWORKER_PROGRESS
    {
        public IHost Server_O;
        public string pStatus_c;
        public bool Updated_b;
        public UserAction UserAction_e;
    };

    namespace TorbetorXServer {
        public enum ServerStatus { Empty, Updated, Timeout, Processing };
        public enum VersionStatus { Filled, Processing, RemoveFailed, Removed, LowerThan15 };
    }
}
