/*
 * Monitors one production server over SNMP, turning its element MIB readings into named state
 * variables, an overall alert state and alert messages that fire once. UpdateStatus decides how
 * much to poll. A minor poll only refreshes the element MIB. A full poll also refreshes host
 * resources, applies trap results, registers this host as trap target, pushes the clip thresholds
 * once, and then calls PrivateUpdateStatus under the write lock. PrivateUpdateStatus compares each
 * reading with the state kept from the previous poll, so an alert is raised only when a state
 * turns NotOK. It also rebuilds the controller, channel, enclosure, disk and RAID collections that
 * the public getters hand out under the read lock.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using ZenroLin.TorbetorCommon;
using ZenroLin.Host;

namespace ZenroLin.TorbetorXserver
{
    /// <summary>
    /// Agent for one server. Device reads and writes all go through m_TorbetorXtMib_O, and
    /// host-level drive and interface data comes from mHostResources_O.
    /// </summary>
    internal class CXServerV1 : CTorbetorAgent
    {
        /// <summary>
        /// Read and write failure counts seen for one RAID on the previous poll. A rise in either
        /// count between polls raises an alert.
        /// </summary>
        private struct RAID_RW_ERROR
        {
            public UInt32 m_ReadFailed_U32;
            public UInt32 m_WriteFailed_U32;
        };

        /// <summary>
        /// Enclosure list exposed through StorageInfo_X. Each full update replaces it with a fresh
        /// list holding a single enclosure.
        /// </summary>
        private ArrayList m_Enclosures_O;
        /// <summary>
        /// Disks keyed by their flat disk index j (0 to 14). Each update builds the table locally
        /// and swaps it in whole, so a table already handed out is never altered.
        /// </summary>
        private Hashtable m_htDisks;
        /// <summary>
        /// RAIDs keyed by RAID index i. Only RAIDs whose five disk slots all report a known status
        /// are present.
        /// </summary>
        private Hashtable m_htRaids;
        /// <summary>
        /// Controllers keyed by RS422 port index. Ports with no controller, or an Unknown
        /// controller type, are left out.
        /// </summary>
        private Hashtable m_htControllers;
        /// <summary>
        /// Channels, inputs first and then outputs, rebuilt as a new list on each update.
        /// </summary>
        private ArrayList m_Channels_O;
        /// <summary>
        /// Remaining storage capacity in seconds. After each update it never exceeds
        /// m_StrNominalCap_U32, because the nominal value is raised to match when needed.
        /// </summary>
        private uint m_StrRemainCap_U32;
        private uint m_StrNominalCap_U32;
        /// <summary>
        /// The write lock is held while PrivateUpdateStatus swaps the collections and capacities.
        /// The getters take the read lock, so they never see a half-built snapshot.
        /// </summary>
        private ReaderWriterLockSlim RWL;
        /// <summary>
        /// This field and the AlertState fields that follow hold each monitored item's state from
        /// the previous poll. An alert is added only when an item moves from another state into
        /// NotOK.
        /// </summary>
        private AlertState m_ProductAlertState_e;
        private AlertState m_StatePSU_e;
        private AlertState m_StateSDTIConnection_e;
        private AlertState m_StateSDTITraffic_e;
        private AlertState m_StateNetDB_e;
        /// <summary>
        /// Per-disk states indexed by the flat disk index j used in the disk loop.
        /// </summary>
        private AlertState[] m_StateDisk_e;
        private AlertState m_StateNbClip_e;
        private AlertState m_StateRemCap_e;
        private AlertState m_GgbPort1_e;
        private AlertState m_GgbPort2_e;
        private AlertState m_StatePSUHDX_e;
        private AlertState m_StateFanHDX_e;
        private AlertState m_StateThermal_e;
        /// <summary>
        /// Last controller state per RS422 port. It is compared with the new state so that a
        /// Disconnected alert fires only on the change.
        /// </summary>
        private ControllerState[] m_pOldControllerState_e;
        /// <summary>
        /// Last IO signal state per signal slot, used the same way for the genlock and LTC alerts.
        /// </summary>
        private IoSignalState[] m_pOldSignalState_e;
        private RAID_RW_ERROR[] m_RaidRwErrors_X;
        /// <summary>
        /// Set once SetLocalClipThreshold succeeds, so the thresholds are pushed to the device only
        /// once. Clearing it through TresholdsConfigured_B makes the next poll push them again.
        /// </summary>
        private bool m_TresholdsConfigured_B;
        private CTorbetorElementXtMib m_TorbetorXtMib_O;
        private CHostResources mHostResources_O;
        /// <summary>
        /// Stays true until a GetValues call returns NoError. While true, any poll that reads data
        /// reads all of it.
        /// </summary>
        private bool mFirstPolling_B;

        /// <summary>
        /// Creates the element MIB and host-resource helpers over the base class SNMP objects. It
        /// then seeds every remembered state so the first poll is compared against Unknown.
        /// </summary>
        public CXServerV1(string hostNameOrIpAddress) : base(hostNameOrIpAddress, HostBaseType.XServerDeprecatedMib)
        {
            Snmp_O.ToLogFile("CXServer: constructor");
            // The write community is set here, before any SNMP set such as the trap-target or
            // threshold configuration made in UpdateStatus.
            Snmp_O.CommunityWrite = "private";
            RWL = new ReaderWriterLockSlim();
            mHostResources_O = new CHostResources(m_Snmpv2Mib_O, new ArrayList());
            m_TorbetorXtMib_O = new CTorbetorElementXtMib(Snmp_O);
            m_TresholdsConfigured_B = false;
            mFirstPolling_B = true;
            // Every signal slot starts at Unknown. The first poll therefore differs from it, and a
            // signal that is already NotOK raises its alert at once.
            m_pOldSignalState_e = new IoSignalState[CTorbetorElementXtMib.S_MaxSignal_i];
            for (int i = 0; i < CTorbetorElementXtMib.S_MaxSignal_i; i++)
            {
                m_pOldSignalState_e[i] = IoSignalState.Unknown;
            }
            // RAID failure counters start at zero, so any non-zero count read on the first poll is
            // reported as a new failure.
            m_RaidRwErrors_X = new RAID_RW_ERROR[CTorbetorElementXtMib.S_MaxRaid_i];
            for (int i = 0; i < CTorbetorElementXtMib.S_MaxRaid_i; i++)
            {
                m_RaidRwErrors_X[i].m_ReadFailed_U32 = 0;
                m_RaidRwErrors_X[i].m_WriteFailed_U32 = 0;
            }
            m_pOldControllerState_e = new ControllerState[CTorbetorElementXtMib.S_MaxController_i];
            for (int i = 0; i < CTorbetorElementXtMib.S_MaxController_i; i++)
            {
                m_pOldControllerState_e[i] = ControllerState.Unknown;
            }
            m_ProductAlertState_e = AlertState.Unknown;
            m_StatePSU_e = AlertState.Unknown;
            m_StateSDTIConnection_e = AlertState.Unknown;
            m_StateSDTITraffic_e = AlertState.Unknown;
            m_StateNetDB_e = AlertState.Unknown;
            // Fifteen slots, one per disk ID that S_GetDiskID can name ("0-A" to "2-E").
            m_StateDisk_e = new AlertState[15];
            for (int i = 0; i < 15; i++)
            {
                m_StateDisk_e[i] = AlertState.Unknown;
            }
            m_StateNbClip_e = AlertState.Unknown;
            m_StateRemCap_e = AlertState.Unknown;
            m_GgbPort1_e = AlertState.Unknown;
            m_GgbPort2_e = AlertState.Unknown;
            m_StatePSUHDX_e = AlertState.Unknown;
            m_StateFanHDX_e = AlertState.Unknown;
            m_StateThermal_e = AlertState.Unknown;
            m_Enclosures_O = new ArrayList();
            m_htDisks = new Hashtable();
            m_htRaids = new Hashtable();
            m_htControllers = new Hashtable();
            m_Channels_O = new ArrayList();
            // Both capacities start at 0. StorageInfo_X reports zeros until the first full update.
            m_StrRemainCap_U32 = m_StrNominalCap_U32 = 0;
        }

        /// <summary>
        /// Polling entry point. A minor poll only refreshes the element MIB and the agent revision.
        /// Otherwise the method gathers host resources and trap or polled values, checks the agent
        /// revision, and configures the trap target and clip thresholds. It then picks a polling
        /// depth and fills the results inside the write lock.
        /// </summary>
        protected override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
        {
            // A minor poll sets only the SNMP error and the agent revision. It returns before any
            // state variables or alert states are produced.
            if (_Params_X.PollingOption_e == PollingOption.Minor)
            {
                _Results_X.SnmpErrorType_e = m_TorbetorXtMib_O.GetValuesElementMib(_Params_X.htPollingParams_O);
                // The revision is kept only from a successful read that returned text, so a failed
                // read does not blank an already known value.
                if ((_Results_X.SnmpErrorType_e == SnmpErrorType.NoError) && (m_TorbetorXtMib_O.ElAgentSoftwareRev_s != String.Empty))
                {
                    m_ElAgentSoftwareRev_s = m_TorbetorXtMib_O.ElAgentSoftwareRev_s;
                }
                return;
            }
            // Host resources are updated first. Their outcome, left in _Results_X.SnmpErrorType_e,
            // decides below whether the element MIB is polled at all.
            mHostResources_O.UpdateStatus(_Params_X, ref _Results_X, TorbetorMachineType.XServer);
            // The element state is captured before the trap or polling update overwrites it. This
            // makes it possible to detect a change, such as Unknown to Running, further down.
            TorbetorElState TorbetorElStatePrevious_e = m_TorbetorXtMib_O.ElState_e;
            // When trap results are supplied, they replace polling for this cycle, and the SNMP
            // error is forced to NoError because no request was sent.
            if (_Params_X.htTrapResults_O != null)
            {
                m_TorbetorXtMib_O.Update(_Params_X.htTrapResults_O);
                _Results_X.SnmpErrorType_e = SnmpErrorType.NoError;
            }
            else
            {
                // The element MIB is polled only if the host-resources update left no error.
                // Otherwise that error is kept and reported.
                if (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError)
                {
                    _Results_X.SnmpErrorType_e = m_TorbetorXtMib_O.GetValuesElementMib(_Params_X.htPollingParams_O);
                }
            }
            if (m_TorbetorXtMib_O.ElAgentSoftwareRev_s != String.Empty)
            {
                m_ElAgentSoftwareRev_s = m_TorbetorXtMib_O.ElAgentSoftwareRev_s;
            }
            // The agent revision is published even when the checks below stop the update.
            _Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_AgentSoftRev_s, new StateVariable(m_TorbetorXtMib_O.ElAgentSoftwareRev_s, AlertState.Property));
            // An agent revision judged NotOK ends the update with the alert state Unknown. No
            // other state variables are produced.
            if (AgentSoftRev_X.Status_e == AgentSoftRevStatus.NotOK)
            {
                _Results_X.AlertState_e = AlertState.Unknown;
                return;
            }
            // Only an OK revision status without an SNMP error goes on. For any other combination
            // the method ends here with no alert state set.
            if ((AgentSoftRev_X.Status_e == AgentSoftRevStatus.OK) && (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError))
            {
                IPAddress ipAddress = m_Snmp_O.GetIpAddress();
                // The trap target is registered once, and only when the device has a real IP
                // address. TrapTargetSet stays false after a failed attempt, so the next poll
                // tries again.
                if ((!TrapTargetSet) && (!ipAddress.Equals(IPAddress.None)))
                {
                    // The local address is added only when UpdateTrapTarget returns 0.
                    // S_getBestLocalIpAddress picks the local interface address used to reach the
                    // device's IP.
                    if (UpdateTrapTarget(_Params_X.htPollingParams_O) == 0)
                    {
                        if (0 == ConfigureTrapTarget(_Params_X.htPollingParams_O, CUtility.S_getBestLocalIpAddress(ipAddress), TrapTargetOperation.Add))
                        {
                            TrapTargetSet = true;
                        }
                    }
                }
                // Default depth: a trap cycle reads nothing more from the device (None), while a
                // polling cycle reads status only.
                _Params_X.PollingOption_e = (_Params_X.htTrapResults_O != null) ? PollingOption.None : PollingOption.Status;
                // The depth is raised when the previous state was Unknown, or when the state has
                // just become Running. For example, InMaintenance to Running on a polling cycle
                // gives All, and the same change arriving by trap gives Config.
                if ((TorbetorElStatePrevious_e == TorbetorElState.Unknown) ||
                    (((m_TorbetorXtMib_O.ElState_e != TorbetorElStatePrevious_e) && (m_TorbetorXtMib_O.ElState_e == TorbetorElState.Running))))
                {
                    if (_Params_X.htTrapResults_O == null)
                    {
                        Snmp_O.ToLogFile("Polling: new state '" + m_TorbetorXtMib_O.ElState_e + "'(old state '" + TorbetorElStatePrevious_e + "') => get all data");
                        _Params_X.PollingOption_e = PollingOption.All;
                    }
                    else
                    {
                        Snmp_O.ToLogFile("Trap received: new state '" + m_TorbetorXtMib_O.ElState_e + "'(old state '" + TorbetorElStatePrevious_e + "') => get Config data");
                        _Params_X.PollingOption_e = PollingOption.Config;
                    }
                }
                // Until one GetValues call has succeeded, any cycle that reads data reads
                // everything. A trap cycle left at None still reads nothing.
                if (((_Params_X.PollingOption_e != PollingOption.None) && (mFirstPolling_B)))
                {
                    Snmp_O.ToLogFile("First Polling: get all data");
                    _Params_X.PollingOption_e = PollingOption.All;
                }
                // The alert state starts at OK here. PrivateUpdateStatus overwrites it with the
                // summary it computes.
                _Results_X.AlertState_e = AlertState.OK;
                // Trap values are applied again just before the read, so the chosen depth and the
                // trap data both feed the element MIB.
                if (_Params_X.htTrapResults_O != null)
                {
                    m_TorbetorXtMib_O.Update(_Params_X.htTrapResults_O);
                }
                if (_Params_X.PollingOption_e != PollingOption.None)
                {
                    // The read outcome replaces the earlier error type and is returned to the
                    // caller.
                    _Results_X.SnmpErrorType_e = m_TorbetorXtMib_O.GetValues(_Params_X.htPollingParams_O, _Params_X.PollingOption_e);
                    if (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError)
                    {
                        // Only a successful read ends first-polling mode. A failure keeps forcing
                        // All on the following cycles.
                        mFirstPolling_B = false;
                    }
                    // The clip thresholds are pushed to the device after a data read, until
                    // SetLocalClipThreshold returns Success once.
                    if (!m_TresholdsConfigured_B)
                    {
                        // Both thresholds must be stored as boxed UInt32 in the polling
                        // parameters. Unboxing a missing key or a value of another type throws
                        // here.
                        UInt32 NbClipTreshold_U32 = (UInt32)_Params_X.htPollingParams_O[AppSettings.Key_NumberOfClipThreshold_s];
                        UInt32 RemCapTreshold_U32 = (UInt32)_Params_X.htPollingParams_O[AppSettings.Key_RemCapThresholdInPercentage_s];
                        if (HostErrorStatus.Success == m_TorbetorXtMib_O.SetLocalClipThreshold(_Params_X.htPollingParams_O, NbClipTreshold_U32, RemCapTreshold_U32))
                        {
                            m_TresholdsConfigured_B = true;
                        }
                    }
                }
                // PrivateUpdateStatus replaces the shared collections and capacities. The write
                // lock keeps the getters from reading them midway through. The finally block
                // releases the lock even if building the results throws.
                RWL.EnterWriteLock();
                try
                {
                    PrivateUpdateStatus(_Params_X, ref _Results_X);
                }
                finally
                {
                    RWL.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Turns the element MIB values into state variables and alerts. It rebuilds the
        /// controller, channel, enclosure, disk and RAID snapshots, and sets the overall alert
        /// state. Each monitored item follows the same steps: remember the previous state, compute
        /// the new one, publish it, and add an alert only if it changed into NotOK. It must run
        /// under the write lock held by UpdateStatus.
        /// </summary>
        private void PrivateUpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
        {
            // These properties are not read from this device. Each gets the placeholder "/" so
            // that every expected key is still present in the results.
            _Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_MgPrdtDescrption_s, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_CfgMode, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_TimeSyncCfg, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_TimeSyncPeriod, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CHostProperty.S_PCFreeDiskSpace, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CHostProperty.S_SystemPhysicalMemory_s, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GigEOpenConn_s, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_FieldCounterStatus_s, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PhysAddressGigE1_s, new StateVariable("/", AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PhysAddressGigE2_s, new StateVariable("/", AlertState.Property));
            // The name is assigned by key rather than added. It shows the network name when set,
            // and the host name or address otherwise.
            _Results_X.StateVariables_O[CHostProperty.S_Name_s] = new StateVariable(GetNameIdentifier(), AlertState.Property);

            AlertState TorbetorAlertStatePrevious_e = m_ProductAlertState_e;
            // Only the Running element state counts as OK. Every other state, Unknown included,
            // makes the product NotOK.
            m_ProductAlertState_e = (m_TorbetorXtMib_O.ElState_e == TorbetorElState.Running) ? AlertState.OK : AlertState.NotOK;
            _Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_State_s, new StateVariable(m_TorbetorXtMib_O.ElState_e.ToString(), m_ProductAlertState_e));
            // The alert fires only when the product alert state changes into NotOK. Its text is
            // "Status: faulty" for the Faulty state and "Status: not running" for all others.
            if ((m_ProductAlertState_e != TorbetorAlertStatePrevious_e) && (m_ProductAlertState_e == AlertState.NotOK))
            {
                _Results_X.Alerts_O.Add((m_TorbetorXtMib_O.ElState_e == TorbetorElState.Faulty) ? "Status: faulty" : "Status: not running");
            }

            _Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_Type_s, new StateVariable(CTorbetorPrdtProperty.S_TorbetorPdrtTypeToString(TorbetorPdrtType_e), AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_SerialNumber_s, new StateVariable(m_TorbetorXtMib_O.SerialNumber_s, AlertState.Property));
            _Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_SoftRev_s, new StateVariable(m_TorbetorXtMib_O.SoftwareRev_s, AlertState.Property));

            {
                sIoSignalEntry[] pSignal_X = m_TorbetorXtMib_O.pSignal_X;
                // One alert state per signal slot, kept after the loop because the final summary
                // checks slots 0 and 1.
                AlertState[] AlertState_e = new AlertState[2];

                // Detected maps to OK and Unknown to Unknown. Any other signal state, such as a
                // lost input, maps to NotOK.
                for (int i = 0; i < CTorbetorElementXtMib.S_MaxSignal_i; i++)
                {
                    switch (pSignal_X[i].m_SignalState_e)
                    {
                        case IoSignalState.Unknown:
                            AlertState_e[i] = AlertState.Unknown;
                            break;
                        case IoSignalState.Detected:
                            AlertState_e[i] = AlertState.OK;
                            break;
                        default:
                            AlertState_e[i] = AlertState.NotOK;
                            break;
                    }
                    // Only reference (genlock) and LTC inputs are published. Any other signal type
                    // is left out of the results, and its state is still remembered below.
                    string SignalKey_s = "";
                    switch (pSignal_X[i].m_SignalType_e)
                    {
                        case IoSignalType.IoSignalType_ReferenceIn:
                            SignalKey_s = CTorbetorXsrvProperty.S_Genlock_s;
                            break;
                        case IoSignalType.IoSignalType_LtcIn:
                            SignalKey_s = CTorbetorXsrvProperty.S_AnalogLTC_s;
                            break;
                    }
                    if (SignalKey_s != "")
                    {
                        _Results_X.StateVariables_O.Add(SignalKey_s, new StateVariable(pSignal_X[i].m_SignalState_e.ToString(), AlertState_e[i]));
                        // The alert text is the signal alias followed by its state. It fires only
                        // when the raw signal state changed since the last poll and the new state
                        // is NotOK.
                        if ((pSignal_X[i].m_SignalState_e != m_pOldSignalState_e[i]) && (AlertState_e[i] == AlertState.NotOK))
                        {
                            _Results_X.Alerts_O.Add(pSignal_X[i].m_SignalAlias_s + " " + pSignal_X[i].m_SignalState_e.ToString());
                        }
                    }
                    // The raw state is stored for every slot, published or not, so the change test
                    // above sees the correct previous value.
                    m_pOldSignalState_e[i] = pSignal_X[i].m_SignalState_e;
                }
                // Main chassis power supply. The previous state is taken before the field is
                // overwritten so that the change test below can use it.
                TorbetorAlertStatePrevious_e = m_StatePSU_e;
                String PSU_s = "Unknown";
                m_StatePSU_e = AlertState.Unknown;
                switch (m_TorbetorXtMib_O.RedundantPsu_e)
                {
                    // Without redundancy the text reads "OK" but the alert state is Unknown, so it
                    // can neither raise an alert nor fail the summary.
                    case PsuRedundancy.NoRedundancy:
                        m_StatePSU_e = AlertState.Unknown;
                        PSU_s = "OK";
                        break;
                    case PsuRedundancy.Ok:
                        m_StatePSU_e = AlertState.OK;
                        PSU_s = "OK";
                        break;
                    case PsuRedundancy.Psu1Fault:
                        m_StatePSU_e = AlertState.NotOK;
                        PSU_s = "!PSU1";
                        break;
                    case PsuRedundancy.Psu2Fault:
                        m_StatePSU_e = AlertState.NotOK;
                        PSU_s = "!PSU2";
                        break;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PSU_s, new StateVariable(PSU_s, m_StatePSU_e));
                // The alert text is the short fault label, such as "!PSU2".
                if ((m_StatePSU_e != TorbetorAlertStatePrevious_e) && (m_StatePSU_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add(PSU_s);
                }

                // Ethernet entry 0 supplies only the mask and gateway shown for the first
                // interface. Entries 1 and 2 are the two Gigabit ports checked below.
                ETHCFG_ENTRY[] pEthCfg_X = m_TorbetorXtMib_O.pEthCfg_X;
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpc1_s, new StateVariable(pEthCfg_X[0].IpMask_s, AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc1_s, new StateVariable(pEthCfg_X[0].DefGateway_s, AlertState.Property));
                IPStatus IcmpPingPort1_X = IPStatus.Unknown;
                IPStatus IcmpPingPort2_X = IPStatus.Unknown;
                // The ping runs only when ICMP polling is enabled. When it is disabled, both
                // results stay Unknown and both ports count as OK.
                if ((Boolean)_Params_X.htPollingParams_O[AppSettings.Key_ICMPPollingEnabled_s])
                {
                    // Each port is pinged at the address the device reports, with the configured
                    // timeout in milliseconds.
                    IcmpPingPort1_X = CUtility.S_ICMPPing(pEthCfg_X[1].IpAddress_s, (uint)_Params_X.htPollingParams_O[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
                    IcmpPingPort2_X = CUtility.S_ICMPPing(pEthCfg_X[2].IpAddress_s, (uint)_Params_X.htPollingParams_O[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
                }

                AlertState GgbPort1_e;
                // Success, BadDestination and Unknown (no ping sent) count as OK. Any other
                // result, such as TimedOut, marks the port NotOK.
                switch (IcmpPingPort1_X)
                {
                    case IPStatus.Success:
                    case IPStatus.BadDestination:
                    case IPStatus.Unknown:
                        GgbPort1_e = AlertState.OK;
                        break;
                    default:
                        GgbPort1_e = AlertState.NotOK;
                        break;
                }
                // The alert fires only on the change into NotOK. The new state is stored after the
                // test so the comparison uses the previous poll's value.
                if ((GgbPort1_e != m_GgbPort1_e) && (GgbPort1_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Gbe Port1: no response to ICMP polling");
                }
                m_GgbPort1_e = GgbPort1_e;
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPort1_s, new StateVariable(pEthCfg_X[1].IpAddress_s, m_GgbPort1_e));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbIpMask1_s, new StateVariable(pEthCfg_X[1].IpMask_s, AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway1_s, new StateVariable(pEthCfg_X[1].DefGateway_s, AlertState.Property));
                // Operational status and physical interface type are not read from this device.
                // They are always published as Unknown.
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusGbe1_s, new StateVariable(IfOperStatus.Unknown.ToString(), AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPhysIf1_s, new StateVariable(TorbetorServerConverter.EthPhysIfTypeToString(EthPhysIfType.Unknown), AlertState.Property));
                // Second Gigabit port, handled exactly like the first with Ethernet entry 2.
                AlertState GgbPort2_e;
                switch (IcmpPingPort2_X)
                {
                    case IPStatus.Success:
                    case IPStatus.BadDestination:
                    case IPStatus.Unknown:
                        GgbPort2_e = AlertState.OK;
                        break;
                    default:
                        GgbPort2_e = AlertState.NotOK;
                        break;
                }

                if ((GgbPort2_e != m_GgbPort2_e) && (GgbPort2_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Gbe port2: no response to ICMP polling");
                }
                m_GgbPort2_e = GgbPort2_e;
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPort2_s, new StateVariable(pEthCfg_X[2].IpAddress_s, m_GgbPort2_e));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbIpMask2_s, new StateVariable(pEthCfg_X[2].IpMask_s, AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway2_s, new StateVariable(pEthCfg_X[2].DefGateway_s, AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OperStatusGbe2_s, new StateVariable(IfOperStatus.Unknown.ToString(), AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GgbPhysIf2_s, new StateVariable(TorbetorServerConverter.EthPhysIfTypeToString(EthPhysIfType.Unknown), AlertState.Property));
                // Starts OK and turns NotOK at the first disconnected controller. Its value also
                // decides whether a comma is needed before the next controller name.
                AlertState SdilcAlertState_e = AlertState.OK;
                String Controllers_s = "";
                // A new table is built and swapped in after the loop, so a table already returned
                // by ControllerTable_O is never altered.
                Hashtable ControllerTable_O = new Hashtable();
                CONTROLLER_ENTRY[] pController_X = m_TorbetorXtMib_O.pController_X;
                // One pass per RS422 port. Each port gets a state variable whose value is the
                // controller type name, even when no controller is attached.
                for (int i = 0; i < CTorbetorElementXtMib.S_MaxController_i; i++)
                {
                    ControllerType ControllerType_e = pController_X[i].Type_e;
                    ControllerState ControllerState_e = pController_X[i].State_e;
                    CONTROLLER Controller_X;
                    // Connection text is the connection type name, " #" and its number (number 2
                    // gives "<type> #2"). It is empty when the connection type is Unknown.
                    Controller_X.Connection_s = (pController_X[i].ConType_e != ControllerConType.Unknown) ? pController_X[i].ConType_e.ToString() + " #" + pController_X[i].ConNumber_U32.ToString() : "";
                    Controller_X.pName_c = ControllerType_e.ToString();
                    Controller_X.pState_c = ControllerState_e.ToString();
                    String SdilcKey_s = ControllerType_e.ToString();
                    // A port with no controller, or an Unknown type, is marked Unknown. It is not
                    // added to the table, and its previous state is not updated.
                    if ((ControllerType_e == ControllerType.Unknown) || (ControllerType_e == ControllerType.NoController))
                    {
                        Controller_X.ControllerAlertState_e = AlertState.Unknown;
                    }
                    else
                    {
                        if (ControllerState_e == ControllerState.Disconnected)
                        {
                            Controller_X.ControllerAlertState_e = AlertState.NotOK;
                        }
                        else
                        {
                            Controller_X.ControllerAlertState_e = AlertState.OK;
                        }
                        // Only real controllers enter the table, keyed by port index, whatever
                        // their state.
                        ControllerTable_O.Add(i, Controller_X);
                        if (ControllerState_e == ControllerState.Disconnected)
                        {
                            // The first disconnected controller adds only its type name, and later
                            // ones add ", " before theirs. Two disconnected types A and B build
                            // "A, B", completed after the loop as "A, B Disconnected".
                            Controllers_s += (SdilcAlertState_e != AlertState.OK) ? ", " + ControllerType_e.ToString() : ControllerType_e.ToString();
                            SdilcAlertState_e = AlertState.NotOK;
                            String Notification_s = ControllerType_e.ToString() + " on " + CTorbetorXsrvProperty.S_GetPortRS422ID(i) + " " + ControllerState_e.ToString();
                            // The notification fires only when this port's controller state
                            // differs from the previous poll. A controller that stays disconnected
                            // is reported once.
                            if (m_pOldControllerState_e[i] != ControllerState_e)
                            {
                                _Results_X.Alerts_O.Add(Notification_s);
                            }
                        }
                        m_pOldControllerState_e[i] = pController_X[i].State_e;
                    }
                    _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_GetPortRS422ID(i), new StateVariable(SdilcKey_s, Controller_X.ControllerAlertState_e));
                }
                m_htControllers = ControllerTable_O;
                // With no disconnected controller the summary reads "OK". Otherwise the collected
                // names get the Disconnected state name appended.
                if (SdilcAlertState_e == AlertState.OK)
                {
                    Controllers_s = "OK";
                }
                else if (SdilcAlertState_e == AlertState.NotOK)
                {
                    Controllers_s += " " + ControllerState.Disconnected.ToString();
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_ConController_s, new StateVariable(Controllers_s, SdilcAlertState_e));

                String Temp_s;
                // The bit rate is unsigned, so this test matches only 0, which is shown as
                // "Unknown". A rate of 100 gives "100 Mbps".
                if (m_TorbetorXtMib_O.ChnVideoBitRate_U32 <= 0)
                {
                    Temp_s = "Unknown";
                }
                else
                {
                    Temp_s = m_TorbetorXtMib_O.ChnVideoBitRate_U32.ToString() + " Mbps";
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IntraBitRate_s, new StateVariable(Temp_s, AlertState.Property));
                // The codec text is built by the shared converter in CXServerV2. Bit depth is
                // fixed at 8 bits for this server type.
                String Codec_s = CXServerV2.S_CodecToString(
                              S_CodecTypeToCodec(m_TorbetorXtMib_O.ChnCodecFormat_e, m_TorbetorXtMib_O.ChnVideoBitRate_U32),
                              S_ScanModeToInterlacedMode(m_TorbetorXtMib_O.ChnScanMode_e),
                              S_VideoSystemToXsrvVideoSystem(m_TorbetorXtMib_O.ChnVideoInStandard_e),
                              XsrvVideoEncodBitDepth.BitDepth8Bit, 0);
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_IntraCodec_s, new StateVariable(Codec_s, AlertState.Property));

                Temp_s = "Unknown";
                // Channel counts are shown when there is any input, or when there are both outputs
                // and audio channels. For example 2 in, 2 out and 8 audio gives "2in 2out 8audio",
                // and all zeros leave "Unknown".
                if ((m_TorbetorXtMib_O.AvNbInChannel_U32 > 0) || ((m_TorbetorXtMib_O.AvNbOutChannel_U32 > 0) && (m_TorbetorXtMib_O.AvNbAudioChannel_U32 > 0)))
                {
                    Temp_s = m_TorbetorXtMib_O.AvNbInChannel_U32 + "in " + m_TorbetorXtMib_O.AvNbOutChannel_U32 + "out " + m_TorbetorXtMib_O.AvNbAudioChannel_U32 + "audio";
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_AVChannels_s, new StateVariable(Temp_s, AlertState.Property));
                // Long-GOP and low-resolution encodings do not apply to this server type. The
                // codec configuration is always reported as "Intra", and the on-air codec is the
                // intra codec.
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LongGopBitRate_s, new StateVariable("Not applicable", AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LongGopCodec_s, new StateVariable("Not applicable", AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LowResBitRate_s, new StateVariable("Not applicable", AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LowResCodec_s, new StateVariable("Not applicable", AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_CodecConfig_s, new StateVariable("Intra", AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_OnAirCodec_s, new StateVariable(Codec_s, AlertState.Property));
                Temp_s = "Unknown";
                // The video standard is published only when the scan line count is positive and
                // the scan mode is progressive or interlaced. Otherwise the key is left out of the
                // results.
                if (m_TorbetorXtMib_O.ChnScanLines_U32 > 0)
                {
                    if ((m_TorbetorXtMib_O.ChnScanMode_e == ScanMode.Progressive) || (m_TorbetorXtMib_O.ChnScanMode_e == ScanMode.Interlaced))
                    {
                        Temp_s = m_TorbetorXtMib_O.ChnScanLines_U32.ToString();
                        if (m_TorbetorXtMib_O.ChnScanMode_e == ScanMode.Progressive)
                        {
                            Temp_s += 'p';
                        }
                        else
                        {
                            Temp_s += 'i';
                        }
                        // For example, 1080 lines, interlaced and PAL give "1080i PAL", and
                        // dual-link 3D adds " 3D".
                        Temp_s += ' ' + m_TorbetorXtMib_O.ChnVideoInStandard_e.ToString();

                        if (m_TorbetorXtMib_O.DualLink3DMode_e == DualLink3DMode.On)
                        {
                            Temp_s += " 3D";
                        }

                        _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_VideoStandard_s, new StateVariable(Temp_s, AlertState.Property));
                    }
                }

                {
                    AV_CHANNEL_ENTRY[] Channels_X = m_TorbetorXtMib_O.pChnEntry_X;
                    ArrayList Channels_O = new ArrayList();

                    // Inputs come first, then outputs. The loop reads as many table entries as the
                    // two counts add up to.
                    for (int i = 0; i < m_TorbetorXtMib_O.AvNbInChannel_U32 + m_TorbetorXtMib_O.AvNbOutChannel_U32; i++)
                    {
                        CHANNEL Channel_X;
                        Channel_X.Descr_s = Channels_X[i].Descr_s;
                        Channel_X.State_s = Channels_X[i].State_e.ToString();
                        Channel_X.Cfg_s = "Unknown";
                        // Remaining record time applies only to input channels, that is, indices
                        // below the input count. Output channels get an empty string.
                        Channel_X.RemCapacity_s = (i < m_TorbetorXtMib_O.AvNbInChannel_U32) ? CUtility.S_TimeInSecToString(Channels_X[i].RecTimeToDskFull_U32) : String.Empty;
                        Channel_X.LtcTimeCode_s = Channels_X[i].LTCTimeCode_s;
                        // The controller, time code and OSD fields are not read from this device
                        // and stay "Unknown".
                        Channel_X.UserTimeCode_s = "Unknown";
                        Channel_X.PrimaryCtrl_s = "Unknown";
                        Channel_X.SecondaryCtrl_s = "Unknown";
                        Channel_X.CtrlMode_s = "Unknown";
                        Channel_X.OsdCtrl_s = "Unknown";
                        Channel_X.AlertState_e = AlertState.Unknown;
                        Channels_O.Add(Channel_X);
                    }
                    m_Channels_O = Channels_O;

                    // One remaining-capacity variable per input channel, shown as recording time
                    // until the disk is full.
                    for (int i = 0; i < m_TorbetorXtMib_O.AvNbInChannel_U32; i++)
                    {
                        String TimeInSecToString_s = CUtility.S_TimeInSecToString(Channels_X[i].RecTimeToDskFull_U32);
                        String RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec1_s;
                        // Inputs 0 to 4 use the keys Rec1 to Rec5. Every index from 5 up uses the
                        // Rec6 key.
                        switch (i)
                        {
                            case 0:
                                RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec1_s;
                                break;
                            case 1:
                                RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec2_s;
                                break;
                            case 2:
                                RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec3_s;
                                break;
                            case 3:
                                RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec4_s;
                                break;
                            case 4:
                                RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec5_s;
                                break;
                            default:
                                RemCapacityRec_s = CTorbetorXsrvProperty.S_RemCapacityRec6_s;
                                break;
                        }
                        _Results_X.StateVariables_O.Add(RemCapacityRec_s, new StateVariable(TimeInSecToString_s, AlertState.OK));
                    }
                }

                // Network name and number are published only when the device reports them, that
                // is, a non-empty name and a number above 0.
                if (m_TorbetorXtMib_O.XNetName_s != "")
                {
                    _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTINetName_s, new StateVariable(m_TorbetorXtMib_O.XNetName_s, AlertState.Property));
                }
                if (m_TorbetorXtMib_O.XNetNumber_U32 > 0)
                {
                    _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTINetNumber_s, new StateVariable(m_TorbetorXtMib_O.XNetNumber_U32.ToString(), AlertState.Property));
                }

                // The configured SDTI type is not read and is always "Unknown". The actual type
                // and the clip-edit setting come from the MIB.
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTITypeCfg_s, new StateVariable("Unknown", AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIType_s, new StateVariable(m_TorbetorXtMib_O.XNetType_e.ToString(), AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIClipEditByNetwork_s, new StateVariable(m_TorbetorXtMib_O.XNetClipEdit_e.ToString(), AlertState.Property));

                TorbetorAlertStatePrevious_e = m_StateNbClip_e;
                m_StateNbClip_e = AlertState.OK;
                // The local clip count fails when its state is AboveThreshold or Full. The
                // threshold is the one SetLocalClipThreshold pushed to the device in UpdateStatus.
                if ((m_TorbetorXtMib_O.NbLocalClipState_e == NbLocalClipState.AboveThreshold) ||
                    (m_TorbetorXtMib_O.NbLocalClipState_e == NbLocalClipState.Full))
                {
                    m_StateNbClip_e = AlertState.NotOK;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_LocalClips_s, new StateVariable(m_TorbetorXtMib_O.XNetNbLocalClip_U32.ToString(), m_StateNbClip_e));
                if ((m_StateNbClip_e != TorbetorAlertStatePrevious_e) && (m_StateNbClip_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Number of local clip: " + m_TorbetorXtMib_O.XNetNbLocalClip_U32 + " above threshold!");
                }

                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTINbNetClips_s, new StateVariable(m_TorbetorXtMib_O.XNetNbNetClip_U32.ToString(), AlertState.Property));
                TorbetorAlertStatePrevious_e = m_StateNetDB_e;
                m_StateNetDB_e = AlertState.Unknown;
                // Database state Ok maps to OK and Corrupted to NotOK. Any other value stays
                // Unknown and raises no alert.
                switch (m_TorbetorXtMib_O.XNetDbState_e)
                {
                    case DbState.Ok:
                        m_StateNetDB_e = AlertState.OK;
                        break;
                    case DbState.Corrupted:
                        m_StateNetDB_e = AlertState.NotOK;
                        break;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIDBStatus_s, new StateVariable(m_TorbetorXtMib_O.XNetDbState_e.ToString(), m_StateNetDB_e));
                if ((m_StateNetDB_e != TorbetorAlertStatePrevious_e) && (m_StateNetDB_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Network database alert: status is " + m_TorbetorXtMib_O.XNetDbState_e.ToString());
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTISpeed_s, new StateVariable(TorbetorServerConverter.NetSpeedToString(m_TorbetorXtMib_O.XNetSpeed_e), AlertState.Property));
                TorbetorAlertStatePrevious_e = m_StateSDTIConnection_e;
                String Connection_s = "Unknown";
                m_StateSDTIConnection_e = AlertState.Unknown;
                // Network speed Off means the server runs without the SDTI network. This is shown
                // as "Stand-alone" and counts as OK.
                if (m_TorbetorXtMib_O.XNetSpeed_e != NetSpeed.Off)
                {
                    Connection_s = m_TorbetorXtMib_O.XNetConState_e.ToString();
                    // When networked, a connection state of Connected or Unknown counts as OK. Any
                    // other connection state is NotOK and alerts on change.
                    m_StateSDTIConnection_e = ((m_TorbetorXtMib_O.XNetConState_e == XNetConState.Connected) || (m_TorbetorXtMib_O.XNetConState_e == XNetConState.Unknown)) ? AlertState.OK : AlertState.NotOK;
                }
                else
                {
                    Connection_s = "Stand-alone";
                    m_StateSDTIConnection_e = AlertState.OK;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTIConnexionStatus_s, new StateVariable(Connection_s, m_StateSDTIConnection_e));
                if ((m_StateSDTIConnection_e != TorbetorAlertStatePrevious_e) && (m_StateSDTIConnection_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("SDTI network alert: status is " + Connection_s);
                }

                TorbetorAlertStatePrevious_e = m_StateSDTITraffic_e;
                m_StateSDTITraffic_e = AlertState.Unknown;
                // Heavy traffic gives a Warning. It is shown, but it raises no alert and does not
                // fail the summary, because only NotOK does.
                switch (m_TorbetorXtMib_O.XNetTrafficState_e)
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
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_SDTITraffic_s, new StateVariable(m_TorbetorXtMib_O.XNetTrafficState_e.ToString(), m_StateSDTITraffic_e));
                if ((m_StateSDTITraffic_e != TorbetorAlertStatePrevious_e) && (m_StateSDTITraffic_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Network traffic alert: status is " + m_TorbetorXtMib_O.XNetTrafficState_e.ToString());
                }
                // The clip copy mode is always reported as SDTI, and the storage type as Unknown,
                // for this server type.
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_ClipDefCopyMode, new StateVariable(XsrvClipDefCopyMode.Sdti.ToString(), AlertState.Property));
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StrEnclType_s, new StateVariable(m_TorbetorXtMib_O.StrType_e.ToString(), AlertState.Property));

                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StorageType_s, new StateVariable(XsrvStrType.Unknown.ToString(), AlertState.Property));
                m_StrRemainCap_U32 = m_TorbetorXtMib_O.StrRemainCap_U32;
                m_StrNominalCap_U32 = m_TorbetorXtMib_O.StrNominalCap_U32;
                // If the device reports more remaining than nominal capacity, the nominal value is
                // raised to match. The percentage below then never exceeds 100.
                if (m_StrRemainCap_U32 > m_StrNominalCap_U32)
                {
                    m_StrNominalCap_U32 = m_StrRemainCap_U32;
                }

                String StrCapacity_s = CUtility.S_TimeInSecToString(m_StrRemainCap_U32);
                if (m_StrNominalCap_U32 > 0)
                {
                    // Integer percentage of capacity remaining, truncated. For example, 3600 s
                    // remaining of 7200 s nominal appends "  [50%]", and 1 of 3 gives 33%. The
                    // test skips it when the nominal value is 0.
                    StrCapacity_s += "  [" + (100 * m_StrRemainCap_U32 / m_StrNominalCap_U32) + "%]";
                }
                TorbetorAlertStatePrevious_e = m_StateRemCap_e;
                // The remaining-capacity alert state comes from the device's capacity status, not
                // from the percentage computed here. Any status other than OK, Warning or Full
                // gives Unknown.
                switch (m_TorbetorXtMib_O.CapacityStatus_e)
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
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_RemCapacity_s, new StateVariable(StrCapacity_s, m_StateRemCap_e));
                if ((m_StateRemCap_e != TorbetorAlertStatePrevious_e) && (m_StateRemCap_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Rem. capacity: " + StrCapacity_s);
                }

                // The same text variable is reused for the nominal capacity, shown as time with no
                // percentage.
                StrCapacity_s = CUtility.S_TimeInSecToString(m_StrNominalCap_U32);
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_NomCapacity_s, new StateVariable(StrCapacity_s, AlertState.Property));

                // Power supply of the storage enclosure. Unlike the chassis supply above,
                // NoRedundancy here is shown as "/" and counts as OK.
                TorbetorAlertStatePrevious_e = m_StatePSUHDX_e;
                m_StatePSUHDX_e = AlertState.Unknown;
                String Psu_s = "Unknown";
                switch (m_TorbetorXtMib_O.StrRedundantPsu_e)
                {
                    case PsuRedundancy.NoRedundancy:
                        Psu_s = "/";
                        m_StatePSUHDX_e = AlertState.OK;
                        break;
                    case PsuRedundancy.Ok:
                        Psu_s = "OK";
                        m_StatePSUHDX_e = AlertState.OK;
                        break;
                    case PsuRedundancy.Psu1Fault:
                        Psu_s = "!PSU1";
                        m_StatePSUHDX_e = AlertState.NotOK;
                        break;
                    case PsuRedundancy.Psu2Fault:
                        Psu_s = "!PSU2";
                        m_StatePSUHDX_e = AlertState.NotOK;
                        break;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_PSUHDX_s, new StateVariable(Psu_s, m_StatePSUHDX_e));
                if ((m_StatePSUHDX_e != TorbetorAlertStatePrevious_e) && (m_StatePSUHDX_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("PSU HDX: " + Psu_s);
                }

                // Storage enclosure fans. "No fans" is shown as "/" and counts as OK, and a single
                // faulty fan is NotOK.
                TorbetorAlertStatePrevious_e = m_StateFanHDX_e;
                m_StateFanHDX_e = AlertState.Unknown;
                String Fan_s = "Unknown";
                switch (m_TorbetorXtMib_O.StrFans_e)
                {
                    case FansState.NoFans:
                        Fan_s = "/";
                        m_StateFanHDX_e = AlertState.OK;
                        break;
                    case FansState.FansOk:
                        Fan_s = "OK";
                        m_StateFanHDX_e = AlertState.OK;
                        break;
                    case FansState.Fan1Fault:
                        Fan_s = "!Fan1";
                        m_StateFanHDX_e = AlertState.NotOK;
                        break;
                    case FansState.Fan2Fault:
                        Fan_s = "!Fan2";
                        m_StateFanHDX_e = AlertState.NotOK;
                        break;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_FanHDX_s, new StateVariable(Fan_s, m_StateFanHDX_e));
                if ((m_StateFanHDX_e != TorbetorAlertStatePrevious_e) && (m_StateFanHDX_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Fan HDX: " + Fan_s);
                }

                // Enclosure temperature. Rising gives a Warning, and only Overheating is NotOK and
                // alerts. An Unknown reading is shown as an empty string.
                TorbetorAlertStatePrevious_e = m_StateThermal_e;
                m_StateThermal_e = AlertState.Unknown;
                String Thermal_s = "Unknown";
                switch (m_TorbetorXtMib_O.StrThermal_e)
                {
                    case Thermal.Unknown:
                        Thermal_s = "";
                        m_StateThermal_e = AlertState.Unknown;
                        break;
                    case Thermal.TemperatureOk:
                        Thermal_s = "OK";
                        m_StateThermal_e = AlertState.OK;
                        break;
                    case Thermal.Rising:
                        Thermal_s = "Rising";
                        m_StateThermal_e = AlertState.Warning;
                        break;
                    case Thermal.Overheating:
                        Thermal_s = "Overheating";
                        m_StateThermal_e = AlertState.NotOK;
                        break;
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_StrThermal_s, new StateVariable(Thermal_s, m_StateThermal_e));
                if ((m_StateThermal_e != TorbetorAlertStatePrevious_e) && (m_StateThermal_e == AlertState.NotOK))
                {
                    _Results_X.Alerts_O.Add("Thermal: " + Thermal_s);
                }

                // The server is modelled as one enclosure with index 1, which is also the
                // EnclIndex_U32 given to every disk below.
                ENCLOSURE Enclosure_X;
                Enclosure_X.Index_U32 = 1;
                Enclosure_X.Type_e = XsrvStrEnclType.Unknown;
                switch (m_TorbetorXtMib_O.StrType_e)
                {
                    case StrType.Internal:
                        Enclosure_X.Type_e = XsrvStrEnclType.Internal;
                        break;
                    case StrType.External:
                        Enclosure_X.Type_e = XsrvStrEnclType.External;
                        break;
                }
                Enclosure_X.RedundantPsu_e = m_TorbetorXtMib_O.StrRedundantPsu_e;
                Enclosure_X.FansState_e = XsrvFansState.Unknown;
                Enclosure_X.FansState_s = string.Empty;
                // The fan state is mapped again, into the enclosure's own type. Both single-fan
                // faults collapse into FansFault, while the text still names the fan.
                switch (m_TorbetorXtMib_O.StrFans_e)
                {
                    case FansState.NoFans:
                        Enclosure_X.FansState_s = "/";
                        Enclosure_X.FansState_e = XsrvFansState.NoFans;
                        break;
                    case FansState.FansOk:
                        Enclosure_X.FansState_s = "OK";
                        Enclosure_X.FansState_e = XsrvFansState.FansOk;
                        break;
                    case FansState.Fan1Fault:
                        Enclosure_X.FansState_s = "!Fan1";
                        Enclosure_X.FansState_e = XsrvFansState.FansFault;
                        break;
                    case FansState.Fan2Fault:
                        Enclosure_X.FansState_s = "!Fan2";
                        Enclosure_X.FansState_e = XsrvFansState.FansFault;
                        break;
                }
                Enclosure_X.Thermal_e = m_TorbetorXtMib_O.StrThermal_e;
                // a new list, so one handed out earlier through StorageInfo_X keeps its enclosure
                m_Enclosures_O = new ArrayList();
                // The enclosure struct is copied into the list when added, so the list holds its
                // own snapshot.
                m_Enclosures_O.Add(Enclosure_X);

                // RAID type text is fixed to match the five-disk groups walked below.
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_RaidType_s, new StateVariable("(4+1)", AlertState.Property));
                Hashtable htDisks = new Hashtable();
                Hashtable htRaids = new Hashtable();
                // Worst disk state seen, published as the disk summary. It is set from every
                // non-OK disk, so the last failing disk decides it.
                AlertState SdskAlertState_e = AlertState.OK;
                // Combined RAID state. Warning is taken from the first non-OK RAID, and NotOK
                // replaces it and then stays.
                AlertState rdskAlertState_e = AlertState.OK;
                String Raids_s = string.Empty;
                // Turns NotOK when any present RAID reports a non-zero read or write failure
                // count. The overall summary checks it.
                AlertState dskTempAlertState_e = AlertState.OK;
                RAID_ENTRY[] pStrRaid_X = m_TorbetorXtMib_O.pStrRaid_X;
                DISK_ENTRY[] pStrDiskTable_X = m_TorbetorXtMib_O.pStrDiskTable_X;
                int FailedDisks_i = 0;
                // Stays true while no RAID has all five disks known. In that case the RAID summary
                // text is not replaced by "OK".
                Boolean AllRaidNotPresent_B = true;
                // RAID i owns disks 5i to 5i+4. For example, RAID 1 covers j = 5 to 9, named "1-A"
                // to "1-E" by S_GetDiskID.
                for (int i = 0; i < CTorbetorElementXtMib.S_MaxRaid_i; i++)
                {
                    AlertState RaidAlertState_e = AlertState.OK;
                    String Raid_s = "OK";
                    Boolean RaidPresent_B = true;
                    for (int j = (i * 5); j < (i + 1) * 5; j++)
                    {
                        // A disk with Unknown status marks the whole RAID as not present and ends
                        // its inner loop. Disks earlier in the same group have already been added
                        // to htDisks.
                        if (pStrDiskTable_X[j].Status_e == DskState.Unknown)
                        {
                            RaidPresent_B = false;
                            break;
                        }
                        DISK Disk_X;
                        Disk_X = new DISK();
                        DskState DiskStatus_e = pStrDiskTable_X[j].Status_e;
                        Disk_X.EnclIndex_U32 = 1;
                        Disk_X.EnclLabel_U32 = pStrDiskTable_X[j].DiskIndex_U32;
                        Disk_X.RaidIndex_U32 = pStrDiskTable_X[j].RaidIndex_U32;
                        Disk_X.Status_e = DiskStatus_e;
                        String DiskId_s = S_GetDiskID(j);
                        Disk_X.pName_c = DiskId_s;
                        Disk_X.pModel_c = pStrDiskTable_X[j].pModel_c;
                        Disk_X.pRevLevel_c = pStrDiskTable_X[j].pRevLevel_c;
                        Disk_X.pSN_c = pStrDiskTable_X[j].pSN_c;
                        Disk_X.Capacity_i = (int)pStrDiskTable_X[j].Capacity_U32;
                        Disk_X.Temperature_i = (int)pStrDiskTable_X[j].Temperature_i;
                        Disk_X.SectorSize_i = (int)pStrDiskTable_X[j].SectorSize_i;
                        AlertState TorbetorAlertStateDiskPrevious_e = m_StateDisk_e[j];
                        Temp_s = DiskStatus_e.ToString();
                        // Only NotPresent and Disconnected make a disk NotOK. Every other known
                        // status counts as OK.
                        m_StateDisk_e[j] = ((DiskStatus_e != DskState.NotPresent) && (DiskStatus_e != DskState.Disconnected)) ? AlertState.OK : AlertState.NotOK;
                        Disk_X.DskAlertState_e = m_StateDisk_e[j];
                        // Only disconnected disks are counted. This count is the number shown in
                        // the disk summary.
                        if (DiskStatus_e == DskState.Disconnected)
                        {
                            FailedDisks_i += 1;
                        }
                        AlertState TempAlertState_e = AlertState.Unknown;

                        // Temperature bands: 55 or more is NotOK, 50 to 54 is Warning, 1 to 49 is
                        // OK, and 0 or below stays Unknown. For example, 52 gives Warning.
                        if (Disk_X.Temperature_i >= 55)
                        {
                            TempAlertState_e = AlertState.NotOK;
                        }
                        else if (Disk_X.Temperature_i >= 50)
                        {
                            TempAlertState_e = AlertState.Warning;
                        }
                        else if (Disk_X.Temperature_i > 0)
                        {
                            TempAlertState_e = AlertState.OK;
                        }

                        Disk_X.DskTempAlertState_e = TempAlertState_e;
                        htDisks.Add(j, Disk_X);
                        // The alert text reads "Disk <id> is <status>", for example "Disk 1-C is
                        // Disconnected". It fires only when the disk's state changed since the
                        // last poll and is not OK.
                        if ((m_StateDisk_e[j] != AlertState.OK) && (m_StateDisk_e[j] != TorbetorAlertStateDiskPrevious_e))
                        {
                            _Results_X.Alerts_O.Add("Disk " + DiskId_s + " is " + Temp_s);
                        }

                        if (m_StateDisk_e[j] != AlertState.OK)
                        {
                            SdskAlertState_e = m_StateDisk_e[j];
                        }

                        // Any failing disk in the group fails its RAID. A RAID that is OK only on
                        // disk state can still become Warning while rebuilding.
                        if (m_StateDisk_e[j] != AlertState.OK)
                        {
                            RaidAlertState_e = AlertState.NotOK;
                        }
                    }

                    if (RaidPresent_B)
                    {
                        AllRaidNotPresent_B = false;
                        String Raid_s1 = "Raid" + (i + 1);
                        // A failure counter that grew since the last poll raises an alert with the
                        // new count. The stored count is then updated, so the same count does not
                        // alert again.
                        if (pStrRaid_X[i].ReadFailed_U32 > m_RaidRwErrors_X[i].m_ReadFailed_U32)
                        {
                            _Results_X.Alerts_O.Add(Raid_s1 + ": read access failure (count: " + pStrRaid_X[i].ReadFailed_U32 + ")");
                        }
                        m_RaidRwErrors_X[i].m_ReadFailed_U32 = pStrRaid_X[i].ReadFailed_U32;
                        if (pStrRaid_X[i].WriteFailed_U32 > m_RaidRwErrors_X[i].m_WriteFailed_U32)
                        {
                            _Results_X.Alerts_O.Add(Raid_s1 + ": write access failure (count: " + pStrRaid_X[i].WriteFailed_U32 + ")");
                        }
                        m_RaidRwErrors_X[i].m_WriteFailed_U32 = pStrRaid_X[i].WriteFailed_U32;
                        // Any non-zero failure count, old or new, keeps this state NotOK for the
                        // summary on every poll.
                        if ((pStrRaid_X[i].WriteFailed_U32 > 0) || (pStrRaid_X[i].ReadFailed_U32 > 0))
                        {
                            dskTempAlertState_e = AlertState.NotOK;
                        }

                        RAID Raid_X;
                        Raid_X = new RAID();
                        Raid_X.pName_c = Raid_s1;
                        Raid_X.Status_e = pStrRaid_X[i].RaidStatus_e;
                        Raid_X.RaidIndex_U32 = pStrRaid_X[i].RaidIndex_U32;
                        Raid_X.ReadRetry_U32 = pStrRaid_X[i].ReadRetry_U32;
                        Raid_X.ReadFailed_U32 = pStrRaid_X[i].ReadFailed_U32;
                        Raid_X.WriteRetry_U32 = pStrRaid_X[i].WriteRetry_U32;
                        Raid_X.WriteFailed_U32 = pStrRaid_X[i].WriteFailed_U32;
                        Raid_X.RebuildProgress_U32 = pStrRaid_X[i].RebuildProgress_U32;
                        htRaids.Add(i, Raid_X);
                        // A healthy RAID with rebuild progress under 100 becomes a Warning with
                        // text such as "Rebuild 40%". A RAID already failing on disks keeps its
                        // NotOK state and "OK" text.
                        if ((RaidAlertState_e == AlertState.OK) && (pStrRaid_X[i].RebuildProgress_U32 < 100))
                        {
                            RaidAlertState_e = AlertState.Warning;
                            Raid_s = "Rebuild " + pStrRaid_X[i].RebuildProgress_U32.ToString() + "%";
                        }
                        // Each present RAID is published under "Raid<n>" with n = i+1.
                        _Results_X.StateVariables_O.Add(Raid_s1, new StateVariable(Raid_s, RaidAlertState_e));
                        // Each non-OK RAID is added to the summary text, comma separated, as in
                        // "R1: OK, R2: Rebuild 40%".
                        if (RaidAlertState_e != AlertState.OK)
                        {
                            if (Raids_s != string.Empty)
                            {
                                Raids_s += ", ";
                            }
                            Raids_s += "R" + (i + 1) + ": " + Raid_s;
                            if (rdskAlertState_e != AlertState.NotOK)
                            {
                                rdskAlertState_e = RaidAlertState_e;
                            }
                        }
                    }
                }
                // Swapping in the new tables replaces the snapshots that StorageInfo_X hands out.
                m_htDisks = htDisks;
                m_htRaids = htRaids;
                String SdskSummary_s = "OK";
                // For a non-OK disk summary the text starts with the count of disconnected disks.
                if (SdskAlertState_e != AlertState.OK)
                {
                    SdskSummary_s = FailedDisks_i + " xx";
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_DiskStatus_s, new StateVariable(SdskSummary_s, SdskAlertState_e));
                // With all present RAIDs OK the summary reads "OK". When no RAID is present it
                // keeps the empty text while its state stays OK.
                if ((rdskAlertState_e == AlertState.OK) && (!AllRaidNotPresent_B))
                {
                    Raids_s = "OK";
                }
                _Results_X.StateVariables_O.Add(CTorbetorXsrvProperty.S_Raid_s, new StateVariable(Raids_s, rdskAlertState_e));

                // The overall state is NotOK if any listed item is NotOK. Warnings and Unknown
                // states alone leave it OK.
                AlertState Summary_e = AlertState.OK;
                if ((m_ProductAlertState_e == AlertState.NotOK) ||
                    (AlertState_e[0] == AlertState.NotOK) ||
                    (AlertState_e[1] == AlertState.NotOK) ||
                    (m_StatePSU_e == AlertState.NotOK) ||
                    (m_StateSDTIConnection_e == AlertState.NotOK) ||
                    (m_StateSDTITraffic_e == AlertState.NotOK) ||
                    (m_StateNetDB_e == AlertState.NotOK) ||
                    (SdskAlertState_e == AlertState.NotOK) ||
                    (m_StateNbClip_e == AlertState.NotOK) ||
                    (m_StateRemCap_e == AlertState.NotOK) ||
                    (m_GgbPort1_e == AlertState.NotOK) ||
                    (m_GgbPort2_e == AlertState.NotOK) ||
                    (m_StatePSUHDX_e == AlertState.NotOK) ||
                    (m_StateFanHDX_e == AlertState.NotOK) ||
                    (m_StateThermal_e == AlertState.NotOK) ||
                    (SdilcAlertState_e == AlertState.NotOK) ||
                    (dskTempAlertState_e == AlertState.NotOK)
                    )
                {
                    Summary_e = AlertState.NotOK;
                }

                // This value replaces the OK that UpdateStatus set before the call.
                _Results_X.AlertState_e = Summary_e;
            }
        }

        /// <summary>
        /// Reboot, Halt and the log and code operations below pass straight to the element MIB
        /// helper with the caller's parameters. They take no lock.
        /// </summary>
        public HostErrorStatus Reboot(Hashtable _htParams)
        {
            return m_TorbetorXtMib_O.Reboot(_htParams);
        }

        public HostErrorStatus Halt(Hashtable _htParams)
        {
            return m_TorbetorXtMib_O.Halt(_htParams);
        }

        public HostErrorStatus StartLogExtraction(Hashtable _htParams)
        {
            return m_TorbetorXtMib_O.StartLogExtraction(_htParams);
        }

        /// <summary>
        /// Reports through _Finished_b whether the log extraction started by StartLogExtraction has
        /// completed.
        /// </summary>
        public HostErrorStatus LogExtractionFinished(Hashtable _htParams, ref Boolean _Finished_b)
        {
            return m_TorbetorXtMib_O.LogExtractionFinished(_htParams, ref _Finished_b);
        }

        public HostErrorStatus UpdateCodes(Hashtable _htParams)
        {
            return m_TorbetorXtMib_O.GetValuesCodes(_htParams);
        }

        /// <summary>
        /// Adds the "Disk " prefix to the short ID. For example, index 7 gives "Disk 1-C", and an
        /// index outside 0 to S_MaxDisk_i-1 gives an empty string.
        /// </summary>
        public static String S_GetFullDiskID(int _DiskIndex_n)
        {
            if ((_DiskIndex_n < 0) || (_DiskIndex_n >= CTorbetorElementXtMib.S_MaxDisk_i))
            {
                return String.Empty;
            }
            return "Disk " + S_GetDiskID(_DiskIndex_n);
        }

        /// <summary>
        /// Short disk ID from the flat index: the group is index / 5 and the letter A to E is index
        /// % 5. For example, 12 gives "2-C". An index inside the range but above 14 gives
        /// "Unknown".
        /// </summary>
        public static String S_GetDiskID(int _DiskIndex_n)
        {
            if ((_DiskIndex_n < 0) || (_DiskIndex_n >= CTorbetorElementXtMib.S_MaxDisk_i))
            {
                return String.Empty;
            }
            String DiskId_s = "Unknown";
            switch (_DiskIndex_n)
            {
                case 0:
                    DiskId_s = "0-A";
                    break;
                case 1:
                    DiskId_s = "0-B";
                    break;
                case 2:
                    DiskId_s = "0-C";
                    break;
                case 3:
                    DiskId_s = "0-D";
                    break;
                case 4:
                    DiskId_s = "0-E";
                    break;
                case 5:
                    DiskId_s = "1-A";
                    break;
                case 6:
                    DiskId_s = "1-B";
                    break;
                case 7:
                    DiskId_s = "1-C";
                    break;
                case 8:
                    DiskId_s = "1-D";
                    break;
                case 9:
                    DiskId_s = "1-E";
                    break;
                case 10:
                    DiskId_s = "2-A";
                    break;
                case 11:
                    DiskId_s = "2-B";
                    break;
                case 12:
                    DiskId_s = "2-C";
                    break;
                case 13:
                    DiskId_s = "2-D";
                    break;
                case 14:
                    DiskId_s = "2-E";
                    break;
            }
            return DiskId_s;
        }

        /// <summary>
        /// Product type derived from the server type the element MIB reports. Unlisted server types
        /// give Unknown.
        /// </summary>
        private TorbetorPdrtType TorbetorPdrtType_e
        {
            get
            {
                TorbetorPdrtType PdrtType_e = ZenroLin.TorbetorCommon.TorbetorPdrtType.Unknown;
                switch (m_TorbetorXtMib_O.ServerType_e)
                {
                    case ServerType.XT2_4U:
                        PdrtType_e = ZenroLin.TorbetorCommon.TorbetorPdrtType.SrvXT4U;
                        break;
                    case ServerType.XT2_6U:
                        PdrtType_e = ZenroLin.TorbetorCommon.TorbetorPdrtType.SrvXT6U;
                        break;
                    case ServerType.XL2_6U:
                        PdrtType_e = ZenroLin.TorbetorCommon.TorbetorPdrtType.SrvXL6U;
                        break;
                    case ServerType.XS_5U:
                        PdrtType_e = ZenroLin.TorbetorCommon.TorbetorPdrtType.SrvXS5U;
                        break;
                }
                return PdrtType_e;
            }
        }

        /// <summary>
        /// Code and board tables come straight from the element MIB helper without the lock. They
        /// are filled by UpdateCodes and UpdateBoards.
        /// </summary>
        public ArrayList Codes_O
        {
            get
            {
                return m_TorbetorXtMib_O.Codes_O;
            }
        }

        public Hashtable BoardTable_O
        {
            get
            {
                return m_TorbetorXtMib_O.BoardTable_O;
            }
        }

        /// <summary>
        /// Returns the current controller table reference under the read lock. The table is
        /// replaced, not edited, on each update, so the reference stays consistent after the lock
        /// is released.
        /// </summary>
        public Hashtable ControllerTable_O
        {
            get
            {
                Hashtable ControllerTable_O = null;
                RWL.EnterReadLock();
                try
                {
                    ControllerTable_O = m_htControllers;
                }
                finally
                {
                    RWL.ExitReadLock();
                }
                return ControllerTable_O;
            }
        }

        /// <summary>
        /// Returns the current channel list reference under the read lock. Like the controller
        /// table, it is replaced rather than edited on each update.
        /// </summary>
        public ArrayList Channels_O
        {
            get
            {
                ArrayList Channels_O = null;
                RWL.EnterReadLock();
                try
                {
                    Channels_O = m_Channels_O;
                }
                finally
                {
                    RWL.ExitReadLock();
                }
                return Channels_O;
            }
        }

        /// <summary>
        /// Builds a snapshot of capacities and storage tables under the read lock. The storage
        /// type, RAID type, loop recording and field counter values are fixed, because this server
        /// type does not report them.
        /// </summary>
        public STORAGE_INFO StorageInfo_X
        {
            get
            {
                STORAGE_INFO StorageInfo_X;
                RWL.EnterReadLock();
                try
                {
                    StorageInfo_X.NominalCapacity_U32 = m_StrNominalCap_U32;
                    StorageInfo_X.RemainingCapacity_U32 = m_StrRemainCap_U32;
                    StorageInfo_X.StrType_e = XsrvStrType.ParallelScsi;
                    StorageInfo_X.RaidType_e = RaidType.Type1;
                    StorageInfo_X.Disks_O = m_htDisks;
                    StorageInfo_X.Raids_O = m_htRaids;
                    StorageInfo_X.Enclosures_O = m_Enclosures_O;
                    StorageInfo_X.LoopRec_e = LoopRecording.Unknown;
                    StorageInfo_X.FieldCounter_U32 = 0;
                    StorageInfo_X.FieldCounterStatus_e = RecFieldCounterStatus.Unknown;
                }
                finally
                {
                    RWL.ExitReadLock();
                }
                return StorageInfo_X;
            }
        }

        /// <summary>
        /// Free space is queried only when the agent revision string is exactly "01.00.03". For any
        /// other revision the result is 0 with SnmpObjectNotAvailable.
        /// </summary>
        public HostErrorStatus GetHddFreeKBytes(Hashtable _htParams, int _DiskNumber, ref UInt32 _HddFreeKBytes_U32)
        {
            if (m_TorbetorXtMib_O.ElAgentSoftwareRev_s != "01.00.03")
            {
                _HddFreeKBytes_U32 = 0;
                return HostErrorStatus.SnmpObjectNotAvailable;
            }
            return m_TorbetorXtMib_O.GetHddFreeKBytes(_htParams, _DiskNumber, ref _HddFreeKBytes_U32);
        }

        public HostErrorStatus UpdateBoards(Hashtable _htParams)
        {
            return m_TorbetorXtMib_O.GetValuesBoards(_htParams);
        }

        /// <summary>
        /// The trimmed network name from the element MIB is used. If it is blank, the host name or
        /// address given to the constructor is used instead.
        /// </summary>
        public override String GetNameIdentifier()
        {
            String NameId_s = m_TorbetorXtMib_O.XNetName_s.Trim();
            if (NameId_s == String.Empty)
            {
                NameId_s = hostNameOrIpAddress;
            }
            return NameId_s;
        }

        /// <summary>
        /// Maps element states one to one onto product states, except that Initializing and Idling
        /// both become Initializing. Unlisted values give Unknown.
        /// </summary>
        public static TorbetorPrdtState S_ElStateToPrdtState(TorbetorElState _TorbetorElState_e)
        {
            TorbetorPrdtState PrdtState_e = TorbetorPrdtState.Unknown;
            switch (_TorbetorElState_e)
            {
                case TorbetorElState.Unknown:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Unknown;
                    break;
                case TorbetorElState.Running:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Running;
                    break;
                case TorbetorElState.InMaintenance:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.InMaintenance;
                    break;
                case TorbetorElState.Faulty:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Faulty;
                    break;
                case TorbetorElState.Disabled:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Disabled;
                    break;
                case TorbetorElState.Initializing:
                case TorbetorElState.Idling:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Initializing;
                    break;
                case TorbetorElState.Resetting:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Resetting;
                    break;
                case TorbetorElState.Halted:
                    PrdtState_e = ZenroLin.TorbetorCommon.TorbetorPrdtState.Halted;
                    break;
            }
            return PrdtState_e;
        }

        /// <summary>
        /// Codec from codec type and bit rate. For MJPEG_Std a rate of 30 picks SD and any other
        /// rate picks HD. For IMX, 30 and 40 pick IMX30 and IMX40, and any other rate, such as 45,
        /// gives IMX50.
        /// </summary>
        private static Codec S_CodecTypeToCodec(CodecType _CodecType_e, uint _xtsChnCompBitRate_U32)
        {
            Codec Codec_e = Codec.Unknown;
            switch (_CodecType_e)
            {
                case CodecType.MJPEG_TORBETOR:
                    Codec_e = Codec.HDMjpegTorbetor;
                    break;
                case CodecType.MJPEG_Std:
                    if (_xtsChnCompBitRate_U32 == 30)
                    {
                        Codec_e = Codec.SDMjpegStd;
                    }
                    else
                    {
                        Codec_e = Codec.HDMjpegStd;
                    }
                    break;
                case CodecType.MJPEG_Proxy:
                    Codec_e = Codec.SDMjpegLowRes;
                    break;
                case CodecType.MPEG2_IField:
                // Both MPEG-2 intra variants, field and frame, map to the same HD intra codec.
                case CodecType.MPEG2_IFrame:
                    Codec_e = Codec.HDMPEG2Intra;
                    break;
                case CodecType.IMX:
                    if (_xtsChnCompBitRate_U32 == 30)
                    {
                        Codec_e = Codec.IMX30;
                    }
                    else if (_xtsChnCompBitRate_U32 == 40)
                    {
                        Codec_e = Codec.IMX40;
                    }
                    else
                    {
                        Codec_e = Codec.IMX50;
                    }
                    break;
                case CodecType.Avid_DNxHD_Lo:
                    Codec_e = Codec.AvidDNxHD8bLow;
                    break;
                case CodecType.Avid_DNxHD_Hi:
                    Codec_e = Codec.AvidDNxHD8bHigh;
                    break;
                case CodecType.ProRes422:
                    Codec_e = Codec.AppleProRes422;
                    break;
                case CodecType.ProRes422_HQ:
                    Codec_e = Codec.AppleProRes422HQ;
                    break;
                case CodecType.DVCPRO_50:
                    Codec_e = Codec.DVCPRO50;
                    break;
                case CodecType.DVCPRO_HD:
                    Codec_e = Codec.DVCPROHD;
                    break;
            }
            return Codec_e;
        }

        /// <summary>
        /// Only progressive and interlaced scan modes map across. Anything else is Unknown.
        /// </summary>
        private static InterlacedMode S_ScanModeToInterlacedMode(ScanMode _ChnScanMode_e)
        {
            InterlacedMode Mode_e = InterlacedMode.Unknown;
            if (_ChnScanMode_e == ScanMode.Progressive)
            {
                Mode_e = InterlacedMode.Progressive;
            }
            else if (_ChnScanMode_e == ScanMode.Interlaced)
            {
                Mode_e = InterlacedMode.Interlaced;
            }
            return Mode_e;
        }

        /// <summary>
        /// NTSC and NTSC-J both map to NTSC, and PAL to PAL. Other standards give Unknown.
        /// </summary>
        private static XsrvVideoSystem S_VideoSystemToXsrvVideoSystem(VideoStd _VideoStd_e)
        {
            XsrvVideoSystem System_e = XsrvVideoSystem.Unknown;
            switch (_VideoStd_e)
            {
                case VideoStd.NTSC:
                case VideoStd.NTSCJ:
                    System_e = XsrvVideoSystem.NTSC;
                    break;
                case VideoStd.PAL:
                    System_e = XsrvVideoSystem.PAL;
                    break;
            }
            return System_e;
        }

        /// <summary>
        /// Assembled on each read from the latest element MIB values, without taking the lock.
        /// </summary>
        public PRDT_DESCRIPTION PrdDesc_X
        {
            get
            {
                PRDT_DESCRIPTION PrdDesc_X;
                PrdDesc_X.PdrtType_e = TorbetorPdrtType_e;
                PrdDesc_X.PrdtState_e = S_ElStateToPrdtState(m_TorbetorXtMib_O.ElState_e);
                PrdDesc_X.SoftwareRev_s = m_TorbetorXtMib_O.SoftwareRev_s;
                PrdDesc_X.SerialNumber_s = m_TorbetorXtMib_O.SerialNumber_s;
                PrdDesc_X.Description_s = "TORBETOR Broadcast Equipment: Production Server";
                return PrdDesc_X;
            }
        }

        /// <summary>
        /// Setting false makes the next poll that reads data push the clip thresholds to the device
        /// again.
        /// </summary>
        public Boolean TresholdsConfigured_B
        {
            set
            {
                m_TresholdsConfigured_B = value;
            }
        }

        /// <summary>
        /// Also sets the base class ResetPolling_b flag. Setting true makes the next data-reading
        /// poll read everything.
        /// </summary>
        public Boolean FirstPolling_B
        {
            set
            {
                ResetPolling_b = true;
                mFirstPolling_B = value;
            }
        }

        /// <summary>
        /// Drive and interface lists come from the host-resources helper filled in UpdateStatus.
        /// </summary>
        public ArrayList Drives_O
        {
            get
            {
                return mHostResources_O.Drives_O;
            }
        }

        public ArrayList Interfaces_O
        {
            get
            {
                return mHostResources_O.Interfaces_O;
            }
        }
    }
}
