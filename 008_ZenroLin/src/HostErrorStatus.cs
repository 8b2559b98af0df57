/*
 * Host operation results. CXNetMgr writes polled alerts only on Success and treats an Update that
 * throws as SnmpError.
 */
namespace ZenroLin
{
    public enum HostErrorStatus
    {
        Unknown                        =   -1,
        Success                        =    0,
        BadArgument                    =    2,
        ICMPError                      =    3,
        BadHostType                    = 1000,
        SnmpError                      = 1001,
        SnmpTrapTargetNoFreeEntry      = 1002
    };

}
