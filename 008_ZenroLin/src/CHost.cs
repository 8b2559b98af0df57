/*
 * Wraps one monitored host behind a single CHostBase object that is swapped between CUnknownHost,
 * CPC and CXT as the host's detected type becomes known. The Update overloads poll through that
 * object and append any alerts it returns to the caller's list. When detection reports a different
 * type, they replace the object with a new one of that type. Server-only operations check the
 * current type first and return BadHostType otherwise. Server-only properties return a default
 * (null, 0, an empty string or Unknown) for other types. Static strings supply display labels, and
 * static helpers forward to CXT.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections;

namespace ZenroLin
{
	public class CHost
	{

		#region Definition
		#region Label of Graphical display of Host
		/// <summary>
		/// Labels are public static and not readonly, so any code can reassign them; the maxima
		/// below follow the same pattern.
		/// </summary>
		public static string S_HostIPAddress_s = "IP Address";
		public static string S_HostName_s = "Name";
		public static string S_HostAlertState_s = "Status";
		public static string S_HostType			= "Host Type";
		public static string S_HostOperationalState_s = "State";
		public static string S_HostSerialNumber_s = "SN";
		public static string S_HostSoftwareRev_s = "Soft. Rev.";
		public static string S_HostAgentSoftwareRev_s = "Agent Soft. Rev.";
	#region Common parameters
		public static string S_SrvGenlock_s = "Genlock";
		public static string S_SrvAnalogLTC_s = "Analog LTC";
		public static string S_SrvPSU_s = "PSU";
		public static string S_SrvSDTIConnexionStatus_s = "XNET Status";
		public static string S_SrvSDTITraffic_s = "Traffic";
		public static string S_SDTIDBStatus_s = "DB Status";
		public static string S_DiskStatus_s = "Disk";
		public static string S_LocalClips_s = "Loc. Clips";
		public static string S_SrvSDTINbNetClips_s = "Net. Clips";
		public static string S_RemCapacity_s = "Rem. Capacity";
		public static string S_NomCapacity_s = "Nom. Capacity";
		public static string S_SrvSDTISpeed_s			= "SDTI";
		public static string S_SrvSDTINetName_s         = "Net Name";
		public static string S_SrvSDTINetNumber_s		= "Net Number";
		public static string S_SrvSDTIType_s			= "Net Type";

		public static string S_RemCapacityRec1_s = "Rem. Cap 1";
		public static string S_RemCapacityRec2_s = "Rem. Cap 2";
		public static string S_RemCapacityRec3_s = "Rem. Cap 3";
		public static string S_RemCapacityRec4_s = "Rem. Cap 4";
		public static string S_RemCapacityRec5_s = "Rem. Cap 5";
		public static string S_RemCapacityRec6_s = "Rem. Cap 6";

	#endregion

	#region MTPC specific parameters
		public static string S_IPMaskMtpc_s = "Subnet Mask";
		public static string S_DefaultGatewayMtpc_s="Default Gateway";
	#endregion
	#region MGGT specific parameters
		public static string S_GgbPort1_s = "Ggb1 IP Address";
		public static string S_GgbIpMask1_s = "Ggb1 Subnet Mask";
		public static string S_GgbDefaultGateway1_s="Ggb1 Default Gateway";
		public static string S_GgbPort2_s = "Ggb2 IP Address";
		public static string S_GgbIpMask2_s = "Ggb2 Subnet Mask";
		public static string S_GgbDefaultGateway2_s="Ggb2 Default Gateway";
		public static string S_PSUHDX_s = "PSU HDX";
		public static string S_FanHDX_s = "Fan HDX";
		public static string S_StrThermal_s = "Disk Thermal";
		public static string S_StrType_s= "Storage Type";
		public static string S_PortRS422_1_s = "RS 422 #1";
		public static string S_PortRS422_2_s = "RS 422 #2";
		public static string S_PortRS422_3_s = "RS 422 #3";
		public static string S_PortRS422_4_s = "RS 422 #4";
		public static string S_PortRS422_5_s = "RS 422 #5";
		public static string S_PortRS422_6_s = "RS 422 #6";
		public static string S_ConController_s="Controller";
		public static string S_VideoStandard_s = "Video Std";
		public static string S_VideoChannelConfig_s = "Video Chan. Cfg";
		public static string S_AudioChannelConfig_s = "Nb Audio Channels";
		public static string S_CompBitRate_s = "Comp. Bit Rate";
		public static string S_CodecFormat_s = "Codec";
		public static string S_SDTIClipEditByNetwork_s = "Clip Edit By Network";
		public static string S_SnmpStatMinValue	            = "SNMP MinTime";
		public static string S_SnmpStatMaxValue	            = "SNMP MaxTime";
		public static string S_SnmpStatMeanValue            = "SNMP MeanTime";
		public static string S_SnmpNbTimeOut                = "SNMP TimeOut";

		// maxima:
		public static int S_nbMaxRaid = 3;
		public static int S_nbMaxDisk = 15;
		public static int S_nbMaxController = 6;
	#endregion
	#endregion
		#endregion
		/// <summary>
		/// Only the IP address is carried over when this object is replaced after detection. Other
		/// state held by the old object, such as its NACK alert count or TrapTargetSet flag, is not
		/// passed to the new one.
		/// </summary>
		private CHostBase m_HostBase_0;

		/// <summary>
		/// _arg_O reaches only CPC; objects created later by type detection receive a new empty
		/// list instead.
		/// </summary>
		public CHost( string _IPAdress, HostType _HostType_e, System.Collections.ArrayList _arg_O)
		{
			switch( _HostType_e)
			{
			case HostType.PC:
				  m_HostBase_0 = new CPC(_IPAdress, _arg_O);
				break;
			case HostType.Server:
				  m_HostBase_0 = new CXT(_IPAdress);
				break;
			case HostType.Unknown:
				  m_HostBase_0 = new CUnknownHost(_IPAdress) ;
				break;
			}
		}

		/// <summary>
		/// Uses GetName, the same value as HostId_s, not the Name_s identifier.
		/// </summary>
		public override string ToString()
		{
			return m_HostBase_0.GetName();
		}
		
		/// <summary>
		/// Full polling cycle. It returns Success on every path, so results reach the caller only
		/// through _Alerts_O and the host object's state.
		/// </summary>
		public HostErrorStatus Update( Hashtable _htParams, ArrayList _Alerts_O)
		{
			bool ChangeType = false;
			if( m_HostBase_0.HostType == HostType.Unknown )
			{
				// An unknown host is first probed without options, and on a new detected type it
				// is replaced before the typed polling below. Any detected type other than Server
				// becomes a CPC.
				_Alerts_O.AddRange(m_HostBase_0.Update( _htParams, Constants.POLLING_NO_OPTIONS ));
				if( m_HostBase_0.DetectedHostType != m_HostBase_0.HostType )
				{
					if( m_HostBase_0.DetectedHostType == HostType.Server )
					{
						m_HostBase_0 = new CXT(m_HostBase_0.GetIPAdress());
					}
					else
					{
						m_HostBase_0 = new CPC(m_HostBase_0.GetIPAdress(), new ArrayList());
					}
					ChangeType = true;
				}
			}

			// The loop repeats while the typed poll reports yet another type, so a newly created
			// object is polled within the same call.
			if( m_HostBase_0.HostType != HostType.Unknown )
			{
				do 
				{
					if( m_HostBase_0.HostType == HostType.Server )
					{
						CXT ServerBoard = (CXT) m_HostBase_0;
						OperationalState NextOpState;
						UInt32 SDTICapacityInFrame;
						UInt32 RemCapacityInPercentage;
						// State is captured before the status poll so a transition can be seen.
						// Configuration is fetched only on a change into Running, not on every
						// cycle spent Running.
						OperationalState PreviousOpState = ServerBoard.ElementState_e;
						_Alerts_O.AddRange(ServerBoard.Update( _htParams, Constants.POLLING_SERVER_STATUS ));
						NextOpState = ServerBoard.ElementState_e;
						if( PreviousOpState != NextOpState)
						{ 
							if (NextOpState == OperationalState.Running)
							{
								_Alerts_O.AddRange(ServerBoard.Update( _htParams, Constants.POLLING_SERVER_CONFIG));
							}
						}
						// Trap target registration happens only in maintenance or running state.
						// TrapTargetSet becomes true only after both the config read and the add
						// succeed, so a failure is retried on the next call.
						if( (ServerBoard.ElementState_e == OperationalState.InMaintenance) ||
							((ServerBoard.ElementState_e == OperationalState.Running)))
						{
							if( !ServerBoard.TrapTargetSet)
							{
								if (ServerBoard.MinorUpdate(_htParams, Constants.POLLING_SERVER_TRAPTARGETCONFIG) == HostErrorStatus.Success)
								{
									if (ServerBoard.ConfigureTrapTarget(_htParams, CUtility.S_getLocalIpAddress(), TrapTargetOperation.Add) == HostErrorStatus.Success)
									{
										ServerBoard.TrapTargetSet = true;
									}
								}
							}

						}
						// Thresholds are sent on each cycle while TresholdsConfigured_B is false;
						// ResetAlertsTreshold clears that flag to force a resend.
						if( (ServerBoard.ElementState_e != OperationalState.Unknown) && !ServerBoard.TresholdsConfigured_B )
						{
							// _htParams must hold boxed UInt32 values under both keys, because
							// unboxing a missing (null) entry or another numeric type throws.
							SDTICapacityInFrame = (UInt32) _htParams[AppSettings.Key_NumberOfClipThreshold_s];
							RemCapacityInPercentage = (UInt32) _htParams[AppSettings.Key_RemCapThresholdInPercentage_s];
							ServerBoard.SetLocalClipThreshold( _htParams, SDTICapacityInFrame, RemCapacityInPercentage);
						}
					}
					else if (m_HostBase_0.HostType == HostType.PC)
					{
						_Alerts_O.AddRange(m_HostBase_0.Update( _htParams, Constants.POLLING_NO_OPTIONS));
					}
					// Reset on each pass so the loop ends unless the check below swaps the object
					// again.
					ChangeType = false;
					HostType ServerType;
					ServerType = m_HostBase_0.DetectedHostType;
					// An Unknown detection keeps the current object; only a known type that
					// differs from the current one triggers a swap.
					if( (ServerType != HostType.Unknown)
						&& (ServerType != m_HostBase_0.HostType))
					{
						if( ServerType == HostType.Server )
						{
							m_HostBase_0 = new CXT(m_HostBase_0.GetIPAdress());
						}
						else
						{
							m_HostBase_0 = new CPC(m_HostBase_0.GetIPAdress(), new ArrayList());
						}
						ChangeType = true;
					}
				} while (ChangeType);
			}
			return HostErrorStatus.Success;
		}
		
		/// <summary>
		/// Handles trap data pushed by the host rather than a poll. For servers it repeats the
		/// state-change check, so a transition into Running still triggers a configuration fetch.
		/// </summary>
		public HostErrorStatus Update( Hashtable _htParams, Hashtable _htTrapData, ArrayList _Alerts_O )
		{
			if( m_HostBase_0.HostType == HostType.Server )
			{
				CXT ServerBoard = (CXT) m_HostBase_0;
				OperationalState NextOpState;
				OperationalState PreviousOpState = ServerBoard.ElementState_e;
				_Alerts_O.AddRange(m_HostBase_0.Update( _htParams, _htTrapData ));
				NextOpState = ServerBoard.ElementState_e;
				if( PreviousOpState != NextOpState)
				{ 
					if (NextOpState == OperationalState.Running)
					{
						_Alerts_O.AddRange(ServerBoard.Update( _htParams, Constants.POLLING_SERVER_CONFIG));
					}
				}
			}
			else
			{
				_Alerts_O.AddRange(m_HostBase_0.Update( _htParams, _htTrapData ));
			}
			return HostErrorStatus.Success;
		}
		
		/// <summary>
		/// Targeted poll driven by bit flags in _PollingOptions_U16, each tested with a bitwise AND
		/// against a Constants mask.
		/// </summary>
		public HostErrorStatus Update( Hashtable _htParams, UInt16 _PollingOptions_U16)
		{
			HostErrorStatus Status = HostErrorStatus.Success;
			if( m_HostBase_0.HostType == HostType.Unknown )
			{
				if( (_PollingOptions_U16 & Constants.POLLING_HOSTTYPE) > 0)
				{
					// Alerts returned by this probe are not collected; only the detected type is
					// used.
					m_HostBase_0.Update( _htParams, Constants.POLLING_NO_OPTIONS );
					if( m_HostBase_0.DetectedHostType == HostType.Unknown )
					{
						// The object is not replaced in this case, so it stays Unknown and the
						// server branch below is skipped.
						Status = HostErrorStatus.SnmpError;
					}
					else 
					{
						if( m_HostBase_0.DetectedHostType == HostType.Server )
						{
							m_HostBase_0 = new CXT(m_HostBase_0.GetIPAdress());
						}
						else
						{
							m_HostBase_0 = new CPC(m_HostBase_0.GetIPAdress(), new ArrayList());
						}
					}
				}
			}
			// Also runs right after a swap. For example, an unknown host detected as a server,
			// with POLLING_SERVER also set, gets its MinorUpdate in this same call, and that
			// status replaces the earlier Success.
			if( m_HostBase_0.HostType == HostType.Server )
			{
				if( (_PollingOptions_U16 & Constants.POLLING_SERVER) > 0)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Status = ServerBoard.MinorUpdate( _htParams, _PollingOptions_U16);
				}
			}
			return Status;
		}

		public HostErrorStatus SetInMaintenance( Hashtable _htParams)
		{
			
			if( m_HostBase_0.HostType != HostType.Server )
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ServerBoard.SetInMaintenance( _htParams);
		}
		

		public void ResetNbNACK_Alert()
		{
			m_HostBase_0.ResetNbNACK_Alert();
		}

        public void IncrementNACKALert()
        {
            m_HostBase_0.IncrementNACKALert();
        }

        public void DecrementNACKALert()
        {
            m_HostBase_0.DecrementNACKALert();
        }

		/// <summary>
		/// Reads and writes go straight to the current base object.
		/// </summary>
		public UInt32 NbNACK_Alert_U32
		{
			get 
			{
				return m_HostBase_0.GetNbNACK_Alert();
			}
			set 
			{
				m_HostBase_0.SetNbNACK_Alert( value);
			}
		}

		public string IPAddress_s
		{
			get 
			{
				return m_HostBase_0.GetIPAdress();
			}
		}

		public string Name_s
		{
			get 
			{
				return m_HostBase_0.GetNameIdentifier();
			}
		}

		public string HostId_s
		{
			get 
			{
				return m_HostBase_0.GetName();
			}
		}

		public HostType HostType_e 
		{
			get 
			{
				return( m_HostBase_0.HostType);
			}
		}

		public Hashtable StateVariables_O
		{
			get 
			{
				return( m_HostBase_0.GetStateVariables());
			}
		}

		public StateVariable GetStateVar(string _Key)
		{
			return m_HostBase_0.GetStateVar( _Key);
		}

		public AlertState AlertState_e
		{
			get 
			{
				return( m_HostBase_0.GetStatus());
			}
		}

		/// <summary>
		/// Delegates to the base object, so a host of any type, including Unknown, can be pinged.
		/// </summary>
		public IPStatus Ping( Hashtable _htParams)
		{
			return m_HostBase_0.Ping( _htParams);
		}

		/// <summary>
		/// This property and the server properties below read CXT only when HostType is Server;
		/// other types get the default set before the check.
		/// </summary>
		public OperationalState ElementState_e 
		{
			get 
			{
				OperationalState Value = OperationalState.Unknown;
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.ElementState_e;
				}
				return(Value);
			}
		}
		public string SoftwareRevision_s 
		{
			get
			{
				string Value=""; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.SoftwareRevision_s;
				}
				return(Value);
			}
		}
		public UInt32 RemainingCapacity_U32 
		{
			get
			{
				UInt32 Value=0; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.RemainingCapacity_U32;
				}
				return(Value);
			}
		}

		public UInt32 NominalCapacity_U32
		{
			get
			{
				UInt32 Value=0; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.NominalCapacity_U32;
				}
				return(Value);
			}
		}
		/// <summary>
		/// Splits seconds into hours, minutes and seconds, each padded to at least two digits. For
		/// example, 3725 gives H=1, leaving 125, so min=2 and sec=5, which yields "01:02:05". Hours
		/// are not capped, so 360000 gives "100:00:00".
		/// </summary>
		public static string s_ConvertCapacityToString( UInt32 _TimeInSec)
		{
			UInt32 H = _TimeInSec/3600;
			_TimeInSec -= H*3600;
			UInt32 min = _TimeInSec/60;
			UInt32 sec = _TimeInSec - min*60;

			string Value = H.ToString("D2")+":"+min.ToString("00")+":"+sec.ToString("00");
				
			return(Value);
		}
		/// <summary>
		/// Returns null for non-servers, so callers must check before enumerating; ProcessList_O
		/// returns an empty list instead.
		/// </summary>
		public Hashtable ModuleTable_O
		{
			get 
			{
				Hashtable Value=null; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.ModuleTable_O;
				}
				return(Value);
			}
		}
		/// <summary>
		/// Static pass-throughs to CXT's ID helpers; they need no instance, so they work whatever
		/// the host type.
		/// </summary>
		public static string S_SrvGetRaidID( int _RaidIndex_n)
		{
			return CXT.S_GetRaidID( _RaidIndex_n);
		}
		public static string S_SrvGetDiskID( int _DiskIndex_n)
		{
			return CXT.S_GetFullDiskID( _DiskIndex_n);
		}
		public static string S_GetPortRS422ID( int _PortIndex_n)
		{
			return CXT.S_GetPortRS422ID( _PortIndex_n);
		}
		public HostErrorStatus SrvExtractLog( Hashtable _htParams)
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ServerBoard.ExtractLog(_htParams);
		}

		/// <summary>
		/// DiskTable_O, RaidTable_O, ConnTable_O and TrapTargets all return null unless the host is
		/// a server.
		/// </summary>
		public Hashtable DiskTable_O
		{
			get 
			{
				Hashtable Value=null; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.DiskTable_O;
				}
				return(Value);
			}
		}
		public Hashtable RaidTable_O
		{
			get 
			{
				Hashtable Value=null; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.RaidTable_O;
				}
				return(Value);
			}
		}
		/// <summary>
		/// Exposes CXT's ControllerTable_O under the name ConnTable_O.
		/// </summary>
		public Hashtable ConnTable_O
		{
			get 
			{
				Hashtable Value=null; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.ControllerTable_O;
				}
				return(Value);
			}
		}
		
		public ArrayList TrapTargets
		{
			get 
			{
				ArrayList Value=null; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.TrapTargets;
				}
				return(Value);
			}
		}

		public LocalIpTrapConfigStatus LocalIpTrapConfigStatus_e
		{
			get 
			{
				LocalIpTrapConfigStatus Value=LocalIpTrapConfigStatus.Unknown; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.LocalIpTrapConfigStatus_e;
				}
				return(Value);
			}
		}

		/// <summary>
		/// _IPAddress_O is forwarded unchanged; the polling Update calls this same CXT method with
		/// the local address and TrapTargetOperation.Add.
		/// </summary>
		public HostErrorStatus ConfigureTrapTarget( Hashtable _htParams, IPAddress _IPAddress_O, 
			TrapTargetOperation _Operation_e)
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ( ServerBoard.ConfigureTrapTarget(_htParams, _IPAddress_O, _Operation_e));
		}
		public HostErrorStatus Reboot( Hashtable _htParams)
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ServerBoard.Reboot( _htParams);
		}
		/// <summary>
		/// Does not contact the host. Clearing the flag makes the next polling Update resend
		/// thresholds read from its _htParams.
		/// </summary>
		public HostErrorStatus ResetAlertsTreshold()
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			ServerBoard.TresholdsConfigured_B = false;
			return( HostErrorStatus.Success);
		}

		/// <summary>
		/// Non-servers get a new value with an empty revision and Unknown status; for servers that
		/// prepared default is discarded.
		/// </summary>
		public AGENT_SOFT_REV AgentSoftRev_X
		{
			get
			{
				AGENT_SOFT_REV Value=new AGENT_SOFT_REV();
				Value.Revision_s = "";
				Value.Status_e = AgentSoftRevStatus.Unknown;
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.AgentSoftRev_X;
				}
				return(Value);
			}
		}

		public HostErrorStatus UpdateCodes( Hashtable _htParams)
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ServerBoard.UpdateCodes( _htParams);
		}

		public HostErrorStatus UpdateModules( Hashtable _htParams)
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ServerBoard.UpdateModules( _htParams);
		}

		public ArrayList Codes
		{
			get
			{
				ArrayList Value=null; 
				if ( m_HostBase_0.HostType == HostType.Server)
				{
					CXT ServerBoard = (CXT) m_HostBase_0;
					Value = ServerBoard.Codes;
				}
				return(Value);
			}
		}
		public HostErrorStatus ActivateAgentLog( Hashtable _htParams)
		{
			if ( m_HostBase_0.HostType != HostType.Server)
			{
				return HostErrorStatus.BadHostType;
			}
			CXT ServerBoard = (CXT) m_HostBase_0;
			return ServerBoard.ActivateAgentLog( _htParams);
		}

		/// <summary>
		/// Non-PC hosts get a new empty list rather than null.
		/// </summary>
		public ArrayList ProcessList_O
		{
			get 
			{
				ArrayList ProcessList = new ArrayList();
				if ( m_HostBase_0.HostType == HostType.PC)
				{
					CPC CurrentPC = (CPC) m_HostBase_0;
					ProcessList = CurrentPC.GetProcessList();
				}
				return(ProcessList);
			}
		}
	}
}
