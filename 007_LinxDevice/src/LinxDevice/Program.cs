using System;
using System.Windows.Forms;
using System.IO;

namespace LinxDevice
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] _pArg_c)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Set the current directory where the application is.
            string l_CurrentDirectory_c = Application.ExecutablePath;
            l_CurrentDirectory_c = Path.GetDirectoryName(l_CurrentDirectory_c);
            // Relative paths opened later resolve against the executable's folder rather than
            // wherever the tool was launched from.
            Directory.SetCurrentDirectory(l_CurrentDirectory_c);
            // Command-line arguments are handed straight to the main device window.
            Application.Run(new FrmDevice(_pArg_c));
        }
    }
}
