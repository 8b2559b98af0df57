/*
 * Key codes and modifier bits that LinxKey packs into one ushort. Special keys use values from
 * 0x100 to 0x117, and printable keys use their character code. Shift, Ctrl and Alt each own one
 * bit above that range, so a combined code stays readable.
 */
namespace LinxConsole
{
    public class KeyboardConst
    {
        /// <summary>
        /// Each modifier is a single bit at or above 0x1000, so OR-ing it with any key code here
        /// keeps both parts intact. For example, CTRL | K_UP = 0x2000 | 0x010D = 0x210D.
        /// </summary>
        public const ushort SHIFT = 0x4000 /* 16384 */;
        public const ushort CTRL = 0x2000 /* 8192 */;
        public const ushort ALT = 0x1000 /* 4096 */;
        public const ushort K_HOME = 0x0111 /* PELRENOR_KEY_CODE_HOME*/;
        public const ushort K_PGUP = 0x0112 /* PELRENOR_KEY_CODE_PAGEUP */;
        public const ushort K_END = 0x0113 /* PELRENOR_KEY_CODE_END */;
        public const ushort K_PGDOWN = 0x0114 /* PELRENOR_KEY_CODE_PAGEDOWN */;
        public const ushort K_INSERT = 0x0117 /* PELRENOR_KEY_CODE_INSERT */;
        public const ushort K_DEL = 0x010C /* PELRENOR_KEY_CODE_DELETE */;
        public const ushort K_UP = 0x010D /*  PELRENOR_KEY_CODE_UP */;
        public const ushort K_DOWN = 0x010E /* PELRENOR_KEY_CODE_DOWN */;
        public const ushort K_LEFT = 0x010F /* PELRENOR_KEY_CODE_LEFT */;
        public const ushort K_RIGHT = 0x0110 /* PELRENOR_KEY_CODE_RIGHT*/;
        public const ushort K_TAB = 0x09;
        public const ushort VK_RETURN = 0x0D /* PELRENOR_KEY_CODE_ENTER */;
        public const ushort VK_ESCAPE = 0x1B /* PELRENOR_KEY_CODE_ESCAPE */;
        public const ushort VK_IME_ON = 0x16;
        public const ushort VK_FINAL = 0x18;
    }
}
