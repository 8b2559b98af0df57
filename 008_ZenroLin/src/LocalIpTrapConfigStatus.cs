/*
 * Local trap configuration states; Unknown is zero, so it is the default value.
 */
namespace ZenroLin
{
    public enum LocalIpTrapConfigStatus
    {
        Unknown       = 0,
        OK            = 1,
        NotInService  = 2,
        NotPresent    = 3,
        NoFreeEntry   = 4,
        NotReady      = 5
    }
}
