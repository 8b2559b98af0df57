/*
 * Adapts a host's base object to the IXServer and ITorbetorMachine interfaces by routing each
 * property and command to whichever server generation the host holds. Every member reads
 * m_Host.HostBase_O again and branches on HostBaseType: Xserver goes straight to the CXServerV1
 * object, while TorbetorMachine goes to the CTorbetorMachineMgr and, for most members, on to its
 * nested XServer_O. Trap target, agent revision and agent log members instead go through the
 * CTorbetorAgent type that both generations share. Most commands first require HostType.AXS and
 * return BadHostType otherwise. Members backed only by the newer generation answer Xserver hosts
 * with SnmpObjectNotAvailable or with Unknown, zero, empty or null defaults. The only state is the
 * host reference, and no member keeps results between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using ZenroLin.Host;





namespace ZenroLin.TorbetorXserver
{
    //
    // ******** class CXServer ********
    //

    internal class CXServer: IXServer, ITorbetorMachine
    {
        //
        // ******** Constructor ********
        //

        public CXServer( CHost _Host_0 )
        {
            // The host reference is the only state this class holds. It must not be null, because
            // every member dereferences m_Host.HostBase_O, and the base object is looked up again
            // on each access rather than kept here.
            m_Host = _Host_0;
        }

        //
        // ******** Properties ********
        //

        public string Description_s
        {
            get
            {
                // A host of any other base type gets an empty string. ToString repeats the same
                // branches and returns the same value.
                string s_Ret = string.Empty;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                {
                    // For Xserver the identifier comes from the server object itself, whereas the
                    // TorbetorMachine branch asks the manager rather than its nested XServer_O.
                    s_Ret = (m_Host.HostBase_O as CXServerV1).GetNameIdentifier();
                }
                else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    s_Ret = (m_Host.HostBase_O as CTorbetorMachineMgr).GetNameIdentifier();
                }
                return s_Ret;
            }
        }

        public ArrayList Prdts_O
        {
            // A new one-element list is built on each read. It holds a boxed copy of the PrdDesc_X
            // struct, so changing the list or its element does not reach the host.
            get { return new ArrayList { PrdDesc_X }; }
        }

        public AGENT_SOFT_REV AgentSoftRev_X
        {
            get
            {
                AGENT_SOFT_REV X_AgentSoftRev;
                // default zeroes every field. The two lines below then set what an unsupported
                // host reports: an empty revision and Unknown status.
                X_AgentSoftRev = default(AGENT_SOFT_REV);
                X_AgentSoftRev.Revision_s = "";
                X_AgentSoftRev.Status_e = AgentSoftRevStatus.Unknown;
                // Both generations derive from CTorbetorAgent, so the agent revision is read from
                // the shared base type. Other hosts get an empty revision with Unknown status.
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    X_AgentSoftRev = (m_Host.HostBase_O as CTorbetorAgent).AgentSoftRev_X;
                }
                return X_AgentSoftRev;
            }
        }

        public LocalIpTrapConfigStatus LocalIpTrapConfigStatus_e
        {
            get
            {
                // Unknown is returned for any base type other than the two agent-derived
                // generations.
                LocalIpTrapConfigStatus e_LocalIpTrapConfigStatus = LocalIpTrapConfigStatus.Unknown;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    e_LocalIpTrapConfigStatus = (m_Host.HostBase_O as CTorbetorAgent).LocalIpTrapConfigStatus_e;
                }
                return e_LocalIpTrapConfigStatus;
            }
        }

        public ArrayList TrapTargets_O
        {
            get
            {
                // Hosts of other base types get null rather than an empty list, so callers must
                // test for it before iterating.
                ArrayList TrapTargets_O = null;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    TrapTargets_O = (m_Host.HostBase_O as CTorbetorAgent).TrapTargets;
                }
                return TrapTargets_O;
            }
        }

        public HostErrorStatus UpdateTrapTarget(Hashtable _htParams)
        {
            // Unlike most commands here, the trap target calls gate only on HostBaseType and never
            // on HostType.AXS. Any other base type gets BadHostType.
            HostErrorStatus HostErrorStatus_e = HostErrorStatus.BadHostType;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                HostErrorStatus_e = (m_Host.HostBase_O as CTorbetorAgent).UpdateTrapTarget(_htParams);
            }
            return HostErrorStatus_e;
        }

        public HostErrorStatus ConfigureTrapTarget(Hashtable _htParams, IPAddress _IPAddress_O, TrapTargetOperation _Operation_e)
        {
            HostErrorStatus HostErrorStatus_e = HostErrorStatus.BadHostType;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver || m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                // The IP address and operation go to the agent unchanged; this layer checks
                // neither of them.
                HostErrorStatus_e = (m_Host.HostBase_O as CTorbetorAgent).ConfigureTrapTarget(_htParams, _IPAddress_O, _Operation_e);
            }
            return HostErrorStatus_e;
        }

        public HostErrorStatus ActivateAgentLog(Hashtable _htParams)
        {
            // The check here is on HostType, not HostBaseType. An AXS host whose base object is
            // not a CTorbetorAgent would make the as-cast below null.
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            else
            {
                CTorbetorAgent HostMgr = m_Host.HostBase_O as CTorbetorAgent;
                return HostMgr.ActivateAgentLog(_htParams);
            }
        }

        public TorbetorPrdtState PrdtState_e
        {
            get
            {
                // Each read rebuilds the whole PrdDesc_X struct from the host. Reading PrdtState_e
                // and then SoftwareRev_s therefore makes two separate reads, not one snapshot.
                return PrdDesc_X.PrdtState_e;
            }
        }

        public string SoftwareRev_s
        {
            get
            {
                // Returns string.Empty when the host is neither generation, which comes from the
                // default set in PrdDesc_X.
                return PrdDesc_X.SoftwareRev_s;
            }
        }

        public Hashtable Boards_O
        {
            get
            {
                Hashtable BoardTable_O = null;
                // Boards are read directly on Xserver and through the nested XServer_O on
                // TorbetorMachine. Any other base type yields null.
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                {
                    BoardTable_O = (m_Host.HostBase_O as CXServerV1).BoardTable_O;
                }
                else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    BoardTable_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.BoardTable_O;
                }
                return BoardTable_O;
            }
        }

        public Hashtable Ctrlers_O
        {
            get
            {
                Hashtable ControllerTable_O = null;
                // Controllers, codes and channels need both HostType.AXS and a matching base type,
                // while Boards_O checks only the base type. Any other combination yields null.
                if (m_Host.HostBase_O.HostType_e == HostType.AXS)
                {
                    if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                    {
                        ControllerTable_O = (m_Host.HostBase_O as CXServerV1).ControllerTable_O;
                    }
                    else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                    {
                        // The second generation keeps these tables on its nested XServer_O, not on
                        // the manager itself.
                        ControllerTable_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.ControllerTable_O;
                    }
                }
                return ControllerTable_O;
            }
        }

        public ArrayList Codes_O
        {
            get
            {
                ArrayList Codes_O = null;
                if (m_Host.HostBase_O.HostType_e == HostType.AXS)
                {
                    if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                    {
                        Codes_O = (m_Host.HostBase_O as CXServerV1).Codes_O;
                    }
                    else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                    {
                        Codes_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.Codes_O;
                    }
                }
                return Codes_O;
            }
        }

        public ArrayList Channels_O
        {
            get
            {
                ArrayList Channels_O = null;
                if (m_Host.HostBase_O.HostType_e == HostType.AXS)
                {
                    if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                    {
                        Channels_O = (m_Host.HostBase_O as CXServerV1).Channels_O;
                    }
                    else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                    {
                        Channels_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.Channels_O;
                    }
                }
                return Channels_O;
            }
        }

        public STORAGE_INFO StorageInfo_X
        {
            get
            {
                STORAGE_INFO X_StorageInfo;
                // Every field is set before the branches because C# requires a local struct to be
                // fully assigned before it is returned. A field added to STORAGE_INFO must get a
                // default here too.
                X_StorageInfo.NominalCapacity_U32 = 0;
                X_StorageInfo.RemainingCapacity_U32 = 0;
                X_StorageInfo.StrType_e = XsrvStrType.Unknown;
                X_StorageInfo.RaidType_e = RaidType.Unknown;
                // These fresh empty collections mean callers on unsupported hosts receive empty
                // enclosure, disk and raid containers rather than null.
                X_StorageInfo.Enclosures_O = new ArrayList();
                X_StorageInfo.Disks_O = new Hashtable();
                X_StorageInfo.Raids_O = new Hashtable();
                X_StorageInfo.LoopRec_e = LoopRecording.Unknown;
                X_StorageInfo.FieldCounter_U32 = 0;
                X_StorageInfo.FieldCounterStatus_e = RecFieldCounterStatus.Unknown;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                {
                    // The whole struct is replaced by the server's value, so none of the defaults
                    // above survive on either supported branch.
                    X_StorageInfo = (m_Host.HostBase_O as CXServerV1).StorageInfo_X;
                }
                else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    X_StorageInfo = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.StorageInfo_X;
                }
                return X_StorageInfo;
            }
        }


        public SERVER_SYSTEM_INFO SrvSystemInfo_X
        {
            get
            {
                // The system info, SFP bandwidth, temperature and network values below exist only
                // on the TorbetorMachine generation. Xserver hosts receive the zero, empty or
                // Unknown defaults.
                SERVER_SYSTEM_INFO X_SystemInfo;
                // These two assignments are what make the struct fully assigned for the return. A
                // field added to SERVER_SYSTEM_INFO would need its own default here.
                X_SystemInfo.OsRamCapacity_U32 = 0; 
                X_SystemInfo.HardwareEdition_s = "";
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    X_SystemInfo = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.SrvSystemInfo_X;
                }
                return X_SystemInfo;
            }
        }

        public List<SFP_BANDWIDTH_ENTRY> SfpBandwidth
        {
            get
            {
                // Null rather than an empty list is returned when the host is not a
                // TorbetorMachine.
                List<SFP_BANDWIDTH_ENTRY> lSfpBandwidth = null;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    lSfpBandwidth = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.SfpBandwidth;
                }
                return lSfpBandwidth;
            }
        }

        public SERVER_HARDWARE_TEMPERATURE SrvHardTemperature
        {
            get
            {
                SERVER_HARDWARE_TEMPERATURE X_HardTemp;
                // Each field is set one by one to satisfy definite assignment. The codec entries
                // get new empty lists rather than null, so VCodec and VCodecState can be iterated
                // on any host.
                X_HardTemp.Board = 0;
                X_HardTemp.Memory = 0;
                X_HardTemp.Storage = 0;
                X_HardTemp.CPU = 0;
                X_HardTemp.VCodec = new ArrayList();

                X_HardTemp.BoardState = TemperatureState.Unknown;
                X_HardTemp.MemoryState = TemperatureState.Unknown;
                X_HardTemp.StorageState = TemperatureState.Unknown;
                X_HardTemp.CPUState = TemperatureState.Unknown;
                X_HardTemp.VCodecState = new ArrayList();
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    X_HardTemp = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.SrvHardTemperature;
                }
                return X_HardTemp;
            }
        }

        public List<ETHCFG_ENTRY> EthCfg
        {
            get
            {
                // Null is returned unless the host is a TorbetorMachine.
                List<ETHCFG_ENTRY> lEthCfg = null;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    lEthCfg = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.EthCfg;
                }
                return lEthCfg;
            }
        }

        public List<INTERFACE_IP_ENTRY> IpInterface
        {
            get
            {
                List<INTERFACE_IP_ENTRY> lIpInterface = null;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    // The value comes from the callee's IPInterface member. Only the base type
                    // gates it, not HostType.
                    lIpInterface = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.IPInterface;
                }
                return lIpInterface;
            }
        }

        public PcLanState PcLanMode
        {
            get
            {
                // Unknown is the default for any host that is not TorbetorMachine.
                PcLanState ePcLanMode = PcLanState.Unknown;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    ePcLanMode = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.PcLanMode;
                }
                return ePcLanMode;
            }
        }

       
        

        //
        // ******** Methods ********
        //

        public HostErrorStatus Halt(Hashtable _htParams)
        {
            // Halt and the commands after it, except GetStateVar, start with this HostType gate. A
            // non-AXS host is refused before its base type is looked at.
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            
            // The initial Success is overwritten in both branches, so the result is always the
            // server's own status.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            // Only Halt uses a plain else. Every AXS host that is not Xserver is treated as
            // TorbetorMachine, so a third base type would end up in a failed cast here.
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).Halt(_htParams);
            }
            else
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.Halt(_htParams);
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus StartLogExtraction(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            
            // An AXS host whose base type matches neither branch skips both calls and gets this
            // initial Success.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).StartLogExtraction( _htParams);
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.StartLogExtraction(_htParams);
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus LogExtractionFinished(Hashtable _htParams, ref bool _Finished_b)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }

           
            // _Finished_b is passed by ref and only the server call writes it. On the BadHostType
            // return, or when no branch matches, the caller's own initial value comes back
            // unchanged.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).LogExtractionFinished(_htParams, ref _Finished_b);
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.LogExtractionFinished(_htParams, ref _Finished_b);
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus GetHddFreeKBytes(Hashtable _htParams, int _DiskNumber, ref uint _HddFreeKBytes_U32)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }

            
            // _HddFreeKBytes_U32 keeps the caller's value unless a server call runs, and
            // _DiskNumber reaches the server unchecked. A Success from the fall-through case
            // leaves the value untouched.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).GetHddFreeKBytes(_htParams, _DiskNumber, ref _HddFreeKBytes_U32);
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.GetHddFreeKBytes(_htParams, _DiskNumber, ref _HddFreeKBytes_U32);
            }
            return e_HostErrorStatus;
        }
        
        public HostErrorStatus InstallLinuxVersion(Hashtable _htParams, string _PinguCmd_S, out string _PinguCmdStatus_S)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                // The out string must be set on every path before returning, so each early exit
                // writes the name of the status it returns.
                _PinguCmdStatus_S = "BadHostType";
                return HostErrorStatus.BadHostType;
            }

            // The first server generation has no shell command object. The status string is set
            // by the callee on the last path and by the branches above otherwise.
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                _PinguCmdStatus_S = "SnmpObjectNotAvailable";
                return HostErrorStatus.SnmpObjectNotAvailable;
            }
            // Every AXS host that is not Xserver reaches this call; there is no separate
            // TorbetorMachine test.
            return  (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.InstallLinuxVersion(_htParams,_PinguCmd_S, out _PinguCmdStatus_S);
            
        }

        public HostErrorStatus UpdateRamCapacity(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            // BadHostType stays the result for an AXS host of any other base type, and for a
            // TorbetorMachine whose agent revision is not OK.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.BadHostType;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = HostErrorStatus.SnmpObjectNotAvailable;
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                CTorbetorMachineMgr HostMgr = m_Host.HostBase_O as CTorbetorMachineMgr;
                // The agent version is fetched only while its status is Unknown, and the status is
                // read again afterwards, so a fetch that succeeds lets the update run in the same
                // call. For example, if UpdateAgentVersion turns Unknown into OK, the revision
                // string is passed on. If the status stays Unknown, nothing is sent and
                // BadHostType is returned.
                if (HostMgr.AgentSoftRev_X.Status_e == AgentSoftRevStatus.Unknown)
                {
                    HostMgr.UpdateAgentVersion(_htParams);
                }
                if (HostMgr.AgentSoftRev_X.Status_e == AgentSoftRevStatus.OK)
                {
                    // The RAM update takes the agent's revision string, which is why an OK
                    // revision status is required first.
                    e_HostErrorStatus = HostMgr.XServer_O.UpdateRamCapacity(_htParams, HostMgr.AgentSoftRev_X.Revision_s);
                }
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus Reboot(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            
            // As in StartLogExtraction, an AXS host of neither base type falls through to Success
            // with no call made.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).Reboot(_htParams);
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.Reboot(_htParams);
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus ResetAlertsTreshold()
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }

            // The reset only sets TresholdsConfigured_B to false through the server object's
            // setter. Any AXS host gets Success, even one of neither base type.
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                (m_Host.HostBase_O as CXServerV1).TresholdsConfigured_B = false;
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.TresholdsConfigured_B = false;
            }
            return HostErrorStatus.Success;
        }

        public HostErrorStatus UpdateCodes(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            // Codes are refreshed through the same two-way dispatch. An AXS host of another base
            // type gets Success with no call.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).UpdateCodes(_htParams);
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.UpdateCodes(_htParams);
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus UpdateBoards(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            // Unlike the Boards_O getter, which checks only the base type, this command also
            // requires HostType.AXS before dispatching.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CXServerV1).UpdateBoards(_htParams);
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.UpdateBoards(_htParams);
            }
            return e_HostErrorStatus;
        }

        public StateVariable GetStateVar(string _Key)
        {
            // There is no host-type check: the key goes to whatever base object the host holds, of
            // any type.
            return m_Host.HostBase_O.GetStateVar(_Key);
        }

        public uint CurrentRevision
        {
            get
            {
                // Zero doubles as the "no revision" value for hosts that are not TorbetorMachine.
                uint u32_CurrentRev = 0; 
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    u32_CurrentRev = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.CurrentRevision;
                }
                return u32_CurrentRev;
            }
        }        

        public List<string> InstalledVersions_O
        {
            get
            {
                // An empty list, never null, is the default. The TorbetorMachine branch returns the
                // callee's list instead.
                List<string> l_InstalledVersions_O = new List<string>();
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    l_InstalledVersions_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.InstalledVersions_O;
                }
                return l_InstalledVersions_O;
            }
        }

        public HostErrorStatus UpdateInstalledVersionAndCurrentRevision(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            // The installed-version and revision objects exist only on the TorbetorMachine
            // generation. Xserver is therefore rejected with a distinct status before the
            // dispatch.
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                return HostErrorStatus.SnmpObjectNotAvailable;
            }
            // Only AXS hosts that are not Xserver get this far. One that is not TorbetorMachine
            // either falls through to Success with no call.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.UpdateInstalledVersionAndCurrentRevision(_htParams);
            }
            return e_HostErrorStatus;
        }

        public HostErrorStatus RemoveInstalledVersion(Hashtable _htParams, string _VersionName_s)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                return HostErrorStatus.SnmpObjectNotAvailable;
            }
            // _VersionName_s goes to the server unchanged; this layer does not check it against
            // InstalledVersions_O.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.RemoveInstalledVersion(_htParams, _VersionName_s);
            }
            return e_HostErrorStatus;
        }

        //************* Public methods ***********************
        public override string ToString()
        {
            // Builds the same identifier as Description_s, with string.Empty for other base types,
            // so a host of either generation prints as its name identifier.
            string HostDescription = string.Empty;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                HostDescription = (m_Host.HostBase_O as CXServerV1).GetNameIdentifier();
            }
            else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                HostDescription = (m_Host.HostBase_O as CTorbetorMachineMgr).GetNameIdentifier();
            }
            return HostDescription;
        }

        public static string s_ConvertCapacityToString(uint _TimeInSec)
        {
            // Splits a count of seconds into hours, minutes and seconds by integer division. For
            // 3725, the hour is 1 and 125 seconds remain; that gives 2 minutes and 5 seconds,
            // formatted as "01:02:05".
            uint u32_Time = _TimeInSec / 3600;
            _TimeInSec -= (u32_Time * 3600);
            uint u32_Time2 = _TimeInSec / 60;
            uint u32_Time3 = _TimeInSec - (u32_Time2 * 60);
            // D2 and "00" pad to at least two digits but do not cap the width, so hours can grow
            // wider. 360000 gives "100:00:00", uint.MaxValue gives "1193046:28:15" and 0 gives
            // "00:00:00".
            return (u32_Time.ToString("D2") + ":" + u32_Time2.ToString("00") + ":" + u32_Time3.ToString("00"));
        }

        /// <summary>
        /// Remote LSM data exists only on the TorbetorMachine generation. Xserver is refused with
        /// SnmpObjectNotAvailable.
        /// </summary>
        public HostErrorStatus UpdateLsmRemote(Hashtable _htParams)
        {
            if (m_Host.HostBase_O.HostType_e != HostType.AXS)
            {
                return HostErrorStatus.BadHostType;
            }
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
            {
                return HostErrorStatus.SnmpObjectNotAvailable;
            }
            // As in UpdateInstalledVersionAndCurrentRevision, an AXS host that is neither Xserver
            // nor TorbetorMachine gets Success with no call.
            HostErrorStatus e_HostErrorStatus = HostErrorStatus.Success;
            if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
            {
                e_HostErrorStatus = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.UpdateLsmRemote(_htParams);
            }
            return e_HostErrorStatus;
        }

        public List<LSM_REMOTE> LsmRemote_O
        {
            get
            {
                // An empty list, never null, is the default for hosts that are not TorbetorMachine.
                List<LSM_REMOTE> l_LsmRemote_O = new List<LSM_REMOTE>();
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    l_LsmRemote_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O.LsmRemote_O;
                }
                return l_LsmRemote_O;
            }
        }

        //************* Private properties ***********************
        PRDT_DESCRIPTION PrdDesc_X
        {
            get
            {
                // Starts from Unknown and empty values so the struct is fully assigned before
                // being returned for unsupported hosts. The TorbetorMachine branch copies the
                // fields one by one from the second-generation object.
                PRDT_DESCRIPTION x_Prdt;
                x_Prdt.PdrtType_e = TorbetorPdrtType.Unknown;
                x_Prdt.PrdtState_e = TorbetorPrdtState.Unknown;
                x_Prdt.Description_s = string.Empty;
                x_Prdt.SerialNumber_s = string.Empty;
                x_Prdt.SoftwareRev_s = string.Empty;
                if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.Xserver)
                {
                    // The first generation already exposes a complete PRDT_DESCRIPTION, so it
                    // replaces all the defaults at once.
                    x_Prdt = (m_Host.HostBase_O as CXServerV1).PrdDesc_X;
                }
                else if (m_Host.HostBase_O.HostBaseType_e == HostBaseType.TorbetorMachine)
                {
                    CXServerV2 CXServerV2_O = (m_Host.HostBase_O as CTorbetorMachineMgr).XServer_O;
                    // Field names differ between the generations: Type_e feeds PdrtType_e, State_e
                    // feeds PrdtState_e, and SoftRev_s feeds SoftwareRev_s, which is the value
                    // that SoftwareRev_s and Prdts_O report.
                    x_Prdt.PdrtType_e = CXServerV2_O.Type_e;
                    x_Prdt.PrdtState_e = CXServerV2_O.State_e;
                    x_Prdt.SoftwareRev_s = CXServerV2_O.SoftRev_s;
                    x_Prdt.SerialNumber_s = CXServerV2_O.SerialNumber_s;
                    x_Prdt.Description_s = CXServerV2_O.Description_s;
                }
                return x_Prdt;
            }
        }
        
        //********* Fields **********
        CHost m_Host;
    }
}
