/*
 * Keeps the application's settings in memory and stores them as two XML files. The user file holds
 * the polling, display and host-table column settings, plus the path of a network file. That
 * network file holds named groups of hosts. Load reads the user file first, unless a network path
 * was already set with SetNetConfigFileName, and then reads the network file named by either
 * route; SaveUserConfig and SaveNetworkConfig write the same element layout back. Callers read
 * values through GetSettings or GetSetting, change them through SetSettings keyed by the public
 * Key_ strings, and edit groups through AddGroup and RemoveGroup, while HasChanged combines a
 * local flag with each group's own flag.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Text;

using ZenroLin.Host;
using ZenroLin.TorbetorXserver;
using ZenroLin.TorbetorCommon;

namespace ZenroLin
{
	/// <summary>A Class for managing application settings.</summary>
	public class AppSettings
	{

		/// <summary>
		/// These public keys serve twice: as XML element names under PollingSettings, GUISettings
		/// or a Column entry, and as the IDs accepted by SetSettings and returned by GetSettings.
		/// Renaming one therefore changes both the file format and the API, and a file written with
		/// the old name would no longer be read back.
		/// </summary>
		public static string 
			  Key_NumberOfClipThreshold_s                = "NumberOfClipThreshold"
			, Key_RemCapThresholdInPercentage_s          = "RemCapThresholdInPercentage"
			, Key_SNMPPollingPeriodInSec_s               = "SNMPPollingPeriodInSec"
			, Key_SNMPPollingTimeOutInMilliSec_s         = "SNMPPollingTimeOutInMilliSec"
			, Key_ICMPPollingTimeOutInMilliSec_s         = "ICMPPollingTimeOutInMilliSec"
			, Key_ICMPPollingEnabled_s                   = "ICMPPollingEnabled"
			, Key_XTRebootEnabled_s                      = "XTRebootEnabled"
			, Key_ServerExplorerEnabled_s                = "ServerExplorerEnabled"
			, Key_HostTableColumnSettings_s              = "HostTableColumnSettings"
			, Key_DownloadedLogDirectorySettings_s       = "DownloadedLogDirectory"
			, Key_SnmpLogEnabled_s                       = "SnmpLogEnabled"
			, Key_TemperatureInCelsius_s                 = "TemperatureInCelsius"
			, Key_LsmRemoteEnabled_s                     = "LsmRemoteEnabled"
			, Key_ColumnWidth_s                          = "Width"
			, Key_ColumnName_s                           = "ColumnName"
			;

		/// <summary>
		/// These element names are used only inside this class to lay out the two files. Settings
		/// is the root element of both the user file and the network file. DefaultConfigFile
		/// appears either under Settings or, in the old user-file layout, as the root element
		/// itself.
		/// </summary>
		static string   Key_Settings_s                 = "Settings",
						Key_PollingSettings_s          = "PollingSettings",
						Key_GUISettings_s              = "GUISettings",
				  
						Key_NetworkConfiguration_s     = "NetworkConfiguration",
						Key_Group_s                    = "Group",
						Key_GroupName_s                = "GroupName",
						Key_HostList_s                 = "HostList",
						Key_XT_s                       = "XT",
						Key_PC_s                       = "PC",
						Key_UnknownHostType_s          = "UNKNOWN_HOST_TYPE",
						Key_IPAddress_s                = "IPAddress",
						Key_ProcessList_s              = "ProcessList",
						Key_Process_s                  = "Process",
				  
						Key_Column_s                   = "Column",
				  
						Key_DefaultConfigFile_s        = "DefaultConfigFile"
						;

		/// <summary>
		/// The zero initialisers never survive construction, because the constructor calls
		/// ResetUserConfig, which sets the defaults 4000, 10, 300, 3000 and 500.
		/// </summary>
		uint m_NumberOfClipThreshold_U32	 		= 0
			, m_RemCapThresholdInPercentage_U32		= 0
			, m_SNMPPollingPeriodInSec_U32			= 0
			, m_SNMPTimeOutInMilliSec_U32			= 0
			, m_ICMPTimeOutInMilliSec_U32			= 0
			;

		/// <summary>
		/// ResetUserConfig also overwrites these at construction. Flags are stored in the user file
		/// as True or False text, which Boolean.Parse reads back.
		/// </summary>
		bool 
			  m_ICMPPingPollingEnabled_b	= false
			, m_Key_XTRebootEnabled_s_b		= false
			, m_ServerExplorerEnabled_b		= false
			, m_TemperatureInCelsius_b		= true
			, m_LsmRemoteEnabled_b          = false
			;

		/// <summary>
		/// CHostGroup objects in insertion order; the name lookups below scan this list and take
		/// the first group whose ToString matches.
		/// </summary>
		ArrayList m_HostGroups_O;

		/// <summary>
		/// The user file path is fixed at construction. The network path is empty when no network
		/// file is chosen, and that empty value is what Load, LoadNetConfig, SaveNetworkConfig and
		/// IsNetConfigFileValid test.
		/// </summary>
		string m_NetConfigFileName_s, m_UserConfigFileName_s;

		/// <summary>
		/// One Hashtable per column, mapping child element names such as ColumnName or Width to
		/// their text; SetSettings can replace the whole list with a caller's ArrayList.
		/// </summary>
		ArrayList m_HostTableColumnSettings_0;

		/// <summary>
		/// Unlike the other user settings, ResetUserConfig does not touch this directory, so it
		/// keeps the constructor default until the user file or SetSettings supplies one.
		/// </summary>
		string m_DownloadedLogsDirectory_s;
		/// <summary>
		/// Mirrored into CUtility.LogsEnabled_b wherever it is assigned in this class, so logging
		/// follows it without a separate call.
		/// </summary>
		bool m_SnmpLogEnabled_b;

		/// <summary>
		/// Flag to indicate that the settings have changed.
		/// </summary>
		bool m_HasChanged_b;

		/// <summary>
		/// Snapshot of S_GetHostProperties, taken once in the constructor; LoadUserConfig keeps
		/// only those columns whose ColumnName appears in this list.
		/// </summary>
		ArrayList m_HostProperties;


		/// <summary>
		/// Order matters here. Both lists must exist before ResetUserConfig clears the column list
		/// and ResetNetConfig clears the groups. The host property list must be filled before Load,
		/// since LoadUserConfig checks columns against it.
		/// </summary>
		public AppSettings()
		{
			m_HostGroups_O = new ArrayList();
			m_HostTableColumnSettings_0 = new ArrayList();

			m_DownloadedLogsDirectory_s = Repository.XtServerLogsDefaultDirectory;

			// The user file is always Config.xml in the repository config directory; the network
			// file path is read from inside it.
			m_UserConfigFileName_s = Path.Combine(Repository.ConfigDirectory, "Config.xml");

			ResetUserConfig();
			ResetNetConfig();

			m_HostProperties = S_GetHostProperties();
		}

		public string CfgFilePath
		{
			get { return m_UserConfigFileName_s; }
		}

		public string DeprecatedCfgFilePath
		{
			// Only the path is built here; nothing in this class reads or writes a file at that
			// location.
			get { return Path.Combine(Repository.DeprecatedConfigDirectory, "Config.xml"); }
		}

		public bool IsNetConfigFileValid()
		{
			// Only emptiness is tested, not whether the file exists or parses; LoadNetConfig
			// reports that separately.
			return (m_NetConfigFileName_s != string.Empty);
		}

		public bool HasChanged
		{
			// The loop stops at the first changed group. The two saves clear different parts:
			// SaveNetworkConfig clears both the group flags and the local flag, while
			// SaveUserConfig clears only the local flag.
			get
			{
				bool hasChanged = m_HasChanged_b;

				if (false == hasChanged)
				{
					foreach (CHostGroup hostsGroup in m_HostGroups_O)
					{
						if (true == hostsGroup.HasChanged)
						{
							hasChanged = true;
							break;
						}
					}
				}

				return hasChanged;
			}
		}


		/// <summary>Reset all the torbetor settings to their default values.</summary>
		void ResetUserConfig()
		{
			// Because the path is cleared here, the DefaultConfigFile checks in LoadUserConfig
			// always start from empty, so the first non-empty value in the file wins.
			m_NetConfigFileName_s = string.Empty;

			// These defaults apply at construction and at the start of every LoadUserConfig; any
			// value absent from the file keeps them.
			m_NumberOfClipThreshold_U32        = 4000;
			m_RemCapThresholdInPercentage_U32  = 10;
			m_SNMPPollingPeriodInSec_U32       = 300;
			m_SNMPTimeOutInMilliSec_U32        = 3000;
			m_ICMPTimeOutInMilliSec_U32        = 500;
			m_ICMPPingPollingEnabled_b         = false;
			m_Key_XTRebootEnabled_s_b          = false;
			m_ServerExplorerEnabled_b          = false;
			m_TemperatureInCelsius_b           = true;

			m_SnmpLogEnabled_b = false;
            m_LsmRemoteEnabled_b = false;

            // Pushes the default into the shared logging switch, so a reset also turns logging
            // off.
            CUtility.LogsEnabled_b = m_SnmpLogEnabled_b;

			// Clear empties the current list object in place. A list handed in through
			// SetSettings, or one obtained from GetSettings, is that same object and is emptied
			// too.
			m_HostTableColumnSettings_0.Clear();

			// A reset counts as unchanged, so loading a file does not by itself mark the settings
			// as modified.
			m_HasChanged_b = false;
		}

		/// <summary>Reset the network configuration.</summary>
		public void ResetNetConfig()
		{
			// Only the group list is cleared; the network file path and the change flag stay as
			// they are.
			m_HostGroups_O.Clear();
		}

		public bool SetNetConfigFileName(string _NetConfigFileName_s)
		{
			// A path equal to the user file is refused, so the network save can never write into
			// the user file, which uses the same root element; the comparison is plain string
			// equality. The method returns false when it refuses and true once the path is stored;
			// an empty string is accepted and means no network file.
			if (_NetConfigFileName_s == m_UserConfigFileName_s)
			{
				return false;
			}

			m_NetConfigFileName_s = _NetConfigFileName_s;

			return true;
		}

		/// <summary>Load the user configuration and the network configuration.</summary>
		public bool Load()
		{
			// isSuccessful_b is true if the file is new
			bool isSuccessful_b = true;

			// user settings
			// set the net config file according to user settings
			if (m_NetConfigFileName_s == string.Empty)
			{
				// Called only when no network path is set yet. A path given earlier through
				// SetNetConfigFileName therefore skips the user file entirely, and the user
				// settings stay as they are.
				isSuccessful_b = LoadUserConfig();
			}

			// network settings
			if (m_NetConfigFileName_s != string.Empty)
			{
				// Runs whenever a path is known, including one just read from the user file, and
				// its result replaces the user-file result. A missing user file gives false and
				// leaves the path empty, so false is returned. A user file naming a network file
				// with two named groups returns true, and one with an empty DefaultConfigFile
				// returns true.
				isSuccessful_b = LoadNetConfig();
			}

			return isSuccessful_b;
		}

		/// <summary>Load the user configuration.</summary>
		bool LoadUserConfig()
		{
			bool isSuccessful_b = true;

			XmlDocument xmlDoc = new XmlDocument();

			try
			{
				xmlDoc.Load(m_UserConfigFileName_s);
			}
			catch (Exception)
			{
				// File can't be open
				isSuccessful_b = false;
			}

			// The reset runs after the load attempt even when that attempt failed. A missing or
			// unreadable file then leaves every user setting at its default, the loop below finds
			// no nodes, and the method returns false.
			ResetUserConfig();

			// The document's child nodes include any XML declaration as well as the root element,
			// so only the root element's name is matched.
			foreach (XmlNode node in xmlDoc.ChildNodes)
			{
				// <DefaultConfigFile>
				if (node.Name == Key_DefaultConfigFile_s)
				{
					// old format for user file
					if (m_NetConfigFileName_s == string.Empty)
					{
						// In the old layout the root element is DefaultConfigFile and its text is
						// the network path. FirstChild is null when that element is empty, so an
						// empty old-style element raises an exception here.
						m_NetConfigFileName_s = node.FirstChild.Value;
					}
				}
                // <Settings>
				else if (node.Name == Key_Settings_s)
				{
					foreach (XmlNode node2 in node.ChildNodes)
					{
						// <DefaultConfigFile>
						if (node2.Name == Key_DefaultConfigFile_s)
						{
							if (m_NetConfigFileName_s == string.Empty)
							{
								// InnerText, as the element is empty when no network file was chosen.
								m_NetConfigFileName_s = node2.InnerText;
							}
						}
						// <PollingSettings>
						else if (node2.Name == Key_PollingSettings_s)
						{
							// Unknown element names are ignored, and an element present twice
							// leaves its last value.
							foreach (XmlNode node3 in node2.ChildNodes)
							{
								// <NumberOfClipThreshold>
								if (node3.Name == Key_NumberOfClipThreshold_s)
								{
									// Every numeric and Boolean entry reads FirstChild.Value with
									// no guard. An empty element, or text that UInt32.Parse or
									// Boolean.Parse rejects (including a negative number for the
									// unsigned fields), throws out of Load, because only the file
									// open is inside the try block.
									m_NumberOfClipThreshold_U32 = UInt32.Parse(node3.FirstChild.Value);
								}
								// <RemCapThresholdInPercentage>
								else if (node3.Name == Key_RemCapThresholdInPercentage_s)
								{
									m_RemCapThresholdInPercentage_U32 = UInt32.Parse(node3.FirstChild.Value);
								}
								// <SNMPPollingPeriodInSec_U32>
								else if (node3.Name == Key_SNMPPollingPeriodInSec_s)
								{
									m_SNMPPollingPeriodInSec_U32 = UInt32.Parse(node3.FirstChild.Value);
								}
								// <ICMPPollingEnabled>
								else if (node3.Name == Key_ICMPPollingEnabled_s)
								{
									m_ICMPPingPollingEnabled_b = Boolean.Parse(node3.FirstChild.Value);
								}
								// <Key_SNMPPollingTimeOutInMilliSec_s>
								else if (node3.Name == Key_SNMPPollingTimeOutInMilliSec_s)
								{
									m_SNMPTimeOutInMilliSec_U32 = UInt32.Parse(node3.FirstChild.Value);
								}
								// <ICMPPollingTimeOutInMilliSec_s>
								else if (node3.Name == Key_ICMPPollingTimeOutInMilliSec_s)
								{
									m_ICMPTimeOutInMilliSec_U32 = UInt32.Parse(node3.FirstChild.Value);
								}
								// <RebootEnabled>
								else if (node3.Name == Key_XTRebootEnabled_s)
								{
									m_Key_XTRebootEnabled_s_b = Boolean.Parse(node3.FirstChild.Value);
								}
								// <ServerExplorerEnabled>
								else if (node3.Name == Key_ServerExplorerEnabled_s)
								{
									m_ServerExplorerEnabled_b = Boolean.Parse(node3.FirstChild.Value);
								}
								// <Key_DownloadedLogDirectorySettings_s>
								else if (node3.Name == Key_DownloadedLogDirectorySettings_s)
								{
									// InnerText, as the element is empty when the folder was set empty.
									m_DownloadedLogsDirectory_s = node3.InnerText;
								}
								// <TemperatureInCelsius>
								else if (node3.Name == Key_TemperatureInCelsius_s)
								{
									m_TemperatureInCelsius_b = Boolean.Parse(node3.FirstChild.Value);
								}
                                // <LsmRemoteEnabled>
                                else if (node3.Name == Key_LsmRemoteEnabled_s)
                                {
                                    m_LsmRemoteEnabled_b = Boolean.Parse(node3.FirstChild.Value);
                                }
                                // <SnmpLogEnabled>
                                else if (node3.Name == Key_SnmpLogEnabled_s)
								{
									m_SnmpLogEnabled_b = Boolean.Parse(node3.FirstChild.Value);
									// The logging switch changes as soon as this value is read,
									// not after the whole file has been parsed.
									CUtility.LogsEnabled_b = m_SnmpLogEnabled_b;
								}
							}
						}
						// <GUISettings>
						else if (node2.Name == Key_GUISettings_s)
						{
							// Only HostTableColumnSettings is read under GUISettings; other
							// elements there are ignored.
							foreach (XmlNode node3 in node2.ChildNodes)
							{
								// <HostTableColumnSettings>
								if (node3.Name == Key_HostTableColumnSettings_s)
								{
									// Children are taken as columns without checking their element
									// name. Each child's own children become key/value pairs, so a
									// column holding the same element name twice makes
									// Hashtable.Add throw.
									foreach (XmlNode node4 in node3.ChildNodes)
									{
										// read an entire column configuration
										Hashtable 
											  columnConfig_0 = new Hashtable()
											;

										foreach (XmlNode node5 in node4.ChildNodes)
										{
											columnConfig_0.Add(node5.Name, node5.FirstChild.Value);
										}

										/// add it to the list
										if (
											   (0 < columnConfig_0.Count)
											&& (true == columnConfig_0.Contains(Key_ColumnName_s))
											)
										{
											// An entry without ColumnName, or naming a property
											// missing from m_HostProperties, is dropped silently.
											// A saved layout that mentions a property no longer
											// offered therefore loses that column. The Count test
											// is already implied by Contains.
											string          columnNameSettings           = (string)columnConfig_0[Key_ColumnName_s];

											foreach (string columnName in m_HostProperties)
											{
												if (columnName == columnNameSettings)
												{
													// The whole Hashtable is kept, including any keys
													// besides ColumnName and Width, and SaveUserConfig
													// writes all of them back.
													m_HostTableColumnSettings_0.Add(columnConfig_0);

													break;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return isSuccessful_b;
		}

		/// <summary>Load the network configuration.</summary>
		bool LoadNetConfig()
		{
			if (m_NetConfigFileName_s == string.Empty)
			{
				// Returns false at once for an empty path, the same result an unreadable file
				// produces below.
				return false;
			}

			XmlDocument xmlDoc = new XmlDocument();

			try
			{
				// A failure to open or parse is swallowed. The document then has no nodes, no
				// groups are built and the method returns false.
				xmlDoc.Load(m_NetConfigFileName_s);
			}
			catch (Exception)
			{
			}

			// Groups are cleared even when the file could not be read, so a failed load leaves an
			// empty network rather than the previous one.
			ResetNetConfig();

			foreach (XmlNode node in xmlDoc.ChildNodes)
			{
				// <Settings>
				if (node.Name == Key_Settings_s)
				{
					foreach (XmlNode node2 in node.ChildNodes)
					{
						// <NetworkConfiguration>
						if (node2.Name == Key_NetworkConfiguration_s)
						{
							foreach (XmlNode node3 in node2.ChildNodes)
							{
								// <Group>
								if (node3.Name == Key_Group_s)
								{
									// Hosts are collected first, and the group is created only
									// after the whole Group element is read, since GroupName may
									// come before or after HostList.
									ArrayList listOfHosts_O = new ArrayList();
									string    groupName_s = string.Empty;

									foreach (XmlNode node4 in node3.ChildNodes)
									{
										// <GroupName>
										if (node4.Name == Key_GroupName_s)
										{
											// If GroupName appears more than once, the last value
											// wins; an empty GroupName element leaves FirstChild
											// null and throws.
											groupName_s = node4.FirstChild.Value;
										}
										// <HostList>
										else if (node4.Name == Key_HostList_s)
										{
											foreach (XmlNode node5 in node4.ChildNodes)
											{
												// <XT>
												if (node5.Name == Key_XT_s)
												{
													string ipAddress_s = string.Empty;

													foreach (XmlNode node6 in node5.ChildNodes)
													{
														// <IPAddress>
														if (node6.Name == Key_IPAddress_s)
														{
															// A repeated IPAddress keeps its last value; a host
															// with no IPAddress element is skipped below.
															ipAddress_s = node6.FirstChild.Value;
														}
													}

													if (ipAddress_s != string.Empty)
													{
														// XT elements become Server hosts. PC elements below
														// also carry their process names, and
														// UNKNOWN_HOST_TYPE elements become Unknown hosts,
														// matching the three cases SaveNetworkConfig writes.
														listOfHosts_O.Add(CHostProvider.S_CreateInstance(ipAddress_s, HostType.Server));
													}
												}
												// <PC>
												else if (node5.Name == Key_PC_s)
												{
													string ipAddress_s = string.Empty;
													ArrayList processNameList_O = new ArrayList();

													foreach (XmlNode node6 in node5.ChildNodes)
													{
														// <IPAddress>
														if (node6.Name == Key_IPAddress_s)
														{
															ipAddress_s = node6.FirstChild.Value;
														}
														// <ProcessList>
														else if (node6.Name == Key_ProcessList_s)
														{
															foreach (XmlNode node7 in node6.ChildNodes)
															{
																if (node7.Name == Key_Process_s)
																{
																	// Only Process children are kept, in file order; the
																	// list is passed to the PC host even when it is
																	// empty.
																	processNameList_O.Add(node7.FirstChild.Value);
																}
															}
														}
													}

													if (ipAddress_s != string.Empty)
													{
														listOfHosts_O.Add(CHostProvider.S_CreateInstance(ipAddress_s, HostType.PC, processNameList_O));
													}
												}
												// <UNKNOWN_HOST_TYPE>
												if (node5.Name == Key_UnknownHostType_s)
												{
													string ipAddress_s = string.Empty;

													foreach (XmlNode node6 in node5.ChildNodes)
													{
														// <IPAddress>
														if (node6.Name == Key_IPAddress_s)
														{
															ipAddress_s = node6.FirstChild.Value;
														}
													}

													if (ipAddress_s != string.Empty)
													{
														listOfHosts_O.Add(CHostProvider.S_CreateInstance(ipAddress_s, HostType.Unknown));
													}
												}
											}
										}
									}

									// A group without a name is dropped together with its hosts; a
									// named group with no hosts is still added.
									if (groupName_s != string.Empty)
									{
										m_HostGroups_O.Add(new CHostGroup(groupName_s, listOfHosts_O));
									}
								}
							}
						}
					}
				}
			}
			// True only when at least one group was built, so a readable file whose groups all
			// lack names also returns false.
			return (m_HostGroups_O.Count > 0);
		}

		public void SaveNetworkConfig()
		{
			if (m_NetConfigFileName_s == string.Empty)
			{
				// With no network path nothing is written, and all change flags stay set.
				return;
			}

			// An XmlTextWriter created from a file name overwrites any existing file, so the
			// groups in memory fully replace what was on disk.
			using (XmlTextWriter configFile_O = new XmlTextWriter(m_NetConfigFileName_s, Encoding.UTF8))
			{
				// use indenting for readability
				configFile_O.Formatting = Formatting.Indented;

				// always write on root node
				configFile_O.WriteStartDocument(true);

				// The layout matches what LoadNetConfig reads: Settings, then
				// NetworkConfiguration, then one Group per group holding GroupName and HostList.
				configFile_O.WriteStartElement(Key_Settings_s);

				configFile_O.WriteStartElement(Key_NetworkConfiguration_s);

				// write hosts group
				for (int i = 0; i < m_HostGroups_O.Count; i++)
				{
					CHostGroup hostGroup_O = (CHostGroup)m_HostGroups_O[i];

					configFile_O.WriteStartElement(Key_Group_s);

					// The group name comes from ToString, the same value that RemoveGroup and
					// GetGroup(string) match against.
					configFile_O.WriteElementString(Key_GroupName_s, hostGroup_O.ToString());

					configFile_O.WriteStartElement(Key_HostList_s);

					// write hostGroup
					foreach (IHost host_O in hostGroup_O.GetHosts())
					{
						HostType hosType_e = host_O.HostType_e;
						// A host type other than these three cases writes nothing, so such a host
						// is not saved.
						switch (hosType_e)
						{
							case HostType.Server:
								configFile_O.WriteStartElement(Key_XT_s);
								configFile_O.WriteElementString(Key_IPAddress_s, host_O.hostNameOrIpAddress);
								configFile_O.WriteEndElement();
								break;
							case HostType.PC:
								configFile_O.WriteStartElement(Key_PC_s);
								configFile_O.WriteElementString(Key_IPAddress_s, host_O.hostNameOrIpAddress);
								configFile_O.WriteStartElement(Key_ProcessList_s);
								// Only each process's Name_s is written, which is all
								// LoadNetConfig reads back for a PC.
								foreach (PROCESS_INFO processInfo_S in host_O.ProcessInfo_O)
								{
									configFile_O.WriteElementString(Key_Process_s, processInfo_S.Name_s);
								}
								configFile_O.WriteEndElement();
								configFile_O.WriteEndElement();
								break;
							case HostType.Unknown:
								configFile_O.WriteStartElement(Key_UnknownHostType_s);
								configFile_O.WriteElementString(Key_IPAddress_s, host_O.hostNameOrIpAddress);
								configFile_O.WriteEndElement();
								break;
						}
					}

					// These two calls close HostList and then Group; each group's flag is cleared
					// right after it is written.
					configFile_O.WriteEndElement();
					configFile_O.WriteEndElement();

					hostGroup_O.HasChanged = false;

				}

				// flush and close the file
				configFile_O.WriteEndElement();
				configFile_O.WriteEndElement();

				// The two end calls above close NetworkConfiguration and then Settings.
				configFile_O.WriteEndDocument();

				configFile_O.Flush();
			}

			// The local flag is cleared only after the writer is closed. If writing throws
			// partway, groups already written have lost their flags but this flag stays set.
			m_HasChanged_b = false;
		}

		public void SaveUserConfig()
		{
			// Overwrites the user file in full each time; every setting is written, changed or
			// not.
			using (XmlTextWriter configFile_O = new XmlTextWriter(m_UserConfigFileName_s, Encoding.UTF8))
			{
				// use indenting for readability
				configFile_O.Formatting = Formatting.Indented;

				// always write on root node
				configFile_O.WriteStartDocument(true);

				configFile_O.WriteStartElement(Key_Settings_s);

				// The network path is written even when empty, as an empty element, which
				// LoadUserConfig reads through InnerText.
				configFile_O.WriteElementString(Key_DefaultConfigFile_s, m_NetConfigFileName_s);

				// write polling settings
				configFile_O.WriteStartElement(Key_PollingSettings_s);

				// ToString writes decimal digits and True or False, the forms UInt32.Parse and
				// Boolean.Parse accept on load. The log directory and the other non-polling values
				// also sit under PollingSettings, which is where LoadUserConfig looks for them.
				configFile_O.WriteElementString(Key_NumberOfClipThreshold_s        , m_NumberOfClipThreshold_U32        .ToString());
				configFile_O.WriteElementString(Key_RemCapThresholdInPercentage_s  , m_RemCapThresholdInPercentage_U32  .ToString());
				configFile_O.WriteElementString(Key_SNMPPollingPeriodInSec_s       , m_SNMPPollingPeriodInSec_U32       .ToString());
				configFile_O.WriteElementString(Key_SNMPPollingTimeOutInMilliSec_s , m_SNMPTimeOutInMilliSec_U32        .ToString());
				configFile_O.WriteElementString(Key_ICMPPollingEnabled_s           , m_ICMPPingPollingEnabled_b         .ToString());
				configFile_O.WriteElementString(Key_ICMPPollingTimeOutInMilliSec_s , m_ICMPTimeOutInMilliSec_U32        .ToString());
				configFile_O.WriteElementString(Key_XTRebootEnabled_s              , m_Key_XTRebootEnabled_s_b          .ToString());
				configFile_O.WriteElementString(Key_ServerExplorerEnabled_s        , m_ServerExplorerEnabled_b          .ToString());

                configFile_O.WriteElementString(Key_LsmRemoteEnabled_s             , m_LsmRemoteEnabled_b               .ToString());

                configFile_O.WriteElementString(Key_DownloadedLogDirectorySettings_s      , m_DownloadedLogsDirectory_s);
				configFile_O.WriteElementString(Key_TemperatureInCelsius_s         , m_TemperatureInCelsius_b           .ToString());
				configFile_O.WriteElementString(Key_SnmpLogEnabled_s               , m_SnmpLogEnabled_b                 .ToString());

				configFile_O.WriteEndElement();

				// write user GUI settings
				configFile_O.WriteStartElement(Key_GUISettings_s);

				configFile_O.WriteStartElement(Key_HostTableColumnSettings_s);

				// Each column Hashtable becomes one Column element, with its keys as element names
				// and its values as text. Hashtable order is not fixed, so child order may differ
				// between saves; the loader does not depend on it.
				foreach (Hashtable 
					  columnSettings_0 in m_HostTableColumnSettings_0
					)
				{
					configFile_O.WriteStartElement(Key_Column_s);

					foreach (DictionaryEntry 
						entryColumnSetting_0 in columnSettings_0
						)
					{
						// Keys must be valid XML element names or the writer throws; keys loaded
						// from a file already are.
						configFile_O.WriteElementString(entryColumnSetting_0.Key.ToString(), entryColumnSetting_0.Value.ToString());
					}

					configFile_O.WriteEndElement();
				}

				// flush and close the file
				configFile_O.WriteEndElement();
				// Together with the end calls just before and after, this closes
				// HostTableColumnSettings, GUISettings and Settings in that order.
				configFile_O.WriteEndElement();

				configFile_O.WriteEndElement();

				configFile_O.WriteEndDocument();

				configFile_O.Flush();
			}

			// Group flags are not cleared here, so HasChanged can stay true until
			// SaveNetworkConfig runs.
			m_HasChanged_b = false;
		}

		public object GetSetting(string       _Key_s)
		{
			// Builds the whole table on every call; an unknown key returns null.
			Hashtable params_O = GetSettings();

			return params_O[_Key_s];
		}

		public void SetSettings(object _Settings_O, string _ID_s)
		{
			// Polling settings
			if (_ID_s == Key_NumberOfClipThreshold_s)
			{
				// Each value is unboxed with an exact cast, so a numeric setting must be passed as
				// a boxed uint. A boxed int throws InvalidCastException, as does a value of the
				// wrong type for a flag.
				m_NumberOfClipThreshold_U32 = (uint)_Settings_O;
			}
			else if (_ID_s == Key_RemCapThresholdInPercentage_s)
			{
				m_RemCapThresholdInPercentage_U32 = (uint)_Settings_O;
			}
			else if (_ID_s == Key_SNMPPollingPeriodInSec_s)
			{
				m_SNMPPollingPeriodInSec_U32 = (uint)_Settings_O;
			}
			else if (_ID_s == Key_SNMPPollingTimeOutInMilliSec_s)
			{
				m_SNMPTimeOutInMilliSec_U32 = (uint)_Settings_O;
			}
			else if (_ID_s == Key_ICMPPollingTimeOutInMilliSec_s)
			{
				m_ICMPTimeOutInMilliSec_U32 = (uint)_Settings_O;
			}
			else if (_ID_s == Key_ICMPPollingEnabled_s)
			{
				m_ICMPPingPollingEnabled_b = (bool)_Settings_O;
			}
			else if (_ID_s == Key_XTRebootEnabled_s)
			{
				m_Key_XTRebootEnabled_s_b = (bool)_Settings_O;
			}
			// Display settings
			else if (_ID_s == Key_TemperatureInCelsius_s)
			{
				m_TemperatureInCelsius_b = (bool)_Settings_O;
			}
			else if (_ID_s == Key_ServerExplorerEnabled_s)
			{
				m_ServerExplorerEnabled_b = (bool)_Settings_O;
			}
			// GUI Settings
			else if (_ID_s == Key_HostTableColumnSettings_s)
			{
				// The caller's list is stored by reference, not copied. Later changes to it change
				// these settings, and ResetUserConfig will clear it.
				m_HostTableColumnSettings_0 = (ArrayList)_Settings_O;
			}
			else if (_ID_s == Key_DownloadedLogDirectorySettings_s)
			{
				m_DownloadedLogsDirectory_s = (string)_Settings_O;
			}
			else if (_ID_s == Key_SnmpLogEnabled_s)
			{
				m_SnmpLogEnabled_b = (bool)_Settings_O;
				// Applied to the shared logging switch at once, as on the load path.
				CUtility.LogsEnabled_b = m_SnmpLogEnabled_b;
			}
			else if (_ID_s == Key_LsmRemoteEnabled_s)
			{
				m_LsmRemoteEnabled_b = (bool)_Settings_O;
			}

			// The flag is set for any ID, including one that matches no branch and stores nothing.
			m_HasChanged_b = true;
		}

		public Hashtable GetSettings()
		{
			Hashtable 
				  configParams_O = new Hashtable()
				;

			// Numbers and flags are boxed into the table, so callers get independent values. The
			// column list added below is the live object.
			configParams_O.Add(Key_NumberOfClipThreshold_s       , m_NumberOfClipThreshold_U32       );
			configParams_O.Add(Key_RemCapThresholdInPercentage_s , m_RemCapThresholdInPercentage_U32 );
			configParams_O.Add(Key_SNMPPollingPeriodInSec_s      , m_SNMPPollingPeriodInSec_U32      );
			configParams_O.Add(Key_SNMPPollingTimeOutInMilliSec_s, m_SNMPTimeOutInMilliSec_U32       );
			configParams_O.Add(Key_ICMPPollingTimeOutInMilliSec_s, m_ICMPTimeOutInMilliSec_U32       );
			configParams_O.Add(Key_ICMPPollingEnabled_s          , m_ICMPPingPollingEnabled_b        );
			configParams_O.Add(Key_XTRebootEnabled_s             , m_Key_XTRebootEnabled_s_b         );
			configParams_O.Add(Key_ServerExplorerEnabled_s       , m_ServerExplorerEnabled_b         );

			configParams_O.Add(Key_HostTableColumnSettings_s     , m_HostTableColumnSettings_0       );

			configParams_O.Add(Key_DownloadedLogDirectorySettings_s , m_DownloadedLogsDirectory_s    );
			configParams_O.Add(Key_SnmpLogEnabled_s              , m_SnmpLogEnabled_b                );
			configParams_O.Add(Key_TemperatureInCelsius_s        , m_TemperatureInCelsius_b);
            configParams_O.Add(Key_LsmRemoteEnabled_s            , m_LsmRemoteEnabled_b);

            return configParams_O;
		}

		public bool AddGroup(string _GroupName_s)
		{
			// There is no check for an existing name, so duplicates are allowed and the name
			// lookups then find only the first. Always returns true.
			m_HostGroups_O.Add(new CHostGroup(_GroupName_s, new ArrayList()));

			m_HasChanged_b = true;

			return true;
		}

		public bool RemoveGroup(string _GroupName_s)
		{
			// Removes only the first group with this name. Returns false, leaving the change flag
			// untouched, when no group matches.
			for (int i = 0; i < m_HostGroups_O.Count; i++)
			{
				CHostGroup hostGroup_O = (CHostGroup)m_HostGroups_O[i];

				if (_GroupName_s == hostGroup_O.ToString())
				{
					m_HostGroups_O.RemoveAt(i);

					m_HasChanged_b = true;

					return true;
				}
			}

			return false;
		}

		public int GetNbGroups()
		{
			return m_HostGroups_O.Count;
		}

		public CHostGroup GetGroup(int _GroupIndex_n)
		{
			// Throws ArgumentOutOfRangeException for an index outside 0 to GetNbGroups() minus
			// one.
			return (CHostGroup)m_HostGroups_O[_GroupIndex_n];
		}

		public CHostGroup GetGroup(string _GroupName_s)
		{
			// Case-sensitive match on ToString; returns the first match, or null.
			for (int i = 0; i < m_HostGroups_O.Count; i++)
			{
				CHostGroup hostGroup_O = (CHostGroup)m_HostGroups_O[i];

				if (_GroupName_s == hostGroup_O.ToString())
				{
					return hostGroup_O;
				}
			}

			return null;
		}

        public ArrayList HostProperties_O
        {
            // A shallow copy, so callers can add or remove entries without affecting the list that
            // LoadUserConfig checks column names against.
            get { return (ArrayList)m_HostProperties.Clone(); }
        }


        public static ArrayList S_GetHostProperties()
        {
            // Each call returns a new list, and the host-table column choices appear in the order
            // the names are added here.
            ArrayList
                  hostProperties_O = new ArrayList();

            // Generic properties

            hostProperties_O.Add(CHostProperty.S_Device_s);
            hostProperties_O.Add(CHostProperty.S_IPAddress_s);
            hostProperties_O.Add(CHostProperty.S_Name_s);
            hostProperties_O.Add(CHostProperty.S_AlertState_s);
            hostProperties_O.Add(CHostProperty.S_SnmpNbTimeOut);
            hostProperties_O.Add(CHostProperty.S_SystemDate_s);
            hostProperties_O.Add(CHostProperty.S_SystemUpTime_s);
            hostProperties_O.Add(CHostProperty.S_SystemPhysicalMemory_s);
            hostProperties_O.Add(CHostProperty.S_DeviceProcessorLoad_s);
            hostProperties_O.Add(CHostProperty.S_PCFreeDiskSpace);
            hostProperties_O.Add(CHostProperty.S_RunningProcesses_s);
            hostProperties_O.Add(CHostProperty.S_MTU_s);
			hostProperties_O.Add(CHostProperty.S_Interface_s);
			hostProperties_O.Add(CHostProperty.S_HDR_s);

            // TorbetorCommon properties

            hostProperties_O.Add(CTorbetorPrdtProperty.S_Type_s);
            hostProperties_O.Add(CTorbetorPrdtProperty.S_SoftRev_s);
            hostProperties_O.Add(CTorbetorPrdtProperty.S_State_s);
            hostProperties_O.Add(CTorbetorPrdtProperty.S_SerialNumber_s);
            hostProperties_O.Add(CTorbetorPrdtProperty.S_AgentSoftRev_s);

            // TorbetorXserver properties

            hostProperties_O.Add(CTorbetorXsrvProperty.S_Genlock_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_AnalogLTC_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_PSU_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_LocalClips_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_IPAddressMtpc1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpc1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_OperStatusMtpc1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IpModeMtpc1_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_IPAddressMtpc2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpc2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpc2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_OperStatusMtpc2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IpModeMtpc2_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_IPAddressMtpcXNet_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IPMaskMtpcXNet_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_DefaultGatewayMtpcXNet_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_XNetPhys_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_OperStatusXnet_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbIpMask1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbIpMask2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbDefaultGateway2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbPort1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbPort2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_OperStatusGbe1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_OperStatusGbe2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbPhysIf1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GgbPhysIf2_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_ConController_s);
            // Adds one entry per controller port, for indexes 0 up to S_nbMaxController minus one.
            for (int i = 0; i < CTorbetorXsrvProperty.S_nbMaxController; i++)
            {
                hostProperties_O.Add(CTorbetorXsrvProperty.S_GetPortRS422ID(i));
            }

            hostProperties_O.Add(CTorbetorXsrvProperty.S_VideoStandard_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_AVChannels_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_CodecConfig_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_OnAirCodec_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IntraBitRate_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_IntraCodec_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_LongGopBitRate_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_LongGopCodec_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_LowResBitRate_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_LowResCodec_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec1_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec2_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec3_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec4_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec5_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec6_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec7_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec8_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec9_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec10_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec11_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacityRec12_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_SLSMSpeed01_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SLSMSpeed02_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SLSMNumberCam01_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SLSMNumberCam02_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_FieldCounterStatus_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_RemCapacity_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_NomCapacity_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_Raid_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_RaidType_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_DiskStatus_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_StorageType_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_FanHDX_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_PSUHDX_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_StrThermal_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_StrEnclType_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_StrLoopRec_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_StrRecMode_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_CfgMode);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_TimeSyncCfg);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_TimeSyncPeriod);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_ClipDefCopyMode);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTINbNetClips_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTIConnexionStatus_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTITraffic_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTIDBStatus_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTISpeed_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTINetName_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTINetNumber_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTIType_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTITypeCfg_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_SDTIClipEditByNetwork_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_XNetVisibility_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_XNetServer_s);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_GigEOpenConn_s);

            hostProperties_O.Add(CTorbetorXsrvProperty.S_HWRevision);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_BoardTemperature);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_CPUTemperature);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_MemoryTemperature);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_StorageTemperature);
            // The names are numbered from 1 while the second counter runs from 0 and only bounds
            // the loop. With S_MaxVCodec of 3, the loop adds S_VCodecTemperature followed by 1, 2
            // and 3.
            for (int videoCodecIndex = 1, videoCodecBoardIndex_0 = 0; videoCodecBoardIndex_0 < CTorbetorServerXServerMib.S_MaxVCodec; videoCodecIndex++, videoCodecBoardIndex_0++)
            {
                hostProperties_O.Add(CTorbetorXsrvProperty.S_VCodecTemperature + videoCodecIndex);
            }

            hostProperties_O.Add(CTorbetorXsrvProperty.S_Status);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_Locked);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_ClockMacAddress);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_FrameRate);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_MasterModule);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_Profile);
            hostProperties_O.Add(CTorbetorXsrvProperty.S_Domain);

            return hostProperties_O;

        }

        public string DownloadedLogsDirectory_s
		{
			get
			{
				// Holds the constructor default, the user file's value or one set through
				// SetSettings; it is empty when the file stored an empty element.
				return m_DownloadedLogsDirectory_s;
			}
		}

        public string NetConfigFilePath
        {
            // Empty when no network file is set; IsNetConfigFileValid tests the same value.
            get { return m_NetConfigFileName_s; }
        }

    }
}
