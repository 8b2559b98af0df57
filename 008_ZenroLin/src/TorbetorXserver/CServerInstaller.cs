using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using ZenroLin.TorbetorCommon;
using ZenroLin.Host;

namespace ZenroLin.TorbetorXserver
{
	/// <summary>
	/// Result of Install, returned as an int: 0 is success (the caller tests for 0).
	/// </summary>
	public enum ExitCode
	{
		Success = 0,
		UserCancel,
		WrongStatus,
		FileFormatError,
		InstalledSuccess
	}

	/// <summary>
	/// Disk number asked for the free space: the UCD-MIB dskTable index from agent 2.30 on;
	/// older agents only know disk 1.
	/// </summary>
	public enum SmbLocal
	{
		DosFolder = 1,
		PackagesFolder = 2
	}

	// ! HARDCODED MAXMIMUM NUMBER OF MULTICAM VERSIONS !
	// It is possible to store 5 "1xxxxx" XNet Monitor Multicam versions in the flash of Nucleus
	// Vela and Dolphin Xservers.
	// PlayBox Neo and all Linux servers are able to store about 10 "15xxxxx" versions
	//--------------------------------------------------------------------------------------------------
	public class CServerInstaller
	{
		public const int MaxNumberOfDosVersions_S32 = 5;
		/// <summary>
		/// A Linux-capable server can hold twice the DOS limit: 2 × 5 = 10 versions.
		/// </summary>
		public const int MaxNumberOfDosAndLinuxVersions_S32 = 2 * MaxNumberOfDosVersions_S32;
		public const int MinFreeDiskSpaceWithWinCeVersion_S32 = 500;
		/// <summary>
		/// The minimum is in MB and is compared against KB after multiplying by 1024. Example: 4 ×
		/// 512 = 2048 MB requires 2097152 KB free.
		/// </summary>
		public const int MinFreeDiskSpaceWithLinuxVersion_S32 = 4 * 512;

		private IHostMgr m_XNetMgr_O;

		private EventWaitHandle m_RetryEvent = null;
		private EventWaitHandle m_SkipEvent = null;
		private EventWaitHandle m_AbortEvent = null;
		private string m_LogFileName_s;

		BackgroundWorker m_BgWorker_O = null;
		DoWorkEventArgs m_DoWorkEventArgs_O = null;

		/// <summary>
		/// The numeric values 0, 1, 2 are relied on by WaitUserAction, which casts the WaitAny
		/// index to this enum. Keep the order aligned with the handle array there.
		/// </summary>
		private enum UserAction
		{
			Retry,
			Skip,
			Abort
		}

		public CServerInstaller( IHostMgr _XNetMgr_O )
		{
			m_XNetMgr_O = _XNetMgr_O;
			m_RetryEvent = m_SkipEvent = m_AbortEvent = null;
			m_BgWorker_O = null;
			m_DoWorkEventArgs_O = null;
			m_LogFileName_s = "";
		}
		public BackgroundWorker BgWorker
		{
			set { m_BgWorker_O = value; }
		}
		public DoWorkEventArgs DoWorkEventArgs
		{
			set { m_DoWorkEventArgs_O = value; }
		}
		public EventWaitHandle RetryEvent
		{
			set { m_RetryEvent = value; }
		}
		public EventWaitHandle SkipEvent
		{
			set { m_SkipEvent = value; }
		}
		public EventWaitHandle AbortEvent
		{
			set { m_AbortEvent = value; }
		}

		/// <summary>
		/// Read the template bash file and copy all lines in the final bash. If the Multicam version must be activated, replace the place_holder with the version
		/// </summary>
		/// <param name="VersionName_s"></param>
		/// <returns></returns>
		private bool UpdatePrebootFile(string VersionName_s)
		{
			string PrebootFileName = Path.Combine(Repository.InstallDirectory, "preboot.bat");
			ToLogFile("Create " + PrebootFileName + " with version tag " + VersionName_s );

			StreamReader pre_DataIn = null;
			StreamWriter pre_DataOut = null;
			bool TagFound = false;

			try
			{
				// The template must contain "version_tag". Every occurrence is replaced, and a
				// template without it makes this method return false, which stops the install.
				pre_DataIn = new StreamReader ( Path.Combine(Repository.InstallCfgDirectory, "preboot_tpl.bat"));
				// The file is overwritten each run. Any exception returns false, even if some
				// lines were already written.
				pre_DataOut = new StreamWriter ( PrebootFileName, false); 
				pre_DataOut.AutoFlush = true;
				string currentLine = pre_DataIn.ReadLine ( ) ;

				while ( currentLine != null )
				{
					if ( currentLine.Contains ("version_tag") )
					{
						currentLine = currentLine.Replace ( "version_tag" , VersionName_s) ;
						TagFound = true;
					}
					pre_DataOut.WriteLine ( currentLine ) ;
					currentLine = pre_DataIn.ReadLine ( ) ;
				}
			}
			catch ( System.Exception exc) // Could not write the file.
			{
				ToLogFile ("Error while creating preboot.bat file:  " + exc);
				TagFound = false; ;
			}
			finally
			{
				if (pre_DataIn != null)
				{
					pre_DataIn.Close();
					pre_DataIn.Dispose();
				}
				if (pre_DataOut != null)
				{
					pre_DataOut.Close();
					pre_DataOut.Dispose();
				}
			}

			return TagFound;
		}
		/// <summary>
		/// Checks whether the host can be reached by ping
		/// </summary>
		/// <param name="_Progress_X"></param>
		/// <param name="_PercentComplete"></param>
		/// <param name="_HostInstall_O"></param>
		/// <returns></returns>
		bool CheckHostIcmpPing ( INSTALL_PROGRESS _Progress_X, int _PercentComplete, CHostInstall _HostInstall_O )
		{
			uint ICMPTimeout = (uint)m_XNetMgr_O.GetSettings()[ AppSettings.Key_ICMPPollingTimeOutInMilliSec_s];
			IHost Host_O = _HostInstall_O.Host_O;
			System.Net.NetworkInformation.IPStatus Status = System.Net.NetworkInformation.IPStatus.Unknown;

			do
			{
				Status = CUtility.S_ICMPPing  (Host_O.hostNameOrIpAddress , ICMPTimeout);
				// A status of 0 is IPStatus.Success. Retry pings again, and Skip marks the host so
				// later steps leave it out.
				if ( Status != 0 ) 
				{
					_Progress_X.pStatus_c = "no response to ICMP polling";
					ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
					// report progress
					_Progress_X.ProgressStatus_e = ProgressStatus.ICMPError;
					ReportProgress(_PercentComplete, _Progress_X);
					UserAction Action = WaitUserAction();
					if ( Action == UserAction.Abort)
					{
						return false;
					}
					else if ( Action == UserAction.Skip)
					{
						_HostInstall_O.Skip_b = true;
						break;
					}
				}
			}
			while ( Status != 0 );
			return true;
		}
		/// <summary>
		/// Updates the requested host. The result is stored in the TorbetorXServer_O object
		/// </summary>
		/// <param name="_Progress_X"></param>
		/// <param name="_PercentComplete"></param>
		/// <param name="_HostInstall_O"></param>
		/// <param name="_HostErrorStatus_e"></param>
		/// <returns></returns>
		bool UpdateHost ( INSTALL_PROGRESS _Progress_X, int _PercentComplete, CHostInstall _HostInstall_O, ref HostErrorStatus _HostErrorStatus_e  )
		{
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			IHost Host_O = _HostInstall_O.Host_O;
			
			do
			{
				_HostErrorStatus_e = Host_O.Update (Settings);
				if ( _HostErrorStatus_e != HostErrorStatus.Success ) 
				{
					_Progress_X.pStatus_c = "no response to SNMP polling";
					ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
					// report progress
					_Progress_X.ProgressStatus_e = ProgressStatus.SNMPError;
					ReportProgress(_PercentComplete, _Progress_X);
					UserAction Action = WaitUserAction();
					if ( Action == UserAction.Abort)
					{
						return false;
					}
					else if ( Action == UserAction.Skip)
					{
						_HostInstall_O.Skip_b = true;
						break;
					}
				}
			}
			while ( _HostErrorStatus_e != HostErrorStatus.Success );
			return true;
		}
		/// <summary>
		/// Check that the server has sufficient free RAM to install and then start the requested version. Details :
		/// 01. : For >=256 MB installed RAM, it is always possible to install any version of Multicam >=12.xx, including >=15.xx. 
		///          However there is not always enough memory to START a given version. That is why in the following we will refer
		///          only to memory needed to START a version
		/// 02. : For 128 MB installed RAM, it is impossible to install or start any version of Multicam >=15.xx, due to slow boot time with a FAT formatted CF. 
		///          However it is possible to install and start Multicam versions 12.xx and 13.xx
		/// 03. : For <=64 MB installed RAM, it is impossible to install or start any version of Multicam. There is simply not enough memory
		/// 04. For >=256 MB installed RAM, it is always possible to install any version of Multicam >=12.xx, including >=15.xx. 
		///          However there is not always enough memory to START a given version. That is why in the following we will refer
		///          only to memory needed to START a version
		/// 05. : For 128 MB installed RAM, it is impossible to install or start any version of Multicam >=15.xx, due to slow boot time with a FAT formatted CF. 
		///          However it is possible to install and start Multicam versions 12.xx and 13.xx
		/// 06. : For <=64 MB installed RAM, it is impossible to install or start any version of Multicam. There is simply not enough memory
		/// 07. : Max memory installable is 1024
		/// 08. : The Multicam version installable should be shown in the combo box, and this depends on the memory installed
		///          On 128 MB, only 12.xx and 13.xx should be installable. 1xxxxx should not be installable at all
		/// 
		/// In order to know the installed RAM, the only way, without ExtensionAgent, is to download the INFO.INI and read
		/// the value of the variable "ExtendedMemory", and to know the version being installed, extract the tar.gz and read the 
		/// file "version.x" which contains the number in hexadecimal of the next version.
		/// "ExtendedMemory" gives the actually installed RAM. However there is a subtlety. It has been observed that Xnet does not show the installed RAM, because it 
		/// might interpret any value in "Mb" as if it was in kb. To circumvent this problem, it is sufficient to never interpret "ExtendedMemory" as a RAM size
		/// in MB, and to directly use it as if it was in kB. ExtensionAgent has been watching "ExtendedMemory" since 10/2005 and never got a value in MB, but instead
		/// directly in Kb
		/// 
		/// However to be able to know which version is installed, it would be necessary to extract (unzip or gunzip) the version on the local PC, which is time
		/// consuming. Instead it is possible to extract a few letters hidden in the version string. It seems to have been a common practise in TORBETOR to have in the loaded
		/// version string a number which could give the version major (12, 13, 15 and others) but also sometimes additional info. 
		/// </summary>
		/// 
		/// 
		/// <param name="_Progress_X"></param>
		/// <param name="_PercentComplete"></param>
		/// <param name="_HostInstall_O"></param>
		/// <param name="_IsLinuxVersion"></param>
		/// <param name="_VersionName"></param>
		/// <param name="_HostErrorStatus_e"></param>
		/// <returns></returns>
		bool CheckHostRam ( INSTALL_PROGRESS _Progress_X, int _PercentComplete, CHostInstall _HostInstall_O, bool _IsLinuxVersion, string _VersionName, ref HostErrorStatus _HostErrorStatus_e )
		{
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			IHost Host_O = _HostInstall_O.Host_O;
			// Polling is reset so that UpdateHost below reflects fresh data for the checks that
			// follow.
			Host_O.ResetPolling();
			do
			{
				if (!UpdateHost (_Progress_X, _PercentComplete, _HostInstall_O, ref _HostErrorStatus_e))
				{
					return false;
				}
				if (_HostInstall_O.Skip_b)
				{
					break;
				}

				if ( Host_O.TorbetorXServer_O == null )
				{
					ToLogFile("Host_O.TorbetorXServer_O == null => Installation skipped");
					_HostInstall_O.Skip_b = true;
					break;
				}

				if (Host_O.TorbetorXServer_O.AgentSoftRev_X.Status_e != AgentSoftRevStatus.OK)
				{
					_Progress_X.pStatus_c = "agent software revision "+ Host_O.TorbetorXServer_O.AgentSoftRev_X.Revision_s + " not compatible with this version of XNet Monitor.\n";
					_Progress_X.pStatus_c+= "Installation will be skipped for " + _Progress_X.pServerName_c;
					_Progress_X.ProgressStatus_e = ProgressStatus.BadAgentVersion;
					ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
					ReportProgress(_PercentComplete, _Progress_X);
					// The answer is ignored, so the operator only acknowledges. The host is always
					// skipped because the agent is incompatible.
					WaitUserAction();
					_HostInstall_O.Skip_b = true;
					break;
				}
				
				// A Linux version can only be installed on a server running Linux
				if (Host_O.OperatingSystem_e != Host.OperatingSystem.LinuX && _IsLinuxVersion )
				{
					_Progress_X.pStatus_c = "Cannot install a Multicam >= 15 from Multicam <15. Reboot Multicam and choose Multicam >= 15 in the boot menu";
					ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
					_Progress_X.ProgressStatus_e = ProgressStatus.InvalidOsVersion;
					// report progress
					ReportProgress(_PercentComplete, _Progress_X);
					// Retry repeats the whole loop, including the UpdateHost poll, before the OS
					// check runs again.
					UserAction Action = WaitUserAction();
					if ( Action == UserAction.Abort)
					{
						return false;
					}
					else if ( Action == UserAction.Skip)
					{
						_HostInstall_O.Skip_b = true;
						break;
					}
				}
				// The RAM check applies only to non-Linux packages whose parsed major is 12 or
				// more. Other packages pass straight through.
				int Major_i = 0;
				if ( !_IsLinuxVersion
					 && ParseMulticamVersion(_VersionName, out Major_i )
					 && Major_i >= 12) 
				{
					if (Host_O.TorbetorXServer_O.UpdateRamCapacity(Settings) == HostErrorStatus.Success)
					{
						UInt32 val = Host_O.TorbetorXServer_O.SrvSystemInfo_X.OsRamCapacity_U32;
						ToLogFile(Host_O.hostNameOrIpAddress + ", RAM capacity from SNMP: " + val.ToString());
						// Below 256 MB by SNMP, the operator can only acknowledge, and the host is
						// always skipped. The INI fallback below only warns.
						if ( val < 256) // <256: refuse: 01.,02.,03.
						{
							_Progress_X.pStatus_c = "Not enough memory to install or start this Multicam version. Please contact your TORBETOR regional office. ";
							_Progress_X.ProgressStatus_e = ProgressStatus.NotEnoughPhysicalMemory;
							ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
							// report progress
							ReportProgress(_PercentComplete, _Progress_X);
							WaitUserAction();
							_HostInstall_O.Skip_b = true;
							break;
						}
					}
					else
					{
						// RAM capacity not available by SNMP: read it from the INFO.INI file of the server
						string InfoFile = "INFO.INI";
						string InfoFullFile = Path.Combine(Repository.InstallDirectory, InfoFile);
						if (File.Exists(InfoFullFile))
						{
							// The old copy is deleted so that a failed download cannot leave a
							// stale INFO.INI from another server to be parsed.
							File.Delete(InfoFullFile);
						}
						string UrlString = CTorbetorXsrvProperty.S_GetFtpCredentials(false, Host_O.hostNameOrIpAddress, false) + "//C/" + InfoFile;
						string DownloadMessage = string.Empty;
						uint ActualRamSize_U32 = 0;
						if (CFTP.Download(UrlString, Repository.InstallDirectory, ref DownloadMessage))
						{
							ReadRamCapacityFromFile(InfoFullFile, out ActualRamSize_U32);
						}
						else
						{
							ToLogFile(Host_O.hostNameOrIpAddress + ", downloading INFO.INI failed => continue installation");
						}

						// A value of 0 means the RAM size is unknown, so no warning is shown. The
						// operator's Retry or Skip both continue; only Abort stops.
						if ( ActualRamSize_U32 >0 && ActualRamSize_U32 < 256 )
						{
							_Progress_X.pStatus_c = "The server might not have enough memory to install or start this Multicam version.\n" +
								" If you are sure that the server has enough memory or if the server hardware has already been upgraded, \nyou can continue the installation. Otherwise contact your TORBETOR regional office.";
							_Progress_X.ProgressStatus_e = ProgressStatus.PhysicalMemoryWarning;
							ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
							// report progress
							ReportProgress(_PercentComplete, _Progress_X);
							UserAction Action = WaitUserAction();
							if ( Action == UserAction.Abort)
							{
								return false;
							}
						}
					}
				}
			}
			while ( _HostErrorStatus_e != HostErrorStatus.Success );
			return true;
		}
		/// <summary>
		/// Checks if there is enough disk space to install the requested version
		/// </summary>
		/// <param name="_Progress_X"></param>
		/// <param name="_PercentComplete"></param>
		/// <param name="_HostInstall_O"></param>
		/// <param name="_IsLinuxVersion"></param>
		/// <param name="_VersionName"></param>
		/// <param name="_HostErrorStatus_e"></param>
		/// <returns></returns>
		bool CheckHostDiskSpace ( INSTALL_PROGRESS _Progress_X, int _PercentComplete, CHostInstall _HostInstall_O, bool _IsLinuxVersion, string _VersionName, ref HostErrorStatus _HostErrorStatus_e  )
		{
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			IHost Host_O = _HostInstall_O.Host_O;
			bool _FreeSpaceOk_B = false;
			do
			{
				UInt32 FreeSpaceInKB_u32 = 0;
                if (_IsLinuxVersion)
                {
                    _HostErrorStatus_e = Host_O.TorbetorXServer_O.GetHddFreeKBytes(Settings, (int)SmbLocal.PackagesFolder, ref FreeSpaceInKB_u32);
                }
                else
                {
                    _HostErrorStatus_e = Host_O.TorbetorXServer_O.GetHddFreeKBytes(Settings, (int)SmbLocal.DosFolder, ref FreeSpaceInKB_u32);
                }
                // If the server does not expose the free space object, the check passes without
                // any space test.
                if (_HostErrorStatus_e == HostErrorStatus.SnmpObjectNotAvailable)
				{
					// This is the case of a legacy server, and it can be installed
					_FreeSpaceOk_B = true;
				}
				else if ( _HostErrorStatus_e != HostErrorStatus.Success ) 
				{
					_Progress_X.pStatus_c = "no response to SNMP polling";
					ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
					// report progress
					_Progress_X.ProgressStatus_e = ProgressStatus.SNMPError;
					ReportProgress(_PercentComplete, _Progress_X);
					UserAction Action = WaitUserAction();
					if ( Action == UserAction.Abort)
					{
						return false;
					}
					else if ( Action == UserAction.Skip)
					{
						_HostInstall_O.Skip_b = true;
						break;
					}
				}
				else
				{
					if ( Host_O.TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Faulty ) 
					{
						_Progress_X.pStatus_c = "status is faulty. Problem may occur during installation.";
						ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
						_Progress_X.ProgressStatus_e = ProgressStatus.ServerIsInFaultyState;
						// report progress
						ReportProgress(_PercentComplete, _Progress_X);
						UserAction Action = WaitUserAction();
						if ( Action == UserAction.Abort)
						{
							return false;
						}
						else if ( Action == UserAction.Skip)
						{
							// On a faulty server, Skip means "ignore the fault and continue"
							// rather than "skip this host". The host stays in the install list.
							// Retry polls again.
							ToLogFile(_Progress_X.pServerName_c + ": continue installation");
							_FreeSpaceOk_B = true;
						}
					}
					else
					{
						int MinFreeDiskSpace_s32 = _IsLinuxVersion ? MinFreeDiskSpaceWithLinuxVersion_S32 : MinFreeDiskSpaceWithWinCeVersion_S32;
						// FreeSpaceInKB_u32 is in KB, so the MB minimum is scaled by 1024.
						// Example: the WinCE minimum of 500 MB needs at least 512000 KB.
						if ( FreeSpaceInKB_u32 >= (1024 * MinFreeDiskSpace_s32) )
						{
							_FreeSpaceOk_B = true;
							_Progress_X.pStatus_c = (FreeSpaceInKB_u32 / 1024) + " MB free disk space on the Mtpc board => OK.";
							ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
							// report progress
							_Progress_X.ProgressStatus_e = ProgressStatus.OK;
							ReportProgress(_PercentComplete, _Progress_X);
						}
						else
						{
							_Progress_X.pStatus_c = "at least " + MinFreeDiskSpace_s32 + " MB free disk space is required " +
								"\non the Mtpc board (" + ( FreeSpaceInKB_u32 / 1024) + " MB available).";
							ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
							_Progress_X.ProgressStatus_e = ProgressStatus.NotEnoughFreeDiskSpace;
							// report progress
							ReportProgress(_PercentComplete, _Progress_X);
							UserAction Action = WaitUserAction();
							if ( Action == UserAction.Abort)
							{
								return false;
							}
							else if ( Action == UserAction.Skip)
							{
								_HostInstall_O.Skip_b = true;
								break;
							}
						}
					}
				}
			}
			while ( !_FreeSpaceOk_B );
			return true;
		}
		/// <summary>
		/// Checks the state of all servers and sends the halt command
		/// </summary>
		/// <param name="_Progress_X"></param>
		/// <param name="_HostList_O"></param>
		/// <param name="_IsLinuxVersion"></param>
		/// <param name="_VersionName"></param>
		/// <param name="_HostErrorStatus_e"></param>
		/// <returns></returns>
		bool CheckAndStopAllHosts ( INSTALL_PROGRESS _Progress_X, ArrayList _HostList_O, bool _IsLinuxVersion, string _VersionName, ref HostErrorStatus _HostErrorStatus_e )
		{
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			ToLogFile("Halt all servers" );
			for (int i = 0; i < _HostList_O.Count; i++)
			{
				// The first third of the overall progress (0–33) is spread over the hosts. Example
				// with 4 hosts: 8, 16, 24, 33.
				int PercentComplete_i = (int)( (float)(33 *(i+1) ) / _HostList_O.Count);
				CHostInstall HostInstall_O = (CHostInstall)_HostList_O[i];
				IHost Host_O = HostInstall_O.Host_O;
				_Progress_X.pServerName_c = Host_O.Name_s;
				_Progress_X.Server_O = Host_O;
				// Check ICMP polling
				if (!CheckHostIcmpPing (_Progress_X, PercentComplete_i, HostInstall_O))
				{
					return false;
				}
				if (CancellationPending())
				{
					Cancel();
					return false;
				}
				// Check RAM
				if (!CheckHostRam (_Progress_X, PercentComplete_i, HostInstall_O, _IsLinuxVersion, _VersionName, ref _HostErrorStatus_e))
				{
					return false;
				}
				if ( !HostInstall_O.Skip_b )
				{
					if (!CheckHostDiskSpace (_Progress_X, PercentComplete_i, HostInstall_O, _IsLinuxVersion, _VersionName, ref _HostErrorStatus_e))
					{
						return false;
					}
				}
				// _HostErrorStatus_e is shared across the loop. A host is halted only when its own
				// checks left Success and it was not skipped.
				if ( ( _HostErrorStatus_e == HostErrorStatus.Success ) && ( !HostInstall_O.Skip_b ) )
				{
					if ( Host_O.TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Running || 
						Host_O.TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.InMaintenance ||
						Host_O.TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Faulty )
					{
						Host_O.TorbetorXServer_O.Halt(Settings);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// waits until a host has switched to state halted
		/// </summary>
		/// <param name="_Progress_X"></param>
		/// <param name="_PercentComplete"></param>
		/// <param name="_HostInstall_O"></param>
		/// <param name="_HostErrorStatus_e"></param>
		/// <returns></returns>
		bool WaitHostHalted ( INSTALL_PROGRESS _Progress_X, int _PercentComplete, CHostInstall _HostInstall_O, ref HostErrorStatus _HostErrorStatus_e )
		{
			UInt32 replyCnt = 0;
			bool Halted_B = false;
			IHost Host_O = _HostInstall_O.Host_O;
			IXServer TorbetorXServer_O = Host_O.TorbetorXServer_O;
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			do
			{
				replyCnt++;
				if (CancellationPending())
				{
					Cancel();
					return false;
				}
				if (!UpdateHost (_Progress_X, _PercentComplete, _HostInstall_O, ref _HostErrorStatus_e))
				{
					return false;
				}
				if (CancellationPending())
				{
					Cancel();
					return false;
				}
				if ( _HostErrorStatus_e == HostErrorStatus.Success ) 
				{
					if ( TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Running || 
						TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Faulty ||
						( TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.InMaintenance && 
						TorbetorXServer_O.AgentSoftRev_X.Revision_s != "01.00.02" ) )
					{
						// wait for processes ending
						_Progress_X.pStatus_c = "waiting for applications to be stopped";
						ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
						// report progress
						_Progress_X.ProgressStatus_e = ProgressStatus.OK;
						ReportProgress(_PercentComplete, _Progress_X);
						// The do/while with count-- runs 16 passes, about 32 seconds, not 15.
						uint count = 15;	// 15 times x 2 sec = 30 sec
						do
						{
							// Halt is sent on the first pass, and again whenever the server has
							// fallen back to InMaintenance. This covers servers that ignore the
							// first command.
							if ((count == 15) || (TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.InMaintenance))
							{
								Host_O.TorbetorXServer_O.Halt(Settings);
							}
							System.Threading.Thread.Sleep(2000);
							if (CancellationPending())
							{
								Cancel();
								return false;
							}
							if (!UpdateHost (_Progress_X, _PercentComplete, _HostInstall_O, ref _HostErrorStatus_e))
							{
								return false;
							}
							if ( _HostErrorStatus_e != HostErrorStatus.Success ||
								TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Halted )
							{
								break;
							}
						}
						while ( count-- > 0 );
					}
					else if ( TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Initializing)
					{
						// wait for initializing to end
						if ( replyCnt == 1 )
						{
							_Progress_X.pStatus_c = "wait until server is initialized";
							ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
							// report progress
							_Progress_X.ProgressStatus_e = ProgressStatus.OK;
							ReportProgress(_PercentComplete, _Progress_X);
							// Halt is sent only on the first pass that sees Initializing. Later
							// passes just wait 2 seconds and poll again.
							Host_O.TorbetorXServer_O.Halt(Settings);
						}
						System.Threading.Thread.Sleep(2000);
					}
				}
				Halted_B = TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.Halted;
				if ( !Halted_B && TorbetorXServer_O.AgentSoftRev_X.Revision_s == "01.00.02" )
				{
					Halted_B = TorbetorXServer_O.PrdtState_e == TorbetorPrdtState.InMaintenance;
				}
			}
			while ( ( !_HostInstall_O.Skip_b ) && ( !Halted_B ) );
			return true;
		}
		public static bool GetNbOfInstalledVersions ( List<string> versions, out int nbDosVersions, out int nbLinuxVersions )
		{
			int major = 0;
			nbDosVersions = nbLinuxVersions = 0;
			foreach (string s in versions)
			{
				ParseMulticamVersion (s, out major);
				// A major of 15 or more counts as Linux. Any other non-zero major counts as DOS.
				// Unparsable names produce 0 and are ignored. The method always returns true.
				if ( major >= 15 )
				{
					nbLinuxVersions++;
				}
				else if (major != 0 )
				{
					nbDosVersions++;
				}
			}
			return true;
		}

		bool InstallHostLinuxVersion ( INSTALL_PROGRESS _Progress_X, CHostInstall _HostInstall_O, string _VersionName_s, bool _IsLinuxVersion, ref HostErrorStatus _HostErrorStatus_e )
		{
			IHost Host_O = _HostInstall_O.Host_O;
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			string strStatus;
			// Despite its name, this holds the package extension: .tar.gz for Linux packages, .zip
			// otherwise.
			string duration = _IsLinuxVersion ? ".tar.gz" : ".zip";
			string cmd = "InstallPingu /mnt/SYS/Packages/" + _VersionName_s + duration;
			_HostErrorStatus_e = Host_O.TorbetorXServer_O.InstallLinuxVersion (Settings, cmd, out strStatus );
			if ( _HostErrorStatus_e == HostErrorStatus.Success ) 
			{
				// display install finished status
				_Progress_X.pStatus_c = "Wait end of server deployment ...";
				_Progress_X.ProgressInPercentage_b = false;
				_Progress_X.ProgressInStatus_B = false;
				_Progress_X.PercentComplete_i = 0; 
				_Progress_X.pServerName_c = "";
				_Progress_X.ProgressStatus_e = ProgressStatus.OK;
				ReportProgress(66, _Progress_X);
				ToLogFile(_Progress_X.pStatus_c);
				int count = 0;
				int TIMEOUT = ( 60 * 3);
				do 
				{
					// An empty command polls the status of the running InstallPingu instead of
					// starting it again.
					_HostErrorStatus_e = Host_O.TorbetorXServer_O.InstallLinuxVersion (Settings, "", out strStatus );
					if ( _HostErrorStatus_e == HostErrorStatus.SnmpRequestPending )
					{
						System.Threading.Thread.Sleep(1000);
						_Progress_X.ProgressInStatus_B = (count > 0);
						_Progress_X.pStatus_c = "Deployment running for " + count + " sec (max " + TIMEOUT + " sec)"; 
						ReportProgress(66, _Progress_X);
						if ( (count % 5) == 0)
						{
							ToLogFile(_Progress_X.pStatus_c);
						}
						if (CancellationPending())
						{
							Cancel();
							return false;
						}
					}
					if (_HostErrorStatus_e == HostErrorStatus.Success)
					{
						// The status is assumed bad until the reply parses. Only a leading integer
						// 0, before any ';', counts as success.
						_HostErrorStatus_e = HostErrorStatus.BadArgument;
						try
						{
							ToLogFile ("Parse status");
							int y = strStatus.IndexOf(';');
							if (y >= 0)
								strStatus = strStatus.Substring(0, y);
							int Status = System.Int32.Parse(strStatus);
							if (Status == 0)
								_HostErrorStatus_e = HostErrorStatus.Success;
							ToLogFile("Status is " + Status);
						}
						catch(System.Exception e)
						{
							ToLogFile(e.Message);
						}
					}
				}
				// The poll lasts up to 180 passes. The counter advances only while the result is
				// pending or an SNMP error, and the 1 second sleep happens only when pending. SNMP
				// errors therefore use up the budget without waiting.
				while ( ( _HostErrorStatus_e == HostErrorStatus.SnmpRequestPending || _HostErrorStatus_e == HostErrorStatus.SnmpError 
					)  && count++ < TIMEOUT ) ;
				_Progress_X.ProgressInStatus_B = false;
			}
			// This returns true even when deployment failed or timed out. The caller reads
			// _HostErrorStatus_e to tell the outcome.
			return true;
		}
		/// <summary>
		/// upload tarball/zip file to Mtpc board by FTP, install it and reboot the server
		/// </summary>
		/// <param name="_Progress_X"></param>
		/// <param name="_PercentComplete"></param>
		/// <param name="_HostInstall_O"></param>
		/// <param name="_IsLinuxVersion"></param>
		/// <param name="_VersionName_s"></param>
		/// <param name="_VersionFullFileName_s"></param>
		/// <param name="_HostErrorStatus_e"></param>
		/// <returns></returns>
		int UploadAndInstallHostVersion ( INSTALL_PROGRESS _Progress_X, int _PercentComplete, CHostInstall _HostInstall_O, bool _IsLinuxVersion, string _VersionName_s, string _VersionFullFileName_s, ref HostErrorStatus _HostErrorStatus_e )
		{
			bool SuccessStatus = true;
			bool HaltVersion = false;
			string FailedMessage = "";

			IHost Host_O = _HostInstall_O.Host_O;
			bool IsLinuxHost = Host_O.OperatingSystem_e == Host.OperatingSystem.LinuX;
			IXServer TorbetorXServer_O = Host_O.TorbetorXServer_O;
			Hashtable Settings = m_XNetMgr_O.GetSettings();
			string UrlString = CTorbetorXsrvProperty.S_GetFtpCredentials (IsLinuxHost, Host_O.hostNameOrIpAddress , false );
			
			do 
			{
				SuccessStatus = true;
				HaltVersion = false;

				FailedMessage = "";

				_Progress_X.ProgressInPercentage_b = false;
				_Progress_X.PercentComplete_i = 0; 
				_Progress_X.pStatus_c = FailedMessage;
				_Progress_X.ProgressStatus_e = ProgressStatus.OK;
				// update installed versions
				HostErrorStatus Status = TorbetorXServer_O.UpdateInstalledVersionAndCurrentRevision (Settings);
				
				int nbDosVersions = 0, nbLinuxVersions = 0;

				if ( Status != 0  || !GetNbOfInstalledVersions ( TorbetorXServer_O.InstalledVersions_O, out nbDosVersions, out nbLinuxVersions ) )
				{
					SuccessStatus = false;
					FailedMessage = "SNMP error getting installed Multicam versions";
				}
				else
				{
					if (CancellationPending())
					{
						SuccessStatus = false;
					}
					else
					{
						// check that there is less than 10/ 5 versions
						// 10 for Linux servers and 5 for DOS servers

						int MaxVersions = _IsLinuxVersion ? MaxNumberOfDosAndLinuxVersions_S32 : MaxNumberOfDosVersions_S32;
						// For a Linux package the limit applies to all installed versions
						// together, up to 10. For a DOS package only DOS versions count, up to 5.
						// Example: 4 DOS plus 6 Linux blocks a Linux install but still allows a
						// DOS install.
						if ( _IsLinuxVersion ? TorbetorXServer_O.InstalledVersions_O.Count >= MaxNumberOfDosAndLinuxVersions_S32 : (nbDosVersions  >= MaxNumberOfDosVersions_S32)  )
						{
							ToLogFile("The maximum number of installable versions has been reached");
							SuccessStatus = false;
							HaltVersion = true;
							FailedMessage = "The maximum number of installable versions has been reached" + 
								" (max " + MaxVersions + ")." + 
								" Remove one or more versions via the Maintenance\\Versions menu on the server.";
						}
						else
						{
							// upload tarball/zip file to Mtpc board
							// display uploading status
							_Progress_X.pStatus_c = "uploading version...";
							ReportProgress(_PercentComplete, _Progress_X);

							// upload file to Mtpc board
							Stream strmUpload = null;
							FileStream strmlocal = null;
							FtpWebResponse response = null;
							// Start by creating the VERSION directory if it doesnt exist
							if (!IsLinuxHost)
							{
								ToLogFile("FTP try create /C/VERSIONS/");
								FtpWebResponse response_Dir = null;
								try
								{
									// Creating the folder fails when it already exists, so any
									// error here is logged and the upload still goes ahead.
									FtpWebRequest request_Dir = (FtpWebRequest) WebRequest.Create (UrlString + "//C/VERSIONS/");
									request_Dir.Method = WebRequestMethods.Ftp.MakeDirectory;
									request_Dir.KeepAlive = false;
									request_Dir.Proxy = null;
									response_Dir = (FtpWebResponse) request_Dir.GetResponse ( );
								}
								catch (System.Exception ftp_excep)
								{
									// Intentionally do not fail
									ToLogFile (ftp_excep.Message);
								}
								finally
								{
									if ( response_Dir != null )
										response_Dir.Close ( ) ;
								}
								ToLogFile("Upload preboot.bat");
								try
								{
									FtpWebRequest request = (FtpWebRequest) WebRequest.Create(UrlString + "//C/preboot.bat");
									request.Method = WebRequestMethods.Ftp.UploadFile;
									request.Proxy = null;
									strmlocal = File.Open(Path.Combine(Repository.InstallDirectory, "preboot.bat"), FileMode.Open, FileAccess.Read, FileShare.Read);
									strmUpload = request.GetRequestStream(); 
									byte[] buffer = new byte[1024]; 

									// If cancellation stops the copy early, the upload is
									// aborted instead of completed. The check after the upload
									// then cancels.
									while (!CancellationPending())
									{
										// read tarball/zip file
										int bytesRead = strmlocal.Read(buffer,0,buffer.Length)  ; 
										if (bytesRead == 0) 
											break;
										// write tarball/zip file
										strmUpload.Write(buffer,0,bytesRead); 
									}
									if (CancellationPending())
									{
										request.Abort();
									}
									else
									{
										strmUpload.Close();
										response = (FtpWebResponse) request.GetResponse ( );
									}
								}
								catch (System.Exception ftp_excep)
								{
									ToLogFile (ftp_excep.Message);
									SuccessStatus = false;
									FailedMessage = ftp_excep.Message;
								}
								finally
								{
									if ( response != null )
									{
										response.Close ( ) ;
									}
									if ( strmlocal != null )
									{

										strmlocal.Close();
									}

									if ( strmUpload != null )
									{

										strmUpload.Close();
									}
								}
							}
							if ( SuccessStatus && !CancellationPending())
							{
								string RemoteFilePath = IsLinuxHost ? "/mnt/SYS/Packages/" : "//C/VERSIONS/";
								RemoteFilePath += _VersionName_s +  (_IsLinuxVersion ? ".tar.gz" : ".zip");
								ToLogFile("Upload version file " + _VersionFullFileName_s + " to " +Host_O.hostNameOrIpAddress + RemoteFilePath );
								strmUpload = null;
								strmlocal = null;
								response = null;
								try
								{
									FtpWebRequest request =null;
									// Create an FtpWebRequest object from the Uri provided

									request = (FtpWebRequest) WebRequest.Create(UrlString + RemoteFilePath);
									request.Method = WebRequestMethods.Ftp.UploadFile;
									request.Proxy = null;
									// Open File    
									strmlocal = File.Open(_VersionFullFileName_s, FileMode.Open, FileAccess.Read, FileShare.Read);
									strmUpload = request.GetRequestStream(); 
									long bytesTotal = strmlocal.Length; 
									byte[] buffer = new byte[1024]; 
									int bytesRead = 0;
									long bytesProgress = 0;
									_Progress_X.PercentComplete_i = 0; 
									while (!CancellationPending())
									{
										// read tarball/zip file
										bytesRead = strmlocal.Read(buffer,0,buffer.Length)  ; 
										if (bytesRead == 0) 
											break;

										// write tarball/zip file
										strmUpload.Write(buffer,0,bytesRead); 

										// calculate uploaded part in percentage
										bytesProgress += bytesRead;
										// bytesTotal is 0 for an empty file, and this division
										// would then throw. The catch below reports that as an
										// upload failure.
										int Percent_i = (int)((bytesProgress * 100) / bytesTotal );
										if( Percent_i != _Progress_X.PercentComplete_i)
										{
											_Progress_X.ProgressInPercentage_b = true;
											_Progress_X.PercentComplete_i = Percent_i; 
											_Progress_X.BytesTotal_S64 = bytesProgress;
											// report progress
											ReportProgress(_PercentComplete, _Progress_X);
											if ( (Percent_i % 5) == 0)
											{
												ToLogFile ( Percent_i + "% completed" );
											}
										}
									}
									if (CancellationPending())
									{
										request.Abort();
									}
									else
									{
										strmUpload.Close();
										response = (FtpWebResponse) request.GetResponse ( );
									}
								}
								catch (System.Exception ftp_excep)
								{
									ToLogFile (ftp_excep.Message);
									SuccessStatus = false;
									FailedMessage = ftp_excep.Message;
								}
								finally
								{
									if ( response != null )
									{
										response.Close ( ) ;
									}

									if ( strmlocal != null )
									{

										strmlocal.Close();
									}

									if ( strmUpload != null )
									{

										strmUpload.Close();
									}
								}
							}
						}
					}
				}
				if (CancellationPending())
				{
					Cancel();
					return (int)ExitCode.UserCancel;
				}
				// install linux version by SNMP command (InstallPingu)
				if (SuccessStatus && IsLinuxHost)
				{
					// Only Linux hosts need the explicit install command. For DOS hosts
					// preboot.bat, with the version tag, drives the install at reboot.
					if ( !InstallHostLinuxVersion( _Progress_X, _HostInstall_O, _VersionName_s, _IsLinuxVersion, ref _HostErrorStatus_e ) )
					{
						return (int)ExitCode.UserCancel;
					}
					if ( _HostErrorStatus_e != HostErrorStatus.Success ) 
					{
						// return wrong status
						return (int)ExitCode.WrongStatus;
					}
				}
					

				if (SuccessStatus)
				{
					// Reboot
					// display rebooting state
					_Progress_X.ProgressInPercentage_b = false;
					_Progress_X.pStatus_c = "reboot";
					ToLogFile(_Progress_X.pServerName_c + ": " + _Progress_X.pStatus_c);
					// report progress
					_Progress_X.ProgressStatus_e = ProgressStatus.OK;
					ReportProgress(_PercentComplete, _Progress_X);

					// it will display error if required versions are successfully installed but failure of rebooting
					if ((int)TorbetorXServer_O.Reboot(Settings) != 0)
					{
						SuccessStatus = false;
						FailedMessage = "reboot failed";
					}
				}

				// if sth wrong, user will decide what to do
				if (!SuccessStatus)
				{
					_Progress_X.ProgressInPercentage_b = false;
					_Progress_X.PercentComplete_i = 0; 
					_Progress_X.pStatus_c = FailedMessage;
					_Progress_X.ProgressStatus_e = HaltVersion ? ProgressStatus.tooManyVersions : ProgressStatus.VersionUploadError;
					// report progress
					ReportProgress(_PercentComplete, _Progress_X);

					UserAction Action = WaitUserAction();
					if ( Action == UserAction.Abort)
					{
						return (int)ExitCode.UserCancel;
					}
					else if ( Action == UserAction.Skip)
					{
						_HostInstall_O.Skip_b = true;
						break;
					}
				}
				if (CancellationPending())
				{
					Cancel();
					return (int)ExitCode.UserCancel;
				}
			}
			while ( ( !_HostInstall_O.Skip_b ) && ( ! SuccessStatus ) ) ;

			return (int)ExitCode.Success;
		}
		/// <summary>
		/// Runs the installation process. All hosts are halted and upgraded one by one and finally switched to prdtState ON
		/// </summary>
		/// <param name="_HostList_O"></param>
		/// <param name="_VersionFullFileName_s"></param>
		/// <returns></returns>
		public int Install ( ArrayList _HostList_O, string _VersionFullFileName_s )
		{
			ArrayList HostInstalls_O = new ArrayList();
			for (int i=0; i < _HostList_O.Count; i++)
			{
				HostInstalls_O.Add( new CHostInstall ( (IHost) _HostList_O[i] ) );
			}

			// get next log file name
			int FileNameIndex = 0;
			do
			{
				// A new numbered log is picked per run. Example: if Installation-1.log and
				// Installation-2.log exist, this run writes Installation-3.log.
				m_LogFileName_s = Path.Combine(Repository.InstallationLogsDirectory, "Installation-" + (++FileNameIndex) + ".log");
			}
			while ( File.Exists ( m_LogFileName_s ) );

			string VersionFullFileName_s = _VersionFullFileName_s;
			string VersionName_s = string.Empty;
			bool IsLinuxVersion_B = false;
			if (!CheckVersionFileFormat ( _VersionFullFileName_s, out VersionName_s, out IsLinuxVersion_B ))
			{
				ToLogFile("Invalid file format: " + VersionFullFileName_s );
				return (int)ExitCode.FileFormatError;
			}	   

			ToLogFile("Start Installation of Multicam version " + VersionName_s + " from file " + _VersionFullFileName_s);
			// update preboot.bat
			if (!IsLinuxVersion_B)
			{
				// preboot.bat is needed only for DOS packages, and is written once before any host
				// is touched. A failure here stops the whole run.
				if (!UpdatePrebootFile ( VersionName_s )) 
				{
					ToLogFile("preboot.bat file has not been created successfully.");
					return (int)ExitCode.FileFormatError;
				}
			}
			HostErrorStatus HostErrorStatus_e = HostErrorStatus.Unknown;
			INSTALL_PROGRESS Progress_X = new INSTALL_PROGRESS();
			Progress_X.PercentComplete_i = 0;
			Progress_X.ProgressInPercentage_b = false;
			Progress_X.pServerName_c = "";
			Progress_X.Server_O = null;
			Progress_X.ProgressStatus_e = ProgressStatus.OK;
			Progress_X.pStatus_c = "Start Installation of Multicam version " + VersionName_s;
			ReportProgress(0, Progress_X);

			if ( CheckAndStopAllHosts(Progress_X, HostInstalls_O, IsLinuxVersion_B, VersionName_s, ref HostErrorStatus_e) == false ) 
			{
				return (int)ExitCode.UserCancel;
			}

			Hashtable Settings = m_XNetMgr_O.GetSettings();
			int CountUpdates_i = 0;
			// Wait until all agents have been halted and upload the version to all servers
			for (int i = 0; i < HostInstalls_O.Count; i++)
			{
				CHostInstall HostInstall_O = (CHostInstall)HostInstalls_O[i];
				if ( !HostInstall_O.Skip_b )
				{
					IHost Host_O = HostInstall_O.Host_O;
					IXServer TorbetorXServer_O = Host_O.TorbetorXServer_O;
					Progress_X.PercentComplete_i = 0;
					Progress_X.ProgressInPercentage_b = false;
					Progress_X.pServerName_c = Host_O.Name_s;
					Progress_X.Server_O = Host_O;
					// The second third (33–66) is spread over the hosts in the same way.
					int PercentComplete_i = 33 + (int)( (float)(33 * (i+1) ) / (float)HostInstalls_O.Count);

					if ( WaitHostHalted ( Progress_X, PercentComplete_i, HostInstall_O, ref HostErrorStatus_e ) == false )
					{
						return (int)ExitCode.UserCancel;
					}
					// skipped by the user while waiting for the halt: nothing is uploaded to it
					if ( HostInstall_O.Skip_b )
					{
						continue;
					}
					if ( CancellationPending() )
					{
						Cancel();
						return (int)ExitCode.UserCancel;
					}
					int ExitCode_i = UploadAndInstallHostVersion ( Progress_X, PercentComplete_i , HostInstall_O, IsLinuxVersion_B, VersionName_s, VersionFullFileName_s, ref HostErrorStatus_e );
					if ( ExitCode_i != (int)ExitCode.Success )
					{
						return ExitCode_i;
					}
					if ( !HostInstall_O.Skip_b )
					{
						CountUpdates_i++;
					}
				}
			}
			int NumberAlwaysActive_i = 0;

			// send activate ON command to all servers
			if ( CountUpdates_i > 0)
			{
				Progress_X.ProgressInPercentage_b = false;
				Progress_X.PercentComplete_i = 0; 
				Progress_X.pServerName_c = "";
				Progress_X.pStatus_c = "Wait until all servers are upgraded...";
				ToLogFile( Progress_X.pStatus_c );
				Progress_X.ProgressStatus_e = ProgressStatus.OK;
				ReportProgress(66, Progress_X);
				// wait for activating the required version
				int TimeDelay_s32 = 20;
				while ( TimeDelay_s32-- > 0)
				{
					// This is a 500 ms sleep, because the disk space constant equals 500. Twenty
					// iterations give about 10 seconds before activation polling starts. Changing
					// MinFreeDiskSpaceWithWinCeVersion_S32 also changes this delay.
					System.Threading.Thread.Sleep( MinFreeDiskSpaceWithWinCeVersion_S32);

					if ( CancellationPending() )
					{
						Cancel();
						return (int)ExitCode.UserCancel;
					}
				}
				bool LoopActivation_B;
				do
				{
					LoopActivation_B = false;
					for (int i = 0; i < HostInstalls_O.Count; i++)
					{
						CHostInstall HostInstall_O = (CHostInstall)HostInstalls_O[i];
						IHost Host_O = HostInstall_O.Host_O;
						IXServer TorbetorXServer_O = Host_O.TorbetorXServer_O;
						// report progress
						if ( !HostInstall_O.Skip_b )
						{
							// Hosts not yet confirmed are polled again until they answer; the OK
							// assignment below takes a host out of the next passes.
							if ( HostInstall_O.VersionStatus_e != CHostInstall.VersionStatus.OK ) 
							{
								HostErrorStatus_e = Host_O.Update (Settings);
								if ( HostErrorStatus_e == HostErrorStatus.Success )
								{
									HostInstall_O.VersionStatus_e = CHostInstall.VersionStatus.OK;
									// NumberAlwaysActive_i counts each host once, when it first
									// answers after the upgrade.
									// Example with 3 hosts: the first report gives 66 + 34*1/3 =
									// 77, and the third gives 66 + 34 = 100.
									int PercentComplete_i = 33 + 33 + (int)( (float)(34 *(++NumberAlwaysActive_i) ) / (float)HostInstalls_O.Count);

									Progress_X.pServerName_c = Host_O.Name_s;
									Progress_X.pStatus_c = "upgraded";
									ToLogFile(Progress_X.pServerName_c + ": " + Progress_X.pStatus_c);
									Progress_X.ProgressStatus_e = ProgressStatus.OK;
									// report progress
									ReportProgress(PercentComplete_i, Progress_X);
								}
								else
								{
									// This loop repeats until every non-skipped host answers
									// Update. It has no timeout, so only cancellation ends it
									// while a host stays unreachable.
									LoopActivation_B = true;
								}
							}
						}
						if ( CancellationPending() )
						{
							Cancel();
							return (int)ExitCode.UserCancel;
						}
					}
				}
				while ( LoopActivation_B );
			}
			// Zero confirmed hosts, meaning all were skipped or none reached activation, returns
			// InstalledSuccess rather than Success. Callers can tell the two outcomes apart this
			// way.
			if ( NumberAlwaysActive_i <= 0)
				return (int)ExitCode.InstalledSuccess;
			return (int)ExitCode.Success;
		}

		/// <summary>
		/// Check that the version string is compatible with what ins expected. If not return FALSE
		/// </summary>
		/// <param name="_versionFilePath"></param>
		/// <param name="_version"></param>
		/// <param name="_IsLinuxVersion_B"></param>
		/// <returns></returns>
		public static bool CheckVersionFileFormat ( string _versionFilePath, out string _version, out bool _IsLinuxVersion_B )
		{
			bool IsValidVersionName = false;
			bool FilePatternMatch = false;
			_IsLinuxVersion_B = false;
			_version = string.Empty;
			// get file name
			string regexPattern = string.Empty;

			string FileNameWithoutExtension = Path.GetFileNameWithoutExtension(_versionFilePath);

			// check linux file name format
			if (_versionFilePath.EndsWith(".tar.gz"))
			{
				_IsLinuxVersion_B = true;
				// cut '.tar'
				FileNameWithoutExtension = FileNameWithoutExtension.Substring(0, FileNameWithoutExtension.Length - 4);
				FilePatternMatch = true;
				// The pattern is not anchored. Match group 0 becomes the version, so any text
				// before "Multicam" in the file name is dropped.
				regexPattern = @"Multicam\w*_([a-zA-Z0-9]{2}.[a-zA-Z0-9]{2}.[a-zA-Z0-9]{2}.\d+)";
			}
			else if (_versionFilePath.EndsWith(".zip"))
			{
				// cut '_for_XNetMonitor'
				if (FileNameWithoutExtension.EndsWith("_for_XNetMonitor", System.StringComparison.CurrentCultureIgnoreCase))
				{
					// The suffix is removed from its last occurrence, in any case, before the
					// 6-character check.
					FileNameWithoutExtension = FileNameWithoutExtension.Remove(FileNameWithoutExtension.LastIndexOf("_for_XNetMonitor", System.StringComparison.CurrentCultureIgnoreCase));
				}
				FilePatternMatch = true;
                // ZIP names must be exactly 6 alphanumerics once "_for_XNetMonitor" is removed,
                // for example "130512". ParseMulticamVersion depends on that length.
                regexPattern = @"^[0-9a-zA-Z]{6}$";
            }

			if (FilePatternMatch)
			{
				Match match = Regex.Match(FileNameWithoutExtension, regexPattern, RegexOptions.IgnoreCase);
				if (match.Success)
				{
					// For Linux set final file name
					if (_IsLinuxVersion_B)
					{
						FileNameWithoutExtension = match.Groups[0].Value;
					}
					_version = FileNameWithoutExtension;
					IsValidVersionName = true;
				}
			}
			return IsValidVersionName;
		}
		/// <summary>
		/// Try to extract the RAM size from a Multicam info file.
		/// </summary>
		/// <param name="_FileName"></param>
		/// <param name="_RamCapacity"></param>
		/// <returns>False if failed to read. True otherwise</returns>
		private bool ReadRamCapacityFromFile (string _FileName, out uint _RamCapacity)
		{
			_RamCapacity = 0;
			uint i = 0;
			bool _Found = false;
			StreamReader pre_DataIn = null;
			
			String compareString = "ExtendedMemory = ";

			try
			{
				pre_DataIn = new StreamReader (_FileName);
				string currentLine = pre_DataIn.ReadLine ( ) ;

				
				while ( currentLine != null )
				{
					if ( currentLine.Contains (compareString) )
					{
						// Only the first matching line is used. The text after "ExtendedMemory = "
						// must be a bare unsigned integer; any trailing characters make TryParse
						// fail, and the capacity is then 0.
						_Found = uint.TryParse(currentLine.Substring(compareString.Length), out i);
						break;
					}
					currentLine = pre_DataIn.ReadLine ( ) ;
				}
			}
			catch
			{
			}
			finally
			{
				if (pre_DataIn != null)
				{
					pre_DataIn.Close();
					pre_DataIn.Dispose();
				}
			}

			// If the key is missing, the parse fails or the value is 0, _RamCapacity stays 0. The
			// caller treats 0 as unknown and continues without a warning.
			if (i>0)
			{
				ToLogFile("RAM capacity from ini file: " + i.ToString());
				// The INI value is read as kB, as the summary of CheckHostRam explains, and
				// converted to MB. It is then rounded up to the nearest standard module size. The
				// thresholds sit a little below each size so that memory reserved by the system
				// still maps up. Example: 250000 kB gives 244 MB, which is above 219, so the
				// result is 256.
				_RamCapacity = i/1024;
				if (_RamCapacity>3840)
				{
					_RamCapacity = 4096;
				}
				else if (_RamCapacity>1920)
				{
					_RamCapacity = 2048;
				}
				else if (_RamCapacity>960)
				{
					_RamCapacity = 1024;
				}
				else if (_RamCapacity>480)
				{
					_RamCapacity = 512;
				}
				else if (_RamCapacity > 219)
				{
					_RamCapacity = 256;
				}
				else if (_RamCapacity > 120)
				{
					_RamCapacity = 128;
				}
				else if (_RamCapacity > 60)
				{
					_RamCapacity = 64;
				}
				else if (_RamCapacity > 30)
				{
					_RamCapacity = 32;
				}
				else if (_RamCapacity > 15)
				{
					_RamCapacity = 16;
				}
				else if (_RamCapacity > 7)
				{
					_RamCapacity = 8;
				}
				else
				{
					_RamCapacity = 0;
				}
				ToLogFile("Converted RAM capacity from ini file: " + _RamCapacity.ToString());
			}

			return _Found;
		}

		/// <summary>
		/// Try to extract the major and minor from a Multicam version string.
		/// </summary>
		/// <param name="_version"></param>
		/// <param name="_major"></param>
		/// <returns>False if failed to parse. True otherwise</returns>
		static bool ParseMulticamVersion(string _version, out int _major )
		{
			bool Success = false;
			_major = 00;
			// The major version is the first two characters of the name. Example: "130512" gives
			// 13. Names shorter than 6 characters, or with non-digits in the first two places,
			// fail with major 0, which GetNbOfInstalledVersions counts as neither DOS nor Linux.
			if ( _version.Length >= 6 && int.TryParse(_version.Substring(0,2), out _major)) 
			{
				Success = true;
			}
			return Success;
		}
		private bool NotifyEnabled
		{
			get 
			{
				return ( m_BgWorker_O != null && m_DoWorkEventArgs_O != null && 
					m_RetryEvent != null && m_SkipEvent != null  && m_AbortEvent != null ) ? true : false; 
			}
		}
		/// <summary>
		/// Retry, Skip or Abort the current step
		/// </summary>
		/// <returns></returns>
		private UserAction WaitUserAction ( )
		{
			// Without a BackgroundWorker, DoWorkEventArgs and all three events set, no operator
			// can answer. Every prompt then resolves to Skip immediately, so an unattended run
			// skips the failing step or host instead of blocking.
			UserAction Action = UserAction.Skip;
			if ( NotifyEnabled )
			{
				// The index returned by WaitAny is cast straight to UserAction, so the array order
				// Retry, Skip, Abort must match the enum order 0, 1, 2. Reordering either one
				// silently changes what the operator's button does.
				Action = (UserAction)EventWaitHandle.WaitAny (
					new EventWaitHandle[]{ m_RetryEvent, m_SkipEvent, m_AbortEvent});
			}
			return Action;
		}
		/// <summary>
		/// Progress report callback function
		/// </summary>
		/// <param name="_PercentProgress_i"></param>
		/// <param name="_Progress_X"></param>
		private void ReportProgress ( int _PercentProgress_i, INSTALL_PROGRESS _Progress_X )
		{
			if ( NotifyEnabled )
			{
				m_BgWorker_O.ReportProgress ( _PercentProgress_i, _Progress_X ); 
			}
		}
		/// <summary>
		/// Check events for Cancel
		/// </summary>
		/// <returns></returns>
		private bool CancellationPending ()
		{
			return ( NotifyEnabled && ( m_BgWorker_O.CancellationPending ) );
		}
		/// <summary>
		/// Send Cancel
		/// </summary>
		private void Cancel ()
		{
			if ( NotifyEnabled  )
			{
				m_DoWorkEventArgs_O.Cancel = true;
			}
		}
		private void ToLogFile ( string _Data_s)
		{
			CUtility.S_ToLogFile ( m_LogFileName_s, _Data_s );
		}
	}
}
