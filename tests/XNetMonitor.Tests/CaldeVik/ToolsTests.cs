using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CaldeVik;
using CaldeVik.TorbetorXServer;
using SNMPDll;
using Xunit;
using ZenroLin;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace XNetMonitor.Tests.CaldeVik
{
    // Tools menu dialogs, shown modal as CMainView shows them (Xvfb), against the XT stand-ins of tests/run:
    // 127.0.0.2 Linux X-server, 127.0.0.3 older MIB, 127.0.0.4 Windows CE (DOS versions); nothing on 127.0.0.9.
    public class ToolsTests
    {
        /// <summary>
        /// The same singleton the program and the other test classes use, which is why every test
        /// resets it.
        /// </summary>
        static readonly IHostMgr Mgr = CHostMgrProvider.GetInstance();

        static ToolsTests()
        {
            // Runs once, before the class is first used, so the repository paths are set for every
            // test.
            Repository.Init(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// When no control has the name, [0] throws; inside Drive, guarded records the exception
        /// and disposes the dialog.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static Func<Form, bool> Press(DialogResult result)
        {
            // Setting DialogResult closes a modal box, and returning true tells Drive this answer
            // is used up.
            return f => { f.DialogResult = result; return true; };
        }

        // A network configuration of XT servers in one group, loaded as File > Open loads it; the manager is
        // reset afterwards (the other tests expect it empty). The workers' events come back to this thread,
        // as to the program's UI thread under Application.Run.
        static void WithServers(Action run, params string[] addresses)
        {
            // Installed before the settings are loaded and disposed last in finally, so the
            // thread's previous context always comes back.
            ThisThreadContext context = new ThisThreadContext();
            string netConfig = Path.Combine(Path.GetTempPath(), "ToolsTests.xml");
            File.WriteAllText(netConfig, "<Settings><NetworkConfiguration><Group><GroupName>Tools</GroupName><HostList>"
                + string.Concat(addresses.Select(a => "<XT><IPAddress>" + a + "</IPAddress></XT>")) + "</HostList></Group></NetworkConfiguration></Settings>");
            Mgr.SetNetConfigFileName(netConfig);
            // The test stops here if the file does not load, before any dialog is shown.
            Assert.True(Mgr.LoadSettings());
            try { run(); }
            finally { Mgr.Reset(); File.Delete(netConfig); context.Dispose(); }
        }

        // Shows the dialog and plays the user from a timer: each step runs once the dialog is idle; a box or
        // dialog opened over it gets the next answer (true when done with it). The dialog is closed after the
        // last step; after 4 minutes every box is answered Abort and the dialog closed; on an error it is disposed.
        static void Drive(Form dialog, Func<bool> idle, Func<Form, bool>[] answers, params Action[] steps)
        {
            // answered holds the last box that was answered, so a box that is still closing is not
            // given the next answer too.
            int step = 0, answer = 0;
            Form answered = null;
            Exception error = null;
            DateTime end = DateTime.Now.AddMinutes(4);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 250 };
            // Keeps only the first exception; stopping the timer and disposing the dialog ends
            // ShowDialog, and the error is asserted after it returns.
            Action<Action> guarded = a =>
            {
                try { a(); }
                catch (Exception x) { error = error ?? x; timer.Stop(); dialog.Dispose(); }
            };
            timer.Tick += delegate
            {
                guarded(() =>
                {
                    // The form opened last is taken as the one on top.
                    Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (top != dialog)
                    {
                        // After the deadline every box gets Abort. Before it, an answer that
                        // returns false leaves the counter unchanged and is tried again on the
                        // next tick.
                        if (top != answered && (DateTime.Now > end ? Press(DialogResult.Abort)(top) : answer < answers.Length && answers[answer](top)))
                        {
                            answered = top;
                            answer++;
                        }
                    }
                    else if (idle() && step < steps.Length && DateTime.Now < end)
                    {
                        // The step index moves on before the step runs; the step is posted to the
                        // dialog so it runs outside the tick.
                        Action next = steps[step++];
                        dialog.BeginInvoke((Action)(() => guarded(next)));
                    }
                    else if (idle())
                    {
                        timer.Stop();
                        dialog.Close();
                    }
                    else if (DateTime.Now > end.AddMinutes(1))
                    {
                        throw new TimeoutException("still busy after step " + step);
                    }
                });
            };
            dialog.Shown += delegate { timer.Start(); };
            // Blocks in a modal loop in which the timer ticks run.
            dialog.ShowDialog();
            timer.Dispose();
            Assert.True(error == null, error?.ToString());
            // Every answer must have been given and every step run.
            Assert.Equal(answers.Length, answer);
            Assert.Equal(steps.Length, step);
        }

        static string[] Row(DataGridView grid, int column, string server)
        {
            // Flattens all cell values of the rows whose given column equals server, giving an
            // empty array when no row matches; null cells stay null.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => server.Equals(r.Cells[column].Value?.ToString()))
                .SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString())).ToArray();
        }

        [Fact]
        public void TrapConfiguration_AddsThisMachineToTheServersThenRemovesIt()
        {
            WithServers(() =>
            {
                IPAddress local = CUtility.S_getBestLocalIpAddress(IPAddress.Parse("127.0.0.2"));
                string[] added = null, removed = null;
                string unselected = null;
                using (CDialogServerConfiguration dialog = new CDialogServerConfiguration(Mgr))
                {
                    DataGridView grid = Find<DataGridView>(dialog, "m_GridServer");
                    ComboBox addresses = Find<ComboBox>(dialog, "m_comboBoxIPAddress");
                    dialog.Init();
                    // The dialog counts as idle when its Close button is enabled; no box is
                    // expected, so the answer list is empty.
                    Drive(dialog, () => Find<Button>(dialog, "m_buttonClose").Enabled, new Func<Form, bool>[0],
                        () => Find<Button>(dialog, "m_buttonAddLocal").PerformClick(),
                        () =>
                        {
                            added = Row(grid, 0, "127.0.0.2");
                            // Selects this machine's address, so Remove takes it out of the
                            // server's table.
                            addresses.SelectedItem = local;
                            Find<Button>(dialog, "m_buttonRemove").PerformClick();
                        },
                        () =>
                        {
                            removed = Row(grid, 0, "127.0.0.2");
                            addresses.SelectedIndex = -1;   // no address selected
                            Find<Button>(dialog, "m_buttonRemove").PerformClick();
                        },
                        () => unselected = Find<Label>(dialog, "m_labelStatus").Text);
                }
                // The second cell of the server's row must read "OK".
                Assert.Equal("OK", added[1]);
                Assert.Contains("127.0.0.99", added);
                Assert.Contains(local.ToString(), added);
                Assert.Contains("127.0.0.99", removed);
                Assert.DoesNotContain(local.ToString(), removed);
                Assert.StartsWith("Error: ", unselected);
            }, "127.0.0.2");
        }

        static void SetVersion(string host, int row, string name)
        {
            // Writes the text as an OctetString into row `row` of a table on the host, using the
            // manager's poll settings, and asserts the SET returned NoError; e.g. row 4 sets the
            // OID ending ".4".
            SNMP_SET_PARAM p;
            p.htPollParams = Mgr.GetSettings();
            p.OIDs = "1.3.6.1.4.1.5353.6.1.2.5.1.2." + row;
            p.Type_e = SNMPOIDType.OctetString;
            p.Value_s = name;
            Assert.Equal(SnmpErrorType.NoError, new CSNMP(host).SnmpSetRequest(p).ErrorStatus_X.m_SnmpErrorType_e);
        }

        // A click on a grid cell, as the mouse gives it
        static void Click(DataGridView grid, int column, int row)
        {
            // The protected raiser is called by reflection, so the grid handles the click as it
            // would a mouse click.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        [Fact]
        public void InstallVersions_UserContinuesPastTheMemoryWarningAndRemovesVersionsWhenTheServerHasTooMany()
        {
            // Two more DOS versions make five on the Windows CE server: the most it takes
            SetVersion("127.0.0.4", 4, "12.00.01");
            SetVersion("127.0.0.4", 5, "12.00.02");
            // The zip is only a named file; the dialog is given its path as the selected version.
            string file = Path.Combine(Path.GetTempPath(), "140101.zip");
            File.WriteAllText(file, "version 140101");
            string log = null;
            bool removing = false;
            // The removal dialog, opened for the server: both added versions clicked and removed, then closed
            Func<Form, bool> removeVersions = f =>
            {
                // While Refresh is disabled the dialog is still busy, and returning false makes
                // Drive try this answer again on the next tick.
                if (!Find<Button>(f, "btn_refresh").Enabled)
                {
                    return false;
                }
                if (!removing)
                {
                    DataGridView grid = Find<DataGridView>(f, "mDataGridViewVersions");
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => "127.0.0.4".Equals(r.Cells[1].Value));
                    foreach (DataGridViewCell cell in row.Cells.Cast<DataGridViewCell>().Where(c => "12.00.01".Equals(c.Value) || "12.00.02".Equals(c.Value)).ToList())
                    {
                        Click(grid, cell.ColumnIndex, row.Index);
                    }
                    Find<Button>(f, "m_buttonRemove").PerformClick();
                    return !(removing = true);
                }
                f.Close();
                return true;
            };
            WithServers(() =>
            {
                using (CDialogInstallation dialog = new CDialogInstallation(Mgr))
                {
                    dialog.init();
                    // The four answers are given in order, one to each box or dialog as it opens
                    // over the installation dialog.
                    Drive(dialog, () => Find<Button>(dialog, "m_buttonCloseDialog").Enabled,
                        new[] { Press(DialogResult.Yes), Press(DialogResult.Ignore), Press(DialogResult.OK), removeVersions },
                        () =>
                        {
                            Find<Label>(dialog, "m_LabelSelectedVersion").Text = file;
                            // Only the second host node under the first group is checked.
                            Find<TreeView>(dialog, "m_treeViewXNet").Nodes[0].Nodes[0].Nodes[1].Checked = true;
                        },
                        () => Find<Button>(dialog, "m_buttonInstall").PerformClick(),
                        () => log = Find<RichTextBox>(dialog, "m_TextBox").Text);
                }
                // Reads the installed versions from the server again, so the checks use the
                // server's list after the removal.
                IXServer xt = Mgr.GetHostByHostNameOrIpAddress("127.0.0.4").TorbetorXServer_O;
                Assert.Equal(HostErrorStatus.Success, xt.UpdateInstalledVersionAndCurrentRevision(Mgr.GetSettings()));
                Assert.DoesNotContain("12.00.01", xt.InstalledVersions_O);
                Assert.DoesNotContain("12.00.02", xt.InstalledVersions_O);
            }, "127.0.0.2", "127.0.0.4");
            // The log is read in the last step, before the dialog closes.
            Assert.Contains("127.0.0.4: The maximum number of installable versions has been reached", log);
            Assert.Contains("127.0.0.4: upgraded", log);
            Assert.EndsWith("Installation succeeded ==========", log);
        }

        [Fact]
        public void RemoveInstalledVersions_ListsTheVersionsOfTheSelectedServers_OpensWithoutServers()
        {
            string[] row = null;
            WithServers(() =>
            {
                // Init is called before the dialog is driven.
                using (CDialogRemoveInstalledVersions dialog = new CDialogRemoveInstalledVersions(Mgr, ""))
                {
                    dialog.Init();
                    Drive(dialog, () => Find<Button>(dialog, "btn_refresh").Enabled, new Func<Form, bool>[0],
                        () => Find<CheckBox>(dialog, "checkBox_all").Checked = true,
                        () => Find<Button>(dialog, "btn_refresh").PerformClick(),
                        () => row = Row(Find<DataGridView>(dialog, "mDataGridViewVersions"), 1, "127.0.0.2"));
                }
            }, "127.0.0.2");
            // the oldest version may have been removed by another test of the same stand-in
            Assert.Equal(new[] { "True", "127.0.0.2", "1102003", "11.02.03", "11.01.50" }, row.Take(5));

            // No server in the configuration: an empty list
            using (CDialogRemoveInstalledVersions dialog = new CDialogRemoveInstalledVersions(Mgr, ""))
            {
                dialog.Init();
                // Outside WithServers the manager has been reset, so Init finds no server and the
                // grid has no rows.
                Assert.Equal(0, Find<DataGridView>(dialog, "mDataGridViewVersions").Rows.Count);
            }
        }

        [Fact]
        public void KeywordFiles_UserSkipsAServerThatDoesNotAnswer_DialogStaysOpenWhileTheUploadRuns()
        {
            // The tick count makes the file name unique for each run.
            string file = Path.Combine(Path.GetTempPath(), "Tools" + Environment.TickCount + ".kwd");
            File.WriteAllText(file, "NEWS;WEATHER");
            string log = null;
            // Starts as Abort, so None can only come from the dialog.
            DialogResult closedWhileBusy = DialogResult.Abort;
            // The previous timeout is kept and put back in finally, even when the test fails.
            object timeout = Mgr.GetSetting(AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            Mgr.SetSettings((uint)1000, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            try
            {
                WithServers(() =>
                {
                    using (CDialogKwdFiles dialog = new CDialogKwdFiles(Mgr))
                    {
                        dialog.init();
                        // One Ignore is expected, for the box raised about a server.
                        Drive(dialog, () => Find<Button>(dialog, "m_buttonCloseDialog").Enabled, new[] { Press(DialogResult.Ignore) },
                            () =>
                            {
                                Find<Label>(dialog, "m_LabelSelectedVersion").Text = file;
                                Find<TreeView>(dialog, "m_treeViewXNet").Nodes[0].Checked = true;
                            },
                            () =>
                            {
                                // Close is called right after the upload starts; with ShowDialog,
                                // a close that FormClosing cancels leaves DialogResult at None,
                                // which the assertion checks.
                                Find<Button>(dialog, "m_buttonUpload").PerformClick();
                                dialog.Close();
                                closedWhileBusy = dialog.DialogResult;
                            },
                            () => log = Find<RichTextBox>(dialog, "m_TextBox").Text);
                    }
                }, "127.0.0.9", "127.0.0.2");
            }
            finally
            {
                Mgr.SetSettings(timeout, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            }
            Assert.Equal(DialogResult.None, closedWhileBusy);
            Assert.Contains("127.0.0.9: no response to ICMP polling", log);
            Assert.Contains("127.0.0.2: uploading keyword file... 100% completed", log);
            Assert.EndsWith("Keyword upload succeeded ==========", log);
        }

        [Fact]
        public void Discover_AddsTheServersThatAnswerToTheGroup()
        {
            string[] found = null, added = null;
            WithServers(() =>
            {
                using (CDialogAutoDiscovery dialog = new CDialogAutoDiscovery(Mgr))
                {
                    Button start = Find<Button>(dialog, "mButtonStart");
                    // The dialog counts as idle when the start button reads "Start" again.
                    Drive(dialog, () => start.Text == "Start", new Func<Form, bool>[0],
                        () =>
                        {
                            Find<TextBox>(dialog, "mTextBoxFrom").Text = "127.0.0.2";
                            Find<TextBox>(dialog, "mTextBoxTo").Text = "127.0.0.4";
                            start.PerformClick();
                        },
                        () => found = Find<ListBox>(dialog, "mListBoxHosts").Items.Cast<string>().ToArray());
                }
                // Read from the manager before WithServers resets it.
                added = Mgr.GetGroup("Discovered hosts").GetHosts().Cast<IHost>().Select(h => h.hostNameOrIpAddress).ToArray();
            });
            Assert.Equal(new[] { "127.0.0.2: server", "127.0.0.3: server", "127.0.0.4: server" }, found);
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3", "127.0.0.4" }, added);
        }
    }
}
