/*
 * Listens for SNMP v1 and v2c traps. Start binds a UDP socket on port 162 and hands it to a
 * background thread, which polls it, receives each datagram, decodes it into a CTrapData and
 * passes the result to the derived class through NotifyNewTrap. The mSocket_O field also serves as
 * the run flag: the loop keeps going only while the field still refers to the socket the thread
 * was given. stop() ends the loop by clearing that field and closing the socket, then waits up to
 * a second for the thread. A receive failure goes to NotifyTrapError and ends the loop; a datagram
 * that can't be decoded goes to NotifyTrapDecodingError and the loop carries on. All three Notify
 * methods run on the listener thread.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;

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
        /// <summary>
        /// Keys are ints counting from 1 in varbind order. Each value is a Hashtable whose "oid"
        /// entry is the dotted OID string and whose "value" entry is the varbind's value object
        /// itself, not its text.
        /// </summary>
        public Hashtable    Data;               // Varbinds keyed 1..n: { "oid", "value" }
    }

    //******************************************************************************
    //
    // Class: CTrapListener
    //
    // Description: Receives v1 and v2c traps on UDP 162 on its own thread and hands
    //  them to the derived class
    //	
    //******************************************************************************
    public abstract class CTrapListener
    {
        private const int   TRAP_PORT           = 162;

        // v2c trap varbinds that are the v1 trap header fields
        private const string S_OIDSysUpTime         = "1.3.6.1.2.1.1.3.0";
        /// <summary>
        /// Its value names the trap; when snmpTrapEnterprise.0 is absent, the enterprise is derived
        /// from it in Decode.
        /// </summary>
        private const string S_OIDSnmpTrapOID       = "1.3.6.1.6.3.1.1.4.1.0";
        private const string S_OIDSnmpTrapEnterprise = "1.3.6.1.6.3.1.1.4.3.0";

        /// <summary>
        /// Both the handle stop() closes and the flag the listener loop checks. It is set only
        /// after a successful bind and cleared by stop().
        /// </summary>
        private Socket      mSocket_O;
        private Thread      mThread_O;

        //******************************************************************************
        //
        // Method: Start ()
        //
        // Description: Opens UDP 162 and starts listening; a port that can't be opened
        //  is reported through NotifyTrapError (UdpReceiveFailed)
        //
        //******************************************************************************
        public void Start()
        {
            Socket socket_O = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                // Mono sets SO_REUSEADDR by default, which would share a port already in use
                socket_O.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                socket_O.Bind(new IPEndPoint(System.Net.IPAddress.Any, TRAP_PORT));
            }
            catch (SocketException ex)
            {
                // Closed before reporting, so a failed Start leaves no socket bound and starts no
                // thread.
                socket_O.Close();
                NotifyTrapError(new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.UdpReceiveFailed, 0,
                    "UDP port " + TRAP_PORT + " can't be opened: " + ex.Message));
                return;
            }

            // Stored before the thread starts, so the loop condition in Listen holds on its first
            // check.
            mSocket_O = socket_O;
            mThread_O = new Thread(Listen);
            // A background thread, so a listener left running doesn't keep the process alive at
            // exit.
            mThread_O.IsBackground = true;
            mThread_O.Name = "SNMP trap listener";
            // The socket is passed in rather than read from the field, so the thread can tell
            // whether it is still the current socket after stop() has cleared the field.
            mThread_O.Start(socket_O);
        }

        //******************************************************************************
        //
        // Method: stop ()
        //
        // Description: Closes the port and ends the listening thread
        //
        //******************************************************************************
        public void stop()
        {
            // The field is cleared before Close. Listen then sees that mSocket_O no longer matches
            // its socket, so the exception that Close causes in Poll or ReceiveFrom is taken as a
            // stop and not reported as an error.
            Socket socket_O = mSocket_O;
            mSocket_O = null;
            if (socket_O != null)
            {
                socket_O.Close();
            }
            if (mThread_O != null)
            {
                // Waits at most one second. With the 200 ms poll, a thread waiting for a datagram
                // normally ends well within that time. The reference is dropped even if the thread
                // hasn't ended.
                mThread_O.Join(1000);
                mThread_O = null;
            }
        }

        /// <summary>
        /// The three handlers are called on the listener thread, not on the thread that called
        /// Start.
        /// </summary>
        protected abstract void NotifyNewTrap(CTrapData _TrapData_O);
        protected abstract void NotifyTrapError(CSNMPError _TrapError_O);
        protected abstract void NotifyTrapDecodingError(string _ErrorDescription_s);

        //==============================================================================
        //	Private Methods
        //==============================================================================

        private void Listen(object _Socket_O)
        {
            Socket socket_O = (Socket)_Socket_O;
            // 65536 bytes holds any UDP datagram, so a trap is never cut short by the buffer.
            byte[] buffer_pu8 = new byte[65536];

            while (mSocket_O == socket_O)
            {
                // A fresh endpoint for each datagram; ReceiveFrom replaces it with the sender's
                // address.
                EndPoint from_O = new IPEndPoint(System.Net.IPAddress.Any, 0);
                int length_i;
                try
                {
                    // Short waits so that stop() ends the thread quickly
                    if (!socket_O.Poll(200000, SelectMode.SelectRead)) continue;
                    length_i = socket_O.ReceiveFrom(buffer_pu8, ref from_O);
                }
                catch (Exception ex)
                {
                    // An exception after stop() has cleared the field is the expected result of
                    // closing the socket and is not reported. Either way the loop ends.
                    if (mSocket_O == socket_O)
                    {
                        NotifyTrapError(new CSNMPError(ErrorType.SnmpClassException, SnmpClassStatus.UdpReceiveFailed, 0,
                            "UDP port " + TRAP_PORT + " receive failed: " + ex.Message));
                    }
                    break;
                }

                CTrapData trap_O;
                try
                {
                    // Decode throws on any malformed datagram, including one whose PDU isn't a
                    // trap.
                    trap_O = Decode(buffer_pu8, length_i, ((IPEndPoint)from_O).Address);
                }
                catch (Exception ex)
                {
                    // The bad datagram is reported and skipped; the listener keeps running.
                    NotifyTrapDecodingError("Trap from " + ((IPEndPoint)from_O).Address + " can't be decoded: " + ex.Message);
                    continue;
                }
                // Called outside the try, so an exception from the derived handler is not caught
                // here or reported as a decoding error.
                NotifyNewTrap(trap_O);
            }
        }

        //******************************************************************************
        //
        // Method: Decode ()
        //
        // Description: Decodes a v1 or v2c trap. A v1 trap names its agent and
        //  enterprise; a v2c trap is named by its sender and snmpTrapEnterprise.0,
        //  else by snmpTrapOID.0 less its last sub-identifier (and a ".0" before it)
        //
        //******************************************************************************
        private static CTrapData Decode(byte[] _Data_pu8, int _Length_i, IPAddress _Sender_O)
        {
            CPdu pdu_O = CBer.DecodeMessage(_Data_pu8, _Length_i);
            CTrapData rc_O = new CTrapData();
            rc_O.Data = new Hashtable();

            if (pdu_O.Type_u8 == CBer.PDU_TRAP_V1)
            {
                IPAddress agent_O = new IPAddress(pdu_O.AgentAddress_pu8);
                rc_O.IPAddress          = (agent_O.Equals(System.Net.IPAddress.Any) ? _Sender_O : agent_O).ToString();
                rc_O.NotifyEnterprise   = CBer.OIDToString(pdu_O.Enterprise_U32);
            }
            else if (pdu_O.Type_u8 == CBer.PDU_TRAP_V2)
            {
                rc_O.IPAddress = _Sender_O.ToString();
            }
            else
            {
                // Any other PDU type, such as a get response, makes the datagram a decoding error.
                throw new FormatException(string.Format("PDU type 0x{0:X2} is not a trap", pdu_O.Type_u8));
            }

            string trapOID_s = null;
            foreach (CVarBind vb in pdu_O.VarBinds_O)
            {
                string oid_s = CBer.OIDToString(vb.OID_U32);
                if (pdu_O.Type_u8 == CBer.PDU_TRAP_V2)
                {
                    // snmpTrapOID.0 is kept so that NotifyEnterprise can be derived below.
                    // snmpTrapEnterprise.0 sets it directly and still goes into Data.
                    if (oid_s == S_OIDSnmpTrapOID) trapOID_s = vb.Value_O.ToString();
                    if (oid_s == S_OIDSnmpTrapEnterprise) rc_O.NotifyEnterprise = vb.Value_O.ToString();
                    // sysUpTime.0 and snmpTrapOID.0 are header fields of a v2c trap and are left
                    // out of Data. In a v1 trap every varbind is kept.
                    if (oid_s == S_OIDSysUpTime || oid_s == S_OIDSnmpTrapOID) continue;
                }
                Hashtable entry_O = new Hashtable();
                entry_O["oid"]      = oid_s;
                entry_O["value"]    = vb.Value_O;
                // Count + 1 numbers the entries 1, 2, 3 in arrival order, so a skipped header
                // varbind leaves no gap.
                rc_O.Data.Add(rc_O.Data.Count + 1, entry_O);
            }

            if (rc_O.NotifyEnterprise == null)
            {
                if (trapOID_s == null) throw new FormatException("v2c trap without snmpTrapOID.0");
                // For example, "1.3.6.1.4.1.9.0.5" is cut at its last dot to "1.3.6.1.4.1.9.0",
                // and the ".0" is then stripped to give "1.3.6.1.4.1.9". A value with no dot gives
                // an empty string, because Math.Max turns the -1 from LastIndexOf into 0.
                string enterprise_s = trapOID_s.Substring(0, Math.Max(0, trapOID_s.LastIndexOf('.')));
                rc_O.NotifyEnterprise = enterprise_s.EndsWith(".0") ? enterprise_s.Substring(0, enterprise_s.Length - 2) : enterprise_s;
            }
            return rc_O;
        }
    }
}
