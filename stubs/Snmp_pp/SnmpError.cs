// Stand-in for Org.Snmp.Snmp_pp (SNMP++.NET wrapper): only the SnmpError code ZenroLin compares with.
namespace Org.Snmp.Snmp_pp
{
    public class SnmpError
    {
        // SNMP PDU error-status noSuchName (RFC 1157)
        public const int NO_SUCH_NAME = 2;
    }
}
