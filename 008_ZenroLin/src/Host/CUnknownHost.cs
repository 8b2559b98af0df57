/*
 * Stands for a host whose configured base type is Unknown. Its UpdateStatus reports NoError and an
 * OK state without polling anything itself. It fills three properties from values already held by
 * the base objects: the configured name or address, the cached IP address and the SNMP system
 * name.
 */
using System.Net;

//******************************************************************************
//
// Class: CUnknownHost
//
//******************************************************************************
namespace ZenroLin.Host
{
    class CUnknownHost : CHostBase
    {
        //==============================================================================
        //	Public Methods
        //==============================================================================

        public CUnknownHost(string hostNameOrAddress) : base(hostNameOrAddress, HostBaseType.Unknown)
        {
        }
        protected override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
        {
            _Results_X.SnmpErrorType_e = SnmpErrorType.NoError;
            _Results_X.AlertState_e = AlertState.OK;

            _Results_X.StateVariables_O.Add(CHostProperty.S_Device_s,         new StateVariable(this.hostNameOrIpAddress, AlertState.Property));
            // The IP text is empty while the cache holds IPAddress.None; Hashtable.Add throws if
            // any of these three keys is already in the results table.
            _Results_X.StateVariables_O.Add(CHostProperty.S_IPAddress_s,      new StateVariable((GetIpAddress().Equals(IPAddress.None)) ? string.Empty : GetIpAddress().ToString(), AlertState.Property));
            _Results_X.StateVariables_O.Add(CHostProperty.S_Name_s,           new StateVariable(m_Snmpv2Mib_O.SysName_s, AlertState.Property));
        }

        public override string GetNameIdentifier()
        {
            string local_Name_s = m_Snmpv2Mib_O.SysName_s.Trim();

            // The trimmed system name is replaced by the configured name or address when it is
            // empty or starts with the tested prefix, compared ignoring case.
            if (local_Name_s == string.Empty || local_Name_s.StartsWith("bhawce", true, null) == true)
            {
                local_Name_s = this.hostNameOrIpAddress;
            }

            return local_Name_s;
        }
    }
}
