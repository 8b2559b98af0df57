using System.Collections;
using System.IO;
using System.Windows.Forms;
using CaldeVik;
using Xunit;
using ZenroLin;
using ZenroLin.Host;

namespace XNetMonitor.Tests.CaldeVik
{
    // Rules of the dialogs CMainView and the tree open (Xvfb), shown modal as the callers do;
    // their controls are found by name.
    public class DialogsTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void Settings_RefusesOutOfRangeTimeouts_CancelGivesBackTheOldValues()
        {
            Hashtable settings = CHostMgrProvider.GetInstance().GetSettings();
            bool[] okEnabled = new bool[3];
            using (SettingsDialog dialog = new SettingsDialog())
            {
                dialog.SetDefaultSettings(settings, false);
                dialog.Shown += delegate
                {
                    Button ok = Find<Button>(dialog, "mButtonOk");
                    Find<TextBox>(dialog, "mTextBoxSnmpTimeOut").Text = "2999";
                    okEnabled[0] = ok.Enabled;
                    Find<TextBox>(dialog, "mTextBoxSnmpTimeOut").Text = "20000";
                    Find<TextBox>(dialog, "mTextBoxIcmpTimeOut").Text = "5001";
                    okEnabled[1] = ok.Enabled;
                    Find<TextBox>(dialog, "mTextBoxIcmpTimeOut").Text = "250";
                    okEnabled[2] = ok.Enabled;
                    Find<Button>(dialog, "mButtonCancel").PerformClick();
                };
                dialog.ShowDialog();
                Assert.Equal(new[] { false, false, true }, okEnabled);
                // CMainView reads every value back, whatever the result
                Assert.Equal(settings[AppSettings.Key_SNMPPollingTimeOutInMilliSec_s], dialog.SNMPTimeOutInMilliSec());
                Assert.Equal(settings[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s], dialog.ICMPTimeOutInMilliSec());
            }
        }

        [Fact]
        public void AddGroup_RefusesEmptyOrExistingName()
        {
            // A group loaded from a network configuration file, which leaves the setup unchanged
            string netConfig = Path.Combine(Path.GetTempPath(), "DialogsTests.xml");
            File.WriteAllText(netConfig, "<Settings><NetworkConfiguration><Group><GroupName>DialogsTests group</GroupName>"
                + "<HostList></HostList></Group></NetworkConfiguration></Settings>");
            IHostMgr mgr = CHostMgrProvider.GetInstance();
            mgr.SetNetConfigFileName(netConfig);
            Assert.True(mgr.LoadSettings());
            try
            {
                using (CDialogAddGroup dialog = new CDialogAddGroup())
                {
                    Button ok = Find<Button>(dialog, "mButtonOk");
                    Assert.False(ok.Enabled);
                    Find<TextBox>(dialog, "mTextBoxGroupName").Text = "DialogsTests group";
                    Assert.False(ok.Enabled);
                    Find<TextBox>(dialog, "mTextBoxGroupName").Text = "DialogsTests group 2";
                    Assert.True(ok.Enabled);
                }
            }
            finally
            {
                mgr.Reset();
                File.Delete(netConfig);
            }
        }

        [Fact]
        public void OrganizeColumns_CancelKeepsTheColumns_OkGivesTheCheckedOnes()
        {
            ArrayList selected = new ArrayList { CHostProperty.S_Name_s };
            ArrayList all = CHostMgrProvider.GetInstance().HostProperties_O;
            foreach (string button in new[] { "mButtonCancel", "mButtonOk" })
            {
                object second = null;
                using (CDialogOrganizeColumns dialog = new CDialogOrganizeColumns())
                {
                    dialog.Init(selected, all);
                    dialog.Shown += delegate
                    {
                        CheckedListBox list = Find<CheckedListBox>(dialog, "mCheckedListBoxColumns");
                        second = list.Items[1];
                        list.SetItemChecked(0, false);
                        list.SetItemChecked(1, true);
                        Find<Button>(dialog, button).PerformClick();
                    };
                    dialog.ShowDialog();
                    Assert.Equal(button == "mButtonOk" ? new ArrayList { second } : selected, dialog.SelectedColumnNames);
                }
            }
        }
    }
}
