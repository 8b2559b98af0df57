using System;
using System.Collections;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Class: CTrapData
    //
    // Description: A received trap (v1 or v2c)
    //	
    //******************************************************************************
    public class CTrapData
    {
        public string       IPAddress;          // Agent address of the trap
        public string       NotifyEnterprise;   // Enterprise OID (dotted)
        public Hashtable    Data;               // Varbinds keyed 1..n: { "oid", "value" }
    }

    //******************************************************************************
    //
    // Class: CTrapListener
    //
    // Description: Receives traps on UDP 162 on its own thread
    //	
    //******************************************************************************
    public abstract class CTrapListener
    {
        public void Start()
        {
            throw new NotImplementedException();
        }

        public void stop()
        {
            throw new NotImplementedException();
        }

        protected abstract void NotifyNewTrap(CTrapData _TrapData_O);
        protected abstract void NotifyTrapError(CSNMPError _TrapError_O);
        protected abstract void NotifyTrapDecodingError(string _ErrorDescription_s);
    }
}
