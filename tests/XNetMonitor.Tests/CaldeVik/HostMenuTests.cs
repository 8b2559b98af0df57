using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CaldeVik;
using CaldeVik.Host;
using CaldeVik.TorbetorXServer;
using Xunit;
using ZenroLin;
using ZenroLin.Host;

namespace XNetMonitor.Tests.CaldeVik
{
    // The host context menus of the main window (Xvfb) against the stand-ins: the XT server on 127.0.0.2 (SNMP, FTP),
    // a PC on a loopback address of its own whose share //host/TORBETORLogs is a folder made when the password is asked.
    // 7zG.exe is found on PATH (stubs/winprogs, set by tests/run).
    public class HostMenuTests
    {
        // The programs the menus start, as recorders in a folder made the current one (Mono looks there first): each
        // writes its name, folder and arguments. The consoles' folder next to the program is made as installed (here
        // next to the test runner).
        sealed class Programs : IDisposable
        {
            readonly string mDir_s = Path.Combine(Path.GetTempPath(), "HostMenuPrograms"), mCurrent_s = Environment.CurrentDirectory;
            readonly string mLss_s = Path.Combine(Application.StartupPath, "LssConsole", "Version010005");
            readonly string mStarted_s;
            readonly bool mMade_b;

            public Programs(params string[] _Names_s)
            {
                mStarted_s = Path.Combine(mDir_s, "started.txt");
                if (Directory.Exists(mDir_s)) Directory.Delete(mDir_s, true);
                Directory.CreateDirectory(mDir_s);
                foreach (string name in _Names_s)
                {
                    File.WriteAllText(Path.Combine(mDir_s, name), "#!/bin/sh\necho \"${0##*/} ${PWD##*/} $*\" >> " + mStarted_s + "\n");
                    Process.Start("chmod", "+x " + Path.Combine(mDir_s, name)).WaitForExit();
                }
                mMade_b = !Directory.Exists(mLss_s);
                Directory.CreateDirectory(mLss_s);
                // The alerts database folder is relative to the current one (Repository): the same one linked there
                string database = Repository.DataBaseDirectory.Split('/')[0];
                Process.Start("ln", "-s '" + Path.Combine(mCurrent_s, database) + "' " + Path.Combine(mDir_s, database)).WaitForExit();
                Environment.CurrentDirectory = mDir_s;
            }

            // What was started, sorted; waits up to 20 s for the count expected
            public string[] Started(int _Count_i)
            {
                var wait = Stopwatch.StartNew();
                while ((!File.Exists(mStarted_s) || File.ReadAllLines(mStarted_s).Length < _Count_i) && wait.Elapsed.TotalSeconds < 20)
                    Thread.Sleep(100);
                return File.Exists(mStarted_s) ? File.ReadAllLines(mStarted_s).OrderBy(l => l, StringComparer.Ordinal).ToArray() : new string[0];
            }

            public void Dispose()
            {
                Environment.CurrentDirectory = mCurrent_s;
                if (mMade_b) Directory.Delete(Path.GetDirectoryName(mLss_s), true);
                Directory.Delete(mDir_s, true);
            }
        }

        [Fact]
        public void HostMenus_XtReportLogsAndLsmRemote_PcLogsThroughThePasswordPrompt()
        {
            string pc = "127.0.1." + (Process.GetCurrentProcess().Id % 250 + 1), share = "/" + pc;
            // The program's default logs folder, relative to the current one (7zG.exe starts in the program's folder)
            string logs = Repository.XtServerLogsDefaultDirectory, netConfig = Path.Combine(Path.GetTempPath(), "HostMenuTests-" + pc + ".xml");
            Action clean = () => { foreach (string d in new[] { share, logs }) if (Directory.Exists(d)) Directory.Delete(d, true); };
            clean();   // what a killed run may have left
            Programs programs = new Programs("LinXDevice.exe");
            File.WriteAllText(netConfig, "<Settings><NetworkConfiguration><Group><GroupName>HostMenuTests</GroupName><HostList>"
                + "<XT><IPAddress>127.0.0.2</IPAddress></XT><PC><IPAddress>" + pc + "</IPAddress></PC></HostList></Group></NetworkConfiguration></Settings>");
            IHostMgr mgr = CHostMgrProvider.GetInstance();
            mgr.SetNetConfigFileName(netConfig);
            object oldLogs = mgr.GetSetting(AppSettings.Key_DownloadedLogDirectorySettings_s);
            mgr.SetSettings(logs, AppSettings.Key_DownloadedLogDirectorySettings_s);
            mgr.SetSettings(true, AppSettings.Key_LsmRemoteEnabled_s);
            var boxes = new List<string>();
            var handled = new HashSet<Form>();
            string ports = null, promptUser = null;
            bool promptOnUiThread = false;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (handled.Contains(f) || !f.Visible)
                        continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        handled.Add(f);
                        Func<string, object> field = name => f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        boxes.Add((string)field("msgbox_text"));
                        f.DialogResult = (MessageBoxButtons)field("msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (f is CDialogLsmRemoteSelection)
                    {
                        ComboBox combo = (ComboBox)f.Controls.Find("mComboBoxPorts", true)[0];
                        Button ok = (Button)f.Controls.Find("mButtonOk", true)[0];
                        if (!combo.Enabled || combo.Items.Count == 0)
                            continue;
                        handled.Add(f);
                        combo.SelectedIndex = 1;   // the stand-in's remote 2 is on Ethernet: in use
                        ports = combo.Items[0] + ", " + combo.Items[1] + " in use: OK " + ok.Enabled;
                        combo.SelectedIndex = 0;
                        ok.PerformClick();
                    }
                    else if (f is CDialogUserPasswd)
                    {
                        handled.Add(f);
                        promptOnUiThread = !f.InvokeRequired;
                        promptUser = ((TextBox)f.Controls.Find("mTextBoxUser", true)[0]).Text;
                        Directory.CreateDirectory(share + "/TORBETORLogs/Daily");   // the share becomes reachable
                        File.WriteAllText(share + "/TORBETORLogs/Daily/pc.log", "log line");
                        ((Button)f.Controls.Find("mButtonOk", true)[0]).PerformClick();
                    }
                    else if (f.Modal && !(f is CDialogHtmlReport))   // any other (an exception's dialog): noted and closed
                    {
                        handled.Add(f);
                        boxes.Add(f.GetType().Name + ": " + f.Text);
                        f.DialogResult = DialogResult.Ignore;
                    }
                }
            };
            timer.Start();
            Exception error = null;
            ThisThreadContext context = new ThisThreadContext();
            try
            {
                using (CMainView view = new CMainView())
                {
                    view.Shown += delegate
                    {
                        boxes.Clear();   // only those of the menus, not those the window may show at start
                        try
                        {
                            TreeNode group = ((TreeView)view.Controls.Find("m_XNetTreeView", true)[0]).Nodes[0].Nodes[0];
                            Action<TreeNode, string> click = (node, item) => node.ContextMenuStrip.Items[item].PerformClick();
                            click(group.Nodes[0], "XServerReport");
                            click(group.Nodes[0], "LsmRemote");
                            click(group.Nodes[0], "ExtractLogs");
                            click(group.Nodes[1], "ExtractLogs");
                            var wait = Stopwatch.StartNew();
                            while ((CDialogExtractLogs.IsBusy_b || CDialogPcExtractLog.IsBusy_b) && wait.Elapsed.TotalSeconds < 90)
                            {
                                Application.DoEvents();
                                Thread.Sleep(20);
                            }
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        mgr.Reset();
                        view.BeginInvoke((MethodInvoker)view.Dispose);   // no save prompt
                    };
                    Application.Run(view);
                }
                timer.Dispose();
                Assert.Null(error);
                string[] expected = { "SNMP information successfully extracted for", "Warning, you are about to take entire control over Remote 1.",
                    "The log extraction process may affect", "Logs files successfully extracted for", "Logs files successfully extracted for" };
                Assert.True(expected.Length == boxes.Count, string.Join(" | ", boxes));
                for (int i = 0; i < expected.Length; i++)
                    Assert.True(boxes[i].StartsWith(expected[i]), boxes[i]);
                // The report and both archives are written into the logs folder, named after the server's serial number and the hosts
                Assert.Equal(new[] { pc + "-1.zip", "Studio 4-1.zip", "XT6U-00421-1.html" },
                    Directory.GetFiles(logs).Select(Path.GetFileName).Where(n => !n.EndsWith(".log")).OrderBy(n => n, StringComparer.Ordinal));
                Assert.True(File.Exists(Path.Combine(logs, "Alerts", "Status.txt")) && File.Exists(Path.Combine(logs, "Alerts", "Alerts.txt")));
                Func<string, string[]> zipped = zip => { using (ZipArchive a = ZipFile.OpenRead(Path.Combine(logs, zip))) return a.Entries.Select(en => en.FullName).ToArray(); };
                Assert.Contains("Studio 4/DATA/LOG/MULTICAM.LOG", zipped("Studio 4-1.zip"));   // downloaded over FTP
                Assert.Contains(pc + "/Daily/pc.log", zipped(pc + "-1.zip"));   // copied from the share
                Assert.Equal("Remote 1, Remote 2 in use: OK False", ports);
                Assert.Equal(new[] { "LinXDevice.exe Version010005 /r=250 /l=127.0.0.1 /x=127.0.0.2 /p=0" }, programs.Started(1));
                Assert.True(promptOnUiThread);
                Assert.Equal(Environment.UserName, promptUser);
            }
            finally
            {
                context.Dispose();
                programs.Dispose();
                mgr.SetSettings(oldLogs, AppSettings.Key_DownloadedLogDirectorySettings_s);
                mgr.SetSettings(false, AppSettings.Key_LsmRemoteEnabled_s);
                clean();
                File.Delete(netConfig);
            }
        }
            // XT Reboot, Explore, Remote Desktop and Web configuration, PC Remote Desktop and Refresh SNMP Information (snmpd on
        // 127.0.0.1). The programs they start are recorders. Boxes are answered Yes/OK.
        [Fact]
        public void HostMenus_XtRebootExploreRemoteDesktopWebConfiguration_PcRemoteDesktopAndRefresh()
        {
            string netConfig = Path.Combine(Path.GetTempPath(), "HostMenuPrograms.xml");
            Programs programs = new Programs("LinXConsole.exe", "explorer.exe", "mstsc", "xdg-open");
            File.WriteAllText(netConfig, "<Settings><NetworkConfiguration><Group><GroupName>HostMenuTests</GroupName><HostList>"
                + "<XT><IPAddress>127.0.0.2</IPAddress></XT><PC><IPAddress>127.0.0.1</IPAddress></PC>"
                + "<XT><IPAddress>127.0.0.4</IPAddress></XT></HostList></Group></NetworkConfiguration></Settings>");   // agent 2.5: neither console nor web page
            IHostMgr mgr = CHostMgrProvider.GetInstance();
            mgr.SetNetConfigFileName(netConfig);
            mgr.SetSettings(true, AppSettings.Key_XTRebootEnabled_s);
            mgr.SetSettings(true, AppSettings.Key_ServerExplorerEnabled_s);
            var boxes = new List<string>();
            string stateAfterReboot = null, pcBefore = null, pcAfter = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    Func<string, object> field = name => f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    boxes.Add((string)field("msgbox_text"));
                    f.DialogResult = (MessageBoxButtons)field("msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                }
            };
            timer.Start();
            Exception error = null;
            ThisThreadContext context = new ThisThreadContext();
            try
            {
                using (CMainView view = new CMainView())
                {
                    view.Shown += delegate
                    {
                        boxes.Clear();
                        try
                        {
                            TreeNode group = ((TreeView)view.Controls.Find("m_XNetTreeView", true)[0]).Nodes[0].Nodes[0];
                            Action<TreeNode, string> click = (node, item) => node.ContextMenuStrip.Items[item].PerformClick();
                            click(group.Nodes[0], "RebootServer");
                            var get = Process.Start(new ProcessStartInfo("snmpget", "-v2c -c public -Oqv 127.0.0.2 1.3.6.1.4.1.5353.2.2.1.1.1.6.1") { UseShellExecute = false, RedirectStandardOutput = true });
                            stateAfterReboot = get.StandardOutput.ReadToEnd().Trim();
                            foreach (string item in new[] { "Explore", "RemoteDesktop", "WebCfg" })
                                click(group.Nodes[0], item);
                            click(group.Nodes[1], "RemoteDesktop");
                            click(group.Nodes[2], "RemoteDesktop");
                            click(group.Nodes[2], "WebCfg");
                            pcBefore = group.Nodes[1].Text;
                            click(group.Nodes[1], "Refresh");
                            pcAfter = group.Nodes[1].Text;
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        mgr.Reset();
                        view.BeginInvoke((MethodInvoker)view.Dispose);   // no save prompt
                    };
                    Application.Run(view);
                }
                timer.Dispose();
                Assert.Null(error);
                Assert.Equal("7", stateAfterReboot);   // the stand-in's X-server is resetting
                string[] expected = { "Are you sure you want to reboot server 127.0.0.2?", "This operation will allow you to take control",
                    "Warning, you are about to be able to change the configuration", "This operation will allow you to take control",
                    "This version of XNet Monitor is not compatible with this device.", "This version of the multicam does not support" };
                Assert.True(expected.Length == boxes.Count, string.Join(" | ", boxes));
                for (int i = 0; i < expected.Length; i++)
                    Assert.True(boxes[i].StartsWith(expected[i]), boxes[i]);
                Assert.Equal(new[] { "LinXConsole.exe Version010005 /r=250 /l=127.0.0.1 /x=127.0.0.2",
                    "explorer.exe " + Path.GetFileName(Application.StartupPath) + " ftp://torbetorData:PASSWORD_PLACEHOLDER@127.0.0.2/",
                    "mstsc HostMenuPrograms /v:127.0.0.1", "xdg-open HostMenuPrograms http://127.0.0.2/cfgweb/" },
                    programs.Started(4));
                Assert.Equal("127.0.0.1", pcBefore);
                Assert.StartsWith("XNetTestPC", pcAfter);   // the PC's name, polled by the refresh
            }
            finally
            {
                context.Dispose();
                mgr.SetSettings(false, AppSettings.Key_XTRebootEnabled_s);
                mgr.SetSettings(false, AppSettings.Key_ServerExplorerEnabled_s);
                programs.Dispose();
                File.Delete(netConfig);
            }
        }
    }
}
