using System;
using System.Windows.Forms;

namespace CaldeVik
{
    /// <summary>
    /// Asks for the host name or IP address of a new host. OK is enabled once it is not empty.
    /// </summary>
    public partial class CDialogAddHost : Form
    {
        public CDialogAddHost()
        {
            InitializeComponent();
            mTextBoxHost_TextChanged(null, null);
        }

        public string HostNameOrIpAddress
        {
            get { return mTextBoxHost.Text.Trim(); }
        }

        private void mTextBoxHost_TextChanged(object sender, EventArgs e)
        {
            mButtonOk.Enabled = (HostNameOrIpAddress != string.Empty);
        }
    }
}
