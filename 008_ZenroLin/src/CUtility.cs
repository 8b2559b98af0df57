/*
 * Static helpers shared across the program: choosing a local address through a native routing
 * call, ICMP ping, string and OID parsing for SNMP values, formatting of times, dates and MAC
 * addresses, a line-based log writer and version parsing. The only state is the static
 * LogsEnabled_b flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using SNMPDll;
using System.Collections;
namespace ZenroLin
{
    public class CUtility
    {
        // retourne l'adresse Ip par l'API GetBestIpAddress a partir d'une adresse de destination
        [DllImport("IPHelper.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 GetBestIpAddress(UInt32 _DestinationIPAddress_U32, out UInt32 _pBestIPAddress_U32);

        // retourne la meilleure IP local par rapport a la destination
        public static IPAddress S_getBestLocalIpAddress(IPAddress _DestIpAddress)
        {
            IPAddress v_Result_O = new IPAddress(new byte[]{0,0,0,0});
            UInt32 v_IPAddress_U32 = 0;
            // IPAddress.Address is the IPv4 value as a long and throws for IPv6 addresses; it is
            // cast to 32 bits for the native call.
            if (GetBestIpAddress((uint)_DestIpAddress.Address, out v_IPAddress_U32) == 0)
            {
                v_Result_O.Address = (long)v_IPAddress_U32;
            }

            IPAddress v_IpAddress_O = null;
            IPAddress[] v_IpAddresses_O = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress v_Ip_X in v_IpAddresses_O)
            {
                // Compares by text against this machine's DNS addresses, skipping loopback, and
                // keeps the matching instance from the local list.
                if (!IPAddress.IsLoopback(v_Ip_X) && v_Result_O.ToString() == v_Ip_X.ToString())
                {
                    v_IpAddress_O = v_Ip_X;
                    break;
                }
            }
            if (v_IpAddress_O == null)
            {
                foreach (IPAddress v_Ip_X in v_IpAddresses_O)
                {
                    if (!IPAddress.IsLoopback(v_Ip_X))
                    {
                        v_IpAddress_O = v_Result_O;
                        break;
                    }
                }
            }
            
            return v_IpAddress_O;
        }

        // ping ICMP
        public static IPStatus S_ICMPPing(string hostNameOrIpAddress, UInt32 _TimeOut_U32)
        {
            IPStatus v_Result_e = IPStatus.Unknown;
            using (Ping v_Ping_O = new Ping())
            {
                // Any exception, such as a name that cannot be resolved, leaves the result as
                // IPStatus.Unknown.
                try
                {
                    byte[] v_IcmpPingBuffer_b = System.Text.Encoding.ASCII.GetBytes(new string('.', 32));
                    // The payload is 32 dot characters; the options set a TTL of 50 and the
                    // don't-fragment flag.
                    PingOptions v_PingOption_O = new PingOptions(50, true);
                    PingReply v_PingReply_O = v_Ping_O.Send(hostNameOrIpAddress, (int)_TimeOut_U32, v_IcmpPingBuffer_b, v_PingOption_O);
                    v_Result_e = v_PingReply_O.Status;
                }
                catch (Exception)
                {

                }
            }
            return v_Result_e;
        }

        public static  string S_strCheck(string _s)
        {
            // new char[1] holds one '\0', so TrimEnd strips every trailing null before trailing
            // spaces are removed. Example: ab, a space and two nulls become ab; ab, a null and a
            // space keep the null, because the string doesn't end in one.
            if (_s.EndsWith("\0"))
                _s = _s.TrimEnd(new char[1]);
            _s = _s.TrimEnd(new char[] { ' ' });
            return _s;
        }

        // fusion de la hastable _ht2 avec la hastable _ht1
        public static void S_MergeHt(Hashtable _ht1, Hashtable _ht2)
        {
            // Entries of _ht2 under integer keys 1, 2, 3 and so on are added to _ht1 under keys
            // following its count, stopping at the first missing key. Example: _ht1 with 3 entries
            // and _ht2 with keys 1 and 2 gives new keys 4 and 5. Hashtable.Add throws
            // ArgumentException if such a key already exists in _ht1.
            int v_Nb_i = _ht1.Count;
            int v_Idx_i = 1;
            while (_ht2.Contains(v_Idx_i) == true)
            {
                int v_Idx2_i = v_Nb_i + v_Idx_i;
                _ht1.Add(v_Idx2_i, _ht2[v_Idx_i]);
                v_Idx_i++;
            }
        }

        // recupere l'indice de tableau a partir d'un OID. Ex <IfTable_O.IfDescr_SNMP_O.3> retourne 2.
        // utile pour enlever le decalage de +1 pour les tables dans SNMP.
        public static UInt32 S_GetArrayIndexFromOID(string _OID_s)
        {
            return (S_GetLastNumberFromOID(_OID_s) - 1);
        }

        // recupere le dernier nombre d'un OID <IfTable_O.IfDescr_SNMP_O.3> retourne 3.
        public static UInt32 S_GetLastNumberFromOID(string _OID_s)
        {
            // With no dot, LastIndexOf returns -1 and the whole string is parsed; a non-numeric
            // tail throws FormatException.
            return UInt32.Parse(_OID_s.Substring(_OID_s.LastIndexOf(".") + 1));
        }

        // recupere l'indice d'une IpAddress dans un oid. Ex IpAddrTable_O.IpAdEntAddr_SNMP_O.192.168.128.46 retourne 192.168.128.46
        public static string S_GetIpAddessIndexFromOID(string _OID_s)
        {
            string v_Result_c = string.Empty;
            if (_OID_s.Length > 0)
            {
                // Walks back over four dots so the result is the last four dot-separated parts.
                // Example: prefix.a.b.c.d returns a.b.c.d. A string with fewer than three dots
                // makes Substring throw ArgumentOutOfRangeException.
                int v_Index_i = _OID_s.LastIndexOf(".");
                string v_ipAdress_c = _OID_s.Substring(0, v_Index_i);
                v_Index_i = v_ipAdress_c.LastIndexOf(".");
                string v_ipAdress2_c = v_ipAdress_c.Substring(0, v_Index_i);
                v_Index_i = v_ipAdress2_c.LastIndexOf(".");
                v_Index_i = v_ipAdress2_c.Substring(0, v_Index_i).LastIndexOf(".");
                v_Result_c = _OID_s.Substring(v_Index_i + 1, _OID_s.Length - v_Index_i - 1);
            }
            return v_Result_c;
        }

        private static bool m_LogsEnabled_b;
        public static bool LogsEnabled_b
        {
            set { m_LogsEnabled_b = value; }
            get { return m_LogsEnabled_b; }
        }

        // convertie un temps en sec en une chaine hh:mm:ss
        public static string S_TimeInSecToString(UInt32 _TimeInSec)
        {
            // Example: 3725 seconds gives 1 hour with 125 left, then 2 minutes and 5 seconds, so
            // 01:02:05; hours above 99 just print more digits.
            UInt32 v_hours_U32 = _TimeInSec / 3600;
            _TimeInSec = _TimeInSec - (v_hours_U32 * 3600);
            UInt32 v_minutes_U32 = _TimeInSec / 60;
            UInt32 v_seconds_U32 = _TimeInSec - (v_minutes_U32 * 60);
            return v_hours_U32.ToString("D2") + ":" + v_minutes_U32.ToString("00") + ":" + v_seconds_U32.ToString("00");
        }

        /// <summary>
        /// Decodes the date and time from the byte array that came from an SNMP response.
        /// </summary>
        /// <param name="_pData_b">The data.</param>
        public static string DecodeDateAndTime(byte[] _pData_b)
        {
            string v_Result_s = string.Empty;
            int v_Length_i = (_pData_b != null) ? _pData_b.GetLength(0) : 0;
            // Null or fewer than four bytes give an empty string.
            if (v_Length_i > 3)
            {
                // The year spans two bytes, high byte first (the first byte times 256 plus the
                // second); the month and day follow at one byte each.
                int v_Year_X = (_pData_b[0] << 8) + _pData_b[1];
                int v_Month_X = _pData_b[2];
                int v_Day_X = _pData_b[3];
                // Missing hour, minute or second bytes default to 0, and bytes after the seventh
                // are ignored.
                int v_Hour24_X = (v_Length_i > 4)?_pData_b[4]:0;
                int v_Minute_X = (v_Length_i > 5) ? _pData_b[5] : 0;
                int v_Second_X = (v_Length_i > 6) ? _pData_b[6] : 0;
                v_Result_s = v_Year_X.ToString("0000") + "-" + v_Month_X.ToString("00") + "-" + v_Day_X.ToString("00") + " " + v_Hour24_X.ToString("00") + ":" + v_Minute_X.ToString("00") + ":" + v_Second_X.ToString("00");
            }
            return v_Result_s;
        }

        // convertie une addresse MAC sous la forme d'une suite d'octets en une chaine de caracteres suite hexa
        public static string S_DecodePhysAddress(byte[] _pData_b)
        {
            string v_Result_s = string.Empty;
            if (_pData_b != null)
            {
                for (int v_Idx_i = 0; v_Idx_i < _pData_b.Length; v_Idx_i++)
                {
                    // Two uppercase hex digits per byte with no separator, so 0x0A and 0xFF give
                    // 0AFF.
                    v_Result_s += string.Format("{0:X2}", _pData_b[v_Idx_i]);
                }
            }
            return v_Result_s;
        }

        public static void S_ToLogFile(string _LogFileName_s, string _Data_s)
        {
            StreamWriter v_LogFile_O = null;
            try
            {
                // Appends to the file, creating it if needed; each line holds the local time, the
                // managed thread id and the text, separated by tabs. Failures while opening or
                // writing are swallowed.
                v_LogFile_O = new StreamWriter(_LogFileName_s, true);
                v_LogFile_O.AutoFlush = true;
                v_LogFile_O.WriteLine(DateTime.Now.ToString() + "\t" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "\t" + _Data_s);
            }
            catch
            {

            }
            finally
            {
                if (v_LogFile_O != null)
                {
                    v_LogFile_O.Close();
                }
            }
        }

        public static bool S_ParseVersion(string _Version_s, out UInt32 _MajorVersion_U32, out UInt32 _MinorVersion_U32)
        {
            _MajorVersion_U32 = 0;
            _MinorVersion_U32 = 0;
            // An empty string returns false with both outputs at 0.
            if (_Version_s.Length == 0)
            {
                return false;
            }

            // Major is the number before the first dot and minor the number after the last dot, so
            // 2.10 gives 2 and 10, and 1.2.3 gives 1 and 3. Text with no dot or a non-numeric part
            // returns false.
            int v_pos_i = _Version_s.IndexOf(".");
            if (v_pos_i < 0 || !UInt32.TryParse(_Version_s.Substring(0, v_pos_i), out _MajorVersion_U32))
                return false;

            v_pos_i = _Version_s.LastIndexOf(".");
            if (v_pos_i < 0 || !UInt32.TryParse(_Version_s.Substring(v_pos_i + 1), out _MinorVersion_U32))
                return false;

            return true;
        }
    }
}
