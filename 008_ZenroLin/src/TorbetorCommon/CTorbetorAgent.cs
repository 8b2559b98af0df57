/*
 * Keeps a cached copy of an SNMP agent's trap target table and uses it to read, add, reactivate
 * and remove trap destinations, alongside reading the agent software revision. The revision string
 * is "??" until UpdateAgentVersion succeeds, and the OID properties pick between three MIB layouts
 * from the host base type and that revision, so for revisions 02.00.01 and 02.00.02
 * UpdateAgentVersion must run before the trap calls. UpdateTrapTarget fills the table and the next
 * free index and derives the local trap status. ConfigureTrapTarget and TrapTargets only read that
 * cache, so they reflect the agent as of the last UpdateTrapTarget. All requests go through
 * m_Snmp_O from the base class.
 */
namespace ZenroLin.TorbetorCommon
{
	using System;
	using System.Collections;
	using System.Net;
	using SNMPDll;
	using ZenroLin.TorbetorXserver;
	using ZenroLin.Host;

	/// <summary>
	/// Fixed-size snapshot of the agent's trap target table: slot i holds the row the code
	/// addresses with OID suffix i + 1, and m_TrapNextIndex_U32 is the free row index the agent
	/// reported, with 0 treated as no free row.
	/// </summary>
	internal struct TRAPTARGETCONFIG
	{
		public UInt32 m_TrapNextIndex_U32;
		public UInt32 m_Count_U32;
		public TRAPTARGETENTRY[] m_TrapTargetTable_X;

		public TRAPTARGETCONFIG(UInt32 _MaxTrapTarget_U32)
		{
			m_Count_U32 = _MaxTrapTarget_U32;
			m_TrapNextIndex_U32 = 0;
			m_TrapTargetTable_X = new TRAPTARGETENTRY[m_Count_U32];
			for (UInt32 i = 0; i < m_Count_U32; i++)
			{
				m_TrapTargetTable_X[i].IpAddress_0 = new IPAddress(new byte[4]);
				m_TrapTargetTable_X[i].TrapTargetEntryState_e = TrapTargetEntryState.NotInService;
			}
		}
	}

	internal abstract class CTorbetorAgent : CHostBase
	{
		protected string m_ElAgentSoftwareRev_s;
		protected string m_ElAgentDateAndTime_s;
		/// <summary>
		/// Table size; the 21 OIDs built in UpdateTrapTarget spell out rows 1 to 10, so they match
		/// this value only while it stays 10.
		/// </summary>
		private static uint S_MaxTrapTarget_U32 = 10;

		/// <summary>
		/// OIDs ending in ".0" are scalars; those ending in "." are column prefixes to which a row
		/// number from 1 to 10 is appended.
		/// </summary>
		protected static string S_OIDElMib_AgentSoftRevision = "1.3.6.1.4.1.5353.2.1.3.3.0";
		private static string S_OIDElMib_TtNextIndex = "1.3.6.1.4.1.5353.2.1.3.5.0";
		private static string S_OIDElMib_TtCfgIpAddress = "1.3.6.1.4.1.5353.2.1.3.6.1.2.";
		private static string S_OIDElMib_TtCfgEntryState = "1.3.6.1.4.1.5353.2.1.3.6.1.4.";

		protected static string S_OIDPrdtMib_AgentSoftRevision = "1.3.6.1.4.1.5353.2.2.2.1.0";
		protected static string S_OIDPrdtMib_AgentDateAndTime = "1.3.6.1.4.1.5353.2.2.2.2.0";
		/// <summary>
		/// Layout used by product-MIB agents reporting revision 02.00.01 or 02.00.02; it has no
		/// community column.
		/// </summary>
		private static string S_OIDDeprecatedPrdtMib_TtNextIndex = "1.3.6.1.4.1.5353.2.2.2.4.0";
		private static string S_OIDDeprecatedPrdtMib_TtCfgIpAddress = "1.3.6.1.4.1.5353.2.2.2.5.1.2.";
		private static string S_OIDDeprecatedPrdtMib_TtCfgEntryState = "1.3.6.1.4.1.5353.2.2.2.5.1.4.";

		/// <summary>
		/// Current product-MIB trap table, the only layout with a community column.
		/// </summary>
		private static string S_OIDPrdtMib_TtNextIndex = "1.3.6.1.4.1.5353.2.2.2.3.0";
		private static string S_OIDPrdtMib_TtCfgIpAddress = "1.3.6.1.4.1.5353.2.2.2.4.1.2.";
		private static string S_OIDPrdtMib_TtCfgCommunity = "1.3.6.1.4.1.5353.2.2.2.4.1.3.";
		private static string S_OIDPrdtMib_TtCfgEntryState = "1.3.6.1.4.1.5353.2.2.2.4.1.4.";

		private static string S_OIDXtExprMib_DbgMask = "1.3.6.1.4.1.5353.6.1.1.1.0";

		protected string OIDAgentSoftRevision
		{
			get
			{
				// Every host type other than TorbetorXserverV1 reads the revision from the product
				// MIB.
				if (m_HostBaseType_e != HostBaseType.TorbetorXserverV1) return S_OIDPrdtMib_AgentSoftRevision;
				else return S_OIDElMib_AgentSoftRevision;
			}
		}

		/// <summary>
		/// Before UpdateAgentVersion succeeds the revision is "??", so a non-V1 host gets the
		/// current product OID here and in the two properties below; a host running 02.00.02
		/// switches to the deprecated OIDs only after that update.
		/// </summary>
		private string OIDTtNextIndex
		{
			get
			{
				string s = string.Empty;
				if (m_HostBaseType_e == HostBaseType.TorbetorXserverV1) s = S_OIDElMib_TtNextIndex;
				else s = ((m_ElAgentSoftwareRev_s == "02.00.01") || (m_ElAgentSoftwareRev_s == "02.00.02")) ? S_OIDDeprecatedPrdtMib_TtNextIndex : S_OIDPrdtMib_TtNextIndex;
				return s;
			}
		}

		private string OIDTtCfgIpAddress
		{
			get
			{
				string s = string.Empty;
				if (m_HostBaseType_e == HostBaseType.TorbetorXserverV1) s = S_OIDElMib_TtCfgIpAddress;
				else s = ((m_ElAgentSoftwareRev_s == "02.00.01") || (m_ElAgentSoftwareRev_s == "02.00.02")) ? S_OIDDeprecatedPrdtMib_TtCfgIpAddress : S_OIDPrdtMib_TtCfgIpAddress;
				return s;
			}
		}


		private string OIDTtCfgEntryState
		{
			get
			{
				string s = string.Empty;
				if (m_HostBaseType_e == HostBaseType.TorbetorXserverV1) s = S_OIDElMib_TtCfgEntryState;
				else s = (m_ElAgentSoftwareRev_s == "02.00.01" || m_ElAgentSoftwareRev_s == "02.00.02") ? S_OIDDeprecatedPrdtMib_TtCfgEntryState : S_OIDPrdtMib_TtCfgEntryState;
				return s;
			}
		}

		/// <summary>
		/// Read and written only through TrapTargetSet; this class sets it just once, in the
		/// constructor.
		/// </summary>
		private bool m_TrapTargetSet_B;
		private TRAPTARGETCONFIG m_TrapTargetConfig_X;
		/// <summary>
		/// Result of the last successful UpdateTrapTarget; Unknown until then, and left unchanged
		/// when that call fails on SNMP.
		/// </summary>
		private LocalIpTrapConfigStatus m_LocalIpTrapConfigStatus_e;

		public CTorbetorAgent(string hostNameOrAddress, HostBaseType _HostBaseType_e) : base(hostNameOrAddress, _HostBaseType_e)
		{
			m_ElAgentSoftwareRev_s = "??";
			m_ElAgentDateAndTime_s = string.Empty;

			m_TrapTargetSet_B = false;
			m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.Unknown;
			m_TrapTargetConfig_X = new TRAPTARGETCONFIG(S_MaxTrapTarget_U32);
		}

		/// <summary>
		/// Reads the next free index and the ten address and entry-state columns in one GET, stores
		/// them in the cached table, logs every slot, then works out where this computer's trap
		/// address stands. On an SNMP error it returns SnmpError before touching the cache or the
		/// status, so both keep their previous values.
		/// </summary>
		public HostErrorStatus UpdateTrapTarget(Hashtable _htParams)
		{
			m_Snmp_O.ToLogFile("UpdateTrapTarget");

			SNMP_GET_PARAM sParam;
			sParam.Operation_e = SnmpOperation.GetValues;
			sParam.htPollParams = _htParams;
			sParam.pOIDs = new string[21] {
				OIDTtNextIndex,
				OIDTtCfgIpAddress + "1", OIDTtCfgIpAddress + "2", OIDTtCfgIpAddress + "3", OIDTtCfgIpAddress + "4", OIDTtCfgIpAddress + "5",
				OIDTtCfgIpAddress + "6", OIDTtCfgIpAddress + "7", OIDTtCfgIpAddress + "8", OIDTtCfgIpAddress + "9", OIDTtCfgIpAddress + "10",
				OIDTtCfgEntryState + "1", OIDTtCfgEntryState + "2", OIDTtCfgEntryState + "3", OIDTtCfgEntryState + "4", OIDTtCfgEntryState + "5",
				OIDTtCfgEntryState + "6", OIDTtCfgEntryState + "7", OIDTtCfgEntryState + "8", OIDTtCfgEntryState + "9", OIDTtCfgEntryState + "10"
			};
			SNMP_DATA sData = m_Snmp_O.SnmpGetRequest(sParam);

			if (sData.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
			{
				return HostErrorStatus.SnmpError;
			}

			// Results are keyed 1, 2, 3 and so on; the loop stops at the first missing key, and
			// each result is matched by its OID, not by its position in the request.
			int iValue = 1;
			while (sData.htResults.Contains(iValue))
			{
				string s = ((CSnmpData)(((Hashtable)(sData.htResults[iValue]))["value"])).ToString();
				string oid = (string)((Hashtable)(sData.htResults[iValue]))["oid"];
				if (oid.Equals(OIDTtNextIndex))
				{
					// UInt32.Parse throws if the agent returns text that is not a non-negative
					// number within range.
					m_TrapTargetConfig_X.m_TrapNextIndex_U32 = UInt32.Parse(s);
				}
				else if (oid.StartsWith(OIDTtCfgIpAddress))
				{
					// Rows whose derived index is 10 or more are ignored, so writes never go past
					// the end of the table.
					UInt32 nIndex = CUtility.S_GetArrayIndexFromOID(oid);
					if (nIndex < S_MaxTrapTarget_U32)
					{
						// If the address does not parse, the slot is set to
						// IPAddress.None rather than the previous value.
						if (!IPAddress.TryParse(CUtility.S_strCheck(s), out m_TrapTargetConfig_X.m_TrapTargetTable_X[nIndex].IpAddress_0))
							m_TrapTargetConfig_X.m_TrapTargetTable_X[nIndex].IpAddress_0 = IPAddress.None;
					}
				}
				else if (oid.StartsWith(OIDTtCfgEntryState))
				{
					UInt32 nIndex = CUtility.S_GetArrayIndexFromOID(oid);
					if (nIndex < S_MaxTrapTarget_U32)
					{
						// The raw number is cast to TrapTargetEntryState without a range check, so
						// an unlisted value is kept as is and later reaches the default branch of
						// the switch below.
						m_TrapTargetConfig_X.m_TrapTargetTable_X[nIndex].TrapTargetEntryState_e = (TrapTargetEntryState)UInt32.Parse(s);
					}
				}
				iValue++;
			}

			for (UInt32 i = 0; i < m_TrapTargetConfig_X.m_Count_U32; i++)
			{
				m_Snmp_O.ToLogFile("Address: " + m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0.ToString() + " " + m_TrapTargetConfig_X.m_TrapTargetTable_X[i].TrapTargetEntryState_e);
			}

			// Reset before the scan so a status from an earlier call cannot carry over; if the
			// agent address is IPAddress.None the scan is skipped and only the fallback below
			// decides.
			m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.Unknown;
			IPAddress ipAddr = m_Snmp_O.GetIpAddress();
			if (!ipAddr.Equals(IPAddress.None))
			{
				IPAddress localIpAddress = CUtility.S_getBestLocalIpAddress(ipAddr);
				// Slots are scanned in order: a NotReady slot found before any match sets NotReady
				// and stops the scan; otherwise the first slot holding the best local address
				// decides. An Active match gives OK, a NotInService match gives NotInService, and
				// any other state is logged and leaves Unknown.
				for (UInt32 i = 0; i < m_TrapTargetConfig_X.m_Count_U32; i++)
				{
					if (m_TrapTargetConfig_X.m_TrapTargetTable_X[i].TrapTargetEntryState_e == TrapTargetEntryState.NotReady)
					{
						m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.NotReady;
						break;
					}
					else if (m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0.Equals(localIpAddress))
					{
						switch (m_TrapTargetConfig_X.m_TrapTargetTable_X[i].TrapTargetEntryState_e)
						{
							case TrapTargetEntryState.NotInService:
								m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.NotInService;
								break;
							case TrapTargetEntryState.Active:
								m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.OK;
								break;
							default:
								m_Snmp_O.ToLogFile("ERROR: unexpected entry state at index " + i + "!");
								break;
						}
						break;
					}
				}
			}
			// Fallback when nothing matched or the match had an unexpected state: a non-zero next
			// index means the agent offered a free row and counts as OK, while 0 gives
			// InsufficientRights; e.g. next index 3 gives OK.
			if (m_LocalIpTrapConfigStatus_e == LocalIpTrapConfigStatus.Unknown)
			{
				m_LocalIpTrapConfigStatus_e = (m_TrapTargetConfig_X.m_TrapNextIndex_U32 > 0) ? LocalIpTrapConfigStatus.OK : LocalIpTrapConfigStatus.InsufficientRights;
			}
			m_Snmp_O.ToLogFile("LocalIpTrapConfigStatus: " + m_LocalIpTrapConfigStatus_e.ToString());

			return HostErrorStatus.Success;
		}

		/// <summary>
		/// Adds or removes one trap destination using the table cached by the last
		/// UpdateTrapTarget; the cache is not updated here, so UpdateTrapTarget must run again to
		/// see the result. A null address or an operation other than Add or Remove gives
		/// BadArgument.
		/// </summary>
		public HostErrorStatus ConfigureTrapTarget(Hashtable _htParams, IPAddress _IPAddress_O, TrapTargetOperation _Operation_e)
		{
			if (_IPAddress_O == null) return HostErrorStatus.BadArgument;

			m_Snmp_O.ToLogFile("ConfigureTrapTarget: " + _Operation_e.ToString() + " " + _IPAddress_O.ToString());
			HostErrorStatus ReturnStatus = HostErrorStatus.Success;
			SNMP_SET_PARAM Param_X;
			Param_X.htPollParams = _htParams;
			// Add: an address already in the table is only reactivated, and only when its slot is
			// NotInService; in any other state the method returns Success without sending
			// anything.
			if (_Operation_e == TrapTargetOperation.Add)
			{
				UInt32 I;
				for (I = 0; I < m_TrapTargetConfig_X.m_Count_U32; I++)
				{
					if (m_TrapTargetConfig_X.m_TrapTargetTable_X[I].IpAddress_0.Equals(_IPAddress_O))
					{
						m_Snmp_O.ToLogFile("ConfigureTrapTarget: IP address exist at index " + I + " (entry state: " + m_TrapTargetConfig_X.m_TrapTargetTable_X[I].TrapTargetEntryState_e + ")");
						if (m_TrapTargetConfig_X.m_TrapTargetTable_X[I].TrapTargetEntryState_e == TrapTargetEntryState.NotInService)
						{
							m_Snmp_O.ToLogFile("Activate entry");
							UInt32 TtIndex = I + 1;
							Param_X.OIDs = OIDTtCfgEntryState + TtIndex;
							Param_X.Type_e = SNMPOIDType.INTEGER;
							Param_X.Value_s = "4";
							SNMP_DATA sData = m_Snmp_O.SnmpSetRequest(Param_X);
							if (sData.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError) ReturnStatus = HostErrorStatus.SnmpError;
						}
						break;
					}
				}
				// The loop ran to the end without a break, so the address is not in the table.
				// Before the first UpdateTrapTarget the next index is 0, which makes this branch
				// return SnmpTrapTargetNoFreeEntry.
				if (I >= m_TrapTargetConfig_X.m_Count_U32) // Add new target
				{
					if (m_TrapTargetConfig_X.m_TrapNextIndex_U32 > 0)
					{
						m_Snmp_O.ToLogFile("ConfigureTrapTarget: free entry at index " + m_TrapTargetConfig_X.m_TrapNextIndex_U32 + " => Set IP address");
						Param_X.OIDs = OIDTtCfgIpAddress + m_TrapTargetConfig_X.m_TrapNextIndex_U32;
						Param_X.Type_e = SNMPOIDType.Address;
						Param_X.Value_s = _IPAddress_O.ToString();
						// The address, the optional community and the entry state go out as
						// separate SET requests; each is sent even if an earlier one failed, and
						// any failure turns the result into SnmpError.
						SNMP_DATA sData = m_Snmp_O.SnmpSetRequest(Param_X);

						// The community column is written on the current product MIB only; the
						// older trap tables take the address and the entry state alone.
						SNMP_DATA sData2 = sData;
						// Plain string equality; true for any non-V1 host whose revision is
						// neither 02.00.01 nor 02.00.02, including "??" before UpdateAgentVersion.
						if (OIDTtCfgIpAddress == S_OIDPrdtMib_TtCfgIpAddress)
						{
							Param_X.OIDs = S_OIDPrdtMib_TtCfgCommunity + m_TrapTargetConfig_X.m_TrapNextIndex_U32;
							Param_X.Type_e = SNMPOIDType.OCTETSTRING;
							Param_X.Value_s = "public";
							sData2 = m_Snmp_O.SnmpSetRequest(Param_X);
						}

						m_Snmp_O.ToLogFile("ConfigureTrapTarget: activate entry");
						Param_X.OIDs = OIDTtCfgEntryState + m_TrapTargetConfig_X.m_TrapNextIndex_U32;
						Param_X.Type_e = SNMPOIDType.INTEGER;
						Param_X.Value_s = "4";
						SNMP_DATA sData3 = m_Snmp_O.SnmpSetRequest(Param_X);
						if (sData.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError || sData3.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError || sData2.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
						{
							ReturnStatus = HostErrorStatus.SnmpError;
						}
					}
					else ReturnStatus = HostErrorStatus.SnmpTrapTargetNoFreeEntry;
				}
			}
			else if (_Operation_e == TrapTargetOperation.Remove)
			{
				// Remove: only the first slot holding the address gets the entry-state write; when
				// none holds it no request is sent and the result stays Success.
				UInt32 TtIndex = 0;
				for (UInt32 I = 0; I < m_TrapTargetConfig_X.m_Count_U32; I++)
				{
					if (m_TrapTargetConfig_X.m_TrapTargetTable_X[I].IpAddress_0.Equals(_IPAddress_O))
					{
						m_Snmp_O.ToLogFile("ConfigureTrapTarget: IP address exist at index " + I + " => Remove");
						TtIndex = I + 1;
						Param_X.OIDs = OIDTtCfgEntryState + TtIndex;
						Param_X.Type_e = SNMPOIDType.INTEGER;
						Param_X.Value_s = "5";
						SNMP_DATA sData = m_Snmp_O.SnmpSetRequest(Param_X);
						if (sData.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError) ReturnStatus = HostErrorStatus.SnmpError;
						break;
					}
				}
			}
			else ReturnStatus = HostErrorStatus.BadArgument;

			return ReturnStatus;
		}

		public ArrayList TrapTargets
		{
			get
			{
				ArrayList ips = new ArrayList();

				for (int i = 0; i < m_TrapTargetConfig_X.m_Count_U32; ++i)
				{
					if (m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0.ToString() != "0.0.0.0" &&
						m_TrapTargetConfig_X.m_TrapTargetTable_X[i].TrapTargetEntryState_e == TrapTargetEntryState.Active)
					{
						ips.Add(m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0);
					}
				}

				return ips;
			}
		}

		public bool TrapTargetSet
		{
			get { return m_TrapTargetSet_B; }
			set { m_TrapTargetSet_B = value; }
		}

		public LocalIpTrapConfigStatus LocalIpTrapConfigStatus_e
		{
			get { return m_LocalIpTrapConfigStatus_e; }
		}

		/// <summary>
		/// Picks a community from the cached revision by comparing its first and third
		/// dot-separated parts: 02.00.35 (35 &gt; 34) and 03.00.01 (3 &gt; 2) take the other
		/// string, while 02.00.34 or "??" gives "private". A revision with fewer than three parts
		/// or a non-numeric part makes this getter throw.
		/// </summary>
		public string GetSNMPCommunityString
		{
			get
			{
				if (m_ElAgentSoftwareRev_s != "??")
				{
					string[] parts = m_ElAgentSoftwareRev_s.Split('.');

					// Hack - until the x-server sw have all the same comm string. And XNET UI (for restricted access)
					if (Int64.Parse(parts[0]) > 2 || Int64.Parse(parts[2]) > 34)
					{
						return "<SNMP_COMMUNITY>";
					}
				}
				return "private";
			}
		}

		/// <summary>
		/// Sends one SET to the debug mask scalar and maps any SNMP error to SnmpError.
		/// </summary>
		public HostErrorStatus ActivateAgentLog(Hashtable _htParams)
		{
			m_Snmp_O.ToLogFile("Activate Agent Log");
			SNMP_SET_PARAM sParam;
			sParam.htPollParams = _htParams;
			sParam.OIDs = S_OIDXtExprMib_DbgMask;
			sParam.Type_e = SNMPOIDType.INTEGER;
			sParam.Value_s = (1).ToString(); // 1: Logging console activated

			SNMP_DATA sData = m_Snmp_O.SnmpSetRequest(sParam);
			if (sData.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
			{
				return HostErrorStatus.SnmpError;
			}
			return HostErrorStatus.Success;
		}

		/// <summary>
		/// Checks the cached revision against a fixed list of exact strings plus any revision
		/// starting with "101.00": a listed revision gives OK, "??" gives Unknown, and anything
		/// else NotOK, e.g. 02.00.14. The revision text is returned unchanged in every case.
		/// </summary>
		public AGENT_SOFT_REV AgentSoftRev_X
		{
			get
			{
				AGENT_SOFT_REV sAgentSoftRev = default(AGENT_SOFT_REV);
				sAgentSoftRev.Revision_s = m_ElAgentSoftwareRev_s;
				sAgentSoftRev.Status_e = AgentSoftRevStatus.NotOK;
				if (m_ElAgentSoftwareRev_s == "01.00.02" || m_ElAgentSoftwareRev_s == "01.00.03" ||
					m_ElAgentSoftwareRev_s == "02.00.01" || m_ElAgentSoftwareRev_s == "02.00.02" || m_ElAgentSoftwareRev_s == "02.00.03" || m_ElAgentSoftwareRev_s == "02.01.03" ||
					m_ElAgentSoftwareRev_s == "02.00.04" || m_ElAgentSoftwareRev_s == "02.00.05" || m_ElAgentSoftwareRev_s == "02.00.06" || m_ElAgentSoftwareRev_s == "02.00.07" ||
					m_ElAgentSoftwareRev_s == "02.00.08" || m_ElAgentSoftwareRev_s == "02.00.09" || m_ElAgentSoftwareRev_s == "02.00.10" ||
					m_ElAgentSoftwareRev_s == "02.00.11" || m_ElAgentSoftwareRev_s == "02.00.12" || m_ElAgentSoftwareRev_s == "02.00.13" || m_ElAgentSoftwareRev_s == "02.00.20" ||
					m_ElAgentSoftwareRev_s == "02.00.21" || m_ElAgentSoftwareRev_s == "02.00.22" || m_ElAgentSoftwareRev_s == "02.00.23" || m_ElAgentSoftwareRev_s == "02.00.24" || m_ElAgentSoftwareRev_s == "02.00.25" || m_ElAgentSoftwareRev_s == "02.00.26" ||
					m_ElAgentSoftwareRev_s == "02.00.30" || m_ElAgentSoftwareRev_s == "02.00.31" || m_ElAgentSoftwareRev_s == "02.00.32" || m_ElAgentSoftwareRev_s == "02.00.33" ||
					m_ElAgentSoftwareRev_s == "02.00.34" || m_ElAgentSoftwareRev_s == "02.00.35" || m_ElAgentSoftwareRev_s == "02.00.36" || m_ElAgentSoftwareRev_s == "02.00.37" ||
					m_ElAgentSoftwareRev_s == "02.00.38" || m_ElAgentSoftwareRev_s == "02.00.39" || m_ElAgentSoftwareRev_s == "02.00.40" || m_ElAgentSoftwareRev_s == "02.00.41" ||
					m_ElAgentSoftwareRev_s == "03.00.01" || m_ElAgentSoftwareRev_s == "03.00.02" || m_ElAgentSoftwareRev_s == "04.00.01" || m_ElAgentSoftwareRev_s == "05.00.01" ||
					m_ElAgentSoftwareRev_s.StartsWith("101.00"))
				{
					sAgentSoftRev.Status_e = AgentSoftRevStatus.OK;
				}
				else
				{
					if (m_ElAgentSoftwareRev_s == "??") sAgentSoftRev.Status_e = AgentSoftRevStatus.Unknown;
				}

				return sAgentSoftRev;
			}
		}

		/// <summary>
		/// Reads the revision scalar chosen by OIDAgentSoftRevision and, on success, stores it for
		/// the OID and community choices above. On an SNMP error the previous revision stays and
		/// the result is SnmpError.
		/// </summary>
		public HostErrorStatus UpdateAgentVersion(Hashtable _htParams)
		{
			HostErrorStatus ReturnStatus = HostErrorStatus.SnmpError;
			m_Snmp_O.ToLogFile("Update agent version");

			SNMP_GET_PARAM sParam;
			sParam.Operation_e = SnmpOperation.GetValues;
			sParam.htPollParams = _htParams;
			sParam.pOIDs = new string[1] { OIDAgentSoftRevision };

			SNMP_DATA sData = m_Snmp_O.SnmpGetRequest(sParam);
			if (sData.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
			{
				// Only one OID was requested, so the single result is under key 1.
				CSnmpData SnmpData_O = (CSnmpData)((Hashtable)(sData.htResults[1]))["value"];

				m_ElAgentSoftwareRev_s = CUtility.S_strCheck(SnmpData_O.ToString());
				ReturnStatus = HostErrorStatus.Success;
			}

			return ReturnStatus;
		}
	}
}
