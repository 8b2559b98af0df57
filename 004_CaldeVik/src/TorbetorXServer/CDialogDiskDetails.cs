using System.Collections;
using System.Windows.Forms;
using ZenroLin.TorbetorXserver;

namespace CaldeVik.TorbetorXServer
{
    /// <summary>
    /// Details of every disk of a server, one row a disk. CServerStorage keeps one instance,
    /// refreshes it on each update and shows it on a double-click.
    /// </summary>
    public partial class CDialogDiskDetails : Form
    {
        public CDialogDiskDetails()
        {
            InitializeComponent();
        }

        public void UpdateValues(IXServer _XSrv_O, bool _Fahrenheit_b)
        {
            mColumnTemp.HeaderText = _Fahrenheit_b ? "Temp (°F)" : "Temp (°C)";
            mGridDisks.Rows.Clear();
            Hashtable disks_O = _XSrv_O.StorageInfo_X.Disks_O;
            if (disks_O == null)
            {
                return;
            }
            // Listed in key order; a missing disk or RAID leaves a gap in the keys.
            ArrayList keys_O = new ArrayList(disks_O.Keys);
            keys_O.Sort();
            foreach (object key_O in keys_O)
            {
                DISK disk_X = (DISK)disks_O[key_O];
                string temp_s = "";
                // A temperature of zero or less is no reading.
                if (disk_X.Temperature_i > 0)
                {
                    temp_s = (_Fahrenheit_b ? 32 + (disk_X.Temperature_i * 9 / 5) : disk_X.Temperature_i).ToString();
                }
                mGridDisks.Rows.Add(disk_X.pName_c,
                                    disk_X.EnclLabel_U32.ToString(),
                                    disk_X.RaidIndex_U32.ToString(),
                                    disk_X.Status_e.ToString(),
                                    disk_X.Capacity_i > 0 ? disk_X.Capacity_i.ToString() : "",
                                    temp_s,
                                    disk_X.pModel_c,
                                    disk_X.pRevLevel_c,
                                    disk_X.pSN_c);
            }
        }
    }
}
