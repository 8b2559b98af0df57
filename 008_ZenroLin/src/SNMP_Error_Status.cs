/*
 * Pairs an SNMP error category with its description. The monitoring loop reports trap listener
 * failures as PortInUse or Other, and uses NoError otherwise.
 */
namespace ZenroLin
{
    public enum SnmpErrorType
    { 
        NoError,
        PortInUse,
        TimeOut,
        InvalidOID,
        Other
    }


    public struct SNMP_ERROR_STATUS
    {
        public SNMP_ERROR_STATUS(SnmpErrorType _SnmpErrorType_e, string _TrapErrorDescription)
        {
            m_SnmpErrorType_e                = _SnmpErrorType_e;
            m_SnmpErrorDescription = _TrapErrorDescription;
        }
        public SnmpErrorType m_SnmpErrorType_e;
        public string m_SnmpErrorDescription;
    }
}
