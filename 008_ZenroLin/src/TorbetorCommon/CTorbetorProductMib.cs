/*
 * Keeps a ten-row copy of the agent's product table plus the agent software revision, filled from
 * SNMP poll or trap results. GetValues builds the OID list and hands it to the CMib base request,
 * and Update walks the returned varbinds and writes each value into its row by OID prefix.
 * ProductsInfo_O hands the rows out as a new list, which CTorbetorMachineMgr reads before and
 * after an update.
 */
using System;
using System.Collections;
using SNMPDll;
using ZenroLin.Host;
using ZenroLin.TorbetorXserver;

namespace ZenroLin.TorbetorCommon
{
	internal class CTorbetorProductMib : CMib
	{
		/// <summary>
		/// Column prefixes end in a dot so the row number follows directly, so the type of row 3 is
		/// the type prefix plus "3"; the agent revision is a single scalar OID that is matched
		/// exactly.
		/// </summary>
		private static string S_OIDRootPrdtMib = "1.3.6.1.4.1.5353.2.2.";

		private static string S_OIDPrdtType = CTorbetorProductMib.S_OIDRootPrdtMib + "1.1.1.2.";

		private static string S_OIDPrdtSn = CTorbetorProductMib.S_OIDRootPrdtMib + "1.1.1.4.";

		private static string S_OIDPrdtSoftwareRev = CTorbetorProductMib.S_OIDRootPrdtMib + "1.1.1.5.";

		private static string S_OIDPrdtState = CTorbetorProductMib.S_OIDRootPrdtMib + "1.1.1.6.";

		private static string S_OIDPrdtDescription = CTorbetorProductMib.S_OIDRootPrdtMib + "1.1.1.3.";

		public static string S_OIDPrdtMib_AgentSoftRevision = CTorbetorProductMib.S_OIDRootPrdtMib + "2.1.0";

		/// <summary>
		/// GetOIDs does not request this column; Update still stores it whenever it appears in the
		/// results it is given.
		/// </summary>
		private static string S_OIDPrdtMgPrdtDescription = CTorbetorProductMib.S_OIDRootPrdtMib + "3.1.1.3.";

		/// <summary>
		/// Fixed at S_MaxProduct_U32 (10) rows; Update ignores any OID index of 10 or more.
		/// </summary>
		private PRDT_ENTRY[] m_pPrdt_X = new PRDT_ENTRY[CTorbetorProductMib.S_MaxProduct_U32];

		private static uint S_MaxProduct_U32 = 10u;

		private string m_ElAgentSoftwareRev_s;

		/// <summary>
		/// Returns a new list on every read, always ten entries long.
		/// </summary>
		public ArrayList ProductsInfo_O => new ArrayList(this.m_pPrdt_X);

		public string ElAgentSoftwareRev_s => this.m_ElAgentSoftwareRev_s;

		private ArrayList GetOIDs(bool _bIsPC_b)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(CTorbetorProductMib.S_OIDPrdtMib_AgentSoftRevision);
			// A PC requests rows 1 to 10 and any other machine only row 1, so the list holds 1 +
			// 10 × 5 = 51 OIDs versus 1 + 5 = 6.
			uint num = (_bIsPC_b ? CTorbetorProductMib.S_MaxProduct_U32 : 1);
			for (uint num2 = 1u; num2 <= num; num2++)
			{
				arrayList.Add(CTorbetorProductMib.S_OIDPrdtType + num2);
				arrayList.Add(CTorbetorProductMib.S_OIDPrdtState + num2);
				arrayList.Add(CTorbetorProductMib.S_OIDPrdtSn + num2);
				arrayList.Add(CTorbetorProductMib.S_OIDPrdtSoftwareRev + num2);
				arrayList.Add(CTorbetorProductMib.S_OIDPrdtDescription + num2);
			}
			return arrayList;
		}

		public CTorbetorProductMib(CSNMP _Snmp_O)
			: base(_Snmp_O)
		{
			for (int i = 0; i < CTorbetorProductMib.S_MaxProduct_U32; i++)
			{
				this.m_pPrdt_X[i].Type_e = TorbetorPdrtType.Unknown;
				this.m_pPrdt_X[i].State_e = TorbetorPrdtState.Unknown;
				this.m_pPrdt_X[i].SoftRev_s = string.Empty;
				this.m_pPrdt_X[i].SerialNumber_s = string.Empty;
				this.m_pPrdt_X[i].MgPrdtDescription_s = string.Empty;
				this.m_pPrdt_X[i].Description_s = string.Empty;
			}
			this.m_ElAgentSoftwareRev_s = string.Empty;
		}

		public SnmpErrorType GetValues(Hashtable _htParams, bool _bIsPC_b)
		{
			this.m_Snmp_O.ToLogFile("TORBETOR-PRODUCT-MIB: GetValues");
			return this.GetValues(_htParams, this.GetOIDs(_bIsPC_b));
		}

		public override void Update(Hashtable _htPollResults_O)
		{
			// Results are keyed by consecutive integers from 1; the walk stops at the first
			// missing key, so entries after a gap are ignored.
			int num = 1;
			while (_htPollResults_O.Contains(num))
			{
				string text = ((CSnmpData)((Hashtable)_htPollResults_O[num])["value"]).ToString();
				string text2 = (string)((Hashtable)_htPollResults_O[num])["oid"];
				if (text2.StartsWith(CTorbetorProductMib.S_OIDPrdtType))
				{
					uint num2 = CUtility.S_GetArrayIndexFromOID(text2);
					// A type of 0 is skipped, so the row keeps its previous type; uint.Parse
					// throws on non-numeric text, and that exception leaves Update.
					if (num2 < CTorbetorProductMib.S_MaxProduct_U32 && uint.Parse(text) > 0)
					{
						this.m_pPrdt_X[num2].Type_e = (TorbetorPdrtType)uint.Parse(text);
					}
				}
				else if (text2.StartsWith(CTorbetorProductMib.S_OIDPrdtState))
				{
					uint num3 = CUtility.S_GetArrayIndexFromOID(text2);
					if (num3 < CTorbetorProductMib.S_MaxProduct_U32)
					{
						// Uses the revision stored so far, from an earlier pass or an earlier
						// entry of this one; for agent "02.00.01" the raw value is translated by
						// CXServerV1, otherwise it is cast directly to TorbetorPrdtState.
						if (this.m_ElAgentSoftwareRev_s == "02.00.01")
						{
							this.m_pPrdt_X[num3].State_e = CXServerV1.S_ElStateToPrdtState((TorbetorElState)uint.Parse(text));
						}
						else
						{
							this.m_pPrdt_X[num3].State_e = (TorbetorPrdtState)uint.Parse(text);
						}
					}
				}
				else if (text2.StartsWith(CTorbetorProductMib.S_OIDPrdtSn))
				{
					uint num4 = CUtility.S_GetArrayIndexFromOID(text2);
					if (num4 < CTorbetorProductMib.S_MaxProduct_U32)
					{
						this.m_pPrdt_X[num4].SerialNumber_s = CUtility.S_strCheck(text);
					}
				}
				else if (text2.StartsWith(CTorbetorProductMib.S_OIDPrdtSoftwareRev))
				{
					uint num5 = CUtility.S_GetArrayIndexFromOID(text2);
					if (num5 < CTorbetorProductMib.S_MaxProduct_U32)
					{
						this.m_pPrdt_X[num5].SoftRev_s = CUtility.S_strCheck(text);
					}
				}
				else if (text2.StartsWith(CTorbetorProductMib.S_OIDPrdtDescription))
				{
					uint num6 = CUtility.S_GetArrayIndexFromOID(text2);
					if (num6 < CTorbetorProductMib.S_MaxProduct_U32)
					{
						this.m_pPrdt_X[num6].Description_s = CUtility.S_strCheck(text);
					}
				}
				else if (text2.Equals(CTorbetorProductMib.S_OIDPrdtMib_AgentSoftRevision))
				{
					this.m_ElAgentSoftwareRev_s = CUtility.S_strCheck(text);
				}
				else if (text2.StartsWith(CTorbetorProductMib.S_OIDPrdtMgPrdtDescription))
				{
					uint num7 = CUtility.S_GetArrayIndexFromOID(text2);
					if (num7 < CTorbetorProductMib.S_MaxProduct_U32)
					{
						this.m_pPrdt_X[num7].MgPrdtDescription_s = CUtility.S_strCheck(text);
					}
				}
				num++;
			}
		}
	}
}
