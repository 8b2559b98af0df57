/*
 * Keeps a named, ordered list of CHost objects and folds their states into one group result.
 * AddHost and InsertHost always raise the HasChanged flag, and RemoveHost and ReplaceHost raise it
 * when they find a match. Only the caller clears the flag, through the setter. GetStatus and
 * GetNbNACK_Alert walk the list on every call, so they follow each host's current AlertState_e and
 * NbNACK_Alert_U32. CXNetMgr sums and combines these results across all groups.
 */
using System;
using System.Collections;

namespace ZenroLin
{
    public class CHostGroup
    {
        /// <summary>
        /// The list is stored by reference, so changes made through the caller's ArrayList show up
        /// in the group, and the reverse also holds.
        /// </summary>
        public CHostGroup(string _GroupName_s, ArrayList _ListHosts_O)
        {
            m_GroupName_s = _GroupName_s;
            m_ListHosts_O = _ListHosts_O;
            m_HasChanged_b = false;
        }

        override public string ToString()
        { 
            return m_GroupName_s;
        }

        /// <summary>
        /// Callers cannot add or remove through this wrapper, but it still reflects later changes
        /// to the group's list.
        /// </summary>
        public ArrayList GetHosts()
        {
            return ArrayList.ReadOnly(m_ListHosts_O);
        }

        public bool HasChanged
        {
            set { m_HasChanged_b = value; }
            get { return m_HasChanged_b; }   
        }

        /// <summary>
        /// Precedence is NotOK, then Warning, then NotResponding, then OK. A host in Unknown counts
        /// as NotResponding, and Property leaves the result unchanged. An empty group yields
        /// Unknown. Example: hosts OK, Unknown, Warning give OK, then NotResponding, then Warning.
        /// A NotOK host ends the scan at once, since nothing outranks it.
        /// </summary>
        public AlertState GetStatus()
        {
            if (m_ListHosts_O.Count == 0)
            {
                return AlertState.Unknown;
            }

            AlertState retStatus_e = AlertState.OK;

            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                CHost lHost = (CHost)m_ListHosts_O[i];
                switch (lHost.AlertState_e)
                {
                    case AlertState.NotOK:
                        retStatus_e = AlertState.NotOK;
                        break;
                    case AlertState.NotResponding:
                    case AlertState.Unknown:
                        if (retStatus_e == AlertState.OK)
                         {
                             retStatus_e = AlertState.NotResponding;
                         }
                        break;
                    case AlertState.Warning:
                         if (retStatus_e == AlertState.OK || retStatus_e == AlertState.NotResponding)
                         {
                             retStatus_e = AlertState.Warning;
                         }
                        break;
                }
                if (retStatus_e == AlertState.NotOK)
                {
                    break;
                }
            }
            return retStatus_e;
        }

        public UInt32 GetNbNACK_Alert()
        {
            UInt32 retNbNACK_Alert_U32 = 0;
            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                CHost lHost = (CHost)m_ListHosts_O[i];
                retNbNACK_Alert_U32 += lHost.NbNACK_Alert_U32;
            }
            return retNbNACK_Alert_U32;
        }

        public void AddHost(CHost _Host_0)
        {
            m_ListHosts_O.Add(_Host_0);
            m_HasChanged_b = true;
        }

        public void InsertHost(int _index_i, CHost _Host_0)
        {
            m_ListHosts_O.Insert(_index_i, _Host_0);
            m_HasChanged_b = true;
        }

        /// <summary>
        /// Hosts are matched by HostId_s rather than by reference, and only the first match is
        /// removed. When no host has that id it returns false and leaves HasChanged untouched.
        /// </summary>
        public bool RemoveHost(CHost _Host_0)
        {
            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                CHost lHost = (CHost)m_ListHosts_O[i];
                if (lHost.HostId_s == _Host_0.HostId_s)
                {
                    m_ListHosts_O.RemoveAt(i);
                    m_HasChanged_b = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same id matching as RemoveHost. The new host takes the old one's position, and
        /// its own id need not match.
        /// </summary>
        public bool ReplaceHost(CHost _OldHost_0, CHost _NewHost_O)
        {
            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                CHost lHost = (CHost)m_ListHosts_O[i];
                if (lHost.HostId_s == _OldHost_0.HostId_s)
                {
                    m_ListHosts_O[i] = _NewHost_O;
                    m_HasChanged_b = true;
                    return true;
                }
            }
            return false;
        }

        private string m_GroupName_s;
        private ArrayList m_ListHosts_O;
        private bool m_HasChanged_b; 
       }
 }
