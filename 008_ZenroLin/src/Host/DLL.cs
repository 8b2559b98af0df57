/*
 * Plain structs carrying an SNMP error type with its text, and a polling status that holds one of
 * them.
 */
namespace ZenroLin.Host
{
	#region SNMP_DATA
	public struct SNMP_ERROR_STATUS
	{
		public SnmpErrorType	m_SnmpErrorType_e;
		public string		m_SnmpErrorDescription;

		public SNMP_ERROR_STATUS(SnmpErrorType _SnmpErrorType_e, string _TrapErrorDescription)
		{
			m_SnmpErrorType_e			= _SnmpErrorType_e;
			m_SnmpErrorDescription		= _TrapErrorDescription;
		}
	}

	public struct POLLING_STATUS
	{
		public string			pStatus_c;
		public bool				HostStateChanged_b;
		public bool				FirstTimeAllHostsPolled_b;
		public SNMP_ERROR_STATUS	m_TrapErrorStatus_X;
		
		/// <summary>
		/// Starts with FirstTimeAllHostsPolled_b false and a NoError status with empty text.
		/// </summary>
		public POLLING_STATUS(string _pStatus_c, bool _HostStateChanged_b)
		{
			pStatus_c					= _pStatus_c;
			HostStateChanged_b			= _HostStateChanged_b;
			FirstTimeAllHostsPolled_b	= false;
			m_TrapErrorStatus_X			= new SNMP_ERROR_STATUS(SnmpErrorType.NoError, "");
		}
	}
	#endregion 
}
