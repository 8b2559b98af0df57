/*
 * Keeps alerts in one tab-separated text file per day under a log directory and serves them back
 * as CAlert objects. Update appends new, unacknowledged lines to today's file. GetAlerts reads
 * every daily file in the interval set by SetDateInterval, filters the lines by acknowledgement
 * state and host, and fills one shared result list. AckAlerts rewrites the files in that interval
 * to mark the listed hosts' unacknowledged lines, while UpdateNACK_Alert only recounts those lines
 * into each host's counter, from the interval start up to today. Each public entry point takes
 * lock(this), so reads, appends and rewrites on one instance don't interleave.
 */
using System;
using System.Collections;
using System.Net;
using System.IO;
using ZenroLin.DataBase;
using ZenroLin.Host;


namespace ZenroLin
{

    class CAlertsDB
    {

        #region attributs internes

        /// <summary>
        /// Result list that each query rebuilds and GetAlerts returns by reference;
        /// InternalAckAlerts also clears it, so a caller still holding it sees it change.
        /// </summary>
        private ArrayList m_Alerts_O;
        /// <summary>
        /// Directory holding the daily files; Path.Combine joins it with names such as Alerts_5_3_
        /// followed by the year, since day and month are not zero-padded.
        /// </summary>
        private string    m_LogDirectory_s;
        /// <summary>
        /// Interval bounds that SetDateInterval keeps normalized: the start is at 00:00:00, the end
        /// is at 23:59:59 of its day, and the start is never after the end.
        /// </summary>
        private DateTime  m_StartDate_X;
        private DateTime  m_EndDate_X;

        #endregion

        #region Constructeur

        public CAlertsDB(string _LogDirectory_s)
        {
            m_LogDirectory_s = _LogDirectory_s;
            m_Alerts_O = new ArrayList();
            // Defaults the interval to today alone, so a query made before any SetDateInterval
            // call reads only today's file.
            SetDateInterval(DateTime.Today, DateTime.Today);
        }

        #endregion

        #region interface exposees

        public void SetDateInterval(DateTime _StartDate_X, DateTime _EndDate_X)
        {
            // Reversed bounds are swapped rather than rejected, so passing the end before the
            // start selects the same days.
            if (_StartDate_X.CompareTo(_EndDate_X) > 0)
            {
                DateTime v_date_X = _StartDate_X;
                _StartDate_X = _EndDate_X;
                _EndDate_X = v_date_X;
            }
            // Widening to whole days lets the day-by-day loops include the end date: with both
            // bounds on the same day, the start is 00:00:00 and the end 23:59:59, so exactly one
            // file is read.
            m_StartDate_X = new DateTime(_StartDate_X.Year, _StartDate_X.Month, _StartDate_X.Day, 0, 0, 0);
            m_EndDate_X = new DateTime(_EndDate_X.Year, _EndDate_X.Month, _EndDate_X.Day, 23, 59, 59);
        }

        public ArrayList GetAlerts(ArrayList _Hosts_O, CAlert.AlertCriterion_e _AlertCriterion_e)
        {
            lock (this)
            {
                InternalGetAlerts(_Hosts_O, m_StartDate_X, m_EndDate_X, _AlertCriterion_e);
            }
            // The list is filled under the lock but returned after the lock is released, and it is
            // the same instance that the next GetAlerts or AckAlerts call clears.
            return m_Alerts_O;
        }

        public void Update(ArrayList _Alerts_O, string _hostNameOrIpAddress_c)
        {
            // An empty list writes nothing, and today's file is not created.
            if (_Alerts_O.Count == 0)
            {
                return;
            }

            lock (this)
            {
                int v_Day_i = DateTime.Today.Day;
                int v_Month_i = DateTime.Today.Month;
                int v_Year_i = DateTime.Today.Year;
                // The file name comes from the current date, not from the alerts: on day 5 of
                // month 3 it is Alerts_5_3_ followed by the four-digit year and .txt.
                string v_Path_s = Path.Combine(m_LogDirectory_s, "Alerts_" + v_Day_i.ToString() + "_" + v_Month_i.ToString() + "_" + v_Year_i.ToString() + ".txt");

                // Append mode creates the file if it is missing and otherwise adds to its end.
                using (StreamWriter v_FileLog_O = new StreamWriter(v_Path_s, true))
                {
                    for (int v_Alert_i = 0; v_Alert_i < _Alerts_O.Count; v_Alert_i++)
                    {
                        // Each line holds the time, the ack flag, the host and the message,
                        // separated by tabs. New alerts start as N (not acknowledged). Each
                        // element must be a string or the cast throws. The time is DateTime.Now in
                        // the current culture's format, and GetAlerts later passes it on as plain
                        // text.
                        v_FileLog_O.WriteLine(FormatAlert(DateTime.Now.ToString(), "N", _hostNameOrIpAddress_c, (string)_Alerts_O[v_Alert_i]));
                    }
                }
            }
        }

        #endregion

        #region interface internes

        /// <summary>
        /// Builds the line layout that ParseAlert reads back: four fields joined by tabs, with the
        /// message last so it may itself contain tabs.
        /// </summary>
        string FormatAlert(string _Time_s, string _Ack_s, string _hostNameOrIpAddress, string _Msg_s)
        {
            return _Time_s + "\t" + _Ack_s + "\t" + _hostNameOrIpAddress + "\t" + _Msg_s;
        }

        /// <summary>
        /// Walks the days from start to end and reads each daily file. A missing file is skipped,
        /// so gaps in the logs yield no alerts rather than errors.
        /// </summary>
        private void InternalGetAlerts(ArrayList _Hosts_O, DateTime _StartDate, DateTime _EndDate, CAlert.AlertCriterion_e _AlertCriterion_e)
        {
            // Clearing first means the result holds only this query's alerts, not earlier ones.
            m_Alerts_O.Clear();
            DateTime v_date_X = _StartDate;
            if (v_date_X.CompareTo(_EndDate) > 0)
                v_date_X = _EndDate;
            // The do-while reads the first day even when both bounds fall on the same day.
            do
            {
                int v_Day_i = v_date_X.Day;
                int v_Month_i = v_date_X.Month;
                int v_Year_i = v_date_X.Year;
                string v_Path_s = Path.Combine(m_LogDirectory_s, "Alerts_" + v_Day_i.ToString() + "_" + v_Month_i.ToString() + "_" + v_Year_i.ToString() + ".txt");


                if (File.Exists(v_Path_s) == true)
                {
                    StreamReader v_FileLog_O = null;
                    try
                    {
                        v_FileLog_O = File.OpenText(v_Path_s);
                        string v_AlertDescriptor_s;
                        while ((v_AlertDescriptor_s = v_FileLog_O.ReadLine()) != null)
                        {
                            // A line ParseAlert cannot split is skipped; the rest of the file
                            // is still read.
                            ArrayList v_FieldValue_O;
                            try { v_FieldValue_O = ParseAlert(v_AlertDescriptor_s); }
                            catch (ArgumentOutOfRangeException) { continue; }
                            // Field 1 is the ack flag. The criteria compare it exactly with Y or
                            // N, so any other value passes only the All criterion.
                            string v_Ack_s = (string)v_FieldValue_O[1];
                            bool v_Add = false;
                            switch (_AlertCriterion_e)
                            {
                                case CAlert.AlertCriterion_e.AlertCriterion_All:
                                    v_Add = true;
                                    break;
                                case CAlert.AlertCriterion_e.AlertCriterion_Ack:
                                    v_Add = (v_Ack_s == "Y");
                                    break;
                                case CAlert.AlertCriterion_e.AlertCriterion_NotAck:
                                    v_Add = (v_Ack_s == "N");
                                    break;
                            }

                            if (v_Add == true)
                            {
                                string v_hostNameOrIpAddress_s = (string)v_FieldValue_O[2];
                                // A line is kept only if its host text exactly equals some listed
                                // host's hostNameOrIpAddress (case-sensitive). The first matching
                                // host supplies the name and IP, and break stops there, so
                                // duplicates in the host list don't add the line twice.
                                for (int v_Host_i = 0; v_Host_i < _Hosts_O.Count; v_Host_i++)
                                {
                                    IHost v_Host_O = (IHost)_Hosts_O[v_Host_i];
                                    if (v_Host_O.hostNameOrIpAddress == v_hostNameOrIpAddress_s)
                                    {
                                        string v_Date_s = (string)v_FieldValue_O[0];
                                        string v_Msg_s = (string)v_FieldValue_O[3];
                                        IPAddress v_IPAdress_O = v_Host_O.GetIpAddress();
                                        // An address equal to IPAddress.None becomes an empty
                                        // string in the alert.
                                        string v_IPAdress_s = (v_IPAdress_O.Equals(IPAddress.None))?string.Empty:v_IPAdress_O.ToString();
                                        CAlert v_Host_Alert_O = new CAlert(v_Host_O.Name_s, v_IPAdress_s, v_Date_s, v_Msg_s, v_Ack_s == "Y");
                                        m_Alerts_O.Add(v_Host_Alert_O);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    catch
                    {

                    }
                    finally
                    {
                        // Runs after a normal end or after the swallowed exception, so the file
                        // handle is released before the next day's file is opened; alerts already
                        // added from a failed file are kept.
                        if (v_FileLog_O != null)
                        {
                            v_FileLog_O.Close();
                            v_FileLog_O.Dispose();
                        }
                    }
                }

                // AddDays keeps the time of day, so a start at midnight stays at midnight and
                // passes the <= test against the 23:59:59 end up to and including the end day.
                v_date_X = v_date_X.AddDays(1);

            }
            while (v_date_X.CompareTo(_EndDate) <= 0);

        }

        public void AckAlerts(ArrayList _Hosts_O)
        {
            lock (this)
            {
                // Acknowledges within the stored interval; false selects rewrite mode in
                // InternalAckAlerts.
                InternalAckAlerts(_Hosts_O, m_StartDate_X, m_EndDate_X,false);
            }
        }

        public void UpdateNACK_Alert(ArrayList _Hosts_O)
        {
            lock (this)
            {
                // Counts rather than rewrites: each host's counter is reset, then incremented once
                // per unacknowledged line from the interval start through today. DateTime.Today is
                // midnight, and the loop also starts at midnight, so today is included; a start
                // after today is clamped to today alone.
                InternalAckAlerts(_Hosts_O, m_StartDate_X, DateTime.Today,true);
            }
        }

        // ajout d'un host dans la base
        public void InsertHost(IHost _Host_O)
        {
            // les hosts ne sont pas sauvegardes dans les alertes
        }

        /// <summary>
        /// In rewrite mode each daily file is read fully into memory, then recreated with the
        /// listed hosts' N lines changed to Y and those hosts' counters decremented. In count mode
        /// the file is read but not written.
        /// </summary>
        private void InternalAckAlerts(ArrayList _Hosts_O, DateTime _StartDate, DateTime _EndDate,bool _UpdateNACK_b)
        {
            // Monitor locks are reentrant, so this nested lock(this) succeeds on the thread that
            // already holds it from AckAlerts or UpdateNACK_Alert.
            lock (this)
            {
                if (_UpdateNACK_b == true)
                {
                    for (int v_Host_i = 0; v_Host_i < _Hosts_O.Count; v_Host_i++)
                    {
                        IHost v_Host_O = (IHost)_Hosts_O[v_Host_i];
                        v_Host_O.ResetNbNACK_Alert();
                    }
                }

                // Empties the list last returned by GetAlerts, although nothing is added to it
                // here.
                m_Alerts_O.Clear();
                DateTime v_date_X = _StartDate;
                if (v_date_X.CompareTo(_EndDate) > 0)
                    v_date_X = _EndDate;
                do
                {
                    int v_Day_i = v_date_X.Day;
                    int v_Month_i = v_date_X.Month;
                    int v_Year_i = v_date_X.Year;
                    string v_Path_s = Path.Combine(m_LogDirectory_s, "Alerts_" + v_Day_i.ToString() + "_" + v_Month_i.ToString() + "_" + v_Year_i.ToString() + ".txt");

                    if (File.Exists(v_Path_s) == true)
                    {
                        // lecture du log
                        ArrayList v_AlertsList_O = new ArrayList();
                        StreamReader v_FileLog_O = null;
                        try
                        {
                            // The whole file is buffered first because the rewrite below truncates
                            // the same path.
                            v_FileLog_O = File.OpenText(v_Path_s);
                            string v_AlertDescriptor_s;
                            while ((v_AlertDescriptor_s = v_FileLog_O.ReadLine()) != null)
                            {
                                v_AlertsList_O.Add(v_AlertDescriptor_s);
                            }
                        }

                        catch
                        {

                        }
                        finally
                        {
                            if (v_FileLog_O != null)
                            {
                                v_FileLog_O.Close();
                                v_FileLog_O.Dispose();
                            }
                        }

                        // maj de l'alerte
                        StreamWriter v_FileLog_X = null;

                        try
                        {
                            if (_UpdateNACK_b == false)
                            {
                                // A StreamWriter without append truncates the file. In count mode
                                // no writer exists, so every WriteLine below is skipped and the
                                // file stays as it was.
                                v_FileLog_X = new StreamWriter(v_Path_s);
                            }

                            for (int v_Alert_i = 0; v_Alert_i < v_AlertsList_O.Count; v_Alert_i++)
                            {
                                string v_AlertDescriptor_s = (string)v_AlertsList_O[v_Alert_i];
                                ArrayList v_FieldValue_O;
                                try { v_FieldValue_O = ParseAlert(v_AlertDescriptor_s); }
                                catch (ArgumentOutOfRangeException)
                                {
                                    // a line that can't be split is written back as it is
                                    if (v_FileLog_X != null) v_FileLog_X.WriteLine(v_AlertDescriptor_s);
                                    continue;
                                }
                                string v_hostNameOrIpAddress_s = (string)v_FieldValue_O[2];
                                string v_Ack_s = (string)v_FieldValue_O[1];
                                for (int v_Host_i = 0; v_Host_i < _Hosts_O.Count; v_Host_i++)
                                {
                                    IHost v_Host_O = (IHost)_Hosts_O[v_Host_i];
                                    // Only lines still flagged N for a listed host are touched, so
                                    // running AckAlerts again doesn't decrement counters for lines
                                    // already flagged Y.
                                    if (v_Host_O.hostNameOrIpAddress == v_hostNameOrIpAddress_s && v_Ack_s == "N")
                                    {
                                        if (_UpdateNACK_b == true)
                                        {
                                            v_Host_O.IncrementNACKALert();
                                            break;
                                        }
                                        else
                                        {
                                            v_Host_O.DecrementNACKALert();
                                            // The line is rebuilt with its original time, host and
                                            // message and the flag Y; the host written back is the
                                            // trimmed value from ParseAlert.
                                            v_AlertDescriptor_s = FormatAlert((string)v_FieldValue_O[0], "Y", v_hostNameOrIpAddress_s, (string)v_FieldValue_O[3]);
                                            break;
                                        }
                                    }
                                }

                                // Every line, changed or not, is written back in its original
                                // order.
                                if (v_FileLog_X != null)
                                {
                                    v_FileLog_X.WriteLine(v_AlertDescriptor_s);
                                }
                            }
                        }

                        catch
                        {

                        }
                        finally
                        {
                            if (v_FileLog_X != null)
                            {
                                v_FileLog_X.Close();
                                v_FileLog_X.Dispose();
                            }
                        }
                    }
                    v_date_X = v_date_X.AddDays(1);
                }
                while (v_date_X.CompareTo(_EndDate) <= 0);
            }
        }

        /// <summary>
        /// Splits a line written by FormatAlert into four strings: time, ack flag, host and
        /// message. Example: T, N, hostA and disk full joined by tabs give those four values, with
        /// surrounding spaces trimmed from the host only. A line with too few tabs makes IndexOf
        /// return -1 and Substring throw ArgumentOutOfRangeException, which both callers catch to
        /// skip the line.
        /// </summary>
        private ArrayList ParseAlert(string _Alert)
        {
            int v_FieldStart_i = 0;
            int v_FieldEnd_i = _Alert.IndexOf("\t", v_FieldStart_i);
            string v_Date_s = _Alert.Substring(v_FieldStart_i, v_FieldEnd_i - v_FieldStart_i);
            v_FieldStart_i = v_FieldEnd_i + 1;
            v_FieldEnd_i = _Alert.IndexOf("\t", v_FieldStart_i);
            string v_Ack_s = _Alert.Substring(v_FieldStart_i, v_FieldEnd_i - v_FieldStart_i);
            v_FieldStart_i = v_FieldEnd_i + 1;
            v_FieldEnd_i = _Alert.IndexOf("\t", v_FieldStart_i + 1);
            string v_hostNameOrIpAddress_s = _Alert.Substring(v_FieldStart_i, v_FieldEnd_i - v_FieldStart_i);
            v_FieldEnd_i = v_FieldEnd_i + 1;
            // The message is the rest of the line, so any tabs inside it stay part of the message.
            string v_Msg_s = _Alert.Substring(v_FieldEnd_i, _Alert.Length - v_FieldEnd_i);
            ArrayList v_Result_O = new ArrayList();
            v_Result_O.Add(v_Date_s);
            v_Result_O.Add(v_Ack_s);
            v_Result_O.Add(v_hostNameOrIpAddress_s.Trim());
            v_Result_O.Add(v_Msg_s);
            return v_Result_O;
        }

        #endregion

    }
}
