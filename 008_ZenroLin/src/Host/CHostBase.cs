using SNMPDll;
using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using ZenroLin.TorbetorCommon;

namespace ZenroLin.Host
{
    //******************************************************************************
    //
    // Class: CHostBase
    //
    //******************************************************************************
    internal abstract class CHostBase
    {
        //==============================================================================
        //	General member attributes
        //==============================================================================
        private ReaderWriterLockSlim    RWL;                // [THREAD] sync primitive
        private AlertState              m_GlobalState_e;    // Host alert state
        private IPStatus                m_IPStatus_e;       // ICMP status
        private uint                    m_NACKAlert_U32;    // Number of NACK alerts received by the host (used for E-Mail Alert purpose)
        private Hashtable               m_StateVariables;   // Host properties / state variables
        protected HostBaseType          m_HostBaseType_e;
        private TorbetorPrdtMibSupportCheck  mTorbetorPrdtMibSupportCheck_e;
        private bool                    mResetPolling_b;
        
        protected CSNMP                    m_Snmp_O;
        protected CSNMPv2_HostResourcesMib m_Snmpv2Mib_O;

        //////////////////////////////////////////////////////////////////////////////
        // BEHAVIOR
        //////////////////////////////////////////////////////////////////////////////
        protected abstract void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X);
        public abstract string GetNameIdentifier();
        //////////////////////////////////////////////////////////////////////////////

        private static string                    S_TorbetorXServerWinCeObjectIds = "1.3.6.1.4.1.311.1.1.3.3";
        private static string                    S_TorbetorXServerPinguObjectIds = "1.3.6.1.4.1.8072.3.2.10";		    
        private static StateVariable             S_svDefault = new StateVariable("", AlertState.Unknown);

        public CHostBase(string hostNameOrAddress, HostBaseType _HostBaseType_e )
        {
            m_HostBaseType_e                = _HostBaseType_e;
            RWL                             = new ReaderWriterLockSlim();
            m_StateVariables                = new Hashtable();
            m_NACKAlert_U32                 = 0;
            m_GlobalState_e                 = AlertState.Unknown;
            m_IPStatus_e                    = IPStatus.Unknown;
            mTorbetorPrdtMibSupportCheck_e       = TorbetorPrdtMibSupportCheck.Unknown;
            mResetPolling_b                 = true;
            
            m_Snmp_O                        = new CSNMP(hostNameOrAddress);
            m_Snmpv2Mib_O                   = new CSNMPv2_HostResourcesMib(m_Snmp_O);
        }

        //==============================================================================
        //	Public Methods
        //==============================================================================
        public ArrayList Update(Hashtable _htParams, Hashtable _htTrapData, bool _MinorUpdate_b, ref UPDATE_RESULTS _UpdateResults_X)
        {
            IPStatus    local_IpState_e = IPStatus.Success;
            AlertState  local_GlobalState_e = AlertState.Unknown;
            bool        bUpdateStateAndIP_b = false;

            UPDATE_PARAMS local_UpdateParams_X;

            local_UpdateParams_X.htPollingParams_O  = _htParams;
            local_UpdateParams_X.htTrapResults_O    = _htTrapData;
            local_UpdateParams_X.PollingOption_e    = _MinorUpdate_b ? PollingOption.Minor : PollingOption.All;

            if (local_UpdateParams_X.htTrapResults_O == null)
            {
                bool bDoNext_b = true;

                if (!_MinorUpdate_b || m_Snmp_O.HostDefinedByHostName() )
                {
                    // Ping
                    local_IpState_e = CUtility.S_ICMPPing(this.hostNameOrIpAddress, (uint)_htParams[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
                    // Name-defined hosts are pinged on every cycle, even minor ones, so their
                    // cached address is re-resolved; address-defined hosts skip the ping on minor
                    // updates and go straight to SNMP.
                    bDoNext_b       = (local_IpState_e == IPStatus.Success) && m_Snmp_O.UpdateIpAddress();
                }

                // With no ping, bDoNext_b stays true, so a minor update of an address-defined host
                // reaches the SNMP branch without an ICMP check.
                if (!bDoNext_b)
                {
                    _UpdateResults_X.SnmpErrorType_e = SnmpErrorType.InvalidAddress;

                    if (local_IpState_e != IPStatus.Success)
                    {
                        m_Snmp_O.ToLogFile("ICMP ping failed (" + local_IpState_e.ToString() + ")");

                        // m_IPStatus_e is still Unknown only before the first stored ping, so the
                        // ICMP alert fires once, on the first failed ping, and is not repeated on
                        // later failures.
                        if (m_IPStatus_e == IPStatus.Unknown)
                        {
                            _UpdateResults_X.Alerts_O.Add("No response to ICMP polling");   // Alert if first ping failed	
                        }
                    }
                }
                else
                {
                    // The first call after construction, or after ResetPolling_b is set, forces a
                    // full re-detection; later calls re-query only data that is still missing.
                    _UpdateResults_X.SnmpErrorType_e = this.UpdateHostTypeDetectionObject(_htParams, mResetPolling_b);
                    mResetPolling_b = false;

                    // Status is polled only when detection agrees with the configured base type,
                    // so a wrong subclass never parses another device's MIB.
                    if (_UpdateResults_X.SnmpErrorType_e == SnmpErrorType.NoError && m_HostBaseType_e == this.DetectedHostType )
                    {
                        this.UpdateStatus(local_UpdateParams_X, ref _UpdateResults_X);
                    }

                    if (_UpdateResults_X.SnmpErrorType_e == SnmpErrorType.TimeOut)
                    {
                        // The SNMP timeout alert is raised only on the change into NotResponding,
                        // not on every failed cycle.
                        if (m_GlobalState_e != AlertState.NotResponding)
                        {
                            _UpdateResults_X.Alerts_O.Add("No response to SNMP polling"); // Alert if first response failed	
                        }

                        local_GlobalState_e = AlertState.NotResponding;
                        bUpdateStateAndIP_b = true;
                    }

                    else if (_UpdateResults_X.SnmpErrorType_e == SnmpErrorType.InvalidAddress)
                    {
                        if (m_GlobalState_e != AlertState.NotResponding)
                        {
                            _UpdateResults_X.Alerts_O.Add("Invalid host name or IP address"); // Cannot resolve IP address from host name
                        }

                        local_GlobalState_e = AlertState.NotResponding;
                        bUpdateStateAndIP_b = true;
                    }
                    else if (_UpdateResults_X.SnmpErrorType_e == SnmpErrorType.InvalidOID)
                    {
                        // An invalid OID leaves the stored global state and IP status untouched,
                        // because bUpdateStateAndIP_b stays false on this path.
                        m_Snmp_O.ToLogFile("Invalid OID!");

                        // Invalid OID => force update to reset host supported type
                        _UpdateResults_X.SnmpErrorType_e = this.UpdateHostTypeDetectionObject(_htParams, true);
                    }
                    else
                    {
                        // Other cases => Update status and ip
                        local_GlobalState_e = _UpdateResults_X.AlertState_e;
                        bUpdateStateAndIP_b = true;
                    }
                }
            }
            else
            {
                // Trap sender check
                for (int i = 1; _htTrapData.Contains(i); i++)
                {
                    string oid_value = ((CSnmpData)((Hashtable)_htTrapData[i])["value"]).ToString();
                    string oid_oid = (string)((Hashtable)_htTrapData[i])["oid"];
                    m_Snmp_O.ToLogFile("Notification received: OID " + oid_oid + ", value " + oid_value);
                }

                // A trap skips ping and type detection and always refreshes the state from the
                // result.
                this.UpdateStatus(local_UpdateParams_X, ref _UpdateResults_X);
                local_GlobalState_e = _UpdateResults_X.AlertState_e;
                bUpdateStateAndIP_b = true;
            }

            // Only the shared fields are written under the lock; the ping and the SNMP calls above
            // run unlocked so readers are not held up by network timeouts.
            RWL.EnterWriteLock();

            try
            {
                // local_IpState_e starts at Success, so when no ping ran the stored IP status
                // becomes Success.
                if (local_IpState_e != IPStatus.Unknown)
                {
                    m_IPStatus_e = local_IpState_e;
                }

                if (bUpdateStateAndIP_b)
                {
                    m_GlobalState_e     = local_GlobalState_e;
                }

                // An empty result keeps the previous properties, so a failed poll does not blank
                // what the host last reported.
                if (_UpdateResults_X.StateVariables_O.Count > 0)
                {
                    m_StateVariables    = _UpdateResults_X.StateVariables_O;
                }
            }
            finally
            {
                RWL.ExitWriteLock();
            }

            // Every alert returned by this cycle adds to the NACK counter, which is updated
            // outside the lock.
            m_NACKAlert_U32 += (uint)_UpdateResults_X.Alerts_O.Count;

            return _UpdateResults_X.Alerts_O;
        }
    
        //******************************************************************************
        //
        // Method: GetStatus
        //
        // Description: return the host status
        //
        // Parameters: -
        //
        // Return value: The host status
        //
        //******************************************************************************
        public AlertState GetStatus ()
        {
            // The ICMP result takes precedence: a failed ping gives NotResponding whatever the
            // SNMP state is, and a host never pinged gives Unknown.
            RWL.EnterReadLock();

            try
            {
                if( m_IPStatus_e == IPStatus.Unknown )
                {
                    return  AlertState.Unknown;
                }
                    
                else if( m_IPStatus_e != IPStatus.Success )
                {
                    return  AlertState.NotResponding;
                }

                // IP OK
                return  m_GlobalState_e;
            }
            finally
            {
                RWL.ExitReadLock();
            }
        }
            
        //******************************************************************************
        //
        // Method: GetStateVariables
        //
        // Description: Get the state variables
        //
        // Parameters: -
        //
        // Return value: The state hashtable
        //
        //******************************************************************************
        public Hashtable GetStateVariables ()
        {
            RWL.EnterReadLock();

            try
            {
                // The lock guards only the read of the reference; callers get the shared table
                // itself, which Update replaces but does not change.
                return m_StateVariables;
            }
            finally
            {
                RWL.ExitReadLock();
            }
        }

        //******************************************************************************
        //
        // Method: GetStateVar
        //
        // Description: Get the specified state variables
        //
        // Parameters: _Key: The state variable search key
        //
        // Return value: The state variable found
        //
        //******************************************************************************
        public StateVariable GetStateVar(string _Key)
        {
            StateVariable local_StateVariable_0 = (StateVariable)this.GetStateVariables()[_Key];

            if (local_StateVariable_0 == null)
            {
                // A missing key gives one shared default with empty text and Unknown state, never
                // null, so callers must not change it.
                local_StateVariable_0 = S_svDefault;
            }
            return local_StateVariable_0;
        }

        //******************************************************************************
        //
        // Method: get HostType_e
        //
        // Description: Get host type
        //
        // Parameters: -
        //
        // Return value: The host type
        //
        //******************************************************************************
        public HostType HostType_e
        {
            get
            {
                HostType type_e = HostType.Unknown;
            
                switch (m_HostBaseType_e)
                {
                    case HostBaseType.TorbetorMachine:
                        // The cast holds only if every TorbetorMachine base type is built as a
                        // CTorbetorMachineMgr; any other subclass would throw here.
                        if ((this as CTorbetorMachineMgr).XServer_O != null)
                        {
                            type_e = HostType.Server;
                        }
                        else
                        {
                            type_e = HostType.PC;
                        }
                        break;

                    case HostBaseType.XServerDeprecatedMib:
                        type_e = HostType.Server;
                        break;

                    case HostBaseType.PC:
                        type_e = HostType.PC;
                        break;
                }

                return type_e;
            }
        }

        //******************************************************************************
        //
        // Method: get hostNameOrIpAddress
        //
        // Description: Get host name or ip address
        //
        // Parameters: -
        //
        // Return value: Host name or ip address
        //
        //******************************************************************************
        public string hostNameOrIpAddress
        {
            get
            {
                return m_Snmp_O.hostNameOrIpAddress;
            }
        }

        //******************************************************************************
        //
        // Method: GetIpAddress
        //
        // Description: Get host IP address
        //
        // Parameters: -
        //
        // Return value: IP addresse
        //
        //******************************************************************************
        public IPAddress GetIpAddress()
        {
            return m_Snmp_O.GetIpAddress();
        }

        //******************************************************************************
        //
        // Method: GetNbNACK_Alert
        //
        // Description: Get the number of NACK alert for the host
        //
        // Parameters: -
        //
        // Return value: Number of NACK alert
        //
        //******************************************************************************
        public uint GetNbNACK_Alert()
        {
            return m_NACKAlert_U32;
        }

        //******************************************************************************
        //
        // Method: SetNbNACK_Alert
        //
        // Description: Set the number of NACK alert for the host
        //
        // Parameters: _NACKAlert_U32 number of NACK alert
        //
        // Return value: -
        //
        //******************************************************************************
        public void SetNbNACK_Alert(uint _NACKAlert_U32)
        {
            m_NACKAlert_U32 = _NACKAlert_U32;
        }

        //******************************************************************************
        //
        // Method: ResetNbNACK_Alert
        //
        // Description: reset the number of NACK alert to 0
        //
        // Parameters: -
        //
        // Return value: -
        //
        //******************************************************************************
        public void ResetNbNACK_Alert()
        {
            m_NACKAlert_U32 = 0;
        }

        //******************************************************************************
        //
        // Method: IncrementNACKALert
        //
        // Description: increment the number of NACK alert
        //
        // Parameters: -
        //
        // Return value: -
        //
        //******************************************************************************
        public void IncrementNACKALert()
        {
            m_NACKAlert_U32++;
        }

        //******************************************************************************
        //
        // Method: DecrementNACKALert
        //
        // Description: decrement the number of NACK alert
        //
        // Parameters: -
        //
        // Return value: -
        //
        //******************************************************************************
        public void DecrementNACKALert()
        {
            // The count stops at zero instead of wrapping round to uint.MaxValue.
            if (m_NACKAlert_U32 > 0)
            {
                m_NACKAlert_U32--;
            }
        }

        //******************************************************************************
        //
        // Method: GetName
        //
        // Description: Get host name
        //
        // Parameters: -
        //
        // Return value: The host name
        //
        //******************************************************************************
        public string GetName()
        {
            return this.hostNameOrIpAddress;
        }

        //******************************************************************************
        //
        // Method: get HostBaseType_e
        //
        // Description: Get the host configured type (base type)
        //
        // Parameters: -
        //
        // Return value: The host base type
        //
        //******************************************************************************
        public HostBaseType HostBaseType_e
        {
            get
            {
                return m_HostBaseType_e;
            }
        }

        //******************************************************************************
        //
        // Method: get DetectedHostType
        //
        // Description: Get the host type (based on SNMP discovery)
        //
        // Parameters: -
        //
        // Return value: The host type
        //
        //******************************************************************************
        public HostBaseType DetectedHostType
        {
            get
            {
                HostBaseType type_e = HostBaseType.Unknown;

                // Only the two XServer sysObjectIDs are told apart by their sysORID list; the
                // first matching entry decides the type.
                if ((m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerWinCeObjectIds || m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerPinguObjectIds))
                {
                    foreach (string sysOR in m_Snmpv2Mib_O.SysORIDs_O)
                    {
                        if (sysOR == "1.3.6.1.4.1.5353")	// Deprecated MIB
                        {
                            type_e = HostBaseType.XServerDeprecatedMib;
                            break;
                        }
                        else if (sysOR == "1.3.6.1.4.1.5353.2.2")	// New product MIB
                        {
                            type_e = HostBaseType.TorbetorMachine;
                            break;
                        }
                    }
                }
                else
                {
                    // Will for sure be nor Server neither Deprecated Server so better check presence of product agent
                    // to prevent useless SNMP request
                    if (mTorbetorPrdtMibSupportCheck_e == TorbetorPrdtMibSupportCheck.Supported)
                    {
                        type_e = HostBaseType.TorbetorMachine;
                    }
                    else if (mTorbetorPrdtMibSupportCheck_e == TorbetorPrdtMibSupportCheck.NotSupported)
                    {
                        type_e = HostBaseType.PC;
                    }
                }

                return type_e;
            }
        }

        //******************************************************************************
        //
        // Method: get DetectedTorbetorMachineType
        //
        // Description: Get the Torbetor machine type (based on SNMP discovery)
        //
        // Parameters: -
        //
        // Return value: The host SNMP type
        //
        //******************************************************************************
        public TorbetorMachineType DetectedTorbetorMachineType
        {
            get
            {
                TorbetorMachineType type_e = TorbetorMachineType.Unknown;

                if (this.DetectedHostType == HostBaseType.TorbetorMachine)
                {
                    // This repeats the sysObjectID test so a TorbetorMachine is split into XServer
                    // and any other product-MIB device.
                    if ((m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerWinCeObjectIds || m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerPinguObjectIds))
                    {
                        type_e = TorbetorMachineType.XServer;
                    }
                    else
                    {
                        type_e = TorbetorMachineType.Other;
                    }
                }

                return type_e;
            }
        }

        //******************************************************************************
        //
        // Method: get operatingSystem
        //
        // Description: Get host operating system (Linux or Windows CE)
        //
        // Parameters: -
        //
        // Return value: Host OS
        //
        //******************************************************************************
        public OperatingSystem operatingSystem
        {
            get
            {
                OperatingSystem local_OperSyst_e = OperatingSystem.Unknown;
            
                if (m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerPinguObjectIds)
                {
                    local_OperSyst_e = OperatingSystem.LinuX;
                }
                else if (m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerWinCeObjectIds)
                {
                    local_OperSyst_e = OperatingSystem.WindowsCe;
                }
                return local_OperSyst_e;
            }
        }

        //******************************************************************************
        // Method: Ping
        // Description: ICMP ping on host
        // Parameters: 
        //  -_htParams: host configuration parameters
        // Return value: 
        //  -
        //******************************************************************************
        public IPStatus Ping(Hashtable _htParams)
        {
            return CUtility.S_ICMPPing(this.hostNameOrIpAddress, (uint)_htParams[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
        }

        //******************************************************************************
        //
        // Method: get Snmp_O
        //
        // Description: Get the current host SNMP object
        //
        // Parameters: -
        //
        // Return value: The host CSNMP object
        //
        //******************************************************************************
        public CSNMP Snmp_O
        {
            get
            {
                return m_Snmp_O;
            }
        }

        //==============================================================================
        //	Private Methods
        //==============================================================================
        //******************************************************************************
        // Method: UpdateHostTypeDetectionObject
        // Description: Update the object for host type detection requiring agent
        //  restart notitfication
        //  -if Snmpv2Mib data are absent
        //  -if host is a XServer and its enterise OID ORs are absent
        //  -if host is not a XServer, and product agent MIBsupport check is "Unknown"
        // Parameters: 
        //  -_htParams: polling parameters
        //  -_Force_B: force the update
        // Return value: 
        //  The snmp operation result
        //******************************************************************************
        private SnmpErrorType UpdateHostTypeDetectionObject(Hashtable _htParams, bool _Force_B)
        {
            SnmpErrorType rc = SnmpErrorType.NoError;

            // An empty sysObjectID means the detection objects were never read, so they are
            // fetched even without forcing.
            if( m_Snmpv2Mib_O.SysObjectID_s == String.Empty
            ||  _Force_B )
            {
                rc = m_Snmpv2Mib_O.UpdateDetectionObjects( _htParams );
            }

            if (m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerWinCeObjectIds || m_Snmpv2Mib_O.SysObjectID_s == S_TorbetorXServerPinguObjectIds )
            {
                // rc is overwritten here, so for XServers the sysORID read result is the one
                // returned.
                if( m_Snmpv2Mib_O.SysORIDs_O.Count == 0
                ||  _Force_B )
                {
                    rc = m_Snmpv2Mib_O.UpdateSysORIDs( _htParams );
                }
            }
            else if (mTorbetorPrdtMibSupportCheck_e == TorbetorPrdtMibSupportCheck.Unknown
                     || _Force_B)
            {
                SNMP_GET_PARAM local_Param_X;

                local_Param_X.Operation_e   = SnmpOperation.GetValues;
                local_Param_X.htPollParams  = _htParams;
                local_Param_X.pOIDs         = new string[] { CTorbetorProductMib.S_OIDPrdtMib_AgentSoftRevision };

                // The probe result changes only the cached support flag; rc still holds the
                // detection-object result.
                SNMP_DATA result_X = m_Snmp_O.SnmpGetRequest(local_Param_X);

                if (result_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.InvalidOID )
                {
                    mTorbetorPrdtMibSupportCheck_e = TorbetorPrdtMibSupportCheck.NotSupported;
                }
                else if(result_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError )
                {
                    mTorbetorPrdtMibSupportCheck_e = TorbetorPrdtMibSupportCheck.Supported;
                }
                else
                {
                    //On any other SNMP error, reset detction object for further polling
                    mTorbetorPrdtMibSupportCheck_e = TorbetorPrdtMibSupportCheck.Unknown;
                }
            }

            return rc;
        }

        //******************************************************************************
        // Method: AddStat
        // Description: Add snmp stat in host properties
        // Parameters: 
        // Return value: 
        //  -
        //******************************************************************************
        private void AddStat()
        {
            m_StateVariables[CHostProperty.S_SnmpStatMinValue] = new StateVariable(m_Snmp_O.MinTime_i.ToString(), AlertState.Property);
            m_StateVariables[CHostProperty.S_SnmpStatMaxValue] = new StateVariable(m_Snmp_O.MaxTime_i.ToString(), AlertState.Property);
            m_StateVariables[CHostProperty.S_SnmpStatMeanValue] = new StateVariable(m_Snmp_O.MeanTime_i.ToString(), AlertState.Property);
            m_StateVariables[CHostProperty.S_SnmpNbTimeOut]     = new StateVariable(m_Snmp_O.NbTimeOut_i.ToString(), AlertState.Property);
        }

        protected bool ResetPolling_b
        {
            set
            {
                // The value assigned is ignored; any set asks the next Update for a forced
                // re-detection.
                mResetPolling_b = true;
            }
        }
    }
}
