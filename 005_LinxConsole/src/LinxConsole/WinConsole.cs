/*
 * Drives the 80x25 Windows console for the session. The constructor sets the title and colors,
 * hides the cursor, takes the standard output handle and removes the resize and maximize entries
 * from the window menu. SetSize then fixes the window and buffer to 80x25. WriteBorder,
 * WriteWaitMessage and RefreshConnectStatus draw status text with System.Console. Write copies
 * character/attribute byte pairs into a 2000-cell buffer and pushes it to the constructor's handle
 * in one WriteConsoleOutput call.
 */
using CsMidevel.MidevelWin32;
using System;
using System.Runtime.InteropServices;

namespace LinxConsole
{
    public class WinConsole
    {
        private const Int32 POSITION_VERSION = 60;

        /// <summary>
        /// The payload is read as byte pairs: character, then attribute, one pair per cell in row
        /// order.
        /// </summary>
        public Boolean Write(UInt32 payloadSize, Byte[] pPayload)
        {
            UInt32 i, j;
            UInt32 cellCount = payloadSize / 2;

            // The cell count is capped by both the buffer (2000 cells) and the real array length.
            // For example, payloadSize 4000 with a 10-byte array gives 5 cells. Cells past the
            // count keep their previous contents, yet the whole buffer is still written out.
            if (cellCount > (UInt32)_screenBuffer.Length)
            {
                cellCount = (UInt32)_screenBuffer.Length;
            }
            if (cellCount > (UInt32)(pPayload.Length / 2))
            {
                cellCount = (UInt32)(pPayload.Length / 2);
            }

            for (i = j = 0; i < cellCount; i++)
            {
                _screenBuffer[i].Character = pPayload[j++];
                _screenBuffer[i].Attributes = pPayload[j++];
            }

            // Returns the result of the Win32 call, so a failed write shows up as false rather
            // than as an exception.
            return MidevelWin32.WriteConsoleOutput(_mConsoleHandler, _screenBuffer, _bufferSize, _bufferCoord, ref _writeRegion);
        }

        public void WriteWaitMessage(String localIp, String serverIp)
        {
            // Text is placed at column 2 of fixed rows (3, 20 and 21) and overwrites whatever is
            // already there.
            const Int32 x = 2;
            Int32 y = 3;

            Console.ForegroundColor = ConsoleColor.Gray;
            var msg1 = String.Format("Connecting station {0} to server {1}", localIp, serverIp);
            Console.SetCursorPosition(x, y++);
            Console.Write(msg1);

            y = 20;
            Console.ForegroundColor = ConsoleColor.Green;
            var msg3 = String.Format("When connected, press:");
            Console.SetCursorPosition(x, y++);
            Console.Write(msg3);

            var msg4 = String.Format("<F11> to close remote connection and leave the application");
            Console.SetCursorPosition(x, y++);
            Console.Write(msg4);
        }

        public void RefreshConnectStatus(UInt32 nbRetry, UInt32 lastRetryReturnCode)
        {
            Console.ForegroundColor = ConsoleColor.Gray;
            // For example, retry 7 with code 0x102 gives "[0007] Press <F11> to cancel process
            // (0x00000102)". Padding keeps the line a fixed width while it is rewritten in place
            // on row 5.
            var msg2 = String.Format("[{0:d4}] Press <F11> to cancel process (0x{1:X8})", nbRetry, lastRetryReturnCode);
            Console.SetCursorPosition(2, 5);
            Console.Write(msg2);
        }

        #region Private Method

        #region Init methods

        public WinConsole(String appVersionStr, String title)
        {
            _appVersionStr = appVersionStr;
            // 80 * 25 = 2000 cells, one per screen position. This matches _bufferSize and caps the
            // cell count in Write.
            _screenBuffer = new MidevelWin32.CHAR_INFO[LINX_CONSOLE_WIDTH * LINX_CONSOLE_HEIGHT];
            _bufferSize = new MidevelWin32.COORD(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
            _bufferCoord = new MidevelWin32.COORD(0, 0);
            _writeRegion = new MidevelWin32.SMALL_RECT(0, 0, LINX_CONSOLE_WIDTH, LINX_CONSOLE_WIDTH);

            Console.Title = "[" + title + "] Press ALT-C for CTRL-C and CTRL-TAB for ALT-TAB";
            Console.ForegroundColor = ConsoleColor.White;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.CursorVisible = false;

            // The handle is taken once here and reused by every Write call.
            _mConsoleHandler = GetConsoleHandle();

            DisableResize();
        }

        public void SetSize()
        {
            Console.SetWindowPosition(0, 0);
            // The window is shrunk to 1x1 first because the buffer may not be set smaller than the
            // current window. The window is then grown to the new 80x25 buffer.
            Console.SetWindowSize(1, 1);
            Console.SetBufferSize(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
            Console.SetWindowSize(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
            Console.Clear();
        }

        private IntPtr GetConsoleHandle()
        {
            return MidevelWin32.GetStdHandle(new IntPtr(-11)); // STD_OUTPUT_HANDLE
        }

        #endregion Init methods

        /// <summary>
        /// Draws with System.Console on a blue background. The layout relies on each string piece
        /// filling exactly one 80-column row, so the text wraps without newlines.
        /// </summary>
        public void WriteBorder()
        {
            Console.BackgroundColor = ConsoleColor.Blue;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.Clear();
            Console.Write(
                "                                                                                " +
                "╒═════════════════════════════════ LinxConsole ════════════════════════════════╕" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                "│                                                                              │" +
                GetLastLineWithVersion()
            );
        }

        private String GetLastLineWithVersion()
        {
            // For example, version "1.2" gives " v 1.2 " (7 characters), which replaces characters
            // 60 to 66, so the line stays 80 long. A version string longer than 20 characters in
            // this form makes Remove throw ArgumentOutOfRangeException.
            String versionStr = " v " + _appVersionStr + " ";
            var lastLine = GetLastLine();
            return lastLine.Remove(POSITION_VERSION, versionStr.Length).Insert(POSITION_VERSION, versionStr);
        }

        private static String GetLastLine()
        {

            // 1 corner + 78 dashes + 1 corner = 80 characters, one full row.
            var line = "└";
            // 80 caracters - 2 byte (Angle)
            for (var i = 0; i < 78; i++)
            {
                line += "─";
            }
            line += "┘";
            return line;
        }

        #endregion Private Method

        #region Data Members
        private void DisableResize()
        {
            // Removing the Size and Maximize entries from the window's system menu keeps the user
            // from resizing or maximizing the console. Nothing is removed when there is no console
            // window.
            var wndHandle = GetConsoleWindow();
            var sysMenu = GetSystemMenu(wndHandle, false);

            if (wndHandle != IntPtr.Zero)
            {
                DeleteMenu(sysMenu, SC_MAXIMIZE, MF_BYCOMMAND);
                DeleteMenu(sysMenu, SC_SIZE, MF_BYCOMMAND);
            }
        }

        [DllImport("user32.dll")]
        public static extern int DeleteMenu(IntPtr hMenu, Int32 nPosition, Int32 wFlags);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern IntPtr GetConsoleWindow();


        /// <summary>
        /// With MF_BYCOMMAND, DeleteMenu treats nPosition as a command id such as SC_SIZE, not as a
        /// menu index.
        /// </summary>
        private const Int32 MF_BYCOMMAND = 0x00000000;
        public const Int32 SC_CLOSE = 0xF060;
        public const Int32 SC_MINIMIZE = 0xF020;
        public const Int32 SC_MAXIMIZE = 0xF030;
        public const Int32 SC_SIZE = 0xF000;

        /// <summary>
        /// The fixed screen size, used for the cell buffer, the buffer COORD and SetSize.
        /// </summary>
        private const Int32 LINX_CONSOLE_WIDTH = 80;
        private const Int32 LINX_CONSOLE_HEIGHT = 25;

        private readonly String _appVersionStr;
        private readonly IntPtr _mConsoleHandler;
        private readonly MidevelWin32.CHAR_INFO[] _screenBuffer;
        private readonly MidevelWin32.COORD _bufferSize;
        private readonly MidevelWin32.COORD _bufferCoord;
        /// <summary>
        /// Not readonly because it is passed by ref to WriteConsoleOutput, which may update it with
        /// the area actually written.
        /// </summary>
        private MidevelWin32.SMALL_RECT _writeRegion;

        #endregion Data Members
    }
}
