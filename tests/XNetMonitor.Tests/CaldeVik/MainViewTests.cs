using System.IO;
using System.Windows.Forms;
using CaldeVik;
using Xunit;
using ZenroLin;
using ZenroLin.Host;

namespace XNetMonitor.Tests.CaldeVik
{
    // The main window as Program.Main runs it (Xvfb), on a network configuration file with a group.
    public class MainViewTests
    {
        [Fact]
        public void MainWindow_ShowsTreeGridAndAlertView()
        {
            string netConfig = Path.Combine(Path.GetTempPath(), "MainViewTests.xml");
            File.WriteAllText(netConfig, "<Settings><NetworkConfiguration><Group><GroupName>MainViewTests group</GroupName>"
                + "<HostList><PC><IPAddress>127.0.0.1</IPAddress></PC></HostList></Group></NetworkConfiguration></Settings>");
            IHostMgr mgr = CHostMgrProvider.GetInstance();
            mgr.SetNetConfigFileName(netConfig);
            // The manager is shared by the tests: timeouts in range, as at a first start (no message box)
            mgr.SetSettings(3000u, AppSettings.Key_SNMPPollingTimeOutInMilliSec_s);
            mgr.SetSettings(500u, AppSettings.Key_ICMPPollingTimeOutInMilliSec_s);
            string root = null, group = null, gridRow = null;
            int gridColumns = 0;
            bool alertsShown = false;
            using (CMainView view = new CMainView())
            {
                view.Shown += delegate
                {
                    Application.DoEvents();
                    TreeView tree = (TreeView)view.Controls.Find("m_XNetTreeView", true)[0];
                    DataGridView grid = ((CSwitchContainerCtrl)view.Controls.Find("m_SwitchContainerCtrl", true)[0]).XNetGridView;
                    root = tree.Nodes[0].Text;
                    group = tree.Nodes[0].LastNode.Text + "/" + tree.Nodes[0].LastNode.FirstNode.Text;
                    gridColumns = grid.Visible ? grid.Columns.Count : 0;
                    gridRow = grid.Rows.Count + " " + grid.Rows[0].Cells[0].Value;
                    alertsShown = view.Controls.Find("m_AlertViewCtrl", true)[0].Visible;
                    mgr.Reset();
                    // Closed without FormClosing: the settings above count as a change to save
                    view.BeginInvoke((MethodInvoker)view.Dispose);
                };
                Application.Run(view);
            }
            File.Delete(netConfig);
            Assert.Equal("XNet", root);
            Assert.Equal("MainViewTests group/127.0.0.1", group);
            // The root is selected: the grid shows a header row per group, named in its first cell, then its hosts
            Assert.True(gridColumns > 0);
            Assert.Equal("2 MainViewTests group", gridRow);
            Assert.True(alertsShown);
        }
    }
}
