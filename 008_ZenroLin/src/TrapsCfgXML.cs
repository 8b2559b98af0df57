/*
 * Trap target types: an address paired with its entry state, numbered from 1 so that zero matches
 * no state, and an Add or Remove operation.
 */
using System.Net;

namespace ZenroLin
{
    internal struct TRAPTARGETENTRY
    {
        public IPAddress IpAddress_0;
        public TrapTargetEntryState TrapTargetEntryState_e; 
    };

    internal enum TrapTargetEntryState
    {
        NotInService = 1,
        Active       = 2,
        NotReady     = 3,
        Create       = 4,
        Destroy      = 5
    }

    public enum TrapTargetOperation
    {
        Add,
        Remove
    }
}
