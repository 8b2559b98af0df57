/*
 * Lazily creates one CHostMgr on the first GetInstance call and returns that same instance
 * afterwards.
 */
namespace ZenroLin.Host
{
	public class CHostMgrProvider
	{
		public static IHostMgr GetInstance()
		{
			if ( m_HostMrg_O == null )
			{
				m_HostMrg_O = new CHostMgr();
			}
			return m_HostMrg_O;
		}

		static private IHostMgr m_HostMrg_O;
	}
}
