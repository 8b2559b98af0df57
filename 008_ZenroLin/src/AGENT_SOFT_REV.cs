/*
 * Pairs a revision text with a status of Unknown, OK or NotOK.
 */
using System;

namespace ZenroLin
{
    public struct AGENT_SOFT_REV
    {
        public AgentSoftRevStatus   Status_e;
        public String               Revision_s;
    }
}
