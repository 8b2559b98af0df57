/*
 * Polls servers at two loopback addresses through the host library and checks what it decodes.
 * Each test creates a host with CHostProvider.S_CreateInstance and runs IHost.Update with the
 * settings hashtable of the host manager singleton. It then inspects the resulting machine,
 * XServer, state variables and the alert strings the update appended. Some tests write values into
 * the SNMP agent with SetRequests or change a setting, and restore them in finally blocks so later
 * polls start from the same values. Traps are sent with the snmptrap tool to a listener subclass
 * that queues them, and the last test writes HTML status reports into a temp directory.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using SNMPDll;
using ZenroLin;
using Xunit;
using XNetReporting.TorbetorXServer;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace XNetMonitor.Tests.XtServer
{
    // XT servers through ZenroLin as 004 drives them (IHostMgr settings, IHost.Update as MonitorXNet calls it,
    // ITorbetorMachine, IXServer), against the SNMP stand-in started by tests/run (stubs/xtsnmp):
    // 127.0.0.2 answers with the product MIB (CXServerV2), 127.0.0.3 with the deprecated element/XT MIB (CXServerV1).
    public class XtServerTests
    {
        /// <summary>
        /// Poll takes either address, while Set always writes to V2, so every agent value changed
        /// by these tests belongs to the product-MIB server.
        /// </summary>
        const string V2 = "127.0.0.2", V1 = "127.0.0.3";
        /// <summary>
        /// After a poll, the trap-target tests expect this loopback address in the server's trap
        /// target list.
        /// </summary>
        static readonly IPAddress Local = IPAddress.Loopback;   // the address the servers reach this machine by
        /// <summary>
        /// Fetched from the singleton on every access, so a value changed with SetSettings is seen
        /// by the next call that takes Settings.
        /// </summary>
        static Hashtable Settings { get { return CHostMgrProvider.GetInstance().GetSettings(); } }

        /// <summary>
        /// Creates a host with the configured type and a null third argument, runs one status poll
        /// with no trap, and fails the test unless Update returns Success. Alerts the poll raises
        /// are appended to the caller's list, so the caller can compare them in order.
        /// </summary>
        static IHost Poll(string address, HostType configured, ArrayList alerts)
        {
            IHost host = CHostProvider.S_CreateInstance(address, configured, null);
            Assert.Equal(HostErrorStatus.Success, host.Update(Settings, alerts, null));
            return host;
        }

        /// <summary>
        /// Reads a value with the snmpget tool, independently of the library. It uses SNMPv1 and
        /// community public, and -Oqv prints only the value, so the trimmed output is the bare
        /// value. Standard output is read to the end before WaitForExit, so a full pipe cannot
        /// stall the child process.
        /// </summary>
        static string Snmpget(string address, string oid)
        {
            var p = Process.Start(new ProcessStartInfo("snmpget", "-Oqv -v1 -c public " + address + " " + oid) { RedirectStandardOutput = true, UseShellExecute = false });
            string value = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return value;
        }

        /// <summary>
        /// Writes one OID on V2 through the library's CSNMP SetRequest and asserts the agent
        /// answered NoError. It reuses the manager's settings as poll parameters. All four fields
        /// are assigned before p is passed, as C# requires for a struct local declared without an
        /// initialiser.
        /// </summary>
        static void Set(string oid, SNMPOIDType type, string value)
        {
            SNMP_SET_PARAM p;
            p.htPollParams = Settings;
            p.OIDs = oid;
            p.Type_e = type;
            p.Value_s = value;
            Assert.Equal(SnmpErrorType.NoError, new CSNMP(V2).SnmpSetRequest(p).ErrorStatus_X.m_SnmpErrorType_e);
        }

        /// <summary>
        /// HostType.Unknown makes the poll detect the server class itself. The test checks the
        /// decoded hardware and storage and the alert list, then the board and code tables. It then
        /// checks that a repeat poll raises nothing, and how changed channel counts and enclosure
        /// thermal values are read.
        /// </summary>
        [Fact]
        public void PollingDetectsTheXServerAndRaisesTheAlertsItsValuesCallFor()
        {
            var alerts = new ArrayList();
            IHost host = Poll(V2, HostType.Unknown, alerts);

            Assert.Equal(HostType.Server, host.HostType_e);
            Assert.NotNull(host.TorbetorMachine_O);            // CTorbetorMachineMgr with its CXServerV2
            IXServer xt = host.TorbetorXServer_O;
            Assert.Equal(TorbetorPrdtState.Running, xt.PrdtState_e);
            Assert.Equal(AlertState.NotOK, host.AlertState_e);
            // Comparing against an array checks the order as well: the power supply alert first,
            // then the controller port, then the disk.
            Assert.Equal(new[] { "!PSU2", "VDCP on RS 422 #3 Disconnected", "Disk INT1-4 is Disconnected" }, alerts.Cast<string>());
            Assert.Equal("!PSU2", host.GetStateVar(CTorbetorXsrvProperty.S_PSU_s).GetValue());
            Assert.Equal("07:30:00  [75%]", host.GetStateVar(CTorbetorXsrvProperty.S_RemCapacity_s).GetValue());
            Assert.Equal("XT2 6U", xt.GetStateVar(CTorbetorPrdtProperty.S_Type_s).GetValue());

            Assert.Equal(new[] { "EVSXSenseRemote", "TORBETORRemote", "VDCP" }, xt.Ctrlers_O.Values.Cast<CONTROLLER>().Select(c => c.pName_c).OrderBy(n => n));
            Assert.Equal(new[] { "REC A", "REC B", "PLAY A", "PLAY B" }, xt.Channels_O.Cast<CHANNEL>().Select(c => c.Descr_s));
            STORAGE_INFO storage = xt.StorageInfo_X;
            Assert.Equal(XsrvStrType.Sas, storage.StrType_e);
            Assert.Equal(PsuRedundancy.Ok, ((ENCLOSURE)storage.Enclosures_O[0]).RedundantPsu_e);
            // The RAID dictionary's order is not relied on: sorting by RaidIndex_U32 gives the OK
            // array first and the degraded one second.
            Assert.Equal(new[] { RaidStatus.OK, RaidStatus.Degraded }, storage.Raids_O.Values.Cast<RAID>().OrderBy(r => r.RaidIndex_U32).Select(r => r.Status_e).ToArray());
            DISK failed = (DISK)storage.Disks_O[3];
            Assert.Equal(DskState.Disconnected, failed.Status_e);
            Assert.Equal(AlertState.NotOK, failed.DskAlertState_e);
            Assert.Equal(41, xt.SrvHardTemperature.Board);
            Assert.Equal(8, xt.SrvHardTemperature.VCodec.Count);

            // Boards and codes are fetched by their own calls after the poll. The board keys skip
            // 2, and that gap is the empty slot the report test looks past.
            Assert.Equal(HostErrorStatus.Success, xt.UpdateBoards(Settings));
            Assert.Equal(new[] { 0, 1, 3 }, xt.Boards_O.Keys.Cast<int>().OrderBy(k => k));
            Assert.Equal(HostErrorStatus.Success, xt.UpdateCodes(Settings));
            Assert.Equal(new[] { 100, 101, 200 }, xt.Codes_O.Cast<CODE>().Select(c => c.Number_i));

            // Alerts are raised on a change only: the next poll repeats none
            alerts.Clear();
            // The values have not changed since the first poll, so the update leaves the cleared
            // list empty.
            host.Update(Settings, alerts, null);
            Assert.Empty(alerts);
            Assert.Equal(4, storage.Disks_O.Count);            // the disk table read before that poll keeps its disks

            // 8 recorders and 8 players: all 16 channels are listed (a new host reads the counts, its next poll the channels);
            // a second enclosure whose temperature is rising leaves the thermal state of an overheating first one NotOK
            const string AudioVideo = "1.3.6.1.4.1.5353.3.2.1.3.", Storage = "1.3.6.1.4.1.5353.3.2.1.4.";
            // The SetRequests change agent state that other tests read, so the finally block
            // writes back the recorder and player counts, the enclosure count and the first
            // enclosure's thermal value.
            try
            {
                // Recorders and players both become 8. Column 2 of row 16 in the channel table is
                // the description of the last of the 8 + 8 channels, which the assertion below
                // reads back.
                Set(AudioVideo + "1.0", SNMPOIDType.INTEGER, "8");
                Set(AudioVideo + "2.0", SNMPOIDType.INTEGER, "8");
                Set(AudioVideo + "4.1.2.16", SNMPOIDType.OctetString, "PLAY H");
                // The enclosure count becomes 2, and the second row gets a value in column 2.
                // Column 7 of rows 1 and 2 gets the Overheating and Rising thermal codes.
                Set(Storage + "7.0", SNMPOIDType.INTEGER, "2");
                Set(Storage + "11.1.2.2", SNMPOIDType.INTEGER, "2");
                Set(Storage + "11.1.7.1", SNMPOIDType.INTEGER, ((int)Thermal.Overheating).ToString());
                Set(Storage + "11.1.7.2", SNMPOIDType.INTEGER, ((int)Thermal.Rising).ToString());
                // A fresh host is polled so the new counts are read, and the extra Update fills in
                // the channel rows. Only then does the list end with the channel-16 description.
                host = Poll(V2, HostType.Unknown, alerts);
                host.Update(Settings, alerts, null);
                Assert.Equal("PLAY H", host.TorbetorXServer_O.Channels_O.Cast<CHANNEL>().Last().Descr_s);
                Assert.Equal(AlertState.NotOK, host.GetStateVar(CTorbetorXsrvProperty.S_StrThermal_s).GetState());
            }
            finally
            {
                Set(AudioVideo + "1.0", SNMPOIDType.INTEGER, "2");
                Set(AudioVideo + "2.0", SNMPOIDType.INTEGER, "2");
                Set(Storage + "7.0", SNMPOIDType.INTEGER, "1");
                Set(Storage + "11.1.7.1", SNMPOIDType.INTEGER, ((int)Thermal.TemperatureOk).ToString());
            }
        }

        /// <summary>
        /// Configured as a server but pointed at the element-MIB address, the host is first built
        /// for the product MIB and must fall back to CXServerV1. That is why TorbetorMachine_O is
        /// null afterwards.
        /// </summary>
        [Fact]
        public void PollingTheDeprecatedMibSwitchesToCXServerV1()
        {
            var alerts = new ArrayList();
            IHost host = Poll(V1, HostType.Server, alerts);   // configured as <XT>: first built as a product-MIB machine

            Assert.Null(host.TorbetorMachine_O);
            IXServer xt = host.TorbetorXServer_O;
            Assert.Equal(TorbetorPrdtState.Running, xt.PrdtState_e);
            // The agent revision comes from the element MIB's table and must match both the
            // revision string and the OK status.
            Assert.Equal(new AGENT_SOFT_REV { Revision_s = "01.00.03", Status_e = AgentSoftRevStatus.OK }, xt.AgentSoftRev_X);
            Assert.Equal(new[] { "!PSU1", "Disk 0-C is Disconnected" }, alerts.Cast<string>());
            Assert.Equal(new[] { 0, 2 }, xt.StorageInfo_X.Raids_O.Keys.Cast<int>().OrderBy(k => k));   // RAID 2 absent
            Assert.Equal(10, xt.StorageInfo_X.Disks_O.Count);
            Assert.Equal("XNET-OLD", xt.GetStateVar(CTorbetorXsrvProperty.S_SDTINetName_s).GetValue());
            // The poll made this machine a trap target (row 2) in the element MIB's table, writing nothing in the product MIB's
            Assert.Equal("127.0.0.1", Snmpget(V1, "1.3.6.1.4.1.5353.2.1.3.6.1.2.2"));
            Assert.DoesNotContain("public", Snmpget(V1, "1.3.6.1.4.1.5353.2.2.2.4.1.3.2"));

            // Commands of the product-MIB generation only
            string status;
            // Both commands belong to the product-MIB generation, so a CXServerV1 answers
            // SnmpObjectNotAvailable.
            Assert.Equal(HostErrorStatus.SnmpObjectNotAvailable, xt.InstallLinuxVersion(Settings, "InstallPingu x", out status));
            Assert.Equal(HostErrorStatus.SnmpObjectNotAvailable, xt.UpdateLsmRemote(Settings));
        }

        /// <summary>
        /// Polls V2 as a configured server and checks the one listed product and the machine
        /// description. It then removes and re-adds this machine as a trap target, re-reading the
        /// table with UpdateTrapTarget before each check of TrapTargets_O.
        /// </summary>
        [Fact]
        public void TorbetorMachineListsItsProductAndMovesThisMachineOnTheTrapTargets()
        {
            IHost host = Poll(V2, HostType.Server, new ArrayList());
            ITorbetorMachine machine = host.TorbetorMachine_O;

            // Single fails unless exactly one product is listed for the machine.
            PRDT_DESCRIPTION product = (PRDT_DESCRIPTION)machine.Prdts_O.Cast<object>().Single();
            Assert.Equal(TorbetorPdrtType.SrvXT6U, product.PdrtType_e);
            Assert.Equal("XT6U-00421", product.SerialNumber_s);
            Assert.Equal("Production Server XT", product.Description_s);
            Assert.Equal("Studio 4", machine.Description_s);   // the server's facility name
            Assert.Equal(new AGENT_SOFT_REV { Revision_s = "02.00.41", Status_e = AgentSoftRevStatus.OK }, machine.AgentSoftRev_X);

            // The poll registered this machine as a trap target
            Assert.Equal(HostErrorStatus.Success, machine.UpdateTrapTarget(Settings));
            Assert.Equal(LocalIpTrapConfigStatus.OK, machine.LocalIpTrapConfigStatus_e);
            Assert.Equal(new[] { IPAddress.Parse("127.0.0.99"), Local }, machine.TrapTargets_O.Cast<IPAddress>());

            Assert.Equal(HostErrorStatus.Success, machine.ConfigureTrapTarget(Settings, Local, TrapTargetOperation.Remove));
            machine.UpdateTrapTarget(Settings);
            Assert.Equal(new[] { IPAddress.Parse("127.0.0.99") }, machine.TrapTargets_O.Cast<IPAddress>());

            Assert.Equal(HostErrorStatus.Success, machine.ConfigureTrapTarget(Settings, Local, TrapTargetOperation.Add));
            machine.UpdateTrapTarget(Settings);
            Assert.Contains(Local, machine.TrapTargets_O.Cast<IPAddress>());
            // A null address is refused with BadArgument.
            Assert.Equal(HostErrorStatus.BadArgument, machine.ConfigureTrapTarget(Settings, null, TrapTargetOperation.Add));
        }

        /// <summary>
        /// Halts the server and expects the next poll to report Halted with a not-running alert. It
        /// then reboots and polls until Running, and runs a log extraction until it reports
        /// finished. Last, it checks when the clip threshold is written to the agent.
        /// </summary>
        [Fact]
        public void XServerIsHaltedRebootedAndExtractsItsLogs()
        {
            IHost host = Poll(V2, HostType.Server, new ArrayList());
            IXServer xt = host.TorbetorXServer_O;

            Assert.Equal(HostErrorStatus.Success, xt.Halt(Settings));
            var alerts = new ArrayList();
            host.Update(Settings, alerts, null);
            Assert.Equal(TorbetorPrdtState.Halted, xt.PrdtState_e);
            Assert.Contains("Status: not running", alerts.Cast<string>());

            Assert.Equal(HostErrorStatus.Success, xt.Reboot(Settings));
            // At most 30 polls, 200 ms apart (about 6 s), wait for the reboot to bring the server
            // back to Running.
            for (int i = 0; i < 30 && xt.PrdtState_e != TorbetorPrdtState.Running; i++)
            {
                Thread.Sleep(200);
                host.Update(Settings, new ArrayList(), null);
            }
            Assert.Equal(TorbetorPrdtState.Running, xt.PrdtState_e);

            // finished starts as true, so the Assert.False after the first query shows the call
            // itself set it to false.
            bool finished = true;
            Assert.Equal(HostErrorStatus.Success, xt.StartLogExtraction(Settings));
            Assert.Equal(HostErrorStatus.Success, xt.LogExtractionFinished(Settings, ref finished));
            Assert.False(finished);
            for (int i = 0; i < 30 && !finished; i++)
            {
                Thread.Sleep(200);
                xt.LogExtractionFinished(Settings, ref finished);
            }
            Assert.True(finished);

            // Thresholds are written once per host; ResetAlertsTreshold has the next poll write them again
            uint clips = (uint)Settings[AppSettings.Key_NumberOfClipThreshold_s];
            // Setting clips + 1 makes the local setting differ from what the agent holds, so each
            // snmpget below shows whether a poll wrote it.
            CHostMgrProvider.GetInstance().SetSettings(clips + 1, AppSettings.Key_NumberOfClipThreshold_s);
            try
            {
                host.Update(Settings, new ArrayList(), null);
                // The agent still holds the old value because this host wrote its thresholds on
                // its first poll.
                Assert.Equal(clips.ToString(), Snmpget(V2, "1.3.6.1.4.1.5353.3.2.2.3.8.0"));
                Assert.Equal(HostErrorStatus.Success, xt.ResetAlertsTreshold());
                host.Update(Settings, new ArrayList(), null);
                Assert.Equal((clips + 1).ToString(), Snmpget(V2, "1.3.6.1.4.1.5353.3.2.2.3.8.0"));
            }
            finally
            {
                // Restored so other tests reading the clip threshold see its first value.
                CHostMgrProvider.GetInstance().SetSettings(clips, AppSettings.Key_NumberOfClipThreshold_s);
            }
        }

        /// <summary>
        /// Reads RAM and free disk space, the installed versions and current revision, and the
        /// remote ports. It removes the last listed version, and a second removal gets BadArgument
        /// because the version is gone. It then drives a Linux install until its status reads 0;ok.
        /// </summary>
        [Fact]
        public void XServerReportsItsResourcesVersionsAndRemotesAndRunsTheLinuxInstall()
        {
            IXServer xt = Poll(V2, HostType.Server, new ArrayList()).TorbetorXServer_O;

            Assert.Equal(HostErrorStatus.Success, xt.UpdateRamCapacity(Settings));
            Assert.Equal(16384u, xt.SrvSystemInfo_X.OsRamCapacity_U32);
            uint free = 0;
            Assert.Equal(HostErrorStatus.Success, xt.GetHddFreeKBytes(Settings, 2, ref free));
            Assert.Equal(52428800u, free);

            Assert.Equal(HostErrorStatus.Success, xt.UpdateInstalledVersionAndCurrentRevision(Settings));
            Assert.Equal(1102003u, xt.CurrentRevision);
            string oldest = xt.InstalledVersions_O.Last();
            Assert.Equal(HostErrorStatus.Success, xt.RemoveInstalledVersion(Settings, oldest));
            Assert.DoesNotContain(oldest, xt.InstalledVersions_O);
            Assert.Equal(HostErrorStatus.BadArgument, xt.RemoveInstalledVersion(Settings, oldest));

            Assert.Equal(HostErrorStatus.Success, xt.UpdateLsmRemote(Settings));
            Assert.Equal(new[] { "1 RS422", "2 Ethernet" }, xt.LsmRemote_O.Select(r => r.PortNumber_U32 + " " + r.ConnectionType_e));

            string status;
            // The first call starts the install with its command line. Calls with an empty command
            // answer SnmpRequestPending while it runs, and they set status.
            Assert.Equal(HostErrorStatus.Success, xt.InstallLinuxVersion(Settings, "InstallPingu /mnt/SYS/Packages/11.03.00.tar.gz", out status));
            Assert.Equal(HostErrorStatus.SnmpRequestPending, xt.InstallLinuxVersion(Settings, "", out status));
            // Progress is queried at most 30 times, 200 ms apart.
            for (int i = 0; i < 30 && status != "0;ok"; i++)
            {
                Thread.Sleep(200);
                xt.InstallLinuxVersion(Settings, "", out status);
            }
            Assert.Equal("0;ok", status);
        }

        // Receives traps on UDP 162 as the monitor's listener does
        class Traps : CTrapListener
        {
            /// <summary>
            /// BlockingCollection lets SendTrap wait up to 5 s for the next trap the listener
            /// decodes.
            /// </summary>
            public readonly BlockingCollection<CTrapData> Received = new BlockingCollection<CTrapData>();
            protected override void NotifyNewTrap(CTrapData trap) { Received.Add(trap); }
            /// <summary>
            /// Errors are dropped, so only decoded traps reach the queue, and a failure shows up as
            /// a TryTake timeout.
            /// </summary>
            protected override void NotifyTrapError(CSNMPError error) { }
            protected override void NotifyTrapDecodingError(string description) { }
        }

        /// <summary>
        /// Sends an SNMPv1 enterprise-specific trap (generic 6, specific 5) to the listener on
        /// local port 162, then takes the next decoded trap within 5 s. agent becomes the trap's
        /// agent-addr, and the varbinds are snmptrap's oid-type-value triples.
        /// </summary>
        static CTrapData SendTrap(Traps traps, string enterprise, string agent, string varbinds)
        {
            Process.Start("snmptrap", "-v 1 -c public 127.0.0.1:162 " + enterprise + " " + agent + " 6 5 '' " + varbinds).WaitForExit();
            CTrapData trap;
            Assert.True(traps.Received.TryTake(out trap, 5000));
            return trap;
        }

        [Fact]
        public void TrapsSwitchTheHostToTheirClassAndApplyTheirValues()
        {
            var traps = new Traps();
            traps.Start();
            try
            {
                // Product-MIB notification for a host configured as a PC: rows 1 (the XT) and 3 (a faulty product)
                IHost host = CHostProvider.S_CreateInstance(V2, HostType.PC, new ArrayList());
                // p is the product-MIB prefix, and the trap's enterprise is that prefix without
                // its trailing dot.
                string p = "1.3.6.1.4.1.5353.2.2.";
                // Varbinds: the agent revision, then column 2 (a type code) and column 6 (a state)
                // of product rows 1 and 3. Row 3's state is what raises the faulty alert.
                CTrapData trap = SendTrap(traps, p.TrimEnd('.'), V2, p + "2.1.0 s 02.00.41 " + p + "1.1.1.2.1 i 1001 " + p + "1.1.1.6.1 i 2 "
                    + p + "1.1.1.2.3 i 2001 " + p + "1.1.1.6.3 i 4");
                var alerts = new ArrayList();
                // The trap takes the place of a poll as Update's third argument. The host was
                // created as a PC, and the trap alone turns it into a server with a machine.
                host.Update(Settings, alerts, trap);
                Assert.NotNull(host.TorbetorMachine_O);
                Assert.Equal(TorbetorPrdtState.Running, host.TorbetorXServer_O.PrdtState_e);
                Assert.Equal(new[] { TorbetorPdrtType.SrvXT6U, TorbetorPdrtType.IPDirector }, host.TorbetorMachine_O.Prdts_O.Cast<PRDT_DESCRIPTION>().Select(d => d.PdrtType_e).OrderBy(t => t).ToArray());
                Assert.Contains("IPDirector faulty", alerts.Cast<string>());

                // Element-MIB notification: the host becomes a CXServerV1 with the state the trap carries
                host = CHostProvider.S_CreateInstance(V1, HostType.Unknown, null);
                string e = "1.3.6.1.4.1.5353.2.1.";
                // The element-MIB enterprise ends in .0. Its varbinds carry a state value under
                // 1.5 and the agent revision under 3.3.
                trap = SendTrap(traps, e + "0", V1, e + "1.5 i 3 " + e + "3.3 s 01.00.03");
                alerts.Clear();
                host.Update(Settings, alerts, trap);
                Assert.Null(host.TorbetorMachine_O);
                Assert.Equal(TorbetorPrdtState.Faulty, host.TorbetorXServer_O.PrdtState_e);
                Assert.Contains("Status: faulty", alerts.Cast<string>());
            }
            finally
            {
                // Stopping the listener frees UDP port 162 for any other receiver.
                traps.stop();
            }
        }

        [Fact]
        public void StatusReportOfPolledServersIsWritten()
        {
            // Every report goes to a fixed temp directory. Each file is deleted before Create, so
            // a report left by an earlier run cannot pass the checks.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xt-reports")).FullName;
            foreach (string address in new[] { V2, V1 })
            {
                // As 004's report dialog: status poll, boards, codes, then the report
                IHost host = Poll(address, HostType.Server, new ArrayList());
                Assert.Equal(HostErrorStatus.Success, host.TorbetorXServer_O.UpdateBoards(Settings));
                Assert.Equal(HostErrorStatus.Success, host.TorbetorXServer_O.UpdateCodes(Settings));
                string file = Path.Combine(dir, address + ".html");
                File.Delete(file);
                new CStatusReport().Create(host, file, false);

                string html = File.ReadAllText(file);
                // The report ends with the closing tags followed by CRLF, whatever the platform.
                Assert.EndsWith("</body></html>\r\n", html);
                if (address == V2)
                {
                    Assert.Contains("<h1>Status Report: XT2 6U XT6U-00421 XNET-STANDIN</h1>", html);
                    Assert.Contains("<td class=\"alert\">!PSU2</td>", html);
                    Assert.Contains("<td>CODEC</td>", html);          // board after an empty slot
                    Assert.Contains("<td>Operator B</td>", html);
                }
                else
                {
                    Assert.Contains("<td class=\"alert\">!PSU1</td>", html);
                    Assert.Contains("<td>Raid3</td>", html);   // RAID after an absent one
                }
            }
        }
    }
}
