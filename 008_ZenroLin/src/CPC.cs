/*
 * Monitors a PC over SNMP by checking that each configured process name appears among the host's
 * running processes. Poll walks the process-name OID, reads system name, contact and description,
 * and returns only the walk result. UpdateStatus turns that result into per-process states, alert
 * texts and state variables. m_ProcessStatus_O keeps the previous cycle's states, index for index
 * with m_ProcessList_O, so an alert is raised only when a process changes to not running.
 */
using System;
using System.Collections;

namespace ZenroLin
{
    class CPC : CHostBase
    {
        private static String   S_OIDhrSWRunName    = "1.3.6.1.2.1.25.4.2.1.2";

        public      CPC(string _IPAdress, ArrayList _ProcessList_O): base(_IPAdress, HostType.PC)
        {
            m_ProcessList_O  = _ProcessList_O;
            
            // Every process starts at Unknown, so the first cycle raises an alert for each process
            // that is already absent.
            m_ProcessStatus_O     = new ArrayList();
            for(int i = 0; i < m_ProcessList_O.Count; i ++)
            {
                m_ProcessStatus_O.Add(AlertState.Unknown);
            }
        }

        protected override SNMP_DATA Poll(Hashtable _htParams, UInt16 _PollingOptions_U16)
        {
            // Update Process Status
            SNMP_GET_PARAM  lGetParams_X;

            lGetParams_X.htPollParams = _htParams;
            lGetParams_X.Operation_e = SnmpOperation.Walk;
            lGetParams_X.pOIDs = new string[] { S_OIDhrSWRunName };
 
            SNMP_DATA retProcessPoll_O = SnmpGetRequest(lGetParams_X);

            // Update identification
            lGetParams_X.Operation_e = SnmpOperation.GetValues;
            lGetParams_X.pOIDs = new string[] { S_OIDSysName, S_OIDSysContact, S_OIDSysdescr };

            SNMP_DATA retPollIdent_O = SnmpGetRequest(lGetParams_X);

            // The identification fields are updated only when the GetValues request reports no
            // error. The walk's own error status goes back to the caller unchanged.
            if (retPollIdent_O.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
            {
                // Update Host name, Contact and description
                int i = 1;
                // Results are keyed 1, 2, 3 and so on, and the scan stops at the first missing
                // key.
                while (retPollIdent_O.htResults.Contains(i))
                {
                    string tmpRetPoll_pc = (string)((Hashtable)retPollIdent_O.htResults[i])["value"];
                    string sOID_s = (string)((Hashtable)retPollIdent_O.htResults[i])["oid"];
                    
                    if (sOID_s.Equals(S_OIDSysName))
                    {
                        m_SysName_s = CUtility.S_strCheck(tmpRetPoll_pc);
                    }
                    else if (sOID_s.Equals(S_OIDSysContact))
                    {
                        m_SysContact_s = CUtility.S_strCheck(tmpRetPoll_pc);
                    }
                    else if (sOID_s.Equals(S_OIDSysdescr))
                    {
                        m_SysDescr_s = CUtility.S_strCheck(tmpRetPoll_pc);
                    }
            
                    i++;
                }
            }
            
           return  retProcessPoll_O;
        }

        /// <summary>
        /// Example: with processes "a.exe" and "b.exe" and walked names "A.EXE" and "x.exe", a.exe
        /// becomes OK through the case-insensitive match and b.exe becomes NotOK. b.exe was Unknown
        /// before, so "b.exe not running" is added and the result is NotOK. On the next cycle with
        /// the same walk, no alert is added but the result stays NotOK. An empty process list gives
        /// OK.
        /// </summary>
        protected override AlertState UpdateStatus(Hashtable _htParams, Hashtable _htPollResults_O, ArrayList _Alerts_O, Hashtable _StateVariables_O)
        {
            // Hashtable.Add throws on an existing key. The caller must pass a table without these
            // keys, and process names must be unique and must differ from these keys.
            _StateVariables_O.Add(CHost.S_HostIPAddress_s, new StateVariable(GetIPAdress(), AlertState.Property));
            _StateVariables_O.Add(CHost.S_HostName_s, new StateVariable(m_SysName_s, AlertState.Property));

            // The old list is read by the same index, so m_ProcessList_O must keep its length
            // between calls. GetProcessList hands out that live list.
            ArrayList pCoherencyOldAlerts_O = m_ProcessStatus_O;
            m_ProcessStatus_O = new ArrayList();
            for (int i = 0; i < m_ProcessList_O.Count; i++)
            {
                m_ProcessStatus_O.Add(AlertState.NotOK);
            }

            // process runnning
            int lpCount_n = 1;
            while (_htPollResults_O.Contains(lpCount_n))
            {
                String lpRetPoll_pc = (String)((Hashtable)_htPollResults_O[lpCount_n])["value"];
                for (int j = 0; j < m_ProcessList_O.Count; j++)
                {
                    string lProcess_pc = (string)m_ProcessList_O[j];
                    if (lProcess_pc.Equals(lpRetPoll_pc, StringComparison.OrdinalIgnoreCase))
                    {
                        m_ProcessStatus_O[j] = AlertState.OK;
                    }
                }
                lpCount_n++;
            }

            // Compare whith previous
            AlertState  Global_e = AlertState.OK;
            for (int i = 0; i < m_ProcessList_O.Count; i++)
            {
                AlertState ProcessStatus_e = (AlertState)m_ProcessStatus_O[i];
                if (ProcessStatus_e != AlertState.OK)
                {
                    Global_e = AlertState.NotOK;
                    AlertState oldProcessStatus_e = (AlertState)pCoherencyOldAlerts_O[i];
                    if (oldProcessStatus_e != ProcessStatus_e)
                    {
                        _Alerts_O.Add((string)m_ProcessList_O[i] + " not running");
                    }
                }
                string tmpStatus_S = (ProcessStatus_e == AlertState.OK) ? "Running" : "Not running";
                _StateVariables_O.Add((string)m_ProcessList_O[i], new StateVariable(tmpStatus_S ,ProcessStatus_e));
            }
            return   Global_e;
        }

        public  ArrayList   GetProcessList()
        {
            return m_ProcessList_O;
        }
        
        ArrayList m_ProcessList_O;
        ArrayList m_ProcessStatus_O;
        
    }
}
