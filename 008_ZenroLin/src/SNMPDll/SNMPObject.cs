using System;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Enum: SNMPOIDType
    //
    // Description: Type of a value to set; the value is the BER tag. The callers
    //  spell the same type in several ways, hence the aliases.
    //	
    //******************************************************************************
    public enum SNMPOIDType
    {
        INTEGER         = 0x02,
        INTEGER_T       = INTEGER,
        Integer32       = INTEGER,
        ASN_INTEGER32   = INTEGER,
        OCTETSTRING     = 0x04,
        OctetString     = OCTETSTRING,
        Address         = 0x40,
        IP_ADDRESS      = Address,
        GAUGE_T         = 0x42
    }

    //******************************************************************************
    //
    // Class: SNMPObject
    //
    // Description: An object identifier to get, walk or set ("1.3.6.1.2.1.1.1.0";
    //  leading and trailing dots are ignored)
    //	
    //******************************************************************************
    public class SNMPObject
    {
        private string  mOID_s;
        private uint[]  mOID_U32;

        public SNMPObject(string _OID_s)
        {
            mOID_s = _OID_s.Trim().Trim('.');

            // A malformed OID leaves null here; the agent then reports it as an error
            string[] parts = mOID_s.Split('.');
            if (parts.Length >= 2 && Array.TrueForAll(parts, x => uint.TryParse(x, out uint v)))
            {
                mOID_U32 = Array.ConvertAll(parts, x => uint.Parse(x));
            }
        }

        internal uint[] OID_U32
        {
            get { return mOID_U32; }
        }

        public override string ToString()
        {
            return mOID_s;
        }
    }
}
