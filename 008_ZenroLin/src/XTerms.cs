/*
 * Trap bookkeeping types: the host a trap belongs to, and the outcome of a receive.
 */
namespace ZenroLin
{
	internal struct TRAP_INFO
	{
		public Host.IHost Host_O;
	}

	internal enum TrapResult
	{
		NoTrapReceived,

		Error,

		TrapReceived
	}
}
