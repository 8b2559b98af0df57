/*
 * Status message the monitoring loop sends as BackgroundWorker progress. The constructor leaves
 * FirstTimeAllHostsPolled_b false and sets the trap status to NoError with empty text.
 */
namespace ZenroLin
{
    public struct POLLING_STATUS
    {
        public POLLING_STATUS(string _pStatus_c, bool _HostStateChanged_b)
        {
            pStatus_c               = _pStatus_c;
            HostStateChanged_b      = _HostStateChanged_b;
            FirstTimeAllHostsPolled_b = false;
            m_TrapErrorStatus_X = new SNMP_ERROR_STATUS(SnmpErrorType.NoError, "");
        }
        public string          pStatus_c;
        public bool            HostStateChanged_b;
        public bool FirstTimeAllHostsPolled_b;
        public SNMP_ERROR_STATUS m_TrapErrorStatus_X;
    }
}
