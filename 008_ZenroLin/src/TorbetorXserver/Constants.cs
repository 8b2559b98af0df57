/*
 * Polling option flags combined with bitwise OR. The upper byte picks the target kind (host type,
 * server or PC), and the low bits pick a server operation.
 */
namespace ZenroLin.TorbetorXserver
{
    public class Constants
    {
        public static ushort POLLING_NO_OPTIONS = 0x0000;
        public static ushort POLLING_HOSTTYPE = 0x0100;
        public static ushort POLLING_SERVER = 0x0200;
        public static ushort POLLING_PC = 0x0400;


        /// <summary>
        /// Each server option adds its own bit to the server flag, so STATUS is 0x0200 | 0x0010 =
        /// 0x0210.
        /// </summary>
        public static ushort POLLING_SERVER_INSTALLATION = (ushort)(POLLING_SERVER | 0x0001);
        public static ushort POLLING_SERVER_EXTRACTLOG = (ushort)(POLLING_SERVER | 0x0002);
        public static ushort POLLING_SERVER_DISCOVERY = (ushort)(POLLING_SERVER | 0x0004);
        public static ushort POLLING_SERVER_CONFIG = (ushort)(POLLING_SERVER | 0x0008);
        public static ushort POLLING_SERVER_STATUS = (ushort)(POLLING_SERVER | 0x0010);
    }
}
