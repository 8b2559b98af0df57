/*
 * Sends SNMP v1 get, get-next and set requests over UDP to one agent and hands back the returned
 * variables as Hashtables numbered from 1. getValues puts every object into a single get request.
 * walk issues one get-next at a time per object and stops when the reply leaves that object's
 * subtree. setValue turns a text value into bytes by type and sends it with the write community.
 * All three clear mLastError_O first and go through Request, which resolves the host, sends once
 * from a fresh socket and waits for the reply carrying the same request id; any failure is left in
 * mLastError_O for GetLastError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Class: SNMPAgent
    //
    // Description: SNMP v1 access to one agent (UDP 161). v1 keeps the noSuchName
    //  error status the host detection relies on. Results are Hashtables keyed
    //  1..n, each entry a Hashtable { "oid": string, "value": CSnmpData }.
    //	
    //******************************************************************************
    public class SNMPAgent
    {
        //==============================================================================
        //	General member attributes
        //==============================================================================

        private const int   SNMP_VERSION_1  = 0;
        private const int   SNMP_PORT       = 161;
        /// <summary>
        /// In SNMP v1 an error status of 2 is noSuchName; walk takes it on a get-next as the end of
        /// the agent's MIB view rather than as a failure.
        /// </summary>
        private const int   SNMP_ERROR_NO_SUCH_NAME = 2;

        /// <summary>
        /// Shared by every agent instance and thread: it starts at a random value below 65536 and
        /// Request advances it with Interlocked.Increment, so concurrent requests get distinct ids.
        /// </summary>
        private static int  sRequestId_i    = new Random().Next(0x10000);

        private string      mHost_s;
        private string      mReadCommunity_s;
        private string      mWriteCommunity_s;
        /// <summary>
        /// Milliseconds for the whole wait of one request, counted from the send; each request is
        /// sent once and is not resent.
        /// </summary>
        private int         mTimeOut_i;
        /// <summary>
        /// Null after a successful call; each public method resets it before doing anything, so it
        /// only ever describes the latest call.
        /// </summary>
        private CSNMPError  mLastError_O;

        //==============================================================================
        //	Public Methods
        //==============================================================================

        public SNMPAgent(string _IpAddress_s, string _ReadCommunity_s, string _WriteCommunity_s, int _TimeOut_i)
        {
            // Nothing is checked or resolved here: the host may be a name or an address literal,
            // and Resolve looks it up again on every request.
            mHost_s             = _IpAddress_s;
            mReadCommunity_s    = _ReadCommunity_s;
            mWriteCommunity_s   = _WriteCommunity_s;
            mTimeOut_i          = _TimeOut_i;
        }

        //******************************************************************************
        //
        // Method: getValues ()
        //
        // Description: Gets all the objects in one request
        //
        // Return value: the values in the order of the objects (empty on error)
        //
        //******************************************************************************
        public Hashtable getValues(SNMPObject[] _pObjects_O)
        {
            // Filled by Add in response order, so the keys are 1..n.
            Hashtable rc_O = new Hashtable();
            List<CVarBind> request = new List<CVarBind>();
            List<CVarBind> response;

            mLastError_O = null;
            foreach (SNMPObject object_O in _pObjects_O)
            {
                // A malformed OID stops the call before anything is sent, even if earlier objects
                // were valid: the result stays empty and the error is set.
                if (!CheckOID(object_O)) return rc_O;
                // Get requests carry NULL values: tag NULL with empty content.
                request.Add(new CVarBind(object_O.OID_U32, new CSnmpData(CBer.TAG_NULL, new byte[0])));
            }

            // All objects share one PDU, so an error status caused by a single object fails the
            // whole request and the result stays empty.
            if (Request(CBer.PDU_GET, mReadCommunity_s, request, out response))
            {
                foreach (CVarBind vb in response)
                {
                    // Request has checked that the reply has as many values as were asked for, so
                    // entry k is the k-th varbind of the reply.
                    Add(rc_O, vb);
                }
            }
            return rc_O;
        }

        //******************************************************************************
        //
        // Method: walk ()
        //
        // Description: Walks the subtree of each object with get-next requests, one
        //  subtree after the other
        //
        // Return value: the values of all the subtrees (those read before an error)
        //
        //******************************************************************************
        public Hashtable walk(SNMPObject[] _pObjects_O)
        {
            // Keys keep counting across subtrees: walking two objects that yield 3 and 2 values
            // gives keys 1 to 5.
            Hashtable rc_O = new Hashtable();

            mLastError_O = null;
            foreach (SNMPObject object_O in _pObjects_O)
            {
                if (!CheckOID(object_O)) return rc_O;

                uint[] root_U32 = object_O.OID_U32;
                // Starting from the root itself makes the first get-next return the first object
                // after the root.
                uint[] current_U32 = root_U32;
                while (true)
                {
                    List<CVarBind> request = new List<CVarBind>();
                    List<CVarBind> response;
                    request.Add(new CVarBind(current_U32, new CSnmpData(CBer.TAG_NULL, new byte[0])));

                    if (!Request(CBer.PDU_GETNEXT, mReadCommunity_s, request, out response))
                    {
                        // noSuchName on a get-next is the v1 end of the MIB view
                        if (mLastError_O.ExceptionType_e == ErrorType.SnmpPdpErrorException
                        &&  mLastError_O.SnmpErrorStatus == SNMP_ERROR_NO_SUCH_NAME)
                        {
                            // Clearing the error makes an ordinary end of walk count as success;
                            // the loop then moves on to the next object.
                            mLastError_O = null;
                            break;
                        }
                        // A timeout or any other error ends the whole walk: later objects are not
                        // walked, and the values already gathered, including those of earlier
                        // subtrees, are returned with the error still set.
                        return rc_O;
                    }

                    // Request guarantees exactly one varbind here, since exactly one was sent.
                    CVarBind vb = response[0];

                    // End of the subtree: another branch, end of the MIB view (v2c), or no progress
                    if (vb.Value_O.Type_u8 == CBer.TAG_ENDOFMIBVIEW
                    ||  !IsInSubtree(root_U32, vb.OID_U32)
                    ||  Compare(vb.OID_U32, current_U32) <= 0)
                    {
                        // The ordering test stops an agent that answers with the same or an
                        // earlier OID from looping forever. Example: walking root 1.3.6.1.2.1.1
                        // and receiving 1.3.6.1.2.1.2.1.0 ends this subtree because the reply no
                        // longer starts with the root.
                        break;
                    }
                    Add(rc_O, vb);
                    // The next get-next continues from the OID just returned.
                    current_U32 = vb.OID_U32;
                }
            }
            return rc_O;
        }

        //******************************************************************************
        //
        // Method: setValue ()
        //
        // Description: Sets one object with the write community
        //
        // Parameters:
        //  -_Object_O: object to set
        //  -_Type_e: type of the value
        //  -_Value_s: the value as text (number, dotted IP address or string)
        //
        //******************************************************************************
        public void setValue(SNMPObject _Object_O, SNMPOIDType _Type_e, string _Value_s)
        {
            List<CVarBind> request = new List<CVarBind>();
            List<CVarBind> response;
            byte[] value_pu8;

            mLastError_O = null;
            // A malformed OID returns with the error set and nothing sent.
            if (!CheckOID(_Object_O)) return;

            try
            {
                switch (_Type_e)
                {
                    case SNMPOIDType.INTEGER:
                        // Invariant culture, so "-5" parses the same on every locale; text that is
                        // not a number throws and is caught below.
                        value_pu8 = CBer.EncodeInteger(int.Parse(_Value_s, CultureInfo.InvariantCulture));
                        break;
                    case SNMPOIDType.GAUGE_T:
                        // Parsed as unsigned, so a negative value or one above 4294967295 throws
                        // and is reported as a bad value.
                        value_pu8 = CBer.EncodeInteger(uint.Parse(_Value_s, CultureInfo.InvariantCulture));
                        break;
                    case SNMPOIDType.Address:
                        value_pu8 = IPAddress.Parse(_Value_s).GetAddressBytes();
                        break;
                    default:
                        // Octet strings and any other SNMPOIDType value are sent as text in the
                        // system's default code page.
                        value_pu8 = Encoding.Default.GetBytes(_Value_s);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A value that can't be converted is reported as a class error, and no request
                // goes out.
                mLastError_O = new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.Error, 0,
                    "Bad value '" + _Value_s + "' for " + _Type_e + ": " + ex.Message);
                return;
            }

            // The SNMPOIDType value is used as the BER tag byte as is.
            request.Add(new CVarBind(_Object_O.OID_U32, new CSnmpData((byte)_Type_e, value_pu8)));
            // The returned flag and varbinds are ignored; the outcome of a set is only visible
            // through GetLastError.
            Request(CBer.PDU_SET, mWriteCommunity_s, request, out response);
        }

        //******************************************************************************
        //
        // Method: GetLastError ()
        //
        // Return value: the error of the last request, null when it succeeded
        //
        //******************************************************************************
        public CSNMPError GetLastError()
        {
            return mLastError_O;
        }

        //==============================================================================
        //	Private Methods
        //==============================================================================

        //******************************************************************************
        //
        // Method: Request ()
        //
        // Description: Sends one request and waits for its response until the time out
        //
        // Return value: true with the response varbinds, false with mLastError_O set
        //
        //******************************************************************************
        private bool Request(byte _PduType_u8, string _Community_s, List<CVarBind> _Request_O, out List<CVarBind> _Response_O)
        {
            // Set first so every failure path leaves the caller's list null.
            _Response_O = null;

            // Resolved anew for each request; nothing is cached between calls.
            IPAddress address_O = Resolve();
            if (address_O == null)
            {
                mLastError_O = new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.BadAddress, 0,
                    "Host name or address " + mHost_s + " can't be resolved");
                return false;
            }

            // Interlocked keeps ids unique across threads, and the mask keeps them non-negative
            // when the counter wraps: int.MinValue & 0x7FFFFFFF is 0.
            int requestId_i = Interlocked.Increment(ref sRequestId_i) & 0x7FFFFFFF;
            byte[] request_pu8 = CBer.EncodeRequest(SNMP_VERSION_1, _Community_s, _PduType_u8, requestId_i, _Request_O);
            // 64 KB holds any UDP datagram.
            byte[] buffer_pu8 = new byte[65536];

            // A new IPv4 datagram socket per request, closed by the using block on every return
            // path; this is why Resolve only returns IPv4 addresses.
            using (Socket socket_O = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                try
                {
                    socket_O.SendTo(request_pu8, new IPEndPoint(address_O, SNMP_PORT));
                }
                catch (SocketException ex)
                {
                    mLastError_O = new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.UdpReceiveFailed, 0,
                        "SNMP request to " + mHost_s + " can't be sent: " + ex.Message);
                    return false;
                }

                // The deadline is fixed once, so datagrams that are received and skipped below
                // don't extend the total wait.
                DateTime end_O = DateTime.Now.AddMilliseconds(mTimeOut_i);
                while (true)
                {
                    int remaining_i = (int)(end_O - DateTime.Now).TotalMilliseconds;
                    // Poll takes microseconds, hence the factor 1000. Example: with a 2000 ms
                    // timeout and a stray datagram read after 500 ms, the next Poll waits about
                    // 1500000 µs.
                    if (remaining_i <= 0 || !socket_O.Poll(remaining_i * 1000, SelectMode.SelectRead))
                    {
                        mLastError_O = new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.Timeout, 0,
                            "No SNMP response from " + mHost_s + " within " + mTimeOut_i + " ms");
                        return false;
                    }

                    CPdu pdu_O;
                    try
                    {
                        // ReceiveFrom needs an endpoint to fill in; the sender address it reports
                        // is not used afterwards.
                        EndPoint from_O = new IPEndPoint(IPAddress.Any, 0);
                        int length_i = socket_O.ReceiveFrom(buffer_pu8, ref from_O);
                        pdu_O = CBer.DecodeMessage(buffer_pu8, length_i);
                    }
                    catch (Exception)
                    {
                        // ICMP errors and stray or garbled datagrams: keep waiting
                        continue;
                    }

                    // Only a response with this request's id ends the wait; any other message,
                    // such as a late reply to an earlier request, is dropped and the wait goes on
                    // to the same deadline.
                    if (pdu_O.Type_u8 != CBer.PDU_RESPONSE || pdu_O.RequestId_i != requestId_i)
                    {
                        continue;
                    }

                    if (pdu_O.ErrorStatus_i != 0)
                    {
                        // Agent-side errors carry the agent's status number, which is what lets
                        // walk recognise noSuchName.
                        mLastError_O = new CSNMPError(ErrorType.SnmpPdpErrorException, SnmpClassStatus.Success, pdu_O.ErrorStatus_i,
                            "SNMP error status " + pdu_O.ErrorStatus_i + " (index " + pdu_O.ErrorIndex_i + ") from " + mHost_s);
                        return false;
                    }

                    // The count check is what lets getValues map answers by position and walk read
                    // response[0] directly.
                    if (pdu_O.VarBinds_O.Count != _Request_O.Count)
                    {
                        mLastError_O = new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.Error, 0,
                            "SNMP response from " + mHost_s + " has " + pdu_O.VarBinds_O.Count + " values for " + _Request_O.Count + " requested");
                        return false;
                    }

                    _Response_O = pdu_O.VarBinds_O;
                    return true;
                }
            }
        }

        /// <summary>
        /// An address literal is returned without any DNS lookup. Otherwise the first IPv4 address
        /// found for the name is used. A failed lookup, or a name that has only non-IPv4 addresses,
        /// gives null, which Request reports as BadAddress.
        /// </summary>
        private IPAddress Resolve()
        {
            IPAddress address_O;
            if (IPAddress.TryParse(mHost_s, out address_O))
            {
                return address_O;
            }
            try
            {
                foreach (IPAddress candidate_O in Dns.GetHostAddresses(mHost_s))
                {
                    if (candidate_O.AddressFamily == AddressFamily.InterNetwork) return candidate_O;
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// OID_U32 is null when the SNMPObject text had fewer than two parts or a part that is not
        /// an unsigned number; the error is recorded here and the callers stop.
        /// </summary>
        private bool CheckOID(SNMPObject _Object_O)
        {
            if (_Object_O.OID_U32 == null)
            {
                mLastError_O = new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.Error, 0,
                    "Invalid OID '" + _Object_O + "'");
            }
            return (_Object_O.OID_U32 != null);
        }

        /// <summary>
        /// Count + 1 gives keys 1, 2, 3... as long as entries are only added through this method.
        /// The value is stored as the CSnmpData itself, so callers choose between ToString and
        /// Bytes.
        /// </summary>
        private static void Add(Hashtable _Results_O, CVarBind _VarBind_O)
        {
            Hashtable entry_O = new Hashtable();
            entry_O["oid"]      = CBer.OIDToString(_VarBind_O.OID_U32);
            entry_O["value"]    = _VarBind_O.Value_O;
            _Results_O.Add(_Results_O.Count + 1, entry_O);
        }

        /// <summary>
        /// True only for OIDs strictly longer than the root that start with all of its arcs, so the
        /// root itself is outside. Example: under root 1.3.6.1.2.1.2.2, the OID
        /// 1.3.6.1.2.1.2.2.1.1.1 is inside and 1.3.6.1.2.1.2.3 is not.
        /// </summary>
        private static bool IsInSubtree(uint[] _Root_U32, uint[] _OID_U32)
        {
            if (_OID_U32.Length <= _Root_U32.Length) return false;
            for (int i = 0; i < _Root_U32.Length; i++)
            {
                if (_OID_U32[i] != _Root_U32[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Compares arc by arc as numbers, and a prefix sorts before any longer OID, which is
        /// SNMP's get-next order. Example: 1.3.6.1.10 is after 1.3.6.1.9, unlike a string
        /// comparison, and 1.3.6.1.2 comes before 1.3.6.1.2.1.
        /// </summary>
        private static int Compare(uint[] _A_U32, uint[] _B_U32)
        {
            for (int i = 0; i < _A_U32.Length && i < _B_U32.Length; i++)
            {
                if (_A_U32[i] != _B_U32[i]) return _A_U32[i].CompareTo(_B_U32[i]);
            }
            return _A_U32.Length.CompareTo(_B_U32.Length);
        }
    }
}
