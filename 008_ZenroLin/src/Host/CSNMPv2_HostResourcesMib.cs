/*
 * Polls one device over SNMP through the base class's CSNMP session and caches system identity,
 * interface, IPv4 address, host storage, processor load and running-process data in fields that
 * read-only properties expose. Each public update method builds an OID list or a walk request,
 * sends it through m_Snmp_O or GetValues, and passes the numbered result table to Update, which
 * routes every row by OID prefix into the matching field. Interface, IP and storage detail rows
 * are stored only into entries that the index, address or type column created first, so those
 * columns must be walked before the others. Processor load, process and sysOR lists are cleared
 * before their refills; the three hashtables are only added to or overwritten here, so entries
 * from earlier polls stay in them.
 */
using SNMPDll;
using System;
using System.Collections;

namespace ZenroLin.Host
{
    /// <summary>
    /// Converage the system information parsing
    /// </summary>
    internal class CSNMPv2_HostResourcesMib : CMib
    {
        private string m_SysObjectID_s;
        private string m_SysName_s;
        private string m_SysContact_s;
        private string m_SysDescr_s;
        private string m_SysUpTime_s;
        /// <summary>
        /// Holds sysORTable values in the order Update meets them; only UpdateSysORIDs clears it,
        /// so other polls that return sysOR rows would append to it.
        /// </summary>
        private ArrayList m_SysORIDs_O;
        /// <summary>
        /// Decoded hrSystemDate text; it stays empty until a status poll returns that OID.
        /// </summary>
        private string mDateAndTime_s;
        /// <summary>
        /// Interface entries (IF_ENTRY) keyed by the uint ifIndex value; detail columns only update
        /// keys already present.
        /// </summary>
        private Hashtable mIf_O;
        /// <summary>
        /// IP address entries (IP_ADDR_ENTRY) keyed by the address string taken from the
        /// ipAdEntAddr value.
        /// </summary>
        private Hashtable mIpAddr_O;
        /// <summary>
        /// Storage entries (STORAGE_ENTRY) keyed by the number that CUtility.S_GetLastNumberFromOID
        /// returns for each hrStorageType row.
        /// </summary>
        private Hashtable mStorageTable_O;
        /// <summary>
        /// Processor loads as uint in walk order; a value's position in the list is the only link
        /// to the processor it describes.
        /// </summary>
        private ArrayList mProcessorLoadTable_O;
        private ArrayList mProcessList_O;

        /// <summary>
        /// Creates a Array list with all SNMPv2 OIDs which should be polled for detection
        /// </summary>
        /// <param name="_Detect_b">set to true when detection is performed</param>
        /// <returns></returns>
        private ArrayList GetOIDs(bool _Detect_b)
        {
            // Detection asks for four identity OIDs plus uptime and system time, six in all; a
            // status poll (false) asks only for the last two.
            ArrayList pOIDs = new ArrayList();

            if (_Detect_b == true)
            {
                pOIDs.Add(S_OIDSysObjectID);
                pOIDs.Add(S_OIDSysdescr);
                pOIDs.Add(S_OIDSysContact);
                pOIDs.Add(S_OIDSysName);
            }

            pOIDs.Add(S_OIDSysUpTime);
            pOIDs.Add(S_OIDhrSystemTime);
            return pOIDs;
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="_Snmp_O">uses this pointer for SNMP functions</param>
        public CSNMPv2_HostResourcesMib(CSNMP _Snmp_O) : base(_Snmp_O)
        {
            // Every string starts empty and every collection starts empty, so the properties have
            // values before the first poll.
            m_SysObjectID_s = string.Empty;
            m_SysName_s = string.Empty;
            m_SysContact_s = string.Empty;
            m_SysDescr_s = string.Empty;
            m_SysUpTime_s = string.Empty;

            m_SysORIDs_O = new ArrayList();

            mDateAndTime_s = string.Empty;
            mIf_O = new Hashtable();
            mIpAddr_O = new Hashtable();
            mStorageTable_O = new Hashtable();
            mProcessList_O = new ArrayList();
            mProcessorLoadTable_O = new ArrayList();
        }

        /// <summary>
        /// Auto detection function for standard SNMPv2 OIDs
        /// </summary>
        /// <param name="_htParams"> SNMP Setting parameter like IP address, V1, V2C, V3 ...</param>
        /// <returns> SnmpErrorType::NoError after success </returns>
        public SnmpErrorType UpdateDetectionObjects(Hashtable _htParams)
        {
            m_Snmp_O.ToLogFile("SNMPv2MIB: UpdateDetectionObjects");
            return GetValues(_htParams, GetOIDs(true));
        }

        /// <summary>
        /// Updates the Rescource Provides by SNMP session;
        /// </summary>
        /// <param name="_htParams">needed to setup SNMP Session</param>
        /// <returns></returns>
        public SnmpErrorType UpdateSysORIDs(Hashtable _htParams)
        {
            // Walks the sysORID column as a single request.
            SNMP_GET_PARAM snmp_get_param;
            snmp_get_param.htPollParams = _htParams;
            snmp_get_param.Operation_e = SnmpOperation.Walk;
            snmp_get_param.pOIDs = new string[] { S_OIDSysORID };

            SNMP_DATA snmp_data = m_Snmp_O.SnmpGetRequest(snmp_get_param);

            // The list is cleared only after a successful walk, so a failed request leaves the
            // previous sysOR list readable.
            if (snmp_data.ErrorStatus_X.m_SnmpErrorType_e == SnmpErrorType.NoError)
            {
                m_SysORIDs_O.Clear();
                Update(snmp_data.htResults);
            }

            return snmp_data.ErrorStatus_X.m_SnmpErrorType_e;
        }

        /// <summary>
        /// Triggers polling of all OIDs need to get status information of the hardware
        /// </summary>
        /// <param name="_htParams">needed to setup SNMP Session</param>
        /// <returns></returns>
        public SnmpErrorType UpdateStatusObjects(Hashtable _htParams)
        {
            m_Snmp_O.ToLogFile("SNMPv2MIB: UpdateStatusObjects");
            return GetValues(_htParams, GetOIDs(false));
        }

        /// <summary>
        /// Polls the interfaces index and ethernet of the xserver device
        /// </summary>
        /// <param name="_htParams">needed to setup SNMP Session</param>
        /// <returns></returns>
        internal SnmpErrorType UpdateXServerStatus(Hashtable _htParams)
        {
            // underscore include the interface number;
            ArrayList OIDs = new ArrayList();

            // The column prefixes end with a dot, so appending "2" gives the instance OID for
            // interface 2; for example S_OIDIfIndex + "2" is "1.3.6.1.2.1.2.2.1.1.2". Update
            // stores the physical address only into an entry that already exists, and the ifIndex
            // row creates that entry.
            OIDs.Add(S_OIDIfIndex + "2");
            OIDs.Add(S_OIDIfPhysAddress + "2");

            return GetValues(_htParams, OIDs);
        }

        /// <summary>
        /// Generic walk function poll the data from SNMP Device
        /// </summary>
        /// <param name="_htParams">needed to setup SNMP Session</param>
        /// <param name="_UpdateProcess_b">if set true, the processes are checked</param>
        /// <returns></returns>
        public SnmpErrorType UpdateHostStatus(Hashtable _htParams, Boolean _UpdateProcess_b)
        {
            // Use IntefaceTable for interface related objects
            SNMP_GET_PARAM snmp_get_param;
            // A single parameter struct is reused for five walks; only pOIDs changes between them.
            snmp_get_param.htPollParams = _htParams;
            snmp_get_param.Operation_e = SnmpOperation.Walk;
            snmp_get_param.pOIDs = new string[9];
            // ifIndex comes first because Update creates interface entries only from ifIndex rows
            // and drops detail columns for unknown indexes.
            snmp_get_param.pOIDs[0] = S_OIDIfIndex;
            snmp_get_param.pOIDs[1] = S_OIDIfDescr;
            snmp_get_param.pOIDs[2] = S_OIDIfType;
            snmp_get_param.pOIDs[3] = S_OIDIfMtu;
            snmp_get_param.pOIDs[4] = S_OIDIfSpeed;
            snmp_get_param.pOIDs[5] = S_OIDIfPhysAddress;
            snmp_get_param.pOIDs[6] = S_OIDIfOperStatus;
            snmp_get_param.pOIDs[7] = S_OIDIfInOctets;
            snmp_get_param.pOIDs[8] = S_OIDIfOutOctets;

            SNMP_DATA snmp_data = m_Snmp_O.SnmpGetRequest(snmp_get_param);
            // Each stage returns at its first failure. Tables filled by earlier stages keep their
            // new data, and later stages are not polled.
            if (snmp_data.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return snmp_data.ErrorStatus_X.m_SnmpErrorType_e;
            }

            Update(snmp_data.htResults);

            // Use ipAddrTable for IP address related objects
            snmp_get_param.pOIDs = new string[3];
            // ipAdEntAddr comes first because its rows create the address-keyed entries that the
            // ifIndex and netmask rows then fill.
            snmp_get_param.pOIDs[0] = S_OIDIpAdEntAddr;
            snmp_get_param.pOIDs[1] = S_OIDIpAdEntIfIndex;
            snmp_get_param.pOIDs[2] = S_OIDIpAdEntNetMask;

            snmp_data = m_Snmp_O.SnmpGetRequest(snmp_get_param);
            if (snmp_data.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return snmp_data.ErrorStatus_X.m_SnmpErrorType_e;
            }
            Update(snmp_data.htResults);

            // Device information
            snmp_get_param.pOIDs = new string[1];
            snmp_get_param.pOIDs[0] = S_OIDhrProcessorLoad;
            snmp_data = m_Snmp_O.SnmpGetRequest(snmp_get_param);
            if (snmp_data.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return snmp_data.ErrorStatus_X.m_SnmpErrorType_e;
            }
            // Update appends load values, so without this Clear a second poll would double the
            // list and shift CPU positions.
            mProcessorLoadTable_O.Clear(); // prevent mal function we clear list before the load ID parser runs
            Update(snmp_data.htResults);

            // Storage information
            snmp_get_param.pOIDs = new string[5];
            // hrStorageType comes first because it creates or refreshes the storage entry that the
            // other four columns update.
            snmp_get_param.pOIDs[0] = S_OIDhrStorageType;
            snmp_get_param.pOIDs[1] = S_OIDhrStorageDescr;
            snmp_get_param.pOIDs[2] = S_OIDhrStorageAllocUnits;
            snmp_get_param.pOIDs[3] = S_OIDhrStorageSize;
            snmp_get_param.pOIDs[4] = S_OIDhrStorageUsed;

            snmp_data = m_Snmp_O.SnmpGetRequest(snmp_get_param);
            if (snmp_data.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
            {
                return snmp_data.ErrorStatus_X.m_SnmpErrorType_e;
            }
            Update(snmp_data.htResults);

            // Process information
            if (_UpdateProcess_b == true)
            {
                // The process walk runs only on request; when it is skipped, the previous process
                // list stays unchanged.
                snmp_get_param.pOIDs = new string[1];
                snmp_get_param.pOIDs[0] = S_OIDhrSWRunName;
                snmp_data = m_Snmp_O.SnmpGetRequest(snmp_get_param);
                if (snmp_data.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError)
                {
                    return snmp_data.ErrorStatus_X.m_SnmpErrorType_e;
                }
                // The list is cleared only after a successful walk, so a failed walk keeps the old
                // names.
                mProcessList_O.Clear();
                Update(snmp_data.htResults);

            }

            // Reached only when every requested walk reported NoError.
            return SnmpErrorType.NoError;
        }

        #region Data Parser

        /// <summary>
        /// Updates the object with the polled data from snmp mib_2 tables
        /// </summary>
        /// <param name="_htPollResults_O">The result table from CSNMP Class</param>
        public override void Update(Hashtable _htPollResults_O)
        {
            // Result rows are keyed by consecutive ints starting at 1, and each row is a Hashtable
            // holding "value" (CSnmpData) and "oid". The loop stops at the first missing key, so a
            // gap in the numbering drops every later row.
            int i = 1;

            // The oids are in ascending order in hashtable
            // It is assumed that when the it can reach the last value, there is
            // no any entry in the hash table at that iteration position
            while (_htPollResults_O.Contains(i))
            {
                CSnmpData data = (CSnmpData)((Hashtable)_htPollResults_O[i])["value"];
                string str_value = data.ToString();
                string oid = (string)((Hashtable)_htPollResults_O[i])["oid"];
                // Routing is by string prefix. The roots end in a dot so that, for example,
                // "1.3.6.1.2.1.25.1.2.0" does not match the interfaces root "1.3.6.1.2.1.2."
                // because "5" follows the "2" instead of a dot.
                if (oid.StartsWith(S_OIDSystemRoot))
                {
                    // System scalars are matched exactly, including the ".0" instance suffix;
                    // identity strings pass through CUtility.S_strCheck, while uptime is kept as
                    // raw text.
                    if (oid.Equals(S_OIDSysObjectID))
                    {
                        m_SysObjectID_s = CUtility.S_strCheck(str_value);
                    }
                    else if (oid.Equals(S_OIDSysdescr))
                    {
                        m_SysDescr_s = CUtility.S_strCheck(str_value);
                    }
                    else if (oid.Equals(S_OIDSysName))
                    {
                        m_SysName_s = CUtility.S_strCheck(str_value);
                    }
                    else if (oid.Equals(S_OIDSysContact))
                    {
                        m_SysContact_s = CUtility.S_strCheck(str_value);
                    }
                    else if (oid.Equals(S_OIDSysUpTime))
                    {
                        m_SysUpTime_s = str_value;
                    }
                    else if (oid.StartsWith(S_OIDSysORID))
                    {
                        m_SysORIDs_O.Add(str_value);
                    }
                }
                else if (oid.StartsWith(S_OIDInterfacesRoot))
                {
                    // The trailing dot in each column prefix keeps "…2.1.1." (ifIndex) from
                    // matching ifInOctets "…2.1.10." or ifOutOctets "…2.1.16.", so the order of
                    // these checks does not decide the match.
                    if (oid.StartsWith(S_OIDIfIndex))
                    {
                        // The row's value, not its OID, is the key; UInt32.Parse throws
                        // FormatException on non-numeric text, which ends the whole Update call.
                        uint index = UInt32.Parse(str_value);

                        IF_ENTRY entry;
                    entry.IfIndex_U32 = index;
                        entry.Descr_s = string.Empty;
                        entry.Type_e = IfType.other;
                        entry.Mtu_U32 = 0;
                        entry.Speed_U32 = 0;
                        entry.PhysAddress_s = string.Empty;
                        entry.OperStatus_e = IfOperStatus.Unknown;
                        entry.InOctets_U32 = 0;
                        entry.OutOctest_U32 = 0;

                        // A known index keeps its existing entry with all detail fields, so an
                        // index walk never resets data that was already polled; new indexes start
                        // from the defaults above.
                        if (mIf_O.Contains(index))
                        {
                            entry = ((IF_ENTRY)mIf_O[index]);
                        }

                        mIf_O[index] = entry;
                    }
                    else if (oid.StartsWith(S_OIDIfDescr))
                    {
                        // The index comes from the OID through CUtility; a row whose index was not
                        // created by an ifIndex row is silently ignored.
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            entry.Descr_s = CUtility.S_strCheck(str_value);
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfType))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            // The numeric type is cast straight to IfType, so a value with no
                            // named member is still stored as that number.
                            entry.Type_e = (IfType)UInt32.Parse(str_value);
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfMtu))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);
                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            entry.Mtu_U32 = UInt32.Parse(str_value);
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfSpeed))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            entry.Speed_U32 = UInt32.Parse(str_value);
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfPhysAddress))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            // The physical address is decoded from the raw bytes, not from the
                            // ToString text used for the other columns.
                            entry.PhysAddress_s = CUtility.S_DecodePhysAddress(data.Bytes());
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfOperStatus))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            // Like the type, the status number is cast to IfOperStatus without a
                            // range check.
                            entry.OperStatus_e = (IfOperStatus)UInt32.Parse(str_value);
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfInOctets))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            entry.InOctets_U32 = UInt32.Parse(str_value);
                            mIf_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIfOutOctets))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        if (mIf_O.Contains(index))
                        {
                            IF_ENTRY entry = ((IF_ENTRY)mIf_O[index]);
                            entry.OutOctest_U32 = UInt32.Parse(str_value);
                            mIf_O[index] = entry;
                        }
                    }

                }
                else if (oid.StartsWith(S_OIDIIpRoot))
                {
                    if (oid.StartsWith(S_OIDIpAdEntAddr))
                    {
                        // The address is part of the oid
                        IP_ADDR_ENTRY entry;
                        // The address value itself becomes the key; the interface index and
                        // netmask start empty until their own rows arrive.
                        entry.IpAddr_s = str_value;
                        entry.IfIndex_U32 = 0;
                        entry.IpNetMask_s = string.Empty;

                        mIpAddr_O[str_value] = entry;
                    }
                    else if (oid.StartsWith(S_OIDIpAdEntIfIndex))
                    {
                        // The key comes from the OID through CUtility and must equal the
                        // ipAdEntAddr value text, or the row is dropped.
                        string address = CUtility.S_GetIpAddessIndexFromOID(oid);

                        if (mIpAddr_O.Contains(address))
                        {
                            IP_ADDR_ENTRY entry = (IP_ADDR_ENTRY)mIpAddr_O[address];
                            entry.IfIndex_U32 = UInt32.Parse(str_value);
                            mIpAddr_O[address] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDIpAdEntNetMask))
                    {

                        string address = CUtility.S_GetIpAddessIndexFromOID(oid);

                        if (mIpAddr_O.Contains(address))
                        {
                            IP_ADDR_ENTRY entry = (IP_ADDR_ENTRY)mIpAddr_O[address];
                            // The netmask is stored as checked text from the value.
                            entry.IpNetMask_s = CUtility.S_strCheck(str_value);
                            mIpAddr_O[address] = entry;
                        }
                    }
                }
                else if (oid.StartsWith(S_OIDhrSystemRoot))
                {
                    // Only the exact hrSystemDate instance is used; other hrSystem rows are
                    // skipped. Its bytes are decoded by CUtility.DecodeDateAndTime.
                    if (oid.Equals(S_OIDhrSystemTime))
                    {
                        mDateAndTime_s = CUtility.DecodeDateAndTime(data.Bytes());
                    }
                }
                else if (oid.StartsWith(S_OIDhrStorageRoot))
                {

                    if (oid.StartsWith(S_OIDhrStorageType))
                    {
                        // on hrStorage tables we have to use this method
                        // because of board windows use different table entries
                        uint index = CUtility.S_GetLastNumberFromOID(oid);

                        STORAGE_ENTRY entry;
                    entry.StrIndex = index;
                        entry.Type_s = string.Empty;
                        entry.Descr_s = string.Empty;
                        entry.AllocUnits = 0;
                        entry.Size = 0;
                        entry.Used = 0;

                        // An existing storage entry is kept, but Type_s is overwritten on every
                        // poll, unlike the ifIndex branch, which leaves the entry unchanged.
                        if (mStorageTable_O.Contains(index))
                        {
                            entry = (STORAGE_ENTRY)(mStorageTable_O[index]);
                        }
                        entry.Type_s = CUtility.S_strCheck(str_value);

                        mStorageTable_O[index] = entry;

                    }
                    else if (oid.StartsWith(S_OIDhrStorageDescr))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);
                        if (mStorageTable_O.Contains(index))
                        {
                            STORAGE_ENTRY entry = (STORAGE_ENTRY)(mStorageTable_O[index]);
                            entry.Descr_s = CUtility.S_strCheck(str_value);
                            mStorageTable_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDhrStorageAllocUnits))
                    {
                        // Storage numbers are parsed as UInt64; a non-numeric value throws and
                        // stops the rest of the table.
                        uint index = CUtility.S_GetLastNumberFromOID(oid);
                        if (mStorageTable_O.Contains(index))
                        {
                            STORAGE_ENTRY entry = (STORAGE_ENTRY)(mStorageTable_O[index]);
                            entry.AllocUnits = UInt64.Parse(str_value);
                            mStorageTable_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDhrStorageSize))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);
                        if (mStorageTable_O.Contains(index))
                        {
                            STORAGE_ENTRY entry = (STORAGE_ENTRY)(mStorageTable_O[index]);
                            entry.Size = UInt64.Parse(str_value);
                            mStorageTable_O[index] = entry;
                        }
                    }
                    else if (oid.StartsWith(S_OIDhrStorageUsed))
                    {
                        uint index = CUtility.S_GetLastNumberFromOID(oid);
                        if (mStorageTable_O.Contains(index))
                        {
                            STORAGE_ENTRY entry = (STORAGE_ENTRY)(mStorageTable_O[index]);
                            entry.Used = UInt64.Parse(str_value);
                            mStorageTable_O[index] = entry;
                        }
                    }
                }
                else if (oid.StartsWith(S_OIDhrDeviceRoot))
                {
                    if (oid.StartsWith(S_OIDhrProcessorLoad))
                    {
                        // process load table is a easy array, we do not get the index of the table, because all load infos are attached to an CPU id.
                        // Only retrive the ProcessorLoad and add it to the array list, by adding in the order of soring we get the CPU ID by  itself.
                        mProcessorLoadTable_O.Add(UInt32.Parse(str_value));
                    }
                }
                else if (oid.StartsWith(S_OIDhrSWRunRoot))
                {
                    if (oid.StartsWith(S_OIDhrSWRunName))
                    {
                        // Every name row is appended, so identical process names appear once per
                        // running instance.
                        mProcessList_O.Add(str_value);
                    }
                }

                // Advances to the next consecutive result key; the while condition ends the loop
                // at the first absent one.
                i++;
            }
        }
        #endregion


        #region Access to MIB fields

        /// <summary>
        /// Get methode sysObjectID field
        /// </summary>
        public string SysObjectID_s
        {
            get
            {
                return m_SysObjectID_s;
            }
        }

        /// <summary>
        /// Get methode sysName field
        /// </summary>
        public string SysName_s
        {
            get
            {
                return m_SysName_s;
            }
        }

        /// <summary>
        /// Get methode sysContact field
        /// </summary>
        public string SysContact_s
        {
            get
            {
                return m_SysContact_s;
            }
        }

        /// <summary>
        /// Get methode sysDescr field
        /// </summary>
        public string SysDescr_s
        {
            get
            {
                return m_SysDescr_s;
            }
        }
        /// <summary>
        /// Get methode sysUpTime field
        /// </summary>
        public string SysUpTime_s
        {
            get
            {
                return m_SysUpTime_s;
            }
        }

        /// <summary>
        /// Get methode sysORTable "field"
        /// </summary>
        public ArrayList SysORIDs_O
        {
            get
            {
                // Returns the live list rather than a copy, so a caller's reference sees later
                // Clear and append calls.
                return m_SysORIDs_O;
            }
        }

        /// <summary>
        /// Get the Time instance from SNMP Device
        /// </summary>
        public string SystemDate_s
        {
            get
            {
                return mDateAndTime_s;
            }
        }

        /// <summary>
        /// get methode for processor load
        /// </summary>
        public ArrayList ProcessorLoadTable_O
        {
            get
            {
                // Live list: UpdateHostStatus clears and refills this same instance, so callers
                // holding it see the change.
                return mProcessorLoadTable_O;
            }


        }

        /// <summary>
        /// Get methode for Process List
        /// </summary>
        public ArrayList ProcessList_O
        {
            get
            {
                return mProcessList_O;
            }

        }

        /// <summary>
        /// Provide the Storage Table
        /// </summary>
        public Hashtable StorageTable_O
        {
            get
            {
                // Live hashtable of STORAGE_ENTRY values keyed by uint index; entries stay from
                // earlier polls unless a later type row overwrites them.
                return mStorageTable_O;
            }

        }

        /// <summary>
        /// provide the IP table
        /// </summary>
        public Hashtable IpAddrTable_O
        {
            get
            {
                // Live hashtable of IP_ADDR_ENTRY values keyed by address string.
                return mIpAddr_O;
            }

        }

        /// <summary>
        /// provide the interfaces
        /// </summary>
        public Hashtable IfTable_O
        {
            get
            {
                // Live hashtable of IF_ENTRY values keyed by uint interface index.
                return mIf_O;
            }

        }

        #endregion
        #region OIDs

        /// <summary>
        /// These three public storage-type OIDs have the same form as the hrStorageType values that
        /// Update copies into Type_s.
        /// </summary>
        public static string S_OIDLocalDrive = "1.3.6.1.2.1.25.2.1.4";
        public static string S_OIDVirtualMemory = "1.3.6.1.2.1.25.2.1.3";
        public static string S_OIDPhysicalMemory = "1.3.6.1.2.1.25.2.1.2";
        /// <summary>
        /// Every derived OID is built by concatenation from this root, so its trailing dot carries
        /// into each sub-root.
        /// </summary>
        static string S_OIDRootSnmpV2Mib = "1.3.6.1.2.1.";

        // RAW data start from MIB2-47
        // system
        static string S_OIDSystemRoot = S_OIDRootSnmpV2Mib + "1.";
        /// <summary>
        /// Scalars end in ".0" because Update matches them with Equals, not StartsWith.
        /// </summary>
        static string S_OIDSysdescr = S_OIDSystemRoot + "1.0";
        static string S_OIDSysObjectID = S_OIDSystemRoot + "2.0";
        static string S_OIDSysUpTime = S_OIDSystemRoot + "3.0";   // Absolute time which is increased by hardware observation normally not the CPU for each second
        static string S_OIDSysContact = S_OIDSystemRoot + "4.0";
        static string S_OIDSysName = S_OIDSystemRoot + "5.0";
        /// <summary>
        /// The sysORID column prefix is matched with StartsWith, so every row of the walked column
        /// is collected.
        /// </summary>
        static string S_OIDSysORID = S_OIDSystemRoot + "9.1.2";

        // interface
        static string S_OIDInterfacesRoot = S_OIDRootSnmpV2Mib + "2.";
        /// <summary>
        /// Column prefixes end with a dot, which is both what the prefix matching needs and what
        /// allows the instance suffix "2" to be appended directly in UpdateXServerStatus.
        /// </summary>
        static string S_OIDIfIndex = S_OIDInterfacesRoot + "2.1.1.";
        static string S_OIDIfDescr = S_OIDInterfacesRoot + "2.1.2.";
        static string S_OIDIfType = S_OIDInterfacesRoot + "2.1.3.";
        static string S_OIDIfMtu = S_OIDInterfacesRoot + "2.1.4.";
        static string S_OIDIfSpeed = S_OIDInterfacesRoot + "2.1.5.";
        static string S_OIDIfPhysAddress = S_OIDInterfacesRoot + "2.1.6.";
        static string S_OIDIfOperStatus = S_OIDInterfacesRoot + "2.1.8.";
        static string S_OIDIfInOctets = S_OIDInterfacesRoot + "2.1.10.";
        static string S_OIDIfOutOctets = S_OIDInterfacesRoot + "2.1.16.";

        // ipv4
        static string S_OIDIIpRoot = S_OIDRootSnmpV2Mib + "4.";
        /// <summary>
        /// These IP column prefixes carry no trailing dot, so they are matched only by the digits
        /// shown.
        /// </summary>
        static string S_OIDIpAdEntAddr = S_OIDIIpRoot + "20.1.1";
        static string S_OIDIpAdEntIfIndex = S_OIDIIpRoot + "20.1.2";
        static string S_OIDIpAdEntNetMask = S_OIDIIpRoot + "20.1.3";

        // host resouces
        static string S_OIDhrSystemRoot = S_OIDRootSnmpV2Mib + "25.1.";
        /// <summary>
        /// The exact hrSystemDate instance OID, sent in every status and detection request.
        /// </summary>
        static string S_OIDhrSystemTime = S_OIDhrSystemRoot + "2.0"; //Actual time derived by a longer observation by hardware

        static string S_OIDhrStorageRoot = S_OIDRootSnmpV2Mib + "25.2.";
        /// <summary>
        /// The type column has no trailing dot while the other storage columns do; each still
        /// selects its branch by StartsWith under the storage root.
        /// </summary>
        static string S_OIDhrStorageType = S_OIDhrStorageRoot + "3.1.2";
        static string S_OIDhrStorageDescr = S_OIDhrStorageRoot + "3.1.3.";
        static string S_OIDhrStorageAllocUnits = S_OIDhrStorageRoot + "3.1.4.";
        static string S_OIDhrStorageSize = S_OIDhrStorageRoot + "3.1.5.";
        static string S_OIDhrStorageUsed = S_OIDhrStorageRoot + "3.1.6.";
        static string S_OIDhrDeviceRoot = S_OIDRootSnmpV2Mib + "25.3.";
        /// <summary>
        /// The load column, walked on its own; every row under it is appended to the load list.
        /// </summary>
        static string S_OIDhrProcessorLoad = S_OIDhrDeviceRoot + "3.1.2";

        static string S_OIDhrSWRunRoot = S_OIDRootSnmpV2Mib + "25.4."; //HR Software running
        /// <summary>
        /// The running-software name column; each returned row adds one entry to the process list.
        /// </summary>
        static string S_OIDhrSWRunName = S_OIDhrSWRunRoot + "2.1.2";

        #endregion

    }

}
