/*
 * Turns an XFile product's running state, held in the base class, into state variables, a light
 * state and a one-time alert.
 */
namespace ZenroLin.TorbetorXFile
{
	using ZenroLin.TorbetorCommon;
	using ZenroLin.Host;

	internal class CXFile : CTorbetorPdrtBase
	{
		private AlertState m_ProductAlertState_e;

		public CXFile(CHostBase _HostBase_O) : base(_HostBase_O)
		{
			_HostBase_O.Snmp_O.ToLogFile("CXFile: constructor");
			m_ProductAlertState_e = AlertState.Unknown;
		}

		/// <summary>
		/// An alert is added only on a change into NotOK, so repeated updates of a stopped product
		/// raise it once, and the first update from Unknown counts as a change. Running gives OK
		/// and every other state NotOK; the alert text says faulty only for Faulty.
		/// </summary>
		public override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
		{
			string sID = CTorbetorPrdtProperty.S_TorbetorPdrtTypeToString(m_Prdt_X.Type_e);

			AlertState OldProductAlertState_e = m_ProductAlertState_e;
			m_ProductAlertState_e = (State_e == TorbetorPrdtState.Running) ? AlertState.OK : AlertState.NotOK;

			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_State_s] = new StateVariable(State_e.ToString(), m_ProductAlertState_e);
			if (m_ProductAlertState_e != OldProductAlertState_e && m_ProductAlertState_e == AlertState.NotOK)
			{
				_Results_X.Alerts_O.Add((State_e == TorbetorPrdtState.Faulty) ? sID + " faulty" : sID + " not running");
			}

			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_Type_s] = new StateVariable(sID, AlertState.Property);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_SerialNumber_s] = new StateVariable(m_Prdt_X.SerialNumber_s, AlertState.Property);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_SoftRev_s] = new StateVariable(m_Prdt_X.SoftRev_s, AlertState.Property);
			_Results_X.StateVariables_O[CTorbetorPrdtProperty.S_MgPrdtDescrption_s] = new StateVariable(m_Prdt_X.MgPrdtDescription_s, AlertState.Property);

			AlertState LightState_e = AlertState.OK;
			if (m_ProductAlertState_e == AlertState.NotOK) LightState_e = AlertState.NotOK;

			_Results_X.AlertState_e = LightState_e;
		}

		/// <summary>
		/// The name is the fixed prefix plus the serial number, e.g. serial 123 gives "XFile 123".
		/// </summary>
		public override string GetNameIdentifier()
		{
			return "XFile " + m_Prdt_X.SerialNumber_s;
		}
	}
}
