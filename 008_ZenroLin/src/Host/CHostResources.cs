using System;
using System.Collections;
using System.Threading;

namespace ZenroLin.Host
{
	#region H.R.DATAS

	// Modélisation MIB-HOST-RESOURCES
	// http://www.ietf.org/rfc/rfc1514.txt

	// Liste des Process Surveillés
	internal class CHostResources
	{
		#region Constructeurs
		/// <summary>
		/// Holds the latest host-resources snapshot (drives, interfaces, watched processes) built
		/// from the MIB wrapper; readers and the updater share it through RWL.
		/// </summary>
		public CHostResources( CSNMPv2_HostResourcesMib _Snmpv2HrMib_O, ArrayList _ProcessList_O )
		{
			m_Snmpv2HrMib_O		= _Snmpv2HrMib_O;
			RWL					= new ReaderWriterLockSlim();
			mDrives_O			= new ArrayList();
			mInterfaces_O		= new ArrayList();
			mProcessStatus_O	= new Hashtable();
			mProcessInfo_O		= new ArrayList();
			// Seeds every watched process as Unknown, so the first poll that misses one raises an
			// alert.
			UpdateProcessList( _ProcessList_O );
		}
		#endregion Constructeurs

		#region Methodes 

		// Mise a jour liste des processus surveillés 
		public void UpdateProcessList( ArrayList _ProcessList_O )
		{
			// Mettre à jour la liste des process contenus dans les tableaux 
			mProcessInfo_O.Clear();
			mProcessStatus_O.Clear();
			// Entries are cast to string, so any other element type throws InvalidCastException; a
			// duplicate name keeps one status entry but adds two info rows.
			foreach ( string psName_c in _ProcessList_O )
			{
				PROCESS_STATUS psStat;
				psStat.Name_s		= psName_c;
				psStat.AlertState_e = AlertState.Unknown;
				// The status table is rebuilt from the list, so a name dropped from it is no longer
				// watched.
				mProcessStatus_O[psName_c] = psStat;

				PROCESS_INFO psInfo;
				psInfo.Name_s		= psName_c;
				psInfo.State_e		= ProcessState.Unknown;
				mProcessInfo_O.Add( psInfo );
			}
		}

		// Mise à jour Status Host Ressources 
		public void UpdateStatus( UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X, TorbetorMachineType _TorbetorMachineType_E ) 
		{
			// Mise à jour variables d'état SnmpV2
			if ( _Params_X.htTrapResults_O == null )
			{
				// mise à jour SNMPv2

				// mise à jour des attributs snmpv2 du host 
				_Results_X.SnmpErrorType_e = m_Snmpv2HrMib_O.UpdateStatusObjects( _Params_X.htPollingParams_O );
				// An SNMP error skips the machine-specific refresh, but the state variables below
				// are still rebuilt from the last values held.
				if ( _Results_X.SnmpErrorType_e == SnmpErrorType.NoError )
				{
					// ---- mise à jour spécifique machine TORBETOR
					// mise à jour des status du host 
					if ( _TorbetorMachineType_E == TorbetorMachineType.Other )
					{
						// PC
						_Results_X.SnmpErrorType_e = m_Snmpv2HrMib_O.UpdateHostStatus( _Params_X.htPollingParams_O, ( mProcessStatus_O.Count > 0 ) );
					}
					// XServer
					else if ( _TorbetorMachineType_E == TorbetorMachineType.XServer )
					{
						// Surveillance des variables d'états XServer V1 TORBETOR34 
						_Results_X.SnmpErrorType_e = m_Snmpv2HrMib_O.UpdateXServerStatus( _Params_X.htPollingParams_O );
					}

				}
			}	// traitement trap, on update seulement les valeurs 2V recues 
				// pour obtenir les variables d'état mises à jour 
			RWL.EnterWriteLock();
			// Taken on trap updates too: with htTrapResults_O set, no SNMP request is made and
			// only the cached values are republished.
			try
			{
				// Only the Other machine type counts as a PC, so drives, CPU, interfaces and
				// processes are rebuilt just for it.
				PrivateUpdateStatus( _Params_X, ref _Results_X, _TorbetorMachineType_E == TorbetorMachineType.Other );
			}
			finally
			{
				RWL.ExitWriteLock();
			}
		}

		/// <summary>
		/// Runs under the write lock; each list is built aside and swapped in whole, so a reader
		/// holding an earlier reference never sees it change.
		/// </summary>
		private void PrivateUpdateStatus( UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X, bool _IsPc_B )
		{
			// ----------------------------- mise à jour variables d'états SNMP

			_Results_X.StateVariables_O.Add( CHostProperty.S_Device_s,				new StateVariable( m_Snmpv2HrMib_O.hostNameOrIpAddress, AlertState.Property ) );
			// Uses Add, so StateVariables_O must arrive without these keys; a second call on the
			// same table throws ArgumentException.
			_Results_X.StateVariables_O.Add( CHostProperty.S_IPAddress_s,			new StateVariable( m_Snmpv2HrMib_O.GetIpAddress().ToString(), AlertState.Property ) );
			_Results_X.StateVariables_O.Add( CHostProperty.S_Name_s,				new StateVariable( m_Snmpv2HrMib_O.SysName_s, AlertState.Property ) );
			_Results_X.StateVariables_O.Add( CHostProperty.S_SystemDate_s,			new StateVariable( m_Snmpv2HrMib_O.SystemDate_s, AlertState.Property ) );
			_Results_X.StateVariables_O.Add( CHostProperty.S_SystemUpTime_s,		new StateVariable( m_Snmpv2HrMib_O.SysUpTime_s, AlertState.Property ) );

			// adresse physique ( mac adresse )
			string physAddress_s = "";
			// The MAC shown is taken from interface index 2 only; without that row the value is an
			// empty string.
			uint pc_mac_adress_interface = 2;
			if (m_Snmpv2HrMib_O.IfTable_O.ContainsKey(pc_mac_adress_interface)) {
				physAddress_s = ((IF_ENTRY)m_Snmpv2HrMib_O.IfTable_O[pc_mac_adress_interface]).PhysAddress_s;
			}
			_Results_X.StateVariables_O.Add(CHostProperty.S_PhysAddress_s, new StateVariable(physAddress_s, AlertState.Property));

			if ( _IsPc_B )
			{
				// ---- PC 

				// Mémoire Drives
				ArrayList Drives_O		= new ArrayList();
				Hashtable StgTbl_O		= m_Snmpv2HrMib_O.StorageTable_O;
				// Espace libre sur tous les volumes de type locaux 
				ulong ullTotalFreeDiskSpace = 0;

				foreach ( DictionaryEntry entry in StgTbl_O )
				{
					STORAGE_ENTRY StgEntry	= (STORAGE_ENTRY) entry.Value;
					ulong	ullUsed			= StgEntry.Used;
					ulong	ullSize			= StgEntry.Size;
					ulong	ullAllocUnits	= StgEntry.AllocUnits;
					// Sizes are blocks times AllocUnits; e.g. 262144 used blocks of 4096 bytes =
					// 1073741824 bytes = 1024 MB.
					ulong	ullUsedSize		= ullUsed * ullAllocUnits;
					ulong	ullSizeSize		= ullSize * ullAllocUnits;
					ulong	ullUsedMB		= ullUsedSize / ( 1024 * 1024 );
					ulong	ullSizeMB		= ullSizeSize / ( 1024 * 1024 );

					if ( StgEntry.Type_s == CSNMPv2_HostResourcesMib.S_OIDPhysicalMemory )
					{
						// Guards the division below; a storage entry under 1 MB is skipped and
						// leaves no memory line.
						if ( ullSizeMB > 0 )
						{
							// Integer percentage, truncated: 1023 / 4096 MB gives 24, not 25.
							ulong	Taux	= 100 * ( ullUsedMB ) / ( ullSizeMB );
							string	MemUsageString_s;
							MemUsageString_s = ullUsedMB.ToString() + " / " + ullSizeMB.ToString() + " MB (" + Taux + " %)";

							// copie puisque struct
							_Results_X.StateVariables_O[CHostProperty.S_SystemPhysicalMemory_s] = new StateVariable( MemUsageString_s, AlertState.Property );
						}

					}
					else if ( StgEntry.Type_s == CSNMPv2_HostResourcesMib.S_OIDLocalDrive )
					{
						// Subtraction is unsigned; if Used exceeds Size the total wraps to a very
						// large value.
						ullTotalFreeDiskSpace += ( ullSizeMB - ullUsedMB );

						DRIVE Drive;
						// Le nom des disques sont sous la forme 
						// x: Label:
						// En se basant sur le premier caractere on suppose que ce sont soit 
						// C: D: E(DVD,CDROM) 
						string letter_c = StgEntry.Descr_s.Substring( 0, 1 );
						// Index 1 is read only once "Label:" is found past the start, so short names
						// such as Linux's "/" keep their description.
						int iLabelIdx	= StgEntry.Descr_s.IndexOf( "Label:" );
						// Cas particulier du Cdrom 
						if ( iLabelIdx > 0 && StgEntry.Descr_s[1] == ':' )
						{
							// Skips the six characters of "Label:"; IndexOf then returns -1 when
							// no space follows, and Substring throws.
							iLabelIdx		+= 6;
							int nSpaceIdx	= StgEntry.Descr_s.IndexOf( " ", iLabelIdx );
							string letters_s = StgEntry.Descr_s.Substring(iLabelIdx, nSpaceIdx-iLabelIdx);
							// For example "C:\ Label:Data  Serial..." becomes "Data (C)".
							Drive.Descr_s	= letters_s + " (" + letter_c + ")";
						}
						else
						{
							Drive.Descr_s	= StgEntry.Descr_s;
						}

						Drive.UsedCapacity	= ullUsedMB;
						Drive.TotalCapacity	= ullSizeMB;
						Drives_O.Add( Drive );
					}
				}

				// Swapped in whole; the getter hands out this reference without copying.
				mDrives_O = Drives_O;
				if ( mDrives_O.Count > 0 )
				{
					// Free space is summed in MB, so 51200 MB shows as "50.0 GB".
					double total_size_in_GB_d = (ullTotalFreeDiskSpace / 1024.0);
					string free_space_s = total_size_in_GB_d.ToString(".0") + " GB";
					_Results_X.StateVariables_O.Add(CHostProperty.S_PCFreeDiskSpace, new StateVariable(free_space_s, AlertState.Property));
				}

				// CPU 
				string CpuLoadTable_s = string.Empty;
				foreach ( uint nvalue_i in m_Snmpv2HrMib_O.ProcessorLoadTable_O )
				{
					// CPU loads are space separated, e.g. "12% 40%"; an empty table gives an empty
					// string.
					if ( CpuLoadTable_s != string.Empty ) CpuLoadTable_s += " ";
					CpuLoadTable_s += nvalue_i.ToString() + "%";
				}
				_Results_X.StateVariables_O.Add( CHostProperty.S_DeviceProcessorLoad_s,	new StateVariable( CpuLoadTable_s, AlertState.Property ) );

				// Liste des interfaces
				string MtuListString_s = string.Empty;
				ArrayList Interfaces_O = new ArrayList();
				Hashtable IfTbl_O		=			m_Snmpv2HrMib_O.IfTable_O;
				Hashtable IpAddrTbl_O	=			m_Snmpv2HrMib_O.IpAddrTable_O;
				foreach ( DictionaryEntry entry in IfTbl_O )
				{
					IF_ENTRY IfEntry = (IF_ENTRY) entry.Value;
					// liste des interfaces physisques
					if ( IfEntry.Type_e != IfType.other && 
						 IfEntry.Type_e != IfType.softwareLoopback )
					{
						// Prépare la structure de données correspondante
						INTERFACE_INFO IntfInfo;
						IntfInfo.Descr_s			= IfEntry.Descr_s;
						IntfInfo.Mtu_U32			= IfEntry.Mtu_U32;
						// Speed is in bit/s, truncated to whole Mbps: 100000000 gives "100 Mbps".
						uint nSpeedMbps				= IfEntry.Speed_U32 / 1000000;
						IntfInfo.Speed_s			= nSpeedMbps.ToString() + " Mbps";
						IntfInfo.PhysAddress_s		= IfEntry.PhysAddress_s;
						IntfInfo.OperStatus_e		= IfEntry.OperStatus_e;
						IntfInfo.InOctets_U32		= IfEntry.InOctets_U32;
						IntfInfo.OutOctest_U32		= IfEntry.OutOctest_U32;
						// Only Up or Testing interfaces add their MTU, separated by ";".
						if ( IfEntry.OperStatus_e == IfOperStatus.Up || 
							 IfEntry.OperStatus_e == IfOperStatus.Testing )
						{
							if ( MtuListString_s != string.Empty ) MtuListString_s += ";";
							MtuListString_s += IfEntry.Mtu_U32.ToString();
						}
						
						// Trouve l'adresse ip correspondant 
						// ( Un interface peut avoir plusieurs adresses IP, non considéré)
						string IpAddrString_s	= string.Empty;
						string IpNetMask_s		= string.Empty;
						foreach ( DictionaryEntry entry2 in IpAddrTbl_O )
						{
							IP_ADDR_ENTRY IpAddrEntry = (IP_ADDR_ENTRY) entry2.Value;
							// interface from entry matches it ?
							if ( IpAddrEntry.IfIndex_U32 == IfEntry.IfIndex_U32 )
							{
								IpAddrString_s = IpAddrEntry.IpAddr_s;
								IpNetMask_s = IpAddrEntry.IpNetMask_s;
							}
						}

						IntfInfo.IpAddress_s = IpAddrString_s;
						IntfInfo.NetMask_s = IpNetMask_s;
						Interfaces_O.Add( IntfInfo );
					}
				}

				mInterfaces_O	= Interfaces_O;
				// toutes les MTU
				_Results_X.StateVariables_O.Add( CHostProperty.S_MTU_s,					new StateVariable( MtuListString_s, AlertState.Property ) );

				// process 
				AlertState      ProcessState_e		= AlertState.OK;
				// With nothing watched, the overall AlertState stays OK and no Processes variable
				// is published.
				if ( mProcessStatus_O.Count > 0 ) // S'il y a des process à surveiller
				{
					string ProcessList_s			= string.Empty;
					ArrayList Processes_O			= m_Snmpv2HrMib_O.ProcessList_O;
					ArrayList ProcessInfoList_O = new ArrayList();
					Hashtable newHts = new Hashtable();
					foreach ( DictionaryEntry entry in mProcessStatus_O )
					{
						PROCESS_STATUS pProcess = (PROCESS_STATUS)entry.Value;
						// Le process est ms dans la liste à surveiller ?
						AlertState ProcessCurrentStatus_e = AlertState.NotOK;

						foreach ( string ProcessName_c in Processes_O )
						{
							// Names compare ignoring case, so "explorer.exe" matches
							// "EXPLORER.EXE".
							if ( ProcessName_c.Equals (pProcess.Name_s, StringComparison.OrdinalIgnoreCase ))
							{
								// On l'a trouvé
								ProcessCurrentStatus_e = AlertState.OK;
								break;
							}
						}

						// Le process n'est pas au rendez vous
						if ( ProcessCurrentStatus_e == AlertState.NotOK )
						{
							ProcessState_e					= AlertState.NotOK;
							// générer une alert si nécessaire 
							if ( pProcess.AlertState_e != ProcessCurrentStatus_e )
							{
								_Results_X.Alerts_O.Add( pProcess.Name_s + " not running" );
							}

							if ( ProcessList_s != string.Empty ) ProcessList_s += ", ";
							// Missing processes are listed with a "!" prefix, e.g. "!a, !b".
							ProcessList_s					= ProcessList_s + "!" + pProcess.Name_s;
						}

						pProcess.AlertState_e				= ProcessCurrentStatus_e;
						// Written into a new table because mProcessStatus_O is being enumerated;
						// changing it inside the loop would throw.
						newHts[entry.Key]						= pProcess;

						PROCESS_INFO ProcessInfo;
						ProcessInfo.Name_s					= pProcess.Name_s;
						ProcessInfo.State_e					= ProcessCurrentStatus_e == AlertState.OK ? ProcessState.Running : ProcessState.NotRunning;
						ProcessInfoList_O.Add( ProcessInfo );
					}

					// garder les status à jour
					mProcessStatus_O						= newHts;
					mProcessInfo_O							= ProcessInfoList_O;

					// Mise à jour variables d'état
					if ( ProcessState_e == AlertState.OK )
					{
						// tout s'est bien passé 
						ProcessList_s						= "OK";
					}
					_Results_X.StateVariables_O.Add( CHostProperty.S_RunningProcesses_s,	new StateVariable( ProcessList_s, ProcessState_e ) );
				}

				// The host alert state reflects watched processes only.
				_Results_X.AlertState_e						= ProcessState_e;
			}
		}

		#endregion Methodes
		
		#region Propriétés

		/// <summary>
		/// Returns the shared list reference; the lock only guards reading the reference, not the
		/// later use of the list.
		/// </summary>
		public ArrayList Drives_O 
		{
			get 
			{
				ArrayList drives_O = null;
				RWL.EnterReadLock();
				try
				{
					drives_O = mDrives_O;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return drives_O;
			}
		}

		public ArrayList Interfaces_O
		{
			get 
			{
				ArrayList interfaces_O = null;
				RWL.EnterReadLock();
				try
				{
					interfaces_O = mInterfaces_O;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return interfaces_O;
			}
		}

		public ArrayList ProcessInfo_O
		{
			get 
			{
				ArrayList processInfo_O = null;
				RWL.EnterReadLock();
				try
				{
					processInfo_O = mProcessInfo_O;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return processInfo_O;
			}
		}

		#endregion Propriétés

		#region Attributs protégés
		// Memory Drives
		ArrayList mDrives_O;
		// MTU pour chaque interface 
		ArrayList mInterfaces_O;

		// Process courant
		ArrayList mProcessInfo_O;

		// Hashtables Name->PROCESS_STATUS	
		Hashtable mProcessStatus_O;
		// Gestion acces concurrents 
		ReaderWriterLockSlim RWL;
		// Rfrence Snmpv2 Host ressources Mib
		CSNMPv2_HostResourcesMib m_Snmpv2HrMib_O;
		#endregion 
	}

	#endregion
}
