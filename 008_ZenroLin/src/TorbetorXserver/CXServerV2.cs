/*
 * Turns the SNMP view of one server into state variables and alert texts for the monitoring host.
 * UpdateStatus first applies trap results and runs a poll through the MIB object. Then, under a
 * write lock, PrivateUpdateStatus walks each group of MIB values. For each group it maps the value
 * to an AlertState, adds a named StateVariable, and appends an alert text only when the state has
 * just changed into a bad one, comparing against the previous poll's state kept in fields.
 * Controller, channel, disk, RAID and enclosure collections are rebuilt each poll and swapped in,
 * and read-locked properties hand them out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using ZenroLin.TorbetorCommon;
using ZenroLin.Host;

namespace ZenroLin.TorbetorXserver
{
	/// <summary>
	/// Managing TORBETOR Agent instance. TORBETOR Agent is a SNMP Middleman in a TORBETOR XServer
	/// </summary>
	internal class CXServerV2 : CTorbetorPdrtBase
	{
		//Alert variables
		private AlertState m_ProductAlertState_e;
		/// <summary>
		/// Last controller state per RS422 port slot. Alerts compare against it, so a Disconnected
		/// alert fires on the change and not on every poll. Slots whose type is Unknown or
		/// NoController keep their old value because PrivateUpdateStatus does not update them.
		/// </summary>
		private ControllerState[] m_pOldControllerState_e;
		/// <summary>
		/// Last signal state per genlock or LTC slot. A slot alerts only when its new state differs
		/// from this value and maps to NotOK.
		/// </summary>
		private SignalState[] m_pOldSignalState_e;
		private AlertState m_StatePSU_e;
		private AlertState m_StateSDTIConnection_e;
		private AlertState m_StateSDTITraffic_e;
		private AlertState m_StateNetDB_e;
		/// <summary>
		/// Per-disk alert state from the previous poll, indexed by the disk's position in the MIB
		/// disk table rather than by its display name.
		/// </summary>
		private AlertState[] m_StateDisk_e;
		private AlertState m_StateNbClip_e;
		private AlertState m_StateRemCap_e;
		private AlertState m_GgbPort1_e;
		private AlertState m_GgbPort2_e;
		private AlertState m_PcLan1OperStatusAlertState_e;
		private AlertState m_PcLan2OperStatusAlertState_e;
		private AlertState m_GigE1OperStatusAlertState_e;
		private AlertState m_GigE2OperStatusAlertState_e;
		/// <summary>
		/// Per-enclosure PSU, fan and thermal alert states from the previous poll, indexed by
		/// enclosure position. Each poll resets an entry to Unknown before deriving the new state,
		/// so a value that matches no case reads as Unknown.
		/// </summary>
		private AlertState[] m_pStatePSUHDX_e;
		private AlertState[] m_pStateFanHDX_e;
		private AlertState[] m_pStateThermalHDX_e;

		/// <summary>
		/// Last seen video and embedded-audio input states of one recorder channel. They are kept
		/// so that a channel's Video or Audio Embedded alert fires only when that input state
		/// changes.
		/// </summary>
		private struct REC_AV_STATE
		{
			public SignalState VideoState_e;
			public SignalState AudioEmbedState_e;
		}
		/// <summary>
		/// One entry per channel position, indexed the same way as the MIB channel table.
		/// </summary>
		private REC_AV_STATE[] m_pRecorderAVState_X;

		// Variable to store RAID errors
		private struct RAID_RW_ERROR
		{
			/// <summary>
			/// Cumulative read and write failure counters of one RAID, as read at the previous
			/// poll. An alert fires only when the new counter is larger, so a counter that stays at
			/// 3 raises nothing.
			/// </summary>
			public uint m_ReadFailed_U32;
			public uint m_WriteFailed_U32;
		}
		/// <summary>
		/// Indexed by position in the MIB RAID list. All counters start at zero, so any non-zero
		/// count seen at the first poll raises an alert.
		/// </summary>
		private RAID_RW_ERROR[] m_RaidRwErrors_X;
		private AlertState m_StateOsRemFreeDiskSpace_e;


		//The MIB class, which handles the SNMP specific communication
		private CTorbetorServerXServerMib m_TorbetorServerXServerMib_O;
		/// <summary>
		/// Stays false until SetLocalClipThreshold returns NoError. While it is false, every
		/// polling call resends the clip-count and remaining-capacity thresholds. The
		/// TresholdsConfigured_B setter can clear it to force another send.
		/// </summary>
		private bool m_TresholdsConfigured_B;
		/// <summary>
		/// Stays true until a poll returns NoError, and while true UpdateStatus forces
		/// PollingOption.All. The FirstPolling_B setter can set it again.
		/// </summary>
		private bool mFirstPolling_B;

		/// <summary>
		/// This class only assigns these collections whole, with newly built objects from
		/// PrivateUpdateStatus. A reference that a property handed out earlier therefore keeps the
		/// poll it came from.
		/// </summary>
		private System.Collections.ArrayList m_Enclosures_O;
		private System.Collections.Hashtable m_htDisks;
		private System.Collections.Hashtable m_htRaids;
		private System.Collections.Hashtable m_htControllers;
		/// <summary>
		/// CHANNEL records built during the last poll. Channels_O returns this list under the read
		/// lock.
		/// </summary>
		private System.Collections.ArrayList m_Channels_O;
		/// <summary>
		/// Remaining and nominal storage capacity as reported by the MIB, formatted with
		/// CUtility.S_TimeInSecToString. After each poll the nominal value is at least the
		/// remaining value.
		/// </summary>
		private uint m_StrRemainCap_U32;
		private uint m_StrNominalCap_U32;
		private XsrvStrType m_StrType_e;
		private RaidType m_RaidType_e;
		private LoopRecording m_LoopRecording_e;
		private uint m_StrFieldCounter_U32;
		private RecFieldCounterStatus m_StrFieldCounterStatus_e;
		/// <summary>
		/// Guards the fields that PrivateUpdateStatus rewrites. The write lock is held for the
		/// whole rebuild, and the table and info properties take the read lock, so readers using
		/// them wait until a rebuild has finished.
		/// </summary>
		private ReaderWriterLockSlim RWL;

		/// <summary>
		/// Last values of the RAID access, OS division, responsiveness and backup flags. Each is
		/// compared with the new MIB value so that its alert text is added once per change into the
		/// bad value.
		/// </summary>
		private RaidAccessWarning m_RaidAccess;
		private OSDiv0Status m_OSDiv0Status;
		private SystemResponsiveness m_SystemResponsiveness;
		private SystemBackup m_SystemBackup;
		/// <summary>
		/// Last temperature states from the MIB. They are used only to detect a change into Warning
		/// or Critical for the single combined temperature alert.
		/// </summary>
		private TemperatureState tempBoardState;
		private TemperatureState tempMemoryState;
		private TemperatureState tempCPUState;
		private TemperatureState tempStorageState;
		/// <summary>
		/// Per-codec temperature states, filled by position in the MIB's order by the VCodec loop
		/// in PrivateUpdateStatus.
		/// </summary>
		private TemperatureState[] tempVCodecState = new TemperatureState[8];
		/// <summary>
		/// Previous licence-expiry flags for the 24-hour, 1-hour, 10-minute and expired levels.
		/// Each level alerts once when its flag changes to Detected.
		/// </summary>
		private XsrvAsLackLicencesType asLackLicences24;
		private XsrvAsLackLicencesType asLackLicences1;
		private XsrvAsLackLicencesType asLackLicences10M;
		private XsrvAsLackLicencesType asLackLicencesStopped;


		/// <summary>
		/// Creates the MIB wrapper on the host's SNMP object and sets every stored state to
		/// Unknown, RAID counters to zero and collections to empty. Because stored states start at
		/// Unknown, anything found NotOK at the first poll raises its alert. The host is cast to
		/// CTorbetorAgent to read the write community string, so it must be of that type.
		/// </summary>
		public CXServerV2(CHostBase _HostBase_O)
			: base(_HostBase_O)
		{
			_HostBase_O.Snmp_O.ToLogFile("CXServerV2: constructor");

			RWL = new ReaderWriterLockSlim();
			m_TorbetorServerXServerMib_O = new CTorbetorServerXServerMib(_HostBase_O.Snmp_O);
			m_TresholdsConfigured_B = false;
			mFirstPolling_B = true;
			//Write access
			_HostBase_O.Snmp_O.CommunityWrite = ((CTorbetorAgent)_HostBase_O).GetSNMPCommunityString;

			//Alert initi
			m_ProductAlertState_e = AlertState.Unknown;
			// Array sizes come from the MIB's fixed table limits, and PrivateUpdateStatus indexes
			// these arrays with the same limits.
			m_pOldControllerState_e = new ControllerState[CTorbetorServerXServerMib.S_MaxController_i];
			{
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxController_i; i++)
				{
					m_pOldControllerState_e[i] = ControllerState.Unknown;
				}
			}

			m_pOldSignalState_e = new SignalState[CTorbetorServerXServerMib.S_MaxSignal_i];
			{
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxSignal_i; i++)
				{
					m_pOldSignalState_e[i] = SignalState.Unknown;
				}
			}

			m_pRecorderAVState_X = new REC_AV_STATE[CTorbetorServerXServerMib.S_MaxRec];
			{
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxRec; i++)
				{
					m_pRecorderAVState_X[i].VideoState_e = SignalState.Unknown;
					m_pRecorderAVState_X[i].AudioEmbedState_e = SignalState.Unknown;
				}
			}

			m_RaidRwErrors_X = new RAID_RW_ERROR[CTorbetorServerXServerMib.S_MaxRaid_i];
			{
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxRaid_i; i++)
				{
					m_RaidRwErrors_X[i].m_ReadFailed_U32 = 0;
					m_RaidRwErrors_X[i].m_WriteFailed_U32 = 0;
				}
			}

			m_StateDisk_e = new AlertState[CTorbetorServerXServerMib.S_MaxDisk_i];
			{
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxDisk_i; i++)
				{
					m_StateDisk_e[i] = AlertState.Unknown;
				}
			}
			m_StatePSU_e = AlertState.Unknown;
			m_StateSDTIConnection_e = AlertState.Unknown;
			m_StateSDTITraffic_e = AlertState.Unknown;
			m_StateNetDB_e = AlertState.Unknown;
			m_StateNbClip_e = AlertState.Unknown;
			m_StateRemCap_e = AlertState.Unknown;

			// The collections start empty, so the properties return empty collections before the
			// first poll completes.
			m_Enclosures_O = new System.Collections.ArrayList();
			m_htDisks = new System.Collections.Hashtable();
			m_htRaids = new System.Collections.Hashtable();
			m_htControllers = new System.Collections.Hashtable();
			m_Channels_O = new System.Collections.ArrayList();
			m_StrRemainCap_U32 = m_StrNominalCap_U32 = 0;
			m_StrType_e = XsrvStrType.Unknown;
			m_RaidType_e = RaidType.Unknown;
			m_LoopRecording_e = LoopRecording.Unknown;

			m_GgbPort1_e = AlertState.Unknown;
			m_GgbPort2_e = AlertState.Unknown;
			m_PcLan1OperStatusAlertState_e = AlertState.Unknown;
			m_PcLan2OperStatusAlertState_e = AlertState.Unknown;
			m_GigE1OperStatusAlertState_e = AlertState.Unknown;
			m_GigE2OperStatusAlertState_e = AlertState.Unknown;

			m_pStatePSUHDX_e = new AlertState[CTorbetorServerXServerMib.S_MaxEncl_i];
			m_pStateFanHDX_e = new AlertState[CTorbetorServerXServerMib.S_MaxEncl_i];
			m_pStateThermalHDX_e = new AlertState[CTorbetorServerXServerMib.S_MaxEncl_i];
			{
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxEncl_i; i++)
				{
					m_pStatePSUHDX_e[i] = AlertState.Unknown;
					m_pStateFanHDX_e[i] = AlertState.Unknown;
					m_pStateThermalHDX_e[i] = AlertState.Unknown;
				}
			}
			m_StateOsRemFreeDiskSpace_e = AlertState.Unknown;
		}

		#region CTorbetorAgent Overrides
		/// <summary>
		/// Connects to SNMP host, gets various data, disconnects from SNMP host
		/// </summary>
		public override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
		{
			// check each X Server notification
			if (_Params_X.htTrapResults_O != null)
			{
				// Trap results are applied to the MIB before any poll in this call. A null trap
				// table skips this step.
				m_TorbetorServerXServerMib_O.Update(_Params_X.htTrapResults_O);
			}

			// With PollingOption.None no SNMP request is made. PrivateUpdateStatus below then
			// rebuilds the results from the values the MIB object already holds.
			if (_Params_X.PollingOption_e != PollingOption.None)
			{
				//Fix  agent Software revision
				m_TorbetorServerXServerMib_O.AgentSoftRev_s = mAgentSoftRev_s;

				//Gets all data available first time we connect to xserver then we can adapt the polling to the xserver mode.
				if (mFirstPolling_B)
				{
					// Forced to All until one poll succeeds, so a failed first poll is repeated in
					// full on the next call.
					_Params_X.PollingOption_e = PollingOption.All;
				}

				// get PDU data from the agent through the SNMP protocol
				_Results_X.SnmpErrorType_e = m_TorbetorServerXServerMib_O.GetValues(_Params_X.htPollingParams_O, _Params_X.PollingOption_e);
				// Only an error-free poll ends first-poll mode. The SNMP error type is returned to
				// the caller in either case.
				if (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError)
				{
					mFirstPolling_B = false;
				}

				//If the thresholds are not set there are changed
				if (!m_TresholdsConfigured_B)
				{
					// Both thresholds are unboxed from the polling parameters as uint. These keys
					// must therefore hold boxed uint values, or the cast throws
					// InvalidCastException.
					uint l_NumberOfClipThreshold_U32 = (uint)_Params_X.htPollingParams_O[AppSettings.Key_NumberOfClipThreshold_s];
					uint l_RemCapThresholdInPercentage_U32 = (uint)_Params_X.htPollingParams_O[AppSettings.Key_RemCapThresholdInPercentage_s];

					// set the ClipThreshold, RemCapThreshold in SNMP agent
					if (m_TorbetorServerXServerMib_O.SetLocalClipThreshold(_Params_X.htPollingParams_O, l_NumberOfClipThreshold_U32, l_RemCapThresholdInPercentage_U32) == HostErrorStatus.NoError)
					{
						// Set only on NoError, so a failed threshold set is retried on every
						// polling call.
						m_TresholdsConfigured_B = true;
					}
				}
			}

			// if not polling all, return previously retrieved SNMP agents info.
			RWL.EnterWriteLock();
			// The write lock covers only the rebuild; the SNMP exchange above runs outside it. The
			// finally block releases the lock even if the rebuild throws.
			try
			{
				PrivateUpdateStatus(_Params_X, ref _Results_X);
			}
			finally
			{
				RWL.ExitWriteLock();
			}
		}

		/// <summary>
		/// Builds the whole result set from MIB values in a fixed order: product, PSU, network
		/// ports, controllers, genlock, channels, codecs, video standard, recorder capacity, XNet,
		/// storage, enclosures, RAIDs, disks, field counter, OS space, temperatures, configuration,
		/// licences, overall state, PTP. Each group follows one pattern: keep the old stored state,
		/// derive the new one, add a StateVariable, and add an alert only when the state changed
		/// and is now bad. It must run under the write lock because it rewrites the fields the
		/// properties read.
		/// </summary>
		private void PrivateUpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
		{
			// set Product alert state
			AlertState l_OldProductAlertState_e = m_ProductAlertState_e;
			// Any product state other than Running counts as NotOK, both for this variable and for
			// the overall alert.
			m_ProductAlertState_e = ((State_e == TorbetorCommon.TorbetorPrdtState.Running) ? AlertState.OK : AlertState.NotOK);

			// add Product data to results
			_Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_State_s, new StateVariable(State_e.ToString(), m_ProductAlertState_e));
			// Going from Running to Faulty adds "Status: faulty" once, and staying Faulty adds
			// nothing. Moving from Faulty to another non-running state adds nothing either,
			// because only the alert state is compared.
			if ((m_ProductAlertState_e != l_OldProductAlertState_e) && (m_ProductAlertState_e == AlertState.NotOK))
			{
				_Results_X.Alerts_O.Add(State_e == TorbetorCommon.TorbetorPrdtState.Faulty ? "Status: faulty" : "Status: not running");
			}
			// Type, serial number, software revision and description use AlertState.Property. The
			// overall alert check at the end of the method does not include them.
			_Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_Type_s, new StateVariable(CTorbetorPrdtProperty.S_TorbetorPdrtTypeToString(m_Prdt_X.Type_e), AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_SerialNumber_s, new StateVariable(m_Prdt_X.SerialNumber_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_SoftRev_s, new StateVariable(m_Prdt_X.SoftRev_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_MgPrdtDescrption_s, new StateVariable(m_Prdt_X.MgPrdtDescription_s, AlertState.Property));

			// get PSU state
			AlertState l_OldBPsuAlertState = m_StatePSU_e;
			string l_pPsu_c = "Unknown";
			m_StatePSU_e = AlertState.Unknown;
			// NoRedundancy shows "OK" but keeps the alert state Unknown. A value matching no case
			// shows "Unknown" with an Unknown state. Only the two PSU fault values are NotOK.
			switch (m_TorbetorServerXServerMib_O.RedundantPsu_e)
			{
				case PsuRedundancy.NoRedundancy:
					m_StatePSU_e = AlertState.Unknown;
					l_pPsu_c = "OK";
					break;
				case PsuRedundancy.Ok:
					m_StatePSU_e = AlertState.OK;
					l_pPsu_c = "OK";
					break;
				case PsuRedundancy.Psu1Fault:
					m_StatePSU_e = AlertState.NotOK;
					l_pPsu_c = "!PSU1";
					break;
				case PsuRedundancy.Psu2Fault:
					m_StatePSU_e = AlertState.NotOK;
					l_pPsu_c = "!PSU2";
					break;
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PSU_s, new StateVariable(l_pPsu_c, m_StatePSU_e));
			// The alert text is the same short label shown in the variable, for example "!PSU2".
			if ((m_StatePSU_e != l_OldBPsuAlertState) && (m_StatePSU_e == AlertState.NotOK))
			{
				_Results_X.Alerts_O.Add(l_pPsu_c);
			}

			// PC Lan interface info
			ETHCFG_ENTRY[] l_pEthCfg_X = m_TorbetorServerXServerMib_O.pEthCfg_X;
			// Uses fixed positions in the Ethernet configuration table. Entry 0 is PC LAN 1, 5 is
			// PC LAN 2, 1 and 2 are the GbE ports, and 3 is XNet. The table must therefore have at
			// least six entries.
			int l_PcLan1Idx_i = 0;
			// An empty address from the server is replaced by the address the MIB object resolved
			// for the host, so the variable is not left blank.
			string l_IPAddressMtpc1_s = string.IsNullOrEmpty(l_pEthCfg_X[l_PcLan1Idx_i].IpAddress_s) ? m_TorbetorServerXServerMib_O.GetIpAddress().ToString() : l_pEthCfg_X[l_PcLan1Idx_i].IpAddress_s;  // Use resolver IP Address if Xserver is not able to set its IP from MasterCntrl
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPAddressMtpc1_s, new StateVariable(l_IPAddressMtpc1_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpc1_s, new StateVariable(l_pEthCfg_X[l_PcLan1Idx_i].IpMask_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc1_s, new StateVariable(l_pEthCfg_X[l_PcLan1Idx_i].DefGateway_s, AlertState.Property));
			IfOperStatus l_IfOperStatus_e = l_pEthCfg_X[l_PcLan1Idx_i].IfOperStatus_e;
			// Only Down and the two degraded-down states map to NotOK. Every other operational
			// status reads OK.
			AlertState l_AlertState_e = IfOperStatusToAlertState(l_IfOperStatus_e);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusMtpc1_s, new StateVariable(TorbetorServerConverter.IfOperationalStatusToString(l_IfOperStatus_e, l_pEthCfg_X[l_PcLan1Idx_i].IfRedundancy_e), l_AlertState_e));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IpModeMtpc1_s, new StateVariable(l_pEthCfg_X[l_PcLan1Idx_i].IpMode_e.ToString(), AlertState.Property));
			// The stored state is updated after the comparison whether or not an alert was added,
			// so the alert fires only on the transition.
			if (l_AlertState_e != m_PcLan1OperStatusAlertState_e && l_AlertState_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("LAN PC1: operational status is " + IfOperStatusToAlertSuffix(l_IfOperStatus_e, l_pEthCfg_X[l_PcLan1Idx_i].IfRedundancy_e));
			}
			m_PcLan1OperStatusAlertState_e = l_AlertState_e;
			//
			int l_PcLan2Idx_i = 5;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPAddressMtpc2_s, new StateVariable(l_pEthCfg_X[l_PcLan2Idx_i].IpAddress_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PhysAddressMtpc2_s, new StateVariable(l_pEthCfg_X[l_PcLan2Idx_i].IfPhysAddress, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpc2_s, new StateVariable(l_pEthCfg_X[l_PcLan2Idx_i].IpMask_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc2_s, new StateVariable(l_pEthCfg_X[l_PcLan2Idx_i].DefGateway_s, AlertState.Property));
			IfOperStatus l_IfOperStatusPcLan2_e = l_pEthCfg_X[l_PcLan2Idx_i].IfOperStatus_e;
			AlertState l_AlertStateIpMtpc2_e = IfOperStatusToAlertState(l_IfOperStatusPcLan2_e);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusMtpc2_s, new StateVariable(TorbetorServerConverter.IfOperationalStatusToString(l_IfOperStatusPcLan2_e, l_pEthCfg_X[l_PcLan2Idx_i].IfRedundancy_e), l_AlertStateIpMtpc2_e));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IpModeMtpc2_s, new StateVariable(l_pEthCfg_X[l_PcLan2Idx_i].IpMode_e.ToString(), AlertState.Property));
			// Unlike PC LAN 1, this alert also requires entry 5 to identify itself as PcLan2.
			// Another interface in that slot still shows its status but raises no LAN PC2 alert.
			if (l_pEthCfg_X[l_PcLan2Idx_i].IfIdentifier_e == IfIdentifier.PcLan2 && l_AlertStateIpMtpc2_e != m_PcLan2OperStatusAlertState_e && l_AlertStateIpMtpc2_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("LAN PC2: operational status is " + IfOperStatusToAlertSuffix(l_IfOperStatusPcLan2_e, l_pEthCfg_X[l_PcLan2Idx_i].IfRedundancy_e));
			}
			m_PcLan2OperStatusAlertState_e = l_AlertStateIpMtpc2_e;

			// Gbe Port 1 configuration
			int l_GigE1Idx_i = 1;
			int l_GigE2Idx_i = 2;
			int l_GigEXNetIdx_i = 3;
			IPStatus l_GigE1Status_e = IPStatus.Unknown;
			IPStatus l_GigE2Status_e = IPStatus.Unknown;
			// When ICMP polling is disabled, both statuses stay IPStatus.Unknown, which the checks
			// below treat as OK. The enable setting is unboxed as bool and the timeout as uint.
			if ((bool)_Params_X.htPollingParams_O[AppSettings.Key_ICMPPollingEnabled_s])
			{
				l_GigE1Status_e = CUtility.S_ICMPPing(l_pEthCfg_X[l_GigE1Idx_i].IpAddress_s, (uint)_Params_X.htPollingParams_O[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
				l_GigE2Status_e = CUtility.S_ICMPPing(l_pEthCfg_X[l_GigE2Idx_i].IpAddress_s, (uint)_Params_X.htPollingParams_O[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
			}
			// Success, BadDestination and Unknown count as reachable. Any other ping result, such
			// as TimedOut, makes the port NotOK.
			AlertState l_GgbPort1_e = (l_GigE1Status_e == IPStatus.Success || l_GigE1Status_e == IPStatus.BadDestination || l_GigE1Status_e == IPStatus.Unknown) ? AlertState.OK : AlertState.NotOK;
			if (l_GgbPort1_e != m_GgbPort1_e && l_GgbPort1_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Gbe Port1: no response to ICMP polling");
			}
			m_GgbPort1_e = l_GgbPort1_e;
			// The port variable shows the IP address but carries the ping-based alert state. The
			// operational status gets its own variable below.
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPort1_s, new StateVariable(l_pEthCfg_X[l_GigE1Idx_i].IpAddress_s, m_GgbPort1_e));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbIpMask1_s, new StateVariable(l_pEthCfg_X[l_GigE1Idx_i].IpMask_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway1_s, new StateVariable(l_pEthCfg_X[l_GigE1Idx_i].DefGateway_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPhysIf1_s, new StateVariable(TorbetorServerConverter.EthPhysIfTypeToString(l_pEthCfg_X[l_GigE1Idx_i].EthPhysIfType_e), AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PhysAddressGigE1_s, new StateVariable(l_pEthCfg_X[l_GigE1Idx_i].IfPhysAddress, AlertState.Property));
			// Operational status and ping result are tracked in separate fields, so one port can
			// raise both alerts in the same poll.
			AlertState l_GigE1AlertState_e = IfOperStatusToAlertState(l_pEthCfg_X[l_GigE1Idx_i].IfOperStatus_e);
			if (l_GigE1AlertState_e != m_GigE1OperStatusAlertState_e && l_GigE1AlertState_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Gbe Port1: operational status is " + IfOperStatusToAlertSuffix(l_pEthCfg_X[l_GigE1Idx_i].IfOperStatus_e, l_pEthCfg_X[l_GigE1Idx_i].IfRedundancy_e));
			}
			m_GigE1OperStatusAlertState_e = l_GigE1AlertState_e;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusGbe1_s, new StateVariable(TorbetorServerConverter.IfOperationalStatusToString(l_pEthCfg_X[l_GigE1Idx_i].IfOperStatus_e, l_pEthCfg_X[l_GigE1Idx_i].IfRedundancy_e), l_GigE1AlertState_e));

			// Gbe Port 2 configuration
			AlertState l_GgbPort2_e = (l_GigE2Status_e == IPStatus.Success || l_GigE2Status_e == IPStatus.BadDestination || l_GigE2Status_e == IPStatus.Unknown) ? AlertState.OK : AlertState.NotOK;
			if (l_GgbPort2_e != m_GgbPort2_e && l_GgbPort2_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Gbe Port2: no response to ICMP polling");
			}
			m_GgbPort2_e = l_GgbPort2_e;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPort2_s, new StateVariable(l_pEthCfg_X[l_GigE2Idx_i].IpAddress_s, m_GgbPort2_e));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbIpMask2_s, new StateVariable(l_pEthCfg_X[l_GigE2Idx_i].IpMask_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway2_s, new StateVariable(l_pEthCfg_X[l_GigE2Idx_i].DefGateway_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPhysIf2_s, new StateVariable(TorbetorServerConverter.EthPhysIfTypeToString(l_pEthCfg_X[l_GigE2Idx_i].EthPhysIfType_e), AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PhysAddressGigE2_s, new StateVariable(l_pEthCfg_X[l_GigE2Idx_i].IfPhysAddress, AlertState.Property));
			AlertState l_GigE2AlertState_e = IfOperStatusToAlertState(l_pEthCfg_X[l_GigE2Idx_i].IfOperStatus_e);
			if (l_GigE2AlertState_e != m_GigE2OperStatusAlertState_e && l_GigE2AlertState_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Gbe Port2: operational status is " + IfOperStatusToAlertSuffix(l_pEthCfg_X[l_GigE2Idx_i].IfOperStatus_e, l_pEthCfg_X[l_GigE2Idx_i].IfRedundancy_e));
			}
			m_GigE2OperStatusAlertState_e = l_GigE2AlertState_e;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusGbe2_s, new StateVariable(TorbetorServerConverter.IfOperationalStatusToString(l_pEthCfg_X[l_GigE2Idx_i].IfOperStatus_e, l_pEthCfg_X[l_GigE2Idx_i].IfRedundancy_e), l_GigE2AlertState_e));

			// Gbe XNet configuration
			string l_IPAddressMtpcXNet_s = string.IsNullOrEmpty(l_pEthCfg_X[l_GigEXNetIdx_i].IpAddress_s) ? m_TorbetorServerXServerMib_O.GetIpAddress().ToString() : l_pEthCfg_X[l_GigEXNetIdx_i].IpAddress_s; // Use resolver IP Address if Xserver is not able to set its IP from MasterCntrl
			// Same fallback as PC LAN 1: the resolved host address replaces an empty XNet address.
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPAddressMtpcXNet_s, new StateVariable(l_IPAddressMtpcXNet_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpcXNet_s, new StateVariable(l_pEthCfg_X[l_GigEXNetIdx_i].IpMask_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpcXNet_s, new StateVariable(l_pEthCfg_X[l_GigEXNetIdx_i].DefGateway_s, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_XNetPhys_s, new StateVariable(l_pEthCfg_X[l_GigEXNetIdx_i].IfPhysAddress, AlertState.Property));
			//Gb sdti
			if (l_pEthCfg_X[l_GigEXNetIdx_i].IfPhysAddress != "000000000000")
			{
				// ok
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusXnet_s, new StateVariable("Detected", AlertState.Property));
			}
			else
			{
				// not present
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusXnet_s, new StateVariable("Not detected", AlertState.Property));
			}

			// SDTI Open Connections
			string val = m_TorbetorServerXServerMib_O.GigEOpenConn_U32 + "/" + m_TorbetorServerXServerMib_O.GigEMaxConn_U32;
			// Shown as open and maximum connections, for example "3/8".
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GigEOpenConn_s, new StateVariable(val, AlertState.Property));

			// controllers
			AlertState l_ControllersAlertState_e = AlertState.OK;
			StringBuilder disconnected_sb = new StringBuilder();
			Hashtable l_htControllers = new Hashtable();
			CONTROLLER_ENTRY[] l_pController_X = m_TorbetorServerXServerMib_O.pController_X;
			// Every controller slot is visited. Slots with Unknown or NoController type still get
			// a port variable with Unknown state, but are left out of the controller table and the
			// summary. A Disconnected controller turns the summary NotOK, adds its type to the
			// summary text, and alerts once when its slot changes to Disconnected.
			for (int i = 0; i < CTorbetorServerXServerMib.S_MaxController_i; i++)
			{
				ControllerType type = l_pController_X[i].Type_e;
				ControllerState state = l_pController_X[i].State_e;

				CONTROLLER l_Controller_X = default(CONTROLLER);
				// Connection text is empty for an unknown connection type. Otherwise it is the
				// type and number, for example "Ethernet #2".
				l_Controller_X.Connection_s = (l_pController_X[i].ConType_e == ControllerConType.Unknown) ? "" : l_pController_X[i].ConType_e.ToString() + " #" + l_pController_X[i].ConNumber_U32.ToString();
				l_Controller_X.pName_c = type.ToString();
				l_Controller_X.pState_c = state.ToString();
				string l_ControllerType_s = type.ToString();

				if (type == ControllerType.Unknown || type == ControllerType.NoController)
				{
					l_Controller_X.ControllerAlertState_e = AlertState.Unknown;
				}
				else
				{
					l_Controller_X.ControllerAlertState_e = (state == ControllerState.Disconnected) ? AlertState.NotOK : AlertState.OK;
					// The table is keyed by slot index, so its keys have gaps where slots hold no
					// controller.
					l_htControllers.Add(i, l_Controller_X);
					if (state == ControllerState.Disconnected)
					{
						// The first disconnected type is added without a separator and each later
						// one after ", ". The summary then appends the Disconnected state name to
						// the joined list.
						disconnected_sb.Append((disconnected_sb.Length == 0 ? "" : ", ") + type.ToString());
						l_ControllersAlertState_e = AlertState.NotOK;

						string l_Message_s = type.ToString() + " on " + CTorbetorXsrvProperty.S_GetPortRS422ID(i) + " " + state.ToString();
						if (m_pOldControllerState_e[i] != state)
						{
							_Results_X.Alerts_O.Add(l_Message_s);
						}
					}
					m_pOldControllerState_e[i] = state;
				}
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GetPortRS422ID(i), new StateVariable(l_ControllerType_s, l_Controller_X.ControllerAlertState_e));
			}
			// The new table replaces the old one in a single assignment. Tables returned earlier
			// by ControllerTable_O keep the previous poll's controllers.
			m_htControllers = l_htControllers;
			string l_ControllerStatus_s;
			if (l_ControllersAlertState_e == AlertState.OK)
			{
				l_ControllerStatus_s = "OK";
			}
			else if (l_ControllersAlertState_e == AlertState.NotOK)
			{
				// The summary text is the joined list of disconnected controller types followed by
				// a space and "Disconnected".
				l_ControllerStatus_s = disconnected_sb.ToString() + " " + ControllerState.Disconnected.ToString();
			}
			else
			{
				l_ControllerStatus_s = "Unknown";
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_ConController_s, new StateVariable(l_ControllerStatus_s, l_ControllersAlertState_e));

			// genlock
			AlertState[] l_pAlertState_e = new AlertState[2];
			// Alert states of the first two signal slots. These two entries also feed the overall
			// alert state at the end of the method.
			AVSIGNAL_ENTRY[] l_pSignal_X = m_TorbetorServerXServerMib_O.pSignal_X;
			// Unknown maps to Unknown, Valid to OK, and any other signal state to NotOK. Only LTC
			// input and the three reference input types produce a variable and an alert. Every
			// slot's state is still stored for the next poll.
			for (int i = 0; i < CTorbetorServerXServerMib.S_MaxSignal_i; i++)
			{
				switch (l_pSignal_X[i].State_e)
				{
					case SignalState.Unknown:
						l_pAlertState_e[i] = AlertState.Unknown;
						break;
					case SignalState.Valid:
						l_pAlertState_e[i] = AlertState.OK;
						break;
					default:
						l_pAlertState_e[i] = AlertState.NotOK;
						break;
				}
				string l_tmp = "";
				string l_tmp2 = l_pSignal_X[i].State_e.ToString();
				switch (l_pSignal_X[i].Type_e)
				{
					case SignalType.LtcIn:
						l_tmp = CTorbetorXsrvProperty.S_AnalogLTC_s;
						break;
					case SignalType.RefInBlackBurst:
						l_tmp = CTorbetorXsrvProperty.S_Genlock_s;
						// Genlock text is the state name plus the reference kind, for example
						// "Valid blackburst".
						l_tmp2 = l_tmp2 + " blackburst";
						break;
					case SignalType.RefInTriLevel:
						l_tmp = CTorbetorXsrvProperty.S_Genlock_s;
						l_tmp2 = l_tmp2 + " triLevel";
						break;
					case SignalType.RefInPTP:
						l_tmp = CTorbetorXsrvProperty.S_Genlock_s;
						l_tmp2 = l_tmp2 + " PTP";
						break;
				}
				if (l_tmp != "")
				{
					_Results_X.StateVariables_O.Add(l_tmp, new StateVariable(l_tmp2, l_pAlertState_e[i]));
					// Alerts only when the state changed since the last poll and is now bad. The
					// alert text uses the signal's alias rather than the variable name.
					if (l_pSignal_X[i].State_e != m_pOldSignalState_e[i] && l_pAlertState_e[i] == AlertState.NotOK)
					{
						_Results_X.Alerts_O.Add(l_pSignal_X[i].Alias_s + " " + l_pSignal_X[i].State_e.ToString());
					}
				}
				m_pOldSignalState_e[i] = l_pSignal_X[i].State_e;
			}

			// channels
			AV_CHANNEL_ENTRY[] l_pChnEntry_X = m_TorbetorServerXServerMib_O.pChnEntry_X;
			bool l_StreamsOk_b = true;
			ArrayList l_Channels_O = new ArrayList();
			// The first channel's slow-motion type is the reference speed. The loop records where
			// channels with that speed and with one other speed end.
			XsrvAvChnSlsmType l_prevSlsm_e = l_pChnEntry_X[0].SlsmType_e;
			XsrvAvChnSlsmType l_newSlsm_e = XsrvAvChnSlsmType.NotApplicable;
			int l_numCamWithCurrentSpeed_i = 0;
			int l_numCamWithNewSpeed_i = 0;
			// Channels processed are inputs plus outputs, capped at the MIB's channel table size.
			int l_NbIo_i = (int)(m_TorbetorServerXServerMib_O.AvNbInChannel_U32 + m_TorbetorServerXServerMib_O.AvNbOutChannel_U32);
			if (l_NbIo_i > CTorbetorServerXServerMib.S_MaxChn)
				l_NbIo_i = CTorbetorServerXServerMib.S_MaxChn;
			for (int i = 0; i < l_NbIo_i; i++)
			{
				//get slsm
				if (l_pChnEntry_X[i].SlsmType_e != XsrvAvChnSlsmType.NotApplicable)
				{
					// The counts are positions, not tallies. Take speeds 3X, 3X, 2X, 2X: channels
					// 1 and 2 set the current count to 2. Channel 3 gives a new count of 3 - 2 = 1
					// with new speed 2X, and channel 4 gives 4 - 2 = 2. NotApplicable channels are
					// skipped.
					if (l_prevSlsm_e == l_pChnEntry_X[i].SlsmType_e)
					{
						l_numCamWithCurrentSpeed_i = i + 1;
					}
					else
					{
						l_numCamWithNewSpeed_i = (i + 1) - l_numCamWithCurrentSpeed_i;
						l_newSlsm_e = l_pChnEntry_X[i].SlsmType_e;
					}
				}

				CHANNEL l_Chn_X2 = default(CHANNEL);
				l_Chn_X2.Descr_s = l_pChnEntry_X[i].Descr_s;
				l_Chn_X2.State_s = l_pChnEntry_X[i].State_e.ToString();
				// Cfg_s is the channel entry's own ToString text. Recorders with a non-zero share
				// get it appended, for example " (25%)".
				l_Chn_X2.Cfg_s = l_pChnEntry_X[i].ToString();
				// add  'rec# pourcentage'  to output 
				if (l_pChnEntry_X[i].ChnType_e == XsrvAvChnType.Recorder && l_pChnEntry_X[i].RecShare_U32 > 0)
				{
					l_Chn_X2.Cfg_s += (" (" + l_pChnEntry_X[i].RecShare_U32 + "%)");
				}
				// Only input channels, the first AvNbInChannel_U32 entries, show a remaining
				// recording time. Outputs show an empty string.
				l_Chn_X2.RemCapacity_s = (i < m_TorbetorServerXServerMib_O.AvNbInChannel_U32) ? CUtility.S_TimeInSecToString(l_pChnEntry_X[i].RecTimeToDskFull_U32) : string.Empty;
				l_Chn_X2.LtcTimeCode_s = l_pChnEntry_X[i].LTCTimeCode_s;
				l_Chn_X2.UserTimeCode_s = l_pChnEntry_X[i].UserTimeCode_s;
				l_Chn_X2.PrimaryCtrl_s = "";
				// Controller references are MIB controller indexes, not slot positions. A value of
				// 0 means none, and an index that matches no controller leaves the text empty.
				if (l_pChnEntry_X[i].PrimaryCtrl_U32 > 0)
				{
					for (int l_CtrlIdx_i = 0; l_CtrlIdx_i < CTorbetorServerXServerMib.S_MaxController_i; l_CtrlIdx_i++)
					{
						if (l_pController_X[l_CtrlIdx_i].Index_U32 == l_pChnEntry_X[i].PrimaryCtrl_U32)
						{
							l_Chn_X2.PrimaryCtrl_s = l_pController_X[l_CtrlIdx_i].Type_e.ToString();
							break;
						}
					}
				}

				l_Chn_X2.SecondaryCtrl_s = "";
				if (l_pChnEntry_X[i].SecondaryCtrl_U32 > 0)
				{
					for (int l_CtrlIdx_i = 0; l_CtrlIdx_i < CTorbetorServerXServerMib.S_MaxController_i; l_CtrlIdx_i++)
					{
						if (l_pController_X[l_CtrlIdx_i].Index_U32 == l_pChnEntry_X[i].SecondaryCtrl_U32)
						{
							l_Chn_X2.SecondaryCtrl_s = l_pController_X[l_CtrlIdx_i].Type_e.ToString();
							break;
						}
					}
				}

				l_Chn_X2.CtrlMode_s = l_pChnEntry_X[i].CtrlMode_e.ToString();
				// NotApplicable OSD control is shown as empty text.
				l_Chn_X2.OsdCtrl_s = (l_pChnEntry_X[i].OsdCtrl_e == XsrvAvChnOsdCtrl.NotApplicable) ? string.Empty : l_pChnEntry_X[i].OsdCtrl_e.ToString();

				//calcul des alertes par chanelle..
				l_Chn_X2.AlertState_e = AlertState.Unknown;
				// Non-recorder channels keep the Unknown alert state and are not checked for
				// stream, video or audio problems.
				if (l_pChnEntry_X[i].ChnType_e == XsrvAvChnType.Recorder)
				{
					bool blVideoValid = true;

					// Stream status
					//On regarde d'abord si le stream IP est detecte comme manquant ou corrompu
					AlertState StreamNetState = AlertState.Unknown;
					// A known IP stream status takes precedence: Ok, Missing and Bad map to OK,
					// Warning and NotOK. Only when it maps to Unknown is the video input signal
					// used instead. In that case blVideoValid is cleared to mark that the state
					// came from the video signal.
					XsrvAvChanStreamStatusType streamStatus = l_pChnEntry_X[i].StreamStatus;
					switch (streamStatus)
					{
						case XsrvAvChanStreamStatusType.Ok:
							StreamNetState = AlertState.OK;
							break;
						case XsrvAvChanStreamStatusType.Missing:
							StreamNetState = AlertState.Warning;
							break;
						case XsrvAvChanStreamStatusType.Bad:
							StreamNetState = AlertState.NotOK;
							break;
						default:
							StreamNetState = AlertState.Unknown;
							break;
					}
					//puis on regarde si on a des alertes video/audio
					if (StreamNetState == AlertState.Unknown)
					{
						//resetting as priventive way
						blVideoValid = false;

						//On teste la video
						switch (l_pChnEntry_X[i].VideoInState_e)
						{
							case SignalState.Unknown:
								StreamNetState = AlertState.Unknown;
								break;
							case SignalState.Valid:
								StreamNetState = AlertState.OK;
								break;
							case SignalState.Corrupted:
							case SignalState.Missing:
							default:
								StreamNetState = AlertState.NotOK;
								break;
						}
					}
					//Message si valeur
					if (m_pRecorderAVState_X[i].VideoState_e != l_pChnEntry_X[i].VideoInState_e && StreamNetState == AlertState.NotOK)
					{
						// The condition combines a change of the video input state with the
						// combined stream/video state. With a known Bad stream, a change of video
						// state therefore also adds a Video alert text.
						_Results_X.Alerts_O.Add(l_pChnEntry_X[i].Descr_s + ": Video " + l_pChnEntry_X[i].VideoInState_e.ToString());
					}

					//On teste l'audio embedded
					AlertState l_AudioAlertState_e = AlertState.Unknown;
					// Embedded audio is checked for every recorder regardless of stream status.
					// Unknown stays Unknown, Valid is OK, and anything else is NotOK.
					switch (l_pChnEntry_X[i].AudioEmbedInState_e)
					{
						case SignalState.Unknown:
							l_AudioAlertState_e = AlertState.Unknown;
							break;
						case SignalState.Valid:
							l_AudioAlertState_e = AlertState.OK;
							break;
						default:
							l_AudioAlertState_e = AlertState.NotOK;
							break;
					}
					//message si valeur
					if (m_pRecorderAVState_X[i].AudioEmbedState_e != l_pChnEntry_X[i].AudioEmbedInState_e && l_AudioAlertState_e == AlertState.NotOK)
					{
						_Results_X.Alerts_O.Add(l_pChnEntry_X[i].Descr_s + ": Audio Embedded " + l_pChnEntry_X[i].AudioEmbedInState_e.ToString());
					}

					// add to alert
					if (StreamNetState == AlertState.NotOK || l_AudioAlertState_e == AlertState.NotOK)
					{
						// Any NotOK stream, video or audio clears l_StreamsOk_b, which makes the
						// overall state NotOK. A Missing stream is only a Warning and does not
						// clear it.
						l_StreamsOk_b = false;
					}

					//si le statut du stream IP est connu, on signale des alertes IP au lieu des alertes A/V
					if (blVideoValid)
					{
						// With a known stream status, " (!IP)" is shown for Missing or Bad, and
						// audio problems are left out of the state text.
						if (StreamNetState == AlertState.NotOK || StreamNetState == AlertState.Warning)
						{
							l_Chn_X2.State_s += " (!IP)";
						}
					}
					else
					{
						// With the video fallback, video and audio both bad gives " (!AV)", only
						// video gives " (!V)", and only audio gives " (!A)".
						if (StreamNetState == AlertState.NotOK && l_AudioAlertState_e == AlertState.NotOK)
						{
							l_Chn_X2.State_s += " (!AV)";
						}
						else if (StreamNetState == AlertState.NotOK)
						{
							l_Chn_X2.State_s += " (!V)";
						}
						else if (l_AudioAlertState_e == AlertState.NotOK)
						{
							l_Chn_X2.State_s += " (!A)";
						}
					}

					// The channel state takes the worse of the two, with NotOK over Warning over
					// OK. Audio maps only to Unknown, OK or NotOK, so a Warning comes only from a
					// Missing stream.
					if (StreamNetState == AlertState.NotOK || l_AudioAlertState_e == AlertState.NotOK)
					{
						l_Chn_X2.AlertState_e = AlertState.NotOK;
					}
					else if (StreamNetState == AlertState.Warning || l_AudioAlertState_e == AlertState.Warning)
					{
						l_Chn_X2.AlertState_e = AlertState.Warning;
					}
					else
					{
						l_Chn_X2.AlertState_e = AlertState.OK;
					}

					// Stored after the alert checks, so the next poll compares against this poll's
					// input states.
					m_pRecorderAVState_X[i].VideoState_e = l_pChnEntry_X[i].VideoInState_e;
					m_pRecorderAVState_X[i].AudioEmbedState_e = l_pChnEntry_X[i].AudioEmbedInState_e;
				}
				// add chanel to channel list m_Channels_O

				l_Channels_O.Add(l_Chn_X2);
			}
			// m_Channels_O is a buffer of channel ready to be used by MainWnd when it needs it
			m_Channels_O = l_Channels_O;
			//7
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SLSMSpeed01_s, new StateVariable(ToStringSlsmSpeed(l_prevSlsm_e), AlertState.Property));
			// The first pair shows the reference speed and its count. The second shows the other
			// speed found and its count, or "N/A" and 0 when all applicable channels share one
			// speed.
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SLSMNumberCam01_s, new StateVariable((l_numCamWithCurrentSpeed_i).ToString(), AlertState.Property));
			//8
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SLSMSpeed02_s, new StateVariable(ToStringSlsmSpeed(l_newSlsm_e), AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SLSMNumberCam02_s, new StateVariable((l_numCamWithNewSpeed_i).ToString(), AlertState.Property));


			//	Extract codec info
			//	Obliged to take the first entry
			string l_BitRate_U32 = string.Empty;
			string l_CodecStr_U32 = string.Empty;
			string l_BitRateLowRes_U32 = string.Empty;
			string l_CodecStrLowRes_U32 = string.Empty;
			string l_BitRateOutput_U32 = string.Empty;
			string l_CodecStrOutput_U32 = string.Empty;
			string l_ProxyCodecStr_U32 = string.Empty;
			string l_CodecConfigStr_U32 = string.Empty;
			string l_OnAirCodecStr_U32 = string.Empty;
			string l_Interface = string.Empty;
			string l_HDRColor = string.Empty;
			// Codec, interface, HDR and colour text all come from the first channel entry. If the
			// table is empty, these strings stay empty.
			if (l_pChnEntry_X.GetLength(0) > 0)
			{
				AV_CHANNEL_ENTRY l_ChnEntry_X = l_pChnEntry_X[0];
				l_Interface = "Unknown";
				if (l_ChnEntry_X.WiringType_e != XsrvAvChnWiringType.Unknown)
				{
					l_Interface = TorbetorServerConverter.InterfaceToString(l_ChnEntry_X.WiringType_e);
				}

				// The " - XHub" suffix is added only for XIP wiring while the aggregator reports
				// Connected.
				if (l_ChnEntry_X.WiringType_e == XsrvAvChnWiringType.XIP && m_TorbetorServerXServerMib_O.Aggregator == AggregatorState.Connected)
				{
					l_Interface = l_Interface + " - XHub";
				}

				l_HDRColor = TorbetorServerConverter.HDRToString(l_ChnEntry_X.HDRType) + " - " + TorbetorServerConverter.ColorGamutToString(l_ChnEntry_X.ColorGamutType);

				l_BitRate_U32 = BitRateMbpsToString(l_ChnEntry_X.IntraCodec_e, l_ChnEntry_X.IntraBitRate_U32);
				l_CodecStr_U32 = S_CodecToString(l_ChnEntry_X.IntraCodec_e, m_TorbetorServerXServerMib_O.ChnInterlacedMode_e, m_TorbetorServerXServerMib_O.ChnVideoSystem_e, m_TorbetorServerXServerMib_O.VideoEncodBitDepth_e, m_TorbetorServerXServerMib_O.ChnVideoInStandard_e);
				// The codec configuration joins the layers present with "+". Intra and Lo-Res
				// without LongGOP, for example, gives "Intra+Lo-Res".
				if (l_ChnEntry_X.IntraCodec_e != Codec.Unknown && l_ChnEntry_X.IntraCodec_e != Codec.NotApplicable)
				{
					l_CodecConfigStr_U32 = "Intra";
				}

				l_ProxyCodecStr_U32 = "Unknown";
				// For example, 4 inputs, 2 outputs and 8 audio channels give "4in 2out 8audio".
				// With no inputs, outputs count only when audio channels exist; otherwise the text
				// stays "Unknown".
				if (m_TorbetorServerXServerMib_O.AvNbInChannel_U32 > 0 || (m_TorbetorServerXServerMib_O.AvNbOutChannel_U32 > 0 && m_TorbetorServerXServerMib_O.AvNbAudioChannel_U32 > 0))
				{
					l_ProxyCodecStr_U32 = m_TorbetorServerXServerMib_O.AvNbInChannel_U32 + "in " + m_TorbetorServerXServerMib_O.AvNbOutChannel_U32 + "out " + m_TorbetorServerXServerMib_O.AvNbAudioChannel_U32 + "audio";
				}
				l_BitRateLowRes_U32 = BitRateMbpsToString(l_ChnEntry_X.LongGopCodec_e, l_ChnEntry_X.LongGopBitRate_U32);
				l_CodecStrLowRes_U32 = S_CodecToString(l_ChnEntry_X.LongGopCodec_e, m_TorbetorServerXServerMib_O.ChnInterlacedMode_e, m_TorbetorServerXServerMib_O.ChnVideoSystem_e, m_TorbetorServerXServerMib_O.VideoEncodBitDepth_e, m_TorbetorServerXServerMib_O.ChnVideoInStandard_e);
				if (l_ChnEntry_X.LongGopCodec_e != Codec.Unknown && l_ChnEntry_X.LongGopCodec_e != Codec.NotApplicable)
				{
					if (l_CodecConfigStr_U32 != string.Empty)
						l_CodecConfigStr_U32 += "+";
					l_CodecConfigStr_U32 += "LongGOP";
				}

				// The low-res bit rate uses the formatter that divides by 1000. The intra and
				// LongGOP rates are shown as received.
				l_BitRateOutput_U32 = BitRateBpsToString(l_ChnEntry_X.LowResCodec_e, l_ChnEntry_X.LowResBitRate_U32);
				l_CodecStrOutput_U32 = S_CodecToString(l_ChnEntry_X.LowResCodec_e, m_TorbetorServerXServerMib_O.ChnInterlacedMode_e, m_TorbetorServerXServerMib_O.ChnVideoSystem_e, m_TorbetorServerXServerMib_O.VideoEncodBitDepth_e, m_TorbetorServerXServerMib_O.ChnVideoInStandard_e);
				if (l_ChnEntry_X.LowResCodec_e != Codec.Unknown && l_ChnEntry_X.LowResCodec_e != Codec.NotApplicable)
				{
					if (l_CodecConfigStr_U32 != string.Empty)
						l_CodecConfigStr_U32 += "+";
					l_CodecConfigStr_U32 += "Lo-Res";
				}

				//	On Air Codec
				if (m_TorbetorServerXServerMib_O.AvNbOutChannel_U32 > 0 && l_pChnEntry_X.GetLength(0) > m_TorbetorServerXServerMib_O.AvNbInChannel_U32)
				{
					// The first output channel comes right after the inputs, at index
					// AvNbInChannel_U32. Its codec kind picks which of channel 0's codec strings
					// is shown as on-air: intra first, then LongGOP. If neither applies, the
					// on-air text stays empty.
					AV_CHANNEL_ENTRY l_OutChnEntry_X = l_pChnEntry_X[m_TorbetorServerXServerMib_O.AvNbInChannel_U32];
					if (l_OutChnEntry_X.IntraCodec_e != Codec.Unknown && l_OutChnEntry_X.IntraCodec_e != Codec.NotApplicable)
					{
						l_OnAirCodecStr_U32 = l_CodecStr_U32;
					}
					else if (l_OutChnEntry_X.LongGopCodec_e != Codec.Unknown && l_OutChnEntry_X.LongGopCodec_e != Codec.NotApplicable)
					{
						l_OnAirCodecStr_U32 = l_CodecStrLowRes_U32;
					}
				}
			}

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_HDR_s, new StateVariable(l_HDRColor, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Interface_s, new StateVariable(l_Interface, AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IntraBitRate_s, new StateVariable(l_BitRate_U32, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IntraCodec_s, new StateVariable(l_CodecStr_U32, AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LongGopBitRate_s, new StateVariable(l_BitRateLowRes_U32, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LongGopCodec_s, new StateVariable(l_CodecStrLowRes_U32, AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LowResBitRate_s, new StateVariable(l_BitRateOutput_U32, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LowResCodec_s, new StateVariable(l_CodecStrOutput_U32, AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_CodecConfig_s, new StateVariable(l_CodecConfigStr_U32, AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OnAirCodec_s, new StateVariable(l_OnAirCodecStr_U32, AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_AVChannels_s, new StateVariable(l_ProxyCodecStr_U32, AlertState.Property));

			XsrvVideoStd l_pVideoStd_e = m_TorbetorServerXServerMib_O.ChnVideoInStandard_e;
			string l_VideoStandard_c = l_pVideoStd_e.ToString();
			// Display output resolution between parenthesis when it differs from the input one
			bool l_HD = false;

			// ReadResolution can set l_HD. It is called again for a differing output standard and
			// can only turn l_HD on.
			l_VideoStandard_c = ReadResolution(m_TorbetorServerXServerMib_O.ChnVideoInStandard_e, ref l_HD);
			// Input HD1080 and output HD720, interlaced, on NTSC give "1080i (720i)  59.94Hz".
			// Both parts use the MIB's single interlace mode.
			if (m_TorbetorServerXServerMib_O.ChnVideoOutStandard_e != XsrvVideoStd.Unknown && m_TorbetorServerXServerMib_O.ChnVideoOutStandard_e != m_TorbetorServerXServerMib_O.ChnVideoInStandard_e)
			{
				l_VideoStandard_c += " (";
				l_VideoStandard_c += ReadResolution(m_TorbetorServerXServerMib_O.ChnVideoOutStandard_e, ref l_HD);
				l_VideoStandard_c += ")";
			}

			// HD and UHD standards get a frequency text appended. Others get the video system
			// name, for example " PAL". An Unknown system appends nothing.
			if (m_TorbetorServerXServerMib_O.ChnVideoSystem_e != XsrvVideoSystem.Unknown)
			{
				if (l_HD == false)
				{
					l_VideoStandard_c += " " + m_TorbetorServerXServerMib_O.ChnVideoSystem_e;
				}
				else if (m_TorbetorServerXServerMib_O.ChnVideoSystem_e == XsrvVideoSystem.NTSC)
				{
					l_VideoStandard_c += "  59.94Hz";
				}
				else if (m_TorbetorServerXServerMib_O.ChnVideoSystem_e == XsrvVideoSystem.PAL)
				{
					l_VideoStandard_c += "  50Hz";
				}
			}

			// The 3D flag is read from the first channel entry.
			if (l_pChnEntry_X[0].ThreeDUsage_e == TorbetorXserver.XsrvAvChn3DUsage.Yes)
			{
				l_VideoStandard_c += " 3D";
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_VideoStandard_s, new StateVariable(l_VideoStandard_c, AlertState.Property));

			//we calculate for each rec their remaining time: 
			for (int l_RecorderIdx_i = 0; l_RecorderIdx_i < m_TorbetorServerXServerMib_O.AvNbInChannel_U32; l_RecorderIdx_i++)
			{
				// One remaining-time variable per input channel. Indexes 0 to 11 map to the Rec1
				// to Rec12 keys, and any later recorder also maps to the Rec12 key.
				string l_Value_s = CUtility.S_TimeInSecToString(l_pChnEntry_X[l_RecorderIdx_i].RecTimeToDskFull_U32);//time

				string l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec1_s;
				switch (l_RecorderIdx_i)
				{
					case 0:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec1_s;
						break;
					case 1:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec2_s;
						break;
					case 2:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec3_s;
						break;
					case 3:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec4_s;
						break;
					case 4:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec5_s;
						break;
					case 5:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec6_s;
						break;
					case 6:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec7_s;
						break;
					case 7:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec8_s;
						break;
					case 8:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec9_s;
						break;
					case 9:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec10_s;
						break;
					case 10:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec11_s;
						break;
					case 11:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec12_s;
						break;
					default:
						l_Param_s = CTorbetorXsrvProperty.S_RemCapacityRec12_s;
						break;
				};
				_Results_X.StateVariables_O.Add(l_Param_s, new StateVariable(l_Value_s, AlertState.OK));
			}

			// XNet status

			// SDTI station identification
			if (m_TorbetorServerXServerMib_O.XNetName_s != "")
			{
				// The XNet name and number variables are added only when set. An unnamed or
				// zero-numbered station leaves them out rather than showing them empty.
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTINetName_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetName_s, AlertState.Property));
			}
			if (m_TorbetorServerXServerMib_O.XNetNumber_U32 > 0)
			{
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTINetNumber_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetNumber_U32.ToString(), AlertState.Property));
			}

			// SDTI net type operational
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTITypeCfg_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetTypeCfg_e.ToString(), AlertState.Property));

			// If visibility is Unknown but the server value is known, only the operational type is
			// shown, and only when type configuration and operation are not both Unknown.
			// Otherwise the SDTI type is shown as "visibility-server", with both values also added
			// as separate variables. The test compares enum names with the text "Unknown".
			if (m_TorbetorServerXServerMib_O.XNetVisibility_e.ToString().Equals("Unknown") && m_TorbetorServerXServerMib_O.XNetServer_e.ToString().Equals("Unknown") == false)
			{
				// TypeOp only for version<=>8.5.0.75
				if ((m_TorbetorServerXServerMib_O.XNetTypeCfg_e.ToString().Equals("Unknown") && m_TorbetorServerXServerMib_O.XNetTypeOp_e.ToString().Equals("Unknown")) == false)
				{
					_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIType_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetTypeOp_e.ToString(), AlertState.Property));
				}
			}
			else
			{
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIType_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetVisibility_e.ToString() + "-" + m_TorbetorServerXServerMib_O.XNetServer_e.ToString(), AlertState.Property));

				// new data from 8.5.5.24
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_XNetVisibility_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetVisibility_e.ToString(), AlertState.Property));
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_XNetServer_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetServer_e.ToString(), AlertState.Property));
			}

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIClipEditByNetwork_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetClipEdit_e.ToString(), AlertState.Property));

			AlertState l_OldNbNetClip_e = m_StateNbClip_e;
			m_StateNbClip_e = AlertState.OK;
			// The clip alert follows the MIB's threshold state, AboveThreshold or Full, not a
			// comparison of the clip count made here.
			if (m_TorbetorServerXServerMib_O.NbLocalClipState_e == NbLocalClipState.AboveThreshold || m_TorbetorServerXServerMib_O.NbLocalClipState_e == NbLocalClipState.Full)
				m_StateNbClip_e = AlertState.NotOK;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LocalClips_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetNbLocalClip_U32.ToString(), m_StateNbClip_e));
			if (m_StateNbClip_e != l_OldNbNetClip_e && m_StateNbClip_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Number of local clip: " + m_TorbetorServerXServerMib_O.XNetNbLocalClip_U32 + " above threshold!");
			}

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTINbNetClips_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetNbNetClip_U32.ToString(), AlertState.Property));

			AlertState l_OldNetDB_e = m_StateNetDB_e;
			m_StateNetDB_e = AlertState.Unknown;
			// Only Ok and Corrupted map to OK and NotOK. Any other database state stays Unknown
			// and raises no alert.
			switch (m_TorbetorServerXServerMib_O.XNetDbState_e)
			{
				case DbState.Ok:
					m_StateNetDB_e = AlertState.OK;
					break;
				case DbState.Corrupted:
					m_StateNetDB_e = AlertState.NotOK;
					break;
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIDBStatus_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetDbState_e.ToString(), m_StateNetDB_e));
			if (m_StateNetDB_e != l_OldNetDB_e && m_StateNetDB_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Network database alert: status is " + m_TorbetorServerXServerMib_O.XNetDbState_e.ToString());
			}

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTISpeed_s, new StateVariable(TorbetorServerConverter.NetSpeedToString(m_TorbetorServerXServerMib_O.XNetSpeed_e), AlertState.Property));

			AlertState l_OldNetConnexion_e = m_StateSDTIConnection_e;
			string l_ConnexionStatus = "Unknown";
			m_StateSDTIConnection_e = AlertState.Unknown;
			// With network speed Off the server is shown as "Stand-alone", which is OK. Otherwise
			// Connected and Unknown connection states are OK, and any other state is NotOK.
			if (m_TorbetorServerXServerMib_O.XNetSpeed_e == NetSpeed.Off)
			{
				l_ConnexionStatus = "Stand-alone";
				m_StateSDTIConnection_e = AlertState.OK;
			}
			else
			{
				l_ConnexionStatus = m_TorbetorServerXServerMib_O.XNetConState_e.ToString();
				m_StateSDTIConnection_e = ((m_TorbetorServerXServerMib_O.XNetConState_e == XNetConState.Connected || m_TorbetorServerXServerMib_O.XNetConState_e == XNetConState.Unknown) ? AlertState.OK : AlertState.NotOK);
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIConnexionStatus_s, new StateVariable(l_ConnexionStatus, m_StateSDTIConnection_e));
			if (m_StateSDTIConnection_e != l_OldNetConnexion_e && m_StateSDTIConnection_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("SDTI network alert: status is " + l_ConnexionStatus);
			}

			//
			AlertState l_OldNetTraffic_e = m_StateSDTITraffic_e;
			m_StateSDTITraffic_e = AlertState.Unknown;
			// Normal, Heavy and Corrupted map to OK, Warning and NotOK. Only Corrupted produces an
			// alert text.
			switch (m_TorbetorServerXServerMib_O.XNetTrafficState_e)
			{
				case XNetTrafficState.Normal:
					m_StateSDTITraffic_e = AlertState.OK;
					break;
				case XNetTrafficState.Heavy:
					m_StateSDTITraffic_e = AlertState.Warning;
					break;
				case XNetTrafficState.Corrupted:
					m_StateSDTITraffic_e = AlertState.NotOK;
					break;
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTITraffic_s, new StateVariable(m_TorbetorServerXServerMib_O.XNetTrafficState_e.ToString(), m_StateSDTITraffic_e));
			if (m_StateSDTITraffic_e != l_OldNetTraffic_e && m_StateSDTITraffic_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Network traffic alert: status is " + m_TorbetorServerXServerMib_O.XNetTrafficState_e.ToString());
			}

			// capacity
			m_StrRemainCap_U32 = m_TorbetorServerXServerMib_O.StrRemainCap_U32;
			m_StrNominalCap_U32 = m_TorbetorServerXServerMib_O.StrNominalCap_U32;
			// When the server reports more remaining capacity than nominal, nominal is raised to
			// the remaining value, so the percentage tops out at 100.
			if (m_StrRemainCap_U32 > m_StrNominalCap_U32)
				m_StrNominalCap_U32 = m_StrRemainCap_U32;
			string l_CapacityStr_U32 = CUtility.S_TimeInSecToString(m_StrRemainCap_U32);
			if (m_StrNominalCap_U32 > 0)
			{
				// Integer percentage, rounded down: remaining 1800 and nominal 7200 give 25, shown
				// as the time followed by "  [25%]". With nominal 0 this is skipped and only the
				// time is shown.
				uint l_CapacityInPercentage_U32 = (100 * m_StrRemainCap_U32) / m_StrNominalCap_U32;
				l_CapacityStr_U32 = l_CapacityStr_U32 + "  [" + l_CapacityInPercentage_U32.ToString() + "%]";
			}
			AlertState l_OldRemCap_e = m_StateRemCap_e;
			// The alert state comes from the server's capacity status, not from the percentage
			// computed above.
			switch (m_TorbetorServerXServerMib_O.CapacityStatus_e)
			{
				case CapacityStatus.OK:
					m_StateRemCap_e = AlertState.OK;
					break;
				case CapacityStatus.Warning:
					m_StateRemCap_e = AlertState.Warning;
					break;
				case CapacityStatus.Full:
					m_StateRemCap_e = AlertState.NotOK;
					break;
				default:
					m_StateRemCap_e = AlertState.Unknown;
					break;
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_RemCapacity_s, new StateVariable(l_CapacityStr_U32, m_StateRemCap_e));
			if (m_StateRemCap_e != l_OldRemCap_e && m_StateRemCap_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Rem. capacity: " + l_CapacityStr_U32);
			}

			// The nominal capacity shown is the adjusted value from above.
			l_CapacityStr_U32 = CUtility.S_TimeInSecToString(m_StrNominalCap_U32);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_NomCapacity_s, new StateVariable(l_CapacityStr_U32, AlertState.Property));

			//Strotage type
			m_StrType_e = m_TorbetorServerXServerMib_O.StrType_e;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StorageType_s, new StateVariable(m_StrType_e.ToString(), AlertState.Property));

			// all status states are OK initially
			AlertState l_DisksAlertState = AlertState.OK;
			// These start as OK, so groups that are skipped do not raise the overall alert. That
			// covers an Unknown storage type, no enclosures and no RAIDs.
			AlertState l_RaidsAlertState = AlertState.OK;
			AlertState l_PSUAlertState = AlertState.OK;
			AlertState l_FanAlertState = AlertState.OK;
			AlertState l_ThermalAlertState = AlertState.OK;
			AlertState l_RaidRWAlertState = AlertState.OK;

			// raid h/w info
			if (m_StrType_e != XsrvStrType.Unknown)
			{
				/* Retrieve static information */
				ENCLOSURE_ENTRY[] l_pEncl_X = m_TorbetorServerXServerMib_O.pEncl_X;
				DISK_ENTRY[] l_pStrDiskTable_X = m_TorbetorServerXServerMib_O.pStrDiskTable_X;
				RAID_ENTRY[] l_pStrRaidList_X = m_TorbetorServerXServerMib_O.pStrRaid_X;
				// The enclosure, disk and RAID counts bound the loops below. The stored per-item
				// arrays are sized by the MIB maxima, so each count must stay within its maximum.
				uint l_NbEnclosures_U32 = m_TorbetorServerXServerMib_O.NbEnclosures_U32;
				uint l_NbDisks_U32 = m_TorbetorServerXServerMib_O.NbDisks_U32;
				uint l_NbRaids_U32 = m_TorbetorServerXServerMib_O.NbRaids_U32;

				// add raid h\w info to results
				ArrayList l_Enclosures_O = new ArrayList();

				// With no enclosures, the stored enclosure list is not replaced and no enclosure
				// type, PSU, fan or thermal variables are added.
				if (l_NbEnclosures_U32 > 0)
				{
					bool internalExit = false;
					bool internalBayExit = false;
					bool externalExit = false;
					string strEnclType = string.Empty;
					string hdxPsu = string.Empty;
					string hdxFan = string.Empty;
					string hdxThermal = string.Empty;
					bool okPSU = true;
					bool okFan = true;

					for (int i = 0; i < l_NbEnclosures_U32; i++)
					{
						string strENCLID = string.Empty;
						// Internal and InternalBay enclosures are named "INT" plus the index.
						// External index 1 gives "EXT", and index 3 gives "EXT2". Other types
						// leave the name empty.
						switch (l_pEncl_X[i].Type_e)
						{
							case XsrvStrEnclType.Internal:
								strENCLID = "INT" + l_pEncl_X[i].Index_U32;
								internalExit = true;
								break;
							case XsrvStrEnclType.InternalBay:
								strENCLID = "INT" + l_pEncl_X[i].Index_U32;
								internalBayExit = true;
								break;
							case XsrvStrEnclType.External:
								externalExit = true;
								strENCLID = "EXT";
								if (l_pEncl_X[i].Index_U32 > 1)
								{
									strENCLID += (l_pEncl_X[i].Index_U32 - 1);
								}
								break;
						}

						//PSU
						AlertState old = m_pStatePSUHDX_e[i];
						m_pStatePSUHDX_e[i] = AlertState.Unknown;
						string l_redPsuStr = string.Empty;
						// NoRedundancy counts as OK. okPSU stays true only while no enclosure has
						// reported Ok or a fault. It later decides between "/" and "OK" in the
						// summary when no PSU is faulty.
						switch (l_pEncl_X[i].RedundantPsu_e)
						{
							case PsuRedundancy.NoRedundancy:
								l_redPsuStr = "/";
								m_pStatePSUHDX_e[i] = AlertState.OK;
								break;
							case PsuRedundancy.Ok:
								l_redPsuStr = "OK";
								m_pStatePSUHDX_e[i] = AlertState.OK;
								okPSU = false;
								break;
							case PsuRedundancy.Psu1Fault:
								l_redPsuStr = "!PSU1";
								m_pStatePSUHDX_e[i] = AlertState.NotOK;
								okPSU = false;
								break;
							case PsuRedundancy.Psu2Fault:
								l_redPsuStr = "!PSU2";
								m_pStatePSUHDX_e[i] = AlertState.NotOK;
								okPSU = false;
								break;
						}
						// Alerts per enclosure on a change into NotOK, for example "PSU EXT:
						// !PSU1".
						if (m_pStatePSUHDX_e[i] != old && m_pStatePSUHDX_e[i] == AlertState.NotOK)
						{
							_Results_X.Alerts_O.Add("PSU " + strENCLID + ": " + l_redPsuStr);
						}

						// The summary keeps the NotOK state and joins the faults, for example
						// "INT1: !PSU1, EXT: !PSU2".
						if (m_pStatePSUHDX_e[i] == AlertState.NotOK)
						{
							l_PSUAlertState = m_pStatePSUHDX_e[i];
							if (hdxPsu != string.Empty)
							{
								hdxPsu += ", ";
							}
							hdxPsu += strENCLID + ": " + l_redPsuStr;
						}

						//Fan
						old = m_pStateFanHDX_e[i];
						m_pStateFanHDX_e[i] = AlertState.Unknown;
						string l_FansStr = string.Empty;
						// Fans_U32 packs three bytes: the low byte is the fans state, the next
						// byte the number of fans, and the third a bit mask of faulty fans. For
						// example, 4 fans with mask 0b0101 give "!Fan1, !Fan3".
						byte fans = (byte)l_pEncl_X[i].Fans_U32;
						XsrvFansState fansState = (XsrvFansState)fans;

						switch (fansState)
						{
							// NoFans shows "/" and is OK. FansOk and FansFault clear okFan, which
							// plays the same role for the fan summary as okPSU does for PSUs.
							case XsrvFansState.NoFans:
								l_FansStr = "/";
								m_pStateFanHDX_e[i] = AlertState.OK;
								break;
							case XsrvFansState.FansOk:
								l_FansStr = "OK";
								m_pStateFanHDX_e[i] = AlertState.OK;
								okFan = false;
								break;
							case XsrvFansState.FansFault:
								byte fanNumber = (byte)(l_pEncl_X[i].Fans_U32 >> 8);
								byte fanFaults = (byte)(l_pEncl_X[i].Fans_U32 >> 16);
								for (int j = 0; j < fanNumber; j++)
								{
									if ((fanFaults & (1 << j)) > 0)
									{
										int fanIndex = j + 1;
										if (l_FansStr != string.Empty)
										{
											l_FansStr += ", ";
										}
										l_FansStr += "!Fan" + fanIndex;
									}
								}
								m_pStateFanHDX_e[i] = AlertState.NotOK;
								okFan = false;
								break;
							case XsrvFansState.Unknown:
								break;
							default:
								break;
						}
						if (m_pStateFanHDX_e[i] != old && m_pStateFanHDX_e[i] == AlertState.NotOK)
						{
							_Results_X.Alerts_O.Add("Fan " + strENCLID + ": " + l_FansStr);
						}
						if (m_pStateFanHDX_e[i] == AlertState.NotOK)
						{
							l_FanAlertState = m_pStateFanHDX_e[i];
							if (hdxFan != string.Empty)
							{
								hdxFan += ", ";
							}
							hdxFan += strENCLID + ": " + l_FansStr;
						}

						//Thermal
						old = m_pStateThermalHDX_e[i];
						m_pStateThermalHDX_e[i] = AlertState.Unknown;
						string l_thermalStr = string.Empty;
						// Thermal values outside the three cases stay Unknown with empty text.
						// Rising is a Warning that appears in the summary but adds no alert text.
						switch (l_pEncl_X[i].Thermal_e)
						{
							case Thermal.TemperatureOk:
								l_thermalStr = "OK";
								m_pStateThermalHDX_e[i] = AlertState.OK;
								break;
							case Thermal.Rising:
								l_thermalStr = "Rising";
								m_pStateThermalHDX_e[i] = AlertState.Warning;
								break;
							case Thermal.Overheating:
								l_thermalStr = "Overheating";
								m_pStateThermalHDX_e[i] = AlertState.NotOK;
								break;
						}
						if (m_pStateThermalHDX_e[i] != old && m_pStateThermalHDX_e[i] == AlertState.NotOK)
						{
							_Results_X.Alerts_O.Add("Thermal " + strENCLID + ": " + l_thermalStr);
						}
						if (m_pStateThermalHDX_e[i] == AlertState.NotOK || m_pStateThermalHDX_e[i] == AlertState.Warning)
						{
							// a Warning enclosure does not lower an earlier NotOK one
							if (l_ThermalAlertState != AlertState.NotOK) l_ThermalAlertState = m_pStateThermalHDX_e[i];
							if (hdxThermal != string.Empty)
							{
								hdxThermal += ", ";
							}
							hdxThermal += strENCLID + ": " + l_thermalStr;
						}

						// The enclosure record takes the fan state from the low byte again,
						// together with the fan text built above.
						ENCLOSURE l_Enclosure_X = new ENCLOSURE();
						l_Enclosure_X.Index_U32 = l_pEncl_X[i].Index_U32;
						l_Enclosure_X.Type_e = l_pEncl_X[i].Type_e;
						l_Enclosure_X.RedundantPsu_e = l_pEncl_X[i].RedundantPsu_e;
						fans = (byte)l_pEncl_X[i].Fans_U32;
						l_Enclosure_X.FansState_e = (XsrvFansState)fans;
						l_Enclosure_X.FansState_s = l_FansStr;
						l_Enclosure_X.Thermal_e = l_pEncl_X[i].Thermal_e;
						l_Enclosures_O.Add(l_Enclosure_X);
					}
					m_Enclosures_O = l_Enclosures_O;

					strEnclType = string.Empty;
					// Both internal kinds count as Internal. Internal and external together give
					// "Internal + External", and no known type leaves the text empty.
					if ((internalExit || internalBayExit) && externalExit)
					{
						strEnclType = "Internal + External";
					}
					else if (externalExit)
					{
						strEnclType = "External";
					}
					else if (internalExit || internalBayExit)
					{
						strEnclType = "Internal";
					}
					_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StrEnclType_s, new StateVariable(strEnclType, AlertState.Property));

					// With no faulty PSU, the summary is "/" when no enclosure reported Ok or a
					// fault, and "OK" otherwise. The fan summary follows the same rule. The
					// thermal summary falls back to "OK" only when no enclosure is Warning or
					// NotOK.
					if (l_PSUAlertState == AlertState.OK)
					{
						hdxPsu = okPSU ? "/" : "OK";
					}
					_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PSUHDX_s, new StateVariable(hdxPsu, l_PSUAlertState));

					if (l_FanAlertState == AlertState.OK)
					{
						hdxFan = okFan ? "/" : "OK";
					}
					_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_FanHDX_s, new StateVariable(hdxFan, l_FanAlertState));

					if (l_ThermalAlertState == AlertState.OK)
					{
						hdxThermal = "OK";
					}
					_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StrThermal_s, new StateVariable(hdxThermal, l_ThermalAlertState));
				}

				//Raid Config
				string l_RaidType_c = string.Empty;
				m_RaidType_e = m_TorbetorServerXServerMib_O.RaidType_e;
				// A RAID type matching none of the four cases leaves the text empty.
				switch (m_RaidType_e)
				{
					case RaidType.Type1:
						l_RaidType_c = "(4+1)";
						break;
					case RaidType.Type2:
						l_RaidType_c = "(5+1)";
						break;
					case RaidType.Type3:
						l_RaidType_c = "(10+1)";
						break;
					case RaidType.Type4:
						l_RaidType_c = "(10+2)";
						break;
				}
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_RaidType_s, new StateVariable(l_RaidType_c, AlertState.Property));

				//Raid Data
				System.Collections.Hashtable l_htRaids = new System.Collections.Hashtable();
				string l_StatusRaids_c = string.Empty;

				bool l_StatusOk_b = true;
				// RAID positions index m_RaidRwErrors_X directly, so the RAID count must not
				// exceed that array's size.
				for (int i = 0; i < l_NbRaids_U32; i++)
				{
					//Raid number name for status report
					string l_Raid_s = "Raid" + (i + 1);

					//R/W errors
					if (l_pStrRaidList_X[i].ReadFailed_U32 > m_RaidRwErrors_X[i].m_ReadFailed_U32)
					{
						// A read counter of 2 at the last poll and 3 now adds "Raid1: read access
						// failure (count: 3)". A counter that drops adds nothing and becomes the
						// new base.
						_Results_X.Alerts_O.Add(l_Raid_s + ": read access failure (count: " + l_pStrRaidList_X[i].ReadFailed_U32 + ")");
					}
					m_RaidRwErrors_X[i].m_ReadFailed_U32 = l_pStrRaidList_X[i].ReadFailed_U32;

					if (l_pStrRaidList_X[i].WriteFailed_U32 > m_RaidRwErrors_X[i].m_WriteFailed_U32)
					{
						_Results_X.Alerts_O.Add(l_Raid_s + ": write access failure (count: " + l_pStrRaidList_X[i].WriteFailed_U32 + ")");
					}
					m_RaidRwErrors_X[i].m_WriteFailed_U32 = l_pStrRaidList_X[i].WriteFailed_U32;

					//ALert if we got an error
					if (l_pStrRaidList_X[i].WriteFailed_U32 > 0 || l_pStrRaidList_X[i].ReadFailed_U32 > 0)
					{
						// This state uses the cumulative counters, so a RAID keeps the overall
						// alert NotOK while either counter is non-zero, even after its alert text
						// was sent once.
						l_RaidRWAlertState = AlertState.NotOK;
					}

					//Raid status shown
					RAID l_Rai_X = default(RAID);
					l_Rai_X.pName_c = l_Raid_s;
					l_Rai_X.Status_e = l_pStrRaidList_X[i].RaidStatus_e;
					l_Rai_X.RaidIndex_U32 = l_pStrRaidList_X[i].RaidIndex_U32;
					l_Rai_X.ReadRetry_U32 = l_pStrRaidList_X[i].ReadRetry_U32;
					l_Rai_X.ReadFailed_U32 = l_pStrRaidList_X[i].ReadFailed_U32;
					l_Rai_X.WriteRetry_U32 = l_pStrRaidList_X[i].WriteRetry_U32;
					l_Rai_X.WriteFailed_U32 = l_pStrRaidList_X[i].WriteFailed_U32;
					l_Rai_X.RebuildProgress_U32 = l_pStrRaidList_X[i].RebuildProgress_U32;

					// RAID records are keyed by list position.
					l_htRaids.Add(i, l_Rai_X);

					// alert check
					AlertState l_RaidStatus_e = AlertState.OK;
					string l_RaidStatus_s = l_pStrRaidList_X[i].RaidStatus_e.ToString();
					// Degraded and Failed are NotOK. RebuildInProgress is a Warning shown as its
					// progress, for example "Rebuild 40%". OK adds nothing to the text. Each known
					// status clears l_StatusOk_b, which thus records that at least one RAID
					// reported a status this switch knows.
					switch (l_pStrRaidList_X[i].RaidStatus_e)
					{
						case RaidStatus.Degraded:
						case RaidStatus.Failed:
							l_RaidStatus_e = AlertState.NotOK;
							l_StatusOk_b = false;
							break;
						case RaidStatus.RebuildInProgress:
							l_RaidStatus_e = AlertState.Warning;
							l_RaidStatus_s = "Rebuild " + l_pStrRaidList_X[i].RebuildProgress_U32 + "%";
							l_StatusOk_b = false;
							break;
						case RaidStatus.OK:
							l_StatusOk_b = false;
							break;
					}
					if (l_RaidStatus_e != AlertState.OK)
					{
						if (l_StatusRaids_c != string.Empty)
						{
							l_StatusRaids_c += ", ";
						}
						l_StatusRaids_c += ("R" + (i + 1) + ": " + l_RaidStatus_s);
						// The summary state only rises: a Warning can be replaced by NotOK, but a
						// later Warning does not lower an earlier NotOK.
						if (l_RaidsAlertState != AlertState.NotOK)
						{
							l_RaidsAlertState = l_RaidStatus_e;
						}
					}
				}
				m_htRaids = l_htRaids;
				// When all RAIDs are OK the text becomes "OK". With no RAIDs, or only unmatched
				// statuses, it stays empty.
				if (l_RaidsAlertState == AlertState.OK && l_StatusOk_b == false)
				{
					l_StatusRaids_c = "OK";
				}
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Raid_s, new StateVariable(l_StatusRaids_c, l_RaidsAlertState));


				// creation of item for each raid
				Hashtable l_htList = new Hashtable();
				string l_Status_s = string.Empty;
				int l_NbDisks_i = 0;
				int l_NbSpare_i = 0;
				int l_NbError_i = 0;
				// Every disk in the MIB table is visited, but the display table gets only disks
				// with a non-empty serial number. Those use consecutive keys from 0, so its keys
				// need not match positions in the MIB table.
				for (int i = 0; i < l_NbDisks_U32; i++)
				{
					//Populating disk struct
					DISK l_Dis_X = new DISK();
					if (m_StrType_e == XsrvStrType.ParallelScsi)
					{
						l_Dis_X.EnclIndex_U32 = 1;// Only one Enclosure for ParallelScsi
						l_Dis_X.EnclLabel_U32 = l_pStrDiskTable_X[i].DiskIndex_U32;
					}
					else
					{
						l_Dis_X.EnclIndex_U32 = l_pStrDiskTable_X[i].EnclIndex_U32;
						l_Dis_X.EnclLabel_U32 = l_pStrDiskTable_X[i].EnclLabel_U32;
					}
					l_Dis_X.RaidIndex_U32 = l_pStrDiskTable_X[i].RaidIndex_U32;

					DskState l_Status_e = l_pStrDiskTable_X[i].Status_e;
					l_Dis_X.Status_e = l_Status_e;

					// The display name comes from S_GetDiskID, for example "EXT2-7" for a SAS disk
					// in enclosure 3 with slot label 7.
					string l_Disk_s = S_GetDiskID(l_pStrDiskTable_X[i], m_StrType_e);

					l_Dis_X.pName_c = l_Disk_s;
					l_Dis_X.pModel_c = l_pStrDiskTable_X[i].pModel_c;
					l_Dis_X.pRevLevel_c = l_pStrDiskTable_X[i].pRevLevel_c;
					l_Dis_X.pSN_c = l_pStrDiskTable_X[i].pSN_c;
					l_Dis_X.Capacity_i = (int)l_pStrDiskTable_X[i].Capacity_U32;
					l_Dis_X.Temperature_i = l_pStrDiskTable_X[i].Temperature_i;
					l_Dis_X.SectorSize_i = l_pStrDiskTable_X[i].SectorSize_i;

					AlertState l_OldDiskState_e = m_StateDisk_e[i];
					l_Status_s = l_Status_e.ToString();

					m_StateDisk_e[i] = AlertState.Unknown;
					// ParallelScsi disks are NotOK when NotPresent or Disconnected, and SAS disks
					// only when Disconnected. Any other storage type leaves the disk Unknown.
					if (m_StrType_e == XsrvStrType.ParallelScsi)
					{
						m_StateDisk_e[i] = ((l_Status_e == DskState.NotPresent || l_Status_e == DskState.Disconnected) ? AlertState.NotOK : AlertState.OK);
					}
					else if (m_StrType_e == XsrvStrType.Sas)
					{
						m_StateDisk_e[i] = ((l_Status_e == DskState.Disconnected) ? AlertState.NotOK : AlertState.OK);
					}
					l_Dis_X.DskAlertState_e = m_StateDisk_e[i];

					// Spare and disconnected disks are counted for the summary text.
					if (l_Status_e == DskState.Spare)
					{
						l_NbSpare_i++;
					}
					else if (l_Status_e == DskState.Disconnected)
					{
						l_NbError_i++;
					}
					// The RAID access and backup flags are read inside the disk loop, but the
					// stored value is updated on the first pass. Each alert is therefore added at
					// most once per poll, and only when there are disks.
					RaidAccessWarning l_OldRaidAccess = m_RaidAccess;
					m_RaidAccess = m_TorbetorServerXServerMib_O.RaidAccessWarning;

					if (m_RaidAccess != l_OldRaidAccess && m_RaidAccess == RaidAccessWarning.Warning)
					{
						_Results_X.Alerts_O.Add("The system has encountered a RAID access issue. Please restart Multicam as soon as possible. Stopping the recorders is recommended");
					}

					SystemBackup l_OldSystemBackup = m_SystemBackup;
					m_SystemBackup = m_TorbetorServerXServerMib_O.SystemBackupWarning;
					if (m_SystemBackup != l_OldSystemBackup && m_SystemBackup == SystemBackup.Failure)
					{
						_Results_X.Alerts_O.Add("The system has encountered a System Backup issue. A backup of your content is recommended before restarting Multicam.");
					}

					// Disk temperature: 55 or more is NotOK, 50 to 54 is Warning, 1 to 49 is OK,
					// and 0 or below is Unknown.
					AlertState l_dskTempAlertState = AlertState.Unknown;
					if (l_Dis_X.Temperature_i >= 55)
					{
						l_dskTempAlertState = AlertState.NotOK;
					}
					else if (l_Dis_X.Temperature_i >= 50)
					{
						l_dskTempAlertState = AlertState.Warning;
					}
					else if (l_Dis_X.Temperature_i > 0)
					{
						l_dskTempAlertState = AlertState.OK;
					}
					l_Dis_X.DskTempAlertState_e = l_dskTempAlertState;

					if (l_Dis_X.pSN_c != "")
					{
						l_htList.Add(l_NbDisks_i++, l_Dis_X);
					}
					// A disk alerts on a change into any non-OK state, so a change from OK to
					// Unknown also adds a message.
					if (m_StateDisk_e[i] != AlertState.OK && m_StateDisk_e[i] != l_OldDiskState_e)
					{
						_Results_X.Alerts_O.Add("Disk " + l_Disk_s + " is " + l_Status_s);
					}
					if (m_StateDisk_e[i] != AlertState.OK)
					{
						l_DisksAlertState = m_StateDisk_e[i];
					}
				}
				// A new table is swapped in; a table handed out earlier through StorageInfo_X
				// keeps its disks.
				m_htDisks = l_htList;
				// On SAS, one disconnected disk and two spares give "1 xx (2 sp)". No problems
				// give "OK (2 sp)".
				string l_DiskStatus_c = "OK";
				if (l_DisksAlertState != AlertState.OK)
				{
					l_DiskStatus_c = l_NbError_i + " xx";
				}
				if (m_StrType_e == XsrvStrType.Sas)
				{
					l_DiskStatus_c += " (" + l_NbSpare_i + " sp)";
				}
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_DiskStatus_s, new StateVariable(l_DiskStatus_c, l_DisksAlertState));
			}

			// storage status
			m_LoopRecording_e = m_TorbetorServerXServerMib_O.LoopRecording_e;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StrLoopRec_s, new StateVariable(m_LoopRecording_e.ToString(), AlertState.Property));

			// Stockage recording mode
			//proj5600
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StrRecMode_s, new StateVariable(m_TorbetorServerXServerMib_O.RecordingMode_e.ToString(), AlertState.Property));

			// Field counter + its status and calcul from snmp infos
			uint l_days = 0;
			uint l_hours = 0;
			uint l_minutes = 0;
			uint l_seconds = 0;
			// Real time take into account of RecFieldCounterNumber
			m_StrFieldCounter_U32 = m_TorbetorServerXServerMib_O.StrFieldCounter_U32;
			// The counter is split into days, hours, minutes and seconds. 90061 gives 1 day with
			// 3661 left, then 1 hour with 61 left, 1 minute and 1 second, shown as "1 days
			// 01:01:01". Zero shows "Unknown".
			if (m_StrFieldCounter_U32 != 0)
			{
				uint rem = m_StrFieldCounter_U32;
				l_days = rem / (3600 * 24);
				rem -= (l_days * 3600 * 24);
				l_hours = rem / 3600;
				rem -= (l_hours * 3600);
				l_minutes = rem / 60;
				rem -= (l_minutes * 60);
				l_seconds = rem;
			}
			StringBuilder l_sbFieldCount = new StringBuilder();
			if (m_StrFieldCounter_U32 != 0)
			{
				l_sbFieldCount.Append(l_days.ToString());
				l_sbFieldCount.Append(" days ");
				l_sbFieldCount.Append(string.Format("{0:00}", l_hours));
				l_sbFieldCount.Append(":");
				l_sbFieldCount.Append(string.Format("{0:00}", l_minutes));
				l_sbFieldCount.Append(":");
				l_sbFieldCount.Append(string.Format("{0:00}", l_seconds));
			}
			else
			{
				l_sbFieldCount.Append("Unknown");
			}

			RecFieldCounterStatus l_oldCounterStatus_e = m_StrFieldCounterStatus_e;
			m_StrFieldCounterStatus_e = m_TorbetorServerXServerMib_O.StrFieldCounterStatus_e;

			AlertState l_FieldCounterAlertState_e = AlertState.OK;
			// Unknown and Normal are OK, Warning is Warning, and Critical and LimitReached are
			// NotOK. Only the NotOK statuses add the expiration alert, once per change of status.
			switch (m_StrFieldCounterStatus_e)
			{
				case RecFieldCounterStatus.Unknown:
				case RecFieldCounterStatus.Normal:
					l_FieldCounterAlertState_e = AlertState.OK;
					break;
				case RecFieldCounterStatus.Warning:
					l_FieldCounterAlertState_e = AlertState.Warning;
					break;
				case RecFieldCounterStatus.Critical:
				case RecFieldCounterStatus.LimitReached:
					l_FieldCounterAlertState_e = AlertState.NotOK;
					break;
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_FieldCounterStatus_s, new StateVariable(l_sbFieldCount.ToString(), l_FieldCounterAlertState_e));
			if (m_StrFieldCounterStatus_e != l_oldCounterStatus_e && l_FieldCounterAlertState_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add("Recorder Train Expiration: " + l_sbFieldCount.ToString() + " left");
			}

			// oscapacity status
			AlertState l_OldOsRemFreeDiskSpace_e = m_StateOsRemFreeDiskSpace_e;
			switch (m_TorbetorServerXServerMib_O.OsCapacityStatus_e)
			{
				case CapacityStatus.OK:
					m_StateOsRemFreeDiskSpace_e = AlertState.OK;
					break;
				case CapacityStatus.Warning:
					m_StateOsRemFreeDiskSpace_e = AlertState.Warning;
					break;
				case CapacityStatus.Full:
					m_StateOsRemFreeDiskSpace_e = AlertState.NotOK;
					break;
				default:
					m_StateOsRemFreeDiskSpace_e = AlertState.Unknown;
					break;
			}
			// Remaining OS space is shown in MB, or as "/" when the status is Unknown.
			string osRemainCap = (m_TorbetorServerXServerMib_O.OsCapacityStatus_e != CapacityStatus.Unknown) ? m_TorbetorServerXServerMib_O.OsRemainCap_U32 + " MB" : "/";
			_Results_X.StateVariables_O.Add(CHostProperty.S_PCFreeDiskSpace, new StateVariable(osRemainCap, m_StateOsRemFreeDiskSpace_e));
			// Unlike most groups, this one alerts on a change into Warning as well as into NotOK.
			if (m_StateOsRemFreeDiskSpace_e != l_OldOsRemFreeDiskSpace_e)
			{
				if (m_StateOsRemFreeDiskSpace_e == AlertState.NotOK || m_StateOsRemFreeDiskSpace_e == AlertState.Warning)
				{
					_Results_X.Alerts_O.Add("PC free disk space: " + osRemainCap);
				}
			}

			// Ram Capacity
			_Results_X.StateVariables_O.Add(CHostProperty.S_SystemPhysicalMemory_s, new StateVariable(CTorbetorXsrvProperty.S_RamCapacityToString(m_TorbetorServerXServerMib_O.OsRamCap_U32), AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_HWRevision, new StateVariable(m_TorbetorServerXServerMib_O.HardwareEdition, AlertState.Property));

			//Os Div0 Status
			OSDiv0Status l_OldOSDiv0Status = m_OSDiv0Status;
			// Both instability flags add the same reboot text when they change into their bad
			// value. If both change in one poll, the text is added twice.
			m_OSDiv0Status = m_TorbetorServerXServerMib_O.OsDiv0Status;

			if (m_OSDiv0Status != l_OldOSDiv0Status && m_OSDiv0Status == OSDiv0Status.Occurred)
			{
				_Results_X.Alerts_O.Add("Multicam has encountered an instability issue. A reboot is highly recommended.");
			}

			//System Responsive Status
			SystemResponsiveness l_OldSysresponsive = m_SystemResponsiveness;
			m_SystemResponsiveness = m_TorbetorServerXServerMib_O.SystemResponsiveness;

			if (m_SystemResponsiveness != l_OldSysresponsive && m_SystemResponsiveness == SystemResponsiveness.UnResponsive)
			{
				_Results_X.Alerts_O.Add("Multicam has encountered an instability issue. A reboot is highly recommended.");
			}

			{
				// Temperature changes are gathered into two flags and reported as one alert after
				// all sensors are read. Critical takes precedence over warning.
				bool warning = false;
				bool critical = false;

				// ServerHardwareBoardTemp
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_BoardTemperature, new StateVariable(m_TorbetorServerXServerMib_O.HardwareBoardTemp.ToString(), degreeAlerte(m_TorbetorServerXServerMib_O.HardwareBoardTemp, m_TorbetorServerXServerMib_O.HardwareBoardTempState)));
				TemperatureState oldBoardState = tempBoardState;
				tempBoardState = m_TorbetorServerXServerMib_O.HardwareBoardTempState;
				if (tempBoardState != oldBoardState)
				{
					if (tempBoardState == TemperatureState.Warning)
					{
						warning = true;
					}

					if (tempBoardState == TemperatureState.Critical)
					{
						critical = true;
					}
				}

				// ServerHardwareCPUTemp
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_CPUTemperature, new StateVariable(m_TorbetorServerXServerMib_O.HardwareCPUTemp.ToString(), degreeAlerte(m_TorbetorServerXServerMib_O.HardwareCPUTemp, m_TorbetorServerXServerMib_O.HardwareCPUTempState)));
				TemperatureState oldCPUState = tempCPUState;
				tempCPUState = m_TorbetorServerXServerMib_O.HardwareCPUTempState;
				if (tempCPUState != oldCPUState)
				{
					if (tempCPUState == TemperatureState.Warning)
					{
						warning = true;
					}

					if (tempCPUState == TemperatureState.Critical)
					{
						critical = true;
					}
				}

				// ServerHardwareMemoryTemp
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_MemoryTemperature, new StateVariable(m_TorbetorServerXServerMib_O.HardwareMemoryTemp.ToString(), degreeAlerte(m_TorbetorServerXServerMib_O.HardwareMemoryTemp, m_TorbetorServerXServerMib_O.HardwareMemoryTempState)));
				TemperatureState oldMemoryState = tempMemoryState;
				tempMemoryState = m_TorbetorServerXServerMib_O.HardwareMemoryTempState;
				if (tempMemoryState != oldMemoryState)
				{
					if (tempMemoryState == TemperatureState.Warning)
					{
						warning = true;
					}

					if (tempMemoryState == TemperatureState.Critical)
					{
						critical = true;
					}
				}

				// ServerHardwareStorageTemp
				_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StorageTemperature, new StateVariable(m_TorbetorServerXServerMib_O.HardwareStorageTemp.ToString(), degreeAlerte(m_TorbetorServerXServerMib_O.HardwareStorageTemp, m_TorbetorServerXServerMib_O.HardwareStorageTempState)));
				TemperatureState oldStorageState = tempStorageState;
				tempStorageState = m_TorbetorServerXServerMib_O.HardwareStorageTempState;
				if (tempStorageState != oldStorageState)
				{
					if (tempStorageState == TemperatureState.Warning)
					{
						warning = true;
					}

					if (tempStorageState != oldStorageState && tempStorageState == TemperatureState.Critical)
					{
						critical = true;
					}
				}

				// ServerHardwareVCodecTemp
				int i = 1;
				// VCodec entries are numbered from 1 in the variable key, so the second entry uses
				// S_VCodecTemperature + 2. Their states are kept in tempVCodecState by position.
				foreach (TEMPERATURE_ENTRY temperatureEntry in m_TorbetorServerXServerMib_O.HardwareVCodecTemp)
				{
					_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_VCodecTemperature + i, new StateVariable(temperatureEntry.Value_U32.ToString(), degreeAlerte(temperatureEntry.Value_U32, temperatureEntry.State)));
					TemperatureState oldCodeState = tempVCodecState[i - 1];
					tempVCodecState[i - 1] = temperatureEntry.State;
					if (tempVCodecState[i - 1] != oldCodeState)
					{
						if (tempVCodecState[i - 1] == TemperatureState.Warning)
						{
							warning = true;
						}

						if (tempVCodecState[i - 1] == TemperatureState.Critical)
						{
							critical = true;
						}
					}
					++i;
				}

				// add temperature alert
				if (critical)
				{
					_Results_X.Alerts_O.Add("The system has encountered a serious temperature issue. Please shut down the server as soon as possible.");
				}
				else if (warning)
				{
					_Results_X.Alerts_O.Add("The system has encountered a temperature issue. Please consider restarting Multicam at your earliest convenience.");
				}
			}


			//
			bool isVia = m_Prdt_X.Type_e == TorbetorPdrtType.SrvXTVia || m_Prdt_X.Type_e == TorbetorPdrtType.SrvXSVia || m_Prdt_X.Type_e == TorbetorPdrtType.SrvXTGo || m_Prdt_X.Type_e == TorbetorPdrtType.SrvXTGoSSM;
			// The four Via and Go product types get the shorter labels without "Dual" for the two
			// dual modes.
			string strCfgMode = XServerConfigModeToString(m_TorbetorServerXServerMib_O.CfgMode_e, isVia);

			// An enabled dual mode appends " - Dual" to the mode text.
			if (m_TorbetorServerXServerMib_O.DualLsmMode_e == XsrvDualLsmMode.Enabled)
			{
				strCfgMode += " - Dual";
			}
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_CfgMode, new StateVariable(strCfgMode, AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_TimeSyncCfg, new StateVariable(m_TorbetorServerXServerMib_O.TimeSyncCfg_e.ToString(), AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_TimeSyncPeriod, new StateVariable(CUtility.S_TimeInSecToString(m_TorbetorServerXServerMib_O.TimeSyncPeriod), AlertState.Property));
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_ClipDefCopyMode, new StateVariable(m_TorbetorServerXServerMib_O.ClipDefCopyMode_e.ToString(), AlertState.Property));

			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_FacilityName, new StateVariable(m_TorbetorServerXServerMib_O.FacilityName_s, AlertState.Property));

			{
				// Each licence level alerts once when it changes to Detected. The four levels are
				// checked independently, so several messages can be added in the same poll.
				XsrvAsLackLicencesType _asLackLicences24 = asLackLicences24;
				XsrvAsLackLicencesType _asLackLicences1 = asLackLicences1;
				XsrvAsLackLicencesType _asLackLicences10M = asLackLicences10M;
				XsrvAsLackLicencesType _asLackLicencesStopped = asLackLicencesStopped;

				asLackLicences24 = m_TorbetorServerXServerMib_O.AsLackLicences24;
				if (asLackLicences24 != _asLackLicences24 && asLackLicences24 == XsrvAsLackLicencesType.Detected)
				{
					_Results_X.Alerts_O.Add("Warning: License expiry\u00A0in less than 24 hours. Check your license");
				}

				asLackLicences1 = m_TorbetorServerXServerMib_O.AsLackLicences1;
				if (asLackLicences1 != _asLackLicences1 && asLackLicences1 == XsrvAsLackLicencesType.Detected)
				{
					_Results_X.Alerts_O.Add("Warning: License expiry\u00A0in less than 1 hours. Check your license");
				}

				asLackLicences10M = m_TorbetorServerXServerMib_O.AsLackLicences10M;
				if (asLackLicences10M != _asLackLicences10M && asLackLicences10M == XsrvAsLackLicencesType.Detected)
				{
					_Results_X.Alerts_O.Add("Critical: License expiry\u00A0in less than 10 minutes. Multicam will shut down soon");
				}

				asLackLicencesStopped = m_TorbetorServerXServerMib_O.AsLackLicencesStopped;
				if (asLackLicencesStopped != _asLackLicencesStopped && asLackLicencesStopped == XsrvAsLackLicencesType.Detected)
				{
					_Results_X.Alerts_O.Add("Critical: License expired. Multicam will shut down very soon.");
				}
			}

			AlertState l_AlertState_e_2 = AlertState.OK;
			// Only NotOK values count here. Warning and Unknown states, such as Rising enclosures
			// or rebuilding RAIDs, leave the overall state OK. Stream and video problems count
			// through l_StreamsOk_b.
			if (m_ProductAlertState_e == AlertState.NotOK || l_ControllersAlertState_e == AlertState.NotOK || l_pAlertState_e[0] == AlertState.NotOK || l_pAlertState_e[1] == AlertState.NotOK ||
				 m_StatePSU_e == AlertState.NotOK || m_StateSDTIConnection_e == AlertState.NotOK || m_StateSDTITraffic_e == AlertState.NotOK || m_StateNetDB_e == AlertState.NotOK ||
				 l_DisksAlertState == AlertState.NotOK || l_RaidsAlertState == AlertState.NotOK || m_StateNbClip_e == AlertState.NotOK || m_StateRemCap_e == AlertState.NotOK ||
				 m_GgbPort1_e == AlertState.NotOK || m_GgbPort2_e == AlertState.NotOK || m_GigE1OperStatusAlertState_e == AlertState.NotOK || m_GigE2OperStatusAlertState_e == AlertState.NotOK ||
				 l_PSUAlertState == AlertState.NotOK || l_FanAlertState == AlertState.NotOK || l_ThermalAlertState == AlertState.NotOK ||
				 l_RaidRWAlertState == AlertState.NotOK || l_FieldCounterAlertState_e == AlertState.NotOK || l_StreamsOk_b == false)
			{
				l_AlertState_e_2 = AlertState.NotOK;
			}
			_Results_X.AlertState_e = l_AlertState_e_2;
			//Set the state ptp variable
			string l_PtpStatus_s = "Unknown";
			// PTP values are properties only and do not affect the overall alert state. The
			// initial "Unknown" strings are replaced by the converter results.
			l_PtpStatus_s = PTPStatusToString(m_TorbetorServerXServerMib_O.PTPStatus);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Status, new StateVariable(l_PtpStatus_s, AlertState.Property));

			//Set the lock ptp variable
			string l_Locked_s = "Unknown";
			l_Locked_s = PTPLockedToString(m_TorbetorServerXServerMib_O.PTPLocked);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Locked, new StateVariable(l_Locked_s, AlertState.Property));

			//Set the Mac Address ptp variable
			string ll_Mac_address_s = "Unknown";
			ll_Mac_address_s = m_TorbetorServerXServerMib_O.PTPClockMacAddress;
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_ClockMacAddress, new StateVariable(ll_Mac_address_s, AlertState.Property));

			//Set the fram rate ptp variable
			string l_frameRete_s = "Unknown";
			l_frameRete_s = PTPFrameRateToString(m_TorbetorServerXServerMib_O.PTPFramerate);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_FrameRate, new StateVariable(l_frameRete_s, AlertState.Property));

			//Set the master module ptp variable
			string l_masterModule_s = "Unknown";
			l_masterModule_s = m_TorbetorServerXServerMib_O.PTPMasterModule.ToString();
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_MasterModule, new StateVariable(l_masterModule_s, AlertState.Property));

			//Set the profile ptp variable
			string l_Profile_s = "Unknown";
			l_Profile_s = PTPProfileToString(m_TorbetorServerXServerMib_O.PTPProfile);
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Profile, new StateVariable(l_Profile_s, AlertState.Property));

			//Set the domain ptp variable
			string l_domain_s = "Unknown";
			l_domain_s = m_TorbetorServerXServerMib_O.PTPDomain.ToString();
			_Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Domain, new StateVariable(l_domain_s, AlertState.Property));
		}

		/// <summary>
		/// Converts a video standard to display text and may set hd. HD1080 gives "1080" plus "p"
		/// or "i" from the MIB's interlace mode. UHDTV4K and SHV8K give "UHD-4K" and "UHD-8K" with
		/// no scan suffix. Any other standard keeps its enum name plus the suffix. hd is only set
		/// to true here, so the caller must start it at false.
		/// </summary>
		string ReadResolution(XsrvVideoStd VideoStd_s, ref bool hd)
		{
			string l_VideoStandard_c = VideoStd_s.ToString();

			// Standards from HD720 to HD1080 are taken to be named with a two-letter prefix that is
			// cut off, so only the text after the first two characters is shown; the prefix check
			// decides whether the HD frequency wording is used later.
			if (VideoStd_s >= XsrvVideoStd.HD720 && VideoStd_s <= XsrvVideoStd.HD1080)
			{
				if (VideoStd_s.ToString().Substring(0, 2).ToUpper().Equals("HD"))
				{
					hd = true;
				}
				l_VideoStandard_c = VideoStd_s.ToString().Substring(2, VideoStd_s.ToString().Length - 2);
			}
			else if (VideoStd_s == XsrvVideoStd.UHDTV4K)
			{
				hd = true;
				l_VideoStandard_c = "UHD-4K";
			}
			else if (VideoStd_s == XsrvVideoStd.SHV8K)
			{
				hd = true;
				l_VideoStandard_c = "UHD-8K";
			}

			// Interlaced or Progressive only for 'SD' and 'HD'
			if (VideoStd_s != XsrvVideoStd.UHDTV4K && VideoStd_s != XsrvVideoStd.SHV8K)
			{
				// US242260
				if (m_TorbetorServerXServerMib_O.ChnInterlacedMode_e == InterlacedMode.Progressive)
				{
					l_VideoStandard_c += "p";
				}
				else if (m_TorbetorServerXServerMib_O.ChnInterlacedMode_e == InterlacedMode.Interlaced)
				{
					l_VideoStandard_c += "i";
				}
			}
			return l_VideoStandard_c;
		}

		//Conversion for Slsm Speed Column
		private static string ToStringSlsmSpeed(XsrvAvChnSlsmType slsmType)
		{
			// Unmatched values, like NotApplicable, show "N/A".
			switch (slsmType)
			{
				case XsrvAvChnSlsmType.NotApplicable:
					return "N/A";
				case XsrvAvChnSlsmType.Slsm2X:
					return "2X";
				case XsrvAvChnSlsmType.Slsm3X:
					return "3X";
				case XsrvAvChnSlsmType.Slsm4X:
					return "4X";
				case XsrvAvChnSlsmType.Slsm6X:
					return "6X";
				case XsrvAvChnSlsmType.Slsm8X:
					return "8X";
				case XsrvAvChnSlsmType.Slsm10X:
					return "10X";
				case XsrvAvChnSlsmType.Slsm16X:
					return "16X";
				default:
					return "N/A";
			}
		}

		/// <summary>
		/// A known sensor state wins: Warning and Critical map to Warning and NotOK, and any other
		/// known state to OK. With an Unknown state the raw value decides: above 95 is NotOK, 81 to
		/// 95 is Warning, and anything lower is OK. For example, 90 gives Warning.
		/// </summary>
		private static AlertState degreeAlerte(uint degree, TemperatureState state)
		{
			if (state == TemperatureState.Unknown)
			{
				if (degree > 80)
				{
					if (degree > 95)
					{
						return AlertState.NotOK;
					}
					return AlertState.Warning;
				}
			}
			else
			{
				if (state == TemperatureState.Warning)
				{
					return AlertState.Warning;
				}

				if (state == TemperatureState.Critical)
				{
					return AlertState.NotOK;
				}
			}
			return AlertState.OK;
		}

		/// <summary>
		/// Used for every Ethernet entry shown, so it decides which statuses can raise a LAN or GbE
		/// alert.
		/// </summary>
		private static AlertState IfOperStatusToAlertState(IfOperStatus ifOperStatus)
		{
			switch (ifOperStatus)
			{
				case IfOperStatus.Down:
				case IfOperStatus.Degraded1_down:
				case IfOperStatus.Degraded2_down:
					return AlertState.NotOK;
				default:
					return AlertState.OK;
			}
		}

		/// <summary>
		/// Degraded-down statuses get " degraded - " in front of the converter text. Other statuses
		/// use the converter text alone.
		/// </summary>
		private static string IfOperStatusToAlertSuffix(IfOperStatus ifOperStatus, IfRedundancy ifRedundancy)
		{
			string ret = TorbetorServerConverter.IfOperationalStatusToString(ifOperStatus, ifRedundancy);
			if (ifOperStatus == IfOperStatus.Degraded1_down || ifOperStatus == IfOperStatus.Degraded2_down)
			{
				ret = " degraded - " + TorbetorServerConverter.IfOperationalStatusToString(ifOperStatus, ifRedundancy);
			}

			return ret;
		}

		/// <summary>
		/// Gets the facility name, or the XNet name when none is set, from the Host's SNMP agent module
		/// </summary>
		/// <returns>Hostname</returns>
		public override string GetNameIdentifier()
		{
			// Prefers the facility name. When that is null or empty, the XNet name is returned,
			// which may itself be empty.
			string l_CommandsNameHost = m_TorbetorServerXServerMib_O.FacilityName_s;
			if (string.IsNullOrEmpty(l_CommandsNameHost))
			{
				l_CommandsNameHost = m_TorbetorServerXServerMib_O.XNetName_s;
			}
			return l_CommandsNameHost;
		}
		#endregion

		#region Mib Implementation
		/// <summary>
		/// These wrappers pass requests straight to the MIB object without taking RWL.
		/// </summary>
		public HostErrorStatus Reboot(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.Reboot(_htParams);
		}

		public HostErrorStatus Halt(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.Halt(_htParams);
		}

		public HostErrorStatus StartLogExtraction(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.StartLogExtraction(_htParams);
		}

		public HostErrorStatus LogExtractionFinished(Hashtable _htParams, ref bool _Finished_b)
		{
			return m_TorbetorServerXServerMib_O.LogExtractionFinished(_htParams, ref _Finished_b);
		}

		public HostErrorStatus UpdateBoards(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.GetValuesBoards(_htParams);
		}

		public HostErrorStatus UpdateCodes(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.GetValuesCodes(_htParams);
		}

		/// <summary>
		/// Sets the agent software revision on the MIB object before the request, as UpdateStatus
		/// does before polling.
		/// </summary>
		public HostErrorStatus GetHddFreeKBytes(Hashtable _htParams, int _DiskNumber, ref uint _HddFreeKBytes_U32)
		{
			//Fix  agent Software revision
			m_TorbetorServerXServerMib_O.AgentSoftRev_s = mAgentSoftRev_s;

			return m_TorbetorServerXServerMib_O.GetHddFreeKBytes(_htParams, _DiskNumber, ref _HddFreeKBytes_U32);
		}

		public HostErrorStatus InstallLinuxVersion(Hashtable _htParams, string _PinguCmd_S, out string _PinguCmdStatus_S)
		{
			return m_TorbetorServerXServerMib_O.InstallLinuxVersion(_htParams, _PinguCmd_S, out _PinguCmdStatus_S);
		}

		/// <summary>
		/// Queries RAM capacity only for agent version 2 with revision 12 or higher. Any other
		/// version, including a higher major version, returns SnmpError without an SNMP request.
		/// </summary>
		public HostErrorStatus UpdateRamCapacity(Hashtable _htParams, string agentSoftwareRevision)
		{
			uint ver = 0;
			uint rev = 0;
			CUtility.S_ParseVersion(agentSoftwareRevision, out ver, out rev);

			HostErrorStatus ret = HostErrorStatus.SnmpError;
			if (ver == 2 && rev >= 12)
			{
				ret = m_TorbetorServerXServerMib_O.UpdateRamCapacity(_htParams);
			}
			return ret;
		}

		public uint CurrentRevision
		{
			get
			{
				return m_TorbetorServerXServerMib_O.CurrentRevision;
			}
		}

		/// <summary>
		/// Reads the MIB's current version table without an SNMP request and skips entries with an
		/// empty name.
		/// </summary>
		public List<string> InstalledVersions_O
		{
			get
			{
				var versions = new List<string>();

				VERSION_ENTRY[] l_VersionEntries_X = m_TorbetorServerXServerMib_O.pInstalledVersions_X;
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxInstalledVersions_i; i++)
				{
					if (l_VersionEntries_X[i].Name_s != string.Empty)
					{
						versions.Add(l_VersionEntries_X[i].Name_s);
					}
				}

				return versions;
			}
		}

		public HostErrorStatus UpdateInstalledVersionAndCurrentRevision(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.UpdateInstalledVersionAndCurrentRevision(_htParams);
		}

		/// <summary>
		/// Refreshes the version table, looks up the name, sends the remove request, refreshes
		/// again and checks the name is gone. A failed step returns its error. A missing or empty
		/// name, or a match with Id 0, gives BadArgument. A name still listed afterwards gives
		/// SnmpInstalledVersionNotRemoved.
		/// </summary>
		public HostErrorStatus RemoveInstalledVersion(Hashtable _htParams, string _VersionName_s)
		{
			// Updates installedVersion table and CurrentRevision before any other operations.
			HostErrorStatus ret = m_TorbetorServerXServerMib_O.UpdateInstalledVersionAndCurrentRevision(_htParams);
			if (ret != HostErrorStatus.NoError)
			{
				return ret;
			}

			VERSION_ENTRY l_VersionEntry_X = new VERSION_ENTRY();
			l_VersionEntry_X.Id_i = 0;
			l_VersionEntry_X.Name_s = string.Empty;

			VERSION_ENTRY[] l_VersionEntries_X = m_TorbetorServerXServerMib_O.pInstalledVersions_X;
			for (int i = 0; i < CTorbetorServerXServerMib.S_MaxInstalledVersions_i; i++)
			{
				if (l_VersionEntries_X[i].Name_s == _VersionName_s)
				{
					l_VersionEntry_X = l_VersionEntries_X[i];
					break;
				}
			}
			if (l_VersionEntry_X.Id_i == 0 || string.IsNullOrEmpty(_VersionName_s) || string.IsNullOrEmpty(l_VersionEntry_X.Name_s))
			{
				ret = HostErrorStatus.BadArgument;
				return ret;
			}

			// Send Remove request.
			ret = m_TorbetorServerXServerMib_O.RemoveInstalledVersion(_htParams, l_VersionEntry_X);
			if (ret != HostErrorStatus.NoError)
			{
				return ret;
			}

			// Updates installedVersion table and CurrentRevision after--
			ret = m_TorbetorServerXServerMib_O.UpdateInstalledVersionAndCurrentRevision(_htParams);
			if (ret != HostErrorStatus.NoError)
			{
				return ret;
			}


			l_VersionEntries_X = m_TorbetorServerXServerMib_O.pInstalledVersions_X;
			for (int i = 0; i < CTorbetorServerXServerMib.S_MaxInstalledVersions_i; i++)
			{
				if (l_VersionEntries_X[i].Name_s == _VersionName_s)
				{
					ret = HostErrorStatus.SnmpInstalledVersionNotRemoved;
					break;
				}
			}

			return ret;
		}

		public HostErrorStatus UpdateLsmRemote(Hashtable _htParams)
		{
			return m_TorbetorServerXServerMib_O.UpdateLsmRemote(_htParams);
		}

		/// <summary>
		/// Lists controllers of the four remote types, using the controller index as port number.
		/// Ethernet connections map to Ethernet and every other connection type to RS422.
		/// </summary>
		public List<LSM_REMOTE> LsmRemote_O
		{
			get
			{
				var ret = new List<LSM_REMOTE>();

				CONTROLLER_ENTRY[] controllers = m_TorbetorServerXServerMib_O.pController_X;
				for (int i = 0; i < CTorbetorServerXServerMib.S_MaxController_i; i++)
				{
					if (controllers[i].Type_e == ControllerType.TORBETORRemote
						|| controllers[i].Type_e == ControllerType.EVSXTnanoRemote
						|| controllers[i].Type_e == ControllerType.EVSXSenseRemote
						|| controllers[i].Type_e == ControllerType.TORBETORLsmGORemote
						)
					{
						var data = new LSM_REMOTE();
						data.PortNumber_U32 = controllers[i].Index_U32;
						data.ConnectionType_e = (controllers[i].ConType_e == ControllerConType.Ethernet) ? LsmRemoteConnectionType.Ethernet : LsmRemoteConnectionType.RS422;
						ret.Add(data);
					}
				}

				return ret;
			}
		}

		/// <summary>
		/// Returns the MIB object's own collection without taking the read lock.
		/// </summary>
		public ArrayList Codes_O
		{
			get
			{
				return m_TorbetorServerXServerMib_O.Codes_O;
			}
		}

		public Hashtable BoardTable_O
		{
			get
			{
				return m_TorbetorServerXServerMib_O.BoardTable_O;
			}
		}

		/// <summary>
		/// Returns the table swapped in by the last poll. The read lock only keeps the reference
		/// from being read during a rebuild.
		/// </summary>
		public Hashtable ControllerTable_O
		{
			get
			{
				Hashtable l_htControllers = null;
				RWL.EnterReadLock();
				try
				{
					l_htControllers = m_htControllers;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return l_htControllers;
			}
		}

		public ArrayList Channels_O
		{
			get
			{
				// m_Channels_O is a buffer of channel ready to be used by MainWnd when it needs it
				ArrayList ret = null;
				RWL.EnterReadLock();
				try
				{
					ret = m_Channels_O;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return ret;
			}
		}

		/// <summary>
		/// Copies the storage fields under the read lock, so capacities, types and counters come
		/// from the same poll. The disk, RAID and enclosure collections are handed out by
		/// reference.
		/// </summary>
		public STORAGE_INFO StorageInfo_X
		{
			get
			{
				STORAGE_INFO ret = new STORAGE_INFO();
				RWL.EnterReadLock();
				try
				{
					ret.NominalCapacity_U32 = m_StrNominalCap_U32;
					ret.RemainingCapacity_U32 = m_StrRemainCap_U32;
					ret.StrType_e = m_StrType_e;
					ret.RaidType_e = m_RaidType_e;
					ret.Disks_O = m_htDisks;
					ret.Raids_O = m_htRaids;
					ret.Enclosures_O = m_Enclosures_O;
					ret.LoopRec_e = m_LoopRecording_e;
					ret.FieldCounter_U32 = m_StrFieldCounter_U32;
					ret.FieldCounterStatus_e = m_StrFieldCounterStatus_e;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return ret;
			}
		}

		/// <summary>
		/// Reads the RAM capacity and hardware edition straight from the MIB object. The read lock
		/// keeps this from overlapping a status rebuild.
		/// </summary>
		public SERVER_SYSTEM_INFO SrvSystemInfo_X
		{
			get
			{
				SERVER_SYSTEM_INFO ret = new SERVER_SYSTEM_INFO();
				RWL.EnterReadLock();
				try
				{
					ret.OsRamCapacity_U32 = m_TorbetorServerXServerMib_O.OsRamCap_U32;
					ret.HardwareEdition_s = m_TorbetorServerXServerMib_O.HardwareEdition;
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return ret;
			}
		}

        /// <summary>
        /// Builds a new list of field-by-field copies of each SFP bandwidth entry, taken under the
        /// read lock.
        /// </summary>
        public List<SFP_BANDWIDTH_ENTRY> SfpBandwidth
        {
            get
            {
                var ret = new List<SFP_BANDWIDTH_ENTRY>();
                RWL.EnterReadLock();
                try
                {
                    foreach (SFP_BANDWIDTH_ENTRY bwIn in m_TorbetorServerXServerMib_O.SfpBandwidth)
                    {
                        SFP_BANDWIDTH_ENTRY bwOut = new SFP_BANDWIDTH_ENTRY();
                        bwOut.Index_U32 = bwIn.Index_U32;
                        bwOut.SFP_C_Rx_U32 = bwIn.SFP_C_Rx_U32;
                        bwOut.SFP_C_Tx_U32 = bwIn.SFP_C_Tx_U32;
                        bwOut.SFP_D_Rx_U32 = bwIn.SFP_D_Rx_U32;
                        bwOut.SFP_D_Tx_U32 = bwIn.SFP_D_Tx_U32;
                        ret.Add(bwOut);
                    }
                }
                finally
                {
                    RWL.ExitReadLock();
                }
                return ret;
            }
        }

        /// <summary>
        /// Snapshots board, CPU, memory and storage temperatures with their states. Each VCodec
        /// value and state is copied into two parallel ArrayLists in the MIB's order.
        /// </summary>
        public SERVER_HARDWARE_TEMPERATURE SrvHardTemperature
		{
			get
			{
				SERVER_HARDWARE_TEMPERATURE ret = new SERVER_HARDWARE_TEMPERATURE();
				RWL.EnterReadLock();
				try
				{
					ret.Board = m_TorbetorServerXServerMib_O.HardwareBoardTemp;
					ret.BoardState = m_TorbetorServerXServerMib_O.HardwareBoardTempState;
					ret.CPU = m_TorbetorServerXServerMib_O.HardwareCPUTemp;
					ret.CPUState = m_TorbetorServerXServerMib_O.HardwareCPUTempState;
					ret.Memory = m_TorbetorServerXServerMib_O.HardwareMemoryTemp;
					ret.MemoryState = m_TorbetorServerXServerMib_O.HardwareMemoryTempState;
					ret.Storage = m_TorbetorServerXServerMib_O.HardwareStorageTemp;
					ret.StorageState = m_TorbetorServerXServerMib_O.HardwareStorageTempState;

					ret.VCodec = new ArrayList(m_TorbetorServerXServerMib_O.HardwareVCodecTemp.Length);
					ret.VCodecState = new ArrayList(m_TorbetorServerXServerMib_O.HardwareVCodecTemp.Length);

					foreach (TEMPERATURE_ENTRY entry in m_TorbetorServerXServerMib_O.HardwareVCodecTemp)
					{
						ret.VCodec.Add(entry.Value_U32);
						ret.VCodecState.Add(entry.State);
					}
				}
				finally
				{
					RWL.ExitReadLock();
				}
				return ret;
			}
		}

		/// <summary>
		/// Returns a new list holding the MIB's Ethernet entries. No lock is taken.
		/// </summary>
		public List<ETHCFG_ENTRY> EthCfg
		{
			get
			{
				var ret = new List<ETHCFG_ENTRY>();
				ret.AddRange(m_TorbetorServerXServerMib_O.pEthCfg_X);
				return ret;
			}
		}

		public PcLanState PcLanMode
		{
			get
			{
				return m_TorbetorServerXServerMib_O.PcLanMode_e;
			}
		}

		/// <summary>
		/// Returns a new list holding the MIB's IP interface entries. No lock is taken.
		/// </summary>
		public List<INTERFACE_IP_ENTRY> IPInterface
		{
			get
			{
				var ret = new List<INTERFACE_IP_ENTRY>();
				ret.AddRange(m_TorbetorServerXServerMib_O.pIpInterface_X);
				return ret;
			}
		}

		/// <summary>
		/// ParallelScsi uses the disk index in groups of five: 1 to 5 give "0-A" to "0-E", 6 gives
		/// "1-A", and 15 gives "2-E". SAS names enclosure 1 "INT1-" plus the slot label, and
		/// enclosure n "EXT" plus n - 1; enclosure 2 slot 4 gives "EXT1-4". Anything else is
		/// "Unknown".
		/// </summary>
		public static string S_GetDiskID(DISK_ENTRY _DiskEntry_X, XsrvStrType _StrType_e)
		{
			string l_DiscID_s = "Unknown";

			if (_StrType_e == XsrvStrType.ParallelScsi)
			{
				switch (_DiskEntry_X.DiskIndex_U32)
				{
					case 1:
						l_DiscID_s = "0-A";
						break;
					case 2:
						l_DiscID_s = "0-B";
						break;
					case 3:
						l_DiscID_s = "0-C";
						break;
					case 4:
						l_DiscID_s = "0-D";
						break;
					case 5:
						l_DiscID_s = "0-E";
						break;
					case 6:
						l_DiscID_s = "1-A";
						break;
					case 7:
						l_DiscID_s = "1-B";
						break;
					case 8:
						l_DiscID_s = "1-C";
						break;
					case 9:
						l_DiscID_s = "1-D";
						break;
					case 10:
						l_DiscID_s = "1-E";
						break;
					case 11:
						l_DiscID_s = "2-A";
						break;
					case 12:
						l_DiscID_s = "2-B";
						break;
					case 13:
						l_DiscID_s = "2-C";
						break;
					case 14:
						l_DiscID_s = "2-D";
						break;
					case 15:
						l_DiscID_s = "2-E";
						break;
				}
			}
			else if (_StrType_e == XsrvStrType.Sas)
			{
				if (_DiskEntry_X.EnclIndex_U32 == 1)
				{
					l_DiscID_s = "INT1-" + _DiskEntry_X.EnclLabel_U32;
				}
				else
				{
					l_DiscID_s = "EXT" + (_DiskEntry_X.EnclIndex_U32 - 1) + "-" + _DiskEntry_X.EnclLabel_U32;
				}
			}
			return l_DiscID_s;
		}

		#endregion

        #region PTP
        /// <summary>
        /// Unmatched values show "Unknown", as in the other PTP converters below.
        /// </summary>
        public static string PTPStatusToString(PTPMonitoringStatus value)
        {
            switch(value)
            {
                case PTPMonitoringStatus.Ok:
                    return "Ok";
                case PTPMonitoringStatus.Bad:
                    return "Bad";
                default:
                    return "Unknown";
            }
        }

        public static string PTPLockedToString(PTPMonitoringLocked value)
        {
            switch(value)
            {
                case PTPMonitoringLocked.Yes:
                    return "Yes";
                case PTPMonitoringLocked.No:
                    return "No";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// The two supported rates show as "50Hz" and "59.94Hz", and NotSupported has its own text.
        /// </summary>
        public static string PTPFrameRateToString(PTPMonitoringFramerate value)
        {
            switch (value)
            {
                case PTPMonitoringFramerate.Framerate25:
                    return "50Hz";
                case PTPMonitoringFramerate.Framerate2997:
                    return "59.94Hz";
                case PTPMonitoringFramerate.NotSupported:
                    return "Not Supported";
                default:
                    return "Unknown";
            }
        }

        public static string PTPProfileToString(PTPMonitoringProfile value)
        {
            switch (value)
            {
                case PTPMonitoringProfile.Aes672015:
                    return "AES 67 2015";
                case PTPMonitoringProfile.Ieee15882008:
                    return "IEEE 1588 2008";
                case PTPMonitoringProfile.InteropAesSmpte:
                    return "Interop AES SMPTE";
                case PTPMonitoringProfile.InteropDefaultAesSmpte:
                    return "Interop Default AES SMPTE";
                case PTPMonitoringProfile.Smpte2059:
                    return "SMPTE 2059";
                default:
                    return "Unknown";
            }
        }
        #endregion

        #region Utility
        /// <summary>
        /// The bit rate is shown as received, followed by " Mbps": 100 gives "100 Mbps" and 0 gives
        /// an empty string. An Unknown or NotApplicable codec gives "Not applicable".
        /// </summary>
        public static string BitRateMbpsToString(Codec _Codec_e, uint _bitRate_U32)
		{
			string ret = "Not applicable";
			if (_Codec_e != Codec.Unknown && _Codec_e != Codec.NotApplicable)
			{
				ret = (_bitRate_U32 > 0) ? _bitRate_U32 + " Mbps" : "";
			}
			return ret;
		}

		/// <summary>
		/// Same rules, but the value is divided by 1000 and shown with at most one decimal: 2500
		/// gives "2.5 Mbps" and 3000 gives "3 Mbps".
		/// </summary>
		public static string BitRateBpsToString(Codec _Codec_e, uint _bitRate_U32)
		{
			string ret = "Not applicable";
			if (_Codec_e != Codec.Unknown && _Codec_e != Codec.NotApplicable)
			{
				double val = _bitRate_U32;
				ret = (_bitRate_U32 > 0) ? (val / 1000.0).ToString("0.#") + " Mbps" : "";
			}
			return ret;
		}

		/// <summary>
		/// The Avid DNxHD names depend on input standard, scan mode and video system.
		/// AvidDNxHD8bHigh with HD1080, progressive and PAL gives "Avid DNxHD 365 (8b)". A
		/// combination with no branch, such as HD720 with an Unknown system, or a codec not listed
		/// returns an empty string.
		/// </summary>
		public static string S_CodecToString(Codec _Codec_e, InterlacedMode _InterlacedMode_e, XsrvVideoSystem _XsrvVideoSystem_e, XsrvVideoEncodBitDepth _BitDepth_e, XsrvVideoStd chnVideoInStandard_e)
		{
			string l_CodeToString_c = "";
			switch (_Codec_e)
			{
				case Codec.SDMjpegStd:
					l_CodeToString_c = "SD MJPEG Standard";
					break;
				case Codec.IMX30:
				case Codec.IMX40:
				case Codec.IMX50:
					l_CodeToString_c = "SD IMX (D10)";
					break;
				case Codec.HDMjpegTorbetor:
					l_CodeToString_c = "HD MJPEG TORBETOR";
					break;
				case Codec.HDMjpegStd:
					l_CodeToString_c = "HD MJPEG Standard";
					break;
				case Codec.SDMjpegLowRes:
					l_CodeToString_c = "Proxy Codec (Jpeg)";
					break;
				case Codec.AvidDNxHD8bLow:
					switch (chnVideoInStandard_e)
					{
						case XsrvVideoStd.HD720:
							if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
							{
								l_CodeToString_c = "Avid DNxHD 115 (8b)";
							}
							else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
							{
								l_CodeToString_c = "Avid DNxHD 145 (8b)";
							}
							break;
						case XsrvVideoStd.HD1080:
							if (_InterlacedMode_e == InterlacedMode.Interlaced)
							{
								if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
								{
									l_CodeToString_c = "Avid DNxHD 120 (8b)";
								}
								else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
								{
									l_CodeToString_c = "Avid DNxHD 145 (8b)";
								}
							}
							else
							{
								if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
								{
									l_CodeToString_c = "Avid DNxHD 240 (8b)";
								}
								else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
								{
									l_CodeToString_c = "Avid DNxHD 290 (8b)";
								}
							}
							break;
						case XsrvVideoStd.UHDTV4K:
							l_CodeToString_c = "Avid DNxHD";
							break;
						default:
							l_CodeToString_c = "Avid DNxHD 120 (8b)";
							break;
					}
					break;

				case Codec.AvidDNxHD8bHigh:
					switch (chnVideoInStandard_e)
					{
						case XsrvVideoStd.HD720:
							if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
							{
								l_CodeToString_c = "Avid DNxHD 175 (8b)";
							}
							else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
							{
								l_CodeToString_c = "Avid DNxHD 220 (8b)";
							}
							break;
						case XsrvVideoStd.HD1080:
							if (_InterlacedMode_e == InterlacedMode.Interlaced)
							{
								if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
								{
									l_CodeToString_c = "Avid DNxHD 185 (8b)";
								}
								else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
								{
									l_CodeToString_c = "Avid DNxHD 220 (8b)";
								}
							}
							else
							{
								if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
								{
									l_CodeToString_c = "Avid DNxHD 365 (8b)";
								}
								else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
								{
									l_CodeToString_c = "Avid DNxHD 440 (8b)";
								}
							}
							break;
						case XsrvVideoStd.UHDTV4K:
							l_CodeToString_c = "Avid DNxHD 185 (8b)";
							break;
						default:
							l_CodeToString_c = "Avid DNxHD";
							break;
					}
					break;

				case Codec.AvidDNxHD10bHigh:
					switch (chnVideoInStandard_e)
					{
						case XsrvVideoStd.HD720:
							if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
							{
								l_CodeToString_c = "Avid DNxHD 175x (10b)";
							}
							else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
							{
								l_CodeToString_c = "Avid DNxHD 220x (10b)";
							}
							break;
						case XsrvVideoStd.HD1080:
							if (_InterlacedMode_e == InterlacedMode.Interlaced)
							{
								if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
								{
									l_CodeToString_c = "Avid DNxHD 185x (10b)";
								}
								else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
								{
									l_CodeToString_c = "Avid DNxHD 220x (10b)";
								}
							}
							else
							{
								if (_XsrvVideoSystem_e == XsrvVideoSystem.PAL)
								{
									l_CodeToString_c = "Avid DNxHD 365x (10b)";
								}
								else if (_XsrvVideoSystem_e == XsrvVideoSystem.NTSC)
								{
									l_CodeToString_c = "Avid DNxHD 440x (10b)";
								}
							}
							break;
						default:
							l_CodeToString_c = "Avid DNxHD 185x (10b)";
							break;
					}
					break;

				case Codec.HDMPEG2Intra:
					if (_InterlacedMode_e == InterlacedMode.Progressive)
					{
						l_CodeToString_c = "HD MPEG2 Intra";
					}
					else if (_InterlacedMode_e == InterlacedMode.Interlaced)
					{
						l_CodeToString_c = "HD MPEG2 Intra";
					}
					break;
				case Codec.AppleProRes422:
					l_CodeToString_c = "ProRes 422 (SQ)";
					break;
				case Codec.AppleProRes422HQ:
					// ProRes 422 HQ depends on the encoding bit depth. An unmatched depth leaves
					// the text empty.
					if (_BitDepth_e == XsrvVideoEncodBitDepth.BitDepth8Bit)
					{
						l_CodeToString_c = "ProRes 422 (HQ)";
					}
					else if (_BitDepth_e == XsrvVideoEncodBitDepth.BitDepth10Bit)
					{
						l_CodeToString_c = "ProRes 422 (HQ) 10-bit";
					}
					break;
				case Codec.AppleProRes422LT:
					l_CodeToString_c = "ProRes 422 (LT)";
					break;
				case Codec.DVCPRO50:
					l_CodeToString_c = "DVCPRO 50";
					break;
				case Codec.DVCPROHD:
					l_CodeToString_c = "DVCPRO HD";
					break;
				case Codec.AVCIntra100:
					l_CodeToString_c = "AVC-Intra 100";
					break;
				case Codec.AVCIntra50:
					l_CodeToString_c = "AVC-Intra 50";
					break;
				case Codec.HdXdCam:
					l_CodeToString_c = "XDCAM HD 422";
					break;

				case Codec.LowResSDMjpegStd:
					l_CodeToString_c = "Mjpeg";
					break;
				case Codec.LowResH264:
					l_CodeToString_c = "h.264";
					break;
				case Codec.XAVCIntra100:
					l_CodeToString_c = "XAVC-Intra 100";
					break;
				case Codec.XAVC300:
					l_CodeToString_c = "XAVC 300";
					break;
				case Codec.XAVC480:
					l_CodeToString_c = "XAVC 480";
					break;
				case Codec.XAVCIntra200:
					l_CodeToString_c = "XAVC-Intra 200";
					break;
				case Codec.DNxHR_SQ:
					l_CodeToString_c = "DNxHR SQ";
					break;
				case Codec.DNxHR_HQ:
					l_CodeToString_c = "DNxHR HQ";
					break;
				case Codec.DNxHR_HQX:
					l_CodeToString_c = "DNxHR HQX";
					break;
				case Codec.AVCUltra:
					l_CodeToString_c = "AVC Ultra";
					break;
                case Codec.AppelProRes4k422LT:
                    l_CodeToString_c = "Apple ProRes 4K 422 LT (10b)";
                    break;
                case Codec.AppelProRes4k422SQ:
                    l_CodeToString_c = "Apple ProRes 4K 422 SQ (10b)";
                    break;
                case Codec.AppelProRes4k422HQ:
                    l_CodeToString_c = "Apple ProRes 4K 422 HQ (10b)";
                    break;
                case Codec.NotApplicable:
					l_CodeToString_c = "Not applicable";
					break;
				case Codec.Unknown:
					l_CodeToString_c = "Unknown";
					break;
			}

			return l_CodeToString_c;
		}

		/// <summary>
		/// The two dual modes get the shorter text for Via products. Every other mode shows its
		/// enum name.
		/// </summary>
		private static string XServerConfigModeToString(XsrvCfgMode xsrvCfgMode, bool isVia)
		{
			string l_CfgMode_str = string.Empty;

			switch (xsrvCfgMode)
			{
				case XsrvCfgMode.FillAndKeyDualXSense:
					l_CfgMode_str = isVia ? "F&&K XSense" : "F&&K Dual XSense";
					break;
				case XsrvCfgMode.FillAndKeyDualSpotbox:
					l_CfgMode_str = isVia ? "F&&K Spotbox" : "F&&K Dual Spotbox";
					break;
				default:
					l_CfgMode_str = xsrvCfgMode.ToString();
					break;
			}

			return l_CfgMode_str;
		}
		#endregion

		#region CTorbetorServerStatus Properties

		/// <summary>
		/// Lets other code clear the flag so the next polling call resends the thresholds.
		/// </summary>
		public bool TresholdsConfigured_B
		{
			set
			{
				m_TresholdsConfigured_B = value;
			}
		}

		/// <summary>
		/// Setting it to true makes the next polling call fetch PollingOption.All again.
		/// </summary>
		public bool FirstPolling_B
		{
			set
			{
				mFirstPolling_B = value;
			}
		}
		#endregion
	}
}
