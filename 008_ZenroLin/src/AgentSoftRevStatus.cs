/*
 * Three-valued status in which Unknown, being zero, is the default value.
 */
namespace ZenroLin
{
    public enum AgentSoftRevStatus
    {
        Unknown,
        OK,
        NotOK
    }
}
