/*
 * Runs one server log extraction on a BackgroundWorker that the constructor starts with the logs
 * folder and the host. ExtractLogs polls the host and asks the server to prepare its logs, then
 * checks every 5 seconds until they are ready. Next it downloads each folder named by
 * CExtractLog.s_GetInfo through the recursive Download, and zips the result with 7zG.exe. Report
 * writes each step to a per-host log file and passes it to ProgressChanged on the UI thread.
 * Cancel and closing only ask the worker to stop; RunWorkerCompleted shows the outcome, clears the
 * static busy flag and disposes the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using ZenroLin;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;

namespace CaldeVik
{
    /// <summary>
    /// Extracts the logs of a server: the server is asked over SNMP to prepare them, its log
    /// folders are downloaded over FTP into the logs folder, then zipped with 7zG.exe, as
    /// CDialogPcExtractLog does for a PC. The dialog is modeless and disposes itself at the end.
    /// </summary>
    public partial class CDialogExtractLogs : Form
    {
        /// <summary>
        /// Static so that only one extraction runs at a time across every instance.
        /// </summary>
        private static Boolean S_IsBuzy_b = false;
        /// <summary>
        /// Static so that the static ErrorMsg_s can name the host of the extraction under way; each
        /// new instance overwrites it.
        /// </summary>
        private static String  m_HostName_s;

        private IHostMgr m_XNetMgr_O;
        private IHost    m_Host_O;
        private String   m_LogFileName_s;
        private String   m_ZipFileName_s;

        public CDialogExtractLogs(IHostMgr _XNetMgr_O, IHost _Host_O)
        {
            InitializeComponent();
            // Set before the worker starts and cleared in FormClosed or RunWorkerCompleted, so
            // IsBusy_b covers the whole run.
            S_IsBuzy_b      = true;
            m_XNetMgr_O     = _XNetMgr_O;
            m_Host_O        = _Host_O;
            m_HostName_s    = _Host_O.Name_s;
            m_ZipFileName_s = "";

            // The logs folder must exist before the log file and the archive are written into it.
            if (!Directory.Exists(m_XNetMgr_O.DownloadedLogsDirectory_s))
            {
                Directory.CreateDirectory(m_XNetMgr_O.DownloadedLogsDirectory_s);
            }
            // One log file per host name, e.g. LogExtraction_srv1.log for srv1; every TOLOGFILE
            // call writes there.
            m_LogFileName_s = Path.Combine(m_XNetMgr_O.DownloadedLogsDirectory_s, "LogExtraction_" + m_HostName_s + ".log");

            this.Text += " from " + m_HostName_s;

            // RunWorkerAsync takes a single argument, so the folder and host travel in a list;
            // DoWork reads them back by index 0 and 1.
            ArrayList arList = new ArrayList();
            arList.Add(m_XNetMgr_O.DownloadedLogsDirectory_s);
            arList.Add(m_Host_O);
            mBgWorker.RunWorkerAsync(arList);
        }

        /// <summary>
        /// Lets a caller refuse to open a second extraction while one runs, showing ErrorMsg_s
        /// under Title_s.
        /// </summary>
        public static Boolean IsBusy_b
        {
            get { return S_IsBuzy_b; }
        }

        public static String ErrorMsg_s
        {
            get { return "Please wait until log extraction process is finished on " + m_HostName_s; }
        }

        public static String Title_s
        {
            get { return "Logs extraction"; }
        }

        /// <summary>
        /// Closing is refused while the worker runs; cancellation is asked instead and
        /// RunWorkerCompleted disposes the form.
        /// </summary>
        private void CDialogExtractLogs_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                mBgWorker.CancelAsync();
                mButtonCancel.Enabled = false;
                // Keeping the form open lets RunWorkerCompleted still show the result and dispose
                // it once the worker has stopped.
                e.Cancel = true;
            }
        }

        private void CDialogExtractLogs_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Covers closes that happen while the worker is no longer busy.
            S_IsBuzy_b = false;
        }

        private void mButtonCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending; the worker sees it within 200 ms while
            // waiting on the server, or before the next file while downloading. Disabling the
            // button makes a second click impossible.
            mBgWorker.CancelAsync();
            mButtonCancel.Enabled = false;
        }

        #region Log Extraction (worker thread)

        private void mBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            ArrayList arList = (ArrayList)e.Argument;
            // The status returned goes into e.Result; when ExtractLogs sets e.Cancel,
            // RunWorkerCompleted sees Cancelled instead.
            e.Result = ExtractLogs((String)arList[0], (IHost)arList[1], worker, e);
        }

        private ExtractLogErrorStatus ExtractLogs(String _TargetDirectory_s, IHost _Host_O, BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Used only for the elapsed time written to the log on success.
            DateTime startTime_O = DateTime.Now;
            // The same settings table is passed to every call made on the host and server during
            // this run.
            Hashtable settings_O = m_XNetMgr_O.GetSettings();
            EXTRACT_LOG_STATUS status_X;

            // The first unused number names the archive, e.g. srv1-3.zip when -1 and -2 exist.
            int idx_i = 0;
            do
            {
                // The increment comes before use, so the first name tried ends in -1.
                m_ZipFileName_s = Path.Combine(_TargetDirectory_s, m_HostName_s + "-" + ++idx_i + ".zip");
            } while (File.Exists(m_ZipFileName_s));

            status_X.Status1_s = "Polling server...";
            status_X.Status2_s = "";
            Report(worker, status_X);
            // The poll must succeed and leave a server object; a host that answers without one
            // fails in the same way as no answer.
            if (_Host_O.Update(settings_O) != HostErrorStatus.Success || _Host_O.TorbetorXServer_O == null)
            {
                TOLOGFILE("No response to SNMP polling");
                return ExtractLogErrorStatus.NoResponseToSnmpPolling;
            }
            IXServer server_O = _Host_O.TorbetorXServer_O;

            status_X.Status1_s = "Preparing logs on the server...";
            Report(worker, status_X);
            if (server_O.StartLogExtraction(settings_O) != HostErrorStatus.Success)
            {
                TOLOGFILE("Log extraction could not be started on the server");
                return ExtractLogErrorStatus.LogFileExtractionOnServerFailure;
            }
            // The server is busy while it prepares the logs; its state is read every 5 seconds.
            bool finished_b = false;
            while (!finished_b)
            {
                // 25 waits of 200 ms make the 5-second interval while still checking for
                // cancellation every 200 ms.
                for (int i = 0; i < 25; i++)
                {
                    if (worker.CancellationPending)
                    {
                        TOLOGFILE("USER ABORT");
                        e.Cancel = true;
                        return ExtractLogErrorStatus.UserAbort;
                    }
                    Thread.Sleep(200);
                }
                // The server's answer arrives through finished_b; a failed query ends the
                // extraction rather than looping.
                if (server_O.LogExtractionFinished(settings_O, ref finished_b) != HostErrorStatus.Success)
                {
                    TOLOGFILE("No response to the log extraction state");
                    return ExtractLogErrorStatus.LogFileExtractionOnServerFailure;
                }
            }

            // Download the server's log folders into <logs>/<host>
            String dstDir_s = Path.Combine(_TargetDirectory_s, m_HostName_s);
            if (Directory.Exists(dstDir_s))
            {
                // Removing a folder left by an earlier run keeps its old files out of the new
                // archive.
                Directory.Delete(dstDir_s, true);
            }
            CExtractLog extractLog_O = new CExtractLog(_Host_O.hostNameOrIpAddress);
            // Each entry names a server folder, m_Src_s, and a target sub-folder, m_Trg_s, under
            // <logs>/<host>.
            foreach (ZenroLin.TorbetorXserver.ExtractLogInfo info_X in CExtractLog.s_GetInfo())
            {
                if (!Download(extractLog_O, info_X, Path.Combine(dstDir_s, info_X.m_Trg_s), worker, e))
                {
                    // Download returns false both on failure and on cancel; e.Cancel tells the two
                    // apart.
                    return e.Cancel ? ExtractLogErrorStatus.UserAbort : ExtractLogErrorStatus.ZipFileDownloadFailure;
                }
            }

            // Once 7zG starts, cancellation is no longer checked, so this is the last point where
            // Cancel takes effect.
            if (worker.CancellationPending)
            {
                TOLOGFILE("USER ABORT");
                e.Cancel = true;
                return ExtractLogErrorStatus.UserAbort;
            }
            status_X.Status1_s = "Compressing extracted data...";
            status_X.Status2_s = "";
            Report(worker, status_X);
            Process process_O = new Process();
            process_O.StartInfo.FileName = "7zG.exe";
            process_O.StartInfo.WorkingDirectory = Application.StartupPath;
            // "a -tzip" adds the downloaded folder to a zip archive; both paths are quoted so that
            // spaces in them survive.
            process_O.StartInfo.Arguments = "a -tzip \"" + m_ZipFileName_s + "\" \"" + dstDir_s + "\"";
            if (!process_O.Start())
            {
                TOLOGFILE("ERROR: process " + process_O.StartInfo.FileName + " has not been started successfully!");
                return ExtractLogErrorStatus.logFilesCompressionFailure;
            }
            // 300000 ms is 5 minutes.
            if (!process_O.WaitForExit(300000) || process_O.ExitCode != 0)
            {
                // A timeout or a non-zero exit code both count as failure, and the downloaded
                // folder is then kept on disk.
                TOLOGFILE("ERROR compressing data");
                return ExtractLogErrorStatus.logFilesCompressionFailure;
            }
            // The downloaded folder is removed once it is in the archive.
            Directory.Delete(dstDir_s, true);
            // The TimeSpan is written in its default form, e.g. 00:02:13 plus fractions of a
            // second.
            TOLOGFILE("Log extraction successfully finished (" + DateTime.Now.Subtract(startTime_O) + ").");
            return ExtractLogErrorStatus.success;
        }

        /// <summary>
        /// Downloads the files of one server folder into _Dst_s, and its sub-folders when the
        /// entry asks for it. False on a failed listing or download, or on cancel (e.Cancel set).
        /// </summary>
        private bool Download(CExtractLog _ExtractLog_O, ZenroLin.TorbetorXserver.ExtractLogInfo _Info_X, String _Dst_s, BackgroundWorker worker, DoWorkEventArgs e)
        {
            ArrayList files_O = null;
            ArrayList dirs_O = null;
            String error_s = "";
            // A null file list is treated as a failure even when the listing call returns true.
            if (!_ExtractLog_O.getFileNamesToExtract(_Info_X, ref files_O, ref dirs_O, ref error_s) || files_O == null)
            {
                TOLOGFILE("ERROR listing " + _Info_X.m_Src_s + ": " + error_s);
                return false;
            }
            // CreateDirectory also creates missing parents, so the first call brings <logs>/<host>
            // into being as well.
            Directory.CreateDirectory(_Dst_s);
            EXTRACT_LOG_STATUS status_X;
            status_X.Status1_s = "Downloading " + _Info_X.m_Src_s;
            foreach (String file_s in files_O)
            {
                if (worker.CancellationPending)
                {
                    TOLOGFILE("USER ABORT");
                    e.Cancel = true;
                    return false;
                }
                status_X.Status2_s = file_s;
                Report(worker, status_X);
                // The file is named from the FTP root, without the leading slash of the folder.
                if (!_ExtractLog_O.ExtractFile(_Dst_s, _Info_X.m_Src_s.TrimStart('/') + file_s, ref error_s))
                {
                    TOLOGFILE("ERROR downloading " + _Info_X.m_Src_s + file_s + ": " + error_s);
                    return false;
                }
            }
            if (_Info_X.m_Recursive)
            {
                foreach (String dir_s in dirs_O)
                {
                    ZenroLin.TorbetorXserver.ExtractLogInfo sub_X = _Info_X;
                    sub_X.m_Src_s = _Info_X.m_Src_s + dir_s + "/";
                    if (!Download(_ExtractLog_O, sub_X, Path.Combine(_Dst_s, dir_s), worker, e))
                    {
                        // The first failure or cancel in any sub-folder stops the whole walk.
                        return false;
                    }
                }
            }
            return true;
        }

        private void Report(BackgroundWorker worker, EXTRACT_LOG_STATUS _Status_X)
        {
            TOLOGFILE(_Status_X.Status1_s + " " + _Status_X.Status2_s);
            // Progress is always 0; only the status struct carried as user state is used.
            worker.ReportProgress(0, _Status_X);
        }

        #endregion

        #region Log Extraction (UI thread)

        private void mBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the text boxes can be set directly.
            EXTRACT_LOG_STATUS status_X = (EXTRACT_LOG_STATUS)e.UserState;
            mTextBoxStatus1.Text = status_X.Status1_s;
            mTextBoxStatus2.Text = status_X.Status2_s;
        }

        /// <summary>
        /// Error and Cancelled are tested before Result, which throws in either case.
        /// </summary>
        private void mBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                TOLOGFILE("========= Log file extraction failed: " + e.Error.Message + " ===========");
                MessageBox.Show(e.Error.Message, Title_s, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (e.Cancelled)
            {
                TOLOGFILE("========= Log file extraction cancelled at the user request ===========");
            }
            else if ((ExtractLogErrorStatus)e.Result == ExtractLogErrorStatus.success)
            {
                String msg_s = "Logs files successfully extracted for " + m_Host_O.Name_s + ". Available under " + m_ZipFileName_s;
                TOLOGFILE("========= " + msg_s + " ===========");
                MessageBox.Show(msg_s, "Logs Extraction", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                TOLOGFILE("========= Log file extraction failed (" + e.Result + ") ===========");
                MessageBox.Show("Log extraction from " + m_Host_O.Name_s + " failed (" + e.Result + "). See " + m_LogFileName_s,
                                Title_s, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Cleared before the form is disposed, so a new extraction can start once the result
            // message is dismissed.
            S_IsBuzy_b = false;
            this.Dispose();
        }

        #endregion

        /// <summary>
        /// Called from both the worker and the UI thread; every message goes to the per-host log
        /// file.
        /// </summary>
        private void TOLOGFILE(String _Data_s)
        {
            CUtility.S_ToLogFile(m_LogFileName_s, _Data_s);
        }
    }
}
