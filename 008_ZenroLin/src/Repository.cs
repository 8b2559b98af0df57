/*
 * Central list of the program's folders as static properties. Init stores the startup folder, from
 * which the old-layout folders are derived, and most of those getters create nothing. The current
 * folders live under the roaming application data folder or under a fixed logs root, and their
 * getters create the folder whenever it is missing, so reading a path can write to disk. Before
 * Init the startup path is empty and old-layout paths come out relative, such as "Mibs".
 */
using System;
using System.IO;

namespace ZenroLin
{
    public class Repository
    {
        public static void Init(string _ApplicationStartupPath)
        {
            mApplicationStartupPath = _ApplicationStartupPath;
        }

        #region Directories
        public static string DeprecatedMibsDirectory
        {
            get
            {
                return Path.Combine(mApplicationStartupPath, "Mibs");
            }
        }
        
        public static string MibsDirectory
        {
            get
            {
                // Reading ApplicationData first creates the parent folder if needed, then this
                // getter creates its own.
                string directoryPath = Path.Combine(ApplicationData, "Mibs");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        /// <summary>
        /// Unlike the other startup-folder paths, this one is created when missing, so without Init
        /// it is created relative to the working directory.
        /// </summary>
        public static string InstallCfgDirectory
        {
            get
            {
                string directoryPath = Path.Combine(mApplicationStartupPath, "Install");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        private static string ApplicationData
        {
            get
            {
                // CreateDirectory also creates the intermediate vendor folder, so one call builds
                // the whole chain under the roaming folder.
                string directoryPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torbetor Broadcast Equipment"), "XNetMonitor");

                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string InstallDirectory
        {
            get
            {
                string directoryPath = Path.Combine(ApplicationData, "XServerInstall");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string DeprecatedConfigDirectory
        {
            get
            {
                return Path.Combine(mApplicationStartupPath, "Configuration");
            }
        }

        public static string ConfigDirectory
        {
            get
            {
                string directoryPath = Path.Combine(ApplicationData, "Configuration");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string ModulesDirectory
        {
            get
            {
                string directoryPath = Path.Combine(ApplicationData, "Modules");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string DeprecatedModulesDirectory
        {
            get
            {
                return Path.Combine(mApplicationStartupPath, "Modules");
            }
        }

        public static string DataBaseDirectory
        {
            get
            {
                // This folder is a fixed absolute path and does not depend on the user profile or
                // on Init. Elsewhere than on Windows the separators become '/' (a path relative to
                // the working directory), as Mono creates folders with backslashes in their names.
                string directoryPath = "C:\\TORBETORLogs\\XNet Monitor\\Alerts database".Replace('\\', Path.DirectorySeparatorChar);

                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }

                return directoryPath;
            }
        }

        public static string DeprecatedDataBaseDirectory
        {
            get
            {
                return Path.Combine(mApplicationStartupPath, "DataBase");
            }
        }

        public static string XNetMonitorLogsDirectory
        {
            get
            {
                // Same fixed root and the same separator conversion as DataBaseDirectory; the
                // SNMP, installation and server-log folders are built under it.
                string directoryPath = "C:\\TORBETORLogs\\XNet Monitor".Replace('\\', Path.DirectorySeparatorChar);
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string SNMPLogsDirectory
        {
            get
            {
                // Reading XNetMonitorLogsDirectory creates the parent first, so this getter only
                // ever adds the last level.
                string directoryPath = Path.Combine(XNetMonitorLogsDirectory, "SNMP");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string InstallationLogsDirectory
        {
            get
            {
                string directoryPath = Path.Combine(XNetMonitorLogsDirectory, "Installation");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        public static string DeprecatedXtServerLogsDefaultDirectory
        {
            get
            {
                return Path.Combine(mApplicationStartupPath, "Downloaded logs");
            }
        }

        public static string XtServerLogsDefaultDirectory
        {
            get
            {
                string directoryPath = Path.Combine(XNetMonitorLogsDirectory, "XT Server logs");
                if (Directory.Exists(directoryPath) == false)
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return directoryPath;
            }
        }

        #endregion  //Directories

        /// <summary>
        /// Empty until Init runs; each startup-folder path is combined from this value.
        /// </summary>
        private static string mApplicationStartupPath = string.Empty;
    }
}
