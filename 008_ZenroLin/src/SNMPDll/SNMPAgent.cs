using System;
using System.Collections;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Class: SNMPAgent
    //
    // Description: SNMP v1 access to one agent (UDP 161). Results are Hashtables keyed
    //  1..n, each entry a Hashtable { "oid": string, "value": CSnmpData }.
    //	
    //******************************************************************************
    public class SNMPAgent
    {
        public SNMPAgent(string _IpAddress_s, string _ReadCommunity_s, string _WriteCommunity_s, int _TimeOut_i)
        {
            throw new NotImplementedException();
        }

        public Hashtable getValues(SNMPObject[] _pObjects_O)
        {
            throw new NotImplementedException();
        }

        public Hashtable walk(SNMPObject[] _pObjects_O)
        {
            throw new NotImplementedException();
        }

        public void setValue(SNMPObject _Object_O, SNMPOIDType _Type_e, string _Value_s)
        {
            throw new NotImplementedException();
        }

        // null when the last request succeeded
        public CSNMPError GetLastError()
        {
            throw new NotImplementedException();
        }
    }
}
