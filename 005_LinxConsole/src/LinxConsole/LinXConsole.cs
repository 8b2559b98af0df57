/*
 * Runs a remote text console. It connects over TCP through the Linx library to a server address
 * taken from the command line, sends queued keystrokes, polls for screen contents and paints the
 * returned 80x25 character/attribute cells directly into the Windows console buffer. All the work
 * happens inside the constructor: it parses the arguments, initialises Linx and sizes the console,
 * then repeats DoConnect, LinxConsoleLoop and DoDisconnect until the loop returns the status that
 * means quit. Keystrokes become 16-bit codes carrying SHIFT, CTRL and ALT bits and are stored as
 * little-endian byte pairs in a shared buffer that the polling step drains. Delete disconnects and
 * shuts Linx down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CsMidevel.MidevelWin32;
using LinxCsApi;
using CsMidevel.MidevelFile;
using CsMidevel.MidevelSocket;
using System.Reflection;
using System.Threading;

namespace LinxConsole
{
    /// <summary>
    /// Holds the console handle, the screen cell buffer, the pending keystroke buffer and the
    /// connection state shared by the connect, poll and disconnect steps.
    /// </summary>
    public class LinxConsole
    {
        const uint TIMEOUTCONNECT = 1000;
        const uint TIMEOUTTCP = 2000;
        const byte TORBETOR_DATABASE = 0x80;
        const byte TORBETOR_LINX_MISC = 0x75;
        const byte TORBETOR_LINX_MISC_ECHO = 0x01;

        /// <summary>
        /// Screen geometry in cells; the screen buffer, window and console buffer are all sized
        /// from these two values, so 2000 cells in total.
        /// </summary>
        const int LINX_CONSOLE_WIDTH = 80;
        const int LINX_CONSOLE_HEIGHT = 25;

        // Virtual key uniquely defined (SDL_Scancode), using unused positions. Doesn't care about Shift, Alt key
        const UInt16 SHIFT = 0x4000;
        /// <summary>
        /// CTRL and ALT are separate high bits ORed into a key code, so Ctrl+Alt+C carries both
        /// 0x2000 and 0x1000 above the character 0x43.
        /// </summary>
        const UInt16 CTRL = 0x2000;
        const UInt16 ALT = 0x1000;
        /// <summary>
        /// Navigation keys get codes at 0x10C and above, past the 0x100-0x109 range used for
        /// F1-F10, so they never collide with a character or with each other.
        /// </summary>
        const UInt16 K_HOME = 0x111;
        const UInt16 K_PGUP = 0x112;
        const UInt16 K_END = 0x113;
        const UInt16 K_PGDOWN = 0x114;
        const UInt16 K_INSERT = 0x117;
        const UInt16 K_DEL = 0x10C;
        const UInt16 K_UP = 0x10D;
        const UInt16 K_DOWN = 0x10E;
        const UInt16 K_LEFT = 0x10F;
        const UInt16 K_RIGHT = 0x110;
        /// <summary>
        /// Same value as the ASCII tab character, so a tab typed with Ctrl matches CTRL | K_TAB
        /// directly.
        /// </summary>
        const UInt16 K_TAB = 0x0009;
        // Shift/Alt key to be added to single char return code

        const int MAX_KEYBOARD_BUFFER = 32;

        /// <summary>
        /// Standard output handle used by WriteConsoleOutput; it stays zero until the constructor
        /// fetches it after Linx initialises.
        /// </summary>
        private IntPtr mConsole_h;
        /// <summary>
        /// One CHAR_INFO per screen cell, filled from each server reply and written to the console
        /// as a whole.
        /// </summary>
        private MidevelWin32.CHAR_INFO[] mpScreenBuffer_X;
        private MidevelWin32.COORD mBufferSize_X;
        private MidevelWin32.COORD mBufferCoord_X;
        private MidevelWin32.SMALL_RECT mWriteRegion_X;
        private MidevelWin32.SMALL_RECT mReadRegion_X;

        /// <summary>
        /// Number of valid bytes in mpKeyboardData_U8. It grows by two per key and is reset to zero
        /// after each transaction.
        /// </summary>
        private UInt32 mNbKeyData_U32;
        /// <summary>
        /// 32 bytes hold at most 16 pending keys; a key that arrives when no two bytes are free is
        /// dropped.
        /// </summary>
        private byte[] mpKeyboardData_U8;
        /// <summary>
        /// Four address bytes for this station and the server, replaced by the /l and /x switches
        /// in ParseCommandLine.
        /// </summary>
        private byte[] mpLocalIp_U8;
        private byte[] mpXtIp_U8;

        /// <summary>
        /// Set by LINX_IpConnect in DoConnect, used by every transaction and reset to zero in
        /// DoDisconnect.
        /// </summary>
        private UInt32 mConnectionId_h;
        /// <summary>
        /// Passed to LINX_DisconnectDspPort and zeroed in DoDisconnect.
        /// </summary>
        private UInt32 mDspChannelId_h;
        private string mpName_c = "";

        /// <summary>
        /// Milliseconds between screen polls when no key is pending; 250 by default, and the /r
        /// switch cannot set it below 50.
        /// </summary>
        private int mPollingPeriod_i;

        /// <summary>
        /// The constructor runs the whole session, so the instance is only created and then left.
        /// </summary>
        static void Main(string[] _ppArg_c)
        {
            LinxConsole Linx_V = new LinxConsole(_ppArg_c);
        }


        /// <summary>
        /// Performs the complete program run. If the uninstall check handles the arguments,
        /// everything else is skipped except the final Delete.
        /// </summary>
        public LinxConsole(string[] _ppArg_c)
        {
            LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM LinxInitParameter_X;
            UInt32 Sts_U32;
            bool Quit_B;

            mConsole_h = System.IntPtr.Zero;
            mpScreenBuffer_X = new MidevelWin32.CHAR_INFO[LINX_CONSOLE_WIDTH * LINX_CONSOLE_HEIGHT];
            mBufferSize_X = new MidevelWin32.COORD(LINX_CONSOLE_WIDTH,LINX_CONSOLE_HEIGHT);
            mBufferCoord_X = new MidevelWin32.COORD(0,0);
            mWriteRegion_X = new MidevelWin32.SMALL_RECT(0,0,LINX_CONSOLE_WIDTH,LINX_CONSOLE_WIDTH);
            mReadRegion_X = new MidevelWin32.SMALL_RECT(0, 0, LINX_CONSOLE_WIDTH, LINX_CONSOLE_WIDTH);

            mNbKeyData_U32 = 0;
            mpKeyboardData_U8 = new byte [MAX_KEYBOARD_BUFFER];
            mpLocalIp_U8 = new byte[4];
            mpXtIp_U8 = new byte[4];

            mConnectionId_h = 0;
            mDspChannelId_h = 0;

            mPollingPeriod_i = 250;

            Sts_U32 = 0;

            // ParseCommandLine must run before Linx initialisation because it fills mpLocalIp_U8,
            // which the init parameters point to.
            if (!MidevelUninstall.CheckUninstall(_ppArg_c))
            {
                ParseCommandLine(_ppArg_c);

                // Linx init parameters init (no tcp)
                LinxInitParameter_X = new LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM(0);
                // The local address is set only after the parameter struct is built, so that it
                // overrides whatever the struct constructor set.
                LinxInitParameter_X.pLocalMtpcIpAddress_U8 = mpLocalIp_U8;

                // Linx library initialisation
                Sts_U32 = LinxCsApi.LinxCsApi.LINX_Initialize(ref LinxInitParameter_X);
                // A nonzero status from LINX_Initialize skips the console setup and the connection
                // loop, leaving only Delete.
                if (Sts_U32 == 0)
                {
                    // The window is positioned at the origin both before and after resizing; the
                    // buffer can then match the 80x25 window exactly, so no scrollback exists.
                    Console.SetWindowPosition(0, 0);
                    Console.SetWindowSize(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
                    Console.SetBufferSize(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
                    Console.SetWindowPosition(0, 0);
                    Console.CursorVisible = false;
                    Console.Title = "[" + mpName_c + "] Press ALT-C for CTRL-C and CTRL-TAB for ALT-TAB";

                    Console.ForegroundColor = ConsoleColor.White;
                    Console.BackgroundColor = ConsoleColor.Black;
                    Console.Clear();


                    // Get the stdhandle
                    mConsole_h = MidevelWin32.GetStdHandle((System.IntPtr)MidevelWin32.STD_OUTPUT_HANDLE);

                    do
                    {
                        // Quit is the default, so a failed DoConnect ends the program. The only
                        // failure DoConnect returns is F11, which yields 0xC0090220.
                        Quit_B = true;

                        Sts_U32 = DoConnect();
                        if (Sts_U32 == 0)
                        {
                            Sts_U32 = LinxConsoleLoop();

                            // A error requiring a new connexion ?
                            Quit_B = Sts_U32 == 0xC0090220;

                            DoDisconnect();
                        }
                    }
                    while (!Quit_B);
                }
            }

            Delete();
        }

        /// <summary>
        /// Calls Delete once more when the object is finalised, after the constructor has already
        /// called it.
        /// </summary>
        ~LinxConsole()
        {
            Delete();
        }


        /// <summary>
        /// Closes the DSP port and the IP connection before shutting the Linx library down, so the
        /// handles are released while the library is still active.
        /// </summary>
        public void Delete()
        {
            DoDisconnect();

            // Clear Linx
            LinxCsApi.LinxCsApi.LINX_Shutdown();
        }

        /// <summary>
        /// Runs Delete for any control event, swallows any exception it throws and returns true,
        /// which reports the event as handled.
        /// </summary>
        private bool ConsoleCtrlHandlerFunction(MidevelWin32.CtrlTypes _CtrlType_E)
        {
            try
            {
                // Delete
                Delete();
            }
            catch
            {

            }
            return true;
        }

        /// <summary>
        /// Draws the connection screen, then retries LINX_IpConnect with no delay until it succeeds
        /// or F11 is held. It returns 0 on success and 0xC0090220 on cancel.
        /// </summary>
        private UInt32 DoConnect()
        {
            UInt32 Sts_U32;
            UInt32 Elapse_U32;
            LinxCsApi.LinxCsApi.LINX_IPADDRESS Local_X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0), XT_X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
            string pLocalIp_c;
            string pXtIp_c;
            string pMsg_c;
            string pVersion_c;


            // The four stored bytes are turned into Linx address structs with port 0, then into
            // strings for display.
            LinxCsApi.LinxCsApi.LINX_SetIpAddress(mpLocalIp_U8[0], mpLocalIp_U8[1], mpLocalIp_U8[2], mpLocalIp_U8[3], 0, ref Local_X);
            LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref Local_X, out pLocalIp_c);
            LinxCsApi.LinxCsApi.LINX_SetIpAddress(mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], 0, ref XT_X);
            LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref XT_X, out pXtIp_c);

            // The assembly version is shown in the bottom border of the frame.
            pVersion_c = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Console screen preparation
            Console.BackgroundColor = System.ConsoleColor.Blue;
            Console.ForegroundColor = System.ConsoleColor.Gray;
            Console.Clear();

            Console.SetCursorPosition(0, 0);  Console.Write("                                                                                ");
            Console.SetCursorPosition(0, 1);  Console.Write("╒═════════════════════════════════ LinxConsole ════════════════════════════════╕");
            Console.SetCursorPosition(0, 2);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 3);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 4);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 5);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 6);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 7);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 8);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 9);  Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 10); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 11); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 12); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 13); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 14); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 15); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 16); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 17); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 18); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 19); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 20); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 21); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 22); Console.Write("│                                                                              │");
            Console.SetCursorPosition(0, 23); Console.Write("└────────────────────────────────────────────────── v "+pVersion_c +" j.doe@mail.example ─┘");


            int X_i, Y_i;

            X_i = 2;
            Y_i = 3;
            Console.ForegroundColor = System.ConsoleColor.Gray;
            pMsg_c = string.Format("Connecting station {0} to server {1}", pLocalIp_c, pXtIp_c);
            Console.SetCursorPosition(X_i, Y_i++);
            Console.Write(pMsg_c);

            // Instructions start at row 20, below the status lines at rows 3 and 5.
            Y_i = 20;
            Console.ForegroundColor = System.ConsoleColor.Green;
            pMsg_c = string.Format("When connected, press:");
            Console.SetCursorPosition(X_i, Y_i++);
            Console.Write(pMsg_c);
            pMsg_c = string.Format("<F11> to close remote connection and leave the application");
            Console.SetCursorPosition(X_i, Y_i++);
            Console.Write(pMsg_c);


            pMsg_c = string.Format("TCP Connect {0} to {1} using the Linx protocol\r\n", pLocalIp_c, pXtIp_c);

            bool Valid_B = false;

            UInt32 TickElapse_U32;
            TickElapse_U32 = MidevelWin32.GetTickCount();

            // Counts attempts; each pass prints the counter and the last status, for example
            // "[0003] ... (0xNNNNNNNN)" on the third failed try.
            Elapse_U32 = 0;
            do
            {
                X_i = 2;
                Y_i = 4;

                Elapse_U32++;

                Sts_U32 = LinxCsApi.LinxCsApi.LINX_IpConnect(ref XT_X, ref mConnectionId_h);

                Console.ForegroundColor = System.ConsoleColor.Gray;
                pMsg_c = string.Format("[{0:d4}] Press <F11> to cancel process (0x{1:X8})", Elapse_U32, Sts_U32);
                Console.SetCursorPosition(2, 5);
                Console.Write(pMsg_c);

                if (Sts_U32 == 0)
                {
                    Valid_B = true;
                }
                // GetAsyncKeyState reads the physical key state without consuming console input,
                // so F11 is noticed even while connect calls are repeating.
                if (MidevelWin32.GetAsyncKeyState((int)System.ConsoleKey.F11) != 0)
                {
                    // Cancel is reported with the same status that LinxConsoleLoop uses for
                    // quitting, so the constructor exits instead of retrying.
                    Sts_U32 = 0xC0090220;
                    Valid_B = true;
                }
            }
            while (!Valid_B);

            return Sts_U32;
        }

        /// <summary>
        /// Polls every 5 ms: it encodes any available key into the buffer, then, once the polling
        /// period has passed or keys are pending, sends the keys and redraws the screen from the
        /// reply. It ends on F11, an exception, or the fourth consecutive failed transaction.
        /// </summary>
        private uint LinxConsoleLoop()
        {
            uint Sts_U32, i, j, Datalen_U32, ConnectionErrorNb_U32;
            uint[] pMode_U32 = new uint[10];
            DateTime TimeA, TimeB;
            TimeSpan Difference_X;
            bool Exit_B, Pushed_B;
            // Holds the outgoing keys and receives the reply, so the reply length is capped at
            // 8192 bytes, or 4096 cells.
            byte[] pData_U8 = new byte[8192];
            UInt16 Key_U16;
            ConsoleKeyInfo Kb_X = new System.ConsoleKeyInfo();

            TimeA = DateTime.Now;
            Exit_B = false;
            ConnectionErrorNb_U32 = 0;

            do
            {
                try
                {
                    Thread.Sleep(5);
                    // Sts_U32 is reset each pass, so only F11 in this pass stops the poll below.
                    Sts_U32 = 0;

                    // Check for keyboard
                    if (System.Console.KeyAvailable)
                    {
                        Pushed_B = true;
                        // Get the keyboard
                        Kb_X = Console.ReadKey(true);

                        bool IsValid_B = true;

                        // Starts from the typed character; special keys overwrite it in the switch
                        // below.
                        Key_U16 = (UInt16)Kb_X.KeyChar;

                        switch (Kb_X.Key)
                        {
                            case ConsoleKey.F1:
                            case ConsoleKey.F2:
                            case ConsoleKey.F3:
                            case ConsoleKey.F4:
                            case ConsoleKey.F5:
                            case ConsoleKey.F6:
                            case ConsoleKey.F7:
                            case ConsoleKey.F8:
                            case ConsoleKey.F9:
                            case ConsoleKey.F10:
                                // F1 to F10 map to 0x100 to 0x109; for example F3 gives 0x100 + 2
                                // = 0x102.
                                Key_U16 = (UInt16)(0x100 + (Kb_X.Key - ConsoleKey.F1));
                                break;

                            case ConsoleKey.F11:
                                Sts_U32 = 0xC0090220;
                                // F11 is not queued; it ends the loop with the quit status and
                                // skips this pass's poll.
                                Pushed_B = false;
                                Exit_B = true;
                                break;
                            case ConsoleKey.Delete: Key_U16 = K_DEL; break;
                            case ConsoleKey.UpArrow: Key_U16 = K_UP; break;
                            case ConsoleKey.DownArrow: Key_U16 = K_DOWN; break;
                            case ConsoleKey.LeftArrow: Key_U16 = K_LEFT; break;
                            case ConsoleKey.RightArrow: Key_U16 = K_RIGHT; break;
                            case ConsoleKey.Home: Key_U16 = K_HOME; break;
                            case ConsoleKey.PageUp: Key_U16 = K_PGUP; break;
                            case ConsoleKey.End: Key_U16 = K_END; break;
                            case ConsoleKey.PageDown: Key_U16 = K_PGDOWN; break;
                            case ConsoleKey.Insert: Key_U16 = K_INSERT; break;
                            default:
                                // Keys not handled above are sorted by their character. Ordinary
                                // printable characters fall to the inner default and keep their
                                // character code, but are marked not valid, so Shift is never
                                // added to them.
                                switch (Key_U16)
                                {
                                    case (char)0:
                                        // A zero character means the key has no text, so its
                                        // ConsoleKey value is sent instead.
                                        Key_U16 = (UInt16)Kb_X.Key;
                                        break;
                                    case (char)'\t':
                                    case (char)'\r':
                                    case (char)'\x1b':
                                        // Kb_X.Key = Char, but modifier processing is needed due to specicial characters ('^¨...)
                                        break;
                                    // Ctrl+V and Ctrl+X arrive as control characters 0x16 and 0x18
                                    // and are turned back into letter codes: 0x2056 and 0x2058.
                                    case (char)'\x16':
                                        Key_U16 = (UInt16)(CTRL | 'V');
                                        break;
                                    case (char)'\x18':
                                        Key_U16 = (UInt16)(CTRL | 'X');
                                        break;
                                    case (char)'\x17':
                                        IsValid_B = false;
                                        break;

                                    default:
                                        IsValid_B = false;
                                        break;
                                }
                                break;
                        }


                        // New key available ?
                        if (Pushed_B)
                        {
                            // Modifier key in progress ?
                            if ((Kb_X.Modifiers & ConsoleModifiers.Shift) != 0)
                            {
                                // Yes, a valid char has been typed previously , so surely it must be a character (<SHIFT>X)
                                if (IsValid_B)
                                {
                                    // Shift is added only to keys left valid above, such as
                                    // Shift+Tab becoming 0x4009. Shift+a arrives as 'A' (0x41) and
                                    // is sent as 0x0041.
                                    Key_U16 |= SHIFT;
                                }
                            }
                            if ((Kb_X.Modifiers & ConsoleModifiers.Control) != 0)
                            {
                                // Force to upper case only if modifier is acitve
                                if (Key_U16 >= 'a' && Key_U16 <= 'z')
                                {
                                    // Subtracting 0x20 turns a lowercase letter into its capital,
                                    // for example 'c' 0x63 into 'C' 0x43, so a Ctrl or Alt
                                    // combination has one code whatever the case.
                                    Key_U16 = (UInt16)(Key_U16 - ' ');
                                }
                                Key_U16 |= CTRL;
                            }
                            if ((Kb_X.Modifiers & ConsoleModifiers.Alt) != 0)
                            {
                                // Force to upper case only if modifier is acitve
                                if (Key_U16 >= 'a' && Key_U16 <= 'z')
                                {
                                    Key_U16 = (UInt16)(Key_U16 - ' ');
                                }
                                Key_U16 |= ALT;
                            }

                            // Enough free space ?
                            if (((UInt32)(mNbKeyData_U32 + 2)) <= mpKeyboardData_U8.Length)
                            {
                                // Alt+C becomes Ctrl+C (0x1043 to 0x2043) and Ctrl+Tab becomes
                                // Alt+Tab (0x2009 to 0x1009), matching the title-bar hint, since
                                // the local system keeps the real combinations.
                                if (Key_U16 == (ALT | 'C'))
                                {
                                    Key_U16 = (CTRL | 'C');
                                }
                                if (Key_U16 == (CTRL | K_TAB))
                                {
                                    Key_U16 = (ALT | K_TAB);
                                }

                                // Low byte first, then high byte; for example 0x2043 is stored as
                                // 0x43, 0x20.
                                mpKeyboardData_U8[mNbKeyData_U32++] = (byte)(Key_U16 & 0xFF);
                                mpKeyboardData_U8[mNbKeyData_U32++] = (byte)(Key_U16 >> 8);
                            }
                        }
                    }



                    if (Sts_U32 == 0)
                    {
                        // Polling serveur diplay
                        TimeB = DateTime.Now;
                        Difference_X = TimeB - TimeA;
                        // A pending key forces an immediate transaction, so typing is sent without
                        // waiting for the polling period.
                        if (Difference_X.TotalMilliseconds > mPollingPeriod_i || (mNbKeyData_U32 != 0))
                        {
                            // On input this is the count of key bytes to send; the transaction
                            // overwrites it with the length of the reply.
                            Datalen_U32 = mNbKeyData_U32;

                            // The whole 32-byte key buffer is copied; only the first Datalen_U32
                            // bytes count as keys.
                            mpKeyboardData_U8.CopyTo(pData_U8, 0);
                            Sts_U32 = LinxCsApi.LinxCsApi.LINX_MakeCommandTransaction(
                               mConnectionId_h,
                               (uint) mPollingPeriod_i/2,
                                LinxCsApi.LinxCsApi.LINX_CMDID.LINX_CMDID_USER_PROCESS,
                               0,
                               pMode_U32,
                               ref Datalen_U32,
                               pData_U8);

                            // Queued keys are cleared whether or not the transaction succeeded.
                            mNbKeyData_U32 = 0;

                            TimeA = DateTime.Now;

                            if (Sts_U32 == 0)
                            {
                                ConnectionErrorNb_U32 = 0;

                                // Console treatment
                                uint NbCell_U32 = Math.Min(Datalen_U32, (uint)pData_U8.Length) / 2;
                                NbCell_U32 = Math.Min(NbCell_U32, (uint)mpScreenBuffer_X.Length);
                                i = j = 0;
                                for (j = 0; j < NbCell_U32; j++)
                                {
                                    mpScreenBuffer_X[j].Character = pData_U8[i++];
                                    mpScreenBuffer_X[j].Attributes = pData_U8[i++];
                                }
                                MidevelWin32.WriteConsoleOutput(mConsole_h, mpScreenBuffer_X, mBufferSize_X, mBufferCoord_X, ref mWriteRegion_X);
                            }
                            else
                            {
                                // Failures are counted only while consecutive; a success resets
                                // the count. The fourth failure in a row exits with the failing
                                // status, which makes the constructor reconnect.
                                ConnectionErrorNb_U32++;

                                if (ConnectionErrorNb_U32 > 3)
                                {
                                    Exit_B = true;
                                }
                            }

                        }
                    }
                }
                catch (Exception _Err)
                {
                    // Any exception is written to an attached debugger and ends the session with
                    // the quit status, so the program exits rather than reconnecting.
                    System.Diagnostics.Debugger.Log(0, "1", String.Format("Console: {0}\r\n", _Err.Message));
                    Exit_B = true;
                    Sts_U32 = 0xC0090220;
                }
            }
            while (!Exit_B);

            return Sts_U32;
        }

        /*
         *  Command Line 
         */
        private bool ParseCommandLine(string[] _ppCommandLine_c)
        {
            // Arguments take the form /k=value; only tokens whose part before '=' is exactly two
            // characters and starts with '/' are considered.
            string[] Args_Z;

            bool Valid_B = true;

            try
            {
                // A missing value after a switch that reads Args_Z[1] throws and is caught below.
                // Switches processed before that point keep their effect, and the name defaulting
                // step is skipped.
                mpName_c = "";
                foreach (string s in _ppCommandLine_c)
                {
                    Args_Z = s.Split('=');
                    if (Args_Z[0].Length == 2)
                    {
                        if (Args_Z[0][0] == '/')
                        {
                            switch (Args_Z[0][1])
                            {
                                // These switches are accepted and ignored.
                                case 'm':
                                    break;
                                case 'l':
                                    mpLocalIp_U8 = MidevelSocket.IPAddressToByte(Args_Z[1]);
                                    break;
                                case 'x':
                                    mpXtIp_U8 = MidevelSocket.IPAddressToByte(Args_Z[1]);
                                    break;

                                case 'o':
                                    break;
                                case 'w':
                                    break;

                                case 'a':
                                    break;
                                case 'c':
                                    break;
                                case 'p':
                                    break;
                                case 'r':
                                    // A value that is not an integer throws here; values below 50
                                    // ms are raised to 50.
                                    mPollingPeriod_i = int.Parse(Args_Z[1]);
                                    if (mPollingPeriod_i < 50)
                                        mPollingPeriod_i = 50;
                                    break;

                                case 'n':
                                    // Name in field 1
                                    mpName_c = Args_Z[1];
                                    break;

                                default: break;
                            }
                        }
                    }
                }

                if (mpName_c == "")
                {
                    mpName_c = MidevelSocket.ByteToIPAddressString(mpXtIp_U8);
                }
            }
            catch
            {
                Valid_B = false;
            }

            return Valid_B;
        }


        /// <summary>
        /// Closes the DSP port and then the IP connection, zeroing each handle after its call. It
        /// returns only the status of LINX_IpDisconnect. It runs after every session and again
        /// inside Delete.
        /// </summary>
        public UInt32 DoDisconnect()
        {
            UInt32 Sts_U32;

            Sts_U32 = LinxCsApi.LinxCsApi.LINX_DisconnectDspPort(mDspChannelId_h);
            mDspChannelId_h = 0;
            string pLog_c = String.Format("LINX_DisconnectDspPort Sts 0x{0:X8}\r\n", Sts_U32);

            Sts_U32 = LinxCsApi.LinxCsApi.LINX_IpDisconnect(mConnectionId_h);
            mConnectionId_h = 0;
            pLog_c = String.Format("LINX_IpDisconnect Sts 0x{0:X8}\r\n", Sts_U32);

            return Sts_U32;
        }
    }
}
