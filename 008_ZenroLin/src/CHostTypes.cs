/*
 * Carries parameters and results for SNMP requests, plus host type and operational state enums.
 * CPC.Poll fills one SNMP_GET_PARAM with Walk and then again with GetValues, reusing the same poll
 * parameters.
 */
using System.Collections;
using SNMPDll;

namespace ZenroLin
{
    internal struct SNMP_GET_PARAM
    {
        public Hashtable        htPollParams;
        public string[]         pOIDs;
        public SnmpOperation    Operation_e;
    }

    internal enum SnmpOperation
    {
        GetValues,
        Walk,
        SetValue
    }

    internal struct SNMP_SET_PARAM
    {
        public Hashtable        htPollParams;
        public string           OIDs;
        public SNMPOIDType      Type_e;
        public string           Value_s;
    }

    internal struct SNMP_DATA
    {
        public SNMP_ERROR_STATUS    ErrorStatus_X;
        /// <summary>
        /// CPC reads this table by integer keys counting up from 1. Each key maps to a Hashtable
        /// with "value" and "oid" entries.
        /// </summary>
        public Hashtable            htResults;
    }

    public enum HostType 
    { 
        Server,
        PC,
        Unknown
    }

    public enum OperationalState
    {
        Unknown,
        Running,
        InMaintenance,
        Faulty,
        Disabled,
        Idling,
        Initializing,
        Resetting,
        Halted
    }
}
