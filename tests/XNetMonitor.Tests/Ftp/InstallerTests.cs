using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Xunit;
using ZenroLin;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace XNetMonitor.Tests.Ftp
{
    // Version install, keyword upload and log extraction through 008, run as 004's dialogs run them, against
    // the XT stand-ins (tests/run): 127.0.0.2 Linux X-server, 127.0.0.4 the same on Windows CE (DOS versions);
    // SNMP from stubs/xtsnmp, FTP from stubs/ftp. Nothing answers on 127.0.0.9.
    public class InstallerTests
    {
        static readonly IHostMgr Mgr = CHostMgrProvider.GetInstance();

        static InstallerTests()
        {
            Repository.Init(AppDomain.CurrentDomain.BaseDirectory);
        }

        static ArrayList Hosts(params string[] addresses)
        {
            ArrayList hosts = new ArrayList();
            foreach (string a in addresses)
            {
                hosts.Add(CHostProvider.S_CreateInstance(a, HostType.Server));
            }
            return hosts;
        }

        // The dialog's side: the installer on a BackgroundWorker; every report that is not OK gets the next answer
        class Dialog
        {
            public EventWaitHandle Retry = new EventWaitHandle(false, EventResetMode.AutoReset);
            public EventWaitHandle Skip = new EventWaitHandle(false, EventResetMode.AutoReset);
            public EventWaitHandle Abort = new EventWaitHandle(false, EventResetMode.AutoReset);
            public List<ProgressStatus> Errors = new List<ProgressStatus>();
            public List<string> Lines = new List<string>();

            public int Run(Func<BackgroundWorker, DoWorkEventArgs, int> install, params EventWaitHandle[] answers)
            {
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                ManualResetEvent done = new ManualResetEvent(false);
                object result = null;
                worker.DoWork += (s, e) => e.Result = install(worker, e);
                worker.ProgressChanged += (s, e) =>
                {
                    ProgressStatus status = e.UserState is INSTALL_PROGRESS ? ((INSTALL_PROGRESS)e.UserState).ProgressStatus_e : ((KWD_UPLOAD_PROGRESS)e.UserState).ProgressStatus_e;
                    lock (Lines)
                    {
                        Lines.Add(e.UserState is INSTALL_PROGRESS ? ((INSTALL_PROGRESS)e.UserState).pStatus_c : ((KWD_UPLOAD_PROGRESS)e.UserState).pStatus_c);
                        if (status != ProgressStatus.OK)
                        {
                            Errors.Add(status);
                            (Errors.Count <= answers.Length ? answers[Errors.Count - 1] : Abort).Set();
                        }
                    }
                };
                worker.RunWorkerCompleted += (s, e) => { result = e.Error ?? e.Result; done.Set(); };
                worker.RunWorkerAsync();
                Assert.True(done.WaitOne(180000));
                Thread.Sleep(200);
                return (int)result;
            }

            public int Install(ArrayList hosts, string file, params EventWaitHandle[] answers)
            {
                CServerInstaller installer = new CServerInstaller(Mgr) { RetryEvent = Retry, SkipEvent = Skip, AbortEvent = Abort };
                return Run((w, e) => { installer.BgWorker = w; installer.DoWorkEventArgs = e; return installer.Install(hosts, file); }, answers);
            }

            public int Upload(ArrayList hosts, string file, params EventWaitHandle[] answers)
            {
                CKwdInstaller installer = new CKwdInstaller(Mgr) { RetryEvent = Retry, SkipEvent = Skip, AbortEvent = Abort };
                return Run((w, e) => { installer.BgWorker = w; installer.DoWorkEventArgs = e; return installer.Install(hosts, file); }, answers);
            }
        }

        static string Fetch(string host, string user, string path)
        {
            string into = Path.Combine(Path.GetTempPath(), "xnet-fetch-" + Guid.NewGuid().ToString("N")), error = "";
            Directory.CreateDirectory(into);
            Assert.True(CFTP.Download("ftp://" + user + ":PASSWORD_PLACEHOLDER@" + host + path, into, ref error), host + path + ": " + error);
            string text = File.ReadAllText(Path.Combine(into, Path.GetFileName(path)));
            Directory.Delete(into, true);
            return text;
        }

        static string VersionFile(string name)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, "version\r\n" + name + "\n");
            return file;
        }

        // The SNMP time-out shortened while a server that never answers is polled, then put back
        static T WithShortSnmpTimeout<T>(Func<T> run)
        {
            object before = Mgr.GetSetting(AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            Mgr.SetSettings((uint)300, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            try { return run(); }
            finally { Mgr.SetSettings(before, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s); }
        }

        [Fact]
        public void VersionFileChecksAndInstallErrorPaths()
        {
            string version;
            bool linux;
            Assert.True(CServerInstaller.CheckVersionFileFormat("/v/Multicam_15.01.02.1234.tar.gz", out version, out linux));
            Assert.Equal("Multicam_15.01.02.1234", version);
            Assert.True(linux);
            Assert.True(CServerInstaller.CheckVersionFileFormat("/v/130512_for_XNetMonitor.zip", out version, out linux));
            Assert.Equal("130512", version);
            Assert.False(linux);
            Assert.False(CServerInstaller.CheckVersionFileFormat("/v/13051.zip", out version, out linux));
            Assert.False(CServerInstaller.CheckVersionFileFormat("/v/Multicam_15.01.tar.gz", out version, out linux));

            int dos, lin;
            Assert.True(CServerInstaller.GetNbOfInstalledVersions(new List<string> { "150102", "130512", "11.02.03", "Multicam_15", "" }, out dos, out lin));
            Assert.Equal(2, dos);
            Assert.Equal(1, lin);

            // A file of the wrong format stops before any host is touched; a server that does not answer SNMP
            // polling is retried once, then skipped: nothing installed
            Dialog d = new Dialog();
            Assert.Equal((int)ExitCode.FileFormatError, d.Install(Hosts("127.0.0.9"), VersionFile("130512.rar")));
            Assert.Equal((int)ExitCode.InstalledSuccess, WithShortSnmpTimeout(() => d.Install(Hosts("127.0.0.9"), VersionFile("130512.zip"), d.Retry, d.Skip)));
            Assert.Equal("SNMPError,SNMPError", string.Join(",", d.Errors));
        }

        [Fact]
        public void InstallsALinuxVersion()
        {
            // Halted, the file uploaded, the install command sent and its result read, rebooted, answering again
            Dialog d = new Dialog();
            string file = VersionFile("Multicam_15.01.02.1234.tar.gz");
            Assert.Equal((int)ExitCode.Success, d.Install(Hosts("127.0.0.2"), file));
            Assert.Empty(d.Errors);
            Assert.Contains("upgraded", d.Lines);
            Assert.Equal(File.ReadAllText(file), Fetch("127.0.0.2", "xnetmonitor", "/mnt/SYS/Packages/Multicam_15.01.02.1234.tar.gz"));
        }

        [Fact]
        public void InstallsADosVersionWithItsPrebootFile()
        {
            Dialog d = new Dialog();
            string file = VersionFile("130512_for_XNetMonitor.zip");
            // The Windows CE server's RAM comes from its C:\INFO.INI (128 MB): a warning the operator continues past
            Assert.Equal((int)ExitCode.Success, d.Install(Hosts("127.0.0.4"), file, d.Retry));
            Assert.Equal("PhysicalMemoryWarning", string.Join(",", d.Errors));
            Assert.Contains("upgraded", d.Lines);
            Assert.Contains("set VERSION=130512", Fetch("127.0.0.4", "xnetmonitor", "/C/preboot.bat"));
            Assert.Equal(File.ReadAllText(file), Fetch("127.0.0.4", "xnetmonitor", "/C/VERSIONS/130512.zip"));
        }

        [Fact]
        public void UploadsAKeywordFileIntoTheFolderOfEachServersSystem()
        {
            string file = Path.Combine(Path.GetTempPath(), "News" + Environment.TickCount + ".kwd");
            File.WriteAllText(file, "ELECTION;SPORT");
            Assert.Equal((int)InstallErrorCode.Ok, new Dialog().Upload(Hosts("127.0.0.4", "127.0.0.2"), file));
            Assert.Equal("ELECTION;SPORT", Fetch("127.0.0.4", "torbetorData", "/C/LSMCE/DATA/KWD/" + Path.GetFileName(file)));
            Assert.Equal("ELECTION;SPORT", Fetch("127.0.0.2", "torbetorData", "/kwd/" + Path.GetFileName(file)));

            // A server that does not answer: the operator aborts
            Dialog d = new Dialog();
            Assert.Equal((int)InstallErrorCode.UserAbort, WithShortSnmpTimeout(() => d.Upload(Hosts("127.0.0.9"), file, d.Abort)));
            Assert.Equal("ICMPError", string.Join(",", d.Errors));
        }

        static void Extract(CExtractLog log, ExtractLogInfo info, string into)
        {
            ArrayList files = null, folders = null;
            string error = "";
            Assert.True(log.getFileNamesToExtract(info, ref files, ref folders, ref error), error);
            Directory.CreateDirectory(into);
            foreach (string f in files)
            {
                Assert.True(log.ExtractFile(into, info.m_Src_s + f, ref error), error);
            }
            foreach (string sub in info.m_Recursive ? folders : new ArrayList())
            {
                ExtractLogInfo inner = info;
                inner.m_Src_s = info.m_Src_s + sub + "/";
                Extract(log, inner, Path.Combine(into, sub));
            }
        }

        [Fact]
        public void ExtractsTheServerLogsIntoTheDownloadedLogsFolder()
        {
            IHost host = (IHost)Hosts("127.0.0.2")[0];
            Hashtable settings = Mgr.GetSettings();
            Assert.Equal(HostErrorStatus.Success, host.Update(settings));
            Assert.Equal(HostErrorStatus.Success, host.TorbetorXServer_O.StartLogExtraction(settings));
            bool finished = false;
            for (int i = 0; i < 20 && !finished; i++)
            {
                Thread.Sleep(500);
                Assert.Equal(HostErrorStatus.Success, host.TorbetorXServer_O.LogExtractionFinished(settings, ref finished));
            }
            Assert.True(finished);

            string into = Path.Combine(Mgr.DownloadedLogsDirectory_s, host.Name_s);
            foreach (ExtractLogInfo info in CExtractLog.s_GetInfo())
            {
                Extract(new CExtractLog(host.hostNameOrIpAddress), info, Path.Combine(into, info.m_Trg_s));
            }
            Assert.Contains("Channel 1 recording", File.ReadAllText(Path.Combine(into, "DATA", "LOG", "MULTICAM.LOG")));
            Assert.True(File.Exists(Path.Combine(into, "DATA", "SETUP.INI")));

            // A folder the server lacks gives the FTP error
            ArrayList files = null, folders = null;
            string error = "";
            ExtractLogInfo missing = (ExtractLogInfo)CExtractLog.s_GetInfo()[0];
            missing.m_Src_s = "/C/LSMCE/NOTHERE/";
            Assert.False(new CExtractLog(host.hostNameOrIpAddress).getFileNamesToExtract(missing, ref files, ref folders, ref error));
            Assert.Contains("550", error);
        }
    }
}
