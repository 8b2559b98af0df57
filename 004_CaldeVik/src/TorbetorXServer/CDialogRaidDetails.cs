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
            // Listed in key order; a missing disk or RAID leaves a gap in the keys.
            ArrayList keys_O = new ArrayList(raids_O.Keys);
            keys_O.Sort();
            foreach (object key_O in keys_O)
            {
                RAID raid_X = (RAID)raids_O[key_O];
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
