/*
 * Plays a whole monitoring session in the main window from one 100 ms Windows Forms timer. The
 * steps list runs in order: a step that returns true moves the index on, and one that returns
 * false is tried again on the next tick. Before each step, the same tick clears whatever form has
 * opened over the window, records message box titles and detail dialog types, and answers the
 * index and open-file dialogs. Readings are kept in seen and asserted only after Application.Run
 * returns. Shared state (the manager singleton, the XT trap table, the text-rendering default) is
 * set back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CaldeVik;
using CaldeVik.Host;
using CaldeVik.TorbetorXServer;
using Xunit;
using ZenroLin;
using ZenroLin.Host;

namespace XNetMonitor.Tests.CaldeVik
{
    // Monitoring > Start / Stop in the main window (Xvfb) on the shipped network file stubs/xnet-localhost.xml (the PC
    // 127.0.0.1 and the XT stand-ins 127.0.0.2/.3 that tests/run starts), then the views of the selected hosts.
    // Each step waits for what the one before started; message boxes and dialogs are answered from the same timer.
    public class MonitoringTests
    {
        const string XtTraps = "1.3.6.1.4.1.5353.2.2.2.4.1.";   // trap-target table of the v2 XT (address .2.n, state .4.n)

        /// <summary>
        /// Searches the whole control tree below root; when no control has the name, the empty
        /// result makes [0] throw IndexOutOfRangeException, which the tick's catch records as the
        /// error.
        /// </summary>
        static T F<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        static void Run(string program, string args)
        {
            // Standard output is redirected and read to its end before WaitForExit, so the child
            // can never block on a full pipe; the exit code is not checked.
            using (Process p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        // Trap-target table of the v2 XT stand-in: every row freed, then these addresses from row 1
        static void XtTrapTargets(params string[] addresses)
        {
            Run("snmpset", "-v2c -c public 127.0.0.2" + string.Concat(Enumerable.Range(1, 10).Select(n => " " + XtTraps + "4." + n + " i 5")));
            Run("snmpset", "-v2c -c public 127.0.0.2" + string.Concat(addresses.Select((a, i) => " " + XtTraps + "2." + (i + 1) + " a " + a + " " + XtTraps + "4." + (i + 1) + " i 2")));
        }

        /// <summary>
        /// Depth-first, pre-order search by exact text that returns the first match or null; used
        /// for MIB nodes such as "sysName(5)".
        /// </summary>
        static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                TreeNode found = n.Text == text ? n : Node(n.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void MonitoringFillsTheWindowWarnsTakesTrapsShowsTheHostViewsAndStopsWhenClosed()
        {
            string netConfig = Path.Combine(Path.GetTempPath(), "MonitoringTests.xml");
            // The copy overwrites a file left by an earlier run under the same fixed temp name.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/xnet-localhost.xml"), netConfig, true);
            // The MIB browser compiles the MIB folder; README: copy the shipped Mibs there
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mibs/SNMPv2-MIB.mib"), Path.Combine(Repository.MibsDirectory, "SNMPv2-MIB.mib"), true);
            // The v2 XT's trap targets full of other addresses: this machine cannot be added
            XtTrapTargets(Enumerable.Range(1, 10).Select(n => "10.0.0." + n).ToArray());
            // Text drawn as Program.Main sets it (set back for the other tests at the end)
            Application.SetCompatibleTextRenderingDefault(false);
            // The manager is a process-wide singleton, so the timeouts are set the same way as in
            // the other window test and are cleared by Reset after the run.
            IHostMgr mgr = CHostMgrProvider.GetInstance();
            mgr.SetNetConfigFileName(netConfig);
            mgr.SetSettings(3000u, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            mgr.SetSettings(500u, AppSettings.Key_ICMPPollingTimeOutInMilliSec_s);

            // State shared by the steps and the tick: message box titles in the order seen,
            // readings to assert, the index of the current step and the names of the detail
            // dialogs that were closed.
            var boxes = new List<string>();
            var seen = new Dictionary<string, string>();
            int step = 0;
            var details = new List<string>();
            // busy keeps a tick from re-entering while a step is still on the stack; steps that
            // open a modal dialog post their click, so the tick returns and a later tick can
            // answer the dialog.
            bool busy = false, doubleClicked = false, closingShown = false;
            UdpClient port162 = null;
            TreeNode root = null;
            Stopwatch watch = Stopwatch.StartNew();
            using (CMainView view = new CMainView())
            using (Timer timer = new Timer())
            {
                CSwitchContainerCtrl sw = F<CSwitchContainerCtrl>(view, "m_SwitchContainerCtrl");
                TreeView tree = F<TreeView>(view, "m_XNetTreeView");
                TreeView mib = F<TreeView>(sw, "mMibTreeView");
                DataGridView results = F<DataGridView>(sw, "mResultGridView");
                // Item names containing "Monitoring" are taken from the Monitoring menu and all
                // others from the File menu, e.g. "m_toolStripMenuOpen" from File.
                Func<string, ToolStripItem> menu = name => ((ToolStripMenuItem)view.MainMenuStrip.Items[name.Contains("Monitoring") ? "m_toolStripMenuMonitoring" : "m_toolStripMenuFile"]).DropDownItems[name];
                ToolStripItem status = F<StatusStrip>(view, "m_statusStrip").Items[0];
                var statuses = new HashSet<string>();
                // Every status text is kept, so a later step can still see a short-lived message
                // such as the notification after the text has changed again.
                status.TextChanged += delegate { statuses.Add(status.Text); };
                // Queues the action on the window's thread to run after the current tick has
                // returned.
                Action<Action> post = a => view.BeginInvoke(a);
                Action<string> mibAction = item => post(() => mib.ContextMenuStrip.Items[item].PerformClick());
                Func<string, Control> hostView = page => F<Control>(F<Control>(sw, page), "mHostViewCtrl");
                // A value label's text, unless its box is too low for it (Mono then draws none)
                Func<Control, string, string> shown = (parent, name) =>
                {
                    Label l = F<Label>(parent, name);
                    // Example: a 15 px label whose text measures 17 px gives "XNetTestPC (no room
                    // for the text)", so the assertion fails and shows why.
                    return l.Text + (TextRenderer.MeasureText(l.Text, l.Font).Height <= l.ClientSize.Height ? "" : " (no room for the text)");
                };
                // The final step never returns true, so the timer runs until the closing sequence
                // ends Application.Run.
                var steps = new List<Func<bool>>
                {
                    // Port 162 held by another socket, trap table full: both warnings
                    () => { try { port162 = new UdpClient(new IPEndPoint(IPAddress.Any, 162)); } catch (SocketException) { } menu("m_toolStripMenuStartMonitoring").PerformClick(); return true; },
                    () => boxes.Contains("Server Configuration"),
                    () => { menu("m_toolStripMenuStopMonitoring").PerformClick(); return true; },
                    () => status.Text == "Polling ended",
                    () =>
                    {
                        // Frees port 162 so the program can receive the trap sent later, and
                        // leaves only one row of the trap table in use so the next start can add
                        // this machine.
                        if (port162 != null) port162.Close();
                        XtTrapTargets("127.0.0.99");
                        // File > Open of the same file, now that the hosts have alerts not acknowledged
                        root = tree.Nodes[0];
                        // Posted because File > Open shows a modal dialog; the tick fills in its
                        // path and presses Open, and the next step waits until the root node is a
                        // new object, which shows the tree was rebuilt.
                        post(() => menu("m_toolStripMenuOpen").PerformClick());
                        return true;
                    },
                    () => tree.Nodes[0] != root,
                    () => { menu("m_toolStripMenuStartMonitoring").PerformClick(); return true; },
                    // First round polled: tree, grid, alerts and capacity
                    () => status.Text.StartsWith("Waiting"),
                    () =>
                    {
                        // First group under the root node.
                        TreeNode group = tree.Nodes[0].Nodes[0];
                        // Names without their count of alerts not acknowledged
                        seen["tree"] = group.Text.Split('(')[0].Trim() + ": " + string.Join(", ", group.Nodes.Cast<TreeNode>().Select(n => n.Text.Split('(')[0].Trim()));
                        // The first cells read down the grid: the group's header row, then its
                        // hosts.
                        seen["grid"] = string.Join(", ", sw.XNetGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                        seen["alerts"] = F<DataGridView>(view, "mGridViewAlerts").Rows.Count > 0 ? "some" : "none";
                        seen["capacity"] = F<Label>(view, "m_labelUsedCapacityValue").Text + " / " + F<Label>(view, "m_labelRemCapacityValue").Text;
                        seen["pie"] = string.Join(" ", F<System.Drawing.PieChart.PieChartControl>(view, "m_PieChartCtrl").Values);
                        // A v1 trap sent to the program's own listener; the next step waits for
                        // its status message.
                        Run("snmptrap", "-v 1 -c public 127.0.0.1:162 1.3.6.1.4.1.8072.2.3.1 127.0.0.1 6 17 0");
                        return true;
                    },
                    () => statuses.Contains("Notification received from 127.0.0.1"),
                    // The PC's host view, the XT's machine view and storage
                    () => { tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0]; return true; },
                    () =>
                    {
                        // First process row of the PC's host view: name and state.
                        DataGridView processes = F<DataGridView>(hostView("mTabPageHostView"), "mGridViewProcess");
                        seen["pc"] = shown(hostView("mTabPageHostView"), "mLabelSysNameValue") + ", " + processes.Rows[0].Cells[0].Value + " " + processes.Rows[0].Cells[1].Value;
                        // Selecting the second host switches the host tab to the machine view that
                        // the next step reads.
                        tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[1];
                        return true;
                    },
                    () =>
                    {
                        seen["xt"] = shown(hostView("mTabPageTorbetorMachine"), "mLabelSysNameValue") + ", " + F<DataGridView>(sw, "mGridViewPrdts").Rows[0].Cells[0].Value
                            + ", " + shown(sw, "m_LabelNomCapValue");
                        // A double-click on a cell's content raises both events (as on Windows), on a RAID then on a disk
                        post(() =>
                        {
                            // The protected event raisers are called by reflection at cell (0, 0)
                            // of each grid; the tick closes the detail dialogs they open and
                            // records them in order.
                            foreach (string grid in new[] { "mGridRaid", "mGridDiskStatus" })
                                foreach (string e in new[] { "OnCellDoubleClick", "OnCellContentDoubleClick" })
                                    typeof(DataGridView).GetMethod(e, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F<DataGridView>(sw, grid), new object[] { new DataGridViewCellEventArgs(0, 0) });
                            // Set inside the posted delegate, so the next step only passes once
                            // all four calls have returned.
                            doubleClicked = true;
                        });
                        return true;
                    },
                    () => doubleClicked,
                    // MIB browser: the module compiled from the Mibs folder, Get of a scalar and of a column (index 2), Walk
                    () => { F<TabControl>(sw, "mTabControlHost").SelectedTab = (TabPage)F<Control>(sw, "mTabPageMibBrowser"); return true; },
                    () => { ListView modules = F<ListView>(sw, "mListViewModules"); seen["modules"] = modules.Items[0].Text; modules.Items[0].Selected = true; return true; },
                    () => { mib.SelectedNode = Node(mib.Nodes, "sysName(5)"); return true; },
                    () => { mibAction("mToolStripMenuItemGet"); return true; },
                    () => results.Rows.Count == 1,
                    () => { seen["get"] = results.Rows[0].Cells[0].Value + " = " + results.Rows[0].Cells[1].Value; mib.SelectedNode = Node(mib.Nodes, "sysORDescr(3)"); return true; },
                    () => { mibAction("mToolStripMenuItemGet"); return true; },
                    () => results.Rows.Count == 1 && (string)results.Rows[0].Cells[0].Value == "sysORDescr.2",
                    () => { seen["column"] = results.Rows[0].Cells[1].Value.ToString(); mib.SelectedNode = Node(mib.Nodes, "system(1)"); return true; },
                    () => { mibAction("mToolStripMenuItemWalk"); return true; },
                    () => results.Rows.Count > 1,
                    () => { seen["walk"] = string.Join(" ", results.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value)); return true; },
                    // Closing the window while polling: the waiting dialog, then the exit once the worker has ended
                    () => { post(view.Close); return true; },
                    () => false,
                };
                // Ticks fire on the window's thread, including during modal loops, which lets the
                // tick answer dialogs opened by a step.
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    if (busy) return;
                    busy = true;
                    // A snapshot, because closing forms changes OpenForms while the loop runs.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // Message boxes are recognised by their type name.
                        if (form.GetType().Name == "MessageBoxForm") { boxes.Add(form.Text); form.Close(); }
                        else if ((form is CDialogRaidDetails || form is CDialogDiskDetails) && form.Visible) { details.Add(form.GetType().Name); form.Close(); }
                        else if (form is CDialogGetIndex && form.Visible) { F<NumericUpDown>(form, "mNumericIndex").Value = 2; F<Button>(form, "mButtonOk").PerformClick(); }
                        else if (form.GetType().Name == "DialogForm")
                        {
                            // Only the plain ComboBox that does not hold the "Xml files" filter
                            // text is the path box; it is given the same configuration file.
                            form.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && !c.Text.StartsWith("Xml files")).Text = netConfig;
                            form.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                        }
                        else if (form is CDialogCloseApplication && form.Visible && !view.Visible) closingShown = true;
                    }
                    try
                    {
                        // A 150 s limit for the whole session; the exception names the step that
                        // was stuck and goes to the catch below.
                        if (watch.Elapsed.TotalSeconds > 150) throw new TimeoutException("step " + step);
                        if (steps[step]()) step++;
                    }
                    catch (Exception e)
                    {
                        // The error is recorded instead of thrown, because an exception here would
                        // escape the message loop. Monitoring is stopped and the view disposed
                        // later, which ends Application.Run.
                        seen["error"] = e.ToString();
                        timer.Stop();
                        if (!view.IsDisposed)
                        {
                            menu("m_toolStripMenuStopMonitoring").PerformClick();
                            view.BeginInvoke((MethodInvoker)view.Dispose);
                        }
                    }
                    busy = false;
                };
                // The timer starts only once the window is shown, so the first step finds its
                // controls laid out.
                view.Shown += delegate { timer.Start(); };
                Application.Run(view);
            }
            Application.SetCompatibleTextRenderingDefault(true);
            // Port 162 is still held here if the session stopped before the step that closes it.
            if (port162 != null) port162.Close();
            XtTrapTargets("127.0.0.99");   // as the stand-in starts
            // Empties the shared manager for the tests that run after this one.
            mgr.Reset();
            File.Delete(netConfig);

            // The message carries the recorded exception text.
            Assert.False(seen.ContainsKey("error"), seen.ContainsKey("error") ? seen["error"] : "");
            // Only the first two boxes are checked, and in this order; later boxes, such as those
            // while closing, are ignored.
            Assert.Equal(new[] { "Warning", "Server Configuration" }, boxes.Take(2));
            Assert.Equal("Localhost: XNetTestPC, Studio 4, XNET-OLD", seen["tree"]);
            Assert.Equal("Localhost, XNetTestPC, Studio 4, XNET-OLD", seen["grid"]);
            Assert.Equal("some", seen["alerts"]);
            Assert.Equal("05:00:00 / 10:00:00", seen["capacity"]);
            Assert.Equal("33 67", seen["pie"]);
            Assert.Equal("XNetTestPC, snmpd Running", seen["pc"]);
            Assert.Equal("Studio 4, SrvXT6U, 10:00:00", seen["xt"]);
            Assert.Equal(new[] { "CDialogRaidDetails", "CDialogDiskDetails" }, details);
            Assert.Equal("SNMPv2-MIB", seen["modules"]);
            Assert.Equal("sysName.0 = XT-STANDIN-V2", seen["get"]);
            Assert.Equal("Product MIB", seen["column"]);
            Assert.Equal("sysDescr.0 sysObjectID.0 sysUpTime.0 sysContact.0 sysName.0 sysORID.1 sysORID.2 sysORDescr.1 sysORDescr.2", seen["walk"]);
            Assert.True(closingShown);
        }
    }
}
