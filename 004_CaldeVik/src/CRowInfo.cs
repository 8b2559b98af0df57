/*
 * Holds what one grid row stands for: either a host group, or a host plus the index of the product
 * it shows. The reference that does not apply stays null.
 */
using ZenroLin.Host;

namespace CaldeVik
{
    internal class CRowInfo
    {
        private CHostGroup mHostGroup_O;
        private IHost mHost_O;
        /// <summary>
        /// Zero for group rows, and for hosts that have no products.
        /// </summary>
        private int mPrdtIndex_i;

        public CRowInfo(IHost _Host_O, int _PrdtIndex_i)
        {
            mHost_O = _Host_O;
            mPrdtIndex_i = _PrdtIndex_i;
            mHostGroup_O = null;
        }

        public CRowInfo(CHostGroup _HostGroup_O)
        {
            mHostGroup_O = _HostGroup_O;
            mPrdtIndex_i = 0;
            mHost_O = null;
        }

        public IHost Host_O
        {
            get { return mHost_O; }
        }

        public CHostGroup HostGroup_O
        {
            get { return mHostGroup_O; }
        }

        public int PrdtIndex_i
        {
            get { return mPrdtIndex_i; }
        }
    }
}
