using System;
using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Edits the host name or IP address of a server. OK is enabled while it is not empty.
    /// </summary>
    public partial class CDialogEditXT : Form
    {
        public CDialogEditXT()
        {
            InitializeComponent();
        }

        public void Init(IHost _Host_O)
        {
            mTextBoxHost.Text = _Host_O.hostNameOrIpAddress;
            Text = "Edit " + _Host_O.Name_s;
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
