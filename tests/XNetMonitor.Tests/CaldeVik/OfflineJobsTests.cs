/*
 * Runs end-to-end jobs of the main window with no server behind it. Each test writes a network
 * file, resets the shared host manager with Clean, then calls Run, which shows a CMainView and
 * plays one step per 100 ms timer tick on its message loop. A step about to open a modal dialog
 * first calls Answer, which queues actions for the next dialogs. A second timer fires those
 * actions while the dialog's own loop runs, so the step's click returns only after the dialog is
 * answered. The first failure from a step or an answer is kept in s_Error and rethrown by Run once
 * the window is gone. Clicks that need real X events go through xdotool in XDoTool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CaldeVik;
using Xunit;
using ZenroLin;
using ZenroLin.Host;
using Timer = System.Windows.Forms.Timer;

namespace XNetMonitor.Tests.CaldeVik
{
    // XNet Monitor jobs that need no server, run from the main window (Xvfb) as a user runs them:
    // menu items and tree context menus are clicked, the dialogs they open are filled and closed
    // from a timer. Each test starts and ends with the shared manager clean (no groups, default
    // settings, nothing to save), so no later window asks to save.
    public class OfflineJobsTests
    {
        /// <summary>
        /// A single manager shared by every test, which is why Clean runs before and after each
        /// one.
        /// </summary>
        static readonly IHostMgr Mgr = CHostMgrProvider.GetInstance();
        /// <summary>
        /// Created when the class is first used; the tests write their network files here.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "offline-jobs-tests")).FullName;
        /// <summary>
        /// Deleted by Clean before settings are reloaded; the tests read it to check what Save
        /// wrote.
        /// </summary>
        static readonly string ConfigXml = Path.Combine(Repository.ConfigDirectory, "Config.xml");
        /// <summary>
        /// Keeps only the first failure, since every writer uses ??. It can come from a step, an
        /// answer or the deadline, and all of them run on the UI thread through timers.
        /// </summary>
        static Exception s_Error;
        /// <summary>
        /// Answer timers that may still be alive; Run disposes them after each window.
        /// </summary>
        static readonly List<Timer> s_Answers = new List<Timer>();

        static string NetFile(string name, string groups)
        {
            string file = Path.Combine(Dir, name);
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Settings><NetworkConfiguration>" + groups + "</NetworkConfiguration></Settings>");
            return file;
        }

        static string Group(string name, string hosts)
        {
            return "<Group><GroupName>" + name + "</GroupName><HostList>" + hosts + "</HostList></Group>";
        }

        // Default settings, no groups, no network file, nothing changed; then the network file the
        // next window loads at start (as if Config.xml named it)
        static void Clean(string netFile = "")
        {
            // The name is cleared before Config.xml is removed and the settings reloaded, and the
            // wanted file is set only after LoadSettings, so the reload runs with no network file
            // named.
            Mgr.Reset();
            Mgr.SetNetConfigFileName(string.Empty);
            File.Delete(ConfigXml);
            Mgr.LoadSettings();
            Mgr.SetNetConfigFileName(netFile);
        }

        // Runs the main window as Program.Main does and plays the steps on its message loop, one a
        // tick. The window is disposed at the end (a close would ask to save) unless a step closed it.
        static void Run(params Action<CMainView>[] steps)
        {
            // Cleared so that a failure from an earlier test can't fail this one.
            s_Error = null;
            using (CMainView view = new CMainView())
            using (Timer timer = new Timer { Interval = 100 })
            {
                int next = 0;
                // Guards against re-entry. A step that opens a modal dialog runs a nested message
                // loop in which this timer keeps ticking, and busy stops the next step from
                // starting inside that loop.
                bool busy = false;
                // The deadline is checked only on ticks skipped because a step is still running or
                // the window is gone.
                DateTime deadline = DateTime.Now.AddSeconds(60);
                timer.Tick += delegate
                {
                    if (busy || view.IsDisposed)
                    {
                        // A modal window nobody answers: close them all rather than hang
                        if (DateTime.Now > deadline)
                        {
                            s_Error = s_Error ?? new TimeoutException("window left open");
                            // Newest first, so dialogs close before the windows under them. ToList
                            // takes a copy because closing a form changes OpenForms.
                            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                                form.Close();
                        }
                        return;
                    }
                    busy = true;
                    // next is advanced before the call, so a step that throws is not run again. On
                    // an error it jumps to the end, which skips the remaining steps and disposes
                    // the window.
                    try { steps[next++](view); }
                    catch (Exception e) { s_Error = s_Error ?? e; next = steps.Length; }
                    busy = false;
                    // Dispose is posted rather than called, so it runs after this tick returns.
                    // For example, with three steps, ticks 1 to 3 run them and the third tick
                    // posts the dispose.
                    if (next == steps.Length && !view.IsDisposed)
                        view.BeginInvoke((MethodInvoker)view.Dispose);
                };
                // Started on Shown, so the first step finds the window loaded and visible.
                view.Shown += delegate { timer.Start(); };
                // s_Error can already be set by an Answer registered before Run whose dialog
                // showed while the window was being built; the window is then not run.
                if (s_Error == null)
                    Application.Run(view);
            }
            // Answers left unused must not act on a later window
            s_Answers.ForEach(t => t.Dispose());
            s_Answers.Clear();
            // Capture keeps the failing step's own stack trace when the exception is rethrown
            // here.
            if (s_Error != null)
                ExceptionDispatchInfo.Capture(s_Error).Throw();
        }

        // Answers the modal windows the next step opens, in order: each action gets the newest
        // window but the main one, once it shows.
        static void Answer(params Action<Form>[] actions)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(actions);
            // The last form answered, so a dialog still closing on the next tick isn't answered
            // twice.
            Form done = null;
            // Not wrapped in a using, because the timer must outlive this method. It ends when its
            // queue empties or when Run disposes it.
            Timer timer = new Timer { Interval = 100 };
            s_Answers.Add(timer);
            timer.Tick += delegate
            {
                // The newest visible form other than the main window is the one answered; hidden
                // forms are ignored.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is CMainView));
                if (top == null || top == done)
                    return;
                done = top;
                // A failing action closes its dialog, so the step blocked behind that dialog
                // returns and Run can finish.
                try { queue.Dequeue()(top); }
                catch (Exception e) { s_Error = s_Error ?? e; top.Close(); }
                // Once every action has run the timer removes itself; Run's cleanup disposes any
                // timer left.
                if (queue.Count == 0)
                    timer.Dispose();
            };
            timer.Start();
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants. It throws when no control has that name, which fails the
            // step.
            return (T)parent.Controls.Find(name, true)[0];
        }

        static void Menu(CMainView view, string menu, string item)
        {
            ToolStripMenuItem top = view.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == menu);
            // Items are matched by their shown text. PerformClick runs the handler at once, so a
            // dialog it opens blocks here until an Answer action closes it.
            top.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        }

        static void ContextMenu(TreeNode node, string item)
        {
            node.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        }

        static void Click(Form form, string button)
        {
            // Only the form's direct children are searched, not buttons inside nested containers.
            form.Controls.Cast<Control>().OfType<Button>().First(b => b.Text == button).PerformClick();
        }

        // The text of a message box (Mono's MessageBoxForm keeps it in a field)
        static string BoxText(Form box)
        {
            // Read by reflection from a non-public instance field, so this works only on a message
            // box form that has msgbox_text.
            return (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
        }

        // Mono's file dialog: the file name typed in its name box, then Open or Save
        static Action<Form> FileDialog(string file)
        {
            return f =>
            {
                // The exact type test skips ComboBox subclasses, and the DropDownStyle test skips
                // drop-down lists, which leaves the editable name box.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
        }

        static CXNetTreeClass Tree(CMainView view)
        {
            return (CXNetTreeClass)view.Controls.Find("m_XNetTreeView", true)[0];
        }

        static CXNetGridView Grid(CMainView view)
        {
            return ((CSwitchContainerCtrl)view.Controls.Find("m_SwitchContainerCtrl", true)[0]).XNetGridView;
        }

        // The tree below the root: "group: host host", groups joined by " | "
        static string TreeText(CMainView view)
        {
            return string.Join(" | ", Tree(view).Nodes[0].Nodes.Cast<TreeNode>()
                .Select(g => g.Text + ":" + string.Concat(g.Nodes.Cast<TreeNode>().Select(h => " " + h.Text))));
        }

        static TreeNode Node(CMainView view, string text)
        {
            // Groups and their hosts in tree order; returns the first node whose text matches
            // exactly, and throws when none does.
            return Tree(view).Nodes[0].Nodes.Cast<TreeNode>().SelectMany(g => new[] { g }.Concat(g.Nodes.Cast<TreeNode>())).First(n => n.Text == text);
        }

        static string[] Processes(string address)
        {
            // The names in the process list of the host found by address.
            return Mgr.GetHostByHostNameOrIpAddress(address).ProcessInfo_O.Cast<PROCESS_INFO>().Select(p => p.Name_s).ToArray();
        }

        /// <summary>
        /// What TreeText gives for the file the first test opens.
        /// </summary>
        const string Setup = "Studio: 127.0.0.51 127.0.0.52 | Spare: 127.0.0.53";

        [Fact]
        public void File_OpenShowsTheGroups_SaveAsAndSaveWriteBothFiles_ReopenedTheSame()
        {
            // One host of each host element (XT, PC and UNKNOWN_HOST_TYPE); only the PC has a
            // process list.
            string opened = NetFile("Open.xml", Group("Studio", "<XT><IPAddress>127.0.0.51</IPAddress></XT><PC><IPAddress>127.0.0.52</IPAddress>"
                + "<ProcessList><Process>snmpd</Process><Process>sshd</Process></ProcessList></PC>")
                + Group("Spare", "<UNKNOWN_HOST_TYPE><IPAddress>127.0.0.53</IPAddress></UNKNOWN_HOST_TYPE>"));
            string savedAs = Path.Combine(Dir, "SavedAs.xml");
            // Deleted first, so File.Exists below proves that Save as wrote the file.
            File.Delete(savedAs);
            Clean();
            try
            {
                Run(view =>
                {
                    Answer(FileDialog(opened));
                    Menu(view, "File", "Open...");
                    Assert.Equal(Setup, TreeText(view));
                    // An XT entry loads as HostType.Server and an UNKNOWN_HOST_TYPE entry as
                    // Unknown.
                    Assert.Equal(new[] { HostType.Server, HostType.PC, HostType.Unknown }, Mgr.GetHosts().Cast<IHost>().Select(h => h.HostType_e).ToArray());
                    // The root's table: a header row per group, then a row per host
                    Assert.Equal(new object[] { "Studio", "", "", "Spare", "" }, Grid(view).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value ?? ""));
                },
                view =>
                {
                    Answer(FileDialog(savedAs));
                    Menu(view, "File", "Save as...");
                    Assert.True(File.Exists(savedAs));
                    // Save as also records the new file in Config.xml as the default network file.
                    Assert.Contains("<DefaultConfigFile>" + savedAs + "</DefaultConfigFile>", File.ReadAllText(ConfigXml));
                    // Save writes both files again, to the same names, without asking
                    File.Delete(savedAs);
                    File.Delete(ConfigXml);
                    Menu(view, "File", "Save");
                    Assert.True(File.Exists(savedAs) && File.Exists(ConfigXml));
                    // After Save, the manager has nothing left to save.
                    Assert.False(Mgr.SetupHasChanged);
                },
                view =>
                {
                    Answer(FileDialog(savedAs));
                    Menu(view, "File", "Open...");
                    Assert.Equal(Setup, TreeText(view));
                    Assert.Equal(new[] { HostType.Server, HostType.PC, HostType.Unknown }, Mgr.GetHosts().Cast<IHost>().Select(h => h.HostType_e).ToArray());
                    // The PC's process list survives the round trip through the saved file.
                    Assert.Equal(new[] { "snmpd", "sshd" }, Processes("127.0.0.52"));
                });
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void File_NewResetsThenDiscovers_ExitAndCloseAskToSaveAChange()
        {
            string netFile = NetFile("New.xml", Group("Studio", "<XT><IPAddress>127.0.0.51</IPAddress></XT>"));
            var boxes = new List<string>();
            // Types a group name into the Add group dialog and presses OK; it is used by two runs
            // below.
            Action<Form> addGroup = f => { Find<TextBox>(f, "mTextBoxGroupName").Text = "Added"; Click(f, "OK"); };
            try
            {
                // New: everything goes, then the discovery dialog opens (closed here unused)
                Clean(netFile);
                string discovery = null;
                Run(view =>
                {
                    Answer(f => { discovery = f.Name; Click(f, "Close"); });
                    Menu(view, "File", "New");
                    Assert.Equal("CDialogAutoDiscovery", discovery);
                    // No groups are left under the root after New.
                    Assert.Equal(0, Tree(view).Nodes[0].Nodes.Count);
                    Assert.Equal(0, Mgr.GetNbGroups());
                });

                // Exit with a group added: asked to save, No keeps the file as it was
                Clean(netFile);
                Run(view =>
                {
                    Answer(addGroup);
                    ContextMenu(Tree(view).Nodes[0], "Add group...");
                    // The save question is a message box; its text is kept and checked after both
                    // runs.
                    Answer(f => { boxes.Add(BoxText(f)); Click(f, "No"); });
                    Menu(view, "File", "Exit");
                });
                // No was chosen, so the network file still lacks the added group.
                Assert.DoesNotContain("Added", File.ReadAllText(netFile));

                // Closing the window the same way: Yes saves to the file opened
                Clean(netFile);
                Run(view =>
                {
                    Answer(addGroup);
                    ContextMenu(Tree(view).Nodes[0], "Add group...");
                    Answer(f => { boxes.Add(BoxText(f)); Click(f, "Yes"); });
                    // The close asks the save question in a modal box answered above. Once the
                    // window is disposed, Run posts no dispose of its own.
                    view.Close();
                });
                Assert.Contains("<GroupName>Added</GroupName>", File.ReadAllText(netFile));
                // Two questions, one from Exit and one from Close.
                Assert.Equal(2, boxes.Count(b => b == "Do you want to save changes to the current configuration?"));
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void Settings_OutOfRangeTimeoutsReset_EveryFieldReadBackAppliedAndSaved()
        {
            string netFile = Path.Combine(Dir, "Settings.xml");
            // Saved so the finally block can restore it, since this test saves its own folder into
            // the shared settings.
            string logsDir = (string)Mgr.GetSetting(AppSettings.Key_DownloadedLogDirectorySettings_s);
            var boxes = new List<string>();
            Clean(netFile);
            try
            {
                // Config.xml naming the network file, with both timeouts out of range
                Mgr.SetSettings(100u, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
                // 100 ms for SNMP and 6000 ms for ICMP are both out of range; the two boxes
                // expected below reset them to 3000 and 500.
                Mgr.SetSettings(6000u, AppSettings.Key_ICMPPollingTimeOutInMilliSec_s);
                // Writes Config.xml, which names the network file given to Clean.
                Mgr.SaveConfig();
                NetFile("Settings.xml", Group("Studio", "<XT><IPAddress>127.0.0.51</IPAddress></XT>"));
                // Cleared in the manager, so the network file name is known only from the saved
                // Config.xml.
                Mgr.SetNetConfigFileName(string.Empty);
                // Registered before Run, because both range boxes show while the window starts,
                // before any step runs.
                Answer(f => { boxes.Add(BoxText(f)); Click(f, "OK"); }, f => { boxes.Add(BoxText(f)); Click(f, "OK"); });
                Run(view =>
                {
                    Assert.Equal(new[] { "SNMP timeout is out of range. Set default value to 3s", "ICMP timeout is out of range. Set default value to 500ms" }, boxes);
                    Assert.Equal(3000u, Mgr.GetSetting(AppSettings.Key_SNMPPollingTimeOutInMilliSec_s));
                    Assert.Equal(500u, Mgr.GetSetting(AppSettings.Key_ICMPPollingTimeOutInMilliSec_s));

                    Answer(f =>
                    {
                        // Each entry is name:value. The part before the first colon names the text
                        // box and the rest is its text, so a folder path containing a colon stays
                        // whole.
                        foreach (var field in new[] { "ClipThreshold:4100", "RemCapThreshold:15", "PollingPeriod:60", "SnmpTimeOut:5000", "IcmpTimeOut:800", "LogsDirectory:" + Dir })
                            Find<TextBox>(f, "mTextBox" + field.Split(':')[0]).Text = field.Substring(field.IndexOf(':') + 1);
                        // ^= true flips each box from its current state; the read-back below
                        // expects Celsius false and the other five true.
                        foreach (var box in new[] { "IcmpPolling", "XTReboot", "ServerExplorer", "LsmRemote", "Celsius", "SnmpLogs" })
                            Find<CheckBox>(f, "mCheckBox" + box).Checked ^= true;
                        Click(f, "OK");
                    });
                    Menu(view, "Tools", "Settings...");
                    // The XT's menu follows the new settings
                    ToolStripItemCollection menu = Node(view, "127.0.0.51").ContextMenuStrip.Items;
                    // The XT's context menu items become enabled once the dialog's OK applies the
                    // flipped settings.
                    Assert.True(menu["RebootServer"].Enabled && menu["Explore"].Enabled && menu["LsmRemote"].Enabled);
                    Menu(view, "File", "Save");
                });

                // Read back from the saved Config.xml
                Mgr.Reset();
                Mgr.SetNetConfigFileName(string.Empty);
                Mgr.LoadSettings();
                Hashtable s = Mgr.GetSettings();
                // The expected values follow the order of the key list below; numbers are uint, as
                // SetSettings stored them.
                Assert.Equal(new object[] { 4100u, 15u, 60u, 5000u, 800u, true, true, true, true, false, true, Dir },
                    new[] { AppSettings.Key_NumberOfClipThreshold_s, AppSettings.Key_RemCapThresholdInPercentage_s, AppSettings.Key_SNMPPollingPeriodInSec_s,
                        AppSettings.Key_SNMPPollingTimeOutInMilliSec_s, AppSettings.Key_ICMPPollingTimeOutInMilliSec_s, AppSettings.Key_ICMPPollingEnabled_s,
                        AppSettings.Key_XTRebootEnabled_s, AppSettings.Key_ServerExplorerEnabled_s, AppSettings.Key_LsmRemoteEnabled_s,
                        AppSettings.Key_TemperatureInCelsius_s, AppSettings.Key_SnmpLogEnabled_s, AppSettings.Key_DownloadedLogDirectorySettings_s }.Select(k => s[k]));

                // An emptied logs folder is saved and read back empty
                Mgr.SetSettings(string.Empty, AppSettings.Key_DownloadedLogDirectorySettings_s);
                // Checks that an empty folder is saved and read back as an empty string.
                Mgr.SaveConfig();
                Mgr.Reset();
                Mgr.SetNetConfigFileName(string.Empty);
                Mgr.LoadSettings();
                Assert.Equal(string.Empty, Mgr.GetSetting(AppSettings.Key_DownloadedLogDirectorySettings_s));
            }
            finally
            {
                // Puts back the folder saved at the start, then Clean resets everything else.
                Mgr.SetSettings(logsDir, AppSettings.Key_DownloadedLogDirectorySettings_s);
                Clean();
            }
        }

        [Fact]
        public void Columns_OrganizeColumnsShowsTheChosen_SelectColumnsCancelKeepsThem()
        {
            Clean(NetFile("Columns.xml", Group("Studio", "<PC><IPAddress>127.0.0.52</IPAddress></PC>")));
            string[] chosen = { CHostProperty.S_Name_s, CHostProperty.S_IPAddress_s };
            // The grid's column names in display order.
            Func<CMainView, string[]> shown = v => Grid(v).Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();
            try
            {
                Run(view =>
                {
                    Answer(f =>
                    {
                        CheckedListBox list = Find<CheckedListBox>(f, "mCheckedListBoxColumns");
                        // Checks exactly the chosen columns and unchecks every other one.
                        for (int i = 0; i < list.Items.Count; i++)
                            list.SetItemChecked(i, chosen.Contains((string)list.Items[i]));
                        Click(f, "OK");
                    });
                    Menu(view, "Tools", "Organize Columns");
                    Assert.Equal(chosen, shown(view));
                    // The choice is also kept in the settings, as a list of Hashtables each naming
                    // one column.
                    Assert.Equal(chosen, ((ArrayList)Mgr.GetSetting(AppSettings.Key_HostTableColumnSettings_s)).Cast<Hashtable>().Select(h => (string)h[AppSettings.Key_ColumnName_s]).ToArray());

                    // The grid header's menu, opened by a right click: a column unchecked, then Cancel
                    System.Drawing.Rectangle header = Grid(view).RectangleToScreen(Grid(view).GetCellDisplayRectangle(0, -1, false));
                    // A real right click through X, 10 px into the first header cell and centred
                    // vertically; the header menu opens from that mouse event.
                    XDoTool(string.Format("mousemove {0} {1} click 3", header.X + 10, header.Y + header.Height / 2));
                    ContextMenuStrip menu = Grid(view).Columns[0].HeaderCell.ContextMenuStrip;
                    Assert.True(menu.Visible);
                    Answer(f => { Find<CheckedListBox>(f, "mCheckedListBoxColumns").SetItemChecked(0, false); Click(f, "Cancel"); });
                    // The SelectColumn item opens the column dialog; Cancel leaves the columns as
                    // chosen.
                    menu.Items["SelectColumn"].PerformClick();
                    Assert.Equal(chosen, shown(view));
                });
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void Tree_AddGroupAndHost_EditPcAndXt_RemoveHostAndGroup()
        {
            Clean(NetFile("Tree.xml", Group("Studio", "<XT><IPAddress>127.0.0.51</IPAddress></XT><PC><IPAddress>127.0.0.52</IPAddress>"
                + "<ProcessList><Process>snmpd</Process></ProcessList></PC>")));
            var dialogs = new List<string>();
            // fill(box, text) records the dialog's Name, types the text into the named box and
            // presses OK.
            Func<string, string, Action<Form>> fill = (box, text) => f => { dialogs.Add(f.Name); Find<TextBox>(f, box).Text = text; Click(f, "OK"); };
            try
            {
                Run(view =>
                {
                    Answer(fill("mTextBoxGroupName", "Gallery"));
                    ContextMenu(Tree(view).Nodes[0], "Add group...");
                    Answer(fill("mTextBoxHost", "127.0.0.54"));
                    ContextMenu(Node(view, "Gallery"), "Add host...");
                    Assert.Equal("Studio: 127.0.0.51 127.0.0.52 | Gallery: 127.0.0.54", TreeText(view));
                    Assert.Same(Mgr.GetGroup("Gallery").GetHosts()[0], Mgr.GetHostByHostNameOrIpAddress("127.0.0.54"));

                    // A PC keeps its address and gets the process list edited
                    Answer(fill("mTextBoxProcesses", "snmpd\r\ncron\r\n"));
                    ContextMenu(Node(view, "127.0.0.52"), "Edit...");
                    // The text is one process per line; the trailing line break adds no empty
                    // process.
                    Assert.Equal(new[] { "snmpd", "cron" }, Processes("127.0.0.52"));
                    // An XT at a new address is made again, of unknown type until polled
                    Answer(fill("mTextBoxHost", "127.0.0.55"));
                    ContextMenu(Node(view, "127.0.0.51"), "Edit...");
                    Assert.Equal(HostType.Unknown, Mgr.GetHostByHostNameOrIpAddress("127.0.0.55").HostType_e);

                    ContextMenu(Node(view, "127.0.0.54"), "Remove");
                    ContextMenu(Node(view, "Gallery"), "Remove");
                    Assert.Equal("Studio: 127.0.0.55 127.0.0.52", TreeText(view));
                    Assert.Null(Mgr.GetGroup("Gallery"));
                    // The edited XT keeps its place, first in the host list.
                    Assert.Equal(new[] { "127.0.0.55", "127.0.0.52" }, Mgr.GetHosts().Cast<IHost>().Select(h => h.hostNameOrIpAddress).ToArray());
                    // One dialog type per job, in the order the jobs ran.
                    Assert.Equal(new[] { "CDialogAddGroup", "CDialogAddHost", "CDialogEditPC", "CDialogEditXT" }, dialogs);
                });
            }
            finally
            {
                Clean();
            }
        }

        // Works the X mouse (xdotool) while the window's message loop runs, and for half a second
        // after: a drop comes back to the window as an X message once the button is up
        static void XDoTool(string args)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                // end starts one second out and, while xdotool runs, is pushed to half a second
                // past now. If the tool exits at 1.4 s, for example, the loop runs until about 1.9
                // s; if it exits at 0.2 s, until 1 s.
                DateTime end = DateTime.Now.AddSeconds(1);
                while (!xdotool.HasExited || DateTime.Now < end)
                {
                    if (!xdotool.HasExited && DateTime.Now.AddSeconds(0.5) > end)
                        end = DateTime.Now.AddSeconds(0.5);
                    // Lets the window handle the X events while this thread waits.
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
        }

        static void Drag(CXNetTreeClass tree, TreeNode from, TreeNode to)
        {
            System.Drawing.Rectangle a = tree.RectangleToScreen(from.Bounds), b = tree.RectangleToScreen(to.Bounds);
            // Screen points 10 px into each node's label and centred vertically. The 4 px moves
            // after the press and over the target give the window motion events at both places
            // before the release.
            int x = a.X + 10, y = a.Y + a.Height / 2, x2 = b.X + 10, y2 = b.Y + b.Height / 2;
            XDoTool(string.Format("mousemove {0} {1} sleep 0.2 mousedown 1 sleep 0.2 mousemove {2} {1} sleep 0.2 mousemove {3} {4} sleep 0.3 mousemove {5} {4} sleep 0.3 mouseup 1",
                x, y, x + 4, x2, y2, x2 + 4));
        }

        [Fact]
        public void Tree_DragHostToAnotherGroupWhenNotMonitoring_GroupNamedXNet_MenusKeptOnUpdate()
        {
            // "XNet room" starts like the root's text, to check that its host is still treated as
            // a host.
            Clean(NetFile("Drag.xml", Group("Studio", "<XT><IPAddress>127.0.0.51</IPAddress></XT><PC><IPAddress>127.0.0.52</IPAddress></PC>")
                + Group("XNet room", "<UNKNOWN_HOST_TYPE><IPAddress>127.0.0.53</IPAddress></UNKNOWN_HOST_TYPE>")));
            try
            {
                Run(view =>
                {
                    CXNetTreeClass tree = Tree(view);
                    ContextMenuStrip xt = Node(view, "127.0.0.51").ContextMenuStrip, group = Node(view, "Studio").ContextMenuStrip;
                    // A host of a group named like the root is a host: its list, its view
                    tree.SelectedNode = Node(view, "127.0.0.53");
                    Assert.Equal(new[] { "127.0.0.53" }, tree.getHostList().Cast<IHost>().Select(h => h.hostNameOrIpAddress).ToArray());
                    Assert.Equal("mTabPageHost", Find<TabControl>(view, "mTabControlSwitch").SelectedTab.Name);
                    // The tree was updated on the way (alert counts): the menus are the ones built
                    // at start, LSM Remote still off as the settings say
                    Assert.Same(xt, Node(view, "127.0.0.51").ContextMenuStrip);
                    Assert.Same(group, Node(view, "Studio").ContextMenuStrip);
                    Assert.False(xt.Items["LsmRemote"].Enabled);

                    // While monitoring, a host stays where it is
                    tree.NotifyNewMonitoringStatus(MonitoringStatus.Active);
                    Drag(tree, Node(view, "127.0.0.52"), Node(view, "XNet room"));
                    Assert.Equal("Studio: 127.0.0.51 127.0.0.52 | XNet room: 127.0.0.53", TreeText(view));
                    tree.NotifyNewMonitoringStatus(MonitoringStatus.Stopped);
                    Drag(tree, Node(view, "127.0.0.52"), Node(view, "XNet room"));
                    Assert.Equal("Studio: 127.0.0.51 | XNet room: 127.0.0.52 127.0.0.53", TreeText(view));
                    // The manager's group holds the moved host first, ahead of the host that was
                    // already there.
                    Assert.Equal(new[] { "127.0.0.52", "127.0.0.53" }, Mgr.GetGroup("XNet room").GetHosts().Cast<IHost>().Select(h => h.hostNameOrIpAddress).ToArray());
                });
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void Alerts_OfTheSelectedHostForTheInterval_Acknowledged_NackCountInTree()
        {
            Clean(NetFile("Alerts.xml", Group("Studio", "<PC><IPAddress>127.0.0.81</IPAddress></PC><PC><IPAddress>127.0.0.82</IPAddress></PC>")));
            // Alert files from earlier runs are removed so that only this test's alerts count.
            foreach (string f in Directory.GetFiles(Repository.DataBaseDirectory, "Alerts_*.txt"))
                File.Delete(f);
            DateTime yesterday = DateTime.Today.AddDays(-1);
            File.WriteAllText(Path.Combine(Repository.DataBaseDirectory, string.Format("Alerts_{0}_{1}_{2}.txt", yesterday.Day, yesterday.Month, yesterday.Year)),
                yesterday + "\tN\t127.0.0.81\told alert\n");
            try
            {
                Run(view =>
                {
                    // Written as polling writes them
                    Mgr.UpdateDB(new ArrayList { "disk full", "fan stopped" }, "127.0.0.81");
                    Mgr.UpdateDB(new ArrayList { "cpu load" }, "127.0.0.82");
                    TreeNode root = Tree(view).Nodes[0], pc = Node(view, "127.0.0.81");
                    DataGridView alerts = Find<DataGridView>(view, "mGridViewAlerts");
                    // column(c) gives the text of cell c in every row of the alert grid.
                    Func<int, string[]> column = c => alerts.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[c].Value).ToArray();

                    Tree(view).SelectedNode = pc;
                    Assert.Equal(new[] { "disk full", "fan stopped" }, column(3));
                    Assert.Equal(new[] { "127.0.0.81 (2)", "XNet   (3)" }, new[] { pc.Text, root.Text });
                    // Moving the start date back brings yesterday's alert into the list, ahead of
                    // today's.
                    Find<DateTimePicker>(view, "mDateTimePickerStart").Value = yesterday;
                    Assert.Equal(new[] { "old alert", "disk full", "fan stopped" }, column(3));
                    Assert.Equal("3", Find<Label>(view, "mLabelNackValue").Text);

                    Find<Button>(view, "mButtonAck").PerformClick();
                    Assert.Equal(new[] { "Yes", "Yes", "Yes" }, column(4));
                    Assert.Equal("0", Find<Label>(view, "mLabelNackValue").Text);
                    Assert.Equal(new[] { "127.0.0.81", "XNet   (1)" }, new[] { pc.Text, root.Text });
                });
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void Help_AboutShowsTheVersion_UserManualAbsentOpensNothing()
        {
            Clean();
            string version = null;
            int forms = 0;
            // The manual must be absent for this test to check the path where opening fails.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "Help", "XNetMonitor_userman.pdf")));
            Run(view =>
            {
                Answer(f => { version = Find<Label>(f, "mLabelVersion").Text; Click(f, "OK"); });
                Menu(view, "Help", "About...");
                Assert.Equal("Version " + typeof(CMainView).Assembly.GetName().Version, version);
                // Mono's shell execute fails; the handler's catch keeps it from the user
                forms = Application.OpenForms.Count;
                Menu(view, "Help", "User Manual...");
            },
            view => Assert.Equal(forms, Application.OpenForms.Count));
        }
    }
}
