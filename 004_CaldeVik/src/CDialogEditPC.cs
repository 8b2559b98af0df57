using System;
using System.Collections;
using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Edits the host name or IP address of a PC and the names of the processes watched on it,
    /// one name a line.
    /// </summary>
    public partial class CDialogEditPC : Form
    {
        public CDialogEditPC()
        {
            InitializeComponent();
        }

        public void Init(IHost _Host_O)
        {
            mTextBoxHost.Text = _Host_O.hostNameOrIpAddress;
            Text = "Edit " + _Host_O.Name_s;
            ArrayList names_O = new ArrayList();
            foreach (PROCESS_INFO processInfo_X in _Host_O.ProcessInfo_O)
            {
                names_O.Add(processInfo_X.Name_s);
            }
            mTextBoxProcesses.Lines = (string[])names_O.ToArray(typeof(string));
        }

        public string HostNameOrIpAddress
        {
            get { return mTextBoxHost.Text.Trim(); }
        }

        /// <summary>
        /// The process names as the host expects them: strings, without blank lines.
        /// </summary>
        public ArrayList GetProcessList()
        {
            ArrayList processList_O = new ArrayList();
            foreach (string line_s in mTextBoxProcesses.Lines)
            {
                if (line_s.Trim() != string.Empty)
                {
                    processList_O.Add(line_s.Trim());
                }
            }
            return processList_O;
        }

        private void mTextBoxHost_TextChanged(object sender, EventArgs e)
        {
            mButtonOk.Enabled = (HostNameOrIpAddress != string.Empty);
        }
    }
}
