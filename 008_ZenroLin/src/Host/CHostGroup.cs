//==============================================================================
//
// CHostGroup.cs
//
//==============================================================================

using System.Collections;

//******************************************************************************
//
// Class: CHostGroup
//
//******************************************************************************
namespace ZenroLin.Host
{
    public class CHostGroup
    {
        //==============================================================================
        //	General attributes
        //==============================================================================
        private ArrayList m_ListHosts_O;
        private string    m_GroupName_s;
        private bool      m_HasChanged_b;

        //******************************************************************************
        //
        // Constructor: CHostGroup
        //
        // Description: Used to instanciate a new Host group
        //
        // Parameters: 
        //  -_GroupName_s: Name of the group
        //  -_ListHosts_O: The list of hosts
        //
        //******************************************************************************
        public CHostGroup(string _GroupName_s, ArrayList _ListHosts_O)
        {
            m_GroupName_s       = _GroupName_s;
            // The list is held by reference, not copied, so changes made by the caller show up in
            // the group.
            m_ListHosts_O       = _ListHosts_O;
            m_HasChanged_b      = false;
        }

        //******************************************************************************
        //
        // Method: ToString
        //
        // Description: Return name of the host group
        //
        // Parameters: -
        //		
        // Return value: string: the name of the host group
        //
        //******************************************************************************
        public override string ToString()
        {
            return m_GroupName_s;
        }

        //******************************************************************************
        //
        // Method: GetHosts ()
        //
        // Description: Return read-only list of hosts
        //
        // Parameters: -
        //
        // Return value: ArrayList: list of hosts
        //
        //******************************************************************************
        public ArrayList GetHosts()
        {
            // The wrapper blocks callers from changing the list but still shows later changes made
            // through this group.
            return ArrayList.ReadOnly(m_ListHosts_O);
        }

        //******************************************************************************
        //
        // Method: HasChanged ()
        //
        // Description: A flag to know if something changed
        //
        // Parameters: -
        //
        // Return value: bool
        //
        //******************************************************************************
        public bool HasChanged
        {
            get
            {
                return m_HasChanged_b;
            }
            set
            {
                m_HasChanged_b = value;
            }
        }

        //******************************************************************************
        //
        // Method: GetStatus ()
        //
        // Description: Return the global status
        //
        // Parameters: - 
        //
        // Return value: AlertState
        //
        //******************************************************************************
        public AlertState GetStatus()
        {
            // An empty group reports Unknown, not OK.
            if (m_ListHosts_O.Count == 0)
            {
                return AlertState.Unknown;
            }

            // Worst state wins, in order NotOK > Warning > NotResponding (Unknown counts here) >
            // OK; other states leave the result as it is. For example, OK, Unknown, Warning gives
            // Warning.
            AlertState rc = AlertState.OK;

            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                IHost host = (IHost)m_ListHosts_O[i];
                switch (host.AlertState_e)
                {
                    case AlertState.NotOK:
                        rc = AlertState.NotOK;
                        break;
                    case AlertState.Unknown:
                    case AlertState.NotResponding:
                        if (rc == AlertState.OK)
                        {
                            rc = AlertState.NotResponding;
                        }
                        break;
                    case AlertState.Warning:
                        if (rc == AlertState.OK || rc == AlertState.NotResponding)
                        {
                            rc = AlertState.Warning;
                        }
                        break;
                }
                if (rc == AlertState.NotOK)
                {
                    // NotOK is the highest rank, so the loop stops early.
                    break;
                }
            }
            return rc;
        }

        //******************************************************************************
        //
        // Method: GetNbNACK_Alert ()
        //
        // Description: Return the number of NACK alert
        //
        // Parameters: -
        //
        // Return value: uint : number of NACK alert
        //
        //******************************************************************************
        public uint GetNbNACK_Alert()
        {
            uint NbNACKAlert_U32 = 0;
            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                IHost host = (IHost)m_ListHosts_O[i];
                // The uint sum wraps silently on overflow.
                NbNACKAlert_U32 += host.NbNACK_Alert_U32;
            }

            return NbNACKAlert_U32;
        }

        //******************************************************************************
        //
        // Method: AddHost ()
        //
        // Description: Add a new host in the group
        //
        // Parameters: 
        //  -_Host_0: The Host to add
        //		
        // Return value: -
        //
        //******************************************************************************
        public void AddHost(IHost _Host_0)
        {
            m_ListHosts_O.Add(_Host_0);
            m_HasChanged_b = true;
        }

        //******************************************************************************
        //
        // Method: InsertHost ()
        //
        // Description: Insert a new host in the group at the specified index position
        //
        // Parameters: 
        //  -_index_i: The index position
        //  -_Host_0:  The Host to add
        //		
        // Return value: -
        //
        //******************************************************************************
        public void InsertHost(int _index_i, IHost _Host_0)
        {
            m_ListHosts_O.Insert(_index_i, _Host_0);
            m_HasChanged_b = true;
        }

        //******************************************************************************
        //
        // Method: RemoveHost ()
        //
        // Description: Remove a host of the group
        //
        // Parameters: 
        //  -_Host_0 The Host to remove
        //		 
        // Return value: bool: True if removed otherwise false
        //
        //******************************************************************************
        public bool RemoveHost(IHost _Host_0)
        {
            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                IHost host = (IHost)m_ListHosts_O[i];
                // Hosts match by ToString, so the first host with the same text is removed even if
                // it is a different object.
                if (host.ToString() == _Host_0.ToString())
                {
                    m_ListHosts_O.RemoveAt(i);
                    m_HasChanged_b = true;

                    return true;
                }
            }
            return false;
        }

        //******************************************************************************
        //
        // Method: ReplaceHost ()
        //
        // Description: Replace a host by another one in the group
        //
        // Parameters: 
        //  - _OldHost_0: Host to replace 
        //  - _NewHost_O: Host to add
        //		
        // Return value: bool: True if replaced otherwise false
        //
        //******************************************************************************
        public bool ReplaceHost(IHost _OldHost_0, IHost _NewHost_O)
        {
            for (int i = 0; i < m_ListHosts_O.Count; i++)
            {
                IHost host = (IHost)m_ListHosts_O[i];
                // Matching is by ToString, as in RemoveHost; only the first match is replaced.
                if (host.ToString() == _OldHost_0.ToString())
                {
                    m_ListHosts_O[i] = _NewHost_O;
                    m_HasChanged_b = true;

                    return true;
                }
            }
            return false;
        }
    }
};
