// Stand-in for SecurePasswordTextBox.SecureTextBox: a password TextBox whose content is read and written as a SecureString.
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace SecurePasswordTextBox
{
    public class SecureTextBox : TextBox
    {
        public SecureTextBox()
        {
            UseSystemPasswordChar = false;
        }

        /// <summary>
        /// The typed text as a new read-only SecureString; setting it replaces the text.
        /// </summary>
        public SecureString SecureText
        {
            get
            {
                SecureString secure = new SecureString();
                foreach (char c in Text)
                {
                    secure.AppendChar(c);
                }
                secure.MakeReadOnly();
                return secure;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    Text = string.Empty;
                    return;
                }
                IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
                try
                {
                    Text = Marshal.PtrToStringUni(ptr);
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(ptr);
                }
            }
        }
    }
}
