using System;
using System.Security;
using System.Windows.Forms;

using ZenroLin;

namespace CaldeVik.Host
{
    /// <summary>
    /// define user dialog interface
    /// </summary>
    public partial class CDialogUserPasswd : Form
    {

        /*******************************/
        /// <summary>
        /// user dialog interface constructor
        /// </summary>
        public CDialogUserPasswd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// return user name
        /// </summary>
        public String User_s
        {
            get
            {
                return mTextBoxUser.Text;
            }
            set
            {
                // Set by the caller to the last user tried, so usually only the password needs
                // retyping.
                mTextBoxUser.Text = value;
            }

        }

        /// <summary>
        /// return user password
        /// </summary>
        public SecureString Passwd_s
        {
            get
            {
                return mTextBoxPassword.SecureText;
            }
            set
            {
                mTextBoxPassword.SecureText = value;
            }
        }

        /// <summary>
        /// Empty on purpose: the button's DialogResult of OK closes the dialog, and Enter triggers
        /// it as AcceptButton.
        /// </summary>
        private void mButtonOk_Click(object sender, EventArgs e)
        {
        }
    }
}
