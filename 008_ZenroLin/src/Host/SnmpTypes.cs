/*
 * Enumerates SNMP operation kinds and SNMP error categories used by the host structs.
 */
using System.Net.Sockets;

namespace ZenroLin.Host
{
    public enum SnmpOperation
    {
        GetValues = 0,
        Walk,
        SetValue
    }

    public enum SnmpErrorType
    {
        NoError = 0,
        PortInUse,
        TimeOut,
        InvalidOID,
        InvalidAddress,
        Other
    }
}
