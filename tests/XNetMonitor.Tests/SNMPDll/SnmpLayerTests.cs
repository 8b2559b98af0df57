/*
 * Exercises the SNMP layer against the snmpd that listens on 127.0.0.1. The tests cover gets and
 * walks through CSNMP, a set followed by a read-back, the mapping of timeouts, missing OIDs and
 * unresolvable hosts to error types, and trap reception on UDP 162. Trap reception uses a
 * CTrapListener subclass that records whatever it is notified of. The helpers build the
 * poll-parameter table, run a request, and pull the oid and value out of the 1-based result
 * tables. Traps are sent with the snmptrap tool.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SNMPDll;
using Xunit;
using ZenroLin;
using ZenroLin.Host;

namespace XNetMonitor.Tests.SNMPDll
{
    // SNMP layer against Debian's snmpd (stubs/snmpd/snmpd.conf on 127.0.0.1:161, started by tests/run)
    public class SnmpLayerTests
    {
        /// <summary>
        /// The SNMP and the ICMP timeouts are both set to the same value.
        /// </summary>
        static Hashtable Params(uint timeoutMs)
        {
            Hashtable rc = new Hashtable();
            rc[AppSettings.Key_SNMPPollingTimeOutInMilliSec_s] = timeoutMs;
            rc[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s] = timeoutMs;
            return rc;
        }

        static SNMP_DATA Get(string host, SnmpOperation op, params string[] oids)
        {
            // SNMP_GET_PARAM is a struct local that is never newed, so every field must be
            // assigned before it is passed on.
            SNMP_GET_PARAM p;
            p.htPollParams = Params(1000);
            p.Operation_e = op;
            p.pOIDs = oids;
            return new CSNMP(host).SnmpGetRequest(p);
        }

        /// <summary>
        /// Results are keyed by position starting at 1. Each entry is a table holding "oid" and a
        /// CSnmpData "value", which is rendered with ToString.
        /// </summary>
        static string Value(Hashtable results, int i, out string oid)
        {
            oid = (string)((Hashtable)results[i])["oid"];
            return ((CSnmpData)((Hashtable)results[i])["value"]).ToString();
        }

        [Fact]
        public void GetAndWalkReadThePcAgent()
        {
            // sysObjectID, sysName and sysUpTime come back at keys 1 to 3 in the order requested.
            SNMP_DATA get = Get("127.0.0.1", SnmpOperation.GetValues, "1.3.6.1.2.1.1.2.0", "1.3.6.1.2.1.1.5.0", "1.3.6.1.2.1.1.3.0");
            Assert.Equal(SnmpErrorType.NoError, get.ErrorStatus_X.m_SnmpErrorType_e);
            string oid;
            Assert.Equal("1.3.6.1.4.1.311.1.1.3.1.1", Value(get.htResults, 1, out oid));
            Assert.Equal("1.3.6.1.2.1.1.2.0", oid);
            Assert.Equal("XNetTestPC", Value(get.htResults, 2, out oid));
            // Parse throws if the uptime is not an unsigned number, so it works as an assertion.
            UInt32.Parse(Value(get.htResults, 3, out oid));

            // Two columns walked one after the other: every ifIndex row, then every ifType row
            SNMP_DATA walk = Get("127.0.0.1", SnmpOperation.Walk, "1.3.6.1.2.1.2.2.1.1.", "1.3.6.1.2.1.2.2.1.3.");
            Assert.Equal(SnmpErrorType.NoError, walk.ErrorStatus_X.m_SnmpErrorType_e);
            // Both columns have one row per interface, so the count is even and the first half
            // holds ifIndex.
            int n = walk.htResults.Count;
            Assert.True(n >= 2 && n % 2 == 0);
            for (int i = 1; i <= n; i++)
            {
                string value = Value(walk.htResults, i, out oid);
                Assert.StartsWith(i <= n / 2 ? "1.3.6.1.2.1.2.2.1.1." : "1.3.6.1.2.1.2.2.1.3.", oid);
                // An ifIndex row's value equals its last OID component. For example, ...2.2.1.1.2
                // has the value "2".
                if (i <= n / 2) Assert.Equal(oid.Substring(oid.LastIndexOf('.') + 1), value);
                UInt32.Parse(value);
            }
        }

        [Fact]
        public void SetWritesWithTheWriteCommunity()
        {
            SNMP_SET_PARAM p;
            p.htPollParams = Params(1000);
            p.OIDs = "1.3.6.1.2.1.1.6.0";
            p.Type_e = SNMPOIDType.OctetString;
            // TickCount makes each run write a new value, so the read-back cannot pass on a value
            // left by an earlier run.
            p.Value_s = "Rack " + Environment.TickCount;
            Assert.Equal(SnmpErrorType.NoError, new CSNMP("127.0.0.1").SnmpSetRequest(p).ErrorStatus_X.m_SnmpErrorType_e);

            string oid;
            Assert.Equal(p.Value_s, Value(Get("127.0.0.1", SnmpOperation.GetValues, p.OIDs).htResults, 1, out oid));
        }

        [Fact]
        public void ErrorsMapToTimeOutInvalidOidAndBadAddress()
        {
            // Nothing listens on 127.0.0.9:161
            SNMP_GET_PARAM p;
            p.htPollParams = Params(300);
            p.Operation_e = SnmpOperation.GetValues;
            p.pOIDs = new[] { "1.3.6.1.2.1.1.2.0" };
            // The short 300 ms timeout keeps this failure case quick.
            Assert.Equal(SnmpErrorType.TimeOut, new CSNMP("127.0.0.9").SnmpGetRequest(p).ErrorStatus_X.m_SnmpErrorType_e);

            // v1 GET of the product MIB a PC lacks: noSuchName, which detection reads as "PC"
            Assert.Equal(SnmpErrorType.InvalidOID, Get("127.0.0.1", SnmpOperation.GetValues, "1.3.6.1.2.1.1.5.0", "1.3.6.1.4.1.5353.2.2.2.1.0").ErrorStatus_X.m_SnmpErrorType_e);

            // The .invalid top-level domain never resolves, so the request fails at address
            // lookup. The status is asserted as a number to pin its value.
            SNMPAgent agent = new SNMPAgent("no-such-host.invalid", "public", "public", 300);
            agent.getValues(new[] { new SNMPObject("1.3.6.1.2.1.1.2.0") });
            Assert.Equal(ErrorType.SnmpClassException, agent.GetLastError().ExceptionType_e);
            Assert.Equal(-18, (int)agent.GetLastError().SnmpClassStatus);
        }

        /// <summary>
        /// The queue is synchronized because traps are enqueued by the listener while the test
        /// thread polls and dequeues.
        /// </summary>
        class Listener : CTrapListener
        {
            public CSNMPError Error;
            public string DecodingError;
            public Queue Traps = Queue.Synchronized(new Queue());
            protected override void NotifyNewTrap(CTrapData t) { Traps.Enqueue(t); }
            protected override void NotifyTrapError(CSNMPError e) { Error = e; }
            protected override void NotifyTrapDecodingError(string s) { DecodingError = s; }
        }

        static void Send(string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("snmptrap", args) { UseShellExecute = false, RedirectStandardError = true };
            // An empty MIBS loads no MIB modules, so snmptrap takes numeric OIDs only. Standard
            // error is drained before waiting.
            psi.EnvironmentVariables["MIBS"] = "";
            using (Process p = Process.Start(psi)) { p.StandardError.ReadToEnd(); p.WaitForExit(); }
        }

        static CTrapData Wait(Listener l)
        {
            for (int i = 0; i < 50 && l.Traps.Count == 0; i++) Thread.Sleep(100);
            // Waits up to 5 s. Dequeue throws on an empty queue, which fails the test when no trap
            // arrived.
            return (CTrapData)l.Traps.Dequeue();
        }

        [Fact]
        public void TrapsAreReceivedOnPort162()
        {
            // Other suites may hold 162 for a while: retry
            Listener l = new Listener();
            // Up to 60 tries 500 ms apart, about 30 s. Start reports failure through
            // NotifyTrapError, so Error is reset before each try.
            for (int i = 0; i < 60; i++)
            {
                l.Error = null;
                l.Start();
                if (l.Error == null) break;
                Thread.Sleep(500);
            }
            Assert.Null(l.Error);
            try
            {
                Send("-v1 -c public 127.0.0.1:162 1.3.6.1.4.1.5353.2.1.0 127.0.0.5 6 1 \"\" 1.3.6.1.2.1.1.5.0 s hello 1.3.6.1.2.1.2.2.1.1.2 i 2");
                CTrapData t = Wait(l);
                Assert.Equal("127.0.0.5", t.IPAddress);
                Assert.Equal("1.3.6.1.4.1.5353.2.1.0", t.NotifyEnterprise);
                string oid;
                Assert.Equal("hello", Value(t.Data, 1, out oid));
                Assert.Equal("1.3.6.1.2.1.1.5.0", oid);
                Assert.Equal("2", Value(t.Data, 2, out oid));

                // v2c: named by its sender; enterprise from snmpTrapOID.0 (enterprise.0.specific)
                Send("-v2c -c public 127.0.0.1:162 \"\" 1.3.6.1.4.1.5353.3.2.1.0.5 1.3.6.1.2.1.1.5.0 s x");
                // For v2c, the enterprise is the trap OID with its trailing .0.5 removed:
                // ...3.2.1.0.5 becomes ...3.2.1.
                t = Wait(l);
                Assert.Equal("127.0.0.1", t.IPAddress);
                Assert.Equal("1.3.6.1.4.1.5353.3.2.1", t.NotifyEnterprise);
                // Only the sysName varbind lands in Data.
                Assert.Single(t.Data.Keys);

                // These bytes do not form a complete trap, so the listener should report a
                // decoding error rather than a trap.
                using (UdpClient u = new UdpClient()) u.Send(new byte[] { 0x30, 0x03, 0x02, 0x01 }, 4, "127.0.0.1", 162);
                for (int i = 0; i < 50 && l.DecodingError == null; i++) Thread.Sleep(100);
                Assert.NotNull(l.DecodingError);
            }
            finally
            {
                // Stopping frees port 162 so that the next block can bind it.
                l.stop();
            }

            // Port in use: UdpReceiveFailed, which CHostMgr reports as PortInUse
            UdpClient busy = null;
            try { busy = new UdpClient(new IPEndPoint(IPAddress.Any, 162)); } catch (SocketException) { }   // held elsewhere: in use all the same
            try
            {
                Listener l2 = new Listener();
                l2.Start();
                // With 162 already bound, Start fails with UdpReceiveFailed. Its numeric value is
                // pinned as well.
                Assert.Equal(ErrorType.SnmpClassicType, l2.Error.ExceptionType_e);
                Assert.Equal(SnmpClassStatus.UdpReceiveFailed, l2.Error.SnmpClassStatus);
                Assert.Equal(-21, (int)l2.Error.SnmpClassStatus);
            }
            finally
            {
                if (busy != null) busy.Close();
            }
        }
    }
}
