/*
 * Result codes for host operations; NoError and OK are aliases of Success (0), and the SNMP codes
 * count up from BadHostType (1000).
 */
namespace ZenroLin.TorbetorCommon
{
	public enum HostErrorStatus
	{
		Unknown = -1,

		Success = 0,

		NoError = Success,

		OK = Success,

		BadArgument = 2,

		ICMPError = 3,

		BadHostType = 1000,

		SnmpError,

		SnmpTrapTargetNoFreeEntry,

		SnmpObjectNotAvailable,

		SnmpInstalledVersionNotRemoved,

		SnmpRequestPending
	}
}
