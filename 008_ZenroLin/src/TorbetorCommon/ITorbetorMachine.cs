/*
 * Declares the contract for a Torbetor machine: its description, product list, agent software
 * revision, local trap configuration status and list of trap targets. Its operations refresh or
 * change those targets and turn on agent logging; each takes a Hashtable of parameters and returns
 * a HostErrorStatus.
 */
using System.Collections;
using ZenroLin.Host;
using System.Net;

namespace ZenroLin.TorbetorCommon
{
    public struct PRDT_DESCRIPTION
    {
        public TorbetorPdrtType PdrtType_e;
        public TorbetorPrdtState PrdtState_e;
        public string SoftwareRev_s;
        public string SerialNumber_s;
        public string Description_s;
    }

    /// <summary>
    /// Internal counterpart of PRDT_DESCRIPTION, with shorter field names and an extra
    /// MgPrdtDescription_s string.
    /// </summary>
    internal struct PRDT_ENTRY
    {
        public TorbetorPdrtType Type_e;
        public string SerialNumber_s;
        public string Description_s;
        public string SoftRev_s;
        public TorbetorPrdtState State_e;
        public string MgPrdtDescription_s;
    }
    /// <summary>
    /// Numbered from 1, so a default TRAPTARGETENTRY holds state 0, which is none of these members.
    /// </summary>
    internal enum TrapTargetEntryState
    {
        NotInService = 1,
        Active = 2,
        NotReady = 3,
        Create = 4,
        Destroy = 5
    }

    internal struct TRAPTARGETENTRY
    {
        public IPAddress IpAddress_0;
        public TrapTargetEntryState TrapTargetEntryState_e;
    }
    /// <summary>
    /// Unknown is 0, so a field that has not been set reads as Unknown.
    /// </summary>
    public enum LocalIpTrapConfigStatus
    {
        Unknown,
        OK,
        NotInService, 
        NotPresent,
        NoFreeEntry,
        NotReady,
        InsufficientRights
    }
    public enum TrapTargetOperation
    {
        Add,
        Remove
    }

    public interface ITorbetorMachine
    {
        string Description_s { get; }
        ArrayList Prdts_O { get; }
        AGENT_SOFT_REV AgentSoftRev_X { get; }
        LocalIpTrapConfigStatus LocalIpTrapConfigStatus_e { get; }
        System.Collections.ArrayList TrapTargets_O { get; }
        HostErrorStatus UpdateTrapTarget(Hashtable _htParams);
        HostErrorStatus ConfigureTrapTarget(Hashtable _htParams, IPAddress _IPAddress_O, TrapTargetOperation _Operation_e);
        HostErrorStatus ActivateAgentLog(Hashtable _htParams);
        StateVariable GetStateVar(string _Key);
    }
}
