/*
 * Shared product identifiers: the type codes and states read from the agent's product table, and
 * the result of the agent software revision check.
 */
using SNMPDll;

namespace ZenroLin.TorbetorCommon
{
	/// <summary>
	/// Values must equal the integers the agent reports, because CTorbetorProductMib.Update casts
	/// them straight to this enum; the XServer variants occupy 1001 to 1020.
	/// </summary>
	public enum TorbetorPdrtType
	{
		Unknown = 1,

		SrvXT6U = 1001,

		SrvXT4U = 1002,

		SrvXL6U = 1003,

		SrvXS5U = 1004,

		SrvXTnano = 1005,

		SrvXT2Plus = 1006,

		SrvNeXT = 1007,

		SrvXT34U = 1008,

		SrvXT36U = 1009,

		SrvXS6U = 1010,

		SrvXSnano = 1011,

		SrvXS4U = 1012,

		SrvXS36U = 1013,

		SrvXS34U = 1014,

		SrvXT4K = 1015,

		SrvXS4K = 1016,

		SrvXTVia = 1017,

		SrvXSVia = 1018,

		SrvXTGo = 1019,

		SrvXTGoSSM = 1020,

		SrvGX = 1100,

		GbeGateway = 1201,

		IPDirector = 2001,

		SqlServer = 2002,

		XedioArchive = 3001,

		XedioAutoFileImporter = 3002,

		XedioControlCenter = 3003,

		XedioEncoder = 3004,

		XedioIngest = 3005,

		XedioMOSGw = 3006,

		XedioPlayout = 3007,

		XedioTaskEngine = 3008,

		XedioIPDGateway = 3009,

		XedioLinxListener = 3010,

		XFile = 4001,

		XFile2 = 4002,

		XFile3 = 4003,

		XTAccess = 5001,

		AvidPlaybackServer = 5101,

		XTract = 5201,

		XTGateway = 5301,

		XSquare = 5401,

		XScreen = 6001,

		MultiCameraReview = 6002,

		EpsioFx = 6003,

		EpsioZoom = 6004,

		EpsioPaint = 6005,

		San = 7001,

		CCastAgent = 8001
	}

	/// <summary>
	/// Numbering starts at 1, so Running is 2 and Halted is 8; CTorbetorPrdt treats every state
	/// except Running as NotOK.
	/// </summary>
	public enum TorbetorPrdtState
	{
		Unknown = 1,

		Running,

		InMaintenance,

		Faulty,

		Disabled,

		Initializing,

		Resetting,

		Halted
	}

	/// <summary>
	/// Unknown is 0, so a default AGENT_SOFT_REV reports Unknown status.
	/// </summary>
	public enum AgentSoftRevStatus
	{
		Unknown,

		OK,

		NotOK
	}

	public struct AGENT_SOFT_REV
	{
		public AgentSoftRevStatus Status_e;

		public string Revision_s;
	}
}
