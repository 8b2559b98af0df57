/*
 * Runs a full-screen 80×25 remote console: after the LinX API starts and the command line sets the
 * addresses, the constructor connects to the XT server over TCP and runs a polling loop. The loop
 * sends queued keystrokes as LINX_CMD_CONSOLEDATA and paints each CONSOLEDATA reply into the local
 * console as character/attribute cells. Keystrokes become 16-bit codes with SHIFT, CTRL and ALT
 * bits, stored two bytes each in a keyboard buffer that every send empties. When the loop ends
 * with the connection-lost status, the code disconnects and connects again; any other end, or a
 * cancelled connect, goes on to Delete, which disconnects and shuts the API down. DoTest runs a
 * separate echo exchange over a DSP port.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CsMidevel.MidevelWin32;
using CsMidevel.MidevelSocket;
using CsMidevel.MidevelFile;
using LinXCsApi;
using static LinXCsApi.LinXCsApi;
using static CsMidevel.MidevelWin32.MidevelWin32;
using System.Diagnostics;
using System.Threading;

namespace LinXConsole
{
	public class LinXConsole
	{
		/// <summary>
		/// Timeouts handed to LINX_IpConnect, LINX_ConnectDspPort and
		/// LINX_AVSP_MakeAvspTransaction; the TCP one is the second timeout argument of
		/// LINX_IpConnect.
		/// </summary>
		private const UInt32 TIMEOUTCONNECT = 1000;
		private const UInt32 TIMEOUTTCP = 2000;

        /// <summary>
        /// These three values are used only by the echo transaction in DoTest.
        /// </summary>
        private const byte TORBETOR_DATABASE = 128;                              /* Local text database */
        private const byte TORBETOR_LINX_MISC = 117;
        private const byte TORBETOR_LINX_MISC_ECHO = 0x01;                       /* Echo datas to the specified port number */

        #region Constants

        /// <summary>
        /// The window, the buffer and the screen cell array all use this fixed 80×25 size, so a
        /// reply can fill at most 2000 cells.
        /// </summary>
        private const int LINX_CONSOLE_WIDTH = 80;
		private const int LINX_CONSOLE_HEIGHT = 25;

		/// <summary>
		/// Modifier bits are ORed into the 16-bit key code sent to the server; for example Shift+Up
		/// becomes 269 | 0x4000 = 0x410D. Function keys F1–F10 map to 256–265, below the K_
		/// navigation codes, so none of these collide.
		/// </summary>
		private const UInt16 SHIFT = 0x4000;
		private const UInt16 CTRL = 0x2000;
		private const UInt16 ALT = 0x1000;
		private const UInt16 K_HOME = 273;
		private const UInt16 K_PGUP = 274;
		private const UInt16 K_END = 275;
		private const UInt16 K_PGDOWN = 276;
		private const UInt16 K_INSERT = 279;
		private const UInt16 K_DEL = 268;
		private const UInt16 K_UP = 269;
		private const UInt16 K_DOWN = 270;
		private const UInt16 K_LEFT = 271;
		private const UInt16 K_RIGHT = 272;
		private const UInt16 K_TAB = 0x0009;
		/// <summary>
		/// Holds 2 bytes per key, so at most 16 keystrokes can wait between two sends; later keys
		/// are dropped until the buffer is flushed.
		/// </summary>
		private const int MAX_KEYBOARD_BUFFER = 32;
		#endregion

		#region Variables
		// IO methods +++++++++++++++++++++++++++
		IntPtr mConsole_h = IntPtr.Zero;                                // Console handle 
		/// <summary>
		/// Cell array for WriteConsoleOutput; each reply overwrites cells from index 0, so cells
		/// past a short reply keep their previous content.
		/// </summary>
		MidevelWin32.CHAR_INFO[] mpScreenBuffer_X = new MidevelWin32.CHAR_INFO[LINX_CONSOLE_WIDTH * LINX_CONSOLE_HEIGHT];

		MidevelWin32.COORD mBufferSize_X = new MidevelWin32.COORD(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
		MidevelWin32.COORD mBufferCoord_X = new MidevelWin32.COORD(0, 0);
		MidevelWin32.SMALL_RECT mWriteRegion_X = new MidevelWin32.SMALL_RECT(0, 0, LINX_CONSOLE_WIDTH, LINX_CONSOLE_WIDTH);
		MidevelWin32.SMALL_RECT mReadRegion_X = new MidevelWin32.SMALL_RECT(0, 0, LINX_CONSOLE_WIDTH, LINX_CONSOLE_WIDTH);
		/// <summary>
		/// Number of bytes, not keys, queued in mpKeyboardData_U8; reset to 0 after each
		/// LINX_CMD_CONSOLEDATA send.
		/// </summary>
		UInt32 mNbKeyData_U32 = 0;
		byte[] mpKeyboardData_U8 = new byte[MAX_KEYBOARD_BUFFER];
		/// <summary>
		/// Four address bytes filled by the /l and /x options and turned into LINX_IPADDRESS values
		/// by DoConnect and DoTest.
		/// </summary>
		byte[] mpLocalIp_U8 = new byte[4];
		byte[] mpXtIp_U8 = new byte[4];

		/// <summary>
		/// Handles set by the connect calls and set back to zero by DoDisconnect.
		/// </summary>
		IntPtr mConnectionId_h = IntPtr.Zero;
		IntPtr mDspChannelId_h = IntPtr.Zero;
		/// <summary>
		/// Milliseconds between idle refresh requests, set by /r with a floor of 50; four times
		/// this value without a reply counts as a lost connection.
		/// </summary>
		int mPollingPeriod_i = 250;
		#endregion

		#region Methods
		/// <summary>
		/// All work, including the reconnect loop and shutdown, happens inside the constructor, so
		/// Main returns only when the session is over.
		/// </summary>
		static void Main(string[] _ppArg_c)
		{

			new LinXConsole(_ppArg_c);
		}
		/// <summary>
		/// Runs the whole session: it starts the API, sizes the console, then repeats
		/// connect/loop/disconnect. The loop repeats only while LinXConsoleLoop reports the
		/// connection-lost status; a cancelled connect or an F11 exit leaves it.
		/// </summary>
		public LinXConsole(string[] _ppArg_c)
		{
			// The session runs only when CheckUninstall returns false for these arguments;
			// otherwise the constructor goes straight to Delete.
			if (MidevelUninstall.CheckUninstall(_ppArg_c) == false)
			{
				UInt32 Sts_U32;
				LinXCsApi.LinXCsApi.LINX_INITIALIZE_PARAM Param_X = new LINX_INITIALIZE_PARAM(0);
				//------------------------------------
				// Specific param
				Param_X.NbMaxLinXConnection_U32 = 8;
				//------------------------------------
				Sts_U32 = LINX_Initialize(ref Param_X);
				if (Sts_U32 == 0)
				{
					// The returned parse status is not checked, so options parsed before a bad
					// argument stay in effect.
					ParseCommandLine(_ppArg_c);
					Console.SetWindowPosition(0, 0);
					Console.SetWindowSize(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT);
					try { Console.SetBufferSize(LINX_CONSOLE_WIDTH, LINX_CONSOLE_HEIGHT); } catch (NotImplementedException) { }	// Mono on Linux: a terminal has no separate buffer
					Console.SetWindowPosition(0, 0);
					Console.CursorVisible = false;
					Console.Title = "[LinXConsole] Press ALT-C for CTRL-C and CTRL-TAB for ALT-TAB";
					Console.ForegroundColor = ConsoleColor.White;
					Console.BackgroundColor = ConsoleColor.Black;
					Console.Clear();

					// WriteConsoleOutput in LinXConsoleLoop draws through this handle, so it must
					// be set before the first connect.
					mConsole_h = GetStdHandle(STD_OUTPUT_HANDLE);

					bool Loop;

					do
					{
						Loop = true;

						// Connect with server
						Sts_U32 = DoConnect();
						if (Sts_U32 == 0)
						{
							Sts_U32 = LinXConsoleLoop();
							Loop = (Sts_U32 != 0xC0090223);		// Connection lost: reconnect
							DoDisconnect();
						}
					} while (Loop == false);

				}

			}
			// Reached on every path, including after an uninstall check or a failed
			// LINX_Initialize.
			Delete();
		}
		~LinXConsole()
		{
			Delete();

		}
		/// <summary>
		/// Disconnects before shutting down the API; DoDisconnect zeroes both handles, so later
		/// calls pass zero handles.
		/// </summary>
		public void Delete()
		{
			DoDisconnect();
			LINX_Shutdown();
		}
		/// <summary>
		/// Swallows any exception from Delete and returns true, which marks the control event as
		/// handled.
		/// </summary>
		bool ConsoleCtrlHandlerFunction(MidevelWin32.CtrlTypes _CtrlType_E)
		{
			try
			{
				Delete();
			}
			catch
			{

			}
			return true;
		}
		/// <summary>
		/// Echo test: opens a TCP link to XT port 50000 and a DSP channel to port 50100 in Avsp
		/// mode. It asks the server to open its side with LINX_CMD_OPENDSPPORT, then makes 24 echo
		/// transactions. Teardown goes in reverse: DSP port first, then the IP link.
		/// </summary>
		UInt32 DoTest()
		{
			UInt32 Sts_U32;
			UInt32 ConnectionModeTcpAvsp_U32 = 1;								// [M] TCP connection mode withthe Avsp protocol
			// Open-back value passed as the second list entry of LINX_CMD_OPENDSPPORT.
			UInt32 OpenBackModeTcpAvsp_U32 = 0x00000000 + 3000;				// [M] TCP open back mode with the Avsp protocol
			LINX_IPADDRESS IpFrom_X = new LINX_IPADDRESS();
			LINX_IPADDRESS IpTo_X = new LINX_IPADDRESS();
			UInt32 Size_U32;
			StringBuilder SFrom_s = new StringBuilder(128, 128);
			StringBuilder STo_s = new StringBuilder(128, 128);

			LINX_SetIpAddress(out IpFrom_X, mpLocalIp_U8[0], mpLocalIp_U8[1], mpLocalIp_U8[2], mpLocalIp_U8[3], 0);
			Size_U32 = (UInt32)SFrom_s.Capacity;
			LINX_IpAdressToString(ref IpFrom_X, ref Size_U32, SFrom_s);

			LINX_SetIpAddress(out IpTo_X, mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], (ushort)50000);
			Size_U32 = (UInt32)STo_s.Capacity;
			LINX_IpAdressToString(ref IpTo_X, ref Size_U32, STo_s);
			String s = String.Format("TCP Connect {0} to {1} using the Avsp protocol\r\n", SFrom_s, STo_s);
			Sts_U32 = LINX_IpConnect(TIMEOUTCONNECT, ref IpFrom_X, ref IpTo_X, TIMEOUTTCP, out mConnectionId_h);
			s = String.Format("LINX_IpConnect  Sts 0x{0:X8}\r\n", Sts_U32);
			if (Sts_U32 == 0)
			{
				UInt32 AvspMode_U32;
				UInt32 OpenBackMode_U32;

				AvspMode_U32 = ConnectionModeTcpAvsp_U32;
				OpenBackMode_U32 = OpenBackModeTcpAvsp_U32;

				LINX_SetIpAddress(out IpTo_X, mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], (ushort)50100);
				Size_U32 = (UInt32)STo_s.Capacity;
				LINX_IpAdressToString(ref IpTo_X, ref Size_U32, STo_s);
				s = String.Format("UDP Connect {0} to {1} using the Avsp protocol\r\n", SFrom_s, STo_s);

				Sts_U32 = LINX_ConnectDspPort(TIMEOUTCONNECT, ref IpFrom_X, ref IpTo_X, AvspMode_U32, out mDspChannelId_h);

				s = String.Format("LINX_ConnectDspPort 0x{0:X8}->0x{1:X8} Sts 0x{2:X8}\r\n", AvspMode_U32, mDspChannelId_h, Sts_U32);

				if (Sts_U32 == 0)
				{
					UInt32[] pList_U32 = new UInt32[10];

					pList_U32[0] = AvspMode_U32;
					pList_U32[1] = OpenBackMode_U32;
					// The list carries two values, the Avsp mode and the open-back mode, in that
					// order.
					Sts_U32 = LINX_SendCommand(mConnectionId_h, LINX_CMDID.LINX_CMD_OPENDSPPORT, 2, pList_U32, 0, null);
					s = String.Format("LINX_CMD_OPENDSPPORT 0x{0:X},0x{1:X8} on 0x{2:X8} Sts 0x{3:X8}\r\n"
					, AvspMode_U32, OpenBackMode_U32, mDspChannelId_h, Sts_U32);

					if (Sts_U32 == 0)
					{

						UInt32 NumTest_U32;
						byte[] Avsp_pX_U8;       // an AVSP packet, EP protocol

						UInt32 Size_i;
						UInt32 StartMs;
						byte[] pDataAvsp;
						UInt32 DataSize_U32;

						Size_i = 512;

						StartMs = GetTickCount();
						Avsp_pX_U8 = new byte[1024];
						pDataAvsp = new byte[1024];

						// Test numbers run 1 to 24; each number is the fill byte, so a reply can
						// be matched to its request by pDataAvsp[44] and pDataAvsp[80..83].
						for (NumTest_U32 = 1; NumTest_U32 < 25; NumTest_U32++)
						{
							// Clear arrays to avoid emitting random code for test purpose
							Array.Clear(Avsp_pX_U8, 0, Avsp_pX_U8.Length);
							// The packet has an 80-byte header; byte 4 selects echo, byte 40 holds
							// the low byte of the payload size and byte 44 the test number. The
							// payload starts at offset 80, so Size_U32 = 80 + 512 = 592 bytes are
							// sent.
							Avsp_pX_U8[4] = TORBETOR_LINX_MISC_ECHO; //new protocol ECHO
							Avsp_pX_U8[40] = (byte)Size_i;
							Avsp_pX_U8[44] = (byte)NumTest_U32;
							Size_U32 = 80 + Size_i;
							for (uint i = 0; i < Size_i; i++)
							{
								Avsp_pX_U8[(int)(80 + i)] = (byte)NumTest_U32;
							}

							// The reply buffer is cleared so bytes left from the previous round
							// can't look like echoed data.
							Array.Clear(pDataAvsp, 0, pDataAvsp.Length);
							DataSize_U32 = (uint)pDataAvsp.Length;
							Sts_U32 = LINX_AVSP_MakeAvspTransaction(mDspChannelId_h, TIMEOUTCONNECT, 0, TORBETOR_DATABASE, TORBETOR_LINX_MISC, Size_U32,
								Avsp_pX_U8, mDspChannelId_h, out DataSize_U32, pDataAvsp);

							s = String.Format("[{0:d6}] TORBETOR_LINX_MISC_ECHO: {1:d4} Cpt {2:d4} Data 0x{3:X2} 0x{4:X2} 0x{5:X2} 0x{6:X2} Sts 0x{7:X8}\r\n"
									, GetTickCount() - StartMs
									, NumTest_U32
									, pDataAvsp[44], pDataAvsp[80], pDataAvsp[81], pDataAvsp[82], pDataAvsp[83]
									, Sts_U32);
						}
					}

					Sts_U32 = LINX_DisconnectDspPort(mDspChannelId_h);
					s = String.Format("LINX_DisconnectDspPort Sts 0x{0:X8}\r\n", Sts_U32);
				}
				Sts_U32 = LINX_IpDisconnect(mConnectionId_h);
				s = String.Format("LINX_DisconnectDspPort Sts 0x{0:X8}\r\n", Sts_U32);
			}
			return Sts_U32;
		}
		/// <summary>
		/// Draws the connection screen, then retries LINX_IpConnect until it succeeds or F11 is
		/// held. It returns the last status: 0 means connected and nonzero means cancelled.
		/// </summary>
		UInt32 DoConnect()
		{

			UInt32 Sts_U32;
			LINX_IPADDRESS IpFrom_X = new LINX_IPADDRESS();
			LINX_IPADDRESS IpTo_X = new LINX_IPADDRESS();
			UInt32 Size_U32;
			StringBuilder SFrom_s = new StringBuilder(128, 128);
			StringBuilder STo_s = new StringBuilder(128, 128);
			string s;
			Boolean Loop;

			// Init IP structure
			LINX_SetIpAddress(out IpFrom_X, mpLocalIp_U8[0], mpLocalIp_U8[1], mpLocalIp_U8[2], mpLocalIp_U8[3], 0);
			Size_U32 = (UInt32)SFrom_s.Capacity;
			LINX_IpAdressToString(ref IpFrom_X, ref Size_U32, SFrom_s);
			// XT ip
			LINX_SetIpAddress(out IpTo_X, mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], (ushort)50000);
			Size_U32 = (UInt32)STo_s.Capacity;
			LINX_IpAdressToString(ref IpTo_X, ref Size_U32, STo_s);

			Console.BackgroundColor = ConsoleColor.Blue;
			Console.ForegroundColor = ConsoleColor.Gray;
			Console.Clear();
			Console.SetCursorPosition(0, 0);Console.Write("                                                                                ");
			Console.SetCursorPosition(0, 1);Console.Write("╒═════════════════════════════════ LinXConsole ════════════════════════════════╕");
			Console.SetCursorPosition(0, 2);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 3);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 4);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 5);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 6);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 7);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 8);Console.Write("│                                                                              │");
			Console.SetCursorPosition(0, 9);Console.Write("│                                                                              │");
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
			Console.SetCursorPosition(0, 23); Console.Write("└──────────────────────────────────────────────────── v 02.04 dev@box.example ─┘");
			int Left = 2;
			int Line = 3;
			Console.ForegroundColor = ConsoleColor.Gray;
			s = String.Format("Connecting station {0} to XT server {1}", SFrom_s, STo_s);
			Console.SetCursorPosition(Left, Line++); Console.Write(s);
			Line = 20;
			Console.ForegroundColor = ConsoleColor.Green;
			s = String.Format("When connected, press:");
			Console.SetCursorPosition(Left, Line++); Console.Write(s);
			s = String.Format("<F11> to close remote connection and leave the application");
			Console.SetCursorPosition(Left, Line++); Console.Write(s);

			// Try to connect
			s = String.Format("TCP Connect {0} to {1} using the Avsp protocol\r\n", SFrom_s, STo_s);
			Loop = false;
			UInt32 Cpt = 0;
			// Each attempt redraws a counter with the last status at row 5; for example the fourth
			// failed try shows [0004] with that try's error code.
			do
			{	Left = 2;
				Line= 4;
				Cpt++;
				Sts_U32 = LINX_IpConnect(TIMEOUTCONNECT, ref IpFrom_X, ref IpTo_X, TIMEOUTTCP, out mConnectionId_h);
				Console.ForegroundColor = ConsoleColor.Gray;
				s = String.Format("[{0:d4}] Press <F11> to cancel process (0x{1:X8})", Cpt, Sts_U32);
				Console.SetCursorPosition(2, 5); Console.Write(s);

				if (Sts_U32 == 0)
				{
					Loop = true;
				}
				else if (GetAsyncKeyState(VK_F11) != 0)
				{
					Loop = true;
				}
			} while (!Loop);

			return Sts_U32;
		}

		/// <summary>
		/// Polls keyboard and server in one thread and keeps at most one CONSOLEDATA request
		/// pending (ReadSent). A request goes out once the period has passed or keys are queued,
		/// and a reply clears ReadSent. It returns the status that ended the loop: the
		/// connection-lost code, UInt32.MaxValue after an exception, or the last LINX status after
		/// F11.
		/// </summary>
		UInt32 LinXConsoleLoop()
		{
			UInt32 Sts_U32 = UInt32.MaxValue;
			UInt32 DataSize_i = 0;
			LINX_CMDID Cmd_E = default(LINX_CMDID);
			DateTime Now;
			TimeSpan Diff;
			ConsoleKeyInfo CKeyInfo = new ConsoleKeyInfo();
			byte[] Data_pU8;
			UInt32[] pList_U32 = new UInt32[10];
			UInt16 Key_U16;
			UInt32 Idx_U32;

			Data_pU8 = new byte[1024 * 8];
			CKeyInfo = new ConsoleKeyInfo();
			Now = DateTime.Now;
			Boolean CtrlC = false;
			Boolean ReadSent = false;
			do
			{
				try
				{
					Thread.Sleep(1);

					if (Console.KeyAvailable)
					{
						Boolean Convert;
						Convert = true;
						CKeyInfo = Console.ReadKey(true);
						Key_U16 = (UInt16)CKeyInfo.KeyChar;
						Boolean bOk;

						bOk = true;
						switch (CKeyInfo.Key)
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
								// F1–F10 map to 256 + offset, so F3 becomes 258.
								Key_U16 = (UInt16)(256 + (Int32)(CKeyInfo.Key - ConsoleKey.F1));
								break;

							case ConsoleKey.F11:
								{
									// F11 sends nothing and ends the loop after this pass.
									Convert = false;
									CtrlC = true;
									break;
								}

							case ConsoleKey.Delete:
								{
									Key_U16 = K_DEL;
									break;
								}

							case ConsoleKey.UpArrow:
								{
									Key_U16 = K_UP;
									break;
								}

							case ConsoleKey.DownArrow:
								{
									Key_U16 = K_DOWN;
									break;
								}

							case ConsoleKey.LeftArrow:
								{
									Key_U16 = K_LEFT;
									break;
								}

							case ConsoleKey.RightArrow:
								{
									Key_U16 = K_RIGHT;
									break;
								}

							case ConsoleKey.Home:
								{
									Key_U16 = K_HOME;
									break;
								}

							case ConsoleKey.PageUp:
								{
									Key_U16 = K_PGUP;
									break;
								}

							case ConsoleKey.End:
								{
									Key_U16 = K_END;
									break;
								}

							case ConsoleKey.PageDown:
								{
									Key_U16 = K_PGDOWN;
									break;
								}

							case ConsoleKey.Insert:
								{
									Key_U16 = K_INSERT;
									break;
								}

							default:
								{// Control keys are ok
									//Windows 10 Console.ReadKey was getting List(1F) = 0e00, List(2F) = 0e00
									// See: (https://social.msdn.microsoft.com/Forums/windows/en-US/303e4fbb-7bfc-4078-8bc4-69e54e934c47/windows-10-consolereadkey-was-getting-list1f-0e00-list2f-0e00?forum=Win10SDKTools)
									switch (Key_U16)
									{
										// Only CTRL-SPACE, TAB, ENTER and ESC keep bOk true here;
										// any other character clears it, so printable keys never
										// get the SHIFT bit because their character already
										// carries the case.
										case 0x00:                   // 0 <- CTRL-SPACE
											Key_U16 = (UInt16)CKeyInfo.Key;   // use the key code
											break;
										case 0x16:                  // CTRL-V
											Key_U16 = 0x2056;
											break;
										case 0x18:                  // CTRL-X
											Key_U16 = 0x2058;
											break;
										case 0x0A:                  // ENTER read as LF (Mono on Linux)
											Key_U16 = 0x0D;
											break;
										case 0x09: // TAB
										case 0x0D: // ENTER
										case 0x1B: // ESC
											break;
										default:
											bOk = false;
											break;
									}
									break;
								}
						}

						if (Convert)
						{
							// Example: Alt+c with KeyChar 'c' (0x63) falls to the inner default,
							// so no SHIFT is added; the ALT branch uppercases it to 0x43 and sets
							// the bit, giving 0x1043.
							if ((CKeyInfo.Modifiers & ConsoleModifiers.Shift) != 0)
							{
								if (bOk == true)
								{
									Key_U16 |= SHIFT;
								}
							}
							if ((CKeyInfo.Modifiers & ConsoleModifiers.Control) != 0)
							{
								if ((Key_U16 >= 'a') && (Key_U16 <= 'z')) { Key_U16 -= 0x20; }
								Key_U16 |= CTRL;
							}
							if ((CKeyInfo.Modifiers & ConsoleModifiers.Alt) != 0)
							{
								if ((Key_U16 >= 'a') && (Key_U16 <= 'z')) { Key_U16 -= 0x20; }
								Key_U16 |= ALT;
							}

							// Stores the code low byte first; the swap then turns 0x1043 (ALT-C)
							// into 0x2043 (CTRL-C) and 0x2009 (CTRL-TAB) into 0x1009 (ALT-TAB), as
							// the console title says.
							if ((mNbKeyData_U32 + 2) <= mpKeyboardData_U8.Length)
							{
								// Swap the combinations announced in the console title
								if (Key_U16 == 0x1043) { Key_U16 = 0x2043; } // <LCTRL> + <RCTRL> + C == <LCTRL> + C
								if (Key_U16 == 0x2009) { Key_U16 = 0x1009; } // <LALT> + <RALT> + <TAB> == <LALT> + <TAB> // Alt-tab

								mpKeyboardData_U8[mNbKeyData_U32++] = (byte)(Key_U16 & 0xff);
								mpKeyboardData_U8[mNbKeyData_U32++] = (byte)(Key_U16 >> 8);

							}

						}
					}
					// Diff is measured from the last send, because Now is reset only when a
					// request goes out.
					Diff = DateTime.Now - Now;
					if (ReadSent == false)
					{
						if ((Diff.TotalMilliseconds > mPollingPeriod_i) || (mNbKeyData_U32 != 0))
						{
							Sts_U32 = LINX_SendCommand(mConnectionId_h, LINX_CMDID.LINX_CMD_CONSOLEDATA, 0x00, pList_U32, mNbKeyData_U32, mpKeyboardData_U8);
							mNbKeyData_U32 = 0;
							Now = DateTime.Now;
							ReadSent = true;

						}
					}
					// Waits briefly for a reply. A timeout status only becomes connection lost
					// once no reply has come for more than four polling periods; with the default
					// 250 that is over 1000 ms.
					Sts_U32 = LINX_GetCommand(mConnectionId_h, 10, out Cmd_E, pList_U32, out DataSize_i, Data_pU8);
					if ((Sts_U32 == 0xC0090201) && (Diff.TotalMilliseconds > (mPollingPeriod_i * 4)))		// Timeout
					{
						Sts_U32 = 0xC0090223;		// Connection lost
					}
					if (Sts_U32 == 0)
					{ // Receive one response
						ReadSent = false;
						if (Cmd_E == LINX_CMDID.LINX_CMD_CONSOLEDATA)
						{
							// Each cell uses two bytes (character, then attribute), so the count
							// is half the received size, capped at 2000 cells; a 4000-byte reply
							// fills all 80×25 cells. Key_U16 is reused as the cell index.
							UInt32 NbCell_U32 = Math.Min(DataSize_i, (UInt32)Data_pU8.Length) / 2;
							if (NbCell_U32 > (UInt32)mpScreenBuffer_X.Length) { NbCell_U32 = (UInt32)mpScreenBuffer_X.Length; }
							Idx_U32 = Key_U16 = 0;
							for (; Key_U16 < NbCell_U32; Key_U16++)
							{
								mpScreenBuffer_X[Key_U16].Character = Data_pU8[Idx_U32++];
								mpScreenBuffer_X[Key_U16].Attributes = Data_pU8[Idx_U32++];

							}
							MidevelWin32.WriteConsoleOutput(mConsole_h, mpScreenBuffer_X, mBufferSize_X, mBufferCoord_X, ref mWriteRegion_X);
						}
					}


					if (Sts_U32 == 0xC0090223)		// Connection lost
					{
						CtrlC = true;
					}
				}
				catch (Exception e)
				{
					Debugger.Log(0, "1", String.Format("Console: {0}\r\n", e.Message));
					CtrlC = true;
					Sts_U32 = UInt32.MaxValue;
				}
			} while (CtrlC == false);
			return Sts_U32;
		}
		/// <summary>
		/// Reads options of the form /x=value, where only the first character after the slash is
		/// checked. Unknown letters are ignored. An option without '=' or with a bad value throws,
		/// which stops parsing and returns false, keeping options already applied.
		/// </summary>
		Boolean ParseCommandLine(string[] _ppCommandLine_c)
		{
			Boolean Sts_b = true;

			//LinXConsole.exe /? = display usage and exit.
			//LinXConsole.exe /l = 192.168.36.128:50000 - Local station UDP listening info, in native format
			//LinXConsole.exe / x = 10.212.92.10 - XT address UDP listening info, in native format
			//LinXConsole.exe / r = 500 - Console refresh rate, in native format

			try
			{
				foreach (string s_s in _ppCommandLine_c)
				{
					String[] S = s_s.Split('=');
					if ((S[0].Length == 2) && (S[0][0] == '/'))
					{
						switch (S[0][1])
						{
							case 'l':
								{ // Local Ip address
									mpLocalIp_U8 = MidevelSocket.IPAddressToByte(S[1]);
									break;
								}
							case 'x':
								{// XT Ip address
									mpXtIp_U8 = MidevelSocket.IPAddressToByte(S[1]);
									break;
								}
							case 'r':
								{// Console refresh rate
									mPollingPeriod_i = Int32.Parse(S[1]);
									if (mPollingPeriod_i < 50) { mPollingPeriod_i = 50; }
									break;
								}
						}
					}

				}
			}
			catch
			{
				Sts_b = false;
			}

			return Sts_b;

		}

		/// <summary>
		/// Always tries both disconnects, DSP port first, and zeroes each handle, so repeated calls
		/// from Delete, the finalizer or the reconnect loop use zero handles. It returns the IP
		/// disconnect status.
		/// </summary>
		public UInt32 DoDisconnect()
		{
			UInt32 Sts_U32;

			Sts_U32 = LINX_DisconnectDspPort(mDspChannelId_h);
			mDspChannelId_h = IntPtr.Zero;
			string s = String.Format("LINX_DisconnectDspPort Sts 0x{0:X8}\r\n", Sts_U32);
			Sts_U32 = LINX_IpDisconnect(mConnectionId_h);
			mConnectionId_h = IntPtr.Zero;
			s = String.Format("LINX_IpDisconnect Sts 0x{0:X8}\r\n", Sts_U32);
			return Sts_U32;
		}
		#endregion
	}

}
