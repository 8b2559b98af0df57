/*
 * Shows a bitmap image of a remote control panel (text screen, lit keys and buttons, a lever and a
 * rotating dial) and keeps it in step with a device reached through the LINX library's DSP port.
 * The constructor parses the command line, initialises the library, draws every light and starts
 * the blink and dial inertia threads; once the form is shown, DoConnect retries until a channel
 * answers, and then the polling thread starts. That thread reads the port, passes the bytes
 * together with mRemoteProtocolState_X by reference to LINX_DecodeRemoteProtocol, writes back any
 * reply bytes, and queues RefreshDeviceState on the UI thread, which turns LED and screen changes
 * into panel images. Mouse and keyboard handlers write key, lever and dial values into the same
 * struct, so it is the one piece of state shared by the UI thread and all three worker threads.
 * Closing the form calls Delete, which disconnects, shuts the library down and stops the threads.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Threading;

using CsMidevel;
using CsMidevel.MidevelFile;
using CsMidevel.MidevelBitmap;
using CsMidevel.MidevelMonoSpacedFont;
using CsMidevel.MidevelWin32;
using CsMidevel.MidevelSocket;
using MidevelBitmapPanel;

using LinxCsApi;

namespace LinxDevice
{
    // Ce sera la classe "Form"
    public class frmDevice : MidevelBitmapPanel.MidevelBitmapPanel
    {
        //*************************************
        //            CONSTANTES
        //*************************************

        public const int     LINX_DEVICE_DISPLAY_LINE_LEN  = 40;
        /// <summary>
        /// The screen is a grid of 40 columns by 8 rows kept in one flat 320-byte buffer, so the
        /// character at column x of row y sits at index x + 40 * y. For example, row 3, column 5 is
        /// index 125.
        /// </summary>
        public const int     LINX_DEVICE_DISPLAY_NB_LINE   = 8;
        /// <summary>
        /// One LED slot per panel zone, including the screen, lever, dial and none zones, so the
        /// LED arrays can be indexed directly by a PANELZONEID value. PANEL_ZONE_MAX is 32, so each
        /// LED array holds 32 entries.
        /// </summary>
        public const int     LINX_DEVICE_NB_LED            = (int)PANELZONEID.PANEL_ZONE_MAX;
        /// <summary>
        /// Upper bound on the rectangles the decoder can report; RefreshDisplay stops at this array
        /// length even if NbRect_U32 is larger.
        /// </summary>
        public const int     LINX_DEVICE_DISPLAY_NB_RECT   = 64;
        /// <summary>
        /// Size of the message buffer pMsg_U8, which the marshaller sends as a fixed array of 18
        /// bytes inside the state struct.
        /// </summary>
        public const int     LINX_DEVICE_MSG_LEN           = 18;

        /// <summary>
        /// Values compared with LINX_PROTOCOL_PCK_RECT.Type_U8 in RefreshDisplay: FRAME draws an
        /// outline and FILL is matched but draws nothing. A zeroed rectangle (type 0) matches
        /// neither, so it is skipped.
        /// </summary>
        public const byte    LINX_DEVICE_RECT_FRAME        = 1;
        public const byte    LINX_DEVICE_RECT_FILL         = 2;

        //! Timeout in ms for linx function LINX_ReadDspPort
        public const UInt32 LINX_DSP_TIMEOUT = 1000;
        //! Timeout in ms for other linx functions (Keep alive, etc)
        public const UInt32 LINX_CMD_TIMEOUT = 2000;

        //! Linx Connect call timeout
        public const UInt32 TIMEOUTCONNECT = 1000;
        //! Linx TCP Read/Write port timeout
        public const UInt32 TIMEOUTTCP = 2000;

        //! Remote refresh command
        public const Byte LINX_DEVICE_PROTOCOL_CMD_REFRESH0 = (byte)'G';

        /// <summary>
        /// Evaluates to 1918 and is used once, in frmDevice_Shown, as the first dial movement:
        /// SetDialValue(1918) divides by 120 to get a step of 15, so the dial image turns by 15 and
        /// Dial_U32 becomes 15.
        /// </summary>
        const int END_OF_FIRST_WW      = 1989-71;

        //*************************************
        //              TYPES
        //*************************************

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_REMOTE_PROTOCOL_STATE
        {
            /// <summary>
            /// The struct is laid out in field order with Pack = 1, so the marshaller hands
            /// LINX_DecodeRemoteProtocol a byte-exact block with no padding. Each value comes with
            /// a *Changed_B flag that is set when the value is updated and cleared by whoever
            /// consumes it. The ByValArray arrays must be allocated at their SizeConst lengths
            /// before the struct is marshalled, which the int constructor below does; a
            /// default-constructed struct leaves them null.
            /// </summary>
            public bool BrakeChanged_B;
            /// <summary>
            /// Brake value starts at 1; RefreshDeviceState only clears BrakeChanged_B and does not
            /// read the value.
            /// </summary>
            public UInt32 Brake_U32;

            /// <summary>
            /// Set when the screen text or colours have changed (by the decoder or after
            /// InsertStringInDisplayLine); RefreshDisplay draws only while it is true and clears
            /// it.
            /// </summary>
            public bool ScreenChanged_B;
            /// <summary>
            /// pLedMode_E holds the requested mode (off, steady or blinking colour), pLedState_E
            /// the colour shown right now (the blink thread toggles it between off and the mode's
            /// colour), and pLedChanged_E holds CHANGED or IDEM per zone so that RefreshDeviceState
            /// redraws only the zones marked CHANGED.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_NB_LED)]
            public frmDevice.LINX_PROTOCOL_LED[] pLedMode_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_NB_LED)]
            public frmDevice.LINX_PROTOCOL_LED[] pLedState_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_NB_LED)]
            public frmDevice.LINX_PROTOCOL_LED[] pLedChanged_E;

            /// <summary>
            /// pDisplayColor_U8 runs parallel to pDisplayLine_U8, one colour byte per character
            /// cell; in RefreshDisplay, colour 0 selects the normal font and any other value
            /// selects the reverse font.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_DISPLAY_LINE_LEN * LINX_DEVICE_DISPLAY_NB_LINE)]
            public byte[] pDisplayColor_U8;
            /// <summary>
            /// ASCII characters of the 8 screen rows, row after row with no separators;
            /// InsertStringInDisplayLine and RefreshDisplay both index it as column + 40 * row.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_DISPLAY_LINE_LEN * LINX_DEVICE_DISPLAY_NB_LINE)]
            public byte[] pDisplayLine_U8;

            /// <summary>
            /// Lever position in the range 0 to 255 as clamped by SetLeverValue, where 255 is the
            /// top of the lever zone.
            /// </summary>
            public bool LeverChanged_B;
            public UInt32 Lever_U32;

            /// <summary>
            /// Dial_U32 carries the latest single step (dialvalue / 120, cast to a byte), not an
            /// absolute dial position.
            /// </summary>
            public bool DialChanged_B;
            public UInt32 Dial_U32;

            /// <summary>
            /// Key_U32 is a LINX_PROTOCOL_KEY code, with the SHIFT bit (64) ORed in when Shift_B is
            /// set at the time of the press.
            /// </summary>
            public bool KeyChanged_B;
            public bool Shift_B;
            public UInt32 Key_U32;

            /// <summary>
            /// Number of valid entries at the start of pRect_X; RefreshDisplay draws
            /// min(NbRect_U32, 64) rectangles.
            /// </summary>
            public UInt32 NbRect_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_DISPLAY_NB_RECT)]
            public frmDevice.LINX_PROTOCOL_PCK_RECT[] pRect_X;

            /// <summary>
            /// RefreshDeviceState clears NewMsg_B without reading pMsg_U8.
            /// </summary>
            public bool NewMsg_B;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_MSG_LEN)]
            public byte[] pMsg_U8;

            /// <summary>
            /// Starts at 0; no code here reads or writes it after construction.
            /// </summary>
            public byte DipSwitchAnswer_U8;

            /// <summary>
            /// The int argument is ignored. A constructor with a parameter is used because it is
            /// the way to allocate every array at its marshalled length and give each field a known
            /// starting value.
            /// </summary>
            public LINX_REMOTE_PROTOCOL_STATE( int _NotUsed_i )
            {
                BrakeChanged_B      = false;
                Brake_U32           = (UInt32)0x00000001;
				// The dial and lever start flagged as changed, with lever 255 (top) and dial step
				// 0, so both values are marked as new before any user input.
				DialChanged_B       = true;
                Dial_U32            = 0;
                LeverChanged_B      = true;
                Lever_U32           = 255;
                ScreenChanged_B     = false;
                // The colour array is sized from the line array so the two stay the same length
                // (320).
                pDisplayLine_U8     = new byte[LINX_DEVICE_DISPLAY_LINE_LEN*LINX_DEVICE_DISPLAY_NB_LINE];
                pDisplayColor_U8    = new byte[pDisplayLine_U8.Length];
                pLedMode_E          = new frmDevice.LINX_PROTOCOL_LED[LINX_DEVICE_NB_LED];
                pLedState_E         = new frmDevice.LINX_PROTOCOL_LED[LINX_DEVICE_NB_LED];
                pLedChanged_E       = new frmDevice.LINX_PROTOCOL_LED[LINX_DEVICE_NB_LED];
                pRect_X             = new frmDevice.LINX_PROTOCOL_PCK_RECT[LINX_DEVICE_DISPLAY_NB_RECT];
                NewMsg_B            = false;
                pMsg_U8             = new byte[LINX_DEVICE_MSG_LEN];
                KeyChanged_B        = false;
                Shift_B             = false;
                Key_U32             = 0;

                int _i_i;
                for( _i_i = 0; _i_i<pDisplayLine_U8.Length; _i_i++ )
                {
                    // Space characters, so cells that were never written draw as blanks instead of
                    // NUL characters.
                    pDisplayLine_U8[_i_i]       = 0x20;

                    pDisplayColor_U8[_i_i]      = 0;
                }

                // Every LED starts off with IDEM, so RefreshDeviceState redraws no light until the
                // decoder, the blink thread or the L2 handler marks one CHANGED.
                for( _i_i=0; _i_i<LINX_DEVICE_NB_LED; _i_i++ )
                {
                    pLedMode_E[_i_i]    = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                    pLedState_E[_i_i]   = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                    pLedChanged_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_IDEM;
                }

                // With a count of zero and every Type_U8 at 0, no rectangle is drawn until the
                // decoder supplies some.
                NbRect_U32  = 0;
                for( _i_i=0; _i_i<pRect_X.Length; _i_i++ )
                {
                    pRect_X[_i_i].Column_U8     = 0;
                    pRect_X[_i_i].Length_U8     = 0;
                    pRect_X[_i_i].Line_U8       = 0;
                    pRect_X[_i_i].On_U8         = 0;
                    pRect_X[_i_i].Type_U8       = 0;
                }

                // Zero until something assigns it.
                DipSwitchAnswer_U8  = 0;
            }
        }

        //*************************************
        //              VARIABLES
        //*************************************

        //-------------------------------------
        //           PUBLIC
        //-------------------------------------

        // Remapping API

        [DllImportAttribute("LinxApi.Dll", EntryPoint = "LINX_DecodeRemoteProtocol")]
        public static extern UInt32 LINX_DecodeRemoteProtocol(
                                                              UInt32                                 _pConnectionId,
                                                              UInt32                                 _Nb_U32,
															  Byte[]                                 _pData_U8,
                                                              ref LINX_REMOTE_PROTOCOL_STATE         _pRemoteProtocolState_X,
                                                              out UInt32                             _pSomethingHasChanged_B,
															  out UInt32                             _pNbOut_U32,
                                                              Byte[]                                 _pDataOut_U8 );

        //-------------------------------------
        //             PRIVATE
        //-------------------------------------

        //Events
        Point                               mPanelMoveLastMousePos_X    = new Point(0,0);
        /// <summary>
        /// Lever position in the range 0 to 255 before clamping; the wheel handler adds to it and
        /// the move and up handlers overwrite it with a position computed from the mouse Y.
        /// </summary>
        int                                 mLeverValue_i               = 255;

        // Linx
        string                              mpName_c                    = "";

        //Threads
        object                              thisLock                    = new object();

        //Graphics
        PANELLIGHTSTATE[] mpPanelLight_E = new PANELLIGHTSTATE[LINX_DEVICE_NB_LED];
        /// <summary>
        /// Set on a mouse down outside every zone and cleared on any mouse up; while it is set,
        /// mouse moves outside the zones drag the window.
        /// </summary>
        bool mPanelMoving_B = false;
        /// <summary>
        /// mLeverMoving_B and mDialMoving_B record which control the current mouse drag started on;
        /// mouse moves over the lever or dial are acted on only while the matching flag is set.
        /// </summary>
        bool mLeverMoving_B = false;
        int mDialValue_i = 0;
        float mDialAngle_f = 0;
        bool mDialMoving_B = false;
        /// <summary>
        /// Polling thread for the DSP port; created in the constructor but started only in
        /// frmDevice_Shown, after DoConnect returns.
        /// </summary>
        Thread mThread_O;
        /// <summary>
        /// Blink thread, started at the end of the constructor. New threads are foreground threads
        /// by default and this one loops forever, so it ends only through the Abort in Delete.
        /// </summary>
        Thread mBlinkThread_O;
        /// <summary>
        /// mMidevelFont_O draws normal screen text and mMidevelFontReverse_O swaps its two colours
        /// for highlighted cells. CharCellWidth and CharCellHeight of the normal font set the pixel
        /// pitch of the screen grid for both text and rectangles.
        /// </summary>
        MidevelMonoSpacedFont mMidevelFont_O = new MidevelMonoSpacedFont("Courier New", 9, Color.Black, Color.FromArgb(96, 143, 28), 8, 10, -1, -2);
        MidevelMonoSpacedFont mMidevelFontReverse_O = new MidevelMonoSpacedFont("Courier New", 9, Color.FromArgb(96, 143, 28), Color.Black, 8, 10, -1, -2);
        /// <summary>
        /// Set by the polling thread when the decoder reports a change, by the blink thread after a
        /// toggle and by the L2 handler; the polling loop then runs RefreshDeviceState at once
        /// instead of waiting out mPollingPeriod_i, and clears the flag.
        /// </summary>
        bool mMustRefresh_B = false;
        /// <summary>
        /// Moving the window shifts the cursor relative to the form, so the next mouse move reports
        /// a delta of about the same size in the other direction; this flag makes the drag code
        /// skip exactly that one event.
        /// </summary>
        bool mIgnoreNextMouseMoveEvent_B = false;
        //------------------------------------------------
        public delegate void RefreshDeviceStateCallBack( int _NotUsed_i );
        //------------------------------------------------

        // Display
        LINX_REMOTE_PROTOCOL_STATE          mRemoteProtocolState_X      = new LINX_REMOTE_PROTOCOL_STATE(0);

        // Cmd
        RefreshDeviceStateCallBack          mRefreshDeviceStateCallBack_O;
        /// <summary>
        /// Local and device IPv4 addresses as four bytes each, replaced by the /l and /x command
        /// line switches and read by LINX_Initialize and DoConnect.
        /// </summary>
        byte[]                              mpLocalIp_U8                = new byte[4];
        byte[]                              mpXtIp_U8                   = new byte[4];
        /// <summary>
        /// Handles returned by LINX_IpConnect and LINX_ConnectDspPort; DoDisconnect closes both and
        /// sets them back to 0. Every read and write on the port uses mDspChannelId_h.
        /// </summary>
        UInt32                              mConnectionId_h             = 0;
        UInt32                              mDspChannelId_h             = 0;
        /// <summary>
        /// DSP port chosen with /p; ParseCommandLine resets out-of-range values to port 0.
        /// </summary>
        LinxCsApi.LinxCsApi.LINX_SPIPPORT   mDeviceDsp_E                = LinxCsApi.LinxCsApi.LINX_SPIPPORT.LINX_SPIPPORT_0;

        // Local Variable
        int                                 mPollingPeriod_i            = 250;
        /// <summary>
        /// Loop condition of the polling thread; set by an exception, by one particular status
        /// code, or by Escape.
        /// </summary>
        bool                                mFinish_B                   = false;
        /// <summary>
        /// Accumulated wheel delta that ThreadInertiaDial turns into decaying dial motion; it is
        /// written by the wheel handler on the UI thread and by the inertia thread.
        /// </summary>
        private int                         m_InertialDial              = 0;
        /// <summary>
        /// Running dial angle used to rotate the dial bitmap; SetDialValue changes it only inside
        /// lock(thisLock).
        /// </summary>
        private float                       m_DialValue                 = 0;
        private Thread                      m_ThreadInertialDial;
        /// <summary>
        /// Stops ThreadInertiaDial; set first thing in Delete.
        /// </summary>
        private bool                        m_Finish                    = false;
		/// <summary>
		/// Direction of dial rotation; SetDialValue flips it only when m_DialValue is exactly 0 (to
		/// upward) or exactly 255 (to downward).
		/// </summary>
		private bool                        m_Upward                    = true;      

        /// <summary>
        /// Holds the screen content last seen; RefreshDisplay asks its UpdatedLine method whether
        /// anything changed and draws nothing when it returns false.
        /// </summary>
        private Display                     m_Display                   = new Display(LINX_DEVICE_DISPLAY_NB_LINE);

        //*************************************
        //              METHODES
        //*************************************

        // --------------------------------------
        public frmDevice(string[] _ppArg_c)
            : base("Res/Remote.Png", Color.FromArgb(255, 0, 255), (int)PANELZONEID.PANEL_ZONE_MAX, ref S_mpPanelZone_X)
        // --------------------------------------
        {
            // Both threads are only created here; the blink thread starts at the end of a
            // successful initialisation and the polling thread starts in frmDevice_Shown.
            mThread_O                       = new Thread(new ThreadStart(LinxDeviceThread));
            mBlinkThread_O                  = new Thread(new ThreadStart(LinxDeviceBlinkThread));
            mRefreshDeviceStateCallBack_O   = new RefreshDeviceStateCallBack(RefreshDeviceState);

            // We process the command line
            ParseCommandLine( _ppArg_c );

            // LINX_Initialize receives the local address parsed from /l, so ParseCommandLine has
            // to run before this point.
            UInt32                              _Sts_32;
            LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM _pInitParam_X = new LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM(0);

            _pInitParam_X.pLocalMtpcIpAddress_U8    = mpLocalIp_U8;
            // I/O timeout handed to the library at initialisation: 100 ms.
            _pInitParam_X.IoTimeout_U32             = 100;  // 100ms
            _Sts_32 = LinxCsApi.LinxCsApi.LINX_Initialize( ref _pInitParam_X );

            // When initialisation fails, none of the rest runs: there is no InitializeComponent,
            // no mouse handlers, no blink or inertia thread, and the Shown handler that starts the
            // connection is never attached.
            if( _Sts_32==LinxCsApi.LinxCsApi.LINX_STS_SUCCESS )
            {
                int _i_i, _LinkId_i;

                // Init All PANEL

                for( _i_i=0; _i_i<LINX_DEVICE_NB_LED; _i_i++ )
                {
                    // Gives zones a cycling light state, zone index modulo 3: zone 0 (screen) off,
                    // 1 (L1) green, 2 (L2) red, 3 (F1) off, 4 green, and so on; SetKeyboardLight
                    // then draws the unpressed image for each one.
                    mpPanelLight_E[_i_i]    = (PANELLIGHTSTATE)(_i_i%(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX);
                    SetKeyboardLight( (PANELZONEID)_i_i, false );
                }

                // L2 is then forced off. Its redraw also sets Shift_B from the L2 LED state, which
                // the struct constructor left off, so shift starts false.
                _LinkId_i                   = (int)PANELZONEID.PANEL_ZONE_L2;
                mpPanelLight_E[_LinkId_i]   = PANELLIGHTSTATE.PANEL_LIGHT_OFF;
                SetKeyboardLight((PANELZONEID)_LinkId_i, false);

                // The uninstall switch closes the form and ends the process here.
                if (MidevelUninstall.CheckUninstall(_ppArg_c))
                {
                    // Close, Application.Exit and then Environment.Exit(0) end the process before
                    // the handlers and threads below are set up.
                    Close();
                    Application.Exit();
                    Environment.Exit(0);
                }

                // InitializeComponent attaches the Shown, Paint, key and closing handlers, so the
                // connect logic in frmDevice_Shown can only run after this call.
                InitializeComponent();

                // The base panel class calls these delegates with the zone under the cursor
                // (negative when outside every zone); they return bool.
                PanelMouseUpEventHandler    += frmDevice_PanelMouseUpCallback;
                PanelMouseDownEventHandler  += frmDevice_PanelMouseDownCallback;
                PanelMouseClickEventHandler += frmDevice_PanelMouseClickCallback;
                PanelMouseMoveEventHandler  += frmDevice_PanelMouseMoveCallback;
                PanelMouseWheelEventHandler += frmDevice_PanelMouseWheelCallback;

                Invalidate();

                // The blink thread starts before any connection exists; until the decoder sets a
                // blink mode it only sleeps and checks.
                mBlinkThread_O.Start();

                // The inertia thread is a background thread, so it does not keep the process
                // alive; it also stops when Delete sets m_Finish.
                m_ThreadInertialDial = new Thread(new ThreadStart(ThreadInertiaDial));
                m_ThreadInertialDial.IsBackground = true;
                m_ThreadInertialDial.Name = "Inertia for Dial";
                m_ThreadInertialDial.Start();
            }
        }

        // --------------------------------------
        ~frmDevice()
        // --------------------------------------
        {
            // The finalizer runs Delete as well, so Delete can run a second time after
            // frmDevice_FormClosed has already called it.
            Delete();
        }

        // --------------------------------------
        public void Delete()
        // --------------------------------------
        {
            // Set before anything else so the inertia loop stops within one 80 ms sleep.
            m_Finish = true;

            // First gracefully end the application
            DoDisconnect();
            // The DSP and IP connections are closed by DoDisconnect first, while the library is
            // still initialised, and then the library is shut down.
            LinxCsApi.LinxCsApi.LINX_Shutdown();
            if (mThread_O != null)
            {
                // Abort raises ThreadAbortException in the polling thread; its catch block then
                // sets mFinish_B and the loop ends.
                mThread_O.Abort();
                mThread_O = null;
            }
            if (mBlinkThread_O != null)
            {
                mBlinkThread_O.Abort();
                mThread_O = null;
            }
            // Each font is released once and then set to null, so a second call to Delete does not
            // release it again.
            if (mMidevelFont_O != null)
            {
                mMidevelFont_O.Delete();
                mMidevelFont_O = null;
            }
            if (mMidevelFontReverse_O != null)
            {
                mMidevelFontReverse_O.Delete();
                mMidevelFontReverse_O = null;
            }
            // 250 ms is longer than the inertia thread's 80 ms sleep, so by the time Delete
            // returns that loop has had time to see m_Finish.
            Thread.Sleep(250);
        }

        // --------------------------------------
        void LinxDeviceThread()
        // --------------------------------------
        {
            // Runs on its own thread. It fills the screen with a help text, asks the device for a
            // full refresh, and then loops: read the port, decode, write any reply, and at least
            // every mPollingPeriod_i ms queue RefreshDeviceState on the UI thread and send a
            // keep-alive.
            DateTime                            _OldTime_X  = DateTime.Now;;
            TimeSpan                            _Elapse_X;
            Byte[]                              _pBuf_U8    = new Byte[4096];
            Byte[]                              _pBuf2_U8   = new Byte[4096];
            LinxCsApi.LinxCsApi.LINX_SERVERPARAM _pServerParam_X = new LinxCsApi.LinxCsApi.LINX_SERVERPARAM( 0 );
            UInt32                              _Sts_32, _NbOut_32, _SomethingHasChanged_32, _NbInOut_32;
            // Version of the running assembly, shown on the last screen row.
            String                              _Version_c = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // LINX_DEVICE_DISPLAY_NB_LINE - 8 is column 0. The help text goes to rows 0, 2 and 3
            // through the flat buffer: offsets 0, 80 and 120.
            InsertStringInDisplayLine( LINX_DEVICE_DISPLAY_NB_LINE-8, 0, "Connected, please press:" );
            InsertStringInDisplayLine( LINX_DEVICE_DISPLAY_NB_LINE-8, 2, "<F11> to force screen refresh" );
            // The row 3 text is 36 characters plus 10 spaces, so it runs past the 40-character
            // row, and "leave the application" lands on row 4 at column 6 (offset 166).
            InsertStringInDisplayLine( LINX_DEVICE_DISPLAY_NB_LINE-8, 3, "<Esc> to close remote connection and" + 
                                       "          leave the application" );
            // Last row (7), starting at offset 280.
            InsertStringInDisplayLine( LINX_DEVICE_DISPLAY_NB_LINE-8, LINX_DEVICE_DISPLAY_NB_LINE-1, "v "+_Version_c+" dev@remote.example" );
            // The flag has to be set because RefreshDisplay returns at once without it. This call
            // runs on the polling thread, so RefreshDisplay reaches the screen zone invalidation
            // through Invoke.
            mRemoteProtocolState_X.ScreenChanged_B  = true;
            RefreshDisplay();

            // Sends the one-byte refresh command so the device resends its full state. _pBuf2_U8
            // is later reused as the decoder's output buffer.
            _pBuf2_U8[0]                            = LINX_DEVICE_PROTOCOL_CMD_REFRESH0;
            LinxCsApi.LinxCsApi.LINX_WriteDspPort( mDspChannelId_h, 1, _pBuf2_U8 );

            // Cleared before the loop, so an Escape press that set the flag before the thread
            // started does not stop this loop.
            mFinish_B                               = false;
            do
            {
                try
                {
                    // A 1 ms sleep per pass keeps the loop from spinning when reads return at
                    // once.
                    Thread.Sleep(1);

                    _Sts_32         = LinxCsApi.LinxCsApi.LINX_STS_SUCCESS;
                    // Read, decode and reply-write run as one unit under PaintLock, the same lock
                    // the F11 handler and the window drag take, so an F11 refresh write cannot
                    // land in the middle of this sequence.
                    lock (this.PaintLock)
                    {
                        // The byte count goes in as the buffer capacity (4096) and comes back as
                        // the number of bytes actually read.
                        _NbInOut_32     = (UInt32)_pBuf_U8.Length;
                        _Sts_32         = LinxCsApi.LinxCsApi.LINX_ReadDspPort(mDspChannelId_h, ref _NbInOut_32, _pBuf_U8);
                        if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                        {
                            _NbOut_32   = 0;
                            // The decoder receives the bytes just read and the shared state by
                            // reference; it reports through _SomethingHasChanged_32 and fills
                            // _pBuf2_U8 with _NbOut_32 bytes to send back.
                            _Sts_32     = LINX_DecodeRemoteProtocol(mDspChannelId_h, _NbInOut_32, _pBuf_U8, ref mRemoteProtocolState_X, out _SomethingHasChanged_32, out _NbOut_32, _pBuf2_U8);
                            if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                            {
                                if (_NbOut_32 != 0)
                                {
                                    // Only a non-empty reply is written.
                                    _Sts_32 = LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, _NbOut_32, _pBuf2_U8);
                                }
                                if (_SomethingHasChanged_32 != 0)
                                {
                                    // The flag only asks for an immediate RefreshDeviceState; the
                                    // state itself already sits in mRemoteProtocolState_X.
                                    mMustRefresh_B = true;
                                }
                            }
                        }
                    }

                    // _Sts_32 here is the status of the last call made above (read, decode or
                    // write). After any failure, both the refresh and the keep-alive are skipped
                    // for this pass.
                    if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                    {
                        _Elapse_X                   = DateTime.Now - _OldTime_X;
                        // Runs on a timer or on demand: with the default 250 ms and no changes
                        // this fires about four times a second, and with mMustRefresh_B it fires
                        // on the next pass.
                        if (_Elapse_X.TotalMilliseconds > mPollingPeriod_i || mMustRefresh_B)
                        {
                            // BeginInvoke queues RefreshDeviceState on the UI thread and returns
                            // at once, so the polling loop does not wait for the redraw.
                            BeginInvoke( mRefreshDeviceStateCallBack_O, 0 );

                            // The keep-alive status replaces _Sts_32, so it is the value tested by
                            // the exit check below.
                            _Sts_32 =  LinxCsApi.LinxCsApi.LINX_KeepAlive( mConnectionId_h );
                            _OldTime_X                  = DateTime.Now;

                            mMustRefresh_B = false;
                        }
                    }

                    // One specific status code ends the polling loop; any other failure lets the
                    // loop try again on the next pass.
                    if( _Sts_32 == 0xC0090223 )
                    {
                        mFinish_B                       = true;
                    }
                }
                catch (Exception VarEx)
                {
                    // Any exception is passed to Debugger.Log (seen only by an attached debugger)
                    // and ends the loop, including the ThreadAbortException raised by Delete.
                    System.Diagnostics.Debugger.Log(0, "1", string.Format("Console: {0}\r\n", VarEx.Message)); 
                    mFinish_B                           = true;
                }
            }
            while( !mFinish_B );
        }

        // --------------------------------------
        void LinxDeviceBlinkThread()
        // --------------------------------------
        {
            // Runs forever on its own thread: every 500 ms it toggles each LED whose mode is
            // BLINKGREEN or BLINKRED between off and that colour and marks it CHANGED. For
            // example, a BLINKGREEN LED that is off turns green at the first tick and off again at
            // the second, a one-second cycle.
            try
            {
                int                                 _i_i;
                bool                                _MustRefresh_B = false;
                // 250 * 2 = 500 ms between toggles.
                int                                 _Sleep_i = (int)250*2;

                while (true)
                {
                    System.Threading.Thread.Sleep(_Sleep_i);
                    // The arrays are set in the struct constructor and can be replaced when the
                    // struct is marshalled back from the decoder, so they are checked before use.
                    if (mRemoteProtocolState_X.pLedState_E != null)
                    {
                        for (_i_i = 0; _i_i < LINX_DEVICE_NB_LED; _i_i++)
                        {
                            if (mRemoteProtocolState_X.pLedMode_E[_i_i] == frmDevice.LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_BLINKGREEN ||
                                mRemoteProtocolState_X.pLedMode_E[_i_i] == frmDevice.LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_BLINKRED)
                            {
                                // A blinking LED in any state other than OFF, GREEN or RED is not
                                // toggled, but it still requests a refresh below.
                                switch (mRemoteProtocolState_X.pLedState_E[_i_i])
                                {
                                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF:
                                        if (mRemoteProtocolState_X.pLedMode_E[_i_i] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_BLINKGREEN)
                                        {
                                            mRemoteProtocolState_X.pLedState_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
                                            mRemoteProtocolState_X.pLedChanged_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                                        }
                                        else
                                        {
                                            mRemoteProtocolState_X.pLedState_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_RED;
                                            mRemoteProtocolState_X.pLedChanged_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                                        }
                                        break;
                                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN:
                                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_RED:
                                        mRemoteProtocolState_X.pLedState_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                                        mRemoteProtocolState_X.pLedChanged_E[_i_i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                                        break;
                                }
                                // Any blinking LED is enough to request a refresh, which the
                                // polling thread then handles on its next pass.
                                _MustRefresh_B = true;
                            }
                        }

                        if (_MustRefresh_B)
                        {
                            // Raising the form-wide flag makes the polling thread queue
                            // RefreshDeviceState, which repaints the toggled LEDs on the UI
                            // thread.
                            mMustRefresh_B = true;
                            _MustRefresh_B = false;
                        }
                    }
                }
            }
            catch( ThreadAbortException )
            {
            }
        }

        // --------------------------------------
        void RefreshDeviceState(int _NotUsed_i)
        // --------------------------------------
        {
            // Runs on the UI thread, queued by the polling thread and by frmDevice_Shown. It
            // copies changed LED states into panel light images and redraws the screen if its text
            // changed, clearing each change marker it handles.
            UInt32                              _i_32;
            bool                                _SomethingHasChanged_B = false;

            // The message and brake flags are only acknowledged here; their values are not used.
            if( mRemoteProtocolState_X.NewMsg_B )
            {
                mRemoteProtocolState_X.NewMsg_B = false;
            }

            if( mRemoteProtocolState_X.BrakeChanged_B )
            {
                mRemoteProtocolState_X.BrakeChanged_B = false;
            }

            for( _i_32=0; _i_32<LINX_DEVICE_NB_LED; _i_32++ )
            {
                // Only LEDs marked CHANGED are redrawn; the mark is reset to IDEM first, so a
                // change set again after this point is seen on the next call.
                if( mRemoteProtocolState_X.pLedChanged_E[_i_32] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED )
                {
                    mRemoteProtocolState_X.pLedChanged_E[_i_32] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_IDEM;

                    switch( mRemoteProtocolState_X.pLedState_E[_i_32] )
                    {
                    // Every state other than GREEN or RED, including any unexpected value, is
                    // drawn as off.
                    default:
                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF:
                        mpPanelLight_E[_i_32]   = PANELLIGHTSTATE.PANEL_LIGHT_OFF;
                        break;
                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN:
                        mpPanelLight_E[_i_32]   = PANELLIGHTSTATE.PANEL_LIGHT_GREEN;
                        break;
                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_RED:
                        mpPanelLight_E[_i_32]   = PANELLIGHTSTATE.PANEL_LIGHT_RED;
                        break;
                    }

                    // Redraws the unpressed image with the new light; for L2 this also sets
                    // Shift_B again from the LED state.
                    SetKeyboardLight( (PANELZONEID)_i_32, false );
                    _SomethingHasChanged_B  = true;
                }
            }

            // RefreshDisplay checks and clears ScreenChanged_B itself; it is also cleared here
            // after the call.
            if( mRemoteProtocolState_X.ScreenChanged_B )
            {
                RefreshDisplay();
                _SomethingHasChanged_B      = true;
                mRemoteProtocolState_X.ScreenChanged_B = false;
            }

            if( _SomethingHasChanged_B )
            {
                _SomethingHasChanged_B      = false;
            }
        }

        // --------------------------------------
        void ThreadInertiaDial()
        // --------------------------------------
        {
            // Runs every 80 ms until m_Finish is set: it shrinks m_InertialDial by 10 % (integer
            // arithmetic) and turns the dial by a tenth of the remaining value. For example, 480
            // becomes 432, and SetDialValue(4320) steps the dial by 36; next tick 388 gives a step
            // of 32, and so on.
            do
            {
                try
                {
                    // Values below 40 in magnitude are dropped to 0 before the decay, so the spin
                    // stops. A value of 40 to 44 still gives one last step, for example 40 becomes
                    // 36, a step of 3, and the next tick makes it 0.
                    if (Math.Abs(m_InertialDial) < LINX_DEVICE_DISPLAY_LINE_LEN)
                    {
                        m_InertialDial = 0;
                    }
                    m_InertialDial = m_InertialDial * 9 / 10;

                    if (m_InertialDial > 0)
                    {
                        SetDialValue(m_InertialDial * 10);
                        // Called from this worker thread, so the repaint request comes from
                        // outside the UI thread.
                        Invalidate();
                    }
                    else if (m_InertialDial < 0)
                    {
                        SetDialValue(m_InertialDial * 10);
                        Invalidate();
                    }
                    // The empty catch below hides any exception so the loop keeps running until
                    // m_Finish.
                    Thread.Sleep(80);
                }
                catch { }
            }
            while (!m_Finish);
        }

        //------------------------------------------------------------------------------
        private bool ParseCommandLine(string[] _ppCommandLine_c)
        //------------------------------------------------------------------------------
        {
            // Reads switches of the form /c=value, splitting each argument at '='. The key must be
            // exactly two characters starting with '/'; anything else, and any unknown letter, is
            // ignored. Returns false if any argument throws (a known switch with no "=value", or a
            // number that does not parse), in which case switches later in the list are not read
            // while earlier ones stay applied.
            string[] _ppArg_c;
            bool _IsOk_B = true;

            try
            {
                mpName_c = "";

                foreach (string _pParam_c in _ppCommandLine_c)
                {
                    string _pNextParam_c = _pParam_c;
                    _ppArg_c = _pNextParam_c.Split('=');

                    if (_ppArg_c[0].Length == 2 && _ppArg_c[0][0] == '/')
                    {
                        switch (_ppArg_c[0][1])
                        {
                            // These switches are accepted and ignored.
                            case 'm':
                            case 'o':
                            case 'q':
                                break;

                            case 'l': // Local IP address
                                // IPv4 address text converted to four bytes, for the local side or
                                // for the device.
                                mpLocalIp_U8 = MidevelSocket.IPAddressToByte(_ppArg_c[1]);
                                break;

                            case 'x': // xt IP address
                                mpXtIp_U8 = MidevelSocket.IPAddressToByte(_ppArg_c[1]);
                                break;

                            case 'r': //Keyboard refresh rate in ms
                                // Polling period in ms, never below 50: for example /r=20 becomes
                                // 50.
                                mPollingPeriod_i = Int32.Parse(_ppArg_c[1]);
                                if (mPollingPeriod_i < 50)
                                {
                                    mPollingPeriod_i = 50;
                                }
                                break;

                            case 'p': // Xt Linx port: send to the device
                                // Port index for the device channel. Values at or above
                                // LINX_SPIPPORT_COUNT fall back to port 0; a negative value, such
                                // as /p=-1, becomes a very large UInt32 in the check and falls
                                // back to 0 too.
                                mDeviceDsp_E = (LinxCsApi.LinxCsApi.LINX_SPIPPORT)Int32.Parse(_ppArg_c[1]);
                                if ((UInt32)mDeviceDsp_E >= (UInt32)LinxCsApi.LinxCsApi.LINX_SPIPPORT.LINX_SPIPPORT_COUNT)
                                    mDeviceDsp_E = LinxCsApi.LinxCsApi.LINX_SPIPPORT.LINX_SPIPPORT_0;
                                break;

                            case 'n': // name
                                // Name painted at the bottom left of the form by frmDevice_Paint.
                                mpName_c = _ppArg_c[1];
                                break;
                        }
                    }
                }

                // Without /n, the name becomes the device address text followed by "/" and the
                // port number.
                if (mpName_c == "")
                    mpName_c = MidevelSocket.ByteToIPAddressString(mpXtIp_U8) + "/" + (int)mDeviceDsp_E;
            }
            catch
            {
                _IsOk_B = false;
            }

            return _IsOk_B;
        }

        // --------------------------------------
        UInt32 DoConnect()
        // --------------------------------------
        {
            // Runs on the UI thread from frmDevice_Shown and retries until it connects or Escape
            // is held. Each attempt waits 100 ms, opens an IP connection, opens the DSP channel
            // with the LINX protocol, sends the refresh command and reads one reply. Returns the
            // last status: success, or the failure from the attempt during which Escape was seen.
            UInt32                              _Sts_32, _NbInOut_32, _cpt_32;
            bool                                _Quit_B;
            LinxCsApi.LinxCsApi.LINX_IPADDRESS  _LocalIpAddress_X, _XtIpAddress_X;
            LinxCsApi.LinxCsApi.LINX_SPIPPORT   _DeviceDsp_E;
            string                              _LocalIpAddress_c, _XtIpAddress_c;
            Byte[]                              _pBuf_U8    = new Byte[4096];

            // Ip Connection from local computer to xt
            // first convert xt and to local ip address string to binary format (LINX_IPADDRESS)
            _LocalIpAddress_X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
            // Port 0 is a placeholder; the address is only turned into text here.
            LinxCsApi.LinxCsApi.LINX_SetIpAddress(mpLocalIp_U8[0], mpLocalIp_U8[1], mpLocalIp_U8[2], mpLocalIp_U8[3], 0/*Dummy Port*/,
                                                ref _LocalIpAddress_X);
            LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref _LocalIpAddress_X, out _LocalIpAddress_c);

            // then connect
            _Quit_B = false;
            MidevelWin32.GetTickCount();
            _cpt_32 = 0;
            do
            {
                _XtIpAddress_X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
                // The device address is built again on every attempt, so LINX_IpConnect always
                // gets a freshly filled structure.
                LinxCsApi.LinxCsApi.LINX_SetIpAddress(mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], 0/*Dummy Port*/, ref _XtIpAddress_X);
                LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref _XtIpAddress_X, out _XtIpAddress_c);
                String.Format("TCP Connect {0} to {1} using the Linx protocol\r\n", _LocalIpAddress_c, _XtIpAddress_c);
                // DoEvents keeps the window painting and reacting while this loop blocks the UI
                // thread.
                Application.DoEvents();

                // TIMEOUTCONNECT / 10 = 100 ms between attempts.
                Thread.Sleep((int)TIMEOUTCONNECT/10);
                _cpt_32++;
                // On success mConnectionId_h receives the connection handle that the DSP channel
                // and the keep-alive use.
                _Sts_32 = LinxCsApi.LinxCsApi.LINX_IpConnect(ref _XtIpAddress_X, ref mConnectionId_h);
                String.Format("LINX_IpConnect  Sts 0x{0:X8}\r\n", _Sts_32);

                if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                {
                    _DeviceDsp_E = mDeviceDsp_E;
                    LinxCsApi.LinxCsApi.LINX_SetIpAddress(mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], 0/*Dummy Port*/, ref _XtIpAddress_X);
                    LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref _XtIpAddress_X, out _XtIpAddress_c);
                    String.Format("UDP Connect {0} to {1} using the Linx protocol\r\n", _LocalIpAddress_c, _XtIpAddress_c);
                    // On success mDspChannelId_h receives the channel handle used by every later
                    // read and write on the port.
                    _Sts_32 = LinxCsApi.LinxCsApi.LINX_ConnectDspPort(mConnectionId_h, ref _XtIpAddress_X, _DeviceDsp_E, LinxCsApi.LinxCsApi.LINX_SPIPPROTOCOL.LINX_SPIPPROTOCOL_LINX, ref mDspChannelId_h);
                    String.Format("LINX_ConnectDspPort 0x{0:X8}->0x{1:X8} Sts 0x{2:X8} {3}\r\n", (int)_DeviceDsp_E, mDspChannelId_h, _Sts_32, LinxCsApi.LinxCsApi.LINX_GetResCodeString(_Sts_32));
                    if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                    {
                        _pBuf_U8[0] = (byte)frmDevice.LINX_DEVICE_PROTOCOL_CMD_REFRESH0;
                        _Sts_32 = LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, 1, _pBuf_U8);
                        if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                        {
                            _NbInOut_32 = (UInt32)_pBuf_U8.Length;
                            // One read confirms that the device answers the refresh command.
                            _Sts_32 = LinxCsApi.LinxCsApi.LINX_ReadDspPort(mDspChannelId_h, ref _NbInOut_32, _pBuf_U8);
                            if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                            {
                                if (_NbInOut_32 == 0)
                                {
                                    // A reply of zero bytes counts as a failure: a failure status
                                    // is assigned so the attempt is torn down and retried.
                                    _Sts_32 = 0xC0090217;
                                }
                            }
                        }
                    }
                    if (_Sts_32 != LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                    {
                        // A half-open connection (IP connected, channel failed or silent) is
                        // closed before the next attempt.
                        DoDisconnect();
                    }
                }

                if (_Sts_32 == LinxCsApi.LinxCsApi.LINX_STS_SUCCESS)
                {
                    _Quit_B = true;
                }
                else
                {
                    // Quit
                    if ((MidevelWin32.GetAsyncKeyState(0x1B) != 0))
                    {
                        _Quit_B                 = true;
                    }
                }
            }
            while (!_Quit_B);

            return _Sts_32;
        }

        // --------------------------------------
        public UInt32 DoDisconnect()
        // --------------------------------------
        {
            // Closes the DSP channel and then the IP connection, setting each handle to 0 straight
            // after its call. Only the IP disconnect status is returned; the channel status is
            // overwritten.
            UInt32                              _Sts_32;

            _Sts_32 = LinxCsApi.LinxCsApi.LINX_DisconnectDspPort(mDspChannelId_h);
            mDspChannelId_h = 0;
            String.Format("LINX_DisconnectDspPort Sts 0x{0:X8}\r\n", _Sts_32);

            _Sts_32 = LinxCsApi.LinxCsApi.LINX_IpDisconnect(mConnectionId_h);
            mConnectionId_h = 0;
            String.Format("LINX_IpDisconnect Sts 0x{0:X8}\r\n", _Sts_32);

            return _Sts_32;
        }

        /// <summary>
        /// Writes the ASCII bytes of the text straight into the flat screen buffer at x + 40 * y,
        /// with no clipping to the row: longer text runs on into the next row, and text past byte
        /// 320 makes GetBytes throw. It does not set ScreenChanged_B, so callers must do that.
        /// </summary>
        void InsertStringInDisplayLine( int _x_i, int _y_i, String _pMsg_c )
        {
            ASCIIEncoding _pByte_c = new ASCIIEncoding();
            _pByte_c.GetBytes( _pMsg_c, 0, _pMsg_c.Length, mRemoteProtocolState_X.pDisplayLine_U8, (_x_i+LINX_DEVICE_DISPLAY_LINE_LEN*_y_i) );
        }

        // --------------------------------------
        bool SetKeyboardLight(PANELZONEID _ZoneId_E, bool _Pressed_B )
        // --------------------------------------
        {
            // Chooses the sub-bitmap for a zone from its light state (0 off, 1 green, 2 red) and
            // whether it is pressed. Returns true in every case.
            switch( _ZoneId_E )
            {
                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_L2:
                //----------------------------------------------------
                    SetSubBitmapIndex( (int)_ZoneId_E, true,
                                       (int)(_Pressed_B ?
                                              (PANELLIGHTSTATE)((int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_A+(int)mpPanelLight_E[(int)_ZoneId_E]+(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX) :
                                              mpPanelLight_E[(int)_ZoneId_E]) );
                    // Set the Shift Key
                    {
                        int                     _Zone_i     = (int)PANELZONEID.PANEL_ZONE_L2;
                        // Redrawing L2 also sets Shift_B from its LED: true only when the LED is
                        // green.
                        if( mRemoteProtocolState_X.pLedState_E[_Zone_i] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN )
                        {
                            mRemoteProtocolState_X.Shift_B  = true;
                        }
                        else
                        {
                            mRemoteProtocolState_X.Shift_B  = false;
                        }
                    }
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_L1:
                //----------------------------------------------------
                    SetSubBitmapIndex( (int)_ZoneId_E, true,
                                       (int)(_Pressed_B ?
                                              (PANELLIGHTSTATE)((int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_A+(int)mpPanelLight_E[(int)_ZoneId_E]+(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX) :
                                              mpPanelLight_E[(int)_ZoneId_E]) );
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_F1:
                case PANELZONEID.PANEL_ZONE_F2:
                case PANELZONEID.PANEL_ZONE_F3:
                case PANELZONEID.PANEL_ZONE_F4:
                case PANELZONEID.PANEL_ZONE_F5:
                case PANELZONEID.PANEL_ZONE_F6:
                case PANELZONEID.PANEL_ZONE_F7:
                case PANELZONEID.PANEL_ZONE_F8:
                case PANELZONEID.PANEL_ZONE_F9:
                case PANELZONEID.PANEL_ZONE_F0:
                //----------------------------------------------------
                    SetSubBitmapIndex( (int)_ZoneId_E, true,
                                       _Pressed_B ?
                                              (int)PANELKEYSUBBITMAP.PANEL_KEY_F_DOWNOFF+(int)mpPanelLight_E[(int)_ZoneId_E] :
                                              (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF+(int)mpPanelLight_E[(int)_ZoneId_E] );
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_R1:
                case PANELZONEID.PANEL_ZONE_R2:
                //----------------------------------------------------
                    SetSubBitmapIndex( (int)_ZoneId_E, true,
                                       (int)(_Pressed_B ?
                                              (PANELLIGHTSTATE)((int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_A+(int)mpPanelLight_E[(int)_ZoneId_E]+(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX) :
                                              mpPanelLight_E[(int)_ZoneId_E]) );
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_A:
                case PANELZONEID.PANEL_ZONE_B:
                case PANELZONEID.PANEL_ZONE_C:
                case PANELZONEID.PANEL_ZONE_D:
                case PANELZONEID.PANEL_ZONE_B1:
                case PANELZONEID.PANEL_ZONE_B2:
                case PANELZONEID.PANEL_ZONE_B3:
                case PANELZONEID.PANEL_ZONE_B4:
                case PANELZONEID.PANEL_ZONE_B5:
                case PANELZONEID.PANEL_ZONE_V1:
                case PANELZONEID.PANEL_ZONE_V2:
                case PANELZONEID.PANEL_ZONE_V3:
                case PANELZONEID.PANEL_ZONE_V4:
                case PANELZONEID.PANEL_ZONE_V5:
                //----------------------------------------------------
                    SetSubBitmapIndex( (int)_ZoneId_E, true,
                                       _Pressed_B ?
                                              (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_A+(int)mpPanelLight_E[(int)_ZoneId_E]+(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX+((int)_ZoneId_E-(int)PANELZONEID.PANEL_ZONE_A)*(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX*2 :
                                              (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_A+(int)mpPanelLight_E[(int)_ZoneId_E]+((int)_ZoneId_E-(int)PANELZONEID.PANEL_ZONE_A)*(int)PANELLIGHTSTATE.PANEL_LIGHT_MAX*2);
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_SCREEN:
                //----------------------------------------------------
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_LEVER:
                //----------------------------------------------------
                    break;

                //----------------------------------------------------
                case PANELZONEID.PANEL_ZONE_DIAL:
                //----------------------------------------------------
                    break;
            }

            return true;
        }

        /// <summary>
        /// Draws text with a black brush directly onto the form through CreateGraphics; the text is
        /// not remembered and only stays until that area is painted again.
        /// </summary>
        public void DrawString(Font _Font_O, Color _Color_O, int _x_i, int _y_i, String _pTxt_c)
        {
            Graphics g = CreateGraphics();
            SolidBrush myBrush = new SolidBrush(Color.Black);
            g.DrawString(_pTxt_c, _Font_O, myBrush, (float)_x_i, (float)_y_i);
            myBrush.Dispose();
            g.Dispose();
        }

        // --------------------------------------
        void SetLeverValue( int _LeverValue_i )
        // --------------------------------------
        {
            // Clamps the value to 0 to 255, picks the lever image and stores the value for the
            // device. The image index falls as the value rises: 128 gives 128 / 2.55 = 50, then 65
            // - 32 = 33.
            mLeverValue_i       = _LeverValue_i;
            if( mLeverValue_i > 255 )
            {
                mLeverValue_i = 255;
            }
            if( mLeverValue_i < 0 )
            {
                mLeverValue_i = 0;
            }
            int _Value_i        = (int)(mLeverValue_i/2.55f);
            _Value_i            = 65 - (int)(0.65f * _Value_i);
            SetSubBitmapIndex( (int)PANELZONEID.PANEL_ZONE_LEVER, true, _Value_i );

            // The changed flag and value are placed in the shared struct that the polling thread
            // passes to the decoder.
            mRemoteProtocolState_X.LeverChanged_B = true;
            mRemoteProtocolState_X.Lever_U32      = (UInt32)mLeverValue_i;
        }

        // --------------------------------------
        void SetDialValue( int dialvalue )
        // --------------------------------------
        {
            // Locked because both the UI thread (mouse, wheel, keys) and the inertia thread call
            // this. The step is dialvalue / 120 with integer division, so 119 gives no movement,
            // 120 gives 1 and 4320 gives 36.
            lock (thisLock)
            {
                if (m_DialValue == 0)
                {
                    m_Upward = true;
                }
                else if (m_DialValue == 255)
                {
                    m_Upward = false;
                }

                // Upward adds the step and rotates the dial bitmap (index 4, the dial) by minus
                // the angle; downward subtracts and rotates by plus the angle.
                if (m_Upward)
                {
                    m_DialValue += (dialvalue/120);
                    S_mpPanelBitmap_X[4].CenterRotate(-m_DialValue);
                }
                else
                {
                    m_DialValue -=  (dialvalue/120);
                    S_mpPanelBitmap_X[4].CenterRotate(m_DialValue);
                }

                mRemoteProtocolState_X.DialChanged_B = true;
                // A negative step wraps when cast to byte, so -120 sends 255 and -240 sends 254.
                mRemoteProtocolState_X.Dial_U32 = (byte)(dialvalue/120);
            }
        }

        // --------------------------------------
        bool frmDevice_PanelMouseDownCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        // --------------------------------------
        {
            // A press outside every zone starts a window drag. Inside a zone it draws the pressed
            // image, chooses whether the lever or the dial follows the mouse, toggles shift on L2,
            // or stores the key code for the zone. Returns true in every case.
            bool _Sent_B = false;

            if (_e_O.ZoneId < 0)
            {
                mPanelMoving_B = true;
                mPanelMoveLastMousePos_X.X  = _e_O.X;
                mPanelMoveLastMousePos_X.Y  = _e_O.Y;
            }
            else
            {
                // For L2 this first sets Shift_B from the L2 LED, so the toggle below flips the
                // LED's state: LED off gives Shift_B false, the toggle makes it true, and the LED
                // turns green.
                SetKeyboardLight((PANELZONEID)_e_O.ZoneId, true);

                mLeverMoving_B  = false;
                mDialMoving_B = false;
                switch ((PANELZONEID)_e_O.ZoneId)
                {
                    case PANELZONEID.PANEL_ZONE_LEVER:
                        mLeverMoving_B = true;
                        mDialMoving_B = false;
                        break;
                    case PANELZONEID.PANEL_ZONE_DIAL:
                        mLeverMoving_B = false;
                        mDialMoving_B = true;
                        break;
                    case PANELZONEID.PANEL_ZONE_L2:
                        // The L2 mode is set to green in both branches; only the state changes
                        // between green and off, which the next RefreshDeviceState draws.
                        mRemoteProtocolState_X.Shift_B  = !mRemoteProtocolState_X.Shift_B;
                        {
                            int                     _Zone_i     = (int)PANELZONEID.PANEL_ZONE_L2;
                            if( mRemoteProtocolState_X.Shift_B )
                            {
                                mRemoteProtocolState_X.pLedMode_E[_Zone_i]      = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
                                mRemoteProtocolState_X.pLedState_E[_Zone_i]     = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
                                mRemoteProtocolState_X.pLedChanged_E[_Zone_i]   = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                            }
                            else
                            {
                                mRemoteProtocolState_X.pLedMode_E[_Zone_i]      = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
                                mRemoteProtocolState_X.pLedState_E[_Zone_i]     = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                                mRemoteProtocolState_X.pLedChanged_E[_Zone_i]   = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                            }

                            // Shift only changes the local LED and flag; no key code is sent for
                            // L2 itself.
                            mMustRefresh_B          = true;
                        }
                        break;

                    case PANELZONEID.PANEL_ZONE_L1:
                        // PANEL_ZONE_L1 minus itself is 0, so this always gives code 26.
                        mRemoteProtocolState_X.Key_U32      = (byte)((byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_L1+(byte)(_e_O.ZoneId-(int)PANELZONEID.PANEL_ZONE_L1));
                        _Sent_B                             = true;
                        break;

                    case PANELZONEID.PANEL_ZONE_F1:
                    case PANELZONEID.PANEL_ZONE_F2:
                    case PANELZONEID.PANEL_ZONE_F3:
                    case PANELZONEID.PANEL_ZONE_F4:
                    case PANELZONEID.PANEL_ZONE_F5:
                    case PANELZONEID.PANEL_ZONE_F6:
                    case PANELZONEID.PANEL_ZONE_F7:
                    case PANELZONEID.PANEL_ZONE_F8:
                    case PANELZONEID.PANEL_ZONE_F9:
                    case PANELZONEID.PANEL_ZONE_F0:
                        _Sent_B                             = true;
                        // F1 to F0 are consecutive in both enums, so the offset maps F1 to 16
                        // through F0 (zone offset 9) to 25.
                        mRemoteProtocolState_X.Key_U32      = (byte)((byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_F1+(byte)(_e_O.ZoneId-(int)PANELZONEID.PANEL_ZONE_F1));
                        break;

                    case PANELZONEID.PANEL_ZONE_R1:
                    case PANELZONEID.PANEL_ZONE_R2:
                        _Sent_B                             = true;
                        // R1 gives 28 and R2 gives 29.
                        mRemoteProtocolState_X.Key_U32      = (byte)((byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_R1+(byte)(_e_O.ZoneId-(int)PANELZONEID.PANEL_ZONE_R1));
                        break;

                    case PANELZONEID.PANEL_ZONE_A:
                        _Sent_B                             = true;
                        // The codes of the matrix buttons are not in zone order, so each one is
                        // assigned on its own.
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_A;
                        break;

                    case PANELZONEID.PANEL_ZONE_B:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_B;
                        break;

                    case PANELZONEID.PANEL_ZONE_C:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_C;
                        break;

                    case PANELZONEID.PANEL_ZONE_D:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_D;
                        break;

                    case PANELZONEID.PANEL_ZONE_B1:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_B1;
                        break;

                    case PANELZONEID.PANEL_ZONE_B2:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_B2;
                        break;

                    case PANELZONEID.PANEL_ZONE_B3:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_B3;
                        break;

                    case PANELZONEID.PANEL_ZONE_B4:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_B4;
                        break;

                    case PANELZONEID.PANEL_ZONE_B5:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_B5;
                        break;

                    case PANELZONEID.PANEL_ZONE_V1:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_V1;
                        break;

                    case PANELZONEID.PANEL_ZONE_V2:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_V2;
                        break;

                    case PANELZONEID.PANEL_ZONE_V3:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_V3;
                        break;

                    case PANELZONEID.PANEL_ZONE_V4:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_V4;
                        break;

                    case PANELZONEID.PANEL_ZONE_V5:
                        _Sent_B                             = true;
                        mRemoteProtocolState_X.Key_U32      = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_V5;
                        break;
                }
                if (_Sent_B)
                {
                    if (mRemoteProtocolState_X.Shift_B)
                    {
                        // SHIFT is 64 and every other key code used here is below 64, so ORing
                        // keeps both: F3 with shift gives 18 | 64 = 82.
                        mRemoteProtocolState_X.Key_U32 |= (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B_SHIFT;
                    }

                    // The decoder sees KeyChanged_B and Key_U32 the next time the polling thread
                    // passes it the struct.
                    mRemoteProtocolState_X.KeyChanged_B = true;
                }
            }

            return true;
        }

        // --------------------------------------
        bool frmDevice_PanelMouseMoveCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        // --------------------------------------
        {
            // The deltas are last position minus current position, so moving the mouse right or
            // down gives negative values. The last position is updated on every event, whatever
            // happens next.
            Size                                _Size_X         = new Size();
            int                                 _MoveX_i        = mPanelMoveLastMousePos_X.X - _e_O.X;
            int                                 _MoveY_i        = mPanelMoveLastMousePos_X.Y - _e_O.Y;
            mPanelMoveLastMousePos_X.X          = _e_O.X;
            mPanelMoveLastMousePos_X.Y          = _e_O.Y;

            bool                                _Ret_B  = true;

            int                                 _i_i;
            if (_e_O.ZoneId < 0)
            {
                if( mPanelMoving_B )
                {
                    if (mIgnoreNextMouseMoveEvent_B)
                    {
                        mIgnoreNextMouseMoveEvent_B = false;
                        // Returns false for the one event skipped after a window move.
                        return false;
                    }
                    lock (this.PaintLock)
                    {
                        // Moves the window by the mouse delta under PaintLock, the lock the
                        // polling thread also takes.
                        Location = new Point(Location.X - _MoveX_i, Location.Y - _MoveY_i);
                        mIgnoreNextMouseMoveEvent_B = true;
                    }
                }
            }
            else switch (_e_O.ZoneId)
            {
                case (int)PANELZONEID.PANEL_ZONE_LEVER:
                    if( mLeverMoving_B )
                    {
                        mDialMoving_B = false;
                        if( GetZoneSize( (int)PANELZONEID.PANEL_ZONE_LEVER, ref _Size_X )==true )
                        {
                            // Mouse Y is scaled to 0 to 255 by the zone height and then inverted,
                            // so the top of the zone gives 255: with a height of 100 and Y = 25,
                            // 63 becomes SetLeverValue(192).
                            mLeverValue_i = (_e_O.Y*255)/_Size_X.Height;
                            SetLeverValue( 255-mLeverValue_i );
                        }
                    }
                    else
                    {
                        // Returns false when the mouse moves over the lever or dial without a drag
                        // that started there.
                        _Ret_B                      = false;
                    }
                    break;
                case (int)PANELZONEID.PANEL_ZONE_DIAL:
                    if( mDialMoving_B )
                    {
                        mLeverMoving_B = false;

                        if( GetZoneSize( (int)PANELZONEID.PANEL_ZONE_LEVER, ref _Size_X )==true )
                        {
                            // A circular drag becomes one-step turns (±120). The axis with the
                            // larger movement decides, and which half of the dial the cursor is in
                            // sets the sign, so going around in one direction keeps the same sign.
                            // For example, moving left across the bottom half gives +120 per
                            // event.
                            if (Math.Abs(_MoveX_i) > Math.Abs(_MoveY_i))
                            {// Movment is horizontal
                                if ((_e_O.Y) > (S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_DIAL].mHeight_i / 2))
                                {// Bottom half
                                    _i_i = _MoveX_i > 0 ? 120 : -120;
                                }
                                else
                                {// Top half
                                    _i_i = _MoveX_i > 0 ? -120 : 120;
                                }
                            }
                            else
                            {// Vertical movment
                                if ((_e_O.X) > (S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_DIAL].mWidth_i / 2))
                                {// Right half
                                    _i_i = _MoveY_i > 0 ? -120 : 120;
                                }
                                else
                                {// Left half
                                    _i_i = _MoveY_i > 0 ? 120 : -120;
                                }
                            }
                            // Each qualifying move event turns the dial by exactly one step of 120
                            // / 120 = 1.
                            SetDialValue(_i_i);
                        }
                    }
                    else
                    {
                        _Ret_B                      = false;
                    }
                    break;

                default:
                    // Moving over any other zone ends a lever or dial drag.
                    mLeverMoving_B  = false;
                    mDialMoving_B = false;
                    break;
            }

            return _Ret_B;
        }

        // --------------------------------------
        bool frmDevice_PanelMouseUpCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        // --------------------------------------
        {
            // Ends any window drag. Inside a zone it draws the unpressed image, and for a lever
            // drag it stores the final lever position taken from the release point.
            Size                _Size_X = new Size();
            bool                _Ret_B  = true;

            mPanelMoving_B      = false;

            if (_e_O.ZoneId >= 0)
            {
                SetKeyboardLight((PANELZONEID)_e_O.ZoneId, false);
                switch ((PANELZONEID)_e_O.ZoneId)
                {
                    case PANELZONEID.PANEL_ZONE_LEVER:
                        if (mLeverMoving_B)
                        {
                            if (GetZoneSize((int)PANELZONEID.PANEL_ZONE_LEVER, ref _Size_X) == true)
                            {
                                mLeverValue_i = (_e_O.Y * 255) / _Size_X.Height;
                                SetLeverValue(255 - mLeverValue_i);
                            }
                        }
                        mLeverMoving_B = false;
                        mDialMoving_B = false;
                        break;
                    case PANELZONEID.PANEL_ZONE_DIAL:
                        mLeverMoving_B = false;
                        mDialMoving_B = false;
                        break;

                    default:
                        mLeverMoving_B = false;
                        mDialMoving_B = false;
                        break;
                }
            }
            return _Ret_B;
        }

        // --------------------------------------
        bool frmDevice_PanelMouseClickCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        // --------------------------------------
        {
            // Clicks are ignored; presses and releases are handled by the down and up callbacks.
            return false;
        }

        // --------------------------------------
        bool frmDevice_PanelMouseWheelCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        // --------------------------------------
        {
            // A wheel notch moves the lever by one (Arg / 120, so ±1, clamped in SetLeverValue).
            // On the dial, a single notch (exactly ±120) turns it one step at once and cuts any
            // running inertia to a quarter. Any other delta is added to m_InertialDial for the
            // inertia thread to spin down.
            bool                                _Ret_B  = true;

            switch ((PANELZONEID)_e_O.ZoneId)
            {
                case PANELZONEID.PANEL_ZONE_LEVER:
                    mLeverValue_i   += _e_O.Arg/120;
                    SetLeverValue(mLeverValue_i);
                    mLeverMoving_B  = false;
                    mDialMoving_B = false;
                    break;
                case PANELZONEID.PANEL_ZONE_DIAL:
                    if (_e_O.Arg == 120 || _e_O.Arg == -120)
                    {
                        SetDialValue(_e_O.Arg);
                        // A single notch damps the spin: 400 of remaining inertia becomes 100,
                        // which is below 40 after two ticks and then stops.
                        m_InertialDial /= 4;
                    }
                    else
                    {
                        // For example, a delta of 240 adds 240; on the next tick it becomes 216,
                        // and SetDialValue(2160) steps the dial by 18.
                        m_InertialDial += _e_O.Arg;
                    }

                    mLeverMoving_B = false;
                    mDialMoving_B = false;
                    break;
            }

            return _Ret_B;
        }

        

        // --------------------------------------
        void RefreshDisplay()
        // --------------------------------------
        {
            // Draws the 8 screen rows in runs of same-coloured characters, then the frame
            // rectangles, and finally invalidates the screen zone. It does nothing unless
            // ScreenChanged_B is set and m_Display.UpdatedLine reports changed content.
            int                                 _x_i, _i_i, _cptc_i, _cpts_i, _FirstChar_i, _LastChar_i;
            Byte                                _Color_U8;
            string                              _Screen_s;
            
            bool                                _SomethingHasChanged_B  = false;

            if( !mRemoteProtocolState_X.ScreenChanged_B )
            {
                return;
            }

            // The flag is cleared before UpdatedLine is asked, so if that returns false the change
            // is not tried again until the flag is set once more.
            mRemoteProtocolState_X.ScreenChanged_B  = false;

            _cpts_i     = 0;
            _cptc_i     = 0;

            if( m_Display.UpdatedLine(mRemoteProtocolState_X.pDisplayColor_U8, mRemoteProtocolState_X.pDisplayLine_U8)==false )
            {
                return;
            }
            
            for( _i_i=0; _i_i<LINX_DEVICE_DISPLAY_NB_LINE; _i_i++ )
            {
                // Each row starts a run with the colour of its first cell; _FirstChar_i is where
                // the run starts and _LastChar_i is its length, not an end index.
                _Color_U8               = mRemoteProtocolState_X.pDisplayColor_U8[_cptc_i];
                _FirstChar_i            = 0;
                _LastChar_i             = 0;

                _Screen_s               = Encoding.ASCII.GetString( mRemoteProtocolState_X.pDisplayLine_U8, _i_i*LINX_DEVICE_DISPLAY_LINE_LEN, LINX_DEVICE_DISPLAY_LINE_LEN);

                for( _x_i=0; _x_i<LINX_DEVICE_DISPLAY_LINE_LEN; _x_i++ )
                {
                    // Cells matching the run colour extend it. A different cell makes the current
                    // run draw, the run colour toggle between 0 and 1, and a new run of length 1
                    // start at that cell. For example, colours 0,0,1,1,1,0 draw 2 normal, then 3
                    // reverse, then start a normal run at column 5.
                    if( mRemoteProtocolState_X.pDisplayColor_U8[_cptc_i+_x_i] == _Color_U8 )
                    {
                        _LastChar_i++;
                    }
                    else
                    {
                        // draw
                        DrawString( (int)PANELZONEID.PANEL_ZONE_SCREEN, false, _Color_U8==0?mMidevelFont_O:mMidevelFontReverse_O, _FirstChar_i*mMidevelFont_O.CharCellWidth, _i_i*mMidevelFont_O.CharCellHeight, _Screen_s.Substring(_FirstChar_i, _LastChar_i) );
                        if( _Color_U8 == 0 )
                        {
                            _Color_U8   = 1;
                        }
                        else
                        {
                            _Color_U8   = 0;
                        }
                        _SomethingHasChanged_B      = true;

                        _FirstChar_i                = _FirstChar_i+_LastChar_i;
                        _LastChar_i                 = 1;
                    }
                }

                // The last run of the row is drawn after the loop; a row with a single colour is
                // drawn here in one call.
                if( _LastChar_i!=0 )
                {
                    // draw
                    DrawString((int)PANELZONEID.PANEL_ZONE_SCREEN, false, _Color_U8 == 0 ? mMidevelFont_O : mMidevelFontReverse_O, _FirstChar_i * mMidevelFont_O.CharCellWidth, _i_i * mMidevelFont_O.CharCellHeight, _Screen_s.Substring(_FirstChar_i, _LastChar_i));
                    _SomethingHasChanged_B      = true;
                }
                _cptc_i                     += LINX_DEVICE_DISPLAY_LINE_LEN;
                _cpts_i                     += LINX_DEVICE_DISPLAY_LINE_LEN;
            }

            // Only FRAME rectangles are drawn: a 1-pixel outline in the normal font's fore colour,
            // one character high, starting at (Column, Line) and Length characters wide.
            for( _i_i=0; (_i_i<mRemoteProtocolState_X.NbRect_U32)&&(_i_i<mRemoteProtocolState_X.pRect_X.Length); _i_i++ )
            {
                switch( mRemoteProtocolState_X.pRect_X[_i_i].Type_U8 )
                {
                    case LINX_DEVICE_RECT_FRAME:
                        DrawRect( (int)PANELZONEID.PANEL_ZONE_SCREEN, false, mRemoteProtocolState_X.pRect_X[_i_i].Column_U8*mMidevelFont_O.CharCellWidth,
                                                              mRemoteProtocolState_X.pRect_X[_i_i].Line_U8*mMidevelFont_O.CharCellHeight,
                                                              mRemoteProtocolState_X.pRect_X[_i_i].Length_U8*mMidevelFont_O.CharCellWidth,
                                                              mMidevelFont_O.CharCellHeight, mMidevelFont_O.ForeColor, 1, Color.Transparent  );
                        _SomethingHasChanged_B      = true;
                        break;

                    case LINX_DEVICE_RECT_FILL:
                        break;
                }
            }
            if( _SomethingHasChanged_B )
            {
                _SomethingHasChanged_B      = false;
                // On the polling thread (the help screen) the invalidation goes through Invoke;
                // the argument 0 is PANEL_ZONE_SCREEN.
                if( InvokeRequired )
                {
                    // We're not in the UI thread, so we need to call Invoke
                    Invoke(new IZTI(InvalidateZoneToInvoke), new object[] { 0 });
                    return;
                }
                InvalidateZone((int)PANELZONEID.PANEL_ZONE_SCREEN);
            }
        }

        //------------------------------------------------------------------------------
        private void frmDevice_KeyDown(object _Sender_O, KeyEventArgs _e_O)
        //------------------------------------------------------------------------------
        {
            // Key presses and releases are turned into the same calls the mouse makes, so keyboard
            // and mouse share the same path.
            EmulateMouseClick(true, _e_O.KeyCode);
        }

        //------------------------------------------------------------------------------
        private void frmDevice_KeyUp(object _Sender_O, KeyEventArgs _e_O)
        //------------------------------------------------------------------------------
        {
            EmulateMouseClick(false, _e_O.KeyCode);
        }

        //------------------------------------------------------------------------------
        private void EmulateMouseClick(bool _ClickDown_B, Keys _KeyCode_E)
        //------------------------------------------------------------------------------
        {
            // Maps a key to a panel zone. Buttons (_IsJog_B) send a mouse down or up; the arrow
            // keys instead send a wheel event (_IsKeyDown_B) on key down only, so a held arrow
            // repeats through keyboard auto-repeat. Up and Down move the lever by ±1, and Left and
            // Right turn the dial one step.
            bool _IsJog_B = true;
            bool _IsKeyDown_B = false;
            PanelMouseEventArgs _e_O = new PanelMouseEventArgs(0, 0, 0, 0);

            switch (_KeyCode_E)
            {
                //Jog Wheel
                case Keys.Up:
                    _e_O.Arg = 120;
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_LEVER;
                    _IsKeyDown_B = true;
                    _IsJog_B = false;
                    break;
                case Keys.Down:
                    _e_O.Arg = -120;
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_LEVER;
                    _IsKeyDown_B = true;
                    _IsJog_B = false;
                    break;

                case Keys.Left:
                    _e_O.Arg = 120;
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_DIAL;
                    _IsKeyDown_B = true;
                    _IsJog_B = false;
                    // Also invalidates the dial zone so the rotated image is repainted.
                    InvalidateZone(_e_O.ZoneId);
                    break;
                case Keys.Right:
                    _e_O.Arg = -120;
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_DIAL;
                    _IsKeyDown_B = true;
                    _IsJog_B = false;
                    InvalidateZone(_e_O.ZoneId);
                    break;

                //Left column
                case Keys.Home:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_L1;
                    break;
                case Keys.ShiftKey:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_L2;
                    if (_ClickDown_B)
                    {
                        mRemoteProtocolState_X.Shift_B = !mRemoteProtocolState_X.Shift_B;
                    }
                    break;

                //F1 to F10
                case Keys.F1:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F1;
                    break;
                case Keys.F2:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F2;
                    break;
                case Keys.F3:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F3;
                    break;
                case Keys.F4:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F4;
                    break;
                case Keys.F5:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F5;
                    break;
                case Keys.F6:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F6;
                    break;
                case Keys.F7:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F7;
                    break;
                case Keys.F8:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F8;
                    break;
                case Keys.F9:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F9;
                    break;
                case Keys.F10:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_F0;
                    break;

                // F11 asks the server to resend the whole panel state when the key is released.
                case Keys.F11:
                    if (!_ClickDown_B)
                    {
                        lock (this.PaintLock)
                        {
                            // F11 sends the one-byte refresh command on key release, under
                            // PaintLock, so the write cannot split the polling thread's read,
                            // decode and reply sequence.
                            LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, 1, new byte[] { LINX_DEVICE_PROTOCOL_CMD_REFRESH0 });
                        }
                    }
                    _IsKeyDown_B = false;
                    _IsJog_B = false;
                    break;

                case Keys.Escape:
                    if (!_ClickDown_B)
                    {
                        // Escape on release closes the form (and through FormClosed, runs Delete)
                        // and stops the polling loop.
                        Close();
                        mFinish_B = true;
                    }
                    _IsKeyDown_B = false;
                    _IsJog_B = false;
                    break;

                //Right column
                case Keys.Delete:
                    // Delete and Return stand for R1 and R2, and Home for L1.
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_R1;
                    break;
                case Keys.Return:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_R2;
                    break;


                //Button matrix

                //Row A
                case Keys.A:
                    // Letters A to D map to the first four matrix buttons, numpad 1 to 5 to B1 to
                    // B5, and top-row digits 1 to 5 to V1 to V5.
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_A;
                    break;
                case Keys.B:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_B;
                    break;
                case Keys.C:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_C;
                    break;
                case Keys.D:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_D;
                    break;

                //Row B
                case Keys.NumPad1:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_B1;
                    break;
                case Keys.NumPad2:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_B2;
                    break;
                case Keys.NumPad3:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_B3;
                    break;
                case Keys.NumPad4:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_B4;
                    break;
                case Keys.NumPad5:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_B5;
                    break;

                //Row V
                case Keys.D1:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_V1;
                    break;
                case Keys.D2:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_V2;
                    break;
                case Keys.D3:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_V3;
                    break;
                case Keys.D4:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_V4;;
                    break;
                case Keys.D5:
                    _e_O.ZoneId = (int)PANELZONEID.PANEL_ZONE_V5;
                    break;
            }

            //Emulate linx mouse event
            if (_IsJog_B)
            {
                // Key down and key up go to the mouse down and up callbacks with a null sender, so
                // a held key shows the pressed image until it is released.
                if (_ClickDown_B)
                {
                    frmDevice_PanelMouseDownCallback(null, _e_O);
                }
                else
                {
                    frmDevice_PanelMouseUpCallback(null, _e_O);
                }
            }
            if (_IsKeyDown_B)
            {
                if (_ClickDown_B)
                {
                    frmDevice_PanelMouseWheelCallback(null, _e_O);
                }
            }
        }

        //------------------------------------------------------------------------------
        private void frmDevice_FormClosing(object _Sender_O, FormClosingEventArgs _e_O)
        //------------------------------------------------------------------------------
        {
        }

        //------------------------------------------------------------------------------
        private void frmDevice_FormClosed(object _Sender_O, FormClosedEventArgs _e_O)
        //------------------------------------------------------------------------------
        {
            // The handler is attached in InitializeComponent; the finalizer also calls Delete.
            Delete();
        }

        // NOTE: Do not modify the content of this function with the code editor.
        //------------------------------------------------------------------------------
        private void InitializeComponent()
        //------------------------------------------------------------------------------
        {
            ComponentResourceManager _pResources_c = new ComponentResourceManager(typeof(frmDevice));
            SuspendLayout();
            AutoScaleDimensions     = new SizeF(6F, 13F);
            ClientSize              = new Size(985, 364);
            Icon                    = ((System.Drawing.Icon)(_pResources_c.GetObject("$this.Icon")));
            Name                    = "frmDevice";
            StartPosition           = FormStartPosition.CenterScreen;
            Text                    = "Linx Device";
            FormClosed              += frmDevice_FormClosed;
            FormClosing             += frmDevice_FormClosing;
            Shown += new System.EventHandler(this.frmDevice_Shown);
            Paint += new System.Windows.Forms.PaintEventHandler(this.frmDevice_Paint);
            KeyUp += new KeyEventHandler(frmDevice_KeyUp);
			KeyDown += new KeyEventHandler(frmDevice_KeyDown);
            ResumeLayout(false);
        }

        #region MemberStatic
        /// <summary>
        /// Static bitmaps indexed by PANELBITMAPLISTID: screen 0, key 1, button 2, lever 3, dial 4,
        /// none 5. The second argument is the sub-bitmap count: 12 key images, 84 button images and
        /// 100 lever frames. This array is declared before S_mpPanelZone_X because static field
        /// initializers run in textual order and the zone table reads from it.
        /// </summary>
        private static MidevelBitmap[] S_mpPanelBitmap_X = 
		{
            new MidevelBitmap( "Res/RemoteScreen.Png", 1 ),
            new MidevelBitmap( "Res/RemoteKey.Png", (int)PANELKEYSUBBITMAP.PANEL_KEY_MAX ),
            new MidevelBitmap( "Res/RemoteButton.Png", (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_MAX ), 
            new MidevelBitmap( "Res/RemoteLever.Png", 100 ),
            new MidevelBitmap( "Res/RemoteDial.Png", 1 ),
            new MidevelBitmap( "", 1 )
        };

        /// <summary>
        /// One entry per zone, in PANELZONEID order. Each pairs the zone id with a distinct colour
        /// value, one of the bitmaps above and its first sub-bitmap index: matrix buttons start at
        /// their own UPOFF image and F keys at F_UPOFF. The base constructor receives this table by
        /// reference.
        /// </summary>
        private static BOFBITMAPPANELZONE[] S_mpPanelZone_X =
        {        
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_SCREEN, false, Color.FromArgb(255, 10, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_SCREEN], 0),

            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_L1, true, Color.FromArgb(255, 20, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY], 0),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_L2, true, Color.FromArgb(255, 21, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY], 0),

            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F1, true, Color.FromArgb(255, 22, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F2, true, Color.FromArgb(255, 23, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F3, true, Color.FromArgb(255, 24, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F4, true, Color.FromArgb(255, 25, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F5, true, Color.FromArgb(255, 26, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F6, true, Color.FromArgb(255, 27, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F7, true, Color.FromArgb(255, 28, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F8, true, Color.FromArgb(255, 29, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F9, true, Color.FromArgb(255, 30, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_F0, true, Color.FromArgb(255, 31, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_F_UPOFF),

            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_R1, true, Color.FromArgb(255, 32, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_UPOFF),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_R2, true, Color.FromArgb(255, 33, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_KEY],
                                (int)PANELKEYSUBBITMAP.PANEL_KEY_UPOFF),

            // Column A
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_A, true, Color.FromArgb(255, 40, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON], 
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_A),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_B, true, Color.FromArgb(255, 41, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_B),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_C, true, Color.FromArgb(255, 42, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_C),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_D, true, Color.FromArgb(255, 43, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_D),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_B1, true, Color.FromArgb(255, 44, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_B1),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_B2, true, Color.FromArgb(255, 45, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_B2),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_B3, true, Color.FromArgb(255, 46, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_B3),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_B4, true, Color.FromArgb(255, 47, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_B4),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_B5, true, Color.FromArgb(255, 48, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_B5),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_V1, true, Color.FromArgb(255, 49, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_V1),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_V2, true, Color.FromArgb(255, 50, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_V2),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_V3, true, Color.FromArgb(255, 51, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_V3),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_V4, true, Color.FromArgb(255, 52, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_V4),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_V5, true, Color.FromArgb(255, 53, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_BUTTON],
                                (int)PANELBUTTONSUBBITMAP.PANEL_BUTTON_UPOFF_V5),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_LEVER, true, Color.FromArgb(255, 60, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_LEVER], 0),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_DIAL,  true, Color.FromArgb(255, 70, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_DIAL], 0),
            new BOFBITMAPPANELZONE((int)PANELZONEID.PANEL_ZONE_NONE,  true, Color.FromArgb(255, 255, 255),
                                S_mpPanelBitmap_X[(int)PANELBITMAPLISTID.PANEL_BMLIST_NONE], 0)
        };
        #endregion

		private void frmDevice_Shown(object sender, EventArgs e)
		{
			// Runs once the form is visible. It turns the dial by one step of 15 (1918 / 120) and
			// queues RefreshDeviceState, then connects, blocking this UI thread (with DoEvents)
			// until connected or Escape is held, and only then starts the polling thread.
			// DoConnect's status is not checked; the polling thread starts once it returns either
			// way.
			SetDialValue( END_OF_FIRST_WW );
			BeginInvoke( mRefreshDeviceStateCallBack_O, 0 );
			DoConnect();
			mThread_O.Start();
		}

        /// <summary>
        /// Delegate type RefreshDisplay uses to run InvalidateZoneToInvoke on the UI thread.
        /// </summary>
        private delegate void IZTI( int param );
        private void InvalidateZoneToInvoke( int param )
        {
            InvalidateZone( param );
        }

        private void frmDevice_Paint(object sender, PaintEventArgs e)
        {
            Font                                mFont_O = new Font("Arial", 14);
			// Paints mpName_c in 14-point Arial, 20 pixels from the left and 40 pixels
			// (LINX_DEVICE_DISPLAY_LINE_LEN) above the bottom of the form; a font is created and
			// released on every paint.
			DrawString(mFont_O, Color.Red, 20, Size.Height-LINX_DEVICE_DISPLAY_LINE_LEN, mpName_c);
            mFont_O.Dispose();
            mFont_O = null;
        }

        //*************************************
        //              STRUCT
        //*************************************

        //*************************************
        //               ENUM
        //*************************************

        public enum LINX_PROTOCOL_KEY : UInt32
        {
            /// <summary>
            /// SHIFT is a separate bit (64) ORed onto another code; every other code used with it
            /// is below 64, so the two never overlap. F1 to F0 (16 to 25) and R1 to R2 (28 to 29)
            /// must stay consecutive because the mouse-down handler adds zone offsets to F1 and R1.
            /// </summary>
            LINX_PROTOCOL_KEY_B_SHIFT = 64,
            LINX_PROTOCOL_KEY_B_L1 = 26,
            LINX_PROTOCOL_KEY_B_L2 = 27,
            LINX_PROTOCOL_KEY_B_F1 = 16,
            LINX_PROTOCOL_KEY_B_F2 = 17,
            LINX_PROTOCOL_KEY_B_F3 = 18,
            LINX_PROTOCOL_KEY_B_F4 = 19,
            LINX_PROTOCOL_KEY_B_F5 = 20,
            LINX_PROTOCOL_KEY_B_F6 = 21,
            LINX_PROTOCOL_KEY_B_F7 = 22,
            LINX_PROTOCOL_KEY_B_F8 = 23,
            LINX_PROTOCOL_KEY_B_F9 = 24,
            LINX_PROTOCOL_KEY_B_F0 = 25,
            LINX_PROTOCOL_KEY_B_R1 = 28,
            LINX_PROTOCOL_KEY_B_R2 = 29,
            LINX_PROTOCOL_KEY_B_A = 11,
            LINX_PROTOCOL_KEY_B_B = 10,
            LINX_PROTOCOL_KEY_B_C = 2,
            LINX_PROTOCOL_KEY_B_D = 1,
            LINX_PROTOCOL_KEY_B_B1 = 3,
            LINX_PROTOCOL_KEY_B_B2 = 5,
            LINX_PROTOCOL_KEY_B_B3 = 4,
            LINX_PROTOCOL_KEY_B_B4 = 7,
            LINX_PROTOCOL_KEY_B_B5 = 6,
            LINX_PROTOCOL_KEY_B_V1 = 8,
            LINX_PROTOCOL_KEY_B_V2 = 12,
            LINX_PROTOCOL_KEY_B_V3 = 13,
            LINX_PROTOCOL_KEY_B_V4 = 14,
            LINX_PROTOCOL_KEY_B_V5 = 15,
            LINX_PROTOCOL_KEY_B_E1 = 30,
            LINX_PROTOCOL_KEY_B_E2 = 31,
            LINX_PROTOCOL_KEY_B_E3 = 9,
            LINX_PROTOCOL_KEY_NONE = 255
        }

        /// <summary>
        /// OFF, RED, GREEN and the two BLINK values appear in pLedMode_E and pLedState_E; IDEM and
        /// CHANGED appear only in pLedChanged_E.
        /// </summary>
        public enum LINX_PROTOCOL_LED : UInt32
        {
            LINX_PROTOCOL_LED_OFF = 0x0000,
            LINX_PROTOCOL_LED_RED = 0xFFAA,
            LINX_PROTOCOL_LED_GREEN = 0xFF55,
            LINX_PROTOCOL_LED_BLINKRED = 0x00AA,
            LINX_PROTOCOL_LED_BLINKGREEN = 0x0055,
            LINX_PROTOCOL_LED_IDEM = 0xEE00,
            LINX_PROTOCOL_LED_CHANGED = 0xEEFF
        }

        /// <summary>
        /// Five single-byte fields, packed, so one rectangle is 5 bytes and the 64-entry array
        /// takes 320 bytes in the marshalled struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PROTOCOL_PCK_RECT
        {
            public Byte Line_U8;
            public Byte Column_U8;
            public Byte Length_U8;
            public Byte On_U8;
            public Byte Type_U8;
        }

        /// <summary>
        /// Positions in S_mpPanelBitmap_X; SetDialValue uses index 4 (DIAL) directly, so the order
        /// must not change.
        /// </summary>
        public enum PANELBITMAPLISTID : int
        {
            PANEL_BMLIST_SCREEN = 0,
            PANEL_BMLIST_KEY = 1,
            PANEL_BMLIST_BUTTON,
            PANEL_BMLIST_LEVER,
            PANEL_BMLIST_DIAL,
            PANEL_BMLIST_NONE,
            PANEL_BMLIST_MAX
        }

        /// <summary>
        /// Six images per button in a fixed order (up off, green, red, then down off, green, red),
        /// so index = 6 * button + light + (3 if pressed), with the buttons in zone order from A to
        /// V5.
        /// </summary>
        public enum PANELBUTTONSUBBITMAP : int
        {
            PANEL_BUTTON_UPOFF_A = 0,
            PANEL_BUTTON_UPGREEN_A = 1,
            PANEL_BUTTON_UPRED_A = 2,
            PANEL_BUTTON_DOWNOFF_A = 3,
            PANEL_BUTTON_DOWNGREEN_A = 4,
            PANEL_BUTTON_DOWNRED_A = 5,
            PANEL_BUTTON_UPOFF_B = 6,
            PANEL_BUTTON_UPGREEN_B = 7,
            PANEL_BUTTON_UPRED_B = 8,
            PANEL_BUTTON_DOWNOFF_B = 9,
            PANEL_BUTTON_DOWNGREEN_B = 10,
            PANEL_BUTTON_DOWNRED_B = 11,
            PANEL_BUTTON_UPOFF_C = 12,
            PANEL_BUTTON_UPGREEN_C = 13,
            PANEL_BUTTON_UPRED_C = 14,
            PANEL_BUTTON_DOWNOFF_C = 15,
            PANEL_BUTTON_DOWNGREEN_C = 16,
            PANEL_BUTTON_DOWNRED_C = 17,
            PANEL_BUTTON_UPOFF_D = 18,
            PANEL_BUTTON_UPGREEN_D = 19,
            PANEL_BUTTON_UPRED_D = 20,
            PANEL_BUTTON_DOWNOFF_D = 21,
            PANEL_BUTTON_DOWNGREEN_D = 22,
            PANEL_BUTTON_DOWNRED_D = 23,
            PANEL_BUTTON_UPOFF_B1 = 24,
            PANEL_BUTTON_UPGREEN_B1 = 25,
            PANEL_BUTTON_UPRED_B1 = 26,
            PANEL_BUTTON_DOWNOFF_B1 = 27,
            PANEL_BUTTON_DOWNGREEN_B1 = 28,
            PANEL_BUTTON_DOWNRED_B1 = 29,
            PANEL_BUTTON_UPOFF_B2 = 30,
            PANEL_BUTTON_UPGREEN_B2 = 31,
            PANEL_BUTTON_UPRED_B2 = 32,
            PANEL_BUTTON_DOWNOFF_B2 = 33,
            PANEL_BUTTON_DOWNGREEN_B2 = 34,
            PANEL_BUTTON_DOWNRED_B2 = 35,
            PANEL_BUTTON_UPOFF_B3 = 36,
            PANEL_BUTTON_UPGREEN_B3 = 37,
            PANEL_BUTTON_UPRED_B3 = 38,
            PANEL_BUTTON_DOWNOFF_B3 = 39,
            PANEL_BUTTON_DOWNGREEN_B3 = 40,
            PANEL_BUTTON_DOWNRED_B3 = 41,
            PANEL_BUTTON_UPOFF_B4 = 42,
            PANEL_BUTTON_UPGREEN_B4 = 43,
            PANEL_BUTTON_UPRED_B4 = 44,
            PANEL_BUTTON_DOWNOFF_B4 = 45,
            PANEL_BUTTON_DOWNGREEN_B4 = 46,
            PANEL_BUTTON_DOWNRED_B4 = 47,
            PANEL_BUTTON_UPOFF_B5 = 48,
            PANEL_BUTTON_UPGREEN_B5 = 49,
            PANEL_BUTTON_UPRED_B5 = 50,
            PANEL_BUTTON_DOWNOFF_B5 = 51,
            PANEL_BUTTON_DOWNGREEN_B5 = 52,
            PANEL_BUTTON_DOWNRED_B5 = 53,
            PANEL_BUTTON_UPOFF_V1 = 54,
            PANEL_BUTTON_UPGREEN_V1 = 55,
            PANEL_BUTTON_UPRED_V1 = 56,
            PANEL_BUTTON_DOWNOFF_V1 = 57,
            PANEL_BUTTON_DOWNGREEN_V1 = 58,
            PANEL_BUTTON_DOWNRED_V1 = 59,
            PANEL_BUTTON_UPOFF_V2 = 60,
            PANEL_BUTTON_UPGREEN_V2 = 61,
            PANEL_BUTTON_UPRED_V2 = 62,
            PANEL_BUTTON_DOWNOFF_V2 = 63,
            PANEL_BUTTON_DOWNGREEN_V2 = 64,
            PANEL_BUTTON_DOWNRED_V2 = 65,
            PANEL_BUTTON_UPOFF_V3 = 66,
            PANEL_BUTTON_UPGREEN_V3 = 67,
            PANEL_BUTTON_UPRED_V3 = 68,
            PANEL_BUTTON_DOWNOFF_V3 = 69,
            PANEL_BUTTON_DOWNGREEN_V3 = 70,
            PANEL_BUTTON_DOWNRED_V3 = 71,
            PANEL_BUTTON_UPOFF_V4 = 72,
            PANEL_BUTTON_UPGREEN_V4 = 73,
            PANEL_BUTTON_UPRED_V4 = 74,
            PANEL_BUTTON_DOWNOFF_V4 = 75,
            PANEL_BUTTON_DOWNGREEN_V4 = 76,
            PANEL_BUTTON_DOWNRED_V4 = 77,
            PANEL_BUTTON_UPOFF_V5 = 78,
            PANEL_BUTTON_UPGREEN_V5 = 79,
            PANEL_BUTTON_UPRED_V5 = 80,
            PANEL_BUTTON_DOWNOFF_V5 = 81,
            PANEL_BUTTON_DOWNGREEN_V5 = 82,
            PANEL_BUTTON_DOWNRED_V5 = 83,
            PANEL_BUTTON_MAX = 84
        }

        /// <summary>
        /// Plain keys use 0 to 5 and F keys 6 to 11, each with the same up/down and off/green/red
        /// order as the buttons.
        /// </summary>
        public enum PANELKEYSUBBITMAP : int
        {
            PANEL_KEY_UPOFF = 0,
            PANEL_KEY_UPGREEN,
            PANEL_KEY_UPRED,
            PANEL_KEY_DOWNOFF,
            PANEL_KEY_DOWNGREEN,
            PANEL_KEY_DOWNRED,
            PANEL_KEY_F_UPOFF,
            PANEL_KEY_F_UPGREEN,
            PANEL_KEY_F_UPRED,
            PANEL_KEY_F_DOWNOFF,
            PANEL_KEY_F_DOWNGREEN,
            PANEL_KEY_F_DOWNRED,
            PANEL_KEY_MAX
        }

        /// <summary>
        /// The order off, green, red is used as an offset into the sub-bitmap lists, and MAX (3) is
        /// both the pressed offset and the modulus in the constructor's starting lights.
        /// </summary>
        public enum PANELLIGHTSTATE : int
        {
            PANEL_LIGHT_OFF = 0,
            PANEL_LIGHT_GREEN,
            PANEL_LIGHT_RED,
            PANEL_LIGHT_MAX
        }

        /// <summary>
        /// Zone values index the LED arrays, the light array and S_mpPanelZone_X, so their order is
        /// fixed: SCREEN 0, L1 1, L2 2, F1 3 to F0 12, R1 13, R2 14, A 15 to D 18, B1 19 to B5 23,
        /// V1 24 to V5 28, LEVER 29, DIAL 30, NONE 31, MAX 32.
        /// </summary>
        public enum PANELZONEID : int
        {
            PANEL_ZONE_SCREEN = 0,
            PANEL_ZONE_L1,
            PANEL_ZONE_L2,
            PANEL_ZONE_F1,
            PANEL_ZONE_F2,
            PANEL_ZONE_F3,
            PANEL_ZONE_F4,
            PANEL_ZONE_F5,
            PANEL_ZONE_F6,
            PANEL_ZONE_F7,
            PANEL_ZONE_F8,
            PANEL_ZONE_F9,
            PANEL_ZONE_F0,
            PANEL_ZONE_R1,
            PANEL_ZONE_R2,
            PANEL_ZONE_A,
            PANEL_ZONE_B,
            PANEL_ZONE_C,
            PANEL_ZONE_D,
            PANEL_ZONE_B1,
            PANEL_ZONE_B2,
            PANEL_ZONE_B3,
            PANEL_ZONE_B4,
            PANEL_ZONE_B5,
            PANEL_ZONE_V1,
            PANEL_ZONE_V2,
            PANEL_ZONE_V3,
            PANEL_ZONE_V4,
            PANEL_ZONE_V5,
            PANEL_ZONE_LEVER, // LEVER + END OF LINE ZONE
            PANEL_ZONE_DIAL,
            PANEL_ZONE_NONE,
            PANEL_ZONE_MAX
        }
    }
}
