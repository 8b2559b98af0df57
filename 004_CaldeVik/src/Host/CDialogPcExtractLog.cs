/*
 * Copies one host's log share to a local folder, writes that host's alerts and status variables
 * into an Alerts folder, and zips the copy with 7zG.exe, all on a BackgroundWorker while this
 * dialog shows progress. The constructor creates the handle and starts the worker at once. DoWork
 * calls ExtractLogs, which returns 0 on success, 1 on failure or cancel, and 2 when the credential
 * prompt is refused. RunWorkerCompleted reports that outcome and disposes the form. Static fields
 * hold the busy flag, the last host name and the last user and password, so every instance shares
 * them and they carry over to the next extraction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Security;
using System.Runtime.InteropServices;

using ZenroLin;
using ZenroLin.Host;
using ZenroLin.DataBase;
using CNetworkTools;

namespace CaldeVik.Host
{
    public partial class CDialogPcExtractLog : Form
    {
        /// <summary>
        /// Set by the constructor and cleared when the work completes or the form closes. IsBusy_b
        /// exposes it, together with ErrorMsg_s and Title_s.
        /// </summary>
        private static Boolean S_IsBuzy_b = false;

        private IHostMgr        m_XNetMgr_O;
        private IHost           m_Host_O;
        /// <summary>
        /// Static, so each new dialog overwrites it, and the static ErrorMsg_s reads whichever host
        /// was opened last.
        /// </summary>
        private static String   m_HostName_s;
        private String          m_LogFileName_s;
        private String          m_ZipFileName_s;
        
        public CDialogPcExtractLog(IHostMgr    _XNetMgr_O,
                                   IHost       _Host_O)
        {
            InitializeComponent();
            S_IsBuzy_b      = true;
            m_XNetMgr_O     = _XNetMgr_O;
            m_Host_O        = _Host_O;
            m_HostName_s    = _Host_O.Name_s;
            m_ZipFileName_s = "";
            
            // The folder must exist before the log path below is used, because TOLOGFILE writes
            // into it from the first step of ExtractLogs.
            if(!Directory.Exists(m_XNetMgr_O.DownloadedLogsDirectory_s))
            {
                Directory.CreateDirectory(m_XNetMgr_O.DownloadedLogsDirectory_s);
            }
            m_LogFileName_s = Path.Combine(m_XNetMgr_O.DownloadedLogsDirectory_s, "LogExtraction_"+m_HostName_s+".log");

            this.Text += " from "+m_HostName_s;

            // The worker receives one argument, so the folder and the host are packed in this
            // order: index 0 is the target directory and index 1 is the host. DoWork casts them
            // back by position.
            ArrayList arList = new ArrayList();
            arList.Add(m_XNetMgr_O.DownloadedLogsDirectory_s);
            arList.Add(m_Host_O);
            // The handle is made here, on the UI thread, so that the worker's Invoke (the password
            // prompt) always runs on this thread, even before Show.
            CreateHandle();
            mBgWorker.RunWorkerAsync(arList);            
        }
        
        /// <summary>
        /// While the worker runs, closing only requests a cancel and keeps the form open.
        /// RunWorkerCompleted disposes the form once the worker has stopped.
        /// </summary>
        private void CDialogPcExtractLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(mBgWorker.IsBusy)
            {
                mBgWorker.CancelAsync();
                mButtonCancel.Enabled = false;
                e.Cancel = true;
            }
        }

        private void CDialogPcExtractLog_FormClosed(object sender, FormClosedEventArgs e)
        {
            S_IsBuzy_b = false;
        }

        public static Boolean IsBusy_b
        {
            get{
                return S_IsBuzy_b;
            }
        }
        
        public static String ErrorMsg_s
        {
            get{
                return "Please wait until log extraction process is finished on "+m_HostName_s;
            }
        }

        public static String Title_s
        {
            get{
                return "Logs extraction";
            }
        }

        private static String S_mUser_s = String.Empty;
        private static SecureString S_mPasswd_s = new SecureString();
        
        #region Button listener

        /// <summary>
        /// This only requests a stop. The worker checks CancellationPending before each copied
        /// entry, before the alerts and before compression, so a running authentication, prompt or
        /// 7zG wait is not interrupted.
        /// </summary>
        private void mButtonCancel_Click(object sender, EventArgs e)
        {
            mBgWorker.CancelAsync();
            mButtonCancel.Enabled = false;
        }
        #endregion

        #region  Log Extraction (worker thread)

        /// <summary>
        /// Runs on the worker thread. An exception thrown here reaches RunWorkerCompleted as
        /// e.Error.
        /// </summary>
        private void mBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            ArrayList        arList = (ArrayList)e.Argument;

            e.Result = ExtractLogs((String)arList[0], (IHost)arList[1], worker, e);
        }
        #endregion

        #region Log Extraction (UI thread)
        
        /// <summary>
        /// Runs on the UI thread. The percentage passed to ReportProgress is ignored; only Status_s
        /// is shown.
        /// </summary>
        private void mBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PC_EXTRACT_LOG_STATUS _Status_O = (PC_EXTRACT_LOG_STATUS) e.UserState;
            mTextBoxStatus.Text = _Status_O.Status_s;
        }
        
        private void mBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is tested first because reading e.Result after a failed or cancelled run
            // throws. Cancelled is checked before the result for the same reason.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                TOLOGFILE("========= Log file extraction failed ===========");
            }
            else if (e.Cancelled)
            {
                mTextBoxStatus.Text = "Canceled";
                TOLOGFILE("========= Log file extraction cancelled at the user request ===========");
            }
            else if (((int)e.Result)==0)
            {
                mTextBoxStatus.Text = "Done";
                String _Msg_s="Logs files successfully extracted for "+m_Host_O.Name_s+". Available under "+m_ZipFileName_s;
                MessageBox.Show(_Msg_s, "Logs Extraction", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                TOLOGFILE("========= " + _Msg_s + " ===========");
            }
            else
            {
                mTextBoxStatus.Text = "Error";
                TOLOGFILE("========= Log file extraction failed ===========");
            }
            mButtonCancel.Enabled = false;
            S_IsBuzy_b            = false;
            // Disposing ends the dialog whatever the outcome, so each extraction needs a new
            // instance.
            this.Dispose();
        }
        #endregion

        #region Host Monitoring function

        ///*****************************************//
        /// <summary>
        /// Extract the logs of a host into a zip file
        /// </summary>
        /// <param name="_TargetDirectory_s"></param>
        /// <param name="_Host_O"></param>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        /// <returns></returns>

        int ExtractLogs(String _TargetDirectory_s, IHost           _Host_O, BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Used only to log the total duration after a successful compression.
            DateTime _StartTime_O = DateTime.Now;

            PC_EXTRACT_LOG_STATUS _Status_O;
            String _Host_s = m_HostName_s;
            int _Idx_s = 0;
            // Because the index is pre-incremented, naming starts at 1. For example, if
            // "PC1-1.zip" already exists in the target folder, the loop moves on and picks
            // "PC1-2.zip", so older archives are never overwritten.
            do{
                m_ZipFileName_s = Path.Combine(_TargetDirectory_s, _Host_s + "-" + ++_Idx_s + ".zip");
            }while(File.Exists(m_ZipFileName_s));

            // An unreachable host stops the run before any credential prompt or copy, with result
            // 1.
            if(_Host_O.Ping(m_XNetMgr_O.GetSettings()) != System.Net.NetworkInformation.IPStatus.Success)
            {
                TOLOGFILE("No response TO ICMP polling");
                return 1;
            }
            /*****************************************/
            /*loop untile authentificaton valided */
            Authentification auth = new Authentification();
            
            String Destination = "\\\\" + _Host_O.hostNameOrIpAddress + "\\TORBETORLogs";
            // On the first extraction in this process, the current Windows user is tried with an
            // empty password. Later runs start with the credentials stored by the last successful
            // prompt.
            if (S_mUser_s == String.Empty)
            {
                S_mUser_s = Environment.UserName;
                S_mPasswd_s = new SecureString();
                TOLOGFILE("Authentification: try with user " + S_mUser_s);
            }

            Boolean _Authentificated_b = false;
            
            do
            {
                /*****************************************/
                IntPtr bstr = Marshal.SecureStringToBSTR(S_mPasswd_s);
                // The SecureString is copied into a BSTR and read back as a managed string for
                // Authentify. ZeroFreeBSTR wipes only the unmanaged copy.
                String _PasswdStr = Marshal.PtrToStringAuto(bstr);
                Marshal.ZeroFreeBSTR(bstr);

            _Authentificated_b = auth.Authentify(Destination, S_mUser_s, _PasswdStr);
                if (!_Authentificated_b)
                {
                    CDialogUserPasswd _CDialogPasswd = null;
                    // The prompt is shown by the UI thread, prefilled with the last user tried;
                    // the worker waits for the answer.
                    DialogResult _Answer_e = (DialogResult)this.Invoke((Func<DialogResult>)delegate
                    {
                        _CDialogPasswd = new CDialogUserPasswd();
                        _CDialogPasswd.User_s = S_mUser_s;
                        return _CDialogPasswd.ShowDialog(this);
                    });
                    // Any answer other than OK ends the run with result 2 and leaves the stored
                    // credentials unchanged.
                    if (_Answer_e != DialogResult.OK)
                    {
                        TOLOGFILE("Authentification Failed with user " + S_mUser_s);
                        return 2;
                    }
                    // The answers are stored in the static fields, so the next loop pass and later
                    // dialogs use them.
                    S_mUser_s = _CDialogPasswd.User_s;
                    S_mPasswd_s = _CDialogPasswd.Passwd_s;
                }
            } while (_Authentificated_b == false);
            
            TOLOGFILE("Authentification succedeed!");

            /*****************************************/
            //check if exist a diretory with the same name of _Host._Name_s, if Diretory exiting --> delete

            /****************************/
            // copy <IP>/TORBETORLog
            /****************************/
            String _DstTorbetorLogDir_s = Path.Combine(_TargetDirectory_s, _Host_s);

            // The previous copy for this host is removed so that stale files from an earlier run
            // do not end up in the new archive.
            if (Directory.Exists(_DstTorbetorLogDir_s))
            {
                Directory.Delete(_DstTorbetorLogDir_s, true);
            }
            String _SrcTorbetorLogDir_s = "//" + _Host_O.hostNameOrIpAddress + "/TORBETORLogs";

            // If the user cancels, copyDirectory sets e.Cancel and returns, and execution
            // continues here. The CancellationPending check below then returns 1 before the alerts
            // are written.
            copyDirectory(_SrcTorbetorLogDir_s, _DstTorbetorLogDir_s, worker, e);

            /****************************/
            // Export alerts and status
            /****************************/
            String _AlertsDir_s = Path.Combine(_TargetDirectory_s, "Alerts");
            // The Alerts folder is shared by all hosts in the target directory and is recreated
            // empty on each run.
            if (Directory.Exists(_AlertsDir_s))
            {
                Directory.Delete(_AlertsDir_s, true);
            }
            Directory.CreateDirectory(_AlertsDir_s);

            //cancel the worker thread
            if (worker.CancellationPending)
            {
                TOLOGFILE("USER ABORT");
                e.Cancel = true;
                return 1;
            }

            //* Get Alerts *//
            _Status_O.Status_s = "Getting alerts...";
            worker.ReportProgress(100, _Status_O);
            TOLOGFILE(_Status_O.Status_s);
            ArrayList _ArrayListHost = new ArrayList();
            _ArrayListHost.Add(_Host_O);
            // GetAlerts takes a list of hosts. Here the list holds only this one, with every alert
            // criterion.
            ArrayList _Alerts_O = m_XNetMgr_O.GetAlerts(_ArrayListHost, CAlert.AlertCriterion_e.AlertCriterion_All);

            using (StreamWriter outputFile = new StreamWriter(Path.Combine(_AlertsDir_s, "Alerts.txt")))
            {
                foreach (CAlert _Alert_O in _Alerts_O)
                {
                    // Each alert is written as one tab-separated line: time, then message.
                    outputFile.WriteLine(_Alert_O.m_Time_s + "\t" + _Alert_O.m_msg_s);
                }
            }

            //* Get host properties *//
            Hashtable _Htable = _Host_O.StateVariables_O;
            // The order of the configured property list sets the order of Status.txt. Names that
            // are absent from the host's state variables are skipped.
            ArrayList _Properties = AppSettings.S_GetHostProperties();
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(_AlertsDir_s, "Status.txt")))
            {
                foreach (String _PropName_s in _Properties)
                {
                    if (_Htable.Contains(_PropName_s))
                    {
                        StateVariable _Variable_O = (StateVariable)_Htable[_PropName_s];
                        outputFile.WriteLine(_PropName_s + "\t" + _Variable_O.GetValue());
                    }
                }
            }

            // Zip the copied logs
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return 1;
            }
            _Status_O.Status_s = "Compressing extracted data...";
            TOLOGFILE(_Status_O.Status_s);
            worker.ReportProgress(100, _Status_O);
            Process _Process_O = new Process();

            // 7zG.exe is looked up in the application's startup folder. With target C:\Logs and
            // host PC1, the arguments become: a -tzip "C:\Logs\PC1-1.zip" "C:\Logs\PC1".
            _Process_O.StartInfo.FileName = "7zG.exe";
            _Process_O.StartInfo.WorkingDirectory = Application.StartupPath;

            _Process_O.StartInfo.Arguments = "a -tzip \"" + m_ZipFileName_s + "\" \"" + _DstTorbetorLogDir_s + "\"";
            Boolean _Flag_b = false;
            if (_Process_O.Start() == false)
            {
                TOLOGFILE("ERROR: process " + _Process_O.StartInfo.FileName + " has not been started successfully!");
            }
            else
            {//wait for process ending during 5 min
                // The wait is 300000 ms, which is 5 minutes. On timeout the process is left
                // running and the run ends with result 1.
                if (_Process_O.WaitForExit(300000) == false)
                {
                    TOLOGFILE("ERROR: TimeOUT, process " + _Process_O.StartInfo.FileName + " still alive");
                }
                else
                {
                    // Only a zero exit code counts as success. The copied folder is then deleted,
                    // so the archive is the only copy left.
                    if (_Process_O.ExitCode == 0)
                    {//success
                        TimeSpan _Duration_O = DateTime.Now.Subtract(_StartTime_O);
                        TOLOGFILE("Log extraction successfully finished (" + _Duration_O + ").");
                        Directory.Delete(_DstTorbetorLogDir_s, true);
                        _Flag_b = true;
                    }
                    else
                    {
                        TOLOGFILE("ERROR compressing Data (process exit code:" + _Process_O.ExitCode + ")");
                    }
                }
            }
            // A start failure, a timeout or a non-zero exit code all leave the flag false.
            if (_Flag_b == false)
            {
                return 1;
            }
            /*****************************************/
            return 0;// OK no error
        }

        /******* copy data from src to dst *******/
        void copyDirectory(String Src, String Dst, BackgroundWorker worker, DoWorkEventArgs e)
        {
            PC_EXTRACT_LOG_STATUS _Status_O;

            //cancel the worker thread
            if (worker.CancellationPending)
            {
                TOLOGFILE("USER ABORT");
                e.Cancel = true;
                return;
            }

            // A trailing separator is added so that names can be appended by plain concatenation.
            // For example, "C:\Logs\PC1" becomes "C:\Logs\PC1\", and then "C:\Logs\PC1\app.log".
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
            {
                Dst += Path.DirectorySeparatorChar;
            }
            if (!Directory.Exists(Dst))
            {
                Directory.CreateDirectory(Dst);
            }
            // The entries include both files and subfolders. A Src that cannot be read throws, and
            // the exception ends the worker with e.Error.
            foreach (String file in Directory.GetFileSystemEntries(Src))
            {
                //cancel the worker thread
                if (worker.CancellationPending)
                {
                    TOLOGFILE("USER ABORT");
                    e.Cancel = true;
                    return;
                }
                
                String Dest = Dst + Path.GetFileName(file);
                if (Directory.Exists(file))
                {
                    // Each subfolder is copied recursively into a folder of the same name. A
                    // cancel inside the recursion returns one level, and each enclosing loop sees
                    // CancellationPending on its next pass.
                    copyDirectory(file, Dst + Path.GetFileName(file), worker, e);
                }
                else
                {
                    /* display daily loggin*/
                    _Status_O.Status_s = "Copy File " + Path.GetFileName(Dest);
                    TOLOGFILE(_Status_O.Status_s);
                    // Files are reported with 0 percent, which ProgressChanged ignores; the file
                    // name is shown in the status box.
                    worker.ReportProgress(0, _Status_O);
                    /**/
                    File.Copy(file, Dest, true); //overwrite old file
                }
            }
            return;
        }
        #endregion

        #region utility function
        /// <summary>
        /// Called from both the worker and the UI thread. Every line goes to the per-host
        /// LogExtraction_&lt;host&gt;.log file in the downloaded-logs folder.
        /// </summary>
        void TOLOGFILE(String _Data_s)
        {
            CUtility.S_ToLogFile(m_LogFileName_s, _Data_s);
        }
        #endregion
    }
}
