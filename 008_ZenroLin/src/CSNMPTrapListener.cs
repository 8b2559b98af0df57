/*
 * Turns the base listener's callbacks into a queue that ProcessTrap drains later. Incoming traps
 * are queued, the latest receive error is kept, and decoding errors go straight to a log file.
 * ProcessTrap reports a pending error first. Otherwise it resolves each queued trap's source IP to
 * a host, lets the host update itself, stores the resulting alerts through the host manager and
 * returns one TRAP_INFO per matched host.
 */
using System.Net;
using System.IO;
using System.Collections;
using ZenroLin.Host;
using SNMPDll;

namespace ZenroLin
{
    internal class CSNMPTrapListener : CTrapListener
    {
        #region attributs internes

        IHostMgr m_XNetMng_O;
        CSNMPError m_TrapError_O;
        Queue   mSyncTrapQueue_O;

        #endregion

        #region Constructeur

        public CSNMPTrapListener(IHostMgr _XNetMng_O)
        {
            m_XNetMng_O = _XNetMng_O;
            m_TrapError_O = null;
            // Queue.Synchronized wraps the queue so that Enqueue in the notification callback and
            // Dequeue in ProcessTrap each run under the wrapper's lock.
            mSyncTrapQueue_O = Queue.Synchronized(new Queue());
        }

        #endregion

        protected override void NotifyNewTrap(CTrapData _TrapData_O)
        {
            mSyncTrapQueue_O.Enqueue(_TrapData_O);
        }

        protected override void NotifyTrapError(CSNMPError _TrapError_O)
        {
            // Only the most recent error is kept; a newer one overwrites one not yet reported.
            m_TrapError_O = _TrapError_O;
        }

        protected override void NotifyTrapDecodingError(string errorDescription)
        {
            // Each decoding error is appended as a line to Trap.error.log in the monitor's log
            // directory.
            CUtility.S_ToLogFile(Path.Combine(Repository.XNetMonitorLogsDirectory, "Trap.error.log"), errorDescription);
        }

        public TrapResult ProcessTrap(Hashtable _htParams, ArrayList _TrapInfo_O)
        {
            bool v_ExitLoop_b = false;
            TrapResult v_Result_O = TrapResult.NoTrapReceived;

            // fifo d'erreurs liees aux traps SNMP
            if (m_TrapError_O != null)
            {
                // A pending error is returned alone with TrapResult.Error, and the queued traps
                // stay for the next call.
                _TrapInfo_O.Add(m_TrapError_O);
                m_TrapError_O = null;
                return TrapResult.Error;
            }

            // depile les traps
            while (v_ExitLoop_b == false)
            {
                CTrapData v_TrapData_O = null;
                if (mSyncTrapQueue_O.Count > 0)
                {
                    v_TrapData_O = (CTrapData)mSyncTrapQueue_O.Dequeue();
                }
                else
                {
                    // On an empty queue v_TrapData_O stays null, so the body below does nothing
                    // and the loop ends.
                    v_ExitLoop_b = true;
                }
                
                IPAddress v_IPAdress_O = null;
                // Traps whose source text isn't a valid IP, or whose address matches no known
                // host, are dequeued and dropped.
                if (v_TrapData_O != null && IPAddress.TryParse(v_TrapData_O.IPAddress, out v_IPAdress_O) == true)
                {
                    IHost v_Host_O = m_XNetMng_O.GetHostByIPAddress(v_IPAdress_O);
                    if (v_Host_O != null)
                    {
                        ArrayList v_alerts_O = new ArrayList();
                        try
                        {
                            // An exception from the host's update is ignored, and any alerts it
                            // added before failing are still stored.
                            v_Host_O.Update(_htParams, v_alerts_O, v_TrapData_O);
                        }
                        catch
                        {

                        }
                        if (v_alerts_O.Count > 0)
                        {
                            m_XNetMng_O.UpdateDB(v_alerts_O, v_Host_O.hostNameOrIpAddress);
                        }
                        TRAP_INFO v_TrapInfo_X = new TRAP_INFO();
                        v_TrapInfo_X.Host_O = v_Host_O;
                        _TrapInfo_O.Add(v_TrapInfo_X);
                        // The result is TrapReceived if at least one trap matched a host, even
                        // when that trap raised no alert.
                        v_Result_O = TrapResult.TrapReceived;
                    }
                }
            }
            return v_Result_O;
        }
    }
}
