/*
 * Base for MIB readers: requests OID values through a shared CSNMP object in batches and passes
 * each batch's results to the subclass Update, which stores them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;

namespace ZenroLin.Host
{
	internal abstract class CMib
	{
		public CMib( CSNMP _Snmp_O )
		{
			m_Snmp_O = _Snmp_O;
		}

		protected	SnmpErrorType	GetValues			( Hashtable _htParams, ArrayList _OIDs_O )
		{
			if ( _OIDs_O.Count == 0 )
			{
				return SnmpErrorType.NoError;
			}
			
			SNMP_GET_PARAM SnmpGetParamIn;
			
			SnmpGetParamIn.Operation_e   = SnmpOperation.GetValues;
			SnmpGetParamIn.htPollParams  = _htParams;
			
			SNMP_DATA SnmpDataOut;
						
			do
			{
				// split the result since length may be high 
				int iLength						= _OIDs_O.Count < 38 ? _OIDs_O.Count : 38;
				string[] pOIDs_c				= new string[iLength];
				for ( int i = 0; i < iLength; i++ )
				{
					string OIDstring_s		= (string) _OIDs_O[i];
					pOIDs_c[i]				= OIDstring_s;
				}

				// This consumes the caller's list: sent OIDs are removed, so it is empty after
				// success and holds only unsent OIDs after an error. For example, 100 OIDs go out
				// as 38, 38 and 24.
				_OIDs_O.RemoveRange( 0, iLength );
				SnmpGetParamIn.pOIDs		= pOIDs_c;

				// Launch snmp request
				SnmpDataOut					= m_Snmp_O.SnmpGetRequest( SnmpGetParamIn );
				// The first failing batch ends the loop, and batches already given to Update stay
				// applied.
				if ( SnmpDataOut.ErrorStatus_X.m_SnmpErrorType_e != SnmpErrorType.NoError )
				{
					return SnmpDataOut.ErrorStatus_X.m_SnmpErrorType_e;
				}
				// udpate specific 
				Update( SnmpDataOut.htResults );
			}
			while( _OIDs_O.Count > 0 );
			return SnmpErrorType.NoError;
		}

		public IPAddress GetIpAddress()
		{
			return m_Snmp_O.GetIpAddress();
		}

		public String hostNameOrIpAddress
		{
			get
			{
				return m_Snmp_O.hostNameOrIpAddress;
			}
		}

		public abstract void Update( Hashtable _htPollResults_O );

		protected CSNMP m_Snmp_O;
	}
}
