/*
 * Polling option flags: bits 0x0100 to 0x0400 pick the host type, and the low byte selects a
 * server operation. Example: POLLING_SERVER_STATUS is 0x0200 | 0x0010 = 0x0210, so masking it with
 * POLLING_SERVER or with 0x0010 gives a non-zero result.
 */
using System;

namespace ZenroLin
 {
    public class Constants
    {
        public static UInt16 POLLING_NO_OPTIONS = 0x0000;
        public static UInt16 POLLING_HOSTTYPE   = 0x0100;
        public static UInt16 POLLING_SERVER     = 0x0200;
        public static UInt16 POLLING_PC         = 0x0400;

        public static UInt16 POLLING_SERVER_INSTALLATION      = (UInt16)(POLLING_SERVER | 0x0001);
        public static UInt16 POLLING_SERVER_EXTRACTLOG        = (UInt16)(POLLING_SERVER | 0x0002);
        public static UInt16 POLLING_SERVER_DISCOVERY         = (UInt16)(POLLING_SERVER | 0x0004);
        public static UInt16 POLLING_SERVER_CONFIG            = (UInt16)(POLLING_SERVER | 0x0008);
        public static UInt16 POLLING_SERVER_STATUS            = (UInt16)(POLLING_SERVER | 0x0010);
        public static UInt16 POLLING_SERVER_TRAPTARGETCONFIG  = (UInt16)(POLLING_SERVER | 0x0020);
    }
}
