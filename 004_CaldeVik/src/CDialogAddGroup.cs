using System;
using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Asks for the name of a new group. OK is enabled only for a name that is not empty and not
    /// already used by a group, since the manager would add a second group of the same name.
    /// </summary>
    public partial class CDialogAddGroup : Form
    {
        public CDialogAddGroup()
        {
            InitializeComponent();
            mTextBoxGroupName_TextChanged(null, null);
        }

        public string pGroupName_c
        {
            get { return mTextBoxGroupName.Text.Trim(); }
        }

        private void mTextBoxGroupName_TextChanged(object sender, EventArgs e)
        {
            string name_s = pGroupName_c;
            if (name_s == string.Empty)
            {
                mLabelError.Text = "";
                mButtonOk.Enabled = false;
            }
            else if (CHostMgrProvider.GetInstance().GetGroup(name_s) != null)
            {
                mLabelError.Text = "Group " + name_s + " already exists.";
                mButtonOk.Enabled = false;
            }
            else
            {
                mLabelError.Text = "";
                mButtonOk.Enabled = true;
            }
        }
    }
}
