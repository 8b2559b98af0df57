/*
 * Tracks the products that one machine's SNMP agent reports and turns each poll or trap into state
 * variables and an alert state. UpdateStatus fills CTorbetorProductMib, then UpdateProducts maps
 * each product-table row to an object stored in mProducts_O under its row index, replacing it when
 * the reported type changes. Full polls also refresh host resources, register this machine as a
 * trap target, and let each product object add its own status, where any non-OK product result
 * becomes the machine's alert state. Slot 0 doubles as the XServer used for naming and polling
 * resets.
 */
using System;
using System.Collections;
using System.Net;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using ZenroLin.TorbetorXFile;
using ZenroLin.Host;

namespace ZenroLin.TorbetorCommon
{
	internal class CTorbetorMachineMgr : CTorbetorAgent
	{
		/// <summary>
		/// Product objects keyed by int row index; UpdateProducts adds and replaces entries, and no
		/// entry is ever removed.
		/// </summary>
		private Hashtable mProducts_O;

		private CTorbetorProductMib m_TorbetorProductMib_O;

		private CHostResources mHostResources_O;

		/// <summary>
		/// Builds a new list on every read and skips products of type Unknown unless their
		/// description contains "Production Server"; the order follows Hashtable enumeration, not
		/// row index.
		/// </summary>
		public ArrayList Prdts_O
		{
			get
			{
				ArrayList arrayList = new ArrayList();
				foreach (DictionaryEntry mProducts_ in this.mProducts_O)
				{
					CTorbetorPdrtBase cTorbetorPdrtBase = (CTorbetorPdrtBase)mProducts_.Value;
					if (cTorbetorPdrtBase.Type_e != TorbetorPdrtType.Unknown || (cTorbetorPdrtBase.Description_s != null && cTorbetorPdrtBase.Description_s.Contains("Production Server")))
					{
						PRDT_DESCRIPTION item = default(PRDT_DESCRIPTION);
						item.PdrtType_e = cTorbetorPdrtBase.Type_e;
						item.PrdtState_e = cTorbetorPdrtBase.State_e;
						item.SoftwareRev_s = cTorbetorPdrtBase.SoftRev_s;
						item.SerialNumber_s = cTorbetorPdrtBase.SerialNumber_s;
						item.Description_s = cTorbetorPdrtBase.Description_s;
						arrayList.Add(item);
					}
				}
				return arrayList;
			}
		}

		/// <summary>
		/// Only slot 0 is checked, and only a CXServerV2 there is returned; an XServer type in any
		/// other slot gives null here.
		/// </summary>
		public CXServerV2 XServer_O
		{
			get
			{
				CXServerV2 result = null;
				CTorbetorPdrtBase torbetorPrdt = this.GetTorbetorPrdt(0);
				if (torbetorPrdt != null)
				{
					result = torbetorPrdt as CXServerV2;
				}
				return result;
			}
		}

		public ArrayList Drives_O => this.mHostResources_O.Drives_O;

		public ArrayList Interfaces_O => this.mHostResources_O.Interfaces_O;

		public ArrayList ProcessInfo_O => this.mHostResources_O.ProcessInfo_O;

		public CTorbetorMachineMgr(string hostNameOrAddress, TorbetorMachineType _TorbetorMachineType_e)
			: base(hostNameOrAddress, HostBaseType.TorbetorMachine)
		{
			this.m_Snmp_O.ToLogFile("CTorbetorMachineMgr: constructor");
			this.m_TorbetorProductMib_O = new CTorbetorProductMib(this.m_Snmp_O);
			this.mProducts_O = new Hashtable();
			// Pre-creating slot 0 makes XServer_O non-null before the first poll; its entry starts
			// as type Unknown, so the first row that reports a concrete XServer type replaces it
			// in UpdateProducts.
			if (_TorbetorMachineType_e == TorbetorMachineType.XServer)
			{
				this.mProducts_O[0] = new CXServerV2(this);
			}
			// Starts with an empty process list; UpdateProducts passes process names later, once
			// an SqlServer or IPDirector row appears.
			this.mHostResources_O = new CHostResources(this.m_Snmpv2Mib_O, new ArrayList());
		}

		public void ResetPolling()
		{
			// Besides the agent flag, marks the slot-0 XServer for first-poll handling; no other
			// product is touched.
			this.ResetPolling_b = true;
			if (this.XServer_O != null)
			{
				this.XServer_O.FirstPolling_B = true;
			}
		}

		protected override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
		{
			// The write community is refreshed on every call, before any SNMP request below.
			this.Snmp_O.CommunityWrite = this.GetSNMPCommunityString;
			// Passed to GetValues as the PC flag: Other machines poll all ten product rows, every
			// other machine polls only row 1.
			bool isOtherType_b = this.DetectedTorbetorMachineType == TorbetorMachineType.Other;
			// Minor polling only refreshes the product table and objects; host resources, the trap
			// target and the alert state are left alone.
			if (_Params_X.PollingOption_e == PollingOption.Minor)
			{
				_Results_X.SnmpErrorType_e = this.m_TorbetorProductMib_O.GetValues(_Params_X.htPollingParams_O, isOtherType_b);
				if (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError)
				{
					this.UpdateProducts();
				}
			}
			else
			{
				// Row snapshot taken before this update; comparing it with productsInfo_O2 below
				// shows the state changes made by this call.
				ArrayList productsInfo_O = this.m_TorbetorProductMib_O.ProductsInfo_O;
				if (_Params_X.htTrapResults_O != null)
				{
					// Trap varbinds are applied directly and count as success, with no network
					// request.
					this.m_TorbetorProductMib_O.Update(_Params_X.htTrapResults_O);
					_Results_X.SnmpErrorType_e = SnmpErrorType.NoError;
				}
				else if (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError)
				{
					_Results_X.SnmpErrorType_e = this.m_TorbetorProductMib_O.GetValues(_Params_X.htPollingParams_O, isOtherType_b);
				}
				ArrayList productsInfo_O2 = this.m_TorbetorProductMib_O.ProductsInfo_O;
				this.UpdateProducts();
				this.mHostResources_O.UpdateStatus(_Params_X, ref _Results_X, this.DetectedTorbetorMachineType);
				_Results_X.StateVariables_O.Add(CTorbetorPrdtProperty.S_AgentSoftRev_s, new StateVariable(this.m_TorbetorProductMib_O.ElAgentSoftwareRev_s, AlertState.Property));
				// Stays Unknown when the agent revision status is Unknown or NotOK; OK needs an OK
				// revision and no SNMP error; a NotOK already in the results at this point wins
				// over both.
				AlertState alertState = AlertState.Unknown;
				if (_Results_X.AlertState_e == AlertState.NotOK)
				{
					alertState = AlertState.NotOK;
				}
				else if (this.AgentSoftRev_X.Status_e == AgentSoftRevStatus.NotOK)
				{
					alertState = AlertState.Unknown;
				}
				else if (this.AgentSoftRev_X.Status_e == AgentSoftRevStatus.OK)
				{
					if (_Results_X.SnmpErrorType_e == SnmpErrorType.NoError)
					{
						alertState = AlertState.OK;
						IPAddress ipAddress = this.m_Snmp_O.GetIpAddress();
						// The conditions short-circuit from left to right, so ConfigureTrapTarget
						// runs only after UpdateTrapTarget succeeds; any failure leaves
						// TrapTargetSet false, and each later full poll tries again.
						if (!this.TrapTargetSet && !ipAddress.Equals(IPAddress.None) && UpdateTrapTarget(_Params_X.htPollingParams_O) == HostErrorStatus.Success && ConfigureTrapTarget(_Params_X.htPollingParams_O, CUtility.S_getBestLocalIpAddress(ipAddress), TrapTargetOperation.Add) == HostErrorStatus.Success)
						{
							this.TrapTargetSet = true;
						}
						// The bound is the table's row count of ten; rows that have no product
						// object are skipped.
						for (int i = 0; i < productsInfo_O2.Count; i++)
						{
							CTorbetorPdrtBase torbetorPrdt = this.GetTorbetorPrdt(i);
							if (torbetorPrdt == null)
							{
								continue;
							}
							// Each product defaults to Status polling; XServer rows can be raised
							// to a fuller option below.
							_Params_X.PollingOption_e = PollingOption.Status;
							if (torbetorPrdt.IsXserver_B)
							{
								PRDT_ENTRY pRDT_ENTRY = (PRDT_ENTRY)productsInfo_O[i];
								PRDT_ENTRY pRDT_ENTRY2 = (PRDT_ENTRY)productsInfo_O2[i];
								// Escalates when the previous state was Unknown, as on the first
								// poll, or the row just changed to Running; Halted then Running
								// escalates, while Running then Halted does not.
								if (pRDT_ENTRY.State_e == TorbetorPrdtState.Unknown || (pRDT_ENTRY2.State_e != pRDT_ENTRY.State_e && pRDT_ENTRY2.State_e == TorbetorPrdtState.Running))
								{
									// A regular poll fetches all data, while a trap-driven update
									// fetches only configuration data.
									if (_Params_X.htTrapResults_O == null)
									{
										this.Snmp_O.ToLogFile("Polling: new state '" + pRDT_ENTRY2.State_e + "'(old state '" + pRDT_ENTRY.State_e + "') => get all data");
										_Params_X.PollingOption_e = PollingOption.All;
									}
									else
									{
										this.Snmp_O.ToLogFile("Trap received: new state '" + pRDT_ENTRY2.State_e + "'(old state '" + pRDT_ENTRY.State_e + "') => get Config data");
										_Params_X.PollingOption_e = PollingOption.Config;
									}
								}
							}
							// Reset before each product so that product's own result can be read;
							// any non-OK result overwrites alertState and a later OK product does
							// not clear it, so NotOK followed by OK leaves NotOK.
							_Results_X.AlertState_e = AlertState.OK;
							torbetorPrdt.UpdateStatus(_Params_X, ref _Results_X);
							if (_Results_X.AlertState_e != AlertState.OK)
							{
								alertState = _Results_X.AlertState_e;
							}
						}
					}
					// The Name variable is written only in this OK-revision branch.
					if (this.XServer_O != null)
					{
						_Results_X.StateVariables_O[CHostProperty.S_Name_s] = new StateVariable(this.XServer_O.GetNameIdentifier(), AlertState.Property);
					}
				}
				_Results_X.AlertState_e = alertState;
			}
		}

		/// <summary>
		/// Prefers the XServer's name; with no XServer it uses sysName unless that is empty or
		/// starts with "bhawce" in any case; otherwise, including when the XServer returns empty,
		/// it falls back to hostNameOrIpAddress, so sysName "BHAWCE1" yields the host name.
		/// </summary>
		public override string GetNameIdentifier()
		{
			string text = string.Empty;
			if (this.XServer_O != null)
			{
				text = this.XServer_O.GetNameIdentifier();
			}
			else if (this.m_Snmpv2Mib_O.SysName_s != "" && !this.m_Snmpv2Mib_O.SysName_s.StartsWith("bhawce", true, null))
			{
				text = this.m_Snmpv2Mib_O.SysName_s;
			}
			if (text == string.Empty)
			{
				text = this.hostNameOrIpAddress;
			}
			return text;
		}

		private void UpdateProducts()
		{
			ArrayList productsInfo_O = this.m_TorbetorProductMib_O.ProductsInfo_O;
			// Keeps the last known agent revision when this pass returned none.
			if (this.m_TorbetorProductMib_O.ElAgentSoftwareRev_s != string.Empty)
			{
				this.m_ElAgentSoftwareRev_s = this.m_TorbetorProductMib_O.ElAgentSoftwareRev_s;
			}
			for (int i = 0; i < productsInfo_O.Count; i++)
			{
				PRDT_ENTRY pRDT_ENTRY = (PRDT_ENTRY)productsInfo_O[i];
				CTorbetorPdrtBase torbetorPrdt = this.GetTorbetorPrdt(i);
				// An object is reused while its type matches the row; a different type builds a
				// new object in that slot.
				if (torbetorPrdt == null || pRDT_ENTRY.Type_e != torbetorPrdt.Type_e)
				{
					switch (pRDT_ENTRY.Type_e)
					{
					case TorbetorPdrtType.XFile:
						torbetorPrdt = new CXFile(this);
						break;
					// SqlServer and IPDirector rows also pass this list of process names to host
					// resources.
					case TorbetorPdrtType.SqlServer:
					{
						torbetorPrdt = new CTorbetorPrdt(this);
						ArrayList arrayList = new ArrayList();
						arrayList.Add("sqlservr.exe");
						arrayList.Add("sqlagent90.exe");
						arrayList.Add("msftesql.exe");
						arrayList.Add("evsdbip.exe");
						this.mHostResources_O.UpdateProcessList(arrayList);
						break;
					}
					case TorbetorPdrtType.IPDirector:
					{
						torbetorPrdt = new CTorbetorPrdt(this);
						ArrayList arrayList = new ArrayList();
						arrayList.Add("RoutingService.exe");
						arrayList.Add("SynchroDBService.exe");
						arrayList.Add("IPSchedulerService.exe");
						arrayList.Add("DriveDetectorService.exe");
						arrayList.Add("VtrEngineService.exe");
						arrayList.Add("IPWebService.exe");
						arrayList.Add("IpDirector.exe");
						arrayList.Add("Remote Installer.exe");
						this.mHostResources_O.UpdateProcessList(arrayList);
						break;
					}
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
						torbetorPrdt = new CXServerV2(this);
						break;
					// Without the description, torbetorPrdt keeps what GetTorbetorPrdt returned:
					// an existing object stays in its slot and receives the Unknown entry, and an
					// empty slot stays empty.
					case TorbetorPdrtType.Unknown:
						if (pRDT_ENTRY.Description_s != null && pRDT_ENTRY.Description_s.Contains("Production Server"))
						{
							torbetorPrdt = new CXServerV2(this);
						}
						break;
					// Every other type, including SrvGX and XFile2, gets the generic product
					// class.
					default:
						torbetorPrdt = new CTorbetorPrdt(this);
						break;
					}
					if (torbetorPrdt != null)
					{
						this.mProducts_O[i] = torbetorPrdt;
					}
				}
				if (torbetorPrdt != null)
				{
					// Every pass pushes the latest row and agent revision into the object, whether
					// it was reused or newly created.
					torbetorPrdt.Prdt_X = pRDT_ENTRY;
					torbetorPrdt.AgentSoftRev_s = this.m_TorbetorProductMib_O.ElAgentSoftwareRev_s;
				}
			}
		}

		private CTorbetorPdrtBase GetTorbetorPrdt(int _ProductIndex_i)
		{
			// Products are keyed by row index, and rows may have gaps.
			if (this.mProducts_O.Contains(_ProductIndex_i))
			{
				return (CTorbetorPdrtBase)this.mProducts_O[_ProductIndex_i];
			}
			return null;
		}
	}
}
