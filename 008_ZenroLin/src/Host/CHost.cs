using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace ZenroLin.Host
{
	/// <summary>
	/// Facade over a CHostBase that is replaced when detection or an incoming trap shows another
	/// machine type.
	/// </summary>
	internal class CHost : IHost
	{
		private CHost( string hostNameOrAddress, HostType _HostType_e, ArrayList _arg_O )
		{
			switch ( _HostType_e )
			{
				case HostType.PC:
					m_HostBase_0 = new CPC( hostNameOrAddress, _arg_O );
					break;
				case HostType.Server: 
					m_HostBase_0 = new CTorbetorMachineMgr( hostNameOrAddress, TorbetorMachineType.XServer );
					break;
				case HostType.Unknown:
					m_HostBase_0 = new CUnknownHost( hostNameOrAddress );
					break;
				// An unlisted HostType leaves m_HostBase_0 null, and every member then throws
				// NullReferenceException.
				default:
					break;
			}
		}

		public static IHost S_CreateInstance( string hostNameOrAddress, HostType _HostType_e, ArrayList _arg_O )
		{
			return new CHost( hostNameOrAddress, _HostType_e, _arg_O );
		}

		public override string ToString()
		{
			return m_HostBase_0.GetName();
		}

		public HostErrorStatus		Update( Hashtable _htParams )
		{
			return Update( _htParams, null, null );
		}

		public HostErrorStatus		Update( Hashtable _htParams, ArrayList _Alerts_O, SNMPDll.CTrapData _TrapData_O )
		{
			bool poll_detection_needed = true;

			/*
			TORBETOR ENTERPRISE NOTIFY ID		1.3.6.1.4.1.5353.2			2.1.0
			LMA ENTERPRISE NOTIFY ID		1.3.6.1.4.1.5353.3			3.1.0
			CP ENTERPRISE NOTIFY ID			1.3.6.1.4.1.5353.2			2.2
			V2 DEFAULT ENTERPRISE		 	1.3.6.1.4.1.5353.3.2.1
			V3 ENTERPRISE					1.3.6.1.4.1.5353.3.2.2
			*/

			HostErrorStatus		snmp_result = HostErrorStatus.Success;

			if ( _TrapData_O == null )
			{
				// -- Polling case --
				do 
				{
					// host result
					UPDATE_RESULTS		result;
					result.StateVariables_O		= new Hashtable();
					result.Alerts_O				= new ArrayList();
					result.AlertState_e			= AlertState.Unknown;
					result.SnmpErrorType_e		= SnmpErrorType.NoError;
					
					// update host base ( host detection )
					if ( _Alerts_O != null )
					{
						// A null _Alerts_O makes the update run with the flag true and its alerts
						// are dropped.
						_Alerts_O.AddRange( m_HostBase_0.Update( _htParams, null, false, ref result ) );
					}
					else
					{
						m_HostBase_0.Update( _htParams, null, true, ref result );
					}
					
					if ( result.SnmpErrorType_e != SnmpErrorType.NoError )
					{
						snmp_result		= HostErrorStatus.SnmpError;
					}

					// Redetect gestion
					poll_detection_needed		= false;
					HostBaseType detectedHostType = m_HostBase_0.DetectedHostType;
					// If detection reports another type, the host object is rebuilt and polled
					// again in the same call; loops while detection keeps disagreeing with the new
					// object.
					if ( detectedHostType != HostBaseType.Unknown && detectedHostType != m_HostBase_0.HostBaseType_e )
					{
						// case correction of host type
						if ( detectedHostType == HostBaseType.XServer ) 
						{
							m_HostBase_0 = new CXServerV1( m_HostBase_0.hostNameOrIpAddress );
						}
						else if ( detectedHostType == HostBaseType.TorbetorMachine ) 
						{
							m_HostBase_0 = new CTorbetorMachineMgr( m_HostBase_0.hostNameOrIpAddress, m_HostBase_0.DetectedTorbetorMachineType );
						}
						else
						{
							// A redetected PC starts with an empty watched process list.
							m_HostBase_0 = new CPC( m_HostBase_0.hostNameOrIpAddress, new ArrayList() );
						}
						poll_detection_needed = true;
					}

				} while ( poll_detection_needed );
			}
			else
			{
				// const
				string	TORBETOR_GENERIC_TRAP_ID				= "1.3.6.1.4.1.5353.2.1.0";
				string	LMA_GENERIC_TRAP_ID				= "1.3.6.1.4.1.5353.3.1.0";
				string	CP_TRAP_ID						= "1.3.6.1.4.1.5353.2.2";
				string	V2_MSG_TRAP_ID					= "1.3.6.1.4.1.5353.3.2.1";
				string	V3_MSG_TRAP_ID					= "1.3.6.1.4.1.5353.3.2.2";


				/*
				ENTERPRISE			SPECIFIC		MESSAGE
				CP_TRAP ID							specific 
				1.3.6.1.4.1.5353.3.1.0				1	activeMessage
				V2_MSG_TRAP_ID		0				ServerStarted
				V2_MSG_TRAP_ID		4				AlertNetwork
				V2_MSG_TRAP_ID		5				AlertStorage
				V2_MSG_TRAP_ID		7				SoftErrorRAID
				V2_MSG_TRAP_ID		8				HardErrorRAID
				V2_MSG_TRAP_ID		14				AlertAMECommunication
				V2_MSG_TRAP_ID		99				VideoFallback
				V2_MSG_TRAP_ID		100				GenericAlert
				V3_MSG_TRAP_ID		101				AlertProcessRun
				V3_MSG_TRAP_ID		102				EndProcessRun
				V3_MSG_TRAP_ID		103				AlertProcessLocked
				V3_MSG_TRAP_ID		104				EndProcessLocked

				TORBETOR_GENERIC_TRAP_ID	specific		message
				V2_MSG_TRAP_ID		0				ServerStarted
				V2_MSG_TRAP_ID		5				AlertDisk
				V2_MSG_TRAP_ID		99				VideoFallback
				CP_TRAP_ID			2				LmaTcpAlert

				LMA_GENERIC_TRAP_ID specific		message
				V2_MSG_TRAP_ID		14				LMA Video Input Lost
				V2_MSG_TRAP_ID		15				HMI Transfert Alert
				V2_MSG_TRAP_ID		16				VTR fail_over
				*/


				// pas de detection, les us fournissent des infos de type trap y compris pour le pc
				// les votes sont des traps de la part des serveurs eux mêmes 
				// toutefois en cas de mise hors ligné, les traps ne seront pas envoyés on ne pourra pas
				// distinguer le trap de l'us
				// il faudra donc gérer cette indication au niveau de l'arbre
				// une us sera en erreur si elle communique avec le serveur donc si elle vote pour lui 
				// les autres machines doivent être ignorées car elles votent forcément pour leur serveur :-)



				if ( _TrapData_O.NotifyEnterprise == TORBETOR_GENERIC_TRAP_ID ||
					_TrapData_O.NotifyEnterprise == LMA_GENERIC_TRAP_ID )
				{
					// est à jour normalement 
					if ( m_HostBase_0.HostBaseType_e != HostBaseType.XServer )
					{
						// Enterprise traps force the XServer type so later trap values are applied
						// to the right object.
						m_HostBase_0 = new CXServerV1( m_HostBase_0.hostNameOrIpAddress );
					}
				}
				else if ( _TrapData_O.NotifyEnterprise == CP_TRAP_ID ||
						 _TrapData_O.NotifyEnterprise == V2_MSG_TRAP_ID ||
						 _TrapData_O.NotifyEnterprise == V3_MSG_TRAP_ID )
				{
					// theorically should be that 
					// but when polling the pc, it is necessary that host does not change, else on the next alert reception 
					// another window will be opened
					if ( m_HostBase_0.HostBaseType_e != HostBaseType.TorbetorMachine )
					{
						m_HostBase_0 = new CTorbetorMachineMgr( m_HostBase_0.hostNameOrIpAddress, TorbetorMachineType.Unknown );
					}
				}

				// udpate
				UPDATE_RESULTS		result;
				result.StateVariables_O		= new Hashtable();
				result.Alerts_O				= new ArrayList();
				result.AlertState_e			= AlertState.Unknown;
				result.SnmpErrorType_e		= SnmpErrorType.NoError;

				// update 
				_Alerts_O.AddRange( m_HostBase_0.Update( _htParams, _TrapData_O.Data, false, ref result ) ); 
			}

			// Only polling errors are reported; the trap path always returns Success.
			return snmp_result;
		}

		public ITorbetorMachine			TorbetorMachine_O
		{
			get 
			{
				if ( m_HostBase_0.HostBaseType_e == HostBaseType.TorbetorMachine )
				{
					// A new wrapper on each read; compare the content, not the references.
					return new CTorbetorMachine( this );
				}
				else
				{
					return null;
				}
			}
		}

		public IXServer				TorbetorXServer_O
		{
			get 
			{
				IXServer xserver = null;

				if ( HostType_e == HostType.Server )
				{
					xserver = new CXServer( this );
				}

				return xserver;
			}
		}
		
		public void					ResetNbNACK_Alert()
		{
			m_HostBase_0.ResetNbNACK_Alert();
		}
		
		public void					IncrementNACKALert()
		{
			m_HostBase_0.IncrementNACKALert();
		}

		public void					DecrementNACKALert()
		{
			m_HostBase_0.DecrementNACKALert();
		}

		public uint					NbNACK_Alert_U32
		{
			get
			{
				return m_HostBase_0.GetNbNACK_Alert();
			}
			set
			{
				m_HostBase_0.SetNbNACK_Alert(value);
			}
		}

		public	void				ResetPolling()
		{
			if (m_HostBase_0.HostBaseType_e == HostBaseType.TorbetorMachine)
			{
				(m_HostBase_0 as CTorbetorMachineMgr).ResetPolling();
			}
			else if (m_HostBase_0.HostBaseType_e == HostBaseType.XServer)
			{
				(m_HostBase_0 as CXServerV1).FirstPolling_B = true;
			}
		}

		public IPAddress			GetIpAddress()
		{
			return m_HostBase_0.GetIpAddress();
		}

		public String				hostNameOrIpAddress
		{
			get
			{
				return m_HostBase_0.hostNameOrIpAddress;
			}
		}

		public String				Name_s
		{
			get
			{
				return m_HostBase_0.GetNameIdentifier();
			}
		}

		public String				Description_s
		{
			get
			{
				String description = Name_s;
				if ( HostType_e == HostType.Server )
				{
					// Assumes HostType Server comes with an XServer host; TorbetorXServer_O is
					// non-null only then.
					description = TorbetorXServer_O.Description_s;
				}
				return description;
			}
		}

		public OperatingSystem		OperatingSystem_e
		{
			get
			{
				return m_HostBase_0.operatingSystem;
			}
		}

		public HostType HostType_e
		{
			get
			{
				return m_HostBase_0.HostType_e;
			}
		}

		public Hashtable			StateVariables_O 
		{
			get 
			{
				return m_HostBase_0.GetStateVariables();
			}
		}

		public StateVariable		GetStateVar(string _Key)
		{
			return  m_HostBase_0.GetStateVar(_Key);
		}

		public AlertState			AlertState_e
		{
			get
			{
				return m_HostBase_0.GetStatus();
			}
		}

		public IPStatus				Ping( Hashtable _htParams )
		{
			return m_HostBase_0.Ping( _htParams );
		}

		public	ArrayList			Drives_O 
		{
			get 
			{
				// Types without drives return an empty list rather than null.
				ArrayList		drives = new ArrayList();
				if ( m_HostBase_0.HostBaseType_e == HostBaseType.PC )
				{
					drives	= ( m_HostBase_0 as CPC ).Drives_O;
				}
				else if ( m_HostBase_0.HostBaseType_e == HostBaseType.TorbetorMachine )
				{
					drives  = ( m_HostBase_0 as CTorbetorMachineMgr ).Drives_O;
				}
				else if ( m_HostBase_0.HostBaseType_e == HostBaseType.XServer )
				{
					drives	= ( m_HostBase_0 as CXServerV1 ).Drives_O;
				}
				return drives;
			}
		}

		public	ArrayList			ProcessInfo_O
		{
			get 
			{
				ArrayList		processes = new ArrayList ();
				if ( m_HostBase_0.HostBaseType_e == HostBaseType.PC )
				{
					processes	= ( m_HostBase_0 as CPC ).ProcessInfo_O;
				}
				else if ( m_HostBase_0.HostBaseType_e == HostBaseType.TorbetorMachine )
				{
					processes	= ( m_HostBase_0 as CTorbetorMachineMgr ).ProcessInfo_O;
				} 
				return processes;
			}
			set
			{
				// Setting is only applied to a PC host; other types ignore the value.
				if ( m_HostBase_0.HostBaseType_e == HostBaseType.PC )
				{
					(m_HostBase_0 as CPC).ProcessInfo_O = value;
				}
			}
		}

		public	ArrayList			Interfaces_O
		{
			get 
			{
				ArrayList		interfaces = new ArrayList();
				if ( m_HostBase_0.HostBaseType_e == HostBaseType.PC )
				{
					interfaces	= ( m_HostBase_0 as CPC ).Interfaces_O;
				}
				else if ( m_HostBase_0.HostBaseType_e == HostBaseType.TorbetorMachine )
				{
					interfaces	= ( m_HostBase_0 as CTorbetorMachineMgr ).Interfaces_O;
				}
				else if ( m_HostBase_0.HostBaseType_e == HostBaseType.XServer )
				{
					interfaces	= ( m_HostBase_0 as CXServerV1 ).Interfaces_O;
				}
				return interfaces;
			}
		}

		public	CHostBase				HostBase_O
		{
			get 
			{
				return m_HostBase_0;
			}
		}

		// -------------------------
		private CHostBase			m_HostBase_0;
	}
}
