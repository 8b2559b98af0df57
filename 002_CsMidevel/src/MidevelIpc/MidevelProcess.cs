/*
 * Wraps one Process object that is created in the constructor, configured and launched by Start,
 * queried for its main window, killed by Stop and released by Delete. Every method catches its own
 * exceptions, logging most of them to an attached debugger and reporting failure through its
 * return value. Delete, also run by the finalizer, asks the launched program's main window to
 * close before freeing the object.
 */
using System;
using System.Diagnostics;
using CsMidevel.MidevelWin32;

namespace CsMidevel.MidevelIpc
{
    public class MidevelProcess
    {
        /************************************
         *          private attribute
         ************************************/
        private Process mProcess_O;

        /************************************
         *          public methode
         ************************************/
        public MidevelProcess()
        {
    	    try
    	    {
                // If creation fails the field stays null, and later Start and Stop calls fail
                // inside their try blocks and return false.
                mProcess_O = new Process();
            }
    	    catch(Exception e)
    	    {	
                // simple trace debug
                Debugger.Log(0, "1", String.Format("MidevelProcess: {0}\r\n", e.Message));
    	    }
        }

        ~MidevelProcess()
        {
            Delete();
        }

        /// <summary>
        /// Sets the field to null, after which MainWindowHandle returns IntPtr.Zero and Start and
        /// Stop return false. Exceptions, for example when no process was started, are swallowed.
        /// </summary>
        public void Delete()
        {
            try
            {
                mProcess_O.CloseMainWindow();
                mProcess_O.Close();
                mProcess_O = null;
            }
            catch
            {
            }
        }

        public bool Start(String _pProcessExe_c,String _pArg_c,ProcessWindowStyle _WindowStyle_E)
        {
            Boolean Ok_B = false;

            try
            {
                mProcess_O.StartInfo.FileName               = _pProcessExe_c;
                mProcess_O.StartInfo.Arguments              = _pArg_c;
                mProcess_O.StartInfo.WindowStyle            = _WindowStyle_E;
                // Start throws when the executable cannot be launched, which leaves Ok_B false.
                mProcess_O.Start();
                Ok_B = true;
            }
            catch(Exception e)
            {	
                // simple trace debug
                Debugger.Log(0,"1",String.Format("Start: {0}\r\n",e.Message));
            }
            return Ok_B;
        }

        /// <summary>
        /// Returns IntPtr.Zero once Delete has run; otherwise returns the value Process reports,
        /// which is zero while the program has no main window.
        /// </summary>
        public IntPtr  MainWindowHandle()
        {
            IntPtr Win32Hwnd=IntPtr.Zero;

            if(mProcess_O != null)
            {
                Win32Hwnd = mProcess_O.MainWindowHandle;
            }
            return Win32Hwnd;
        }

        /// <summary>
        /// Returns false when Kill throws, for example when no process was started or it has
        /// already exited.
        /// </summary>
        public bool Stop()
        {
            Boolean Ok_B = false;

            try
            {
                // Kill process
                mProcess_O.Kill();
                Ok_B = true;
            }
            catch(Exception e)
            {
                // simple trace debug
                Debugger.Log(0,"1",String.Format("Stop: {0}\r\n",e.Message));
            }
            return Ok_B;
        }
    }
}
