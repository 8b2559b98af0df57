/*
 * Holds source, target, start and end strings and a recursive flag.
 */
using System;

namespace ZenroLin
{
   public struct ExtractLogInfo
    {
        public String m_Src_s;
        public String m_Trg_s;
        public String m_Start_O;
	    public String m_End_O;
        public Boolean m_Recursive;
     }
}
