/*
 * Holds one alert as public fields filled by the constructor, plus the matching text and enum used
 * to filter alerts by acknowledgment.
 */
namespace ZenroLin
{
	public class CAlert
	{
		public CAlert(string _HostName_s,
			string _IPAddress_s,
			string _Time_s,
			string _msg_s,
			bool _Ack_b)
		{
			m_HostName_s = _HostName_s;
			m_IPAddress_s = _IPAddress_s;
			m_Time_s = _Time_s;
			m_msg_s = _msg_s;
			m_Ack_b = _Ack_b;
		}

		/// <summary>
		/// The order matches AlertCriterion_e, so an enum value can index this array;
		/// AlertCriterion_Last is 3, which is the array's length.
		/// </summary>
		public static string[] S_AlertCriterion_s = {"All",
														"Acknowledged",
														"Not Acknowledged"};

		public enum AlertCriterion_e
		{
			AlertCriterion_All,
			AlertCriterion_Ack,
			AlertCriterion_NotAck,
			AlertCriterion_Last
		};
		
		public string m_HostName_s;
		public string m_IPAddress_s;
		public string m_msg_s;
		public string m_Time_s;
		public bool m_Ack_b;
	}
}
