using System;
using System.Net;

namespace CsMidevel.MidevelSocket
{
    public class MidevelSocket
    {
        /************************************
         *          public methode
         ************************************/
        /// <summary>
        /// "a.b.c.d" -> { a, b, c, d }. Throws FormatException on a string that is not an address.
        /// </summary>
        static public Byte[] IPAddressToByte(String _pIpAddress_c)
        {
            return IPAddress.Parse(_pIpAddress_c).GetAddressBytes();
        }

        static public String ByteToIPAddressString(Byte[] _pIpAddress_U8)
        {
            return new IPAddress(_pIpAddress_U8).ToString();
        }
    }
}
