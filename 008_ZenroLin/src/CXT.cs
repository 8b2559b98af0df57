/*
 * Monitors one server over SNMP and sends it commands, on top of the CHostBase polling framework.
 * Poll sends batches of GET requests chosen by polling-option bits, can ping two gigabit ports,
 * and returns one merged OID/value table. UpdateStatus then parses that table into the m_ fields,
 * turns them into named StateVariable entries and alert texts, and returns a global AlertState.
 * Many m_State…_e fields carry the previous cycle's state, so an alert is raised only when a
 * condition newly becomes NotOK. The command methods issue SET or GET requests for reboot,
 * maintenance, log extraction, trap targets, thresholds, codes and modules, and the properties
 * expose the cached results, some of them under the RWL reader lock.
 */
using System;
using SNMPDll;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;


namespace ZenroLin
{
    // XT & XL 2
    internal class CXT : CHostBase
    {
        // Constructeurs
        public CXT(string _IPAdress):base(_IPAdress, HostType.Server)
        {
            // Every cached value starts at an unknown, empty or zero value, so UpdateStatus can
            // run before any response has filled it. Because the m_State…_e fields also start
            // Unknown, a condition that is already NotOK on the first cycle counts as a change and
            // raises an alert.
            m_ServerType_e = ServerType.Unknown;
            m_ElState_U32 = 0;                                  // global ELEMENT state
            m_ElSn_s = "";
            m_ElSoftwareRev_s = "";
            // '??' is the placeholder that AgentSoftRev_X reports as Unknown, so both places must
            // use the same text.
            m_ElAgentSoftwareRev_s = "??";
            m_xtsAsRedundantPsu_U32 = 0;
            m_xtsChnVideoStandard_e = VideoStd.Unknown;
            m_TrapTargetSet_B = false;
            m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.Unknown;

            // The trap-target cache is sized from S_MaxTrapTarget_U32, which matches the ten
            // address OIDs and ten entry-state OIDs that UpdateTrapTarget requests.
            m_TrapTargetConfig_X = new TRAPTARGETCONFIG(S_MaxTrapTarget_U32);

            m_TresholdsConfigured_B = false;
            //
            m_SignalTable_X = new sIoSignalEntry[3];    // number of signal entry (LTC in & Genlock in)
            for (int i = 0; i < 3; i++)  // raz
            {
                // Old and current signal states both start Unknown. A first Detected reading
                // therefore raises no alert, while a first NotDetected reading does, because it
                // differs from Unknown.
                m_SignalTable_X[i].m_SignalAlias_s = "";
                m_SignalTable_X[i].m_SignalType_e = IoSignalType.IoSignalType_Unknown;
                m_SignalTable_X[i].m_SignalState_e = IoSignalState.Unknown;
                m_SignalTable_X[i].m_OldSignalState_e = IoSignalState.Unknown;
            }

            // Slot 0 holds the mask and gateway shown under the Mtpc keys, and slots 1 and 2 hold
            // the two gigabit ports that Poll pings. Until UpdateStatus stores real addresses, the
            // pings are given these empty strings.
            m_ConCfgTable_X = new sXtsConCfgEntry[3];
            for (int i = 0; i < 3; i++)  // raz
            {
                m_ConCfgTable_X[i].m_IpAddress_s = "";
            }

            // An empty name marks an unused module slot, and ModuleTable_O skips such slots.
            m_Modules_O = new MODULE[S_NbMaxModules];
            for (int i = 0; i < S_NbMaxModules; i++)  // raz
            {
                m_Modules_O[i].pName_c = "";
                m_Modules_O[i].pVersion_c = "";
            }

            m_xtsAvNbInChannel_U32 = 0;
            m_xtsAvNbOutChannel_U32 = 0;
            m_xtsAvNbAudioChannel_U32 = 0;
            m_3DMode_e = DualLink3DMode.Unknown;
            // There is one slot per S_RemCapacityRec1_s…6 key. UpdateStatus publishes all six on
            // every call, even while a slot is still zero.
            m_xtsChnRecTimeToDiskFullTable_U32 = new uint[6];
            for (int i = 0; i < 6; i++)
            {
                m_xtsChnRecTimeToDiskFullTable_U32[i] = 0;
            }
            //
            m_xtsXNetNumber_U32 = 0;
            m_xtsXNetType_U32 = 0;
            m_xtsXNetName_s = "";
            m_xtsXNetSpeed_U32 = 0;
            m_xtsXNetConState_U32 = 0;
            m_xtsXNetTrafficState_U32 = 0;
            m_xtsXNetDbState_U32 = 0;
            m_xtsXNetClipEdit_U32 = 0;
            //
            m_xtsXNetNbLocalClip_U32 = 0;
            m_xtsNbLocalClipState_e = NbLocalClipState.Unknown;
            m_xtsXNetNbNetClip_U32 = 0;
            //
            m_xtsStrType_U32 = 0;
            m_xtsStrNominalCap_U32 = 0;
            m_xtsStrRemainCap_U32 = 0;
            m_CapacityStatus_e = CapacityStatus.Unknown;
            m_xtsStrRedundantPsu_U32 = 0;
            m_xtsStrFans_U32 = 0;
            m_xtsThermal_U32 = 0;
            //
            m_xtsStrDiskTable_X = new sDisk[15];
            // UpdateStatus reads these fifteen disk slots as three groups of five. A temperature
            // of -1 fails every band test there (> 0, >= 50, >= 55), so a disk's temperature state
            // stays Unknown until a real reading arrives.
            for (int i = 0; i < 15; i++)
            {
                m_xtsStrDiskTable_X[i].m_Capacity_U32 = 0;
                m_xtsStrDiskTable_X[i].m_Status_U32 = 0;
                m_xtsStrDiskTable_X[i].pModel_c = "Unknown";
                m_xtsStrDiskTable_X[i].pRevLevel_c = "Unknown";
                m_xtsStrDiskTable_X[i].pSN_c = "Unknown";
                m_xtsStrDiskTable_X[i].m_Temperature_i = -1;
            }

            //
            m_xtsStrRaid_X = new sRaid[CHost.S_nbMaxRaid];
            m_RaidRwErrors_X = new RAID_RW_ERROR[CHost.S_nbMaxRaid];
            // Rebuild starts at 100, so no raid is shown as rebuilding before the agent reports a
            // value. The saved failure counts start at 0, so any nonzero failure count in the
            // first poll raises an alert.
            for (int i = 0; i < CHost.S_nbMaxRaid; i++)
            {
                m_xtsStrRaid_X[i].m_Rebuild_U32 = 100;      // in %
                m_xtsStrRaid_X[i].m_ReadRetry_U32 = 0;
                m_xtsStrRaid_X[i].m_WriteRetry_U32 = 0;
                m_RaidRwErrors_X[i].m_ReadFailed_U32 = 0;
                m_RaidRwErrors_X[i].m_WriteFailed_U32 = 0;
            }

            //
            m_xtsConTable_X = new sController[CHost.S_nbMaxController];
            // Holds the last seen state per controller port. Only ports with a known controller
            // type update it, and a change to Disconnected compared with it raises the controller
            // alert.
            m_pOldControllerState_e = new ControllerState[CHost.S_nbMaxController];
            for (int i = 0; i < CHost.S_nbMaxController; i++)  // raz
            {
                m_xtsConTable_X[i].m_Type_e = ControllerType.Unknown;
                m_xtsConTable_X[i].m_State_e = ControllerState.Unknown;

                // init
                m_pOldControllerState_e[i] = ControllerState.Unknown;
            }

            //
            m_StateElState_e = AlertState.Unknown;
            m_StatePSU_e = AlertState.Unknown;
            m_StateSDTIConnection_e = AlertState.Unknown;
            m_StateSDTITraffic_e = AlertState.Unknown;
            m_StateNetDB_e = AlertState.Unknown;
            // Holds the per-disk alert state from the previous cycle. It is compared with the new
            // state to raise a disk alert only when that state changes.
            m_StateDisk_e = new AlertState[15];
            for (int i = 0; i < 15; i++)
            {
                m_StateDisk_e[i] = AlertState.Unknown;
            }
            m_StateNbClip_e = AlertState.Unknown;
            m_StateRemCap_e = AlertState.Unknown;
            // UpdateStatus clears and refills these three tables on every call. The table
            // properties hand them out as they are.
            m_htDisks = new Hashtable();
            m_htRaids = new Hashtable();
            m_htControllers = new Hashtable();
            //
            m_gbe1IPStatus_e = IPStatus.Unknown;
            m_gbe2IPStatus_e = IPStatus.Unknown;
            m_GgbPort1_e = AlertState.Unknown;
            m_GgbPort2_e = AlertState.Unknown;
            m_StatePSUHDX_e = AlertState.Unknown;
            m_StateFanHDX_e = AlertState.Unknown;
            m_StateThermal_e = AlertState.Unknown;

            // 
            m_pCode_X = new CODE[(int)S_MaxCode_U32];
            for (int i = 0; i < 15; i++)  // raz
            {
                m_pCode_X[i].pName_c = "";
                m_pCode_X[i].Number_i = 0;
            }
        }

        #region Poll
        /// <summary>
        /// Builds the result from up to six GET batches, chosen by the option bits.
        /// POLLING_SERVER_STATUS sends four status batches (element MIB, then three more groups)
        /// and POLLING_SERVER_CONFIG sends two configuration batches. Each batch that succeeds is
        /// merged into one table, and a failing batch does not stop the others. The error status
        /// returned is that of the last failing batch, so a later success never clears an earlier
        /// error.
        /// </summary>
        protected override SNMP_DATA Poll(Hashtable _htParams, ushort _PollingOptions_U16)
        {
            //---------------------------------------
            // 2. Get Server Element MIB
            //---------------------------------------
            SNMP_GET_PARAM SnmpParam_X;
            // The same parameter struct is reused for every batch; only pOIDs changes between
            // them.
            SnmpParam_X.Operation_e = SnmpOperation.GetValues;
            SnmpParam_X.htPollParams = _htParams;

            SNMP_DATA Result_X;
            Result_X = new SNMP_DATA();
            Result_X.ErrorStatus_X.m_SnmpErrorType_e = SnmpErrorType.NoError;
            Result_X.htResults = new Hashtable();

            // remove Adapter specifics bits
            ushort PollingOption_U16 = (ushort)(_PollingOptions_U16 & ~(Constants.POLLING_SERVER));

            // If neither the status bit nor the config bit is set, no request is sent and an empty
            // table with NoError is returned.
            if ((PollingOption_U16 & Constants.POLLING_SERVER_STATUS) > 0)
            {
                ToLogFile("Get Server Status");
                // a. Get element status
                for (int i = 0; i < 4; i++)
                {

                    // The case order fixes the batch order. The element MIB goes first, and it is
                    // the only batch whose InvalidOID error leads to the fallback request below.
                    switch (i)
                    {
                        case 0:
                            {
                                SnmpParam_X.pOIDs = S_pOIDElementMib_s;
                                break;
                            }
                        case 1:
                            {
                                SnmpParam_X.pOIDs = S_pOIDXTMIB0_s;
                                break;
                            }
                        case 2:
                            {
                                SnmpParam_X.pOIDs = S_pOIDXTMIB1_s;
                                break;
                            }
                        default:
                            {
                                SnmpParam_X.pOIDs = S_pOIDXTMIB2_s;
                                break;
                            }

                    }

                    // snmpget
                    SNMP_DATA SnmpData_X;
                    SnmpData_X = this.SnmpGetRequest(SnmpParam_X);

                    if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                    {
                        this.MergeHt(Result_X.htResults, SnmpData_X.htResults);
                    }
                    else
                    {
                        // The error is recorded, but the loop carries on, so the remaining batches
                        // are still tried.
                        Result_X.ErrorStatus_X = SnmpData_X.ErrorStatus_X;

                        if ((SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.InvalidOID) &&
                             (i == 0))
                        {
                            // machine is powered off
                            SnmpParam_X.pOIDs = new string[3];
                            // Only the three standard system OIDs are requested, so the host can
                            // still get a name and description. The retry's own error status is
                            // not checked, and whatever it returns is merged. The next iteration
                            // replaces pOIDs again in the switch.
                            SnmpParam_X.pOIDs[0] = S_OIDSysName;
                            SnmpParam_X.pOIDs[1] = S_OIDSysContact;
                            SnmpParam_X.pOIDs[2] = S_OIDSysdescr;

                            // rtry
                            SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
                            MergeHt(Result_X.htResults, SnmpData_X.htResults);
                        }
                    }
                }

                // ICMP polling
                if ((bool)_htParams[AppSettings.Key_ICMPPollingEnabled_s])
                {
                    // Ports 1 and 2 use the addresses that an earlier UpdateStatus stored in
                    // m_ConCfgTable_X. The enable flag and the timeout are unboxed from the
                    // parameter table, so the table must hold a bool and a UInt32 under those
                    // keys, or the casts throw.
                    m_gbe1IPStatus_e = CUtility.S_ICMPPing(m_ConCfgTable_X[1].m_IpAddress_s,
                                    (UInt32)_htParams[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
                    m_gbe2IPStatus_e = CUtility.S_ICMPPing(m_ConCfgTable_X[2].m_IpAddress_s,
                                    (UInt32)_htParams[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]);
                }
                else
                {
                    // No ping was sent: Unknown, which UpdateStatus counts as reachable, so with
                    // ICMP polling off no port is marked NotOK.
                    m_gbe1IPStatus_e = m_gbe2IPStatus_e = IPStatus.Unknown;
                }
            }

            // The configuration batches carry disk models, revisions, serial numbers and
            // capacities, plus some network and channel values. They go into the same result table
            // as the status batches.
            if ((PollingOption_U16 & Constants.POLLING_SERVER_CONFIG) > 0)
            {
                ToLogFile("Get Server Config");
                // Configuration (network, channels & capacity)
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                        SnmpParam_X.pOIDs = S_pOIDXTMIB3_s;
                    else
                        SnmpParam_X.pOIDs = S_pOIDXTMIB4_s;

                    // snmpget
                    SNMP_DATA SnmpData_X;
                    SnmpData_X = this.SnmpGetRequest(SnmpParam_X);

                    // check response (= false -> can't exit because hashtable is needed by update function)
                    if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                        MergeHt(Result_X.htResults, SnmpData_X.htResults);
                    else
                        Result_X.ErrorStatus_X = SnmpData_X.ErrorStatus_X;
                }
            }

            return Result_X;
        }

        /// <summary>
        /// Works in two passes. First it walks the poll results and stores each value in the field
        /// its OID names, so any value missing from this response keeps its cached value. Then it
        /// derives one StateVariable per shown item into _StateVariables_O from the cached fields.
        /// It appends alert texts to _Alerts_O for conditions that newly turned NotOK, and returns
        /// NotOK if any monitored condition is NotOK.
        /// </summary>
        protected override AlertState UpdateStatus(Hashtable _htParams,
                                                   Hashtable _htPollResults_O,
                                                   ArrayList _Alerts_O,
                                                   Hashtable _StateVariables_O)
        {
            // READ POLLING RESULTS & FILL HOST STRUCTURE
            int Index_n = 1;
            // Results are read by consecutive integer keys starting at 1, so the walk stops at the
            // first missing key and a gap hides every later result. Each entry is itself a
            // Hashtable with 'oid' and 'value' strings.
            while (_htPollResults_O.Contains(Index_n))
            {
                string ValueString_s = (string)((Hashtable)_htPollResults_O[Index_n])["value"];

                string Oid_s = (string)((Hashtable)_htPollResults_O[Index_n])["oid"];

                uint Index_elt_U32;

                // Element: DISPLAY STATUS
                if (Oid_s.Equals(S_OIDSysName))
                {
                    // Scalar OIDs are matched with Equals and table columns with StartsWith. Each
                    // column prefix ends with a dot, so it cannot match a neighbouring column
                    // whose number only begins with the same digits. GetArrayIndexFromOID turns
                    // the row number after the prefix into an array slot.
                    m_SysName_s = CUtility.S_strCheck(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDSysContact))
                {
                    m_SysContact_s = CUtility.S_strCheck(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDSysdescr))
                {
                    m_SysDescr_s = CUtility.S_strCheck(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDElType))
                {
                    // UInt32.Parse throws on a non-numeric value, and nothing in this method
                    // catches it, so one malformed numeric value ends the whole update with an
                    // exception.
                    m_ServerType_e = (ServerType)UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDElState))
                {
                    m_ElState_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDElSn))
                {
                    m_ElSn_s = ValueString_s;
                    // All trailing NUL characters are removed, e.g. 'AB12\0\0' becomes 'AB12'.
                    if (m_ElSn_s.EndsWith("\0"))
                    {
                        m_ElSn_s = m_ElSn_s.TrimEnd(new Char[] { '\0' });
                    }
                }
                else if (Oid_s.Equals(S_OIDElSoftwareRev))
                {
                    m_ElSoftwareRev_s = CUtility.S_strCheck(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDAgentSoftRevision))
                {
                    m_ElAgentSoftwareRev_s = CUtility.S_strCheck(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDIoSignalAlias))
                {
                    // The slot is the OID row minus one. Only slots 0 to 2 fit the signal table,
                    // and any other row is dropped silently.
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 3)
                    {
                        //
                        m_SignalTable_X[Index_elt_U32].m_SignalAlias_s = CUtility.S_strCheck(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDIoSignalType))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 3)
                    {
                        //
                        m_SignalTable_X[Index_elt_U32].m_SignalType_e = (IoSignalType)UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDIoSignalState))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 3)
                    {
                        //
                        m_SignalTable_X[Index_elt_U32].m_SignalState_e = (IoSignalState)UInt32.Parse(ValueString_s);
                    }
                }

                // TP MIB 1
                else if (Oid_s.Equals(S_OIDAsRedundantPsu))
                {
                    m_xtsAsRedundantPsu_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDConIpAddress))
                {
                    // Poll only asks for the addresses in rows 2 and 3. Slot 0's address therefore
                    // stays empty, while its mask and gateway are filled.
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 3)
                    {
                        //
                        m_ConCfgTable_X[Index_elt_U32].m_IpAddress_s = ValueString_s;
                    }
                }
                else if (Oid_s.StartsWith(S_OIDConIpMask))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 3)
                    {
                        //
                        m_ConCfgTable_X[Index_elt_U32].m_IpMask = ValueString_s;
                    }
                }
                else if (Oid_s.StartsWith(S_OIDConDefGateway))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 3)
                    {
                        //
                        m_ConCfgTable_X[Index_elt_U32].m_DefGateway_s = ValueString_s;
                    }
                }
                else if (Oid_s.StartsWith(S_OIDConController))
                {
                    // Controller rows are bounded by CHost.S_nbMaxController, the same count used
                    // to size m_xtsConTable_X and m_pOldControllerState_e.
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxController)
                    {
                        //
                        m_xtsConTable_X[Index_elt_U32].m_Type_e = (ControllerType)UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDConState))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxController)
                    {
                        //
                        m_xtsConTable_X[Index_elt_U32].m_State_e = (ControllerState)UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDChnCompBitRate))
                {
                    // Only channel 1 of the per-channel columns is requested, so these single
                    // fields hold channel 1's values. Because StartsWith accepts any row, a reply
                    // for another channel would overwrite them.
                    m_xtsChnCompBitRate_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDChnCodecFormat))
                {
                    m_xtsChnCodecFormat_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDAvNbInChannel))
                {
                    m_xtsAvNbInChannel_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDAvNbOutChannel))
                {
                    m_xtsAvNbOutChannel_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDAvNbAudioChannel))
                {
                    m_xtsAvNbAudioChannel_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDAv3DMode))
                {
                    m_3DMode_e = (DualLink3DMode)UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDChnVideoStandard))
                {
                    m_xtsChnVideoStandard_e = (VideoStd)UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDChnScanLines))
                {
                    m_xtsChnScanLines_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDChnScanMode))
                {
                    m_xtsChnScanMode_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDChnRecTimeToDiskFull))
                {
                    // Rows 1 to 6 fill recording slots 0 to 5.
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < 6)
                    {
                        m_xtsChnRecTimeToDiskFullTable_U32[Index_elt_U32] = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.Equals(S_OIDXNetName))
                {
                    m_xtsXNetName_s = CUtility.S_strCheck(ValueString_s);
                    // A non-empty network name replaces the name read from the standard system
                    // OID, so the host-name state variable shows it.
                    if (m_xtsXNetName_s != "")
                        m_SysName_s = m_xtsXNetName_s;
                }
                else if (Oid_s.Equals(S_OIDXNeNumber))
                {
                    m_xtsXNetNumber_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetSpeed))
                {
                    m_xtsXNetSpeed_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetType))
                {
                    m_xtsXNetType_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetClipEdit))
                {
                    m_xtsXNetClipEdit_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetNbLocalClip))
                {
                    m_xtsXNetNbLocalClip_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetNbLocalClipState))
                {
                    m_xtsNbLocalClipState_e = (NbLocalClipState)UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetNbNetClip))
                {
                    m_xtsXNetNbNetClip_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetDbState))
                {
                    m_xtsXNetDbState_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetConState))
                {
                    m_xtsXNetConState_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetTrafficState))
                {
                    m_xtsXNetTrafficState_U32 = UInt32.Parse(ValueString_s);
                }
                // TP MIB 2
                else if (Oid_s.Equals(S_OIDStrType))
                {
                    m_xtsStrType_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDStrNominalcap))
                {
                    m_xtsStrNominalCap_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDStrRemaincap))
                {
                    m_xtsStrRemainCap_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDStrCapStatus))
                {
                    m_CapacityStatus_e = (CapacityStatus)UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDStrRedundantPsu))
                {
                    m_xtsStrRedundantPsu_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDStrFans))
                {
                    m_xtsStrFans_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDStrThermal))
                {
                    m_xtsThermal_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDStrDskCapacity))
                {
                    // A disk row is stored only when its slot is below CHost.S_nbMaxDisk.
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxDisk)
                    {
                        m_xtsStrDiskTable_X[Index_elt_U32].m_Capacity_U32 = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrDskState))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxDisk)
                    {
                        m_xtsStrDiskTable_X[Index_elt_U32].m_Status_U32 = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrDskTemperature))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxDisk)
                    {
                        // Temperature is parsed as a signed Int32, unlike the other disk values,
                        // so negative readings are kept.
                        m_xtsStrDiskTable_X[Index_elt_U32].m_Temperature_i = Int32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrDskSN))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxDisk)
                    {
                        m_xtsStrDiskTable_X[Index_elt_U32].pSN_c = CUtility.S_strCheck(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrDskModel))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxDisk)
                    {
                        m_xtsStrDiskTable_X[Index_elt_U32].pModel_c = CUtility.S_strCheck(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrDskRevLevel))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxDisk)
                    {
                        m_xtsStrDiskTable_X[Index_elt_U32].pRevLevel_c = CUtility.S_strCheck(ValueString_s);
                    }
                }
                //
                else if (Oid_s.StartsWith(S_OIDStrRaidRebuild))
                {
                    // Raid rows are bounded by CHost.S_nbMaxRaid, the same count that sizes
                    // m_xtsStrRaid_X and m_RaidRwErrors_X.
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxRaid)
                    {
                        m_xtsStrRaid_X[Index_elt_U32].m_Rebuild_U32 = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrRaidReadRetry))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxRaid)
                    {
                        m_xtsStrRaid_X[Index_elt_U32].m_ReadRetry_U32 = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrRaidReadFailed))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxRaid)
                    {
                        m_xtsStrRaid_X[Index_elt_U32].m_ReadFailed_U32 = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrRaidWriteRetry))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxRaid)
                    {
                        m_xtsStrRaid_X[Index_elt_U32].m_WriteRetry_U32 = UInt32.Parse(ValueString_s);
                    }
                }
                else if (Oid_s.StartsWith(S_OIDStrRaidWriteFailed))
                {
                    Index_elt_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_elt_U32 < CHost.S_nbMaxRaid)
                    {
                        m_xtsStrRaid_X[Index_elt_U32].m_WriteFailed_U32 = UInt32.Parse(ValueString_s);
                    }
                }

                Index_n++;
            }

            //
            // CHECK ALARMS &  UPDATE MONITORING STATE VARIABLES
            //

            // EL SERVER
            _StateVariables_O.Add(CHost.S_HostIPAddress_s, new StateVariable(GetIPAdress(), AlertState.Property));
            // From here on every entry is added with Hashtable.Add, which throws ArgumentException
            // for a key already present. The caller must therefore pass a table holding none of
            // these keys, and two signal slots reporting the same type would collide.
            _StateVariables_O.Add(CHost.S_HostName_s, new StateVariable(m_SysName_s, AlertState.Property));
            String Type_s = "";
            // Any server type other than the four listed, including the initial
            // ServerType.Unknown, is shown as 'Unknown'.
            switch (m_ServerType_e)
            {
                case ServerType.XT2_4U:
                    {
                        Type_s = "XT[2] 4U";
                        break;
                    }
                case ServerType.XT2_6U:
                    {
                        Type_s = "XT[2] 6U";
                        break;
                    }
                case ServerType.XL2_6U:
                    {
                        Type_s = "XL[2] 6U";
                        break;
                    }
                case ServerType.XS_5U:
                    {
                        Type_s = "XS 5U";
                        break;
                    }
                default:
                    {
                        Type_s = "Unknown";
                        break;
                    }
            }
            _StateVariables_O.Add(CHost.S_HostType, new StateVariable(Type_s, AlertState.Property));

            // element state (use element state from TP MIB)
            AlertState OldState_e = m_StateElState_e;
            // The raw element state is cast to OperationalState. Only Running counts as OK, and
            // every other value counts as NotOK. The alert text tells Faulty apart from the other
            // non-running states.
            OperationalState ElementState_e = (OperationalState)m_ElState_U32;
            m_StateElState_e = (ElementState_e == OperationalState.Running) ? AlertState.OK : AlertState.NotOK;
            String ElementState_s = ElementState_e.ToString();
            _StateVariables_O.Add(CHost.S_HostOperationalState_s, new StateVariable(ElementState_s, m_StateElState_e));
            // Every alert in this method follows one rule: it is raised only when the state
            // differs from the previous cycle's and is now NotOK. So OK→NotOK alerts once,
            // NotOK→NotOK stays silent, and Warning→NotOK alerts again.
            if ((m_StateElState_e != OldState_e) && (m_StateElState_e == AlertState.NotOK))
            {
                if (ElementState_e == OperationalState.Faulty)
                {
                    _Alerts_O.Add("Status: faulty");
                }
                else
                {
                    _Alerts_O.Add("Status: not running");
                }
            }
            _StateVariables_O.Add(CHost.S_HostSerialNumber_s, new StateVariable(m_ElSn_s, AlertState.Property));
            _StateVariables_O.Add(CHost.S_HostSoftwareRev_s, new StateVariable(m_ElSoftwareRev_s, AlertState.Property));
            _StateVariables_O.Add(CHost.S_HostAgentSoftwareRev_s, new StateVariable(m_ElAgentSoftwareRev_s, AlertState.Property));

            // IO SIGNAL
            AlertState[] SignalState_e = new AlertState[2];
            // Only the first two signal slots are evaluated. SignalState_e keeps both results for
            // the global check at the end of the method.
            for (int i = 0; i < 2; i++)
            {
                switch (m_SignalTable_X[i].m_SignalState_e)
                {
                    case IoSignalState.Unknown:
                        SignalState_e[i] = AlertState.Unknown;
                        break;
                    case IoSignalState.Detected:
                        SignalState_e[i] = AlertState.OK;
                        break;
                    case IoSignalState.NotDetected:
                    default:
                        SignalState_e[i] = AlertState.NotOK;
                        break;
                }

                String Key_s = "";
                // The state-variable key comes from the reported signal type. A slot of unknown
                // type gets no state variable and no alert, but its old state is still updated
                // below, so a type reported later does not replay an earlier change.
                switch (m_SignalTable_X[i].m_SignalType_e)
                {
                    case IoSignalType.IoSignalType_LtcIn:
                        Key_s = CHost.S_SrvAnalogLTC_s;
                        break;
                    case IoSignalType.IoSignalType_ReferenceIn:
                        Key_s = CHost.S_SrvGenlock_s;
                        break;
                    default:
                        break;
                }

                if (Key_s != "")
                {
                    _StateVariables_O.Add(Key_s, new StateVariable(m_SignalTable_X[i].m_SignalState_e.ToString(), SignalState_e[i]));

                    // check alarm
                    if ((m_SignalTable_X[i].m_SignalState_e != m_SignalTable_X[i].m_OldSignalState_e) &&
                        (SignalState_e[i] == AlertState.NotOK))
                    {
                        // The alert text is the signal's alias followed by the enum name of its
                        // new state.
                        _Alerts_O.Add(m_SignalTable_X[i].m_SignalAlias_s + " " +
                                         m_SignalTable_X[i].m_SignalState_e.ToString());
                    }
                }

                m_SignalTable_X[i].m_OldSignalState_e = m_SignalTable_X[i].m_SignalState_e;
            }

            // PSU (TP MIB)
            AlertState OldStatePSU_e = m_StatePSU_e;
            String PSU_s = "Unknown";
            m_StatePSU_e = AlertState.Unknown;
            // Maps the raw PSU value: 3 is OK, and 4 and 5 are NotOK and name the failing supply.
            // Value 2 shows 'OK' while the state stays Unknown, and any other value shows
            // 'Unknown'.
            switch (m_xtsAsRedundantPsu_U32)
            {
                case 2:
                    m_StatePSU_e = AlertState.Unknown;
                    PSU_s = "OK";
                    break;
                case 3:
                    m_StatePSU_e = AlertState.OK;
                    PSU_s = "OK";
                    break;
                case 4:
                    m_StatePSU_e = AlertState.NotOK;
                    PSU_s = "!PSU1";
                    break;
                case 5:
                    m_StatePSU_e = AlertState.NotOK;
                    PSU_s = "!PSU2";
                    break;
            }
            _StateVariables_O.Add(CHost.S_SrvPSU_s, new StateVariable(PSU_s, m_StatePSU_e));
            if ((m_StatePSU_e != OldStatePSU_e) && (m_StatePSU_e == AlertState.NotOK))
            {
                _Alerts_O.Add(PSU_s);
            }

            //
            _StateVariables_O.Add(CHost.S_IPMaskMtpc_s, new StateVariable(m_ConCfgTable_X[0].m_IpMask, AlertState.Property));
            _StateVariables_O.Add(CHost.S_DefaultGatewayMtpc_s, new StateVariable(m_ConCfgTable_X[0].m_DefGateway_s, AlertState.Property));

            // eth1
            AlertState OldGgbPort1_e = m_GgbPort1_e;
            // Success, BadDestination and IPStatus.Unknown (also when ICMP is disabled) count as
            // reachable and give 0, which is taken as the OK AlertState. Every other status gives
            // 1, which is taken as NotOK. The cast relies on those numeric values of AlertState.
            m_GgbPort1_e = (AlertState)((m_gbe1IPStatus_e == IPStatus.Success) ||
                                        (m_gbe1IPStatus_e == IPStatus.BadDestination) ||
                                        (m_gbe1IPStatus_e == IPStatus.Unknown) ? 0 : 1);

            if ((m_GgbPort1_e != OldGgbPort1_e) && (m_GgbPort1_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Gigabit port #" + 1 + ": no response to ICMP polling");
            }

            //
            _StateVariables_O.Add(CHost.S_GgbPort1_s, new StateVariable(m_ConCfgTable_X[1].m_IpAddress_s, m_GgbPort1_e));
            _StateVariables_O.Add(CHost.S_GgbIpMask1_s, new StateVariable(m_ConCfgTable_X[1].m_IpMask, AlertState.Property));
            _StateVariables_O.Add(CHost.S_GgbDefaultGateway1_s, new StateVariable(m_ConCfgTable_X[1].m_DefGateway_s, AlertState.Property));

            // eth2
            AlertState OldGgbPort2_e = m_GgbPort2_e;
            // Port 2 uses the same reachability rule as port 1, and its alert text carries its own
            // number.
            m_GgbPort2_e = (AlertState)((m_gbe2IPStatus_e == IPStatus.Success) ||
                                        (m_gbe2IPStatus_e == IPStatus.BadDestination) ||
                                        (m_gbe2IPStatus_e == IPStatus.Unknown) ? 0 : 1);
            if ((m_GgbPort2_e != OldGgbPort2_e) && (m_GgbPort2_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Gigabit port #" + 2 + ": no response to ICMP polling");
            }

            _StateVariables_O.Add(CHost.S_GgbPort2_s, new StateVariable(m_ConCfgTable_X[2].m_IpAddress_s, m_GgbPort2_e));
            _StateVariables_O.Add(CHost.S_GgbIpMask2_s, new StateVariable(m_ConCfgTable_X[2].m_IpMask, AlertState.Property));
            _StateVariables_O.Add(CHost.S_GgbDefaultGateway2_s, new StateVariable(m_ConCfgTable_X[2].m_DefGateway_s, AlertState.Property));

            // controllers
            String ControllerState_s = "";
            AlertState ControllerState_e = AlertState.OK;
            // The table is cleared before the loop, so it lists only the ports that have a known
            // controller in this cycle.
            m_htControllers.Clear();

            // Builds one CONTROLLER per port. Ports of type Unknown or NoController are shown with
            // an Unknown alert state, are not stored in m_htControllers, and do not update
            // m_pOldControllerState_e. Every port still gets a state variable keyed by
            // S_GetPortRS422ID.
            for (int i = 0; i < CHost.S_nbMaxController; i++)
            {
                ControllerType ControllerType_e = m_xtsConTable_X[i].m_Type_e;
                ControllerState Controllerm_State_e = m_xtsConTable_X[i].m_State_e;
                CONTROLLER Controller_X;
                Controller_X.pName_c = ControllerType_e.ToString();
                Controller_X.pState_c = Controllerm_State_e.ToString();
                String ControllerType_s = ControllerType_e.ToString();
                if ((ControllerType_e == ControllerType.Unknown) ||
                    (ControllerType_e == ControllerType.NoController))
                {
                    Controller_X.ControllerAlertState_e = AlertState.Unknown;
                }
                else
                {
                    Controller_X.ControllerAlertState_e =
                                            ((Controllerm_State_e == ControllerState.Disconnected) ? AlertState.NotOK : AlertState.OK);
                    m_htControllers.Add(i, Controller_X);

                    // update controller state
                    if (Controllerm_State_e == ControllerState.Disconnected)
                    {
                        // The summary lists every disconnected controller type. The first one is
                        // added bare because ControllerState_e is still OK, and later ones follow
                        // a comma. ' Disconnected' is appended after the loop, so ports of types
                        // T1 and T2 give 'T1, T2 Disconnected'.
                        ControllerState_s += ((ControllerState_e == AlertState.OK) ?
                                                    ControllerType_e.ToString() : ", " + ControllerType_e.ToString());
                        ControllerState_e = AlertState.NotOK;

                        String ControllerState_as = ControllerType_e.ToString() + " on " +
                                                    S_GetPortRS422ID(i) + " " + Controllerm_State_e.ToString();
                        // An alert is raised only when this port's state changed since the last
                        // cycle, so a port that stays disconnected alerts only once.
                        if (m_pOldControllerState_e[i] != Controllerm_State_e)
                        {
                            _Alerts_O.Add(ControllerState_as);
                        }
                    }

                    // keeps track of the state changes
                    m_pOldControllerState_e[i] = Controllerm_State_e;
                }
                _StateVariables_O.Add(S_GetPortRS422ID(i), new StateVariable(ControllerType_s, Controller_X.ControllerAlertState_e));
            }
            // If no controller is disconnected, the summary is simply 'OK'.
            if (ControllerState_e == AlertState.OK)
            {
                ControllerState_s = "OK";
            }
            else if (ControllerState_e == AlertState.NotOK)
            {
                ControllerState_s += " " + ControllerState.Disconnected.ToString();
            }
            _StateVariables_O.Add(CHost.S_ConController_s, new StateVariable(ControllerState_s, ControllerState_e));

            //
            _StateVariables_O.Add(CHost.S_CompBitRate_s, new StateVariable(m_xtsChnCompBitRate_U32.ToString() + " Mbps", AlertState.Property));
            CodecType CodecFormat_e = CodecType.Unknown;
            // A codec value of zero is shown as the enum's Unknown rather than cast; the network
            // type and storage type below are handled the same way.
            if (m_xtsChnCodecFormat_U32 > 0)
            {
                CodecFormat_e = (CodecType)m_xtsChnCodecFormat_U32;
            }
            _StateVariables_O.Add(CHost.S_CodecFormat_s, new StateVariable(CodecFormat_e.ToString(), AlertState.Property));
            if ((m_xtsAvNbInChannel_U32 > 0) || (m_xtsAvNbOutChannel_U32 > 0))
            {
                String VideoChannelConfig_s;
                // For example, 2 inputs and 4 outputs give '2in 4out'. The entry is added only
                // when at least one count is nonzero.
                VideoChannelConfig_s = m_xtsAvNbInChannel_U32 + "in " + m_xtsAvNbOutChannel_U32 + "out";
                _StateVariables_O.Add(CHost.S_VideoChannelConfig_s, new StateVariable(VideoChannelConfig_s, AlertState.Property));
            }

            if (m_xtsAvNbAudioChannel_U32 > 0)
            {
                _StateVariables_O.Add(CHost.S_AudioChannelConfig_s, new StateVariable(m_xtsAvNbAudioChannel_U32.ToString(), AlertState.Property));
            }

            // video standard
            String VideoStd_s = "Unknown";
            // The video standard is shown only when the scan lines are known and the scan mode is
            // 4 or 5. For example, 1080 lines, mode 5 and 3D on give '1080i ', then the standard's
            // enum name, then ' 3D'.
            if (m_xtsChnScanLines_U32 > 0)
            {
                // 4: progressive, 5: interlaced
                if ((m_xtsChnScanMode_U32 == 4) || (m_xtsChnScanMode_U32 == 5))
                {
                    VideoStd_s = m_xtsChnScanLines_U32.ToString();
                    if (m_xtsChnScanMode_U32 == 4)
                    { VideoStd_s += "p"; }
                    else
                    { VideoStd_s += "i"; }
                    //
                    VideoStd_s += " " + m_xtsChnVideoStandard_e.ToString();
                    if (m_3DMode_e == DualLink3DMode.On)
                    { VideoStd_s += " 3D"; }

                    _StateVariables_O.Add(CHost.S_VideoStandard_s, new StateVariable(VideoStd_s, AlertState.Property));
                }
            }

            // All six recording times are published with an OK state whatever their value.
            // s_ConvertCapacityToString does the formatting.
            for (int i = 0; i < 6; i++)
            {
                String RemainingTime_s = CHost.s_ConvertCapacityToString(m_xtsChnRecTimeToDiskFullTable_U32[i]);

                String RemainingTimeKey_s;
                switch (i)
                {
                    case 0:
                        RemainingTimeKey_s = CHost.S_RemCapacityRec1_s;
                        break;
                    case 1:
                        RemainingTimeKey_s = CHost.S_RemCapacityRec2_s;
                        break;
                    case 2:
                        RemainingTimeKey_s = CHost.S_RemCapacityRec3_s;
                        break;
                    case 3:
                        RemainingTimeKey_s = CHost.S_RemCapacityRec4_s;
                        break;
                    case 4:
                        RemainingTimeKey_s = CHost.S_RemCapacityRec5_s;
                        break;
                    default:
                        RemainingTimeKey_s = CHost.S_RemCapacityRec6_s;
                        break;
                }

                _StateVariables_O.Add(RemainingTimeKey_s, new StateVariable(RemainingTime_s, AlertState.OK));
            }


            // sdti network
            if (m_xtsXNetName_s != "")
            {
                _StateVariables_O.Add(CHost.S_SrvSDTINetName_s, new StateVariable(m_xtsXNetName_s, AlertState.Property));
            }
            //
            if (m_xtsXNetNumber_U32 > 0)
            {
                _StateVariables_O.Add(CHost.S_SrvSDTINetNumber_s, new StateVariable(m_xtsXNetNumber_U32.ToString(), AlertState.Property));
            }
            NetType Net_e = NetType.Unknown;
            if (m_xtsXNetType_U32 > 0)
            {
                Net_e = (NetType)m_xtsXNetType_U32;
            }
            _StateVariables_O.Add(CHost.S_SrvSDTIType_s, new StateVariable(Net_e.ToString(), AlertState.Property));
            //
            String ClipEditBy_s = "Unknown";
            // 2 means Yes, 3 means No, and anything else is Unknown.
            if (m_xtsXNetClipEdit_U32 == 2)
                ClipEditBy_s = "Yes";
            else if (m_xtsXNetClipEdit_U32 == 3)
                ClipEditBy_s = "No";
            _StateVariables_O.Add(CHost.S_SDTIClipEditByNetwork_s, new StateVariable(ClipEditBy_s, AlertState.Property));

            AlertState OldStateNbClip_e = m_StateNbClip_e;
            m_StateNbClip_e = AlertState.OK;
            // Both AboveThreshold and Full count as NotOK. SetLocalClipThreshold writes the
            // threshold to the agent.
            if ((m_xtsNbLocalClipState_e == NbLocalClipState.AboveThreshold) || (m_xtsNbLocalClipState_e == NbLocalClipState.Full))
                m_StateNbClip_e = AlertState.NotOK;
            _StateVariables_O.Add(CHost.S_LocalClips_s, new StateVariable(m_xtsXNetNbLocalClip_U32.ToString(), m_StateNbClip_e));
            if ((m_StateNbClip_e != OldStateNbClip_e) && (m_StateNbClip_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Number of local clip: " + m_xtsXNetNbLocalClip_U32 + " above threshold!");
            }

            _StateVariables_O.Add(CHost.S_SrvSDTINbNetClips_s, new StateVariable(m_xtsXNetNbNetClip_U32.ToString(), AlertState.Property));

            //
            String NetState_s = "Unknown";
            AlertState OldStateNetDB_e = m_StateNetDB_e;
            m_StateNetDB_e = AlertState.Unknown;
            // 2 is OK and 3 is Corrupted (NotOK). Any other value leaves the state Unknown, which
            // never raises an alert.
            switch (m_xtsXNetDbState_U32)
            {
                case 3:
                    NetState_s = "Corrupted";
                    m_StateNetDB_e = AlertState.NotOK;
                    break;
                case 2:
                    NetState_s = "OK";
                    m_StateNetDB_e = AlertState.OK;
                    break;
            }
            _StateVariables_O.Add(CHost.S_SDTIDBStatus_s, new StateVariable(NetState_s, m_StateNetDB_e));
            if ((m_StateNetDB_e != OldStateNetDB_e) && (m_StateNetDB_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Network database alert: status is " + NetState_s);
            }

            //
            NetSpeed NetSpeed_e = (NetSpeed)m_xtsXNetSpeed_U32;
            _StateVariables_O.Add(CHost.S_SrvSDTISpeed_s, new StateVariable(NetSpeed_e.ToString(), AlertState.Property));

            AlertState OldStateSDTIConnection_e = m_StateSDTIConnection_e;
            String NetConState_s = "Unknown";
            m_StateSDTIConnection_e = AlertState.Unknown;
            // A network speed of Off is reported as 'Stand-alone' with an OK state. Otherwise 4 is
            // Connected, while 2, 3, 5 and 6 are NotOK with their own texts, and other values stay
            // Unknown.
            if (NetSpeed_e != NetSpeed.Off)
            {
                switch (m_xtsXNetConState_U32)
                {
                    case 4:
                        NetConState_s = "Connected";
                        m_StateSDTIConnection_e = AlertState.OK;
                        break;
                    case 2:
                        NetConState_s = "Not Connected";
                        m_StateSDTIConnection_e = AlertState.NotOK;
                        break;
                    case 3:
                        NetConState_s = "Connecting";
                        m_StateSDTIConnection_e = AlertState.NotOK;
                        break;
                    case 5:
                        NetConState_s = "DisConnecting";
                        m_StateSDTIConnection_e = AlertState.NotOK;
                        break;
                    case 6:
                        NetConState_s = "Connection failed";
                        m_StateSDTIConnection_e = AlertState.NotOK;
                        break;
                }
            }
            else
            {
                NetConState_s = "Stand-alone";
                m_StateSDTIConnection_e = AlertState.OK;
            }
            _StateVariables_O.Add(CHost.S_SrvSDTIConnexionStatus_s, new StateVariable(NetConState_s, m_StateSDTIConnection_e));
            if ((m_StateSDTIConnection_e != OldStateSDTIConnection_e) && (m_StateSDTIConnection_e == AlertState.NotOK))
            {
                _Alerts_O.Add("SDTI network alert: status is " + NetConState_s);
            }

            //
            String NetTraffic_s = "Unknown";
            AlertState OldStateSDTITraffic_e = m_StateSDTITraffic_e;
            m_StateSDTITraffic_e = AlertState.Unknown;
            // Heavy traffic is only a Warning. It is shown, but it neither raises an alert nor
            // makes the global state NotOK.
            switch (m_xtsXNetTrafficState_U32)
            {
                case 2:
                    NetTraffic_s = "Normal";
                    m_StateSDTITraffic_e = AlertState.OK;
                    break;
                case 3:
                    NetTraffic_s = "Heavy";
                    m_StateSDTITraffic_e = AlertState.Warning;
                    break;
                case 4:
                    NetTraffic_s = "Corrupted";
                    m_StateSDTITraffic_e = AlertState.NotOK;
                    break;
            }
            _StateVariables_O.Add(CHost.S_SrvSDTITraffic_s, new StateVariable(NetTraffic_s, m_StateSDTITraffic_e));
            if ((m_StateSDTITraffic_e != OldStateSDTITraffic_e) && (m_StateSDTITraffic_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Network traffic alert: status is " + NetTraffic_s);
            }

            // general
            StrType StrType_e = StrType.Unknown;
            if (m_xtsStrType_U32 > 0)
            {
                StrType_e = (StrType)m_xtsStrType_U32;
            }
            _StateVariables_O.Add(CHost.S_StrType_s, new StateVariable(StrType_e.ToString(), AlertState.Property));

            // Raising the nominal capacity to the remaining one keeps the percentage at most 100.
            // The raised value stays in the field, so NominalCapacity_U32 and the nominal entry
            // show it until the next reading.
            if (m_xtsStrRemainCap_U32 > m_xtsStrNominalCap_U32)
            {
                m_xtsStrNominalCap_U32 = m_xtsStrRemainCap_U32;
            }
            String RemCap_s = CHost.s_ConvertCapacityToString(m_xtsStrRemainCap_U32);   // add percentage
            uint Percentage_U32;
            // The percentage is integer and truncated: 250 remaining of 1000 nominal gives '
            // [25%]'. A nominal capacity of 0 skips the percentage, so nothing is divided by zero.
            if (m_xtsStrNominalCap_U32 > 0)
            {
                Percentage_U32 = (100 * m_xtsStrRemainCap_U32) / m_xtsStrNominalCap_U32;
                RemCap_s = RemCap_s + "  [" + Percentage_U32.ToString() + "%]";
            }

            AlertState OldStateRemCap_e = m_StateRemCap_e;
            // Both Warning and Full from the agent count as NotOK here, so a warning-level
            // capacity also makes the global state NotOK.
            switch (m_CapacityStatus_e)
            {
                case CapacityStatus.OK:
                    m_StateRemCap_e = AlertState.OK;
                    break;
                case CapacityStatus.Warning:
                    m_StateRemCap_e = AlertState.NotOK;
                    break;
                case CapacityStatus.Full:
                    m_StateRemCap_e = AlertState.NotOK;
                    break;
                default:
                    m_StateRemCap_e = AlertState.Unknown;
                    break;
            }
            _StateVariables_O.Add(CHost.S_RemCapacity_s, new StateVariable(RemCap_s, m_StateRemCap_e));
            if ((m_StateRemCap_e != OldStateRemCap_e) && (m_StateRemCap_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Rem. capacity: " + RemCap_s);
            }

            String Nominal_s = CHost.s_ConvertCapacityToString(m_xtsStrNominalCap_U32);
            _StateVariables_O.Add(CHost.S_NomCapacity_s, new StateVariable(Nominal_s, AlertState.Property));

            AlertState OldStatePSUHDX_e = m_StatePSUHDX_e;
            m_StatePSUHDX_e = AlertState.Unknown;
            String PsuState_s = "Unknown";
            // For the HDX power supply, and for the fans below, 2 shows '/' and 3 shows 'OK', both
            // with an OK state. 4 and 5 are NotOK and name unit 1 or 2. Other values stay Unknown.
            switch (m_xtsStrRedundantPsu_U32)
            {
                case 2:
                    PsuState_s = "/";
                    m_StatePSUHDX_e = AlertState.OK;
                    break;
                case 3:
                    PsuState_s = "OK";
                    m_StatePSUHDX_e = AlertState.OK;
                    break;
                case 4:
                    PsuState_s = "!PSU1";
                    m_StatePSUHDX_e = AlertState.NotOK;
                    break;
                case 5:
                    PsuState_s = "!PSU2";
                    m_StatePSUHDX_e = AlertState.NotOK;
                    break;
            }
            _StateVariables_O.Add(CHost.S_PSUHDX_s, new StateVariable(PsuState_s, m_StatePSUHDX_e));
            if ((m_StatePSUHDX_e != OldStatePSUHDX_e) && (m_StatePSUHDX_e == AlertState.NotOK))
            {
                _Alerts_O.Add("PSU HDX: " + PsuState_s);
            }

            AlertState OldStateFanHDX_e = m_StateFanHDX_e;
            m_StateFanHDX_e = AlertState.Unknown;
            String FanState_s = "Unknown";
            switch (m_xtsStrFans_U32)
            {
                case 2:
                    FanState_s = "/";
                    m_StateFanHDX_e = AlertState.OK;
                    break;
                case 3:
                    FanState_s = "OK";
                    m_StateFanHDX_e = AlertState.OK;
                    break;
                case 4:
                    FanState_s = "!Fan1";
                    m_StateFanHDX_e = AlertState.NotOK;
                    break;
                case 5:
                    FanState_s = "!Fan2";
                    m_StateFanHDX_e = AlertState.NotOK;
                    break;
            }
            _StateVariables_O.Add(CHost.S_FanHDX_s, new StateVariable(FanState_s, m_StateFanHDX_e));
            if ((m_StateFanHDX_e != OldStateFanHDX_e) && (m_StateFanHDX_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Fan HDX: " + FanState_s);
            }

            AlertState OldStateThermal_e = m_StateThermal_e;
            m_StateThermal_e = AlertState.Unknown;
            String ThermalState_s = "Unknown";
            // 1 gives an empty text with an Unknown state. Rising is only a Warning, and
            // Overheating is NotOK.
            switch (m_xtsThermal_U32)
            {
                case 1:
                    ThermalState_s = "";
                    m_StateThermal_e = AlertState.Unknown;
                    break;
                case 2:
                    ThermalState_s = "OK";
                    m_StateThermal_e = AlertState.OK;
                    break;
                case 3:
                    ThermalState_s = "Rising";
                    m_StateThermal_e = AlertState.Warning;
                    break;
                case 4:
                    ThermalState_s = "Overheating";
                    m_StateThermal_e = AlertState.NotOK;
                    break;
            }
            _StateVariables_O.Add(CHost.S_StrThermal_s, new StateVariable(ThermalState_s, m_StateThermal_e));
            if ((m_StateThermal_e != OldStateThermal_e) && (m_StateThermal_e == AlertState.NotOK))
            {
                _Alerts_O.Add("Thermal: " + ThermalState_s);
            }

            // disks
            m_htDisks.Clear();
            // Disks_e summarises all raids. AccessState_e becomes NotOK when any detected raid
            // reports a failed read or write, whether the count is new or old.
            m_htRaids.Clear();
            AlertState Disks_e = AlertState.OK;
            String DiskState_s = "";
            AlertState AccessState_e = AlertState.OK;

            // Raid r covers disk slots r*5 to r*5+4. For example, r = 1 covers slots 5 to 9, which
            // S_GetDiskID names 1-A to 1-E.
            for (int r = 0; r < CHost.S_nbMaxRaid; r++)
            {
                AlertState Raid_e = AlertState.OK;
                String RaidState_s = "OK";
                Boolean RaidDetected_B = true;

                // A disk status of 0 or 1 marks the raid as absent. The scan of the group stops
                // there, and the raid gets no entry, no read/write alert and no share of the
                // summary. Disks earlier in the same group have already been added to m_htDisks
                // and the state variables.
                for (int i = (r * 5); i < ((r + 1) * 5); i++)
                {
                    // check state
                    if (m_xtsStrDiskTable_X[i].m_Status_U32 <= 1)
                    {
                        RaidDetected_B = false;
                        break;
                    }

                    DISK Disk_X;
                    Disk_X = new DISK();
                    DskState DiskState_e = (DskState)m_xtsStrDiskTable_X[i].m_Status_U32;
                    Disk_X.pState_c = DiskState_e.ToString();

                    Disk_X.pName_c = S_GetDiskID(i);
                    Disk_X.pModel_c = m_xtsStrDiskTable_X[i].pModel_c;
                    Disk_X.pRevLevel_c = m_xtsStrDiskTable_X[i].pRevLevel_c;
                    Disk_X.pSN_c = m_xtsStrDiskTable_X[i].pSN_c;
                    Disk_X.Capacity_i = (int)m_xtsStrDiskTable_X[i].m_Capacity_U32;
                    Disk_X.Temperature_i = m_xtsStrDiskTable_X[i].m_Temperature_i;

                    AlertState OldDiskState_e = m_StateDisk_e[i];
                    String DiskStatus_s = DiskState_e.ToString();
                    // Only NotPresent and Disconnected make a disk NotOK; every other status
                    // counts as OK.
                    m_StateDisk_e[i] = ((DiskState_e == DskState.NotPresent) || (DiskState_e == DskState.Disconnected)) ? AlertState.NotOK : AlertState.OK;
                    Disk_X.DskAlertState_e = m_StateDisk_e[i];

                    // Temperature alert
                    AlertState DskTemp_e = AlertState.Unknown;
                    // Temperature bands: 55 or more is NotOK, 50 to 54 is Warning, 1 to 49 is OK,
                    // and 0 or below is Unknown (so 52 gives Warning). The result goes only into
                    // the DISK record and affects neither the raid state nor the global state.
                    if (Disk_X.Temperature_i >= 55)
                    {
                        DskTemp_e = AlertState.NotOK;
                    }
                    else if (Disk_X.Temperature_i >= 50)
                    {
                        DskTemp_e = AlertState.Warning;
                    }
                    else if (Disk_X.Temperature_i > 0)
                    {
                        DskTemp_e = AlertState.OK;
                    }
                    Disk_X.DskTempAlertState_e = DskTemp_e;
 
                    // update hash table
                    m_htDisks.Add(i, Disk_X); // pour ChU's

                    // global state
                    if (m_StateDisk_e[i] != AlertState.OK)
                    {
                        // A failing disk makes its raid NotOK and sets the raid text to that disk.
                        // If several disks fail, the text names the last one scanned.
                        Raid_e = AlertState.NotOK;
                        RaidState_s = S_GetFullDiskID(i) + " " + DiskStatus_s;

                        if (m_StateDisk_e[i] != OldDiskState_e)
                        {
                            _Alerts_O.Add("Disk alert: state of disk " + S_GetFullDiskID(i) + " is " + DiskStatus_s);
                        }
                    }

                    // update monitoring state variables
                    String DiskStateKey_s = S_GetFullDiskID(i);
                    _StateVariables_O.Add(DiskStateKey_s, new StateVariable(DiskStatus_s, m_StateDisk_e[i]));
                }

                // A failure alert fires when the agent's counter is higher than the value saved
                // last cycle, and the saved value is then replaced. For example, saved 2 and now 5
                // gives an alert with count 5, and 5 is saved. A counter that goes down raises
                // nothing and becomes the new baseline.
                if (RaidDetected_B)
                {
                    // check r/w errors
                    if (m_xtsStrRaid_X[r].m_ReadFailed_U32 > m_RaidRwErrors_X[r].m_ReadFailed_U32)
                        _Alerts_O.Add(S_GetRaidID(r) + ": read access failure (count: " + m_xtsStrRaid_X[r].m_ReadFailed_U32 + ")");
                    m_RaidRwErrors_X[r].m_ReadFailed_U32 = m_xtsStrRaid_X[r].m_ReadFailed_U32;
                    if (m_xtsStrRaid_X[r].m_WriteFailed_U32 > m_RaidRwErrors_X[r].m_WriteFailed_U32)
                        _Alerts_O.Add(S_GetRaidID(r) + ": write access failure (count: " + m_xtsStrRaid_X[r].m_WriteFailed_U32 + ")");
                    m_RaidRwErrors_X[r].m_WriteFailed_U32 = m_xtsStrRaid_X[r].m_WriteFailed_U32;

                    // update access state variable
                    if ((m_xtsStrRaid_X[r].m_WriteFailed_U32 > 0) || (m_xtsStrRaid_X[r].m_ReadFailed_U32 > 0))
                    {
                        AccessState_e = AlertState.NotOK;
                    }

                    // update raid info
                    RAID Raid_X;
                    Raid_X = new RAID();
                    Raid_X.pName_c = S_GetRaidID(r);

                    Raid_X.ReadRetry_U32 = m_xtsStrRaid_X[r].m_ReadRetry_U32;
                    Raid_X.ReadFailed_U32 = m_xtsStrRaid_X[r].m_ReadFailed_U32;
                    Raid_X.WriteRetry_U32 = m_xtsStrRaid_X[r].m_WriteRetry_U32;
                    Raid_X.WriteFailed_U32 = m_xtsStrRaid_X[r].m_WriteFailed_U32;

                    Raid_X.pRebuild_c = "/";
                    // A rebuild below 100% shows as a Warning only when no disk of the raid has
                    // failed; a failed disk's NotOK text takes precedence.
                    if ((Raid_e == AlertState.OK) && (m_xtsStrRaid_X[r].m_Rebuild_U32 < 100))
                    {
                        Raid_e = AlertState.Warning;
                        RaidState_s = "Rebuild " + m_xtsStrRaid_X[r].m_Rebuild_U32.ToString() + "%";

                        Raid_X.pRebuild_c = RaidState_s;
                    }
                    _StateVariables_O.Add(S_GetRaidID(r), new StateVariable(RaidState_s, Raid_e));
                    m_htRaids.Add(r, Raid_X); // pour ChU's

                    // local state
                    if (Raid_e != AlertState.OK)
                    {
                        // Raid texts are joined with ', ' once an earlier raid has been added,
                        // because Disks_e is then no longer OK. Disks_e keeps the worst state:
                        // Warning can be replaced by NotOK, but NotOK is never replaced. For
                        // example, raid 0 rebuilding plus a failed disk in raid 1 gives NotOK with
                        // both texts joined.
                        if (Disks_e != AlertState.OK)
                        {
                            DiskState_s += ", ";
                        }
                        DiskState_s += S_GetRaidID(r) + ": " + RaidState_s;
                        if (Disks_e != AlertState.NotOK)
                        {
                            Disks_e = Raid_e;		// consider Disks_e's state to be the most pessimistic
                        }
                    }
                }
            }

            // When no raid is in trouble, including when no raid was detected at all, the summary
            // is just 'OK'.
            if (Disks_e == AlertState.OK)
            {
                DiskState_s = "OK";
            }
            _StateVariables_O.Add(CHost.S_DiskStatus_s, new StateVariable(DiskState_s, Disks_e));

            // global state
            AlertState GlobalState_e = AlertState.OK;


            // The result is NotOK if any listed condition is NotOK. Unknown and Warning states,
            // disk temperature bands and ports of unknown controller type never change it.
            if ((m_StateElState_e == AlertState.NotOK) || (SignalState_e[0] == AlertState.NotOK) ||
                (SignalState_e[1] == AlertState.NotOK) || (m_StatePSU_e == AlertState.NotOK) ||
                (m_StateSDTIConnection_e == AlertState.NotOK) || (m_StateSDTITraffic_e == AlertState.NotOK) ||
                (m_StateNetDB_e == AlertState.NotOK) || (Disks_e == AlertState.NotOK) ||
                (m_StateNbClip_e == AlertState.NotOK) || (m_StateRemCap_e == AlertState.NotOK) ||
                (m_GgbPort1_e == AlertState.NotOK) || (m_GgbPort2_e == AlertState.NotOK) ||
                (m_StatePSUHDX_e == AlertState.NotOK) || (m_StateFanHDX_e == AlertState.NotOK) ||
                (m_StateThermal_e == AlertState.NotOK) || (ControllerState_e == AlertState.NotOK) ||
                (AccessState_e == AlertState.NotOK))
            {
                GlobalState_e = AlertState.NotOK;
            }

            return GlobalState_e;
        }
        #endregion  // Poll
        #region command
        /// <summary>
        /// Asks the agent to reboot by writing AdminState.Reboot through setAdminState. Only the
        /// outcome of the SNMP write is reported, not whether the reboot takes place.
        /// </summary>
        public HostErrorStatus Reboot(Hashtable _htParams)
        {
            ToLogFile("Reboot");
            SNMP_DATA SnmpData_X = setAdminState(_htParams, AdminState.Reboot);
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                return HostErrorStatus.Success;
            else
                return HostErrorStatus.SnmpError;
        }

        /// <summary>
        /// Reloads the cached trap-target table from the agent and sets
        /// m_LocalIpTrapConfigStatus_e, which tells whether this machine's own address is
        /// registered. MinorUpdate calls it, and it must run before ConfigureTrapTarget, which
        /// works only from this cache. A failed GET returns SnmpError and leaves the cache and the
        /// status unchanged.
        /// </summary>
        private HostErrorStatus UpdateTrapTarget(Hashtable _htParams)
        {
            ToLogFile("UpdateTrapTarget");
            SNMP_GET_PARAM SnmpParam_X;
            SnmpParam_X.Operation_e = SnmpOperation.GetValues;
            SnmpParam_X.htPollParams = _htParams;
            // The size is 1 + 2 × S_MaxTrapTarget_U32, which is 21 slots: the next free index, ten
            // addresses and ten entry states. The explicit assignments below must match that
            // constant.
            SnmpParam_X.pOIDs = new string[1 + (S_MaxTrapTarget_U32 * 2)];
            SnmpParam_X.pOIDs[0] = S_OIDTtNextIndex;
            // added for XT2
            SnmpParam_X.pOIDs[1] = S_OIDTtCfgIpAddress + "1";
            SnmpParam_X.pOIDs[2] = S_OIDTtCfgIpAddress + "2";
            SnmpParam_X.pOIDs[3] = S_OIDTtCfgIpAddress + "3";
            SnmpParam_X.pOIDs[4] = S_OIDTtCfgIpAddress + "4";
            SnmpParam_X.pOIDs[5] = S_OIDTtCfgIpAddress + "5";
            SnmpParam_X.pOIDs[6] = S_OIDTtCfgIpAddress + "6";
            SnmpParam_X.pOIDs[7] = S_OIDTtCfgIpAddress + "7";
            SnmpParam_X.pOIDs[8] = S_OIDTtCfgIpAddress + "8";
            SnmpParam_X.pOIDs[9] = S_OIDTtCfgIpAddress + "9";
            SnmpParam_X.pOIDs[10] = S_OIDTtCfgIpAddress + "10";
            SnmpParam_X.pOIDs[11] = S_OIDTtCfgEntryState + "1";
            SnmpParam_X.pOIDs[12] = S_OIDTtCfgEntryState + "2";
            SnmpParam_X.pOIDs[13] = S_OIDTtCfgEntryState + "3";
            SnmpParam_X.pOIDs[14] = S_OIDTtCfgEntryState + "4";
            SnmpParam_X.pOIDs[15] = S_OIDTtCfgEntryState + "5";
            SnmpParam_X.pOIDs[16] = S_OIDTtCfgEntryState + "6";
            SnmpParam_X.pOIDs[17] = S_OIDTtCfgEntryState + "7";
            SnmpParam_X.pOIDs[18] = S_OIDTtCfgEntryState + "8";
            SnmpParam_X.pOIDs[19] = S_OIDTtCfgEntryState + "9";
            SnmpParam_X.pOIDs[20] = S_OIDTtCfgEntryState + "10";

            // snmpget
            SNMP_DATA SnmpData_X;
            SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }
            // update structure
            Int32 i = 1;
            // Slots come from the OID suffix minus one, so row 1 fills slot 0. Rows outside 1 to
            // S_MaxTrapTarget_U32 are ignored.
            while (SnmpData_X.htResults.Contains(i))
            {
                String ValueString_s = (string)((Hashtable)SnmpData_X.htResults[i])["value"];
                String Oid_s = (string)((Hashtable)SnmpData_X.htResults[i])["oid"];
                if (Oid_s.Equals(S_OIDTtNextIndex))
                {
                    m_TrapTargetConfig_X.m_TrapNextIndex_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.StartsWith(S_OIDTtCfgIpAddress))
                {
                    UInt32 Index_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_U32 < S_MaxTrapTarget_U32)
                    {
                        // If the text does not parse, the entry's address is set to IPAddress.None.
                        if (!IPAddress.TryParse(CUtility.S_strCheck(ValueString_s), out m_TrapTargetConfig_X.m_TrapTargetTable_X[Index_U32].IpAddress_0))
                            m_TrapTargetConfig_X.m_TrapTargetTable_X[Index_U32].IpAddress_0 = IPAddress.None;
                    }
                }
                else if (Oid_s.StartsWith(S_OIDTtCfgEntryState))
                {
                    UInt32 Index_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_U32 < S_MaxTrapTarget_U32)
                    {
                        m_TrapTargetConfig_X.m_TrapTargetTable_X[Index_U32].TrapTargetEntryState_e =
                                                                            (TrapTargetEntryState)UInt32.Parse(ValueString_s);
                    }
                }
                i++;
            }

            for (uint j = 0; j < m_TrapTargetConfig_X.m_Count_U32; j++)
            {
                ToLogFile("Address: " + m_TrapTargetConfig_X.m_TrapTargetTable_X[j].IpAddress_0.ToString() + " " +
                          m_TrapTargetConfig_X.m_TrapTargetTable_X[j].TrapTargetEntryState_e);
            }

            // Check if local address is configured
            m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.Unknown;
            IPAddress LocalIPAddress_O;

            LocalIPAddress_O = CUtility.S_getLocalIpAddress();
            // Scans the entries in order. The first NotReady entry ends the scan with NotReady,
            // even if the local address appears later. The first entry holding the local address
            // gives OK when Active and NotInService when not in service. Any other state there is
            // logged and leaves the status Unknown.
            for (uint j = 0; j < m_TrapTargetConfig_X.m_Count_U32; j++)
            {
                if (m_TrapTargetConfig_X.m_TrapTargetTable_X[j].TrapTargetEntryState_e == TrapTargetEntryState.NotReady)
                {
                    m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.NotReady;
                    break;
                }
                else if (m_TrapTargetConfig_X.m_TrapTargetTable_X[j].IpAddress_0.Equals(LocalIPAddress_O))
                {
                    switch (m_TrapTargetConfig_X.m_TrapTargetTable_X[j].TrapTargetEntryState_e)
                    {
                        case TrapTargetEntryState.Active:
                            m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.OK;
                            break;
                        case TrapTargetEntryState.NotInService:
                            m_LocalIpTrapConfigStatus_e = LocalIpTrapConfigStatus.NotInService;
                            break;
                        default:
                            ToLogFile("ERROR: unexpected entry state at index " + j + "!");
                            break;
                    }
                    break;
                }
            }
            // When nothing above decided the status, the next free index decides. 0 means no slot
            // is free (TrapTargetFull), and any other value, such as 3, means there is room but
            // the address is not configured (NotConfigured).
            if (m_LocalIpTrapConfigStatus_e == LocalIpTrapConfigStatus.Unknown)
            {
                m_LocalIpTrapConfigStatus_e = (m_TrapTargetConfig_X.m_TrapNextIndex_U32 > 0) ?
                                              LocalIpTrapConfigStatus.NotConfigured : LocalIpTrapConfigStatus.TrapTargetFull;
            }
            ToLogFile("LocalIpTrapConfigStatus: " + m_LocalIpTrapConfigStatus_e.ToString());

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Adds or removes _IPAddress_O as a trap target on the agent with SET requests, deciding
        /// what to send from the cache built by UpdateTrapTarget. This method does not refresh the
        /// cache, so UpdateTrapTarget must run again to see the result. A null address returns
        /// BadArgument before anything is logged or sent.
        /// </summary>
        public HostErrorStatus ConfigureTrapTarget(Hashtable _htParams, IPAddress _IPAddress_O, TrapTargetOperation _Operation_e)
        {
            if (_IPAddress_O == null)
                return HostErrorStatus.BadArgument;

            ToLogFile("ConfigureTrapTarget: " + _Operation_e + " " + _IPAddress_O.ToString());

            HostErrorStatus HostResult_e = HostErrorStatus.Success;

            // Configure IP address
            SNMP_SET_PARAM SetParam_X;
            SetParam_X.htPollParams = _htParams;

            if (_Operation_e == TrapTargetOperation.Add)
            {
                // check if IP address already exists
                UInt32 TrapTargetIndex_U32 = 0;
                // Searches the cache for the address. A match in NotInService state is reactivated
                // at OID row slot + 1, and a match in any other state sends nothing and returns
                // Success. The index is declared outside the loop, so when no match is found it
                // ends at m_Count_U32 and leads to the free-slot path below.
                for (TrapTargetIndex_U32 = 0; TrapTargetIndex_U32 < m_TrapTargetConfig_X.m_Count_U32; TrapTargetIndex_U32++)
                {
                    if (m_TrapTargetConfig_X.m_TrapTargetTable_X[TrapTargetIndex_U32].IpAddress_0.Equals(_IPAddress_O))
                    {
                        ToLogFile("ConfigureTrapTarget: IP address exist at index " + TrapTargetIndex_U32.ToString() +
                                  " (entry state: " + m_TrapTargetConfig_X.m_TrapTargetTable_X[TrapTargetIndex_U32].TrapTargetEntryState_e + ")");

                        if (m_TrapTargetConfig_X.m_TrapTargetTable_X[TrapTargetIndex_U32].TrapTargetEntryState_e ==
                            TrapTargetEntryState.NotInService)
                        {
                            ToLogFile("Activate entry");
                            // Activate entry
                            SetParam_X.OIDs = S_OIDTtCfgEntryState + (TrapTargetIndex_U32 + 1).ToString();
                            SetParam_X.Type_e = SNMPOIDType.ASN_INTEGER32;
                            // The same entry-state value is written in both activation paths:
                            // here, and after a new address is set.
                            SetParam_X.Value_s = "4";
                            SNMP_DATA Data_X = this.SnmpSetRequest(SetParam_X);
                            if (Data_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                            {
                                HostResult_e = HostErrorStatus.SnmpError;
                            }
                        }
                        break;
                    }
                }

                // check if there are available entries
                if (TrapTargetIndex_U32 >= m_TrapTargetConfig_X.m_Count_U32)
                {
                    // A free slot is taken at the agent's next index, which is used in the OIDs as
                    // it is, without adding one. The address and the entry state go in two
                    // requests, and the second is sent even if the first failed; an error in
                    // either gives SnmpError. A next index of 0 means no slot is free.
                    if (m_TrapTargetConfig_X.m_TrapNextIndex_U32 > 0)
                    {
                        ToLogFile("ConfigureTrapTarget: free entry at index " + m_TrapTargetConfig_X.m_TrapNextIndex_U32 + " => Set IP address");
                        SetParam_X.OIDs = S_OIDTtCfgIpAddress + m_TrapTargetConfig_X.m_TrapNextIndex_U32.ToString();
                        SetParam_X.Type_e = SNMPOIDType.IP_ADDRESS;
                        SetParam_X.Value_s = _IPAddress_O.ToString();
                        SNMP_DATA Data_X = this.SnmpSetRequest(SetParam_X);

                        ToLogFile("ConfigureTrapTarget: activate entry");
                        SetParam_X.OIDs = S_OIDTtCfgEntryState + m_TrapTargetConfig_X.m_TrapNextIndex_U32.ToString();
                        SetParam_X.Type_e = SNMPOIDType.ASN_INTEGER32;
                        SetParam_X.Value_s = "4";
                        SNMP_DATA Data2_X = this.SnmpSetRequest(SetParam_X);
                        if ((Data_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError) || (Data2_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError))
                        {
                            HostResult_e = HostErrorStatus.SnmpError;
                        }
                    }
                    else
                    {
                        // no free entry
                        HostResult_e = HostErrorStatus.SnmpTrapTargetNoFreeEntry;
                    }
                }
            }
            // Remove IP address                        
            else if (_Operation_e == TrapTargetOperation.Remove)
            {
                // check if IP Address exists
                UInt32 Index_U32 = 0;
                // Only the first matching cached entry is written. An address that is not in the
                // cache leaves the agent untouched and still returns Success.
                for (uint i = 0; i < m_TrapTargetConfig_X.m_Count_U32; i++)
                {
                    if (m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0.Equals(_IPAddress_O))
                    {
                        ToLogFile("ConfigureTrapTarget: IP address exist at index " + i.ToString() + " => Remove");
                        Index_U32 = i + 1; // TrapTarget Index is 1 based
                        SetParam_X.OIDs = S_OIDTtCfgEntryState + Index_U32.ToString();
                        SetParam_X.Type_e = SNMPOIDType.ASN_INTEGER32;
                        SetParam_X.Value_s = "5";
                        SNMP_DATA Data_X = this.SnmpSetRequest(SetParam_X);
                        if (Data_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                        {
                            HostResult_e = HostErrorStatus.SnmpError;
                        }

                        break;
                    }
                }
            }
            // Operation unknown
            else
            {
                HostResult_e = HostErrorStatus.BadArgument;
            }

            return HostResult_e;
        }

        /// <summary>
        /// Builds a new list on each call from the cache, keeping only Active entries whose address
        /// does not print as 0.0.0.0. The list holds the IPAddress objects from the cache.
        /// </summary>
        public ArrayList TrapTargets
        {
            get
            {
                ArrayList TrapTargetTable_O = new ArrayList();
                for (uint i = 0; i < m_TrapTargetConfig_X.m_Count_U32; i++)
                {
                    if ((m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0.ToString() != "0.0.0.0") &&
                        (m_TrapTargetConfig_X.m_TrapTargetTable_X[i].TrapTargetEntryState_e == TrapTargetEntryState.Active))
                    {
                        TrapTargetTable_O.Add(m_TrapTargetConfig_X.m_TrapTargetTable_X[i].IpAddress_0);
                    }
                }

                return TrapTargetTable_O;
            }
        }

        /// <summary>
        /// Writes the local-clip threshold and the remaining-capacity threshold as two INTEGER32
        /// SETs, and the second is sent even if the first fails. m_TresholdsConfigured_B becomes
        /// true only when both succeed, and a failure does not clear it.
        /// </summary>
        public HostErrorStatus SetLocalClipThreshold(Hashtable _htParams, UInt32 _NbLocalClipThreshold_U32, UInt32 _RemCapTresholdInPercentage_U32)
        {
            ToLogFile("Set Thresholds: Nb Local clip: " + _NbLocalClipThreshold_U32.ToString() +
                      ", rem. capacity: " + _RemCapTresholdInPercentage_U32.ToString() + " %");
            SNMP_SET_PARAM SetParam_X;
            SetParam_X.htPollParams = _htParams;
            SetParam_X.Type_e = SNMPOIDType.ASN_INTEGER32;
            SetParam_X.OIDs = S_OIDXNetNbLocalClipThreshold;
            SetParam_X.Value_s = _NbLocalClipThreshold_U32.ToString();
            SNMP_DATA Data1_X = this.SnmpSetRequest(SetParam_X);

            SetParam_X.OIDs = S_OIDStrRemaincapWarning;
            SetParam_X.Value_s = _RemCapTresholdInPercentage_U32.ToString();
            SNMP_DATA Data2_X = this.SnmpSetRequest(SetParam_X);

            if ((Data1_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError) && (Data2_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError))
            {
                m_TresholdsConfigured_B = true;
                return HostErrorStatus.Success;
            }
            else
            {
                return HostErrorStatus.SnmpError;
            }
        }

        /// <summary>
        /// Writes AdminState.StopMulticam through setAdminState and reports only the outcome of the
        /// SNMP write.
        /// </summary>
        public HostErrorStatus SetInMaintenance(Hashtable _htParams)
        {
            ToLogFile("Stop Multicam");
            SNMP_DATA SnmpData_X = setAdminState(_htParams, AdminState.StopMulticam);
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
                return HostErrorStatus.Success;
            else
                return HostErrorStatus.SnmpError;
        }

        /// <summary>
        /// Starts a log extraction on the agent, then blocks the calling thread while it polls the
        /// extraction state every 5 seconds, waiting once before the first GET. Polling goes on as
        /// long as the state is Busy, with no limit on the number of polls. A final Ready gives
        /// Success, while any other final state or a failed GET gives SnmpError.
        /// </summary>
        public HostErrorStatus ExtractLog(Hashtable _htParams)
        {
            ToLogFile("Extract Logs");
            // EXTRACT LOG REQUEST
            SNMP_DATA SnmpData_X = setAdminState(_htParams, AdminState.ExtractLog);
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // CHECK LOG EXTRACT STATE
            SNMP_GET_PARAM SnmpParam_X;
            SnmpParam_X.Operation_e = SnmpOperation.GetValues;
            SnmpParam_X.htPollParams = _htParams;
            SnmpParam_X.pOIDs = new string[1];
            SnmpParam_X.pOIDs[0] = S_OIDAsLogExtractionState;

            LogExtractionState Status_e = LogExtractionState.Unknown;
            do
            {
                Thread.Sleep(5000);

                // snmpget
                SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
                if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                {
                    return HostErrorStatus.SnmpError;
                }

                {
                    // update structure
                    string ValueString_s = (string)((Hashtable)SnmpData_X.htResults[1])["value"];
                    // Only result key 1 is read, because the request holds a single OID.
                    Status_e = (LogExtractionState)UInt32.Parse(ValueString_s);
                }
            }
            while (Status_e == LogExtractionState.Busy);

            if (Status_e != LogExtractionState.Ready)
            {
                return HostErrorStatus.SnmpError;
            }

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Runs a small targeted GET for special polling modes. The exact value
        /// POLLING_SERVER_TRAPTARGETCONFIG goes to UpdateTrapTarget. Other values are masked to the
        /// POLLING_SERVER bits plus the low four bits and compared with the installation,
        /// log-extraction and discovery modes; anything else returns BadArgument. Results are
        /// written under the RWL writer lock.
        /// </summary>
        public HostErrorStatus MinorUpdate(Hashtable _htParams, ushort _PollingOptions_U16)
        {
            if (_PollingOptions_U16 == Constants.POLLING_SERVER_TRAPTARGETCONFIG)
                return UpdateTrapTarget(_htParams);
            //
            SNMP_GET_PARAM SnmpParam_X;
            SnmpParam_X.Operation_e = SnmpOperation.GetValues;
            SnmpParam_X.htPollParams = _htParams;

            //
            ushort PollingOption_U16 = (ushort)(_PollingOptions_U16 & (Constants.POLLING_SERVER | 0xf));
            if (PollingOption_U16 == Constants.POLLING_SERVER_INSTALLATION)
            {
                ToLogFile("Installation; Get Software Revision");
                // snmpget soft rev
                SnmpParam_X.pOIDs = new string[2];
                SnmpParam_X.pOIDs[0] = S_OIDElState;
                SnmpParam_X.pOIDs[1] = S_OIDElSoftwareRev;
            }
            else if (PollingOption_U16 == Constants.POLLING_SERVER_EXTRACTLOG)
            {
                ToLogFile("Extract Log; Get State");
                // extract log
                SnmpParam_X.pOIDs = new string[1];
                SnmpParam_X.pOIDs[0] = S_OIDElState;
            }
            else if (PollingOption_U16 == Constants.POLLING_SERVER_DISCOVERY)
            {
                ToLogFile("Auto-Discovery; Get XNet Name");
                // get XNet Name
                SnmpParam_X.pOIDs = new string[1];
                SnmpParam_X.pOIDs[0] = S_OIDXNetName;
            }
            else return HostErrorStatus.BadArgument;

            // snmpget
            SNMP_DATA SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
            // check response
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            RWL.AcquireWriterLock(Timeout.Infinite);	// aquisition du verrou d'ecriture

            // The element state is reset before parsing. A reply without it, as in discovery mode,
            // which asks only for the network name, therefore leaves the state at 0.
            m_ElState_U32 = 0;
            Int32 Index_n = 1;
            while (SnmpData_X.htResults.Contains(Index_n))
            {
                String ValueString_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["value"];
                String Oid_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["oid"];
                //
                if (Oid_s.Equals(S_OIDElState))
                {
                    m_ElState_U32 = UInt32.Parse(ValueString_s);
                }
                else if (Oid_s.Equals(S_OIDXNetName))
                {
                    ValueString_s = CUtility.S_strCheck(ValueString_s);
                    // As in UpdateStatus, a non-empty network name becomes the system name.
                    if (ValueString_s != "")
                        m_SysName_s = ValueString_s;
                }
                else if (Oid_s.Equals(S_OIDElSoftwareRev))
                {
                    m_ElSoftwareRev_s = CUtility.S_strCheck(ValueString_s);
                }
                Index_n++;
            }

            //
            RWL.ReleaseWriterLock();	// relache du verrou d'ecriture

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Shared by Reboot, SetInMaintenance and ExtractLog. Writes the numeric value of the
        /// AdminState to the admin-state OID as INTEGER32 and returns the raw SNMP result for the
        /// caller to check.
        /// </summary>
        private SNMP_DATA setAdminState(Hashtable _htParams, AdminState _AdminState_e)
        {
            SNMP_SET_PARAM SetParam_X;
            SetParam_X.htPollParams = _htParams;
            SetParam_X.OIDs = S_OIDAsAdminState;
            SetParam_X.Type_e = SNMPOIDType.ASN_INTEGER32;
            SetParam_X.Value_s = ((uint)_AdminState_e).ToString();

            return this.SnmpSetRequest(SetParam_X);
        }

        /// <summary>
        /// Fetches the code table in two GETs of S_MaxCode_U32 OIDs each, names first and then
        /// numbers, reusing the same OID array. The OID suffix minus one of each reply picks the
        /// m_pCode_X slot. If the number request fails, the names already stored remain, so names
        /// and numbers may come from different moments.
        /// </summary>
        public HostErrorStatus UpdateCodes(Hashtable _htParams)
        {
            ToLogFile("Get Codes Names");
            // snmpget names
            SNMP_GET_PARAM SnmpParam_X;
            SnmpParam_X.Operation_e = SnmpOperation.GetValues;
            SnmpParam_X.htPollParams = _htParams;
            SnmpParam_X.pOIDs = new string[S_MaxCode_U32];

            //
            for (UInt32 i = 0; i < S_MaxCode_U32; i++)
            {
                SnmpParam_X.pOIDs[i] = S_OIDAsCodDescr + (i + 1);
            }

            // snmpget
            SNMP_DATA SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
            // check response
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // update structure
            Int32 Index_n = 1;
            while (SnmpData_X.htResults.Contains(Index_n))
            {
                String ValueString_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["value"];
                String Oid_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["oid"];
                if (Oid_s.StartsWith(S_OIDAsCodDescr))
                {
                    UInt32 Index_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_U32 < S_MaxCode_U32)
                    {
                        m_pCode_X[Index_U32].pName_c = CUtility.S_strCheck(ValueString_s);
                    }
                }
                Index_n++;
            }

            //
            ToLogFile("Get Codes Numbers");
            // snmpget numbers
            for (UInt32 i = 0; i < S_MaxCode_U32; i++)
            {
                SnmpParam_X.pOIDs[i] = S_OIDAsCodNumber + (i + 1);
            }

            // snmpget
            SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
            // check response
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // update structure
            Index_n = 1;
            while (SnmpData_X.htResults.Contains(Index_n))
            {
                String ValueString_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["value"];
                String Oid_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["oid"];
                if (Oid_s.StartsWith(S_OIDAsCodNumber))
                {
                    UInt32 Index_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_U32 < S_MaxCode_U32)
                    {
                        m_pCode_X[Index_U32].Number_i = Int32.Parse(ValueString_s);
                    }
                }
                Index_n++;
            }

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Fetches module names and then versions in two GETs of S_NbMaxModules OIDs each, filling
        /// m_Modules_O by OID suffix minus one. It returns SnmpError at the first failed request
        /// and keeps what the earlier request stored.
        /// </summary>
        public HostErrorStatus UpdateModules(Hashtable _htParams)
        {
            ToLogFile("Get modules");
            // snmpget name
            SNMP_GET_PARAM SnmpParam_X;
            SnmpParam_X.Operation_e = SnmpOperation.GetValues;
            SnmpParam_X.htPollParams = _htParams;
            SnmpParam_X.pOIDs = new string[S_NbMaxModules];

            for (UInt32 i = 0; i < S_NbMaxModules; i++)
            {
                SnmpParam_X.pOIDs[i] = S_OIDElModuleName + (i + 1);
            }

            // snmpget
            SNMP_DATA SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
            // check response
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // update structure
            Int32 Index_n = 1;
            while (SnmpData_X.htResults.Contains(Index_n))
            {
                String ValueString_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["value"];
                String Oid_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["oid"];
                //
                if (Oid_s.StartsWith(S_OIDElModuleName))
                {
                    UInt32 Index_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_U32 < S_MaxCode_U32)
                    {
                        m_Modules_O[Index_U32].pName_c = CUtility.S_strCheck(ValueString_s);
                    }
                }
                Index_n++;
            }

            //
            // snmpget versions
            for (UInt32 i = 0; i < S_NbMaxModules; i++)
            {
                SnmpParam_X.pOIDs[i] = S_OIDElModuleVersion + (i + 1);
            }

            // snmpget
            SnmpData_X = this.SnmpGetRequest(SnmpParam_X);
            // check response
            if (SnmpData_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            // update structure
            Index_n = 1;
            while (SnmpData_X.htResults.Contains(Index_n))
            {
                String ValueString_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["value"];
                String Oid_s = (string)((Hashtable)SnmpData_X.htResults[Index_n])["oid"];
                //
                if (Oid_s.StartsWith(S_OIDElModuleVersion))
                {
                    UInt32 Index_U32 = GetArrayIndexFromOID(Oid_s);
                    if (Index_U32 < S_MaxCode_U32)
                    {
                        m_Modules_O[Index_U32].pVersion_c = CUtility.S_strCheck(ValueString_s);
                    }
                }
                Index_n++;
            }

            return HostErrorStatus.Success;
        }

        /// <summary>
        /// Writes the value 1 to the agent's debug-mask OID and reports only whether the SET
        /// succeeded.
        /// </summary>
        public HostErrorStatus ActivateAgentLog(Hashtable _htParams)
        {
            ToLogFile("Activate Agent Log");
            SNMP_SET_PARAM SetParam_X;
            SetParam_X.htPollParams = _htParams;
            SetParam_X.OIDs = S_OIDxtsDbgMask;
            SetParam_X.Type_e = SNMPOIDType.ASN_INTEGER32;
            SetParam_X.Value_s = ((uint)1).ToString();
            //
            SNMP_DATA Data_X = this.SnmpSetRequest(SetParam_X);

            if (Data_X.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return HostErrorStatus.SnmpError;
            }

            return HostErrorStatus.Success;
        }
        #endregion  // command
        #region method
        /// <summary>
        /// Prefixes the S_GetDiskID label with 'Disk ', so slot 12 gives 'Disk 2-C'. UpdateStatus
        /// also uses this text as the disk's state-variable key and in disk alerts.
        /// </summary>
        public static String S_GetFullDiskID(int _DiskIndex_n)
        {
            if ((_DiskIndex_n < 0) && (_DiskIndex_n >= CHost.S_nbMaxDisk))
                return string.Empty;

            return "Disk " + S_GetDiskID(_DiskIndex_n);
        }

        /// <summary>
        /// Labels slot n by group n / 5 and letter A to E from n % 5, so 7 gives '1-C'. Slots
        /// outside 0 to 14 fall through to 'Unknown'.
        /// </summary>
        public static String S_GetDiskID(int _DiskIndex_n)
        {
            if ((_DiskIndex_n < 0) && (_DiskIndex_n >= CHost.S_nbMaxDisk))
                return string.Empty;

            String DiskIndex_s = "Unknown";
            switch (_DiskIndex_n)
            {
                case 0:
                    DiskIndex_s = "0-A";
                    break;
                case 1:
                    DiskIndex_s = "0-B";
                    break;
                case 2:
                    DiskIndex_s = "0-C";
                    break;
                case 3:
                    DiskIndex_s = "0-D";
                    break;
                case 4:
                    DiskIndex_s = "0-E";
                    break;
                case 5:
                    DiskIndex_s = "1-A";
                    break;
                case 6:
                    DiskIndex_s = "1-B";
                    break;
                case 7:
                    DiskIndex_s = "1-C";
                    break;
                case 8:
                    DiskIndex_s = "1-D";
                    break;
                case 9:
                    DiskIndex_s = "1-E";
                    break;
                case 10:
                    DiskIndex_s = "2-A";
                    break;
                case 11:
                    DiskIndex_s = "2-B";
                    break;
                case 12:
                    DiskIndex_s = "2-C";
                    break;
                case 13:
                    DiskIndex_s = "2-D";
                    break;
                case 14:
                    DiskIndex_s = "2-E";
                    break;
            }

            return DiskIndex_s;
        }

        /// <summary>
        /// Slot 0 gives 'Raid0', and an out-of-range slot gives an empty string. The text is also
        /// the raid's state-variable key and the start of its alert texts.
        /// </summary>
        public static String S_GetRaidID(int _RaidIndex_n)
        {
            if ((_RaidIndex_n >= 0) && (_RaidIndex_n < CHost.S_nbMaxRaid))
                return "Raid" + _RaidIndex_n;
            else
                return string.Empty;
        }

        /// <summary>
        /// Ports are numbered from 1 for display, so slot 0 gives 'RS 422 #1'. UpdateStatus also
        /// uses this text as each port's state-variable key.
        /// </summary>
        public static String S_GetPortRS422ID(int _PortIndex_n)
        {
            if ((_PortIndex_n >= 0) && (_PortIndex_n < CHost.S_nbMaxController))
                return "RS 422 #" + (_PortIndex_n + 1);
            else
                return string.Empty;
        }

        private UInt32 GetArrayIndexFromOID(string _OID_s)
        {
            // last OID component is 1 based
            UInt32 Index_U32 = UInt32.Parse(_OID_s.Substring(_OID_s.LastIndexOf(".") + 1)) - 1;
            return Index_U32;
        }
        #endregion  // method
        #region property
        /// <summary>
        /// Casts the raw cached value, so it reflects the last UpdateStatus or MinorUpdate. It is
        /// read without taking RWL.
        /// </summary>
        public OperationalState ElementState_e
        {
            get
            {
                return (OperationalState)m_ElState_U32;
            }
        }

        public string SoftwareRevision_s
        {
            get
            {
                return m_ElSoftwareRev_s;
            }
        }

        public uint RemainingCapacity_U32
        {
            get
            {
                return m_xtsStrRemainCap_U32;
            }
        }

        /// <summary>
        /// May have been raised by UpdateStatus to equal the remaining capacity when the agent
        /// reported less.
        /// </summary>
        public uint NominalCapacity_U32
        {
            get
            {
                return m_xtsStrNominalCap_U32;
            }
        }

        /// <summary>
        /// Returns a new Hashtable, keyed by slot, of the modules that have a name. It is built
        /// under the reader lock, so the scan never overlaps the writer lock in MinorUpdate.
        /// </summary>
        public Hashtable ModuleTable_O
        {
            get
            {
                Hashtable Table_O = new Hashtable();
                RWL.AcquireReaderLock(Timeout.Infinite);	// aquisition du verrou de lecture
                for (Int32 i = 0; i < S_NbMaxModules; i++)
                {
                    if (m_Modules_O[i].pName_c != "")
                    {
                        Table_O.Add(i, m_Modules_O[i]);
                    }
                }
                RWL.ReleaseReaderLock();	// relache du verrou de lecture
                return Table_O;
            }
        }

        /// <summary>
        /// Returns the field's own Hashtable, not a copy; the reader lock covers only the reading
        /// of the reference. Whoever holds the table sees the later Clear and refill by
        /// UpdateStatus. DiskTable_O and RaidTable_O behave the same way.
        /// </summary>
        public Hashtable ControllerTable_O
        {
            get
            {
                RWL.AcquireReaderLock(Timeout.Infinite);	// aquisition du verrou de lecture
                Hashtable Table_O = m_htControllers;
                RWL.ReleaseReaderLock();	// relache du verrou de lecture
                return Table_O;
            }
        }

        public Hashtable DiskTable_O
        {
            get
            {
                RWL.AcquireReaderLock(Timeout.Infinite);	// aquisition du verrou de lecture
                Hashtable Table_O = m_htDisks;
                RWL.ReleaseReaderLock();	// relache du verrou de lecture
                return Table_O;
            }
        }

        public Hashtable RaidTable_O
        {
            get
            {
                RWL.AcquireReaderLock(Timeout.Infinite);	// aquisition du verrou de lecture
                Hashtable Table_O = m_htRaids;
                RWL.ReleaseReaderLock();	// relache du verrou de lecture
                return Table_O;
            }
        }

        /// <summary>
        /// Apart from the constructor's initial false, this class only stores and returns the flag
        /// for its callers.
        /// </summary>
        public Boolean TrapTargetSet
        {
            get { return m_TrapTargetSet_B; }
            set { m_TrapTargetSet_B = value; }
        }

        public LocalIpTrapConfigStatus LocalIpTrapConfigStatus_e
        {
            get { return m_LocalIpTrapConfigStatus_e; }
        }

        /// <summary>
        /// Builds a new result on each call from the cached agent revision. The one accepted
        /// revision string gives OK, the constructor's '??' placeholder gives Unknown, and anything
        /// else gives NotOK.
        /// </summary>
        public AGENT_SOFT_REV AgentSoftRev_X
        {
            get
            {
                AGENT_SOFT_REV SwVersion_X;
                SwVersion_X = new AGENT_SOFT_REV();
                SwVersion_X.Revision_s = m_ElAgentSoftwareRev_s;
                SwVersion_X.Status_e = AgentSoftRevStatus.NotOK;
                if (m_ElAgentSoftwareRev_s == "01.00.02")
                {
                    SwVersion_X.Status_e = AgentSoftRevStatus.OK;
                }
                else if (m_ElAgentSoftwareRev_s == "??")
                {
                    SwVersion_X.Status_e = AgentSoftRevStatus.Unknown;
                }
                return SwVersion_X;
            }
        }

        /// <summary>
        /// SetLocalClipThreshold sets this to true once both thresholds are written, and callers
        /// may also set it.
        /// </summary>
        public Boolean TresholdsConfigured_B
        {
            set { m_TresholdsConfigured_B = value; }
            get { return m_TresholdsConfigured_B; }
        }

        /// <summary>
        /// Lists the code slots that have a name. Slots that were never filled keep a null or empty
        /// name and are skipped.
        /// </summary>
        public ArrayList Codes
        {
            get
            {
                ArrayList CodeArray_O = new ArrayList();
                foreach (CODE Code_X in m_pCode_X)
                {
                    if ((Code_X.pName_c != null) && (Code_X.pName_c != ""))
                    {
                        CodeArray_O.Add(Code_X);
                    }
                }
                return CodeArray_O;
            }
        }
        #endregion // property
        #region variable
        // members
        private ServerType m_ServerType_e;
        private String m_ElSoftwareRev_s;
        private String m_ElSn_s;
        /// <summary>
        /// Raw element state as last parsed. ElementState_e and UpdateStatus cast it to
        /// OperationalState.
        /// </summary>
        private UInt32 m_ElState_U32;
        private String m_ElAgentSoftwareRev_s;
        private sIoSignalEntry[] m_SignalTable_X;
        private UInt32 m_xtsAsRedundantPsu_U32;
        private sXtsConCfgEntry[] m_ConCfgTable_X;
        private MODULE[] m_Modules_O;
        private UInt32 m_xtsAvNbInChannel_U32;
        private UInt32 m_xtsAvNbOutChannel_U32;
        private UInt32 m_xtsAvNbAudioChannel_U32;
        private VideoStd m_xtsChnVideoStandard_e;
        private UInt32 m_xtsChnScanLines_U32;
        private UInt32 m_xtsChnScanMode_U32;
        private UInt32[] m_xtsChnRecTimeToDiskFullTable_U32;
        private UInt32 m_xtsChnCompBitRate_U32;
        private UInt32 m_xtsChnCodecFormat_U32;
        private DualLink3DMode m_3DMode_e;
        private UInt32 m_xtsXNetSpeed_U32;
        private UInt32 m_xtsXNetClipEdit_U32;
        private UInt32 m_xtsXNetNbLocalClip_U32;
        private NbLocalClipState m_xtsNbLocalClipState_e;
        private UInt32 m_xtsXNetNbNetClip_U32;
        private UInt32 m_xtsXNetDbState_U32;
        private UInt32 m_xtsXNetConState_U32;
        private UInt32 m_xtsXNetTrafficState_U32;
        private String m_xtsXNetName_s;
        private UInt32 m_xtsXNetNumber_U32;
        private UInt32 m_xtsXNetType_U32;
        private UInt32 m_xtsStrType_U32;
        private UInt32 m_xtsStrNominalCap_U32;
        private UInt32 m_xtsStrRemainCap_U32;
        private CapacityStatus m_CapacityStatus_e;
        private UInt32 m_xtsStrRedundantPsu_U32;
        private UInt32 m_xtsStrFans_U32;
        private UInt32 m_xtsThermal_U32;
        private sRaid[] m_xtsStrRaid_X;
        private sDisk[] m_xtsStrDiskTable_X;
        private sController[] m_xtsConTable_X;
        private Hashtable m_htDisks;
        private Hashtable m_htRaids;
        private Hashtable m_htControllers;
        private IPStatus m_gbe1IPStatus_e;
        private IPStatus m_gbe2IPStatus_e;
        /// <summary>
        /// Each m_State…_e field from here on keeps the state computed by the previous
        /// UpdateStatus. The next call compares with it so that it alerts only on a change to
        /// NotOK, so these fields must keep their values between cycles.
        /// </summary>
        private AlertState m_StateElState_e;
        private AlertState m_StatePSU_e;
        private AlertState m_StateSDTIConnection_e;
        private AlertState m_StateSDTITraffic_e;
        private AlertState m_StateNetDB_e;
        private AlertState[] m_StateDisk_e;
        private AlertState m_StateNbClip_e;
        private AlertState m_StateRemCap_e;
        private AlertState m_GgbPort1_e;
        private AlertState m_GgbPort2_e;
        private AlertState m_StatePSUHDX_e;
        private AlertState m_StateFanHDX_e;
        private AlertState m_StateThermal_e;
        /// <summary>
        /// Previous state per controller port, used to alert on a port only once per disconnection.
        /// </summary>
        private ControllerState[] m_pOldControllerState_e;
        /// <summary>
        /// Failure counters as seen at the previous cycle, the baseline for the read/write failure
        /// alerts.
        /// </summary>
        private RAID_RW_ERROR[] m_RaidRwErrors_X;
        private CODE[] m_pCode_X;
        private Boolean m_TrapTargetSet_B;
        /// <summary>
        /// Cache that UpdateTrapTarget fills and that ConfigureTrapTarget and TrapTargets read.
        /// </summary>
        private TRAPTARGETCONFIG m_TrapTargetConfig_X;
        private Boolean m_TresholdsConfigured_B;
        private LocalIpTrapConfigStatus m_LocalIpTrapConfigStatus_e;

        // struct
        // generic
        private struct sDisk
        {                               // include/services/csc/TP/xt/TpMibXt.h, HardDiskEntry_ts
            /// <summary>
            /// Values of one disk as read from the agent. A status of 0 or 1 marks an absent disk
            /// and ends the scan of its raid group in UpdateStatus.
            /// </summary>
            public UInt32 m_Capacity_U32;		// [in MBytes]			Hard disk capacity
            public UInt32 m_Status_U32;		    // Hard disk status
            public String pModel_c;
            public String pRevLevel_c;
            public String pSN_c;
            public Int32 m_Temperature_i;
        }

        /// <summary>
        /// m_OldSignalState_e is the state seen at the previous UpdateStatus and serves only to
        /// detect a change.
        /// </summary>
        private struct sIoSignalEntry
        {
            public String m_SignalAlias_s;
            public IoSignalType m_SignalType_e;
            public IoSignalState m_SignalState_e;
            public IoSignalState m_OldSignalState_e;
        }

        /// <summary>
        /// Raw raid values from the agent. A rebuild value below 100 means a rebuild is running
        /// and, without failed disks, shows as a Warning.
        /// </summary>
        private struct sRaid
        {
            public UInt32 m_Rebuild_U32;
            public UInt32 m_ReadRetry_U32;
            public UInt32 m_ReadFailed_U32;
            public UInt32 m_WriteRetry_U32;
            public UInt32 m_WriteFailed_U32;
        }

        /// <summary>
        /// Failure counts from the last cycle, compared with the new ones to decide whether to
        /// alert.
        /// </summary>
        private struct RAID_RW_ERROR
        {
            public UInt32 m_ReadFailed_U32;
            public UInt32 m_WriteFailed_U32;
        }

        /// <summary>
        /// Slot 0 holds the mask and gateway shown under the Mtpc keys, and slots 1 and 2 hold the
        /// two gigabit ports.
        /// </summary>
        private struct sXtsConCfgEntry
        {
            public String m_IpAddress_s;
            public String m_IpMask;
            public String m_DefGateway_s;
        }

        /// <summary>
        /// The controller type and connection state reported for one RS-422 port.
        /// </summary>
        private struct sController
        {                               // include/services/csc/TP/xt/TpMibXt.h, xtsConState
            public ControllerType m_Type_e;
            public ControllerState m_State_e;
        }

        // constants
        private static UInt32 S_MaxTrapTarget_U32 = 10;
        /// <summary>
        /// Sizes the code table and each of the GET arrays in UpdateCodes.
        /// </summary>
        private static UInt32 S_MaxCode_U32 = 40;
        /// <summary>
        /// Sizes the module table and each of the GET arrays in UpdateModules.
        /// </summary>
        public static Int32 S_NbMaxModules = 20;

        // snmp oids
        private static string S_OIDElType = "1.3.6.1.4.1.5353.2.1.1.1";
        /// <summary>
        /// Scalar OIDs are used whole. OIDs ending in '.' are table column prefixes that get a
        /// 1-based row number appended.
        /// </summary>
        private static string S_OIDElState = "1.3.6.1.4.1.5353.2.1.1.5";
        private static string S_OIDElSn = "1.3.6.1.4.1.5353.2.1.1.3";
        private static string S_OIDElSoftwareRev = "1.3.6.1.4.1.5353.2.1.1.4";
        private static string S_OIDAgentSoftRevision = "1.3.6.1.4.1.5353.2.1.3.3";
        private static string S_OIDTtNextIndex = "1.3.6.1.4.1.5353.2.1.3.5";
        /// <summary>
        /// Trap-target columns: UpdateTrapTarget appends rows 1 to 10, and ConfigureTrapTarget
        /// appends the row it writes.
        /// </summary>
        private static string S_OIDTtCfgIpAddress = "1.3.6.1.4.1.5353.2.1.3.6.1.2.";
        private static string S_OIDTtCfgEntryState = "1.3.6.1.4.1.5353.2.1.3.6.1.4.";
        private static string S_OIDIoSignalAlias = "1.3.6.1.4.1.5353.2.1.4.1.1.2.";
        private static string S_OIDIoSignalType = "1.3.6.1.4.1.5353.2.1.4.1.1.3.";
        private static string S_OIDIoSignalState = "1.3.6.1.4.1.5353.2.1.4.1.1.4.";
        private static string S_OIDElModuleName = "1.3.6.1.4.1.5353.2.1.2.1.1.3.";
        private static string S_OIDElModuleVersion = "1.3.6.1.4.1.5353.2.1.2.1.1.4.";
        // 
        // the object indicate the action that should be taken on the server
        private static string S_OIDAsAdminState = "1.3.6.1.4.1.5353.3.1.1.1";
        // The object represent the result of the power supplies control process
        private static string S_OIDAsRedundantPsu = "1.3.6.1.4.1.5353.3.1.1.2";
        // index: CodeDescrId
        private static string S_OIDAsCodDescr = "1.3.6.1.4.1.5353.3.1.1.3.1.2.";
        // index: CodeNumberId
        private static string S_OIDAsCodNumber = "1.3.6.1.4.1.5353.3.1.1.3.1.3.";
        // The object indicate the status of the log extraction 
        private static string S_OIDAsLogExtractionState = "1.3.6.1.4.1.5353.3.1.1.4";
        // index: ChangeableIndex
        private static string S_OIDConIpAddress = "1.3.6.1.4.1.5353.3.1.2.1.1.2.";
        private static string S_OIDConIpMask = "1.3.6.1.4.1.5353.3.1.2.1.1.3.";
        private static string S_OIDConDefGateway = "1.3.6.1.4.1.5353.3.1.2.1.1.4.";
        private static string S_OIDConController = "1.3.6.1.4.1.5353.3.1.2.2.1.3.";
        private static string S_OIDConState = "1.3.6.1.4.1.5353.3.1.2.2.1.4.";
        // number of input channel
        private static string S_OIDAvNbInChannel = "1.3.6.1.4.1.5353.3.1.3.1";
        // number of output channel
        private static string S_OIDAvNbOutChannel = "1.3.6.1.4.1.5353.3.1.3.2";
        // Indicates the number of audio channels
        private static string S_OIDAvNbAudioChannel = "1.3.6.1.4.1.5353.3.1.3.3";
        // Specify the 3D mode
        private static string S_OIDAv3DMode = "1.3.6.1.4.1.5353.3.1.3.4";
        // index: VideoChannelId
        private static string S_OIDChnCodecFormat = "1.3.6.1.4.1.5353.3.1.3.5.1.3.";
        private static string S_OIDChnCompBitRate = "1.3.6.1.4.1.5353.3.1.3.5.1.4.";
        private static string S_OIDChnVideoStandard = "1.3.6.1.4.1.5353.3.1.3.5.1.5.";
        private static string S_OIDChnScanLines = "1.3.6.1.4.1.5353.3.1.3.5.1.6.";
        private static string S_OIDChnScanMode = "1.3.6.1.4.1.5353.3.1.3.5.1.7.";
        private static string S_OIDChnRecTimeToDiskFull = "1.3.6.1.4.1.5353.3.1.3.5.1.9.";
        // The object represent the managment status
        private static string S_OIDXNeNumber = "1.3.6.1.4.1.5353.3.1.4.1";
        private static string S_OIDXNetName = "1.3.6.1.4.1.5353.3.1.4.2";
        private static string S_OIDXNetSpeed = "1.3.6.1.4.1.5353.3.1.4.3";
        private static string S_OIDXNetType = "1.3.6.1.4.1.5353.3.1.4.4";
        private static string S_OIDXNetClipEdit = "1.3.6.1.4.1.5353.3.1.4.5";
        // represent the number of clips stored on the element
        private static string S_OIDXNetNbLocalClip = "1.3.6.1.4.1.5353.3.1.4.6";
        private static string S_OIDXNetNbLocalClipThreshold = "1.3.6.1.4.1.5353.3.1.4.7";
        private static string S_OIDXNetNbLocalClipState = "1.3.6.1.4.1.5353.3.1.4.8";
        // represent the number of clips available in the network
        private static string S_OIDXNetNbNetClip = "1.3.6.1.4.1.5353.3.1.4.9";
        // represent the state of the network database
        private static string S_OIDXNetDbState = "1.3.6.1.4.1.5353.3.1.4.10";
        // represent the connection state
        private static string S_OIDXNetConState = "1.3.6.1.4.1.5353.3.1.4.11";
        // represent the traffic state
        private static string S_OIDXNetTrafficState = "1.3.6.1.4.1.5353.3.1.4.12";
        // The object represent the storage capacity
        private static string S_OIDStrType = "1.3.6.1.4.1.5353.3.1.5.1";
        // in MBytes
        private static string S_OIDStrNominalcap = "1.3.6.1.4.1.5353.3.1.5.3";
        // in MBytes
        private static string S_OIDStrRemaincap = "1.3.6.1.4.1.5353.3.1.5.4";
        // in MBytes
        private static string S_OIDStrRemaincapWarning = "1.3.6.1.4.1.5353.3.1.5.5";
        private static string S_OIDStrCapStatus = "1.3.6.1.4.1.5353.3.1.5.6";
        private static string S_OIDStrRedundantPsu = "1.3.6.1.4.1.5353.3.1.5.7";
        private static string S_OIDStrFans = "1.3.6.1.4.1.5353.3.1.5.8";
        private static string S_OIDStrThermal = "1.3.6.1.4.1.5353.3.1.5.9";
        // index: raidId, table size: XTs_MaxStrRaid 
        private static string S_OIDStrRaidRebuild = "1.3.6.1.4.1.5353.3.1.5.10.1.2.";
        private static string S_OIDStrRaidReadRetry = "1.3.6.1.4.1.5353.3.1.5.10.1.3.";
        private static string S_OIDStrRaidReadFailed = "1.3.6.1.4.1.5353.3.1.5.10.1.4.";
        private static string S_OIDStrRaidWriteRetry = "1.3.6.1.4.1.5353.3.1.5.10.1.5.";
        private static string S_OIDStrRaidWriteFailed = "1.3.6.1.4.1.5353.3.1.5.10.1.6.";
        // index: diskIndex, table size: XTs_MaxStrDisk 
        private static string S_OIDStrDskCapacity = "1.3.6.1.4.1.5353.3.1.5.11.1.6.";
        private static string S_OIDStrDskSN = "1.3.6.1.4.1.5353.3.1.5.11.1.4.";
        private static string S_OIDStrDskState = "1.3.6.1.4.1.5353.3.1.5.11.1.8.";
        private static string S_OIDStrDskTemperature = "1.3.6.1.4.1.5353.3.1.5.11.1.7.";
        private static string S_OIDStrDskModel = "1.3.6.1.4.1.5353.3.1.5.11.1.3.";
        private static string S_OIDStrDskRevLevel = "1.3.6.1.4.1.5353.3.1.5.11.1.5.";

        /// <summary>
        /// ActivateAgentLog writes this OID.
        /// </summary>
        private static string S_OIDxtsDbgMask = "1.3.6.1.4.1.5353.6.1.1.1";
        // Element parameters (description, options, part number, revison...)
        // compatible both with XT & XL
        private static string[] S_pOIDElementMib_s = {S_OIDSysName, S_OIDSysContact, S_OIDSysdescr, S_OIDElType, // version DD 6.X
                                                      S_OIDElState, S_OIDElSn, S_OIDElSoftwareRev, 
                                                      S_OIDAgentSoftRevision,
                                                      S_OIDIoSignalAlias+"1", S_OIDIoSignalAlias+"2", 
                                                      S_OIDIoSignalType+"1", S_OIDIoSignalType+"2", 
                                                      S_OIDIoSignalState+"1", S_OIDIoSignalState+"2"};


        // XTaS specifics
        // TP MIB 0 (Server Status)
        private static string[] S_pOIDXTMIB0_s = {  S_OIDConController+"1", S_OIDConController+"2",
                                                    S_OIDConController+"3", S_OIDConController+"4",
                                                    S_OIDConController+"5", S_OIDConController+"6",
                                                    S_OIDConState+   "1", S_OIDConState+   "2",
                                                    S_OIDConState+"3", S_OIDConState+"4",
                                                    S_OIDConState+"5", S_OIDConState+"6",
                                                    S_OIDStrRaidReadRetry+   "1", S_OIDStrRaidReadRetry+   "2",
                                                    S_OIDStrRaidReadRetry+"3", S_OIDStrRaidReadFailed+   "1",
                                                    S_OIDStrRaidReadFailed+   "2",  S_OIDStrRaidReadFailed+   "3",
                                                    S_OIDStrRaidWriteRetry+   "1", S_OIDStrRaidWriteRetry+   "2",
                                                    S_OIDStrRaidWriteRetry+   "3", S_OIDStrRaidWriteFailed+   "1",
                                                    S_OIDStrRaidWriteFailed+   "2",  S_OIDStrRaidWriteFailed+   "3"};
        /// <summary>
        /// Second status batch: PSU state, addresses of rows 2 and 3, masks and gateways, channel
        /// counts, channel 1 video values, the six recording times, and network and storage health.
        /// UpdateStatus needs a branch for each OID here, or the OID's value is never stored.
        /// </summary>
        private static string[] S_pOIDXTMIB1_s = {  // server configuration & status
                                                    S_OIDAsRedundantPsu,
                                                    S_OIDConIpAddress+"2", S_OIDConIpAddress+"3",
                                                    S_OIDConIpMask+"1", S_OIDConIpMask+"2",
                                                    S_OIDConIpMask+"3", S_OIDConDefGateway+"1",
                                                    S_OIDConDefGateway+"2", S_OIDConDefGateway+"3",
                                                    //
                                                    S_OIDAvNbInChannel, S_OIDAvNbOutChannel, S_OIDAvNbAudioChannel,
                                                    S_OIDChnVideoStandard+"1", S_OIDChnScanLines+"1", S_OIDChnScanMode+"1",
                                                    S_OIDChnRecTimeToDiskFull+"1", S_OIDChnRecTimeToDiskFull+"2",
                                                    S_OIDChnRecTimeToDiskFull+"3",S_OIDChnRecTimeToDiskFull+"4",
                                                    S_OIDChnRecTimeToDiskFull+"5", S_OIDChnRecTimeToDiskFull+"6",
                                                    //
                                                    S_OIDXNetClipEdit, S_OIDXNetNbLocalClip, S_OIDXNetNbLocalClipState,
                                                    S_OIDXNetNbNetClip, 
                                                    S_OIDXNetDbState, S_OIDXNetConState, S_OIDXNetTrafficState, S_OIDXNetType,
                                                    //
                                                    S_OIDStrType, S_OIDStrNominalcap, S_OIDStrRemaincap, S_OIDStrCapStatus, 
                                                    S_OIDStrRedundantPsu, S_OIDStrFans, S_OIDStrThermal};
        /// <summary>
        /// Third status batch: rebuild values of raids 1 to 3 and the temperature and state of
        /// disks 1 to 15, the inputs of the raid and disk checks in UpdateStatus.
        /// </summary>
        private static string[] S_pOIDXTMIB2_s = { // Raid status
                                                   S_OIDStrRaidRebuild  +"1",
                                                   S_OIDStrRaidRebuild+   "2",
                                                   S_OIDStrRaidRebuild+   "3",
                                                   // disks status
                                                   S_OIDStrDskTemperature+"1", S_OIDStrDskTemperature+   "2", S_OIDStrDskTemperature+   "3",
                                                   S_OIDStrDskTemperature+"4", S_OIDStrDskTemperature+   "5",
                                                   S_OIDStrDskTemperature+"6", S_OIDStrDskTemperature+   "7", S_OIDStrDskTemperature+   "8",
                                                   S_OIDStrDskTemperature+"9", S_OIDStrDskTemperature+   "10", S_OIDStrDskTemperature+   "11",
                                                   S_OIDStrDskTemperature+"12",S_OIDStrDskTemperature+   "13", S_OIDStrDskTemperature+   "14",
                                                   S_OIDStrDskTemperature+"15",
                                                   S_OIDStrDskState+"1", S_OIDStrDskState+"2", S_OIDStrDskState+"3", S_OIDStrDskState+"4",
                                                   S_OIDStrDskState+"5", S_OIDStrDskState+"6", S_OIDStrDskState+"7", S_OIDStrDskState+"8",
                                                   S_OIDStrDskState+"9", S_OIDStrDskState+"10", S_OIDStrDskState+"11", S_OIDStrDskState+"12",
                                                   S_OIDStrDskState+"13", S_OIDStrDskState+"14", S_OIDStrDskState+"15"};
        /// <summary>
        /// First configuration batch: model and revision of disks 1 to 15, requested only when
        /// POLLING_SERVER_CONFIG is set.
        /// </summary>
        private static string[] S_pOIDXTMIB3_s = { // disks model
                                                    S_OIDStrDskModel+"1", S_OIDStrDskModel+"2", S_OIDStrDskModel+"3",
                                                    S_OIDStrDskModel+"4", S_OIDStrDskModel+"5", S_OIDStrDskModel+"6", S_OIDStrDskModel+"7",
                                                    S_OIDStrDskModel+"8", S_OIDStrDskModel+"9", S_OIDStrDskModel+"10", S_OIDStrDskModel+"11",
                                                    S_OIDStrDskModel+"12", S_OIDStrDskModel+"13", S_OIDStrDskModel+"14", S_OIDStrDskModel+"15",
                                                    // disks revision levels
                                                    S_OIDStrDskRevLevel+"1", S_OIDStrDskRevLevel+"2", S_OIDStrDskRevLevel+"3", S_OIDStrDskRevLevel+"4",
                                                    S_OIDStrDskRevLevel+"5", S_OIDStrDskRevLevel+"6", S_OIDStrDskRevLevel+"7", S_OIDStrDskRevLevel+"8",
                                                    S_OIDStrDskRevLevel+"9", S_OIDStrDskRevLevel+"10", S_OIDStrDskRevLevel+"11", S_OIDStrDskRevLevel+"12",
                                                    S_OIDStrDskRevLevel+"13", S_OIDStrDskRevLevel+"14", S_OIDStrDskRevLevel+"15"};
        /// <summary>
        /// Second configuration batch: disk serial numbers and capacities, plus the 3D mode,
        /// network number, name and speed, and channel 1 codec and bit rate. These values,
        /// including the speed that decides 'Stand-alone', change only on configuration polls or,
        /// for the name, through MinorUpdate.
        /// </summary>
        private static string[] S_pOIDXTMIB4_s = { // disks S/N
                                                   S_OIDStrDskSN+"1", S_OIDStrDskSN+"2", S_OIDStrDskSN+"3", S_OIDStrDskSN+"4",
                                                   S_OIDStrDskSN+"5", S_OIDStrDskSN+"6", S_OIDStrDskSN+"7", S_OIDStrDskSN+"8",
                                                   S_OIDStrDskSN+"9", S_OIDStrDskSN+"10", S_OIDStrDskSN+"11", S_OIDStrDskSN+"12",
                                                   S_OIDStrDskSN+"13", S_OIDStrDskSN+"14", S_OIDStrDskSN+"15",
                                                   // disks capacity
                                                   S_OIDStrDskCapacity+"1", S_OIDStrDskCapacity+"2", S_OIDStrDskCapacity+"3", S_OIDStrDskCapacity+"4",
                                                   S_OIDStrDskCapacity+"5", S_OIDStrDskCapacity+"6", S_OIDStrDskCapacity+"7", S_OIDStrDskCapacity+"8",
                                                   S_OIDStrDskCapacity+"9", S_OIDStrDskCapacity+"10", S_OIDStrDskCapacity+"11", S_OIDStrDskCapacity+"12",
                                                   S_OIDStrDskCapacity+"13", S_OIDStrDskCapacity+"14", S_OIDStrDskCapacity+"15",
                                                   S_OIDAv3DMode, S_OIDXNeNumber, S_OIDXNetName, S_OIDXNetSpeed, 
                                                   S_OIDChnCodecFormat+"1", S_OIDChnCompBitRate+"1"
                                                  };
        #endregion  // variable
    };
}
