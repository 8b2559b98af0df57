/*
 * Defines the display labels that serve as keys in a host's StateVariables_O table, so producers
 * and readers of that table agree on names.
 */
using System;

namespace ZenroLin.Host
{
	public class CHostProperty
	{
		public CHostProperty()
		{
		}

		/// <summary>
		/// PrivateUpdateStatus inserts most of these keys with Hashtable.Add, so two fields with
		/// equal text would throw ArgumentException on the second insert; the fields are not
		/// readonly, so reassigning one changes the key for every later lookup.
		/// </summary>
		public static string S_Device_s				= "Device";
		public static string S_IPAddress_s			= "IP Address";
		public static string S_PhysAddress_s			= "Physical Address";
		public static string S_Name_s					= "Name";
		public static string S_AlertState_s			= "Status";
		public static string S_SystemDate_s			= "System Date";
		public static string S_SystemUpTime_s			= "System Up. Time";
		public static string S_Interface_s			= "Interface";
		public static string S_HDR_s					= "HDR";
		public static string S_SystemPhysicalMemory_s	= "Physical Memory";
		public static string S_SystemHardEdition		= "HW Edition";
		public static string S_DeviceProcessorLoad_s	= "CPU Usage";
		/// <summary>
		/// Added only when at least one local drive is found; the free megabytes are divided by
		/// 1024 and formatted with ".0", e.g. 1536 MB gives "1.5 GB".
		/// </summary>
		public static string S_PCFreeDiskSpace			= "PC Free Disk Space";
		/// <summary>
		/// Present only when processes are watched; the value is "OK" or the missing names, each
		/// prefixed with "!" and separated by ", ".
		/// </summary>
		public static string S_RunningProcesses_s		= "Processes";
		public static string S_MTU_s					= "MTU";
		public static string S_SnmpStatMinValue		= "SNMP MinTime";
		public static string S_SnmpStatMaxValue		= "SNMP MaxTime";
		public static string S_SnmpStatMeanValue		= "SNMP MeanTime";
		public static string S_SnmpNbTimeOut			= "SNMP TimeOut";

		public static string S_HardBoardTemp			= "Hxx Board";
		public static string S_HardCPUTemp			= "Hxx CPU";
		public static string S_HardMemoryTemp			= "Hxx Memory";
		public static string S_HardStorageTemp		= "Storage";
		public static string S_HardVCodecTemp			= "VCodec";

	}
}
