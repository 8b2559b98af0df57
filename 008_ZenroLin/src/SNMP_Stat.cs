/*
 * Holds five integer counters; Reset sets all of them to zero with one chained assignment.
 */
using System;

namespace ZenroLin
{
    public struct SNMP_STAT
    {
        public Int32 MeanTime_i;
        public Int32 Count_i;
        public Int32 MinTime_i;
        public Int32 MaxTime_i;
        public Int32 NbTimeOut_i;
        public void Reset()
        {
            MeanTime_i = MinTime_i = MaxTime_i = Count_i = NbTimeOut_i = 0;
        }
    }
}
