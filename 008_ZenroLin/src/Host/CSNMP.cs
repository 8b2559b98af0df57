/*
 * Wraps SNMP get, walk and set requests to one host through the SNMPDll agent, turns library
 * errors into SnmpErrorType values and keeps running timing statistics. Each request first gets an
 * address string from TryGetIpAddress. That method uses a literal address directly, else the
 * cached mIpAddress, else a ping-then-DNS lookup whose result it caches. UpdateIpAddress refreshes
 * the same cache. A get that times out switches the read community and retries once. The cached
 * address is read and written under lock(this), while the statistics and the retry flag are plain
 * instance fields.
 */
using Org.Snmp.Snmp_pp;
using SNMPDll;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZenroLin.Host
{
    //==============================================================================
    //	Public Structures
    //==============================================================================
    //******************************************************************************
    //
    // Structure: SNMP_STAT
    //
    // Description: Host SNMP Stats
    //	
    //******************************************************************************
    struct SNMP_STAT
    {
        /// <summary>
        /// Running average of request durations in milliseconds, updated incrementally by
        /// UpdateSnmpStat and truncated to int at each step.
        /// </summary>
        public int  MeanTime_i;
        /// <summary>
        /// Number of non-timeout requests counted so far; it is the divisor of the running mean.
        /// </summary>
        public int  Count_i;
        /// <summary>
        /// Shortest duration; 0 means no sample yet, so the next sample replaces it.
        /// </summary>
        public int  MinTime_i;
        public int  MaxTime_i;
        /// <summary>
        /// Timed-out requests are counted here only and never enter the duration figures.
        /// </summary>
        public int  NbTimeOut_i;

        /// <summary>
        /// Zeroes every field; the constructor calls it so the zero-minimum test in UpdateSnmpStat
        /// starts from the unset state.
        /// </summary>
        public void Reset ()
        {
            MeanTime_i = MinTime_i = MaxTime_i = Count_i = NbTimeOut_i = 0;
        }
    }

    //******************************************************************************
    //
    // Class: CSNMP
    //
    // Description: SNMP access to a host.
    //	
    //******************************************************************************
    public class CSNMP
    {
        //==============================================================================
        //	General member attributes
        //==============================================================================

        private IPAddress       mIpAddress = IPAddress.None;
        /// <summary>
        /// Kept exactly as configured; it names the log file and decides whether the host is a
        /// literal address or a name to resolve.
        /// </summary>
        private string          mHostNameOrAddress;
        /// <summary>
        /// Community actually sent on reads; ChangeReadCommunity swaps it between the given value
        /// and "public", so it can differ from mCommunityReadSet_s.
        /// </summary>
        private string          mCommunityRead_s;
        private string          mCommunityReadSet_s;    // the read community given: built-in or set through CommunityRead
        private string          mCommunityWrite_s;
        /// <summary>
        /// Timing statistics exposed through the MeanTime_i, MinTime_i, MaxTime_i and NbTimeOut_i
        /// getters.
        /// </summary>
        private SNMP_STAT       m_Stat_X;
        /// <summary>
        /// Set while SnmpGetRequest makes its single retry after a timeout, so the retry cannot
        /// retry again; it is cleared before the request returns.
        /// </summary>
        private bool            internalRetry;

        //==============================================================================
        //	Public Methods
        //==============================================================================

        public CSNMP (string hostNameOrAddress)
        {
            mHostNameOrAddress = hostNameOrAddress;

            // IPAddress.TryParse sets its out argument to null on failure, so a host name would
            // leave null here. IPAddress.None replaces it so that later Equals and ToString calls
            // have an object to work on.
            if (!IPAddress.TryParse(mHostNameOrAddress, out mIpAddress))
            {
                mIpAddress = IPAddress.None;
            }
            m_Stat_X.Reset();

            // Community for reading
            mCommunityRead_s            = "<SNMP_READ_COMMUNITY>";
            // Remembering the given community lets ChangeReadCommunity switch back to it after
            // trying "public".
            mCommunityReadSet_s         = mCommunityRead_s;
            
            // Public Community for writing
            mCommunityWrite_s           = "public";
        }

        //******************************************************************************
        //
        // Method: SnmpGetRequest ()
        //
        // Description: Encapsulate on SNMP get request
        //
        // Parameters: 
        //  -_Param_X: Get operation parameters
        //		
        // Return value: the get operation result
        //
        //******************************************************************************
        public SNMP_DATA SnmpGetRequest(SNMP_GET_PARAM _Param_X)
        {
            SNMP_DATA rc_X;
            rc_X.htResults = null;

            string ipAddress = string.Empty;

            // False means no address could be obtained: the text is not a literal, nothing is
            // cached, and the ping or DNS lookup failed. No request is sent and htResults stays
            // null.
            if (TryGetIpAddress(_Param_X.htPollParams, ref ipAddress) == false)
            {
                rc_X.ErrorStatus_X = new SNMP_ERROR_STATUS( SnmpErrorType.InvalidAddress, string.Format("Host name resolution for {0} failed", mHostNameOrAddress));
            }
            else
            {
                // The params table must hold this key as a boxed uint; a missing entry or any
                // other type throws on unboxing. The milliseconds value is passed to the agent as
                // an int.
                uint timeout = (uint)_Param_X.htPollParams[AppSettings.Key_SNMPPollingTimeOutInMilliSec_s];
                SNMPDll.SNMPAgent local_Agent_0 = new SNMPDll.SNMPAgent(ipAddress, mCommunityRead_s, mCommunityWrite_s, ((int)timeout));
                TimeSpan local_Elapsed_O;

                // One SNMPObject is built per requested OID; on the walk branch only the first OID
                // is logged.
                int length = _Param_X.pOIDs.GetLength(0);
                SNMPDll.SNMPObject[] pSNMPObjects = new SNMPDll.SNMPObject[length];

                for (int i = 0; i < length; i++)
                {
                    pSNMPObjects[i] = new SNMPDll.SNMPObject(_Param_X.pOIDs[i]);
                }

                // GetValues reads each listed OID, and every other operation value takes the walk
                // branch. Only the library call is timed, so agent construction and error
                // conversion do not count in the statistics.
                if (_Param_X.Operation_e == SnmpOperation.GetValues)
                {
                    DateTime local_Start_O = DateTime.Now;

                    // Get the requested values
                    rc_X.htResults = local_Agent_0.getValues(pSNMPObjects);

                    local_Elapsed_O = DateTime.Now.Subtract(local_Start_O);
                }
                else
                {
                    ToLogFile("SNMP Walk: " + _Param_X.pOIDs[0]);

                    DateTime local_Start_O = DateTime.Now;

                    // Get the requested values
                    rc_X.htResults = local_Agent_0.walk(pSNMPObjects);

                    local_Elapsed_O = DateTime.Now.Subtract(local_Start_O);
                }

                //Error
                SNMP_ERROR_STATUS local_SnmpError_X = ConvertSnmpError(local_Agent_0.GetLastError());

                // Example: the first attempt with the given community times out, so the flag is
                // set, the community becomes "public" and the whole request is repeated once.
                // Whatever the second attempt returns, including another timeout, is the result,
                // and the switched community stays in use for later requests.
                if (local_SnmpError_X.m_SnmpErrorType_e == SnmpErrorType.TimeOut && !internalRetry)
                {
                    internalRetry = true;

                    ChangeReadCommunity();
                    // The retry's own result is returned, so only the final attempt's elapsed time
                    // and error reach UpdateSnmpStat; the first timed-out attempt is not counted.
                    return SnmpGetRequest(_Param_X);
                }
                else
                {
                    rc_X.ErrorStatus_X = local_SnmpError_X;
                    this.UpdateSnmpStat(local_Elapsed_O, rc_X.ErrorStatus_X.m_SnmpErrorType_e );
                }
            }

            // Clears the flag so the next independent request may retry again; on the retry path
            // the inner call has already cleared it before the outer call returns.
            internalRetry = false;

            return rc_X;
        }

        //******************************************************************************
        //
        // Method: SnmpSetRequest ()
        //
        // Description: Ecapsulate on SNMP set request
        //
        // Parameters: 
        //  -_Param_X: Set operation parameters
        //		
        // Return value: the set operation result
        //
        //******************************************************************************
        public SNMP_DATA SnmpSetRequest(SNMP_SET_PARAM _Param_X)
        {
            SNMP_DATA rc_X;
            rc_X.htResults = null;

            string ipAddress = string.Empty;

            // Uses the same address lookup as SnmpGetRequest; on failure nothing is sent and
            // htResults stays null.
            if (TryGetIpAddress(_Param_X.htPollParams, ref ipAddress) == false)
            {
                rc_X.ErrorStatus_X = new SNMP_ERROR_STATUS(SnmpErrorType.InvalidAddress, string.Format("Host name resolution for {0} failed", mHostNameOrAddress));
            }
            else
            {
                uint timeout = (uint)_Param_X.htPollParams[AppSettings.Key_SNMPPollingTimeOutInMilliSec_s];
                SNMPDll.SNMPAgent           local_Agent_0 = new SNMPDll.SNMPAgent(ipAddress, mCommunityRead_s, mCommunityWrite_s, ((int)timeout));
            
                ToLogFile("SNMP Set: OID " + _Param_X.OIDs + ", Value " + _Param_X.Value_s);
                
                DateTime            local_Start_O   = DateTime.Now;

                // A set gets no retry on timeout and uses whichever read community the last get
                // left in place; its duration and error still feed the shared statistics.
                local_Agent_0.setValue(new SNMPDll.SNMPObject(_Param_X.OIDs), _Param_X.Type_e, _Param_X.Value_s);
                
                TimeSpan local_Elapsed_O = DateTime.Now.Subtract(local_Start_O);

                rc_X.ErrorStatus_X = ConvertSnmpError(local_Agent_0.GetLastError());
                this.UpdateSnmpStat(local_Elapsed_O, rc_X.ErrorStatus_X.m_SnmpErrorType_e );
            }

            return rc_X;
        }

        //******************************************************************************
        //
        // Method: ToLogFile ()
        //
        // Description: Trace a debug message to the log file
        //
        // Parameters:
        //  -_Data_s: message to log
        //		
        // Return value: -
        //
        //******************************************************************************
        public void ToLogFile(string _Data_s)
        {
            // Nothing is written unless logging is enabled; each host then logs to its own file,
            // named from the configured name or address plus ".log".
            if (CUtility.LogsEnabled_b)
            {
                CUtility.S_ToLogFile(System.IO.Path.Combine(Repository.SNMPLogsDirectory, mHostNameOrAddress + ".log"), _Data_s);
            }
        }

        //******************************************************************************
        //
        // Method: get MeanTime_i
        //
        // Description: Get mean time (msec) of snmp request
        //
        // Parameters: -
        //
        // Return value: Mean time
        //
        //******************************************************************************
        public int MeanTime_i
        {
            get
            {
                // Milliseconds, averaged over non-timeout requests only.
                return m_Stat_X.MeanTime_i;
            }
        }

        //******************************************************************************
        //
        // Method: get MinTime_i
        //
        // Description: Get min time (msec) of snmp request
        //
        // Parameters: -
        //
        // Return value: Min time
        //
        //******************************************************************************
        public int MinTime_i
        {
            get
            {
                return m_Stat_X.MinTime_i;
            }
        }

        //******************************************************************************
        //
        // Method: get MaxTime_i
        //
        // Description: Get max time (msec) of snmp request
        //
        // Parameters: -
        //
        // Return value: Max time
        //
        //******************************************************************************
        public int MaxTime_i
        {
            get
            {
                return m_Stat_X.MaxTime_i;
            }
        }

        //******************************************************************************
        //
        // Method: get NbTimeOut_i
        //
        // Description: Get number of times out
        //
        // Parameters: -
        //
        // Return value: Number of times out
        //
        //******************************************************************************
        public int NbTimeOut_i
        {
            get
            {
                // Counts timed-out requests since construction; the statistics are reset nowhere
                // else in this class.
                return m_Stat_X.NbTimeOut_i;
            }
        }

        //==============================================================================
        //	Private Methods
        //==============================================================================

        //******************************************************************************
        //
        // Method: ConvertSnmpError ()
        //
        // Description: Convert SNMPDll snmp error in this module snmp error
        //
        // Parameters:
        //  -_Error_O: SNMPDll snmp error
        //		
        // Return value: this module snmp error
        //
        //******************************************************************************
        private SNMP_ERROR_STATUS ConvertSnmpError(CSNMPError _Error_O)
        {
            SNMP_ERROR_STATUS rc_X;

            // A null error from the agent means the last operation succeeded, which gives NoError
            // and an empty description.
            if (_Error_O == null)
            {
                rc_X.m_SnmpErrorType_e  = SnmpErrorType.NoError;
                rc_X.m_SnmpErrorDescription = string.Empty;
            }
            else
            {
                rc_X.m_SnmpErrorDescription = _Error_O.ErrorDescription_s;
                // Other is the fallback: only the status values matched below narrow it, so
                // ErrorType.None and unmatched codes stay Other.
                rc_X.m_SnmpErrorType_e      = SnmpErrorType.Other;

                string debugInfo = @"";

                switch (_Error_O.ExceptionType_e)
                {
                case ErrorType.SnmpClassException:
                        debugInfo = _Error_O.SnmpClassStatus.ToString();

                        // The library status is compared as an int: -21 becomes PortInUse, -5
                        // becomes TimeOut and -18 becomes InvalidAddress. SnmpGetRequest relies on
                        // the TimeOut result to trigger its retry.
                        if ((int)_Error_O.SnmpClassStatus == -21)
                        {
                            rc_X.m_SnmpErrorType_e = SnmpErrorType.PortInUse;
                        }
                        else if ((int)_Error_O.SnmpClassStatus == -5)
                        {
                            rc_X.m_SnmpErrorType_e = SnmpErrorType.TimeOut;
                        }
                        else if((int)_Error_O.SnmpClassStatus == -18 )
                        {
                            rc_X.m_SnmpErrorType_e = SnmpErrorType.InvalidAddress;
                        }
                        break;

                    case ErrorType.SnmpPdpErrorException:
                        debugInfo = _Error_O.SnmpErrorStatus.ToString();

                        // NO_SUCH_NAME is the only protocol error turned into InvalidOID. The
                        // host-type detection in CHostBase reads InvalidOID as the product MIB
                        // being unsupported.
                        if (_Error_O.SnmpErrorStatus == SnmpError.NO_SUCH_NAME )
                        {
                            rc_X.m_SnmpErrorType_e = SnmpErrorType.InvalidOID;
                        }
                        
                        break;

                    case ErrorType.None:
                        break;
                }

                // Every non-null error is logged with its exception type and the raw status text;
                // for ErrorType.None that text stays empty.
                ToLogFile("SNMP ERROR: " + _Error_O.ExceptionType_e + "\t" + debugInfo);
            }

            return rc_X;
        }

        //******************************************************************************
        //
        // Method: UpdateSnmpStat ()
        //
        // Description: Update host snmp stats
        //
        // Parameters: 
        //  -_ElapsedTime_O: snmp request elapsed time
        //  -_SnmpErrorType_e: Type of snmp error encountered
        //		
        // Return value: 
        //  -
        //******************************************************************************
        private void UpdateSnmpStat(TimeSpan _ElapsedTime_O, SnmpErrorType _SnmpErrorType_e)
        {
            // Timeouts only increase the counter, so a timed-out request does not distort the min,
            // max or mean.
            if (_SnmpErrorType_e == SnmpErrorType.TimeOut)
            {
                m_Stat_X.NbTimeOut_i++;
            }
            else
            {
                // TotalMilliseconds covers the whole duration, so a 1.2 s request counts as 1200
                // ms.
                int ElapsedMs_i = (int)_ElapsedTime_O.TotalMilliseconds;
                if (ElapsedMs_i > m_Stat_X.MaxTime_i)
                {
                    m_Stat_X.MaxTime_i = ElapsedMs_i;
                }

                // Zero stands for "no minimum yet", so the first counted sample always sets it.
                if (m_Stat_X.MinTime_i == 0)
                {
                    m_Stat_X.MinTime_i = ElapsedMs_i;
                }
                else if (ElapsedMs_i < m_Stat_X.MinTime_i)
                {
                    m_Stat_X.MinTime_i = ElapsedMs_i;
                }

                m_Stat_X.Count_i++;

                // Incremental mean: mean += (sample - mean) / count. Example: with a mean of 100
                // after 3 samples, a 140 ms sample makes count 4, the difference 40, the step 10
                // and the mean 110. The step is truncated toward zero, so a difference of 3 over
                // count 4 adds nothing.
                double notInRange = (double)ElapsedMs_i - (double)m_Stat_X.MeanTime_i;
                m_Stat_X.MeanTime_i += (int)(notInRange / (double)m_Stat_X.Count_i);
            }
        }

        //******************************************************************************
        //
        // Method: S_ConvertOID ()
        //
        // Description: Convert OID into SNMPDll format
        //
        // Parameters:
        //  -pOID_U32: Pointer on OID
        //  -_OIDType_e: O OID type
        //  -_ColumnIndex_U32: Column index for tabular OID type only
        //		
        // Return value: -
        //******************************************************************************
        public static string S_ConvertOID(uint[] pOID_U32, OIDType _OIDType_e, uint _ColumnIndex_U32)
        {
            String OID_s = "";

            foreach (uint OID_part_U32 in pOID_U32)
            {
                OID_s += OID_part_U32 + ".";		// Concat OID and Column index if required
            }

            if (_OIDType_e == OIDType.Scalar)
            {
                OID_s += "0";	// Add last 0 id OID is a value OID
            }
            else if (_OIDType_e == OIDType.Column)
            {
                OID_s += (_ColumnIndex_U32);
            }
            return OID_s;
        }

        //******************************************************************************
        //
        // Method: S_ConvertSnmpResult ()
        //
        // Description: Convert SNMPDll result in this module result
        //
        // Parameters:
        //  -_htResult: SNMPDll results
        //		
        // Return value: this module snmp results
        //
        //******************************************************************************
        public static List<SNMP_RESULT> S_ConvertSnmpResult(Hashtable _htResult)
        {
            List<SNMP_RESULT> rc_O = new List<SNMP_RESULT>();

            // The library's table is keyed by consecutive ints from 1, each entry a Hashtable with
            // "oid" and "value". The loop stops at the first missing key, so an empty table gives
            // an empty list. CHostBase.Update reads trap data in the same layout.
            for (int i = 1; _htResult.Contains(i); i++)
            {
                SNMP_RESULT result_X;

                result_X.OIDs = (string)((Hashtable)_htResult[i])["oid"];
                CSnmpData local_CSnmpData_O = (CSnmpData)((Hashtable)_htResult[i])["value"];

                // The value's text passes through CUtility.S_strCheck before it is stored.
                result_X.Value_s = CUtility.S_strCheck(local_CSnmpData_O.ToString());

                rc_O.Add( result_X );
            }

            return rc_O;
        }

        //==============================================================================
        //	Public Accessors
        //==============================================================================
        //******************************************************************************
        //
        // Method: HostNameOrIpAddress
        //
        // Description: Get host name or ip address
        //
        // Parameters: -
        //
        // Return value: Host name or ip address
        //
        //******************************************************************************
        public string hostNameOrIpAddress
        {
            get
            {
                return mHostNameOrAddress;
            }
        }

        //******************************************************************************
        //
        // Method: GetIpAddress
        //
        // Description: Get host Ip Address
        //
        // Parameters: -
        //
        // Return value: Ip Address
        //
        //******************************************************************************
        public IPAddress GetIpAddress()
        {
            IPAddress iPAddress;
            lock (this)
            {
                // Reads the cached address under the same lock that TryGetIpAddress and
                // UpdateIpAddress use when writing it, and returns an IPAddress parsed from its
                // text. While nothing is resolved, this value still compares Equal to
                // IPAddress.None, which is what CUnknownHost tests.
                IPAddress.TryParse(mIpAddress.ToString(), out iPAddress);
            }
            return iPAddress;
        }

        //******************************************************************************
        //
        // Method: HostDefinedByHostName
        //
        // Description: Host is defined by its host name and not by its ip addreess
        //
        // Parameters: -
        //
        // Return value: true if the host is defined by its host name otherwise false
        //
        //******************************************************************************
        public bool HostDefinedByHostName()
        {
            IPAddress ipAddress = null;
            // True whenever the configured text is not an IP literal; CHostBase.Update uses this
            // to keep pinging and re-resolving named hosts even on minor updates.
            return (IPAddress.TryParse(mHostNameOrAddress, out ipAddress) == false);
        }

        //******************************************************************************
        //
        // Method: UpdateIpAddress
        //
        // Description: Ip address resolution for host by its name
        //
        // Parameters: -
        //
        // Return value: -
        //
        //******************************************************************************
        public bool UpdateIpAddress()
        {
            bool rc_B = false;

            // A literal address needs no resolution and always counts as success.
            if (HostDefinedByHostName() == false)
            {
                rc_B = true;
            }
            else
            {
                IPAddress ipAddress = IPAddress.None;
                // On failure ipAddress stays IPAddress.None and is stored below, which empties the
                // cache so the next TryGetIpAddress resolves the name again.
                rc_B = ResolveIpAddressFromHostName(mHostNameOrAddress, ref ipAddress);

                // Display only if changed
                string ipString = string.Empty;

                // The swap happens under the lock and captures the text to log, so the log call
                // itself runs outside the lock.
                lock (this)
                {
                    if (mIpAddress != ipAddress)
                    {
                        mIpAddress = ipAddress;
                        ipString = mIpAddress.ToString();
                    }
                }

                // ipString is set only when the stored reference changed, so an unchanged cache
                // writes no log line.
                if (!string.IsNullOrEmpty(ipString))
                {
                    if (rc_B) ToLogFile(string.Format("IP address resolution succedeed: {0} => {1}", mHostNameOrAddress, ipString));
                    else      ToLogFile(string.Format("IP address resolution failed: {0} => {1}", mHostNameOrAddress, ipString));
                }
            }

            return rc_B;
        }

        /// <summary>
        /// htPollParams is used only for the ping timeout when a name must be resolved. On failure
        /// the output text stays empty and the method returns false.
        /// </summary>
        private bool TryGetIpAddress(Hashtable htPollParams, ref string IpAddressAsString)
        {
            IpAddressAsString = string.Empty;
            IPAddress ipAddress = IPAddress.None;

            if (IPAddress.TryParse(mHostNameOrAddress, out ipAddress))
            {
                IpAddressAsString = ipAddress.ToString();
            }
            else 
            {
                lock (this)
                {
                    // Read under the lock because UpdateIpAddress may replace the cached address
                    // from another call.
                    if (mIpAddress.Equals(IPAddress.None) == false) IpAddressAsString = mIpAddress.ToString();
                }

                if (string.IsNullOrEmpty(IpAddressAsString))
                {
                    // Attempt to resolve host name
                    if(ResolveIpAddress(htPollParams, mHostNameOrAddress, ref ipAddress))
                    {
                        lock(this)
                        {
                            this.mIpAddress = ipAddress;
                            IpAddressAsString = this.mIpAddress.ToString();
                        }

                        ToLogFile(string.Format("IP address resolution succedeed: {0} => {1}", mHostNameOrAddress, IpAddressAsString));
                    }
                }
            }

            return string.IsNullOrEmpty(IpAddressAsString) == false;
        }

        private static bool ResolveIpAddress(Hashtable htPollParams, string hostName, ref IPAddress ipAddress)
        {
            bool rc_B = false;

            // The name must answer an ICMP ping within the configured timeout before DNS is
            // consulted, so a host that drops pings cannot be resolved on this path.
            // UpdateIpAddress goes straight to DNS instead.
            if (CUtility.S_ICMPPing(hostName, (uint)htPollParams[AppSettings.Key_ICMPPollingTimeOutInMilliSec_s]) == IPStatus.Success)
            {
                if (ResolveIpAddressFromHostName(hostName, ref ipAddress))
                {
                    rc_B = true;
                }
            }

            return rc_B;
        }

        /// <summary>
        /// Any exception from the DNS lookup is swallowed and reported as false, leaving iPaddress
        /// unchanged.
        /// </summary>
        private static bool ResolveIpAddressFromHostName(string hostName, ref IPAddress iPaddress)
        {
            bool rc_B = false;

            try
            {
                // Resolve host name IP address
                IPHostEntry hostEntry = Dns.GetHostEntry(hostName);

                if (hostEntry != null)
                {
                    // Find IMPv4 from resolved hosts
                    foreach (IPAddress ipAdress in hostEntry.AddressList)
                    {
                        // Only IPv4 is accepted: the first InterNetwork entry wins, and a name
                        // with only IPv6 addresses fails.
                        if (ipAdress.AddressFamily == AddressFamily.InterNetwork)
                        {
                            iPaddress = ipAdress;
                            rc_B = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception) { }

            return rc_B;
        }

        private void ChangeReadCommunity()
        {
            // The read community given and "public" switch back and forth, so each retry tries the
            // one not just used, and that choice stays for later requests.
            if (mCommunityRead_s == "public") mCommunityRead_s = mCommunityReadSet_s;
            else                              mCommunityRead_s = "public";
        }

        //==============================================================================
        //	Common Accessors
        //==============================================================================
        //******************************************************************************
        //
        // Method: CommunityWrite (set only)
        //
        // Description: Set host snmp write community
        //
        // Parameters:
        //  -value: write community value
        //		
        // Return value: -
        //
        //******************************************************************************
        public string CommunityWrite
        {
            set
            {
                // This is the write community passed to every agent built for get and set
                // requests.
                mCommunityWrite_s = value;
            }
        }

        //******************************************************************************
        //
        // Method: CommunityRead (set only)
        //
        // Description: Set host snmp read community
        //
        // Parameters:
        //  -value: read community value
        //		
        // Return value: -
        //
        //******************************************************************************
        public string CommunityRead
        {
            set
            {
                // Setting the read community also replaces the fallback value. A community
                // switched to "public" by a retry is overwritten, and later switches alternate
                // with the new value.
                mCommunityRead_s = mCommunityReadSet_s = value;
            }
        }
    }
}
