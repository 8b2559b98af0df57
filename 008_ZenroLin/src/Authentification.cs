using System;
using System.IO;
using System.Runtime.InteropServices;

namespace CNetworkTools
{
    /// <summary>
    /// Connects to a Windows share (\\host\share) with a user and password, so that its files can
    /// then be read through the share's path.
    /// </summary>
    public class Authentification
    {
        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2(ref NETRESOURCE _NetResource_X, string _Passwd_s, string _User_s, int _Flags_i);

        /// <summary>
        /// True when the share can be used. WNet exists only on Windows; elsewhere a share is
        /// reached through a mount, so it is accepted when its path can be read and the user and
        /// password are not used.
        /// </summary>
        public bool Authentify(string _Unc_s, string _User_s, string _Passwd_s)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return Directory.Exists(_Unc_s.Replace('\\', '/'));
            }

            NETRESOURCE netResource_X = new NETRESOURCE();
            netResource_X.dwType = NETRESOURCE.Type.RESOURCETYPE_DISK;
            netResource_X.lpRemoteName = _Unc_s;
            // 0 is NO_ERROR; a wrong user or password gives an error code and false.
            return WNetAddConnection2(ref netResource_X, _Passwd_s, _User_s, 0) == 0;
        }
    }
}
