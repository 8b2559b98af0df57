using System;
using System.Windows.Forms;

namespace CaldeVik
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Single-instance check by process name; a copy run under a different executable name
            // is not detected. Listed by name: under Mono, the name of a process of the whole list that has
            // exited meanwhile cannot be read.
            var processArray = System.Diagnostics.Process.GetProcessesByName("XNet Monitor");
            var otherInstanceRunning = false;
            foreach (var process in processArray)
            {
                if (process.ProcessName == "XNet Monitor")
                {
                    // The current process has the same name, so it is skipped by its Id.
                    if (process.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
                    {
                        otherInstanceRunning = true;
                        break;
                    }
                }
            }

            // Exits before any window is created when another copy is found.
            if(otherInstanceRunning)
            {
                MessageBox.Show("Another instance of XNet Monitor is already running.", "XNet Monitor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            
            Application.Run(new CMainView());
            
        }
    }
}
