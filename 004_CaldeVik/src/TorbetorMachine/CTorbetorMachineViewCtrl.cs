/*
 * Fills a read-only grid with one row per product of a host's machine, then passes the same host
 * on to the embedded host view.
 */
#region using declarations
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
#endregion

namespace CaldeVik.TorbetorMachine
{
    public partial class CTorbetorMachineViewCtrl : UserControl
    {
        public CTorbetorMachineViewCtrl()
        {
            InitializeComponent();
        }

        public void UpdateValues(IHost _Host_O)
        {
            ITorbetorMachine TorbetorMachine_O = _Host_O.TorbetorMachine_O;
            if (TorbetorMachine_O != null)
            {
                ArrayList Prdts_O = TorbetorMachine_O.Prdts_O;
                // Rows are rebuilt on every call, so RowIndex_i always matches the row just added.
                mGridViewPrdts.Rows.Clear();
                int RowIndex_i = 0;
                foreach (PRDT_DESCRIPTION Prdt_X in Prdts_O)
                {
                    string[] Row_s = new string[mGridViewPrdts.Columns.Count];
                    Row_s[0] = Prdt_X.PdrtType_e.ToString();
                    Row_s[1] = Prdt_X.SoftwareRev_s;
                    Row_s[2] = Prdt_X.PrdtState_e.ToString();
                    Row_s[3] = "Unknown";
                    mGridViewPrdts.Rows.Add((object[])Row_s);
                    // Only Running products keep a white State cell; every other state is shown in
                    // red.
                    mGridViewPrdts.Rows[RowIndex_i++].Cells[2].Style.BackColor = (Prdt_X.PrdtState_e != TorbetorPrdtState.Running) ? Color.Red : Color.White;
                }
            }
            // This runs even when the host has no machine, which leaves earlier product rows in
            // the grid.
            mHostViewCtrl.UpdateValues(_Host_O);
        }
    }
}
