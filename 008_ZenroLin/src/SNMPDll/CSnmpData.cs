using System;
using System.Text;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Class: CSnmpData
    //
    // Description: A value read from an agent or a trap: its BER tag and content
    //	
    //******************************************************************************
    public class CSnmpData
    {
        private byte    mType_u8;
        private byte[]  mValue_pu8;

        internal CSnmpData(byte _Type_u8, byte[] _Value_pu8)
        {
            mType_u8    = _Type_u8;
            mValue_pu8  = _Value_pu8;
        }

        internal byte Type_u8
        {
            get { return mType_u8; }
        }

        //******************************************************************************
        // Method: ToString ()
        // Description: Decimal for numbers, dotted OID, dotted IP address, or text
        //******************************************************************************
        public override string ToString()
        {
            switch (mType_u8)
            {
                case CBer.TAG_INTEGER:
                    return CBer.DecodeInteger(mValue_pu8).ToString();

                case CBer.TAG_COUNTER32:
                case CBer.TAG_GAUGE32:
                case CBer.TAG_TIMETICKS:
                case CBer.TAG_COUNTER64:
                    return CBer.DecodeUnsigned(mValue_pu8).ToString();

                case CBer.TAG_OID:
                    return CBer.OIDToString(CBer.DecodeOID(mValue_pu8));

                case CBer.TAG_IPADDRESS:
                    return string.Join(".", Array.ConvertAll(mValue_pu8, x => x.ToString()));

                case CBer.TAG_OCTETSTRING:
                case CBer.TAG_OPAQUE:
                    return Encoding.Default.GetString(mValue_pu8);

                default:
                    // NULL and the v2c exceptions (noSuchObject, endOfMibView...) have no value
                    return string.Empty;
            }
        }

        //******************************************************************************
        // Method: Bytes ()
        // Description: The raw bytes of the value (octet strings: MAC address, DateAndTime)
        //******************************************************************************
        public byte[] Bytes()
        {
            return mValue_pu8;
        }
    }
}
