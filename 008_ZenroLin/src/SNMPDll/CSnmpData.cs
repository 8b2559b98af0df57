using System;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Class: CSnmpData
    //
    // Description: A value read from an agent or a trap
    //	
    //******************************************************************************
    public class CSnmpData
    {
        //******************************************************************************
        // Method: ToString ()
        // Description: Decimal for numbers, dotted OID, dotted IP address, or text
        //******************************************************************************
        public override string ToString()
        {
            throw new NotImplementedException();
        }

        //******************************************************************************
        // Method: Bytes ()
        // Description: The raw bytes of the value (octet strings: MAC address, DateAndTime)
        //******************************************************************************
        public byte[] Bytes()
        {
            throw new NotImplementedException();
        }
    }
}
