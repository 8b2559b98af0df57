namespace ZenroLin.TorbetorXserver
{
    internal class CHostInstall
    {
        public enum VersionStatus
        {
            /// <summary>
            /// Zero value, so it is also the default for an unassigned field.
            /// </summary>
            Unknown = 0,
            OK = 1,
        }

        public Host.IHost Host_O;
        public bool Skip_b;
        public VersionStatus VersionStatus_e;

        /// <summary>
        /// Keeps the given host without a null check; each new instance starts unskipped with
        /// Unknown status.
        /// </summary>
        public CHostInstall(Host.IHost _Host_O)
        {
            Host_O = _Host_O;
            Skip_b = false;
            VersionStatus_e = VersionStatus.Unknown;
        }
    }
}
