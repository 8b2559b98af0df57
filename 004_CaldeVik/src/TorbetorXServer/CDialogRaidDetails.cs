using System.Collections;
using System.Windows.Forms;
using ZenroLin.TorbetorXserver;

namespace CaldeVik.TorbetorXServer
{
    /// <summary>
    /// Details of every RAID of a server, one row a RAID. CServerStorage keeps one instance,
    /// refreshes it on each update and shows it on a double-click.
    /// </summary>
    public partial class CDialogRaidDetails : Form
    {
        public CDialogRaidDetails()
        {
            InitializeComponent();
        }

        public void UpdateValues(IXServer _XSrv_O)
        {
            mGridRaids.Rows.Clear();
            Hashtable raids_O = _XSrv_O.StorageInfo_X.Raids_O;
            if (raids_O == null)
            {
                return;
            }
            // RAIDs are keyed 0, 1, 2...; the list stops at the first missing key, as in the report.
            for (int i = 0; raids_O.Contains(i); i++)
            {
                RAID raid_X = (RAID)raids_O[i];
                mGridRaids.Rows.Add(raid_X.pName_c,
                                    raid_X.Status_e.ToString(),
                                    raid_X.Status_e == RaidStatus.RebuildInProgress ? raid_X.RebuildProgress_U32 + " %" : "",
                                    raid_X.ReadRetry_U32.ToString(),
                                    raid_X.ReadFailed_U32.ToString(),
                                    raid_X.WriteRetry_U32.ToString(),
                                    raid_X.WriteFailed_U32.ToString());
            }
        }
    }
}
