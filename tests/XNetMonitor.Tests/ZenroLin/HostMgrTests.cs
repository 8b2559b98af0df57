/*
 * Exercises the host manager singleton through its settings files, group and host editing, the
 * per-day alert files and the monitoring loop. Tests that need hosts write a fresh network file
 * through NetConfig, which resets the manager and loads that file, so groups from earlier tests
 * are gone. The monitoring tests run MonitorXNet on a BackgroundWorker and stop it by cancelling.
 * They then check the reported status texts, the hosts' decoded state and the alerts stored for
 * today.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;
using ZenroLin;
using ZenroLin.DataBase;
using ZenroLin.Host;

namespace XNetMonitor.Tests.ZenroLin
{
    // ZenroLin as 004 drives it: the IHostMgr singleton. Settings go under $HOME (a temp dir set by tests/run),
    // alerts under Repository.DataBaseDirectory; each test sets up the state it reads.
    public class HostMgrTests
    {
        /// <summary>
        /// This is the same singleton whose settings XtServerTests reads, so a setting saved here
        /// stays in effect for any later reader.
        /// </summary>
        static readonly IHostMgr Mgr = CHostMgrProvider.GetInstance();
        /// <summary>
        /// Created once when the class is first used, and it holds the Network.xml that NetConfig
        /// rewrites.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zenrolin-tests")).FullName;
        const string PcAddress = "127.0.0.1";      // Debian's snmpd (stubs/snmpd/snmpd.conf)
        const string DeadAddress = "127.0.0.77";   // answers ping (loopback), nothing answers SNMP

        /// <summary>
        /// Writes the network file around the given host XML, resets the manager, points it at the
        /// file and loads it, asserting each step succeeds. It returns the file's path.
        /// </summary>
        static string NetConfig(string xmlHosts)
        {
            string file = Path.Combine(Dir, "Network.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Settings><NetworkConfiguration>" + xmlHosts + "</NetworkConfiguration></Settings>");
            Mgr.Reset();
            Assert.True(Mgr.SetNetConfigFileName(file));
            Assert.True(Mgr.LoadSettings());
            return file;
        }

        static string Group(string name, string hosts)
        {
            return "<Group><GroupName>" + name + "</GroupName><HostList>" + hosts + "</HostList></Group>";
        }

        static string Pc(string address, params string[] processes)
        {
            // One Process element per name, in the given order, and an empty ProcessList when no
            // names are given.
            return "<PC><IPAddress>" + address + "</IPAddress><ProcessList>" + string.Concat(processes.Select(p => "<Process>" + p + "</Process>")) + "</ProcessList></PC>";
        }

        [Fact]
        public void SettingsRoundTripThroughConfigAndNetworkFiles()
        {
            NetConfig(Group("Studio", "<XT><IPAddress>127.0.0.20</IPAddress></XT>" + Pc("127.0.0.21", "snmpd", "nginx"))
                + Group("Spare", "<UNKNOWN_HOST_TYPE><IPAddress>127.0.0.22</IPAddress></UNKNOWN_HOST_TYPE>"));
            // These two changes set SetupHasChanged, and SaveConfig writes the configuration out
            // and clears the flag.
            Mgr.SetSettings(7u, AppSettings.Key_SNMPPollingPeriodInSec_s);
            Mgr.SetSettings(true, AppSettings.Key_ICMPPollingEnabled_s);
            Assert.True(Mgr.SetupHasChanged);
            Mgr.SaveConfig();
            Assert.False(Mgr.SetupHasChanged);

            // Forget everything, then read both files back the way the program starts
            Mgr.Reset();
            Mgr.SetNetConfigFileName(string.Empty);
            Mgr.SetSettings(300u, AppSettings.Key_SNMPPollingPeriodInSec_s);
            Assert.True(Mgr.LoadDefaultSettings());

            Assert.True(Mgr.IsNetConfigFileValid());
            Assert.Equal(7u, Mgr.GetSetting(AppSettings.Key_SNMPPollingPeriodInSec_s));
            Assert.Equal(true, Mgr.GetSettings()[AppSettings.Key_ICMPPollingEnabled_s]);
            Assert.Equal(2, Mgr.GetNbGroups());
            ArrayList studio = Mgr.GetGroup("Studio").GetHosts();
            Assert.Equal(HostType.Server, ((IHost)studio[0]).HostType_e);
            Assert.Equal(HostType.PC, ((IHost)studio[1]).HostType_e);
            // GetGroup takes an index as well as a name, and index 1 is the second group, Spare.
            Assert.Equal(HostType.Unknown, ((IHost)Mgr.GetGroup(1).GetHosts()[0]).HostType_e);
            IHost pc = Mgr.GetHostByHostNameOrIpAddress("127.0.0.21");
            // The process names come back in the order of the ProcessList.
            Assert.Equal(new[] { "snmpd", "nginx" }, pc.ProcessInfo_O.Cast<PROCESS_INFO>().Select(p => p.Name_s));
        }

        /// <summary>
        /// Config is saved with an empty network file name and the threshold at 42. Setting 1 in
        /// memory before loading makes reading 42 show that the saved value came back, even though
        /// no network file is valid.
        /// </summary>
        [Fact]
        public void UserConfigWithoutNetworkFileLoadsAgain()
        {
            // Config.xml then holds an empty <DefaultConfigFile />
            Mgr.Reset();
            Mgr.SetNetConfigFileName(string.Empty);
            Mgr.SetSettings(42u, AppSettings.Key_NumberOfClipThreshold_s);
            Mgr.SaveConfig();

            Mgr.SetSettings(1u, AppSettings.Key_NumberOfClipThreshold_s);
            Assert.True(Mgr.LoadDefaultSettings());
            Assert.False(Mgr.IsNetConfigFileValid());
            Assert.Equal(42u, Mgr.GetSetting(AppSettings.Key_NumberOfClipThreshold_s));
        }

        [Fact]
        public void GroupsAndHostsAreEditedAndFound()
        {
            NetConfig(Group("Studio", Pc("127.0.0.30")));
            Assert.True(Mgr.AddGroup("Gallery"));
            CHostGroup gallery = Mgr.GetGroup("Gallery");
            IHost byName = CHostProvider.S_CreateInstance("localhost", HostType.Unknown);
            IHost second = CHostProvider.S_CreateInstance("127.0.0.31", HostType.PC, new ArrayList { "snmpd" });
            gallery.AddHost(second);
            // InsertHost at index 0 puts this host ahead of the one added first.
            gallery.InsertHost(0, byName);

            Assert.Equal(new[] { "localhost", "127.0.0.31" }, gallery.GetHosts().Cast<IHost>().Select(h => h.hostNameOrIpAddress));
            // Lookup by host name ignores case.
            Assert.Same(byName, Mgr.GetHostByHostNameOrIpAddress("LOCALHOST"));
            Assert.Same(second, Mgr.GetHostByIPAddress(IPAddress.Parse("127.0.0.31")));
            Assert.Null(Mgr.GetHostByIPAddress(IPAddress.Parse("127.0.0.32")));

            IHost replacement = CHostProvider.S_CreateInstance("127.0.0.32", HostType.PC, new ArrayList());
            Assert.True(gallery.ReplaceHost(second, replacement));
            Assert.Same(replacement, Mgr.GetHostByHostNameOrIpAddress("127.0.0.32"));
            Assert.True(gallery.RemoveHost(byName));
            Assert.False(gallery.RemoveHost(byName));
            // Studio's host plus Gallery's replacement after one removal gives 3 - 1 = 2 hosts.
            Assert.Equal(3 - 1, Mgr.GetHosts().Count);

            Assert.True(Mgr.RemoveGroup("Gallery"));
            Assert.False(Mgr.RemoveGroup("Gallery"));
            Assert.Null(Mgr.GetGroup("Gallery"));
            Assert.Equal(1, Mgr.GetNbGroups());
        }

        [Fact]
        public void AlertsAreStoredPerDayReadFilteredAndAcknowledged()
        {
            NetConfig(Group("Studio", Pc("127.0.0.40") + Pc("127.0.0.41")));
            ArrayList hosts = Mgr.GetHosts();
            ArrayList first = new ArrayList { hosts[0] };
            // Alert files from earlier tests are deleted, so only the two days written here are
            // counted.
            ClearAlerts();
            DateTime yesterday = DateTime.Today.AddDays(-1);
            // The file name carries the day, month and year without zero padding. Each line is a
            // timestamp, N, an address and a message separated by tabs.
            File.WriteAllText(Path.Combine(Repository.DataBaseDirectory, string.Format("Alerts_{0}_{1}_{2}.txt", yesterday.Day, yesterday.Month, yesterday.Year)),
                yesterday + "\tN\t127.0.0.40\told alert\n\n" + yesterday + "\tN\t127.0.0.41\tb0\n");   // an empty line is passed over

            // UpdateDB stores today's alerts for one address and sets HasDbChanged, and
            // SetDateInterval below clears that flag.
            Mgr.UpdateDB(new ArrayList { "a1", "a2" }, "127.0.0.40");
            Mgr.UpdateDB(new ArrayList { "b1" }, "127.0.0.41");
            Assert.True(Mgr.HasDbChanged);

            Mgr.SetDateInterval(DateTime.Today, DateTime.Today);
            Assert.False(Mgr.HasDbChanged);
            Assert.Equal(new[] { "a1", "a2" }, Mgr.GetAlerts(first, CAlert.AlertCriterion_e.AlertCriterion_All).Cast<CAlert>().Select(a => a.m_msg_s));
            // Three unacknowledged today: a1, a2 and b1.
            Assert.Equal(3, Mgr.GetAlerts(hosts, CAlert.AlertCriterion_e.AlertCriterion_NotAck).Count);

            // Dates given in reverse order still cover both days
            Mgr.SetDateInterval(DateTime.Today, yesterday);
            // Yesterday's line comes before today's.
            Assert.Equal(new[] { "old alert", "a1", "a2" }, Mgr.GetAlerts(first, CAlert.AlertCriterion_e.AlertCriterion_All).Cast<CAlert>().Select(a => a.m_msg_s));
            Mgr.UpdateNACK_Alert();
            // Five unacknowledged over both days: old alert, b0, a1, a2 and b1.
            Assert.Equal(5u, Mgr.GetNbNACK_Alert());

            Mgr.AckAlerts(first);
            Assert.Equal(new[] { "b0", "b1" }, Mgr.GetAlerts(hosts, CAlert.AlertCriterion_e.AlertCriterion_NotAck).Cast<CAlert>().Select(a => a.m_msg_s));
            // Acknowledging the first host marks its three alerts and leaves b0 and b1
            // unacknowledged.
            Assert.Equal(3, Mgr.GetAlerts(hosts, CAlert.AlertCriterion_e.AlertCriterion_Ack).Count);
            Mgr.UpdateNACK_Alert();
            Assert.Equal(2u, Mgr.GetNbNACK_Alert());
        }

        // Runs MonitorXNet on a BackgroundWorker until `until` sees the wanted progress, answering each report with
        // DataRequest as the main view does; returns every status text reported.
        static System.Collections.Generic.List<string> Monitor(Func<POLLING_STATUS, bool> until, Action onFirstRound)
        {
            var seen = new System.Collections.Generic.List<string>();
            var done = new ManualResetEventSlim();
            var stopped = new ManualResetEventSlim();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // MonitorXNet gets the worker and the DoWork arguments, so it can report progress and
            // see the cancellation.
            worker.DoWork += (s, e) => Mgr.MonitorXNet(worker, e);
            // Without a synchronization context, BackgroundWorker raises ProgressChanged on a
            // thread-pool thread, hence the lock around seen.
            worker.ProgressChanged += (s, e) =>
            {
                POLLING_STATUS status = (POLLING_STATUS)e.UserState;
                lock (seen) seen.Add(status.pStatus_c);
                if (status.FirstTimeAllHostsPolled_b) onFirstRound();
                if (until(status)) done.Set();
                Mgr.DataRequest();
            };
            worker.RunWorkerCompleted += (s, e) => stopped.Set();
            worker.RunWorkerAsync();
            // Waits up to 60 s but asserts reached only after the worker has stopped. A timeout
            // still cancels monitoring, and the failure message lists every status seen.
            bool reached = done.Wait(60000);
            worker.CancelAsync();
            // Answers a report that may still be outstanding, so the cancelled loop can reach
            // RunWorkerCompleted.
            Mgr.DataRequest();
            Assert.True(stopped.Wait(30000));
            Assert.True(reached, string.Join(" | ", seen));
            Assert.Equal(MonitoringStatus.Stopped, Mgr.MonitoringStatus);
            return seen;
        }

        static void ClearAlerts()
        {
            foreach (string f in Directory.GetFiles(Repository.DataBaseDirectory, "Alerts_*.txt"))
                File.Delete(f);
        }

        static void SetUpMonitoring(string hosts)
        {
            // A 400 ms SNMP timeout, a 1 s ICMP timeout and a 2 s polling period keep a round that
            // includes the silent host short. The date interval limits GetAlerts to today's file.
            ClearAlerts();
            NetConfig(Group("Studio", hosts));
            Mgr.SetSettings(400u, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            Mgr.SetSettings(1000u, AppSettings.Key_ICMPPollingTimeOutInMilliSec_s);
            Mgr.SetSettings(2u, AppSettings.Key_SNMPPollingPeriodInSec_s);
            Mgr.SetDateInterval(DateTime.Today, DateTime.Today);
        }

        [Fact]
        public void MonitoringPollsThePcAndMarksTheSilentHost()
        {
            // The PC watches one running process and one absent one, and the second host answers
            // ping but not SNMP.
            SetUpMonitoring(Pc(PcAddress, "snmpd", "xnet-absent-process") + Pc(DeadAddress));
            // Stops at the first report that all hosts have been polled once.
            var seen = Monitor(s => s.FirstTimeAllHostsPolled_b, () => { });

            // The host counter is 1-based, out of the group's two hosts.
            Assert.Contains("Polling " + PcAddress + " (host 1/2)", seen);
            Assert.Contains("End polling", seen);
            IHost pc = Mgr.GetHostByIPAddress(IPAddress.Parse(PcAddress));
            Assert.Equal(HostType.PC, pc.HostType_e);
            Assert.Equal("XNetTestPC", pc.Name_s);
            Assert.Equal(AlertState.NotOK, pc.AlertState_e);       // a watched process is missing
            var processes = pc.ProcessInfo_O.Cast<PROCESS_INFO>().ToDictionary(p => p.Name_s, p => p.State_e);
            Assert.Equal(ProcessState.Running, processes["snmpd"]);
            Assert.Equal(ProcessState.NotRunning, processes["xnet-absent-process"]);
            Assert.Contains(pc.Drives_O.Cast<DRIVE>(), d => d.Descr_s == "/" && d.TotalCapacity > 0);
            Assert.NotEmpty(pc.Interfaces_O);
            Assert.Matches(@"^\d+ / \d+ MB \(\d+ %\)$", pc.GetStateVar(CHostProperty.S_SystemPhysicalMemory_s).GetValue());
            Assert.True(pc.StateVariables_O.ContainsKey(CHostProperty.S_DeviceProcessorLoad_s));
            Assert.Equal("!xnet-absent-process", pc.GetStateVar(CHostProperty.S_RunningProcesses_s).GetValue());
            // Replacing the watched list and updating the host directly, without the monitor,
            // brings the process state back to OK.
            pc.ProcessInfo_O = new ArrayList { "snmpd" };   // the absent process is no longer watched
            pc.Update(Mgr.GetSettings(), new ArrayList(), null);
            Assert.Equal("OK", pc.GetStateVar(CHostProperty.S_RunningProcesses_s).GetValue());

            IHost dead = Mgr.GetHostByIPAddress(IPAddress.Parse(DeadAddress));
            Assert.Equal(AlertState.NotResponding, dead.AlertState_e);
            ArrayList alerts = Mgr.GetAlerts(new ArrayList { pc, dead }, CAlert.AlertCriterion_e.AlertCriterion_NotAck);
            Assert.Contains(alerts.Cast<CAlert>(), a => a.m_msg_s == "xnet-absent-process not running");
            // The round's alerts were stored, so GetAlerts finds both of them among today's
            // unacknowledged alerts.
            Assert.Contains(alerts.Cast<CAlert>(), a => a.m_msg_s == "No response to SNMP polling" && a.m_IpAddress_s == DeadAddress);
        }

        [Fact]
        public void TrapReachesTheHostItNames()
        {
            // The trap is sent from onFirstRound, after a report that all hosts were polled.
            // Monitoring stops once a status names the PC as the trap's sender.
            SetUpMonitoring(Pc(PcAddress));
            // SNMPv1 trap whose agent-addr names the PC host
            Monitor(s => s.pStatus_c == "Notification received from " + PcAddress,
                () => Process.Start("snmptrap", "-v 1 -c public 127.0.0.1:162 1.3.6.1.4.1.8072.2.3.1 " + PcAddress + " 6 17 0").WaitForExit());
        }
    }
}
