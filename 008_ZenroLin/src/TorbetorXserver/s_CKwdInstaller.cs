/*
 * Uploads one keyword file over FTP to each host in a list, one host after another, and logs each
 * step to a new numbered log file. Install wraps each host in CKwdHostInstall. It then polls the
 * host until it answers, creates the remote KWD directory on hosts that are not Linux, and copies
 * the file in 1 KB chunks while reporting progress through a BackgroundWorker. After a polling or
 * upload failure it blocks on three wait handles until the user picks Retry, Skip or Abort. The
 * helper methods act only when the worker, its DoWorkEventArgs and all three events have been set
 * before Install runs; otherwise there are no reports, no cancellation, and every failure is
 * treated as Skip.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using System.ComponentModel;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;

namespace ZenroLin.TorbetorXserver
{
    /// <summary>
    /// Result of CKwdInstaller.Install, returned as an int; Ok is 0.
    /// </summary>
    public enum InstallErrorCode
    {
        /// <summary>
        /// Install returns Ok when at least one host received the file, InstallFailed when none
        /// did, and UserAbort on Abort or cancellation.
        /// </summary>
        Ok = 0,
        UserAbort,
        InstallFailed
    }

    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// keyword file installer CKwdInstaller-class<br></br>
    /// </summary>
    #region CKwdInstaller
    public class CKwdInstaller
    {

        /// <summary>
        /// Supplies the settings used for the timeout lookup and for every host Update call during
        /// polling.
        /// </summary>
        private IHostMgr m_XNetMgr_O;
        /// <summary>
        /// The three events are given to WaitHandle.WaitAny in the order Retry, Skip, Abort, so the
        /// index of the signalled event maps straight onto UserAction.
        /// </summary>
        private EventWaitHandle m_RetryEvent;
        private EventWaitHandle m_SkipEvent;
        private EventWaitHandle m_AbortEvent;
        /// <summary>
        /// Empty until Install picks a fresh log file for the run.
        /// </summary>
        private string m_LogFileName_s;
		private BackgroundWorker m_BgWorker_O = null;
		private DoWorkEventArgs m_DoWorkEventArgs_O = null;

        /// <summary>
        /// The member order must match the handle array in WaitUserAction, because the index
        /// returned by WaitAny (0, 1 or 2) is cast to this enum.
        /// </summary>
        private enum UserAction
        {
            Retry,
            Skip,
            Abort
        }
		/// <summary>
		/// Stores only the host manager; the worker, its arguments and the three events are set
		/// later through the write-only properties.
		/// </summary>
		public CKwdInstaller(IHostMgr _XNetMgr_O)
		{
            m_XNetMgr_O = _XNetMgr_O;
            m_RetryEvent = m_SkipEvent = m_AbortEvent = null;
            m_BgWorker_O = null;
            m_DoWorkEventArgs_O = null;
            m_LogFileName_s = "";
		}
		public BackgroundWorker BgWorker
		{
			set { m_BgWorker_O = value; }
		}
		public DoWorkEventArgs DoWorkEventArgs
		{
			set { m_DoWorkEventArgs_O = value; }
		}
		public EventWaitHandle RetryEvent
		{
			set { m_RetryEvent = value; }
		}
		public EventWaitHandle SkipEvent
		{
			set { m_SkipEvent = value; }
		}
		public EventWaitHandle AbortEvent
		{
			set { m_AbortEvent = value; }
		}

        /// <summary>
        /// Walks the hosts in list order and returns an InstallErrorCode as int. Every element of
        /// _HostList_O must be an IHost, or the cast in the foreach throws.
        /// </summary>
        public int Install(ArrayList _HostList_O, string _KwdFullFileName_s)
        {
            // activity start
            ArrayList HostInstallList_O = new ArrayList();
            foreach(IHost host_O in _HostList_O)
            {
                HostInstallList_O.Add(new CKwdHostInstall(host_O));
            }
            // Picks the first KwdUpload-N.log name that does not exist, starting at 1 because of
            // the prefix increment: if -1 and -2 exist, -3 is used.
            int file_no_i = 0;
            do
            {
                m_LogFileName_s = Path.Combine(Repository.InstallationLogsDirectory, "KwdUpload-" + ++file_no_i + ".log");
            }
            while (File.Exists(m_LogFileName_s));

            // upload filename
            string full_name_s = _KwdFullFileName_s;
            // The name after the last folder separator of the platform. The next line throws if the
            // name has no dot.
            string file_name_s = Path.GetFileName(full_name_s);
            // For "ABC.kwd" this gives "ABC"; for "a.b.kwd" it gives "a.b", because only the text
            // after the last dot is removed.
            string short_name_s = file_name_s.Remove(file_name_s.LastIndexOf("."));
            ToLogFile("Start upload of keyword file " + short_name_s);

            // timeout
            uint timeout_i = (uint)m_XNetMgr_O.GetSettings()[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s];

            // first info
            KWD_UPLOAD_PROGRESS InstallProgress_X = new KWD_UPLOAD_PROGRESS();
            // The first report carries overall progress 0 and Progress_b false, so only the status
            // text is meaningful.
            InstallProgress_X.PercentComplete_i = 0;
            InstallProgress_X.Progress_b = false;
            InstallProgress_X.pServerName_c = "";
            InstallProgress_X.Server_O = null;
            InstallProgress_X.ProgressStatus_e = ProgressStatus.OK;
            InstallProgress_X.pStatus_c = "Start upload of keyword file " + short_name_s;
            ReportProgress(0, InstallProgress_X);

            // update server - and GUI
            int nbr_ok_uploads_i = 0;
            for (int num_i = 0; num_i < HostInstallList_O.Count; num_i++)
            {
                // Overall progress after this host, computed before any work on it: with 3 hosts
                // this gives 33, 66 and 100 (33.3, 66.6 and 100 truncated). Every report for the
                // host carries the same value.
                int progress_nbr_i = (int)((float)(100 * (num_i + 1)) / (float)HostInstallList_O.Count);
                CKwdHostInstall HostInstall_O = (CKwdHostInstall)HostInstallList_O[num_i];
                IHost host_O = HostInstall_O.Host_O;
                IXServer SW_O = host_O.TorbetorXServer_O;

                InstallProgress_X.pServerName_c = host_O.Name_s;
                InstallProgress_X.Server_O = host_O;

                // poll the server
                HostErrorStatus host_status_e = HostErrorStatus.Unknown;
                // Repeats until the host answers OK. Retry polls again. Skip breaks with a non-OK
                // status, so the upload block below is bypassed. Abort returns at once without
                // setting DoWorkEventArgs.Cancel.
                do
                {
                    ArrayList EmptyEvents_O = new ArrayList();
                    host_O.ResetPolling();
                    host_status_e = host_O.Update(m_XNetMgr_O.GetSettings(), EmptyEvents_O, null);
                    if (host_status_e != HostErrorStatus.OK)
                    {
                        // we are unable to access the server
                        InstallProgress_X.pStatus_c = "no response to ICMP polling";
                        ToLogFile(InstallProgress_X.pServerName_c + ": " + InstallProgress_X.pStatus_c);
                        InstallProgress_X.ProgressStatus_e = ProgressStatus.ICMPError;
                        InstallProgress_X.Progress_b = false;
                        ReportProgress(progress_nbr_i, InstallProgress_X);

                        UserAction action = WaitUserAction();
                        if (action == UserAction.Abort)
                        {
                            return (int)InstallErrorCode.UserAbort;
                        }
                        else if (action == UserAction.Skip)
                        {
                            HostInstall_O.Skip_b = true;
                            break;
                        }
                    }
                } while (host_status_e != HostErrorStatus.OK);

                // user decides to exit
                if (CancellationPending())
                {
                    Cancel();
                    return (int)InstallErrorCode.UserAbort;
                }

                // we have contact
                if (host_status_e == HostErrorStatus.OK)
                {

                    // The operating system decides whether the directory is created first and
                    // which remote directory receives the file.
                    bool linux_b = (host_O.OperatingSystem_e == ZenroLin.Host.OperatingSystem.LinuX);
                    bool upload_b = true;
                    string error_message_s = "";
                    // Each pass is one full attempt, including credentials and directory creation.
                    // The loop ends after a success or when the user skips the host.
                    do
                    {
                        upload_b = true;
                        string ftpCredentials_s = CTorbetorXsrvProperty.S_GetFtpCredentials(linux_b, host_O.hostNameOrIpAddress, true);

                        // create KWD directory if it doesn't exist
                        if (linux_b == false)
                        {
                            // Create new directory
                            ToLogFile("FTP try create /C/LSMCE/DATA/KWD/");
                            FtpWebResponse response = null;
                            // Any exception here is only logged, so the upload below is attempted
                            // whether or not the directory was created.
                            try
                            {
                                // Send the FTP request to server
                                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpCredentials_s + "//C/LSMCE/DATA/KWD/");
                                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                                // KeepAlive false closes the control connection once this single
                                // request is done.
                                request.KeepAlive = false;
                                request.Proxy = null;
                                response = (FtpWebResponse)request.GetResponse();
                            }
                            catch (Exception _x)
                            {
                                // directory already exist
                                ToLogFile(_x.Message);
                            }
                            finally
                            {
                                if (response != null)
                                {
                                    response.Close();
                                }
                            }
                        }// end linux

                        // FTP "STOR" of KWD-file (after an earlier error report the status is OK again:
                        // the dialog asks the user about every report that is not OK)
                        InstallProgress_X.pStatus_c = "uploading keyword file...";
                        InstallProgress_X.ProgressStatus_e = ProgressStatus.OK;
                        InstallProgress_X.Progress_b = false;
                        ReportProgress(progress_nbr_i, InstallProgress_X);

                        Stream st_1 = null;
                        FileStream st_2 = null;
                        FtpWebResponse Response2 = null;
                        ToLogFile("Upload keyword file");
                        try
                        {
                            // upload file
                            string dirName_s = linux_b ? "/kwd/" : "/C/LSMCE/DATA/KWD/";
                            // The URI is the credential prefix, a slash, the directory and the
                            // file name; on Linux for "ABC.kwd" that is prefix + "//kwd/ABC.kwd".
                            FtpWebRequest r3 = (FtpWebRequest)WebRequest.Create(ftpCredentials_s + "/" + dirName_s + file_name_s);
                            r3.Method = WebRequestMethods.Ftp.UploadFile;
                            r3.Proxy = null;
                            // The local file is opened before the request stream, so a missing or
                            // unreadable file fails before any FTP upload starts. ReadWrite
                            // sharing allows opening a file another process still holds open for
                            // writing.
                            st_2 = File.Open(_KwdFullFileName_s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            st_1 = r3.GetRequestStream();
                            long filelen_i = st_2.Length;

                            byte[] buffer = new byte[1024];
                            int byteRead = 0;
                            long cum_bytes = 0;
                            InstallProgress_X.PercentComplete_i = 0;
                            // A cancel request stops the copy part way. The request is then
                            // aborted instead of completed, and the cancel is handled after the
                            // finally block.
                            while (!CancellationPending())
                            {
                                //  Read Stream.  
                                byteRead = st_2.Read(buffer, 0, buffer.Length);

                                // End of file reached break.    
                                if (byteRead == 0)
                                {
                                    break;
                                }
                                st_1.Write(buffer, 0, byteRead);
                                cum_bytes += byteRead;

                                // report progress
                                int progress_i = (int)((cum_bytes * 100) / filelen_i);
                                // Reports only when the integer percentage changes, so there are
                                // at most about 101 reports per file. Logging happens only at
                                // multiples of 5 that are actually hit, so large jumps on small
                                // files skip some of them.
                                if (progress_i != InstallProgress_X.PercentComplete_i)
                                {
                                    InstallProgress_X.Progress_b = true;
                                    InstallProgress_X.PercentComplete_i = progress_i;
                                    InstallProgress_X.BytesTotal_S64 = cum_bytes;
                                    ReportProgress(progress_nbr_i, InstallProgress_X);

                                    if (progress_i % 5 == 0)
                                    {
                                        ToLogFile(progress_i + "% completed");
                                    }
                                }
                            }
                            if (CancellationPending())
                            {
                                // Aborting discards the request rather than waiting for the
                                // server's completion reply.
                                r3.Abort();
                            }
                            else
                            {
                                // Closing the request stream ends the data transfer. GetResponse
                                // then waits for the server's final reply, and a failed transfer
                                // surfaces as an exception here.
                                st_1.Close();
                                Response2 = (FtpWebResponse)r3.GetResponse();
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception from opening, writing or the reply becomes a retryable
                            // failure, and its message is shown to the user.
                            ToLogFile(e.Message);
                            upload_b = false;
                            error_message_s = e.Message;
                        }
                        finally
                        {
                            // This cleanup runs after success, failure and abort alike.
                            if (Response2 != null)
                            {
                                Response2.Close();
                            }
                            if (st_2 != null)
                            {
                                st_2.Close();
                            }
                            if (st_1 != null)
                            {
                                st_1.Close();
                            }
                        }

                        // user cancelling
                        if (CancellationPending())
                        {
                            Cancel();
                            return (int)InstallErrorCode.UserAbort;
                        }

                        // did upload fail
                        if (upload_b == false)
                        {
                            // Progress_b false and zero percent clear the per-file bar before the
                            // failure is shown with the exception text.
                            InstallProgress_X.Progress_b = false;
                            InstallProgress_X.PercentComplete_i = 0;
                            InstallProgress_X.pStatus_c = error_message_s;
                            InstallProgress_X.ProgressStatus_e = ProgressStatus.VersionUploadError;
                            ReportProgress(progress_nbr_i, InstallProgress_X);

                            // Retry repeats the whole attempt, Skip flags the host and leaves the
                            // loop, and Abort returns without setting Cancel. Without the notify
                            // wiring this resolves to Skip after one failed attempt.
                            UserAction action = WaitUserAction();
                            if (action == UserAction.Abort)
                            {
                                return (int)InstallErrorCode.UserAbort;
                            }
                            else if (action == UserAction.Skip)
                            {
                                HostInstall_O.Skip_b = true;
                                break;
                            }
                        }
                        else
                        {
                            // upload suceeeded
                            nbr_ok_uploads_i++;
                        }

                        // user cancelling
                        if (CancellationPending())
                        {
                            Cancel();
                            return (int)InstallErrorCode.UserAbort;
                        }
                    } while (HostInstall_O.Skip_b == false && upload_b == false);
                } // we managed to access host
            } // loop through host

            // return exit code
            if (nbr_ok_uploads_i > 0)
            {
                // Partial success counts: with 3 hosts, 1 upload and 2 skipped, the result is
                // still Ok.
                return (int)InstallErrorCode.Ok;
            }
            else
            {
                return (int)InstallErrorCode.InstallFailed;
            }
        }

        /// <summary>
        /// All five collaborators must be set. Each helper checks this flag, so Install can run
        /// with no worker at all: it sends no reports, never sees cancellation, and resolves every
        /// failure to Skip.
        /// </summary>
        private bool NotifyEnabled
        {
            get
            {
                if (m_BgWorker_O != null &&
                    m_DoWorkEventArgs_O != null &&
                    m_RetryEvent != null &&
                    m_SkipEvent != null &&
                    m_AbortEvent != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Blocks the worker thread until the user side signals one event. If several are already
        /// signalled, WaitAny returns the lowest index, so Retry wins over Skip, and Skip over
        /// Abort.
        /// </summary>
        private UserAction WaitUserAction()
        {
            UserAction action = UserAction.Skip;
            if (NotifyEnabled)
            {
                action = (UserAction)WaitHandle.WaitAny(new EventWaitHandle[] { m_RetryEvent, m_SkipEvent, m_AbortEvent });
            }
            return action;
        }
        /// <summary>
        /// The percentage passed here is the overall host progress, while the structure carries
        /// per-file detail such as PercentComplete_i and BytesTotal_S64.
        /// </summary>
        private void ReportProgress(int _PercentProgress_i, KWD_UPLOAD_PROGRESS _Progress_X)
        {
            if (NotifyEnabled)
            {
                m_BgWorker_O.ReportProgress(_PercentProgress_i, _Progress_X);
            }
        }
        private bool CancellationPending()
        {
            if (NotifyEnabled)
            {
                return m_BgWorker_O.CancellationPending;
            }
            return false;
        }
        /// <summary>
        /// Setting Cancel on the DoWorkEventArgs makes the BackgroundWorker report its run as
        /// cancelled when DoWork returns.
        /// </summary>
        private void Cancel()
        {
            if (NotifyEnabled)
            {
                m_DoWorkEventArgs_O.Cancel = true;
            }
        }

        /// <summary>
        /// Writes through CUtility to the log file chosen at the start of Install; before that, the
        /// name is empty.
        /// </summary>
        private void ToLogFile(string _Data_s)
        {
            CUtility.S_ToLogFile(m_LogFileName_s, _Data_s);
        }       

    }
    #endregion

    /// <summary>
    /// Info on server install flag<br></br>
    /// </summary>
    #region CKwdHostInstall
    internal class CKwdHostInstall
    {
        public enum KwdStatus
        {
            Unknown,
            OK
        }

        public IHost Host_O;
        /// <summary>
        /// Set when the user skips the host, either while polling or after a failed upload; it ends
        /// the upload retry loop for that host.
        /// </summary>
        public bool Skip_b;
        public KwdStatus KwdStatus_e;

        /// <summary>
        /// Starts with the skip flag cleared and the status Unknown.
        /// </summary>
        public CKwdHostInstall(IHost _Host_O)
        {
            Host_O = _Host_O;
            Skip_b = false;
            KwdStatus_e = KwdStatus.Unknown;
        }
    }
    #endregion

}
