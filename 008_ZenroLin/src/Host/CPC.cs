/*
 * Monitors a host configured as a plain PC. The base class's polling calls UpdateStatus, which
 * passes the work to a CHostResources helper. That helper is built on the inherited host-resources
 * MIB object and the given process list, and the machine type is fixed to Other. Drives,
 * interfaces and process info are read from the helper, and assigning ProcessInfo_O hands the new
 * list to its UpdateProcessList.
 */
using System.Collections;

namespace ZenroLin.Host
{
    //******************************************************************************
    //
    // Class: CPC
    //
    //******************************************************************************
    class CPC : CHostBase
    {
        private CHostResources  mHostResources_O;

        //==============================================================================
        //	Public Methods
        //==============================================================================

        public CPC(string hostNameOrAddress, ArrayList _ProcessList_O) : base(hostNameOrAddress, HostBaseType.PC)
        {
            mHostResources_O = new CHostResources(m_Snmpv2Mib_O, _ProcessList_O);
        }

        protected override void UpdateStatus(UPDATE_PARAMS _Params_X, ref UPDATE_RESULTS _Results_X)
        {
            mHostResources_O.UpdateStatus( _Params_X, ref _Results_X, TorbetorMachineType.Other );
        }

        public override string GetNameIdentifier()
        {
            // The trimmed SNMP system name is preferred; if it is empty, the configured host name
            // or address is returned instead, so the identifier is never an empty string.
            string local_Name_s = m_Snmpv2Mib_O.SysName_s.Trim();

            if (local_Name_s == string.Empty)
            {
                local_Name_s = this.hostNameOrIpAddress;
            }

            return local_Name_s;
        }

        public ArrayList Drives_O
        {
            get
            {
                return mHostResources_O.Drives_O;
            }
        }

        public ArrayList Interfaces_O
        {
            get
            {
                return mHostResources_O.Interfaces_O;
            }
        }

        public ArrayList ProcessInfo_O
        {
            get
            {
                return mHostResources_O.ProcessInfo_O;
            }
            set
            {
                mHostResources_O.UpdateProcessList(value);
            }
        }
    }
}
