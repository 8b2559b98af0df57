/*
 * Wraps SNMP reads and writes to a media server agent, using the SNMP object inherited from CMib
 * to send requests and decode the replies into fixed arrays of boards and codes. Most OIDs come in
 * two forms, and the subclass's IsLatestMib picks one each time a property is read. The code count
 * limit and some request details depend on the agent version string, so AgentSoftRev_s should be
 * set before MaxCode_i, SetLocalClipThreshold or GetHddFreeKBytes are used. GetValuesBoards and
 * GetValuesCodes fill the arrays, and BoardTable_O and Codes_O later return only the entries that
 * have a name. Reboot, Halt and StartLogExtraction all go through one admin-state write.
 */
using System.Collections;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;

namespace ZenroLin.TorbetorXserver
{
    internal abstract class CTorbetorXServerMib : CMib
    {
        /// <summary>
        /// Agent version string that CUtility.S_ParseVersion parses on every versioned decision; it
        /// stays empty until the AgentSoftRev_s setter runs.
        /// </summary>
        protected string mAgentSoftRev_s;

        protected delegate void AgentVersionChanged(string _agentVersion);
        /// <summary>
        /// Raised by the AgentSoftRev_s setter only when the new value differs from the stored one.
        /// </summary>
        protected event AgentVersionChanged mAgentVersionChangedHandler;

        /// <summary>
        /// Board names and versions, indexed by CUtility.S_GetArrayIndexFromOID applied to each
        /// reply OID; the length is fixed at S_NbMaxBoards.
        /// </summary>
        private BOARD[] m_pBoards_O;
        /// <summary>
        /// Sized to the larger code limit, so indexes below either value that MaxCode_i can return
        /// always fit.
        /// </summary>
        private CODE[] m_pCode_X;

        static private int S_NbMaxBoards = 20;
        static private int S_XsrvMaxCode_i = 110;
        static private int S_XtMaxCode_i = 40;
        
        /// <summary>
        /// Worked out again on every read. Major 2 with minor 35 or higher gives 110. Major 2 with
        /// minor 34, or any other major such as 4, gives 40.
        /// </summary>
        private int MaxCode_i 
        { 
            get { 
                uint Major_U32, Minor_U32;
                CUtility.S_ParseVersion(mAgentSoftRev_s, out Major_U32, out Minor_U32);
                if(Major_U32 == 2 && Minor_U32 >= 35)
                {
                    return S_XsrvMaxCode_i;
                }
                else
                {
                    return S_XtMaxCode_i;
                }
            }
        }
        
        static private string S_OIDHardBoardName = "1.3.6.1.4.1.5353.3.2.1.1.1.1.3.";
        static private string S_OIDElModuleName = "1.3.6.1.4.1.5353.2.1.2.1.1.3.";
        /// <summary>
        /// The board OID prefixes end in a dot because callers append a 1-based board number.
        /// </summary>
        private string OIDHardBoardName_s
        {
            get
            {
                return IsLatestMib() ? S_OIDHardBoardName : S_OIDElModuleName;
            }
        }

        static private string S_OIDHardBoardVersion = "1.3.6.1.4.1.5353.3.2.1.1.1.1.4.";
        static private string S_OIDElModuleVersion = "1.3.6.1.4.1.5353.2.1.2.1.1.4.";
        private string OIDHardBoardVersion_s
        {
            get
            {
                return IsLatestMib() ? S_OIDHardBoardVersion : S_OIDElModuleVersion;
            }
        }

        static private string S_OIDXsrvAsAdminState = "1.3.6.1.4.1.5353.3.2.2.1.1.0";
        static private string S_OIDXtAsAdminState = "1.3.6.1.4.1.5353.3.1.1.1.0";
        /// <summary>
        /// The admin-state OIDs name scalar instances ending in ".0" and are used as they stand,
        /// with nothing appended.
        /// </summary>
        private string OIDAsAdminState_s
        {
            get
            {
                return IsLatestMib() ? S_OIDXsrvAsAdminState : S_OIDXtAsAdminState;
            }
        }

        static private string S_OIDXsrvAsCodDescr = "1.3.6.1.4.1.5353.3.2.2.1.3.1.2.";
        static private string S_OIDXtAsCodDescr = "1.3.6.1.4.1.5353.3.1.1.3.1.2.";
        private string OIDAsCodDescr_s
        {
            get
            {
                return IsLatestMib() ? S_OIDXsrvAsCodDescr : S_OIDXtAsCodDescr;
            }
        }

        static private string S_OIDXsrvAsCodNumber = "1.3.6.1.4.1.5353.3.2.2.1.3.1.3.";
        static private string S_OIDXtAsCodNumber = "1.3.6.1.4.1.5353.3.1.1.3.1.3.";
        private string OIDAsCodNumber_s
        {
            get
            {
                return IsLatestMib() ? S_OIDXsrvAsCodNumber : S_OIDXtAsCodNumber;
            }
        }

        static private string S_OIDXsrvAsLogExtractionState = "1.3.6.1.4.1.5353.3.2.2.1.2.0";
        static private string S_OIDXtAsLogExtractionState = "1.3.6.1.4.1.5353.3.1.1.4.0";
        private string OIDAsLogExtractionState_s
        {
            get
            {
                return IsLatestMib() ? S_OIDXsrvAsLogExtractionState : S_OIDXtAsLogExtractionState;
            }
        }

        static private string S_OIDXsrvXNetNbLocalClipThreshold = "1.3.6.1.4.1.5353.3.2.2.3.8.0";
        static private string S_OIDXtXNetNbLocalClipThreshold = "1.3.6.1.4.1.5353.3.1.4.7.0";
        private string OIDXNetNbLocalClipThreshold_s
        {
            get
            {
                return IsLatestMib() ? S_OIDXsrvXNetNbLocalClipThreshold : S_OIDXtXNetNbLocalClipThreshold;
            }
        }

        static private string S_OIDXsrvStrRemaincapWarning = "1.3.6.1.4.1.5353.3.2.1.4.3.0";
        static private string S_OIDXtStrRemaincapWarning = "1.3.6.1.4.1.5353.3.1.5.5.0";
        private string OIDStrRemaincapWarning_s
        {
            get
            {
                return IsLatestMib() ? S_OIDXsrvStrRemaincapWarning : S_OIDXtStrRemaincapWarning;
            }
        }

        static private string S_OIDxtsMtpcHddFreeKBytes = "1.3.6.1.4.1.5353.6.1.2.3.0";
        static private string S_OIDUcdMtpcDiskAvail = "1.3.6.1.4.1.2021.9.1.7."; // Append digit from 1 to 4 based on the disk number

        /// <summary>
        /// Every name starts as "", so BoardTable_O and Codes_O return nothing until a poll has
        /// filled the arrays.
        /// </summary>
        protected CTorbetorXServerMib(CSNMP _Snmp_O)
             : base(_Snmp_O)
        {
            mAgentSoftRev_s = string.Empty;

            m_pBoards_O = new BOARD[S_NbMaxBoards];
            for (int i_n = 0; i_n < S_NbMaxBoards; i_n++)
            {
                m_pBoards_O[i_n].pName_c = "";
                m_pBoards_O[i_n].pVersion_c = "";
            }

            // Codes
            m_pCode_X = new CODE[S_XsrvMaxCode_i];
            for (int i_n = 0; i_n < S_XsrvMaxCode_i; i_n++)
            {
                m_pCode_X[i_n].pName_c = "";
                m_pCode_X[i_n].Number_i = 0;
            }
        }

        /// <summary>
        /// Config groups run before Status groups, and the first result other than NoError returns
        /// at once and skips the rest. With All, four OID groups are fetched in turn. An option
        /// that is neither All, Config nor Status sends nothing and returns NoError.
        /// </summary>
        public SnmpErrorType GetValues(Hashtable _htParams, PollingOption _PollingOption_e)
        {
            m_Snmp_O.ToLogFile("TORBETOR-SERVER-XSERVER-MIB: GetValues " + _PollingOption_e);
            var Ret = SnmpErrorType.NoError;
            
            if (_PollingOption_e==PollingOption.All || _PollingOption_e==PollingOption.Config)
            {
                // Calls the two-argument overload with each OID list supplied by the subclass.
                Ret = GetValues(_htParams, GetOIDsConfigConst());
                if (Ret != SnmpErrorType.NoError) return Ret;
                Ret = GetValues(_htParams, GetOIDsConfigVar());
                if (Ret != SnmpErrorType.NoError) return Ret;
            }
            if (_PollingOption_e==PollingOption.All || _PollingOption_e==PollingOption.Status)
            {
                Ret = GetValues(_htParams, GetOIDsStatusConst());
                if (Ret != SnmpErrorType.NoError) return Ret;
                Ret = GetValues(_htParams, GetOIDsStatusVar());
            }
            return Ret;
        }

        /**
* Get Boards (Elements) and their versions.
*/
        public HostErrorStatus GetValuesBoards(Hashtable _htParams)
        {
            SNMP_GET_PARAM SnmpReq_X;
            SNMP_DATA pValues_X;

            m_Snmp_O.ToLogFile("Get boards");

            SnmpReq_X.Operation_e = SnmpOperation.GetValues;
            SnmpReq_X.htPollParams = _htParams;

            // One array of 20 OIDs serves both requests: board numbers 1 to 20, first with the
            // name prefix and then overwritten with the version prefix.
            SnmpReq_X.pOIDs = new string[S_NbMaxBoards];
            for (uint IdxBrd_U32 = 0; IdxBrd_U32 < S_NbMaxBoards; IdxBrd_U32++)
            {
                SnmpReq_X.pOIDs[IdxBrd_U32] = OIDHardBoardName_s + (IdxBrd_U32 + 1);
            }
            pValues_X = m_Snmp_O.SnmpGetRequest(SnmpReq_X);
            if (pValues_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;

            // Reply entries are keyed by consecutive integers starting at 1, and the loop stops at
            // the first missing key.
            for (int i = 1; pValues_X.htResults.Contains(i); i++)
            {
                var Value = ((SNMPDll.CSnmpData)((Hashtable)pValues_X.htResults[i])["value"]).ToString();
                var OID = (string)((Hashtable)pValues_X.htResults[i])["oid"];
                // Entries whose OID lacks the name prefix are skipped, and indexes of 20 or more
                // are dropped.
                if (OID.StartsWith(OIDHardBoardName_s))
                {
                    var Idx = CUtility.S_GetArrayIndexFromOID(OID);
                    if (Idx < S_NbMaxBoards)
                    {
                        m_pBoards_O[Idx].pName_c = CUtility.S_strCheck(Value);
                    }
                }
            }

            for (uint IdxBrd_U32 = 0; IdxBrd_U32 < S_NbMaxBoards; IdxBrd_U32++)
            {
                SnmpReq_X.pOIDs[IdxBrd_U32] = OIDHardBoardVersion_s + (IdxBrd_U32 + 1);
            }
            // If this second request fails, the names written above stay updated while the
            // versions keep their older values.
            pValues_X = m_Snmp_O.SnmpGetRequest(SnmpReq_X);
            if (pValues_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;

            for (int i = 1; pValues_X.htResults.Contains(i); i++)
            {
                var Value = ((SNMPDll.CSnmpData)((Hashtable)pValues_X.htResults[i])["value"]).ToString();
                var OID = (string)((Hashtable)pValues_X.htResults[i])["oid"];

                if (OID.StartsWith(OIDHardBoardVersion_s))
                {
                    var Idx = CUtility.S_GetArrayIndexFromOID(OID);
                    if (Idx < S_NbMaxBoards)
                    {
                        m_pBoards_O[Idx].pVersion_c = CUtility.S_strCheck(Value);
                    }
                }
            }
            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Builds a new list on each read and leaves out entries whose name is null or empty.
        /// Entries from earlier polls stay, because the array is never cleared.
        /// </summary>
        public System.Collections.ArrayList Codes_O
        {
            get { 
                var AsCodeList = new ArrayList();
                foreach (var Code in m_pCode_X)
                {
                    if (Code.pName_c != null && Code.pName_c != "")
                        AsCodeList.Add(Code);
                }
                return AsCodeList;
            }
        }

        /// <summary>
        /// Keys are the array indexes of boards with a non-empty name. Boards never reported stay
        /// out of the table.
        /// </summary>
        public System.Collections.Hashtable BoardTable_O
        {
            get {
                var BoardTable = new Hashtable();
                for (var IdxBrd_i=0; IdxBrd_i < S_NbMaxBoards; IdxBrd_i++)
                {
                    if (m_pBoards_O[IdxBrd_i].pName_c != "")
                    {
                        BoardTable.Add(IdxBrd_i, m_pBoards_O[IdxBrd_i]);
                    }
                }
                return BoardTable;
            }
        }

        protected abstract ArrayList GetOIDsStatusConst();
        protected abstract ArrayList GetOIDsStatusVar();
        protected abstract ArrayList GetOIDsConfigConst();
        protected abstract ArrayList GetOIDsConfigVar();
        /// <summary>
        /// Decides which OID of each pair the properties above return.
        /// </summary>
        protected abstract bool IsLatestMib();

        #region Incoming SNMP parameters and stuff to decode them

        #region Private Helper Methods


        /// <summary>
        /// Lists every description OID first and then every number OID, each for entries 1 to
        /// MaxCode_i. A limit of 40 gives 80 OIDs, and 110 gives 220.
        /// </summary>
        public ArrayList GetOIDs_Codes()
        {
            ArrayList Oids = new ArrayList();

            for (var i_u32 = 0; i_u32 < MaxCode_i; i_u32++)
            {
                Oids.Add(OIDAsCodDescr_s + (i_u32 + 1));
            }
            for (var i_u32 = 0; i_u32 < MaxCode_i; i_u32++)
            {
                Oids.Add(OIDAsCodNumber_s + (i_u32 + 1));
            }

            return Oids;
        }

        /// <summary>
        /// Walks reply entries keyed 1, 2, 3 and so on until a key is missing, and routes each one
        /// by OID prefix. A number value that is not an integer makes int.Parse throw. The bound
        /// check uses the current MaxCode_i, which never exceeds the array length.
        /// </summary>
        public void UpdateCode(Hashtable pollData)
        {
               for (var i=1; pollData.Contains(i); i++)
               {
                   var Value = ((SNMPDll.CSnmpData)((Hashtable)pollData[i])["value"]).ToString();
                   var OID = (string)((Hashtable)pollData[i])["oid"];

                   if (OID.StartsWith(OIDAsCodDescr_s))
                   {
                       var Idx = CUtility.S_GetArrayIndexFromOID(OID);
                       if (Idx < MaxCode_i)
                       {
                           m_pCode_X[Idx].pName_c = CUtility.S_strCheck(Value);
                       }
                   }
                   else if (OID.StartsWith(OIDAsCodNumber_s))
                   {
                       var Idx = CUtility.S_GetArrayIndexFromOID(OID);
                       if (Idx < MaxCode_i)
                       {
                           m_pCode_X[Idx].Number_i = int.Parse(Value);
                       }
                   }
               }
        }

        #endregion

        #region Incoming SNMP parameters and stuff to decode them

        public HostErrorStatus GetValuesCodes(Hashtable _htParams)
        {           
            m_Snmp_O.ToLogFile("Get Codes Names");
            var OIDs = GetOIDs_Codes();

            SNMP_GET_PARAM SnmpReq_X;
            SnmpReq_X.Operation_e = SnmpOperation.GetValues;
            SnmpReq_X.htPollParams = _htParams;

            // Once each xnet message (keep 38 as the current limit)
            do
            {
                // Sends at most 38 OIDs per request. For 80 OIDs that means batches of 38, 38 and
                // 4, and for 220 OIDs five batches of 38 and one of 30.
                int messageSize = OIDs.Count < 38 ? OIDs.Count : 38;

                string[] OIDRange = new string[messageSize];

                int i = 0;
                for (; i < messageSize; i++)
                {
                    var OID = (string)OIDs[i];
                    OIDRange[i] = OID;
                }

                // Removing the sent OIDs is what ends the loop once the list is empty. The list is
                // never empty at the start, because MaxCode_i is at least 40.
                OIDs.RemoveRange(0, messageSize);

                SnmpReq_X.pOIDs = OIDRange;
                SNMP_DATA pValues_X = m_Snmp_O.SnmpGetRequest(SnmpReq_X);
                // An error in a later batch returns while earlier batches are already stored in
                // the code array.
                if (pValues_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                    return HostErrorStatus.SnmpError;

                UpdateCode(pValues_X.htResults);
            } while (OIDs.Count > 0);

            return HostErrorStatus.Success;
        }

        /** FEATURE_PRO_XS : SDHD PRO or XS Server
        * Change Local Clip Threshold and Remaining minutes threshold
        * @param _NbLocalClipThreshold_U32 Number of Local Clips threshold
        * @param _RemCapTresholdInPercentage_U32 Remaining minutes capacity threshold (in percentage)
        * @return HostErrorStatus.Success or HostErrorStatus.SnmpError
        */
        public HostErrorStatus SetLocalClipThreshold(Hashtable _htParams, uint _NbLocalClipThreshold_U32, uint _RemCapTresholdInPercentage_U32)
        {
            m_Snmp_O.ToLogFile("Set Thresholds: Nb Local clip: " + _NbLocalClipThreshold_U32 + ", rem. capacity: " + _RemCapTresholdInPercentage_U32 + " %");
            uint Major_U32, Minor_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out Major_U32, out Minor_U32);

            SNMP_SET_PARAM SnmpSetParam;
            SnmpSetParam.htPollParams = _htParams;             
            // The value type is INTEGER for major 2 with minor 7 or more, for the exact string
            // "02.01.03", or for major 4. Anything else uses GAUGE, for example major 2 with minor
            // 5. The same type is used for both writes.
            SnmpSetParam.Type_e = Major_U32 == 2 && Minor_U32 >= 7 || 
                mAgentSoftRev_s == "02.01.03" || Major_U32 == 4 ? 
                SNMPDll.SNMPOIDType.INTEGER_T : SNMPDll.SNMPOIDType.GAUGE_T;
            SnmpSetParam.OIDs = OIDXNetNbLocalClipThreshold_s;
            SnmpSetParam.Value_s = _NbLocalClipThreshold_U32.ToString();
            SNMP_DATA SnmpRep_X1 = m_Snmp_O.SnmpSetRequest(SnmpSetParam);

            // The second write is sent even if the first failed, and Success requires both to
            // report NoError.
            SnmpSetParam.OIDs = OIDStrRemaincapWarning_s;
            SnmpSetParam.Value_s = _RemCapTresholdInPercentage_U32.ToString();
            SNMP_DATA SnmpRep_X2 = m_Snmp_O.SnmpSetRequest(SnmpSetParam);

            return SnmpRep_X1.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError &&
                SnmpRep_X2.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError
                ? HostErrorStatus.Success : HostErrorStatus.SnmpError;
        }

        /// <summary>
        /// Only starts the extraction; callers then poll LogExtractionFinished until it reports
        /// that the extraction is finished.
        /// </summary>
        public HostErrorStatus StartLogExtraction(Hashtable _htParams)
        {
            // Send the command to start extraction
            m_Snmp_O.ToLogFile("Extract Logs");
            var Resp = setAdminState(_htParams, AdminState.ExtractLog);
            if (Resp.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;
            return HostErrorStatus.Success;
        }

        public HostErrorStatus LogExtractionFinished(Hashtable _htParams, ref bool _Finished_b)
        {
            // Get the current state. Look to see if it is ready
            SNMP_GET_PARAM SnmpReq_X;
            SnmpReq_X.Operation_e = SnmpOperation.GetValues;
            SnmpReq_X.htPollParams = _htParams;
            SnmpReq_X.pOIDs = new string[] { OIDAsLogExtractionState_s };

            SNMP_DATA pValues_X = m_Snmp_O.SnmpGetRequest(SnmpReq_X);
            if (pValues_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;

            // Reads only reply entry 1, parses its value as an unsigned integer and casts it to
            // LogExtractionState. A non-numeric value makes uint.Parse throw.
            var State = (LogExtractionState) uint.Parse(((SNMPDll.CSnmpData)((Hashtable)pValues_X.htResults[1])["value"]).ToString());
            _Finished_b = State == LogExtractionState.Ready;

            return HostErrorStatus.Success;
        }

        public HostErrorStatus Reboot(Hashtable _htParams)
        {
            m_Snmp_O.ToLogFile("Reboot");
            var Resp = setAdminState(_htParams, AdminState.Reboot);
            if (Resp.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;
            return HostErrorStatus.Success;
        }

        public HostErrorStatus GetHddFreeKBytes(Hashtable _htParams, int DiskNumber, /* OUT */ ref uint _HddFreeKBytes_U32)
        {
            uint Major_U32, Minor_U32;
            CUtility.S_ParseVersion(mAgentSoftRev_s, out Major_U32, out Minor_U32);

            m_Snmp_O.ToLogFile("Get Hdd free kbytes");
            SNMP_GET_PARAM SnmpReq_X;
            SnmpReq_X.Operation_e = SnmpOperation.GetValues;
            SnmpReq_X.htPollParams = _htParams;
            // Agents at 2.30 or later are asked for the UCD disk-available entry for the given
            // disk. Older agents support only disk 1 through the other OID, and any other disk
            // returns BadArgument without a request.
            if(Major_U32 == 2 && Minor_U32 >= 30) // Use Disk number with UCD-MIB
            {
                 SnmpReq_X.pOIDs = new string[] { (S_OIDUcdMtpcDiskAvail + DiskNumber) };
            }
            else if (DiskNumber == 1)
            {
                SnmpReq_X.pOIDs = new string[] { S_OIDxtsMtpcHddFreeKBytes };                
            }
            else
            {
                return HostErrorStatus.BadArgument;
            }
            
            SNMP_DATA pValues_X = m_Snmp_O.SnmpGetRequest(SnmpReq_X);
            // Use xtsxmtpc if ucd is not supported
            if (pValues_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.InvalidOID)
            {
                // Retried once with the other OID only when the agent reports InvalidOID. Other
                // errors fall through to the check below.
                SnmpReq_X.pOIDs = new string[] { S_OIDxtsMtpcHddFreeKBytes };
                pValues_X = m_Snmp_O.SnmpGetRequest(SnmpReq_X);
            }

            if (pValues_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;

            var Value = ((SNMPDll.CSnmpData)((Hashtable)pValues_X.htResults[1])["value"]).ToString();
            // A reply that is not a valid unsigned integer makes uint.Parse throw, and the out
            // value is left unchanged.
            _HddFreeKBytes_U32 = uint.Parse(Value);

            return HostErrorStatus.Success;
        }

        public HostErrorStatus Halt(Hashtable _htParams)
        {
            m_Snmp_O.ToLogFile("Halt");
            var Resp = setAdminState(_htParams, AdminState.Halt);
            if (Resp.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                return HostErrorStatus.SnmpError;
            return HostErrorStatus.Success;
        }

        #endregion

        /// <summary>
        /// Writes the numeric value of the AdminState enum as a GAUGE to the admin-state OID chosen
        /// by IsLatestMib. The caller checks the returned error status.
        /// </summary>
        private SNMP_DATA setAdminState(Hashtable _htParams, AdminState _AdminState_e)
        {
            SNMP_SET_PARAM SnmpSetParam;

            SnmpSetParam.htPollParams = _htParams;            
            SnmpSetParam.OIDs = OIDAsAdminState_s;
            SnmpSetParam.Type_e = SNMPDll.SNMPOIDType.GAUGE_T;
            SnmpSetParam.Value_s = ((uint)_AdminState_e).ToString();
            return m_Snmp_O.SnmpSetRequest(SnmpSetParam);
        }
        #endregion

        /// <summary>
        /// Write-only property. Assigning the same string again does not raise the version-changed
        /// event.
        /// </summary>
        public string AgentSoftRev_s
        {
            set
            {
                if (mAgentSoftRev_s != value)
                {
                    mAgentSoftRev_s = value;
                    if (null != mAgentVersionChangedHandler)
                    {
                        mAgentVersionChangedHandler(mAgentSoftRev_s);
                    }
                }
            }
        }
    }
}
