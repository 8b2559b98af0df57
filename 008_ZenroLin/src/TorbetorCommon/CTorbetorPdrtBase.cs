/*
 * Base for one product-table row: holds the latest PRDT_ENTRY pushed by
 * CTorbetorMachineMgr.UpdateProducts and exposes its fields read-only, while subclasses report
 * status and a name identifier.
 */
using SNMPDll;
using ZenroLin.Host;

namespace ZenroLin.TorbetorCommon
{
	internal abstract class CTorbetorPdrtBase
	{
		protected PRDT_ENTRY m_Prdt_X;

		protected string mAgentSoftRev_s;

		private CHostBase mHostBase_0;

		/// <summary>
		/// True for the twenty Srv XServer types; SrvGX and Unknown give false, so a CXServerV2
		/// built from an Unknown row with a "Production Server" description misses the state-change
		/// escalation in CTorbetorMachineMgr.UpdateStatus.
		/// </summary>
		public bool IsXserver_B
		{
			get
			{
				bool result = false;
				switch (this.m_Prdt_X.Type_e)
				{
				case TorbetorPdrtType.SrvXT6U:
				case TorbetorPdrtType.SrvXT4U:
				case TorbetorPdrtType.SrvXL6U:
				case TorbetorPdrtType.SrvXS5U:
				case TorbetorPdrtType.SrvXTnano:
				case TorbetorPdrtType.SrvXT2Plus:
				case TorbetorPdrtType.SrvNeXT:
				case TorbetorPdrtType.SrvXT34U:
				case TorbetorPdrtType.SrvXT36U:
				case TorbetorPdrtType.SrvXS6U:
				case TorbetorPdrtType.SrvXSnano:
				case TorbetorPdrtType.SrvXS4U:
				case TorbetorPdrtType.SrvXS36U:
				case TorbetorPdrtType.SrvXS34U:
				case TorbetorPdrtType.SrvXT4K:
				case TorbetorPdrtType.SrvXS4K:
				case TorbetorPdrtType.SrvXTVia:
				case TorbetorPdrtType.SrvXSVia:
				case TorbetorPdrtType.SrvXTGo:
				case TorbetorPdrtType.SrvXTGoSSM:
					result = true;
					break;
				}
				return result;
			}
		}

		public TorbetorPdrtType Type_e => this.m_Prdt_X.Type_e;

		public string SoftRev_s => this.m_Prdt_X.SoftRev_s;

		public string SerialNumber_s => this.m_Prdt_X.SerialNumber_s;

		public string Description_s => this.m_Prdt_X.Description_s;

		public TorbetorPrdtState State_e => this.m_Prdt_X.State_e;

		/// <summary>
		/// Write-only: the manager sets the entry and the agent revision after creating or reusing
		/// the object.
		/// </summary>
		public PRDT_ENTRY Prdt_X
		{
			set
			{
				this.m_Prdt_X = value;
			}
		}

		public string AgentSoftRev_s
		{
			set
			{
				this.mAgentSoftRev_s = value;
			}
		}

		public CTorbetorPdrtBase(CHostBase _HostBase_O)
		{
			// Until the first entry arrives the type is Unknown, and UpdateProducts compares
			// against it when deciding whether to reuse the object.
			this.m_Prdt_X.Type_e = TorbetorPdrtType.Unknown;
			this.m_Prdt_X.State_e = TorbetorPrdtState.Unknown;
			this.m_Prdt_X.SerialNumber_s = string.Empty;
			this.m_Prdt_X.Description_s = string.Empty;
			this.m_Prdt_X.SoftRev_s = string.Empty;
			this.mAgentSoftRev_s = string.Empty;
			this.mHostBase_0 = _HostBase_O;
		}

		public abstract void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X);

		public abstract string GetNameIdentifier();
	}
}
