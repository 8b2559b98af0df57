using System;

namespace SNMPDll
{
    //******************************************************************************
    //
    // Enum: ErrorType
    //
    // Description: Kind of SNMP error kept by CSNMPError
    //	
    //******************************************************************************
    public enum ErrorType
    {
        None                    = 0,
        SnmpClassException      = 1,        // Transport error (see SnmpClassStatus)
        SnmpClassicType         = SnmpClassException,
        SnmpPdpErrorException   = 2         // Error status returned by the agent (see SnmpErrorStatus)
    }

    //******************************************************************************
    //
    // Enum: SnmpClassStatus
    //
    // Description: Transport status of an SNMP exchange
    //	
    //******************************************************************************
    public enum SnmpClassStatus
    {
        Success             = 0,
        Error               = -1,           // Malformed answer or other failure
        Timeout             = -5,           // No answer before the time out
        BadAddress          = -18,          // Host name or address can't be resolved
        UdpReceiveFailed    = -21           // UDP port can't be opened or read
    }

    //******************************************************************************
    //
    // Class: CSNMPError
    //
    // Description: Last error of an SNMP request or of the trap listener
    //	
    //******************************************************************************
    public class CSNMPError
    {
        public string           ErrorDescription_s;
        public ErrorType        ExceptionType_e;
        public SnmpClassStatus  SnmpClassStatus;
        public int              SnmpErrorStatus;        // PDU error-status (Org.Snmp.Snmp_pp.SnmpError codes)

        public CSNMPError(ErrorType _ExceptionType_e, SnmpClassStatus _SnmpClassStatus, int _SnmpErrorStatus, string _ErrorDescription_s)
        {
            ExceptionType_e     = _ExceptionType_e;
            SnmpClassStatus     = _SnmpClassStatus;
            SnmpErrorStatus     = _SnmpErrorStatus;
            ErrorDescription_s  = _ErrorDescription_s;
        }

        public override string ToString()
        {
            return ErrorDescription_s;
        }
    }
}
