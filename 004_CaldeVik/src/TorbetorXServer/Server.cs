using System.Collections;
using System.Collections.Generic;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace CaldeVik.TorbetorXServer
{
    /// <summary>
    /// A server as listed by CDialogRemoveInstalledVersions: a thin wrapper over the IXServer
    /// version methods that keeps the selection and status shown in the grid.
    /// </summary>
    public class Server
    {
        private readonly IHost mHost_O;

        public Server(IHost _Host_O)
        {
            mHost_O = _Host_O;
            Status = ServerStatus.Empty;
            Versions = new Dictionary<string, Version>();
            CurrentVersion = null;
        }

        /// <summary>
        /// The dialog keys its servers by hostNameOrIpAddress and finds a row's server through
        /// this Id, so both must be the same.
        /// </summary>
        public string Id
        {
            get { return mHost_O.hostNameOrIpAddress; }
        }

        public bool Selected { get; set; }
        public bool NeedRefresh { get; set; }
        public ServerStatus Status { get; set; }

        /// <summary>
        /// Installed versions other than the running one, which cannot be removed.
        /// </summary>
        public Dictionary<string, Version> Versions { get; private set; }

        /// <summary>
        /// The running revision, null until a successful update or when the server reports none.
        /// </summary>
        public Version CurrentVersion { get; private set; }

        public HostErrorStatus UpdateInstalledVersionAndCurrentRevision(Hashtable _htParams)
        {
            HostErrorStatus status_e = mHost_O.TorbetorXServer_O.UpdateInstalledVersionAndCurrentRevision(_htParams);
            Status = (status_e == HostErrorStatus.Success) ? ServerStatus.Updated : ServerStatus.Timeout;
            if (status_e == HostErrorStatus.Success)
            {
                RefreshVersions();
            }
            NeedRefresh = true;
            return status_e;
        }

        public HostErrorStatus RemoveInstalledVersion(Hashtable _htParams, string _VersionName_s)
        {
            HostErrorStatus status_e = mHost_O.TorbetorXServer_O.RemoveInstalledVersion(_htParams, _VersionName_s);
            Versions[_VersionName_s].Status = (status_e == HostErrorStatus.Success) ? VersionStatus.Removed : VersionStatus.RemoveFailed;
            NeedRefresh = true;
            return status_e;
        }

        /// <summary>
        /// Rebuilds the lists from the versions last read from the server. Selections are cleared;
        /// a version whose removal failed keeps that status so the grid marks it.
        /// </summary>
        public void RefreshVersions()
        {
            uint currentRevision_U32 = mHost_O.TorbetorXServer_O.CurrentRevision;
            string current_s = (currentRevision_U32 == 0) ? null : currentRevision_U32.ToString();
            CurrentVersion = (current_s == null) ? null : new Version(current_s, VersionStatus.Filled);

            Dictionary<string, Version> versions_O = new Dictionary<string, Version>();
            foreach (string name_s in mHost_O.TorbetorXServer_O.InstalledVersions_O)
            {
                uint revision_U32;
                if (versions_O.ContainsKey(name_s)
                    || (current_s != null && uint.TryParse(name_s, out revision_U32) && revision_U32 == currentRevision_U32))
                {
                    continue;
                }
                // Versions before 15 are counted as DOS versions by the installer.
                int nbDos_i, nbLinux_i;
                CServerInstaller.GetNbOfInstalledVersions(new List<string> { name_s }, out nbDos_i, out nbLinux_i);
                VersionStatus status_e = (nbDos_i > 0) ? VersionStatus.LowerThan15 : VersionStatus.Filled;
                if (Versions.ContainsKey(name_s) && Versions[name_s].Status == VersionStatus.RemoveFailed)
                {
                    status_e = VersionStatus.RemoveFailed;
                }
                versions_O.Add(name_s, new Version(name_s, status_e));
            }
            Versions = versions_O;
            NeedRefresh = true;
        }
    }
}
