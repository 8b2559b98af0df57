/*
 * Holds a fixed-size trap target table and a next-index cursor; the constructor sizes the table
 * once and marks every entry NotInService.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace ZenroLin
{
	#region structure
	internal struct TRAPTARGETCONFIG
	{
		public TRAPTARGETCONFIG(UInt32 _MaxTrapTarget_U32)
		{
			// m_Count_U32 stays equal to the array length; a zero argument gives an empty table
			// and skips the loop.
			m_Count_U32 = _MaxTrapTarget_U32;
			m_TrapNextIndex_U32=0;
			m_TrapTargetTable_X = new TRAPTARGETENTRY[m_Count_U32];
			for( UInt32 i=0; i<m_Count_U32; i++)
			{
				m_TrapTargetTable_X[i].IpAddress_0 = new IPAddress( new byte[]{0x00,0x00,0x00,0x00});
				m_TrapTargetTable_X[i].TrapTargetEntryState_e = TrapTargetEntryState.NotInService;
			}
		}
		public UInt32 m_TrapNextIndex_U32;
		public UInt32 m_Count_U32;
		public TRAPTARGETENTRY[] m_TrapTargetTable_X;
	}
	#endregion
}
