/*
 * Generic product status: the row state maps to OK when Running and to NotOK otherwise, type,
 * serial, revisions and custom name are published as properties, and one alert is raised per
 * transition into NotOK.
 */
using ZenroLin.Host;

namespace ZenroLin.TorbetorCommon
{
	internal class CTorbetorPrdt : CTorbetorPdrtBase
	{
		private AlertState m_ProductAlertState_e;

		public CTorbetorPrdt(CHostBase _HostBase_O)
			: base(_HostBase_O)
		{
			_HostBase_O.Snmp_O.ToLogFile("CTorbetorPrdt: constructor");
			this.m_ProductAlertState_e = AlertState.Unknown;
		}

		public override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
		{
			string text = CTorbetorPrdtProperty.S_TorbetorPdrtTypeToString(this.m_Prdt_X.Type_e);
			// The previous state is kept so an alert is added only on the change into NotOK: a
			// first poll of Faulty gives "<label> faulty", repeating Faulty adds nothing, and
			// Running then Halted gives "<label> not running".
			AlertState productAlertState_e = this.m_ProductAlertState_e;
			CTorbetorPrdt cTorbetorPrdt = this;
			cTorbetorPrdt.m_ProductAlertState_e = ((this.State_e != TorbetorPrdtState.Running) ? AlertState.NotOK : AlertState.OK);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_State_s] = new StateVariable(this.State_e.ToString(), this.m_ProductAlertState_e);
			if (this.m_ProductAlertState_e != productAlertState_e && this.m_ProductAlertState_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add((this.State_e == TorbetorPrdtState.Faulty) ? (text + " faulty") : (text + " not running"));
			}
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_Type_s] = new StateVariable(text, AlertState.Property);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_SerialNumber_s] = new StateVariable(this.m_Prdt_X.SerialNumber_s, AlertState.Property);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_SoftRev_s] = new StateVariable(this.m_Prdt_X.SoftRev_s, AlertState.Property);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_MgPrdtDescrption_s] = new StateVariable(this.m_Prdt_X.MgPrdtDescription_s, AlertState.Property);
			AlertState alertState_e = AlertState.OK;
			if (this.m_ProductAlertState_e == AlertState.NotOK)
			{
				alertState_e = AlertState.NotOK;
			}
			// Overwrites AlertState_e; the manager resets it to OK before each product and reads
			// it right after.
			_Results_X.AlertState_e = alertState_e;
		}

		public override string GetNameIdentifier()
		{
			// Joins the enum name and the serial with no separator, so SqlServer with serial 42
			// gives "SqlServer42".
			return this.m_Prdt_X.Type_e.ToString() + this.m_Prdt_X.SerialNumber_s;
		}
	}
}
