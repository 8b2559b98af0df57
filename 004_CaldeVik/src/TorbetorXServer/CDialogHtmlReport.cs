/*
 * Polls one host over SNMP on a BackgroundWorker that the constructor starts, and in report mode
 * writes an HTML status report to a new numbered file in the manager's downloaded-logs directory.
 * DoWork polls the host and hands any collected traps to the manager. For hosts that expose an
 * XServer object, it then refreshes boards and codes before building the report, posting a status
 * string to the label at each stage through ReportProgress. The outcome travels as a
 * BGWORKER_RESULT in e.Result to RunWorkerCompleted, which reports it where needed and then closes
 * and disposes the form. The form refuses to close while the worker runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

using ZenroLin;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using XNetReporting.TorbetorXServer;

using SNMPDll;

namespace CaldeVik.TorbetorXServer
{
    public partial class CDialogHtmlReport : Form
    {
        private IHostMgr mXNetMgr_O;
        private IHost mHost_O;
        /// <summary>
        /// Written on the worker thread and read in RunWorkerCompleted after the run ends; it holds
        /// a path only when report mode reached the report step.
        /// </summary>
        private String mReportFileName_s = "";

        private bool mCreateReport_B;
        /// <summary>
        /// Suppresses only the failure-result dialog; exceptions thrown by the run are still shown.
        /// </summary>
        private readonly bool _showErrorDialog;

        /// <summary>
        /// RunWorkerAsync must follow InitializeComponent, because that is where DoWork and the
        /// other handlers are attached to mBgWorker.
        /// </summary>
        public CDialogHtmlReport(IHostMgr _XNetMgr_O, IHost _Host_O, bool _CreateReport_B, bool showErrorDialog = true)
        {
            mXNetMgr_O = _XNetMgr_O;
            mHost_O = _Host_O;
            mCreateReport_B = _CreateReport_B;
            _showErrorDialog = showErrorDialog;

            InitializeComponent();

            // For example, a host named "srv1" in report mode gives the title "srv1: extract SNMP
            // information".
            Text = mHost_O.Name_s;

            if (mCreateReport_B)
            {
                Text += ": extract SNMP information";
            }
            else
            {
                Text += ": refresh SNMP information";
            }

            mBgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Being a struct, Progress_o is boxed into a separate copy on each ReportProgress call, so
        /// DoWork can reuse and overwrite it between calls.
        /// </summary>
        private struct BGWORKER_PROGRESS
        {
            public string Status_s;
        };

        // Result codes
        private enum Result
        {
            /// <summary>
            /// RunWorkerCompleted picks its message from these values; any value other than the
            /// first three falls to the "unexpected result" text.
            /// </summary>
            Success = 0,
            NoSnmpResponse = 1,
            InvalidHost = 2,
            Other = 3,
        };

        private struct BGWORKER_RESULT
        {
            public Result Result_e;
        }

        /// <summary>
        /// Runs on a pool thread and touches no controls; the label is updated only through
        /// ReportProgress. The percentage is always 0, since only the text is shown. Each failing
        /// step stores e.Result before returning early, so the completion handler finds a result
        /// unless an exception escapes.
        /// </summary>
        private void mBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            BGWORKER_PROGRESS Progress_o;
            Progress_o = new BGWORKER_PROGRESS();

            BGWORKER_RESULT Res_o;
            // Assigning the struct's only field makes Res_o definitely assigned, so it can be
            // stored in e.Result.
            Res_o.Result_e = Result.Success;

            // Update UI
            Progress_o.Status_s = "Getting server status...";
            worker.ReportProgress(0, Progress_o);

            // Create area to resceive trap data
            ArrayList trapData = new ArrayList();

            // First get the status
            mHost_O.ResetPolling();
            // Any status other than Success ends the run as NoSnmpResponse, before traps are
            // stored or hardware is queried.
            if (mHost_O.Update(mXNetMgr_O.GetSettings(), trapData, (CTrapData)null) != HostErrorStatus.Success)
            {
                Progress_o.Status_s = "no response to SNMP Polling";
                worker.ReportProgress(0, Progress_o);

                Res_o.Result_e = Result.NoSnmpResponse;
                e.Result = Res_o;
                return;
            }

            // Check for traps
            if (trapData.Count > 0)
            {
                // Traps gathered during the poll above are stored under the host's name or
                // address, and only when at least one arrived.
                mXNetMgr_O.UpdateDB(trapData, mHost_O.hostNameOrIpAddress);
            }

            // Do we have a valid XServer object
            IXServer XServer_O = mHost_O.TorbetorXServer_O;
            // Without an XServer object, refresh mode still ends as Success after the poll; only
            // report mode turns this into InvalidHost.
            if (XServer_O != null)
            {
                // Update UI
                Progress_o.Status_s = "Getting Hardware information...";
                worker.ReportProgress(0, Progress_o);

                // Board update
                if (XServer_O.UpdateBoards(mXNetMgr_O.GetSettings()) != HostErrorStatus.Success)
                {
                    Progress_o.Status_s = "no response to SNMP Polling";
                    worker.ReportProgress(0, Progress_o);

                    Res_o.Result_e = Result.NoSnmpResponse;
                    e.Result = Res_o;
                    return;
                }

                // Update UI
                Progress_o.Status_s = "Getting codes information...";
                worker.ReportProgress(0, Progress_o);

                // Get code list
                if (XServer_O.UpdateCodes(mXNetMgr_O.GetSettings()) != HostErrorStatus.Success)
                {
                    Progress_o.Status_s = "no response to SNMP Polling";
                    worker.ReportProgress(0, Progress_o);

                    Res_o.Result_e = Result.NoSnmpResponse;
                    e.Result = Res_o;
                    return;
                }

                // Create report
                if (mCreateReport_B)
                {
                    // Update UI
                    Progress_o.Status_s = "Creating report...";
                    worker.ReportProgress(0, Progress_o);

                    // Create path as needed
                    if (!Directory.Exists(mXNetMgr_O.DownloadedLogsDirectory_s))
                    {
                        Directory.CreateDirectory(mXNetMgr_O.DownloadedLogsDirectory_s);
                    }

                    // Create the report
                    string FileBase_s = mHost_O.Name_s;

                    // A non-empty serial number replaces the host name as the file base. The base
                    // is then sanitised and numbered from 1 until no file exists: for example,
                    // with "SN12-1.html" present, the report goes to "SN12-2.html".
                    StateVariable ServerName_o = mHost_O.GetStateVar(CTorbetorPrdtProperty.S_SerialNumber_s);

                    // If serial number available, use serial number
                    if (ServerName_o.GetValue() != "")
                    {
                        FileBase_s = ServerName_o.GetValue();
                    }

                    // Keep the name a single file name within the logs directory
                    FileBase_s = ToFileNameComponent(FileBase_s);

                    // Create a unique file name
                    mReportFileName_s = "";

                    // Start index
                    int Index_i = 0;

                    // Loop untill we get a unique file name
                    do
                    {
                        // Create new file name
                        mReportFileName_s = Path.Combine(mXNetMgr_O.DownloadedLogsDirectory_s, FileBase_s + "-" + (++Index_i) + ".html");

                    } while (File.Exists(mReportFileName_s));

                    // Create server status report
                    CStatusReport Report_o = new CStatusReport();

                    // Get temperature unit
                    bool ReportInFarehneit_B = !((bool)mXNetMgr_O.GetSetting(AppSettings.Key_TemperatureInCelsius_s));

                    // Create report
                    Report_o.Create(mHost_O, mReportFileName_s, ReportInFarehneit_B);
                }
            }
            else
            {
                // Not an XT server, skip
                if (mCreateReport_B)
                {
                    // The host object is concatenated through its ToString, not through Name_s.
                    Progress_o.Status_s = mHost_O + " is not an XT server";
                    worker.ReportProgress(0, Progress_o);

                    // The result is stored by the shared assignment after the if/else, not here.
                    Res_o.Result_e = Result.InvalidHost;
                }
            }

            // Set result
            e.Result = Res_o;
        }

        /// <summary>
        /// Replaces each character the platform rejects in file names with '_', keeping the length,
        /// so Path.Combine cannot be steered into another directory. A null name gives "". For
        /// example, "a/b" gives "a_b"; the set of rejected characters differs between Windows and
        /// Unix.
        /// </summary>
        private static string ToFileNameComponent(string _Name_s)
        {
            char[] Invalid_c = Path.GetInvalidFileNameChars();
            char[] Chars_c = (_Name_s ?? "").ToCharArray();
            for (int i = 0; i < Chars_c.Length; i++)
            {
                if (Array.IndexOf(Invalid_c, Chars_c[i]) >= 0)
                {
                    Chars_c[i] = '_';
                }
            }
            return new string(Chars_c);
        }

        /// <summary>
        /// Runs on the UI thread, so it can set the label; UserState is the boxed copy made in
        /// DoWork.
        /// </summary>
        private void mBgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BGWORKER_PROGRESS Progress_o = (BGWORKER_PROGRESS)e.UserState;

            // Update status text
            mLabelStatusValue.Text = Progress_o.Status_s;
        }

        private void mBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When DoWork threw, reading e.Result would itself throw, so this branch must come
            // first.
            if (e.Error != null)
            {
                MessageBox.Show(string.Format("Unexpected error {0}", e.Error.Message), Convert.ToString(mHost_O), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                BGWORKER_RESULT Res_o = (BGWORKER_RESULT)e.Result;

                // In refresh mode, success ends silently, with no message and no label change.
                if (Res_o.Result_e == Result.Success)
                {
                    if (mCreateReport_B)
                    {
                        mLabelStatusValue.Text = "Done";
                        MessageBox.Show("SNMP information successfully extracted for " + mHost_O.Name_s + ". Available under " + mReportFileName_s,"SNMP information extraction",MessageBoxButtons.OK,MessageBoxIcon.Information);
                    }
                }
                else
                {
                    string ErrorMessage_s = mHost_O.Name_s;

                    // Get error
                    if (Res_o.Result_e == Result.NoSnmpResponse)
                    {
                        ErrorMessage_s += ": no response to SNMP polling ";
                    }
                    else if (Res_o.Result_e == Result.InvalidHost)
                    {
                        ErrorMessage_s += ": SNMP information extraction not implemented yet for this machine type";
                    }
                    else
                    {
                        ErrorMessage_s += ": unexpected result";
                    }

                    // The caption shows which mode failed.
                    if (_showErrorDialog)
                        MessageBox.Show(ErrorMessage_s, mCreateReport_B ? "SNMP information extraction" : "SNMP refresh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }

            // The dialog disposes itself here, so callers must not use it after the run completes.
            // Closed first: disposing a form still shown modally leaves the other windows disabled
            // under Mono.
            Close();
            Dispose();
        }

        /// <summary>
        /// Close in RunWorkerCompleted is not blocked here, because the worker is no longer busy
        /// once its completion event is raised.
        /// </summary>
        private void CDialogHtmlReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mBgWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }
    }
}
