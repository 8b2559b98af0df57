/*
 * Holds one alert record (host, IP address, time text, message, acknowledged flag) and the
 * criteria for filtering alerts by acknowledgement.
 */
namespace ZenroLin.DataBase
{
	public class CAlert
	{
		public CAlert(string _HostName_s, string _IpAddress_s, string _Time_s, string _msg_s, bool _Ack_b)
		{
			this.m_HostName_s = _HostName_s;
			this.m_IpAddress_s = _IpAddress_s;
			this.m_Time_s = _Time_s;
			this.m_msg_s = _msg_s;
			this.m_Ack_b = _Ack_b;
		}

		public string m_HostName_s;

		public string m_IpAddress_s;

		public string m_msg_s;

		public string m_Time_s;

		public bool m_Ack_b;

		public enum AlertCriterion_e
		{
			AlertCriterion_All,

			AlertCriterion_Ack,

			AlertCriterion_NotAck,

			AlertCriterion_Last
		}

		/// <summary>
		/// Labels match the first three AlertCriterion_e values by position; AlertCriterion_Last is
		/// 3, the array length, and has no label.
		/// </summary>
		public static string[] S_AlertCriterion_s = new string[] { "All", "Acknowledged", "Not Acknowledged" };
	}
}
