using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
    // 7zG.exe and LinXDevice.exe are found on PATH (stubs/winprogs, set by tests/run). Boxes are answered Yes/OK.
    public class HostMenuTests
    {
        [Fact]
        public void HostMenus_XtReportLogsAndLsmRemote_PcLogsThroughThePasswordPrompt()
        {
            string pc = "127.0.1." + (Process.GetCurrentProcess().Id % 250 + 1), share = "/" + pc;
            string logs = Path.Combine(Path.GetTempPath(), "HostMenuTests-" + pc), netConfig = logs + ".xml";
            Action clean = () => { foreach (string d in new[] { share, logs }) if (Directory.Exists(d)) Directory.Delete(d, true); };
            clean();   // what a killed run may have left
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
                // The report and both archives are written into the logs folder, named after the server's serial number and the hosts
                Assert.Equal(new[] { pc + "-1.zip", "Studio 4-1.zip", "XT6U-00421-1.html" },
                    Directory.GetFiles(logs).Select(Path.GetFileName).Where(n => !n.EndsWith(".log")).OrderBy(n => n, StringComparer.Ordinal));
                Assert.True(File.Exists(Path.Combine(logs, "Alerts", "Status.txt")) && File.Exists(Path.Combine(logs, "Alerts", "Alerts.txt")));
                Assert.Equal("Remote 1, Remote 2 in use: OK False", ports);
                Assert.True(promptOnUiThread);
                Assert.Equal(Environment.UserName, promptUser);
                string[] expected = { "SNMP information successfully extracted for", "Warning, you are about to take entire control over Remote 1.",
                    "The log extraction process may affect", "Logs files successfully extracted for", "Logs files successfully extracted for" };
                Assert.True(expected.Length == boxes.Count, string.Join(" | ", boxes));
                for (int i = 0; i < expected.Length; i++)
                    Assert.StartsWith(expected[i], boxes[i]);
            }
            finally
            {
                context.Dispose();
                mgr.SetSettings(oldLogs, AppSettings.Key_DownloadedLogDirectorySettings_s);
                mgr.SetSettings(false, AppSettings.Key_LsmRemoteEnabled_s);
                clean();
                File.Delete(netConfig);
            }
        }
    }
}
