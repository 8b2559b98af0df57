/*
 * Gives the ITorbetorMachine view of one CHost by branching on its host base type and casting.
 * Product list and name come from CXServerV1 or CTorbetorMachineMgr, while revision, trap status,
 * trap targets and trap updates are passed to CTorbetorAgent for both of those types. The casts
 * use "as", so an object that is not the expected class yields null and the member throws instead
 * of returning a default. ActivateAgentLog checks the host type instead of the base type, and
 * GetStateVar passes straight through with no check.
 */
namespace ZenroLin.TorbetorCommon
{
	using System.Collections;
	using System.Net;
	using ZenroLin.TorbetorXserver;
	using ZenroLin.Host;

	/// <summary>
	/// Adapter exposing a monitored host as a Torbetor machine; every member checks the host base
	/// type before casting and returns an empty, Unknown or error result for other types.
	/// </summary>
	internal class CTorbetorMachine : ITorbetorMachine
	{
		private CHost m_Host;

		public CTorbetorMachine(CHost _Host_O)
		{
			m_Host = _Host_O;
		}

		/// <summary>
		/// A V1 server contributes its single product description; for a machine manager its own
		/// list replaces the fresh empty one.
		/// </summary>
		public ArrayList Prdts_O
		{
			get
			{
				ArrayList prdts = new ArrayList();
				if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1)
				{
					CXServerV1 xsvr = m_Host.HostBase_O as CXServerV1;
					prdts.Add(xsvr.PrdDesc_X);
				}
				else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
				{
					CTorbetorMachineMgr machine = m_Host.HostBase_O as CTorbetorMachineMgr;
					prdts = machine.Prdts_O;
				}
				return prdts;
			}
		}

		public string Description_s
		{
			get
			{
				string desc = string.Empty;
				if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1)
				{
					CXServerV1 xsvr = m_Host.HostBase_O as CXServerV1;
					desc = xsvr.GetNameIdentifier();
				}
				else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
				{
					CTorbetorMachineMgr machine = m_Host.HostBase_O as CTorbetorMachineMgr;
					desc = machine.GetNameIdentifier();
				}
				return desc;
			}
		}

		/// <summary>
		/// Other host types get an empty revision with status Unknown.
		/// </summary>
		public AGENT_SOFT_REV AgentSoftRev_X
		{
			get
			{
				AGENT_SOFT_REV sAgentSoftRev = default(AGENT_SOFT_REV);
				sAgentSoftRev.Revision_s = "";
				sAgentSoftRev.Status_e = AgentSoftRevStatus.Unknown;
				if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1 || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
				{
					CTorbetorAgent agent = m_Host.HostBase_O as CTorbetorAgent;
					sAgentSoftRev = agent.AgentSoftRev_X;
				}
				return sAgentSoftRev;
			}
		}

		/// <summary>
		/// Unknown for other host types; otherwise whatever the agent's last UpdateTrapTarget
		/// computed.
		/// </summary>
		public LocalIpTrapConfigStatus LocalIpTrapConfigStatus_e
		{
			get
			{
				LocalIpTrapConfigStatus Status_e = LocalIpTrapConfigStatus.Unknown;
				if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1 || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
				{
					CTorbetorAgent agent = m_Host.HostBase_O as CTorbetorAgent;
					Status_e = agent.LocalIpTrapConfigStatus_e;
				}
				return Status_e;
			}
		}

		public ArrayList TrapTargets_O
		{
			get
			{
				// Null rather than an empty list for hosts that are not Torbetor agents.
				ArrayList ips = null;
				if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1 || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
				{
					CTorbetorAgent agent = m_Host.HostBase_O as CTorbetorAgent;
					ips = agent.TrapTargets;
				}
				return ips;
			}
		}

		public HostErrorStatus UpdateTrapTarget(Hashtable _htParams)
		{
			// Other host types get BadHostType and no request is sent; otherwise the agent's
			// status is passed back unchanged.
			HostErrorStatus ReturnStatus = HostErrorStatus.BadHostType;
			if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1 || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
			{
				CTorbetorAgent agent = m_Host.HostBase_O as CTorbetorAgent;
				ReturnStatus = agent.UpdateTrapTarget(_htParams);
			}
			return ReturnStatus;
		}


		public HostErrorStatus ConfigureTrapTarget(Hashtable _htParams, IPAddress _IPAddress_O, TrapTargetOperation _Operation_e)
		{
			HostErrorStatus ReturnStatus = HostErrorStatus.BadHostType;
			if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorXserverV1 || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
			{
				CTorbetorAgent agent = m_Host.HostBase_O as CTorbetorAgent;
				ReturnStatus = agent.ConfigureTrapTarget(_htParams, _IPAddress_O, _Operation_e);
			}
			return ReturnStatus;
		}


		public HostErrorStatus ActivateAgentLog(Hashtable _htParams)
		{
			// Keyed on HostType_e, not HostBaseType_e, so this can accept or refuse a host
			// differently from the trap members.
			if (m_Host.HostBase_O.HostType_e != HostType.El_Torbetor_Agent)
			{
				return HostErrorStatus.BadHostType;
			}
			CTorbetorAgent agent = m_Host.HostBase_O as CTorbetorAgent;
			return agent.ActivateAgentLog(_htParams);
		}

		public StateVariable GetStateVar(string _Key)
		{
			return m_Host.HostBase_O.GetStateVar(_Key);
		}

		/// <summary>
		/// Only a machine manager gets its name here; a V1 server gives an empty string even though
		/// Description_s names it.
		/// </summary>
		public override string ToString()
		{
			string res = string.Empty;
			if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
			{
				CTorbetorMachineMgr machine = m_Host.HostBase_O as CTorbetorMachineMgr;
				res = machine.GetNameIdentifier();
			}
			return res;
		}
	}
}
