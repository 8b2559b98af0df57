/*
 * Public entry point that forwards to the internal CHost factory; when _arg_O is omitted it passes
 * null.
 */
using System.Collections;

namespace ZenroLin.Host
{
	public class CHostProvider
	{
		public static IHost S_CreateInstance( string hostNameOrAddress, HostType _HostType_e, ArrayList _arg_O = null )
		{
			return CHost.S_CreateInstance(hostNameOrAddress, _HostType_e, _arg_O);
		}
	}
}
