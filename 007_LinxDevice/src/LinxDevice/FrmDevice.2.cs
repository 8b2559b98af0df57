/*
 * Emulates a hardware remote panel on a bitmap-skinned form and mirrors a networked device through
 * one shared protocol state record, mRemoteProtocolState_X. After LINX_Initialize succeeds, the
 * constructor sets up the zone lights and starts the blink and dial-inertia threads; the Shown
 * handler then calls DoConnect, which opens a TCP link and a DSP channel and starts the network
 * thread only once the device answers a refresh command. The network thread passes each read to
 * LINX_DecodeRemoteProtocol with the state record, writes back any reply bytes, and posts
 * RefreshDeviceState to the UI thread, which turns LED and screen data into key frames and an
 * 8-row by 40-column text display. In the other direction, mouse and keyboard handlers write key
 * codes, lever and dial values and their changed flags into the same record, so the next decode
 * call receives them. FormClosed calls Delete, which stops the threads, disconnects and shuts the
 * API down.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Drawing;

using MidevelBitmapPanel;
using CsMidevel.MidevelBitmap;
using CsMidevel.MidevelMonoSpacedFont;
using CsMidevel.MidevelFile;
using CsMidevel.MidevelMemory;
using CsMidevel.MidevelSocket;
using CsMidevel.MidevelWin32;

using LinxCsApi;
using LinXDevice;
using static LinXDevice.LinxXCsApiLocal;

namespace LinxDevice
{
    /// <summary>
    /// The base panel gets the background image, the background key colour (255,0,255), the zone
    /// count and the static zone table, and owns the sub-bitmap frames that SetSubBitmapIndex and
    /// CenterRotate change.
    /// </summary>
    public class FrmDevice : MidevelBitmapPanel.MidevelBitmapPanel
    {
        #region		    ************  Public const  ************

        // Must be set also in LinxCSap
        public const byte LINX_DEVICE_RECT_FRAME = (1);
        /// <summary>
        /// RefreshDisplay compares each rectangle's Type_U8 with these two values; only FRAME draws
        /// anything, while FILL is matched and left undrawn.
        /// </summary>
        public const byte LINX_DEVICE_RECT_FILL = (2);

            /// <summary>
            /// LINX_DSP_TIMEOUT is the read timeout for both the polling loop and the connect-time
            /// answer check, so one loop iteration can block for up to a second while the thread
            /// holds PaintLock.
            /// </summary>
            public const UInt32 LINX_DSP_TIMEOUT = (1000 /*mSeconds*/);
            public const UInt32 LINX_CMD_TIMEOUT = (2000 /*mSeconds*/);

            /// <summary>
            /// Both values are passed to LINX_IpConnect, as its first and fourth arguments.
            /// </summary>
            public const uint TIMEOUTCONNECT = 1000;
            public const uint TIMEOUTTCP = 2000;

        /// <summary>
        /// This single byte asks the device to send its full screen. It is sent during the connect
        /// probe, once when the network thread starts, and on F11 release.
        /// </summary>
        public const byte LINX_DEVICE_PROTOCOL_CMD_REFRESH0 = (byte)'G';
        #endregion	    ************  Public const  ************

        #region		    ************  Private static bitmap/zone members  ************

		/// <summary>
		/// Passed once to SetDialValue from the Shown handler. Integer division by 120 turns it
		/// into 15 steps, so the dial starts at 15 and rotated by -15.
		/// </summary>
		private const Int32 END_OF_FIRST_WW = 1918;

        /// <summary>
        /// The index order matters: zones refer to entries 0 to 5, SetDialValue rotates entry 4,
        /// and the dial drag reads entry 4's size. The key strip holds LIGHT_MAX*4 frames, which
        /// SetKeyboardLight splits into a lower half for L and R keys and an upper half for F keys.
        /// The button strip has 2*LIGHT_MAX frames per button for each zone id from 15 up to the
        /// lever's, and 201/2 gives the lever 100 frames. The empty-path entry backs the closing
        /// PANEL_ZONE_MAX zone.
        /// </summary>
        private static MidevelBitmap[] S_mpPanelBitmap_X = new MidevelBitmap[]
	    {
		    new MidevelBitmap("Res/RemoteScreen.Png",	1),
		    new MidevelBitmap("Res/RemoteKey.Png",		(Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 4),
		    new MidevelBitmap("Res/RemoteButton.Png",	(Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER - 15) * 2),
		    new MidevelBitmap("Res/RemoteLever.Png",	(Int32)201/2),
		    new MidevelBitmap("Res/RemoteDial.Png",     1),
		    new MidevelBitmap(string.Empty,				1),
	    };
        /// <summary>
        /// Each entry holds a zone id, a flag, a colour, the bitmap strip and the first frame index
        /// to show. The colours differ only in the green channel, which keeps each zone's colour
        /// distinct from the others and from the background key colour. The initial indexes follow
        /// the frame layout in SetKeyboardLight: F keys start in the second half of the key strip
        /// (LIGHT_MAX*2), and each button starts in its own block at (id-15)*LIGHT_MAX*2.
        /// </summary>
        private static BOFBITMAPPANELZONE[] S_mpPanelZone_X = new BOFBITMAPPANELZONE[]
	    {
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_SCREEN,		false,	Color.FromArgb(255, 10, 255),	S_mpPanelBitmap_X[0],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF)		),

		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_L2,			true,	Color.FromArgb(255, 20, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF)*4	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_L1,			true,	Color.FromArgb(255, 21, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF)*4	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F1,			true,	Color.FromArgb(255, 22, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F2,			true,	Color.FromArgb(255, 23, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F3,			true,	Color.FromArgb(255, 24, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F4,			true,	Color.FromArgb(255, 25, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F5,			true,	Color.FromArgb(255, 26, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F6,			true,	Color.FromArgb(255, 27, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F7,			true,	Color.FromArgb(255, 28, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F8,			true,	Color.FromArgb(255, 29, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F9,			true,	Color.FromArgb(255, 30, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F0,			true,	Color.FromArgb(255, 31, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX)*2	),

		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_R1,			true,	Color.FromArgb(255, 32, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF)		),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_R2,			true,	Color.FromArgb(255, 33, 255),	S_mpPanelBitmap_X[1],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF)		),

		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_A,			true,	Color.FromArgb(255, 40, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_A - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B,			true,	Color.FromArgb(255, 41, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_C,			true,	Color.FromArgb(255, 42, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_C - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_D,			true,	Color.FromArgb(255, 43, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_D - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B1,			true,	Color.FromArgb(255, 44, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B1 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B2,			true,	Color.FromArgb(255, 45, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B2 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B3,			true,	Color.FromArgb(255, 46, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B3 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B4,			true,	Color.FromArgb(255, 47, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B4 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B5,			true,	Color.FromArgb(255, 48, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B5 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V1,			true,	Color.FromArgb(255, 49, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V1 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V2,			true,	Color.FromArgb(255, 50, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V2 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V3,			true,	Color.FromArgb(255, 51, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V3 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V4,			true,	Color.FromArgb(255, 52, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V4 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V5,			true,	Color.FromArgb(255, 53, 255),	S_mpPanelBitmap_X[2],	((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + ((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V5 - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2),

		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER,		true,	Color.FromArgb(255, 60, 255),	S_mpPanelBitmap_X[3],	0	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_DIAL,		true,	Color.FromArgb(255, 70, 255),	S_mpPanelBitmap_X[4],	0	),
		    new BOFBITMAPPANELZONE((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_MAX,			true,	Color.FromArgb(255, 255, 255),	S_mpPanelBitmap_X[5],	0	),
	    };

        #endregion		************  Private static bitmap/zone members  ************

        #region		    ************  Private members  ************

        /// <summary>
        /// These result codes are compared with API results. An unknown protocol makes DoConnect
        /// try the next protocol, a zero-byte answer is turned into NOANSWER, and a socket timeout
        /// ends the network loop.
        /// </summary>
        private const UInt32 LINX_ERROR_UNKNOWNPROTOCOL = 0xC0090109;
        private const UInt32 LINX_ERROR_NOANSWER = 0xC0090217;
        private const UInt32 LINX_ERROR_SOCKETTIMEOUT = 0xC0090223;

        /// <summary>
        /// Holds the current light state of each zone, indexed by zone id, and is read by
        /// SetKeyboardLight to pick the frame. It is sized from the zone table, so it also has a
        /// slot for the closing MAX entry.
        /// </summary>
        private PanelEnum.PANELLIGHTSTATE[] mpPanelLight_E = new PanelEnum.PANELLIGHTSTATE[S_mpPanelZone_X.Length];

        /// <summary>
        /// These drag flags are set on mouse down and cleared on mouse up or when the pointer moves
        /// into another zone. The lever and dial flags are mutually exclusive, and the window flag
        /// is independent of them.
        /// </summary>
        private bool mPanelMoving_B = false, mLeverMoving_B = false, mDialMoving_B = false;
        private System.Drawing.Point mPanelMoveLastMousePos_X = new System.Drawing.Point(0, 0);

        /// <summary>
        /// The lever position ranges from 0 to 255 after SetLeverValue clamps it. It starts at the
        /// top value 0xFF.
        /// </summary>
        private Int32 mLeverValue_i = 0xFF;

        private Thread mThread_O = null;
        private Thread mBlinkThread_O = null;

        private string mpName_c = "";

        private MidevelMonoSpacedFont mMidevelFont_O = null;
        private MidevelMonoSpacedFont mMidevelFontReverse_O = null;

        /// <summary>
        /// Serialises SetDialValue, which is called from both the UI thread (wheel, drag, keys,
        /// Shown) and the inertia thread.
        /// </summary>
        private object thisLock = new object();

        /// <summary>
        /// The direction in which SetDialValue moves m_DialValue. It is flipped only when the value
        /// sits exactly at 0 or 255.
        /// </summary>
        private bool m_Upward = true;

        /// <summary>
        /// Set by the blink thread, the L2 mouse handler and the decoder result. It makes the
        /// network thread post a RefreshDeviceState on its next loop without waiting for the
        /// polling period.
        /// </summary>
        private bool mMustRefresh_B = false;

        /// <summary>
        /// Moving the form shifts the form-relative mouse coordinates by the same amount, so the
        /// move event that follows a drag step would report a jump. This flag drops that one event.
        /// </summary>
        private bool mIgnoreNextMouseMoveEvent_B = false;

        /// <summary>
        /// The record shared by the decoder, the UI thread and the blink thread: the display text
        /// and colour bytes, rectangles, LED modes, states and change marks, and the key, lever,
        /// dial and shift fields sent back to the device.
        /// </summary>
        private LINX_REMOTE_PROTOCOL_STATE mRemoteProtocolState_X = new LINX_REMOTE_PROTOCOL_STATE(0);

        /// <summary>
        /// Filled by the /l and /x command-line switches and read by DoConnect to build the local
        /// and remote addresses.
        /// </summary>
        byte[] mpLocalIp_U8 = new byte[4];
        byte[] mpXtIp_U8 = new byte[4];
        /// <summary>
        /// Set by LINX_IpConnect and LINX_ConnectDspPort, and reset to IntPtr.Zero by DoDisconnect.
        /// Every read and write in the network thread and the F11 handler uses mDspChannelId_h.
        /// </summary>
        IntPtr mConnectionId_h = IntPtr.Zero;
        IntPtr mDspChannelId_h = IntPtr.Zero;
        /// <summary>
        /// The interval in milliseconds between forced state refreshes and keep-alives in the
        /// network thread. /r can set it, with a floor of 50.
        /// </summary>
        int mPollingPeriod_i = 250;
        /// <summary>
        /// Ends the network thread's loop. It is set by a socket timeout, by an exception, or by
        /// Escape release.
        /// </summary>
        bool mFinish_B = false;
        /// <summary>
        /// RefreshDisplay asks this object through UpdatedLine whether the text or colour buffers
        /// differ, and returns early when it says no.
        /// </summary>
        Display m_Display = new Display(8);

        /// <summary>
        /// Lets RefreshDisplay, running on the network thread, marshal InvalidateZoneToInvoke onto
        /// the UI thread with Invoke.
        /// </summary>
        private delegate void IZTI(int param);

        /// <summary>
        /// The network thread posts this with BeginInvoke to run RefreshDeviceState on the UI
        /// thread. The integer argument is ignored.
        /// </summary>
        public delegate void RefreshDeviceStateCallBack(Int32 _NotUsed_i);
        private RefreshDeviceStateCallBack mRefreshDeviceStateCallBack_O = null;

        /// <summary>
        /// The DSP port number from /p, kept in the range 0 to 7. DoConnect passes it to
        /// LINX_ConnectDspPort and ParseCommandLine puts it in the default name.
        /// </summary>
        private LinxCsApi.LinxCsApi.LINX_SPIPPORT mDeviceDsp_E;

        /// <summary>
        /// m_InertialDial collects wheel deltas that the inertia thread spends and decays.
        /// m_DialValue is the dial angle changed by SetDialValue. m_Finish stops the inertia thread
        /// and is set in Delete.
        /// </summary>
        private Int32 m_InertialDial = 0;
        private Single m_DialValue = 0;
        private Thread m_ThreadInertialDial = null;
        private bool m_Finish = false;

        #endregion		************  Private members  ************

        /// <summary>
        /// Builds the threads and fonts, parses arguments and initialises the API. Only if
        /// LINX_Initialize succeeds does it paint the lights, wire events and start the helper
        /// threads. InitializeComponent, which attaches Shown, runs only on that path, so when
        /// initialisation fails DoConnect is never reached and mThread_O is never started.
        /// </summary>
        public FrmDevice(string[] _ppArg_c) : base("Res/Remote.Png", Color.FromArgb(255, 0, 255), (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_MAX, ref S_mpPanelZone_X)
        {
            // The network thread is only created here. DoConnect starts it after a working link,
            // because a Thread can be started only once.
            mThread_O = new System.Threading.Thread(LinxDeviceThread);
            mBlinkThread_O = new System.Threading.Thread(LinxDeviceBlinkThread);
            // The normal and reverse fonts swap foreground and background colours. Both use 8 by
            // 10 pixel cells, which RefreshDisplay multiplies by column and row to place text.
            mMidevelFont_O = new MidevelMonoSpacedFont("Courier New", 9, Color.Black, Color.FromArgb(96, 143, 28), 8, 10, -1, -2);
            mMidevelFontReverse_O = new MidevelMonoSpacedFont("Courier New", 9, Color.FromArgb(96, 143, 28), Color.Black, 8, 10, -1, -2);
            mRefreshDeviceStateCallBack_O = new RefreshDeviceStateCallBack(RefreshDeviceState);

            // Parse command line
            {
                // The boolean result is not checked. On a malformed argument the fields parsed
                // before the exception keep their values and the rest keep their defaults.
                ParseCommandLine(_ppArg_c);
            }

            {
                LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM LinxInitParam_X = new LinxCsApi.LinxCsApi.LINX_INITIALIZE_PARAM(0);

                // The local IP and the I/O timeout are arguments of LINX_IpConnect and LINX_ReadDspPort in this binding.

                UInt32 Error_U32 = LinxCsApi.LinxCsApi.LINX_Initialize(ref LinxInitParam_X);

                // Everything that needs the API, the panel events and the helper threads depends
                // on this check.
                if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                {
                    for (Int32 i = 0; i < (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_MAX; i++)
                    {
                        // Each zone gets light state i mod LIGHT_MAX, so neighbouring zones show
                        // different lights. For example, if LIGHT_MAX were 3, zones 0 to 5 would
                        // get states 0,1,2,0,1,2.
                        mpPanelLight_E[i] = (PanelEnum.PANELLIGHTSTATE)(i % (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX);
                        SetKeyboardLight((PanelEnum.PANELZONEID)i, false);
                    }
                    // Shift
                    {
                        // L2 is then forced off. Its SetKeyboardLight case also recomputes Shift_B
                        // from LED slot 2, so this redraw keeps the key image and the shift flag
                        // in step.
                        Int32 zone = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_L2;
                        mpPanelLight_E[zone] = PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF;
                        SetKeyboardLight((PanelEnum.PANELZONEID)zone, false);
                    }

                    //
                    // Test if uninstall requested
                    //
                    if (MidevelUninstall.CheckUninstall(_ppArg_c))
                    {
                        // The process is ended after closing the form, so no connection or thread
                        // is started when uninstall is requested.
                        Close();
                        Application.Exit();
                        Environment.Exit(0);
                    }

                    // Needed to initialize many things...
                    InitializeComponent();
                    // The handlers are attached after InitializeComponent, which has already
                    // hooked the form's own key, paint and lifetime events.
                    PanelMouseUpEventHandler += new PanelMouseUpCallback(frmDevice_PanelMouseUpCallback);
                    PanelMouseDownEventHandler += new PanelMouseDownCallback(frmDevice_PanelMouseDownCallback);
                    PanelMouseClickEventHandler += new PanelMouseClickCallback(frmDevice_PanelMouseClickCallback);
                    PanelMouseMoveEventHandler += new PanelMouseMoveCallback(frmDevice_PanelMouseMoveCallback);
                    PanelMouseWheelEventHandler += new PanelMouseWheelCallback(frmDevice_PanelMouseWheelCallback);

                    // Requests a first paint of the panel with the light states set above.
                    Invalidate();

                    // The blink thread is not marked as background and loops until it is aborted,
                    // so Delete's abort is what ends it. The inertia thread is background and ends
                    // on m_Finish.
                    mBlinkThread_O.Start();
                    m_ThreadInertialDial = new System.Threading.Thread(ThreadInertiaDial);
                    m_ThreadInertialDial.IsBackground = true;
                    m_ThreadInertialDial.Name = "Inertia for Dial";
                    m_ThreadInertialDial.Start();
                }
            }
        }

        /// <summary>
        /// Delete can run both from FormClosed and from this finalizer. The null checks on the
        /// threads and fonts let a second pass skip them.
        /// </summary>
        ~FrmDevice()
        {
            Delete();
        }

        /// <summary>
        /// Stops the three threads, frees the fonts, closes the connection and shuts the API down,
        /// in that order, so no thread is still using a handle or font when it goes away. After the
        /// call every thread and font field is null.
        /// </summary>
        public void Delete()
        {
            m_Finish = true;
            // Gives the inertia thread, which sleeps 80 ms per loop, time to see m_Finish before
            // the join.
            System.Threading.Thread.Sleep(500);
            // The network thread tests mFinish_B, not m_Finish. Unless Escape, a socket timeout or
            // an exception already ended it, the 250 ms join times out and the thread is aborted.
            if ((mThread_O != null) && mThread_O.IsAlive)
            {
                if (!mThread_O.Join(250))
                {
                    mThread_O.Abort();
                }
            }

            // The blink thread loops forever, so it normally reaches Abort here, and its catch of
            // ThreadAbortException lets it end quietly.
            if ((mBlinkThread_O != null) && mBlinkThread_O.IsAlive)
            {
                if (!mBlinkThread_O.Join(250))
                {
                    mBlinkThread_O.Abort();
                }
            }

            if (m_ThreadInertialDial != null)
            {
                if (!m_ThreadInertialDial.Join(250))
                {
                    m_ThreadInertialDial.Abort();
                }
            }
			
			if (mMidevelFont_O != null)
			{
				mMidevelFont_O.Delete();
			}
			if (mMidevelFontReverse_O != null)
			{
				mMidevelFontReverse_O.Delete();
			}

            // Handles are closed while the API is still initialised, and LINX_Shutdown follows.
            DoDisconnect();

            LinxCsApi.LinxCsApi.LINX_Shutdown();
            mThread_O = null;
            mBlinkThread_O = null;
            m_ThreadInertialDial = null;
            mMidevelFont_O = null;
            mMidevelFontReverse_O = null;
        }

        /// <summary>
        /// Runs once the link is up. It writes a help screen into the shared text buffer and asks
        /// the device for its screen, then loops: read from the DSP channel, decode, send any
        /// reply, and at least every mPollingPeriod_i ms post a UI refresh and a keep-alive. The
        /// loop ends on a socket timeout, an exception or Escape.
        /// </summary>
        private void LinxDeviceThread()
        {
            UInt32 Error_U32, fRead_U32, nbByteToSend_U32, ScreenChanged_U32;
            DateTime now = DateTime.Now;
            TimeSpan ElapsedTime;
            const uint BUF3_SIZE = 4 * 1024;
            byte[] ReadBuffer_U8 = new byte[BUF3_SIZE];
            byte[] WriteBuffer_U8 = new byte[BUF3_SIZE];

            // Version
            string Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The text goes straight into the flat 8x40 buffer through InsertStringInDisplayLine.
            // Row 3's string is longer than 40 characters and continues on the row below.
            InsertStringInDisplayLine(0, 0, "Connected, please press:");
            InsertStringInDisplayLine(0, 2, "<F11> to force screen refresh");
            InsertStringInDisplayLine(0, 3, "<Esc> to close remote connection and          leave the application");
            InsertStringInDisplayLine(0, 7, "v " + Version);

            // Setting ScreenChanged_B makes RefreshDisplay draw the help text instead of returning
            // at its first check.
            mRemoteProtocolState_X.ScreenChanged_B = true;
            RefreshDisplay();

            //
            // Send command to remote server
            //
            {
                // Asks the device for a full screen as soon as the thread starts.
                WriteBuffer_U8[0] = (byte)LINX_DEVICE_PROTOCOL_CMD_REFRESH0;
            
                LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, 1, WriteBuffer_U8);
            }

            mFinish_B = false;
            do
            {
                try
                {
                    Thread.Sleep(1);

                    //
                    // First analyse protocol from our client
                    //
                    Error_U32 = LinxCsApi.LinxCsApi.LINX_SUCCESS;
                    // PaintLock is also taken by the F11 write and the window drag. Holding it
                    // across the read, decode and reply keeps an F11 refresh byte from being
                    // written in the middle of this exchange.
                    lock (PaintLock)
                    {
                        // fRead_U32 is both input and output: the buffer capacity going in, the
                        // number of bytes received coming out.
                        fRead_U32 = (UInt32)ReadBuffer_U8.Length;
                        ReadBuffer_U8[(Int32)0] = (byte)LINX_DEVICE_PROTOCOL_CMD_REFRESH0;
                        Error_U32 = LinxCsApi.LinxCsApi.LINX_ReadDspPort(mDspChannelId_h, LINX_DSP_TIMEOUT, ref fRead_U32, ReadBuffer_U8);
                        if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                        {
                            nbByteToSend_U32 = 0;
                            // The decoder reads the received bytes and updates the shared state.
                            // It returns the reply in WriteBuffer_U8 with its length, and a
                            // non-zero ScreenChanged_U32 when the screen changed.
                            Error_U32 = LinxXCsApiLocal.LINX_DecodeRemoteProtocol(mDspChannelId_h, fRead_U32, ReadBuffer_U8, ref mRemoteProtocolState_X, out ScreenChanged_U32, out nbByteToSend_U32, WriteBuffer_U8);
                            if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                            {
                                if (nbByteToSend_U32 != 0)
                                {
                                    Error_U32 = LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, nbByteToSend_U32, WriteBuffer_U8);
                                }

                                if (ScreenChanged_U32 != 0)
                                {
                                    mMustRefresh_B = true;
                                }
                            }
                        }
                    }

                    //
                    // Refresh
                    //
                    if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                    {
                        ElapsedTime = DateTime.Now - now;
                        // A refresh is posted when the polling period has passed or a change is
                        // pending. For example, with the default 250 ms and nothing changing,
                        // about four refreshes and keep-alives happen per second.
                        if (ElapsedTime.TotalMilliseconds > (double)mPollingPeriod_i || mMustRefresh_B == true)
                        {
                            // BeginInvoke queues RefreshDeviceState on the UI thread and returns
                            // at once, so this thread never waits on drawing.
                            BeginInvoke(mRefreshDeviceStateCallBack_O, 0);
                            // The keep-alive result replaces Error_U32, so a socket timeout
                            // reported here also ends the loop below.
                            Error_U32 = LinxCsApi.LinxCsApi.LINX_KeepAlive(mConnectionId_h);

                            now = DateTime.Now;
                            mMustRefresh_B = false;
                        }
                    }
                    // Only a socket timeout stops the loop. Any other error is dropped and the
                    // next iteration reads again.
                    if (Error_U32 == LINX_ERROR_SOCKETTIMEOUT)
                    {
                        mFinish_B = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged to an attached debugger and ends the thread.
                    System.Diagnostics.Debugger.Log(0, "1", string.Format("Console: {0}\r\n", ex.Message));
                    mFinish_B = true;
                }
            } while (mFinish_B == false);
        }
        /// <summary>
        /// Every 500 ms, each LED in a blinking mode flips between off and its mode's colour (green
        /// or red) and is marked changed, giving a one-second on/off cycle. If any blinking LED was
        /// seen, it sets mMustRefresh_B so the network thread posts a UI refresh on its next loop.
        /// </summary>
        private void LinxDeviceBlinkThread()
        {
            // Refresh GUI 
            try
            {
                Int32 i;
                Boolean mustRefresh_B = false;
                Int32 blinkTime_i = 500;
                while (true)
                {
                    Thread.Sleep(blinkTime_i);
                    // Only the state array is checked for null. The mode and changed arrays are
                    // indexed just as freely.
                    if (mRemoteProtocolState_X.pLedState_E != null)
                    {
                        // Slots 0 to 31 are scanned, so the LED arrays must hold at least 32
                        // entries.
                        for (i = 0; i < 32; i++)
                        {
                            if (mRemoteProtocolState_X.pLedMode_E[i] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_BLINKGREEN ||
                                mRemoteProtocolState_X.pLedMode_E[i] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_BLINKRED)
                            {
                                // Only OFF, GREEN and RED are switched. A blinking LED in any
                                // other state keeps that state, although a refresh is still
                                // requested.
                                switch (mRemoteProtocolState_X.pLedState_E[i])
                                {
                                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF:
                                        if (mRemoteProtocolState_X.pLedMode_E[i] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_BLINKGREEN)
                                        {
                                            mRemoteProtocolState_X.pLedState_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
                                            mRemoteProtocolState_X.pLedChanged_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                                        }
                                        else
                                        {
                                            mRemoteProtocolState_X.pLedState_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_RED;
                                            mRemoteProtocolState_X.pLedChanged_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                                        }
                                        break;
                                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN:
                                    case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_RED:
                                        mRemoteProtocolState_X.pLedState_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                                        mRemoteProtocolState_X.pLedChanged_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
                                        break;

                                }
                                mustRefresh_B = true;
                            }
                        }
                        if (mustRefresh_B == true)
                        {
                            mustRefresh_B = false;
                            mMustRefresh_B = true;
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }
        /// <summary>
        /// Runs on the UI thread. It copies each LED marked changed into the panel light of the
        /// zone with the same index, redraws that key, clears the mark so the same change is drawn
        /// only once, and then redraws the text screen if the screen flag is set.
        /// </summary>
        private void RefreshDeviceState(Int32 _NotUsed_i)
        {
            bool mustRefresh_B = false;

            // NewMsg_B and BrakeChanged_B are cleared without any other effect.
            if (mRemoteProtocolState_X.NewMsg_B == true)
            {
                mRemoteProtocolState_X.NewMsg_B = false;
            }
            if (mRemoteProtocolState_X.BrakeChanged_B == true)
            {
                mRemoteProtocolState_X.BrakeChanged_B = false;
            }
            // The LED index is used directly as the zone id, so LED slot n drives zone n. The
            // device's LED numbering must follow PANELZONEID order.
            for (uint i = 0; i < (UInt32)PanelEnum.PANELZONEID.PANEL_ZONE_MAX; i++)
            {
                if (mRemoteProtocolState_X.pLedChanged_E[i] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED)
                {
                    mRemoteProtocolState_X.pLedChanged_E[i] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_IDEM;
                    switch (mRemoteProtocolState_X.pLedState_E[i])
                    {
                        case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN:
                            mpPanelLight_E[i] = PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_GREEN;
                            break;
                        case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_RED:
                            mpPanelLight_E[i] = PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_RED;
                            break;
                        case LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF:
                        // Any state other than green or red, blink modes included, is shown as
                        // off.
                        default:
                            mpPanelLight_E[i] = PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF;
                            break;
                    }
                    SetKeyboardLight((PanelEnum.PANELZONEID)i, false);
                    mustRefresh_B = true;
                }
            }

            // RefreshDisplay repeats this flag test and clears the flag itself.
            if (mRemoteProtocolState_X.ScreenChanged_B == true)
            {
                RefreshDisplay();
                mustRefresh_B = true;
                mRemoteProtocolState_X.ScreenChanged_B = false;
            }

            if (mustRefresh_B == true)
            {
                mustRefresh_B = false;
            }
        }

        #region	    ************  Thread  ************
        /// <summary>
        /// Every 80 ms, the accumulated dial momentum loses 10% and is applied as
        /// m_InertialDial*10, so the dial coasts to a stop. For example, with 45: 45*9/10 = 40,
        /// SetDialValue(400) moves 3 steps; next 40 becomes 36 (3 steps); next 36 is under 40 and
        /// snaps to 0.
        /// </summary>
        void ThreadInertiaDial()
        {
            do
            {
                try
                {
                    // The snap to zero ends the slow tail, because a magnitude under 40 gives
                    // under 12 steps after the decay and soon rounds to nothing.
                    if (Math.Abs(m_InertialDial) < 40)
                    {
                        m_InertialDial = 0;
                    }

                    // Integer division truncates toward zero, so negative momentum decays
                    // symmetrically, for example -600 to -540.
                    m_InertialDial = m_InertialDial * 9 / 10;

                    if (m_InertialDial > 0)
                    {
                        // SetDialValue divides by 120, so momentum m moves the dial m*10/120
                        // steps; 540 gives 45.
                        SetDialValue(m_InertialDial * 10);
                        Invalidate();
                    }
                    else
                        if (m_InertialDial < 0)
                    {
                        SetDialValue(m_InertialDial * 10);
                        Invalidate();
                    }
                    // Exceptions in the loop are swallowed, so a failed Invalidate or rotation
                    // does not end the thread.
                    System.Threading.Thread.Sleep(80);
                }
                catch
                {
                }
            } while (m_Finish == false);

        }
        #endregion	************  Thread  ************


        #region		    ************  Parse command line  ************
        /// <summary>
        /// Reads switches of the form "/k=value", where the part before '=' must be exactly two
        /// characters starting with '/'. It returns false if any argument throws, for example a
        /// value switch without '=' or a non-numeric /r or /p.
        /// </summary>
        private bool ParseCommandLine(string[] _ppCommandLine_c)
        {
            Boolean fNoError_B = true;

            try
            {
                // Extract information from command line
                mpName_c = "";
                foreach (string iTxt_c in _ppCommandLine_c)
                {
                    // Faut-il extraire l'IP de la destination ???
                    string[] ppComponent_c = iTxt_c.Split('=');
                    // Arguments that do not match the switch form, and unknown switch letters, are
                    // skipped.
                    if ((ppComponent_c[0].Length == 2) && (ppComponent_c[0][0] == '/'))
                    {
                        switch (ppComponent_c[0][1])
                        {
                            // /m, /o and /q are accepted and ignored.
                            case 'm':
                                break;
                            case 'o':
                                break;
                            case 'q':
                                break;
                            case 'l':
                                mpLocalIp_U8 = MidevelSocket.IPAddressToByte(ppComponent_c[1]);
                                break;
                            case 'x':
                                mpXtIp_U8 = MidevelSocket.IPAddressToByte(ppComponent_c[1]);
                                break;
                            case 'r':
                                // int.Parse throws on non-numeric text, and the catch below turns
                                // that into a false result.
                                mPollingPeriod_i = int.Parse(ppComponent_c[1]);
                                if (mPollingPeriod_i < 50)
                                {
                                    mPollingPeriod_i = 50;
                                }
                                break;
                            case 'p':
                                mDeviceDsp_E = (LinxCsApi.LinxCsApi.LINX_SPIPPORT)(int.Parse(ppComponent_c[1]));
                                // Casting to uint turns negative values into large ones, so they
                                // are reset as well. For example, -1 becomes 4294967295, which is
                                // over 7, so port 0 is used.
                                if ((uint)mDeviceDsp_E > 7)
                                {
                                    mDeviceDsp_E = 0;
                                }
                                break;
                            case 'n':
                                mpName_c = ppComponent_c[1];
                                break;

                        }
                    }
                }

                if (mpName_c == "")
                {
                    // Without /n, the name is the device address and port, such as "a.b.c.d/3".
                    // The Paint handler draws this name.
                    mpName_c = MidevelSocket.ByteToIPAddressString(mpXtIp_U8) + "/" + ((int)mDeviceDsp_E).ToString();
                }
            }
            catch
            {
                fNoError_B = false;
            }

            return fNoError_B;
        }
        #endregion		************  Parse command line  ************

        #region		    ************  Connection  ************

        /// <summary>
        /// Called on the UI thread from Shown, it retries until the device answers or Escape is
        /// held. Each attempt makes a TCP connection, opens a DSP channel (falling back through
        /// four protocols while the answer is "unknown protocol") and checks that a refresh command
        /// gets bytes back. A failure after the TCP connection is made disconnects before the next
        /// attempt. It returns the last attempt's result.
        /// </summary>
        private UInt32 DoConnect()
        {
            UInt32 Error_U32, fRead_U32, Count_U32;
            Boolean Finish_B;
            LinxCsApi.LinxCsApi.LINX_IPADDRESS RemoteIP_X;
            LinxCsApi.LinxCsApi.LINX_SPIPPORT DeviceDsp_E;
            string StrRemoteIp_c, StrLocalIP_c;
            const UInt32 BUF_SIZE = 4 * 1024;
            byte[] WriteByffer_U8 = new byte[BUF_SIZE];
            LinxCsApi.LinxCsApi.LINX_IPADDRESS LocalIP_X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
            StringBuilder StrIp_O = new StringBuilder(32);
            UInt32 NbChar_U32;

            // The local address uses port 0. Its text form is only used inside the attempt
            // messages.
            LinxCsApi.LinxCsApi.LINX_SetIpAddress(out LocalIP_X, mpLocalIp_U8[0], mpLocalIp_U8[1], mpLocalIp_U8[2], mpLocalIp_U8[3], 0);
            NbChar_U32 = (UInt32)StrIp_O.Capacity; LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref LocalIP_X, ref NbChar_U32, StrIp_O);
            StrLocalIP_c = StrIp_O.ToString();

            Finish_B = false;
            Count_U32 = 0;
            do
            {
                // The remote address is rebuilt on every attempt with the TCP command port,
                // because the success path overwrites RemoteIP_X with port 0.
                RemoteIP_X = new LinxCsApi.LinxCsApi.LINX_IPADDRESS(0);
                LinxCsApi.LinxCsApi.LINX_SetIpAddress(out RemoteIP_X, mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], LinxCsApi.LinxCsApi.LINX_TCP_CMD_PORT);
                NbChar_U32 = (UInt32)StrIp_O.Capacity; LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref RemoteIP_X, ref NbChar_U32, StrIp_O);
                StrRemoteIp_c = StrIp_O.ToString();
                string _Txt_c = string.Format("TCP Connect {0} to {1} using the Linx protocol\r\n", StrLocalIP_c, StrRemoteIp_c);

                // DoEvents keeps the form painting and handling input during this UI-thread loop,
                // and the 100 ms sleep paces the attempts.
                Application.DoEvents();
                Thread.Sleep(100);

                Count_U32++;
                Error_U32 = LinxCsApi.LinxCsApi.LINX_IpConnect(TIMEOUTCONNECT, ref LocalIP_X, ref RemoteIP_X, TIMEOUTTCP, out mConnectionId_h);
                string szTxt_c = string.Format("LINX_IpConnect  Sts 0x{0:X8}\r\n", Error_U32);

                if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                {
                    // UPDate remote IP / port
                    DeviceDsp_E = mDeviceDsp_E;
                    // The DSP channel is opened to the same host with port 0, not the TCP command
                    // port.
                    LinxCsApi.LinxCsApi.LINX_SetIpAddress(out RemoteIP_X, mpXtIp_U8[0], mpXtIp_U8[1], mpXtIp_U8[2], mpXtIp_U8[3], 0);
                    NbChar_U32 = (UInt32)StrIp_O.Capacity; LinxCsApi.LinxCsApi.LINX_IpAdressToString(ref RemoteIP_X, ref NbChar_U32, StrIp_O);
                    StrRemoteIp_c = StrIp_O.ToString();
                    _Txt_c = string.Format("UDP Connect {0} to {1} using the Linx protocol\r\n", StrLocalIP_c, StrRemoteIp_c);

                    //
                    // First connect with dsp to remote probe firmware
                    //
                    Error_U32 = LinxCsApi.LinxCsApi.LINX_ConnectDspPort(mConnectionId_h, ref RemoteIP_X, DeviceDsp_E, LinxCsApi.LinxCsApi.LINX_SPIPPROTOCOL.LINX_SPIP_PROTOCOL_EVSREMOTE, ref mDspChannelId_h);
                    _Txt_c = string.Format("LINX_ConnectDspPort(LINX_SPIP_PROTOCOL_EVSREMOTE) 0x{0:X8}->0x{1:X8} Sts 0x{2:X8} {3}\r\n", (int)DeviceDsp_E, mDspChannelId_h, Error_U32, LinxCsApi.LinxCsApi.LINX_GetResCodeString(Error_U32));

                    // If error try with predecessor protocol
                    if (Error_U32 == LINX_ERROR_UNKNOWNPROTOCOL)
                    {
                        Error_U32 = LinxCsApi.LinxCsApi.LINX_ConnectDspPort(mConnectionId_h, ref RemoteIP_X, DeviceDsp_E, LinxCsApi.LinxCsApi.LINX_SPIPPROTOCOL.LINX_SPIP_PROTOCOL_XSENSEREMOTE, ref mDspChannelId_h);
                        _Txt_c = string.Format("LINX_ConnectDspPort(LINX_SPIP_PROTOCOL_XSENSEREMOTE)  0x{0:X8}->0x{1:X8} Sts 0x{2:X8} {3}\r\n", (int)DeviceDsp_E, mDspChannelId_h, Error_U32, LinxCsApi.LinxCsApi.LINX_GetResCodeString(Error_U32));
                        if (Error_U32 == LINX_ERROR_UNKNOWNPROTOCOL)
                        {
                            Error_U32 = LinxCsApi.LinxCsApi.LINX_ConnectDspPort(mConnectionId_h, ref RemoteIP_X, DeviceDsp_E, LinxCsApi.LinxCsApi.LINX_SPIPPROTOCOL.LINX_SPIP_PROTOCOL_XTNANOREMOTE, ref mDspChannelId_h);
                            _Txt_c = string.Format("LINX_ConnectDspPort(LINX_SPIP_PROTOCOL_XTNANOREMOTE)  0x{0:X8}->0x{1:X8} Sts 0x{2:X8} {3}\r\n", (int)DeviceDsp_E, mDspChannelId_h, Error_U32, LinxCsApi.LinxCsApi.LINX_GetResCodeString(Error_U32));
                            // DipSwitchAnswer_U8 is set before the result is tested, so it stays
                            // 32 once the third protocol has been tried, even if that and the
                            // fourth attempt fail.
                            mRemoteProtocolState_X.DipSwitchAnswer_U8 = 32;

                            if (Error_U32 == LINX_ERROR_UNKNOWNPROTOCOL)
                            {
                                Error_U32 = LinxCsApi.LinxCsApi.LINX_ConnectDspPort(mConnectionId_h, ref RemoteIP_X, DeviceDsp_E, LinxCsApi.LinxCsApi.LINX_SPIPPROTOCOL.LINX_SPIP_PROTOCOL_EVSGOREMOTE, ref mDspChannelId_h);
                                _Txt_c = string.Format("LINX_ConnectDspPort(LINX_SPIP_PROTOCOL_EVSGOREMOTE)  0x{0:X8}->0x{1:X8} Sts 0x{2:X8} {3}\r\n", (int)DeviceDsp_E, mDspChannelId_h, Error_U32, LinxCsApi.LinxCsApi.LINX_GetResCodeString(Error_U32));
                                mRemoteProtocolState_X.DipSwitchAnswer_U8 = 32;
                            }
                        }
                    }

                    //
                    // Check that the remote answers to the refresh command
                    //
                    if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                    {
                        // The write buffer doubles as the read buffer for this one-byte probe and
                        // its answer.
                        WriteByffer_U8[0] = LINX_DEVICE_PROTOCOL_CMD_REFRESH0;
                        Error_U32 = LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, 1, WriteByffer_U8);
                        if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                        {
                            fRead_U32 = (UInt32)WriteByffer_U8.Length;
                            Error_U32 = LinxCsApi.LinxCsApi.LINX_ReadDspPort(mDspChannelId_h, LINX_DSP_TIMEOUT, ref fRead_U32, WriteByffer_U8);
                            // A successful read that returns no bytes counts as a missing answer,
                            // so a silent device is retried instead of accepted.
                            if ((Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS) && (fRead_U32 == 0))
                            {
                                Error_U32 = LINX_ERROR_NOANSWER;
                            }
                        }
                    }

                    // Both the DSP channel and the TCP link are closed before the next attempt, so
                    // no handle is left open between tries.
                    if (Error_U32 != LinxCsApi.LinxCsApi.LINX_SUCCESS)
                    {
                        DoDisconnect();
                    }
                }

                //
                // Test if connection and DSP ok
                //
                if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
                {
                    Finish_B = true;
                }
                else
                {
                    // Virtual-key 27 is Escape. GetAsyncKeyState is polled because this loop runs
                    // inside the Shown handler, and holding Escape is the way to stop retrying.
                    if (MidevelWin32.GetAsyncKeyState(27) != 0)
                    {
                        Finish_B = true;
                    }
                }
            } while (Finish_B == false);


            // The network thread starts only once the link is up (not when the loop ended on Escape).
            if (Error_U32 == LinxCsApi.LinxCsApi.LINX_SUCCESS)
            {
                // Start throws if called twice on the same Thread. DoConnect runs once, from
                // Shown, and starts the thread only after a successful connection.
                mThread_O.Start();
            }

            return Error_U32;
        }
        /// <summary>
        /// Closes the DSP channel and then the IP connection, and zeroes both handles. Only the
        /// IpDisconnect status is returned. Delete calls it even when no connection was made.
        /// </summary>
        public UInt32 DoDisconnect()
        {
            UInt32 Error_U32;

            Error_U32 = LinxCsApi.LinxCsApi.LINX_DisconnectDspPort(mDspChannelId_h);
            mDspChannelId_h = IntPtr.Zero;
            string _Txt_c = string.Format("LINX_DisconnectDspPort Sts 0x{0:X8}\r\n", Error_U32);

            Error_U32 = LinxCsApi.LinxCsApi.LINX_IpDisconnect(mConnectionId_h);
            mConnectionId_h = IntPtr.Zero;
            _Txt_c = string.Format("LINX_IpDisconnect Sts 0x{0:X8}\r\n", Error_U32);

            return Error_U32;
        }
        #endregion		************  Connection  ************

        #region		    ************  Special MidevelBitmap panel function  ************
        /// <summary>
        /// Writes ASCII text into the flat display buffer at offset x + 40*y; for example, (0, 7)
        /// starts at byte 280. Characters outside ASCII become '?'. ScreenChanged_B is not set
        /// here, so the caller must set it for RefreshDisplay to draw.
        /// </summary>
        private void InsertStringInDisplayLine(Int32 _x_i, Int32 _y_i, string _pMsg_c)
        {
            System.Text.ASCIIEncoding Encoding_X = new System.Text.ASCIIEncoding();

            Encoding_X.GetBytes(_pMsg_c, 0, _pMsg_c.Length, mRemoteProtocolState_X.pDisplayLine_U8, _x_i + (40 * _y_i));
        }
        /// <summary>
        /// Picks the frame for a zone from its light state and whether it is pressed. L1, L2, R1
        /// and R2 use frames 0 to 2*MAX-1 of the key strip; F keys use 2*MAX to 4*MAX-1; each
        /// button uses a 2*MAX block at (id-15)*2*MAX. For example, if LIGHT_MAX were 3, button id
        /// 17 pressed with light 1 shows frame 3+1+12 = 16.
        /// </summary>
        private Boolean SetKeyboardLight(PanelEnum.PANELZONEID _ZoneId_E, Boolean _Pressed_B)
        {
            // light and press 3*, light only 0*
            switch (_ZoneId_E)
            {
                case PanelEnum.PANELZONEID.PANEL_ZONE_L2:
                    {
                        // Redraw zone
                        SetSubBitmapIndex((Int32)_ZoneId_E, true, _Pressed_B ? (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX + (Int32)mpPanelLight_E[(Int32)_ZoneId_E] : (Int32)mpPanelLight_E[(Int32)_ZoneId_E]);

                        // manage Shift in the button page ! ! !
                        {
                            // Shift follows LED slot 2: it is on only while that LED is green, so
                            // redrawing L2 also resets Shift_B from the LED state.
                            Int32 zone = 2;
                            if (mRemoteProtocolState_X.pLedState_E[zone] == LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN) // Only green is allowed
                            {
                                mRemoteProtocolState_X.Shift_B = true;
                            }
                            else
                            {
                                mRemoteProtocolState_X.Shift_B = false;
                            }
                        }
                    }
                    break;
                case PanelEnum.PANELZONEID.PANEL_ZONE_L1:
                    {
                        // Redraw zone
                        SetSubBitmapIndex((Int32)_ZoneId_E, true, _Pressed_B ? (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX + (Int32)mpPanelLight_E[(Int32)_ZoneId_E] : (Int32)mpPanelLight_E[(Int32)_ZoneId_E]);
                    }
                    break;
                case PanelEnum.PANELZONEID.PANEL_ZONE_F1:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F2:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F3:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F4:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F5:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F6:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F7:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F8:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F9:
                case PanelEnum.PANELZONEID.PANEL_ZONE_F0:
                    // Redraw zone
                    SetSubBitmapIndex((Int32)_ZoneId_E, true, _Pressed_B ? ((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 3) + (Int32)mpPanelLight_E[(Int32)_ZoneId_E] : ((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2) + (Int32)mpPanelLight_E[(Int32)_ZoneId_E]);
                    break;
                case PanelEnum.PANELZONEID.PANEL_ZONE_R1:
                case PanelEnum.PANELZONEID.PANEL_ZONE_R2:
                    {
                        // Redraw zone
                        SetSubBitmapIndex((Int32)_ZoneId_E, true, _Pressed_B ? (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX + (Int32)mpPanelLight_E[(Int32)_ZoneId_E] : (Int32)mpPanelLight_E[(Int32)_ZoneId_E]);
                    }
                    break;
                case PanelEnum.PANELZONEID.PANEL_ZONE_A:
                case PanelEnum.PANELZONEID.PANEL_ZONE_B:
                case PanelEnum.PANELZONEID.PANEL_ZONE_C:
                case PanelEnum.PANELZONEID.PANEL_ZONE_D:
                case PanelEnum.PANELZONEID.PANEL_ZONE_B1:
                case PanelEnum.PANELZONEID.PANEL_ZONE_B2:
                case PanelEnum.PANELZONEID.PANEL_ZONE_B3:
                case PanelEnum.PANELZONEID.PANEL_ZONE_B4:
                case PanelEnum.PANELZONEID.PANEL_ZONE_B5:
                case PanelEnum.PANELZONEID.PANEL_ZONE_V1:
                case PanelEnum.PANELZONEID.PANEL_ZONE_V2:
                case PanelEnum.PANELZONEID.PANEL_ZONE_V3:
                case PanelEnum.PANELZONEID.PANEL_ZONE_V4:
                case PanelEnum.PANELZONEID.PANEL_ZONE_V5:
                    // Redraw zone
                    SetSubBitmapIndex((Int32)_ZoneId_E, true, _Pressed_B ? (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX + (Int32)mpPanelLight_E[(Int32)_ZoneId_E] + ((Int32)_ZoneId_E - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2 : ((Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_OFF) + (Int32)mpPanelLight_E[(Int32)_ZoneId_E] + ((Int32)_ZoneId_E - 15) * (Int32)PanelEnum.PANELLIGHTSTATE.PANEL_LIGHT_MAX * 2);
                    break;
                // The screen, lever and dial have no key frames, so they are left unchanged. The
                // method returns true in every case.
                case PanelEnum.PANELZONEID.PANEL_ZONE_SCREEN:
                    break;
                case PanelEnum.PANELZONEID.PANEL_ZONE_LEVER:
                    break;
                case PanelEnum.PANELZONEID.PANEL_ZONE_DIAL:
                    break;
            }

            return true;
        }
        /// <summary>
        /// Draws text directly on the form's surface with a temporary Graphics object, outside the
        /// panel's frame buffer. The Paint handler calls it on every paint so the text survives
        /// repaints.
        /// </summary>
        public void DrawString(Font _Font_O, Color _Color_O, Int32 _x_i, Int32 _y_i, string _pTxt_c)
        {
            // Creation of the Graphic Context
            Graphics GraphicContext_O = CreateGraphics();
            SolidBrush SolidBrush_O = new SolidBrush(Color.Black);
            GraphicContext_O.DrawString(_pTxt_c, _Font_O, SolidBrush_O, _x_i, _y_i);
            SolidBrush_O.Dispose();
            GraphicContext_O.Dispose();
            GraphicContext_O = null;
        }
        /// <summary>
        /// Clamps the value to 0..255 and shows it as a lever frame: frame = 65 -
        /// 0.65*(value/2.55), truncated at each step. For example, 255 gives frame 0, 128 gives
        /// 65-32 = 33, and 0 gives 65, so only frames 0 to 65 of the strip are used. It also stores
        /// the value and marks the lever changed for the protocol.
        /// </summary>
        private void SetLeverValue(Int32 _LeverValue_i)
        {
                mLeverValue_i = _LeverValue_i;
                if (mLeverValue_i > 0xFF)
                {
                    mLeverValue_i = 0xFF;
                }
                if (mLeverValue_i < 0)
                {
                    mLeverValue_i = 0;
                }
                Int32 leverValue_i = ((Int32)((Single)mLeverValue_i / 2.55F));
                leverValue_i  = 65 - (Int32)(0.65F * leverValue_i);
                SetSubBitmapIndex((Int32)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER, true, leverValue_i);

                mRemoteProtocolState_X.LeverChanged_B = true;
                mRemoteProtocolState_X.Lever_U32 = (UInt32)mLeverValue_i;
        }
		/// <summary>
		/// Moves the dial by dialvalue/120 whole steps, using integer division so anything under
		/// 120 in magnitude does nothing. The step goes up or down depending on m_Upward, and the
		/// dial bitmap is rotated to match. The step itself (not the angle) is stored in Dial_U32
		/// for the protocol, and the dial is marked changed.
		/// </summary>
		private void SetDialValue(Int32 dialvalue)
		{
			lock (thisLock)
			{
					// The direction flips only when the value is exactly 0 or 255. A run of steps
					// that jumps past either value keeps the current direction.
					if (m_DialValue == 0)
					{
						m_Upward = true;
					}
					else if (m_DialValue == 255)
					{
						m_Upward = false;
					}

					if (m_Upward == true)
					{
						m_DialValue += (dialvalue / 120);
						S_mpPanelBitmap_X[4].CenterRotate(-m_DialValue);
					}
					else
					{
						m_DialValue -= (dialvalue / 120);
						S_mpPanelBitmap_X[4].CenterRotate(m_DialValue);
					}
					mRemoteProtocolState_X.DialChanged_B = true;
					// Casting to byte wraps negative steps; for example, -1 becomes 255.
					mRemoteProtocolState_X.Dial_U32 = (byte)(dialvalue / 120);
			}
		}
		#endregion		************  Special MidevelBitmap panel function  ************

		#region		    ************  Button Events  ************
        #region			************     Mouse     ************
        /// <summary>
        /// A press outside any zone starts a window drag. A press on a zone shows it pressed and
        /// arms a lever or dial drag. L2 toggles Shift and shows it on LED slot 2. Key zones store
        /// a protocol key code in Key_U32, OR in the shift bit when Shift is on, and set
        /// KeyChanged_B.
        /// </summary>
        private bool frmDevice_PanelMouseDownCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        {
            bool MustNotify_B = false;
            if (_e_O.ZoneId < 0)
            {
                mPanelMoving_B = true;
                mPanelMoveLastMousePos_X.X = _e_O.X;
                mPanelMoveLastMousePos_X.Y = _e_O.Y;
            }
            else
            {
                Int32 zone;

                SetKeyboardLight((PanelEnum.PANELZONEID)_e_O.ZoneId, true);

				// A new press first cancels any earlier lever or dial drag, then the lever and
				// dial cases arm their own.
				mLeverMoving_B = mDialMoving_B = false;

				switch ((PanelEnum.PANELZONEID)_e_O.ZoneId)
				{
					case PanelEnum.PANELZONEID.PANEL_ZONE_LEVER:
						{
							mLeverMoving_B = true;
							mDialMoving_B = false;
						}
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_DIAL:
						{
							mLeverMoving_B = false;
							mDialMoving_B = true;
						}
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_L2:
						{
							// manage Shift in the button page ! ! !
							mRemoteProtocolState_X.Shift_B = !mRemoteProtocolState_X.Shift_B;
							// LED slot 2 is the one SetKeyboardLight reads back into Shift_B, so
							// the mode, state and change mark are all written to keep the redraw
							// consistent.
							zone = 2;
							if (mRemoteProtocolState_X.Shift_B == true)
							{
								mRemoteProtocolState_X.pLedMode_E[zone] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
								mRemoteProtocolState_X.pLedState_E[zone]  = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
								mRemoteProtocolState_X.pLedChanged_E[zone] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
							}
							else
							{
								mRemoteProtocolState_X.pLedMode_E[zone] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_GREEN;
								mRemoteProtocolState_X.pLedState_E[zone] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
								mRemoteProtocolState_X.pLedChanged_E[zone] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_CHANGED;
							}
							// The network thread posts a refresh on its next loop, which redraws
							// the L2 light from the LED just changed.
							mMustRefresh_B = true;
						}
						break;
					case PanelEnum.PANELZONEID.PANEL_ZONE_L1:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)((byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_L1 + (byte)(_e_O.ZoneId - (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_L1));
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_F1:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F2:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F3:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F4:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F5:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F6:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F7:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F8:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F9:
					case PanelEnum.PANELZONEID.PANEL_ZONE_F0:
						MustNotify_B = true;
						// The offset from F1's zone id is added to F1's key code, so the F zones
						// and F key codes must be consecutive and in the same order.
						mRemoteProtocolState_X.Key_U32 = (byte)((byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_F1 + (byte)(_e_O.ZoneId - (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F1));
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_R1:
					case PanelEnum.PANELZONEID.PANEL_ZONE_R2:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)((byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_R1 + (byte)(_e_O.ZoneId - (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_R1));
						break;

					// The letter, B and V buttons map one by one to key codes that do not follow
					// zone order, so each has its own case.
					case PanelEnum.PANELZONEID.PANEL_ZONE_A:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_IGNORE;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_B:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_IGNORE5;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_C:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B2;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_D:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B1;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_B1:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B3;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_B2:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B5;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_B3:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B4;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_B4:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B7;
						break;
					case PanelEnum.PANELZONEID.PANEL_ZONE_B5:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_B6;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_V1:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_START;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_V2:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_IGNORE3;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_V3:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_IGNORE1;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_V4:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_IGNORE2;
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_V5:
						MustNotify_B = true;
						mRemoteProtocolState_X.Key_U32 = (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_IGNORE4;
						break;
				}

		    if ((MustNotify_B == true))
		    {
			    if (mRemoteProtocolState_X.Shift_B == true)
			    {
				    // Shift is carried inside the key code as a bit ORed onto it, not as a
				    // separate field.
				    mRemoteProtocolState_X.Key_U32 |= (byte)LINX_PROTOCOL_KEY.LINX_PROTOCOL_KEY_SHIFT;
			    }
			    mRemoteProtocolState_X.KeyChanged_B = true;
		    }
		}
            return true;
        }
		/// <summary>
		/// Converts pointer movement into a window drag, a lever position or one dial step per
		/// event. The deltas are last minus current position, so a pointer moving left or up gives
		/// positive X_i or Y_i. The return value is false when a lever or dial zone is crossed
		/// without an armed drag.
		/// </summary>
		private bool frmDevice_PanelMouseMoveCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
		{
			Size size = new Size();

			Int32 X_i = mPanelMoveLastMousePos_X.X - _e_O.X;
			Int32 Y_i = mPanelMoveLastMousePos_X.Y - _e_O.Y;
			mPanelMoveLastMousePos_X.X = _e_O.X;
			mPanelMoveLastMousePos_X.Y = _e_O.Y;
			bool mustProcess_B = true;

			if (_e_O.ZoneId < 0)
			{
				if (mPanelMoving_B == true)
				{
					if (mIgnoreNextMouseMoveEvent_B == true)
					{
						mIgnoreNextMouseMoveEvent_B = false;
                        return false;
					}
					// The move runs under PaintLock, so it does not overlap a network read or an
					// F11 write.
					lock (PaintLock)
					{
						Location = new Point(Location.X - X_i, Location.Y - Y_i);
						mIgnoreNextMouseMoveEvent_B = true;
					}
				}
			}
			else
			{
				switch ((PanelEnum.PANELZONEID)_e_O.ZoneId)
				{
					case PanelEnum.PANELZONEID.PANEL_ZONE_LEVER:
						if (mLeverMoving_B == true)
						{
							mDialMoving_B = false;
							if (base.GetZoneSize((int)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER, ref size))
							{
								// The top of the lever zone maps to 255 and the bottom to 0. For
								// example, with a zone 200 pixels tall and Y = 50, 50*255/200 =
								// 63, so the lever is set to 192.
								mLeverValue_i = (_e_O.Y * (0xFF)) / size.Height;
								SetLeverValue(0xFF - mLeverValue_i);
							}
						}
						else
						{
                            mustProcess_B = false;
						}
						break;

					case PanelEnum.PANELZONEID.PANEL_ZONE_DIAL:
						if (mDialMoving_B == true)
						{
							mLeverMoving_B = false;
							if (base.GetZoneSize((int)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER, ref size))
							{
								Int32 value_i;

								// The larger delta axis picks the rule, and the sign depends on
								// which half of the dial bitmap the pointer is in. A clockwise
								// drag gives +120 in all four quadrants, for example leftward
								// along the bottom or downward along the right side.
								if (Math.Abs(X_i) > Math.Abs(Y_i))
								{
									if (_e_O.Y > S_mpPanelBitmap_X[4].mHeight_i / 2)
									{
										value_i = (X_i > 0) ? 120 : -120;
									}
									else
									{
										value_i = (X_i > 0) ? -120 : 120;
									}
								}
								else
								{
									if (_e_O.X > S_mpPanelBitmap_X[4].mWidth_i / 2)
									{
										value_i = (Y_i > 0) ? -120 : 120;
									}
									else
									{
										value_i = (Y_i > 0) ? 120 : -120;
									}
								}
								SetDialValue(value_i);
							}
						}
                        else
                        {
                            mustProcess_B = false;
                        }
						break;


					default:
						// Moving into any other zone cancels lever and dial drags, so they do not
						// resume when the pointer comes back.
						mLeverMoving_B = mDialMoving_B = false;
						break;
				}
			}

			return mustProcess_B;
		}
		/// <summary>
		/// Ends a window drag on any release. On a zone it redraws the key released, applies a
		/// final lever position if the lever was being dragged, and cancels lever and dial drags.
		/// </summary>
		private bool frmDevice_PanelMouseUpCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
        {
            Size size = new Size();
            bool mustProcess_B = true;
			mPanelMoving_B = false;

            if(_e_O.ZoneId >= 0)
            {
                SetKeyboardLight((PanelEnum.PANELZONEID)_e_O.ZoneId, false);

                switch((PanelEnum.PANELZONEID)_e_O.ZoneId)
                {
                    case PanelEnum.PANELZONEID.PANEL_ZONE_LEVER:
                        if(mLeverMoving_B == true)
                        {
                            if(base.GetZoneSize((int)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER, ref size))
                            {
                                mLeverValue_i = (_e_O.Y * (0xFF)) / size.Height;
                                SetLeverValue(0xFF - mLeverValue_i);
                            }
                        }
                        mLeverMoving_B = mDialMoving_B = false;
                        break;
                    case PanelEnum.PANELZONEID.PANEL_ZONE_DIAL:
                        mLeverMoving_B = mDialMoving_B = false;
                        break;
                    default:
                        mLeverMoving_B = mDialMoving_B = false;
                        break;
                }
            }

            return mustProcess_B;
        }
		/// <summary>
		/// Clicks are not handled; mouse down and up do the work.
		/// </summary>
		private bool frmDevice_PanelMouseClickCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
		{
			return false;
		}
		/// <summary>
		/// A wheel notch (Arg 120) moves the lever by one of its 255 units. On the dial, an exact
		/// ±120 notch is applied as one step at once, while any other delta is added to the
		/// momentum that the inertia thread spends.
		/// </summary>
		private bool frmDevice_PanelMouseWheelCallback(Object _Sender_O, PanelMouseEventArgs _e_O)
		{
			bool mustProcess_B = true;
			switch ((PanelEnum.PANELZONEID)_e_O.ZoneId)
			{
				case PanelEnum.PANELZONEID.PANEL_ZONE_LEVER:
					mLeverValue_i += (_e_O.Arg / 120);

					this.SetLeverValue(mLeverValue_i);
					mLeverMoving_B = mDialMoving_B = false;
					break;
				case PanelEnum.PANELZONEID.PANEL_ZONE_DIAL:
					// Click
					if (_e_O.Arg == 120 || _e_O.Arg == -120)
					{
                        // inhibit inertial
						this.SetDialValue(_e_O.Arg);
                        // For example, momentum of 400 drops to 100, so the single step is not
                        // followed by a long coast.
                        m_InertialDial /= 4;
					}
					else
					{
						// For example, a delta of 240 adds 240 to the momentum, which the inertia
						// thread then turns into steps over the next 80 ms ticks.
						m_InertialDial += _e_O.Arg;
					}
					mLeverMoving_B = mDialMoving_B = false;
					break;
			}
			return mustProcess_B;
		}
		#endregion		************     Mouse     ************
		#region			************  computer key  ************



		/// <summary>
		/// Redraws the 8x40 text screen from the shared buffers when ScreenChanged_B is set and
		/// UpdatedLine reports a difference. It then draws frame rectangles and invalidates zone 0,
		/// using Invoke when called off the UI thread.
		/// </summary>
		private void RefreshDisplay()
		{
			// If not refresh, return
			if (mRemoteProtocolState_X.ScreenChanged_B == false)
			{
				return;
			}
			mRemoteProtocolState_X.ScreenChanged_B = false;

			Int32 i, j, k, nbChar_i, charOffset_i;
			byte charColor_U8;
			string pText_c;
			bool mustRefresh_B = false;
			charOffset_i = 0;

			// This test comes after the flag was already cleared, so an unchanged screen costs
			// only this comparison.
			if (m_Display.UpdatedLine(mRemoteProtocolState_X.pDisplayColor_U8, mRemoteProtocolState_X.pDisplayLine_U8) == false)
			{
				return;
			}

			// Each row is split into runs of the same colour byte. Colour 0 is drawn with the
			// normal font and the other colour with the reverse font. For example, colours
			// 0,0,1,1,1,0 draw two normal characters at column 0, then three reverse characters at
			// column 2, then start a new run at column 5.
			for (i = 0; i < 8; i++)
			{
				charColor_U8 = mRemoteProtocolState_X.pDisplayColor_U8[charOffset_i];
				nbChar_i = 0;
				// Each row is 40 bytes of the flat buffer, starting at byte i*40; the colour
				// buffer uses the same layout through charOffset_i.
				pText_c = System.Text.ASCIIEncoding.ASCII.GetString(mRemoteProtocolState_X.pDisplayLine_U8, i * 40, 40);
				k = 0;

				for (j = 0; j < 40; j++)
				{
					if (mRemoteProtocolState_X.pDisplayColor_U8[charOffset_i + j] == charColor_U8)
					{
						nbChar_i++;
					}
					else
					{
						DrawString(0, false, charColor_U8 == 0 ? mMidevelFont_O : mMidevelFontReverse_O, k * (int)mMidevelFont_O.CharCellWidth, i * (int)mMidevelFont_O.CharCellHeight, pText_c.Substring(k, nbChar_i));
						// When a run ends, the colour simply toggles between 0 and 1 rather than
						// being read from the byte that ended the run.
						charColor_U8 = ((charColor_U8 == 0) ? (byte)1 : (byte)0);
						mustRefresh_B = true;
						k += nbChar_i;
						nbChar_i = 1;
					}
				}
				// Draws the last run of the row, which the inner loop never closes.
				if (nbChar_i != 0)
				{
					DrawString(0, false, charColor_U8 == 0 ? mMidevelFont_O : mMidevelFontReverse_O, k * (int)mMidevelFont_O.CharCellWidth, i * (int)mMidevelFont_O.CharCellHeight, pText_c.Substring(k, nbChar_i));
					mustRefresh_B = true;
				}
				charOffset_i += 40;
			}

			// Update rectangle if any
			for (i = 0; (i < mRemoteProtocolState_X.NbRect_U32) && (i < mRemoteProtocolState_X.pRect_X.Length); i++)
			{
				switch (mRemoteProtocolState_X.pRect_X[i].Type_U8)
				{
					case LINX_DEVICE_RECT_FRAME:
						// A frame rectangle is one cell tall, starts at its column and line, and
						// is Length_U8 cells wide, with positions in font cell units.
						DrawRect(0, false, mRemoteProtocolState_X.pRect_X[i].Column_U8 * (Int32)mMidevelFont_O.CharCellWidth,
												 mRemoteProtocolState_X.pRect_X[i].Line_U8 * (Int32)mMidevelFont_O.CharCellHeight,
											mRemoteProtocolState_X.pRect_X[i].Length_U8 * (Int32)mMidevelFont_O.CharCellWidth,
											mMidevelFont_O.CharCellHeight,
											mMidevelFont_O.ForeColor, 1, Color.Transparent);
						mustRefresh_B = true;
						break;

					case LINX_DEVICE_RECT_FILL:
						break;
				}
			}
			// Update display if needed
			if (mustRefresh_B == true)
			{
				// RefreshDisplay runs on the network thread at startup and on the UI thread from
				// RefreshDeviceState. Invoke waits until the UI thread has invalidated the zone.
				if(this.InvokeRequired == true)
				{
                    this.Invoke(new IZTI(this.InvalidateZoneToInvoke), 0);
				}
				else
				{
                    InvalidateZone(0);
                }
			}
		}
		/// <summary>
		/// Key-down auto-repeat sends repeated presses, so holding an arrow key keeps moving the
		/// lever or dial.
		/// </summary>
		private void frmDevice_KeyDown(object _Sender_O, KeyEventArgs _e_O)
		{
			EmulateMouseClick(true, _e_O.KeyCode);
		}

        private void frmDevice_KeyUp(object _Sender_O, KeyEventArgs _e_O)
		{
			EmulateMouseClick(false, _e_O.KeyCode);
		}

		/// <summary>
		/// Maps keyboard keys to panel zones and replays them through the mouse-down and mouse-up
		/// handlers, so keys and clicks share one code path. Arrow keys become wheel events on the
		/// lever or dial (key down only). F11 and Escape act on release and bypass the panel.
		/// </summary>
		private void EmulateMouseClick(bool _ClickDown_B, Keys _KeyCode_E)
		{
			bool mustProcess_B = true;
			bool mustWheel_B = false;
			PanelMouseEventArgs MouseEvent_O = new PanelMouseEventArgs(0, 0, 0, 0);
			switch (_KeyCode_E)
			{
				case Keys.Up:
					MouseEvent_O.Arg = 120;
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER;
					mustWheel_B = true;
					mustProcess_B = false;
					break;
				case Keys.Down:
					MouseEvent_O.Arg = -120;
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_LEVER;
					mustWheel_B = true;
					mustProcess_B = false;
					break;
				case Keys.Left:
					MouseEvent_O.Arg = 120;
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_DIAL;
					mustWheel_B = true;
                    mustProcess_B = false;
                    // The dial zone is invalidated so the rotation made by the wheel handler gets
                    // repainted.
                    base.InvalidateZone(MouseEvent_O.ZoneId);
					break;
				case Keys.Right:
					MouseEvent_O.Arg = -120;
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_DIAL;
					mustWheel_B = true;
                    mustProcess_B = false;
                    base.InvalidateZone(MouseEvent_O.ZoneId);
                    break;

				case Keys.Home:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_L1;
					break;

				case Keys.ShiftKey:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_L2;
					if (_ClickDown_B == true)
					{
						mRemoteProtocolState_X.Shift_B = !mRemoteProtocolState_X.Shift_B;
					}
					break;

				case Keys.F1:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F1;
					break;
				case Keys.F2:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F2;
					break;
				case Keys.F3:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F3;
					break;
				case Keys.F4:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F4;
					break;
				case Keys.F5:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F5;
					break;
				case Keys.F6:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F6;
					break;
				case Keys.F7:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F7;
					break;
				case Keys.F8:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F8;
					break;
				case Keys.F9:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F9;
					break;
				case Keys.F10:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_F0;
					break;
				// F11 on key release asks the device to send its full screen again.
				case Keys.F11:
					if(_ClickDown_B == false)
					{
						// The write takes PaintLock so it cannot interleave with the network
						// thread's read, decode and reply.
						lock (PaintLock)
						{
							LinxCsApi.LinxCsApi.LINX_WriteDspPort(mDspChannelId_h, 1, new byte[] { LINX_DEVICE_PROTOCOL_CMD_REFRESH0 });
						}
					}
					mustProcess_B = false;
					mustWheel_B = false;
					break;

				case Keys.Escape:
					if (_ClickDown_B == false)
					{
						// The form is closed first, which triggers FormClosed and Delete. Setting
						// mFinish_B also lets the network thread leave its loop.
						Close();
						mFinish_B = true;
					}
					mustProcess_B = false;
					mustWheel_B = false;
					break;

				case Keys.Delete:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_R1;
					break;
				case Keys.Return:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_R2;
					break;
				case Keys.A:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_A;
					break;
				case Keys.B:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B;
					break;
				case Keys.C:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_C;
					break;
				case Keys.D:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_D;
					break;
				case Keys.NumPad1:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B1;
					break;
				case Keys.NumPad2:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B2;
					break;
				case Keys.NumPad3:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B3;
					break;
				case Keys.NumPad4:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B4;
					break;
				case Keys.NumPad5:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_B5;
					break;
				case Keys.D1:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V1;
					break;
				case Keys.D2:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V2;
					break;
				case Keys.D3:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V3;
					break;
				case Keys.D4:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V4;
					break;
				case Keys.D5:
					MouseEvent_O.ZoneId = (Int32)PanelEnum.PANELZONEID.PANEL_ZONE_V5;
					break;

			}
			// Zone keys replay both press and release. Wheel keys replay only on key down, so key
			// release does not move the lever or dial back.
			if (mustProcess_B == true)
			{
				if (_ClickDown_B == true)
				{
					frmDevice_PanelMouseDownCallback(null, MouseEvent_O);
				}
				else
				{
					frmDevice_PanelMouseUpCallback(null, MouseEvent_O);
				}
			}
            if (mustWheel_B == true)
            {
                if (_ClickDown_B == true)
                {
                    frmDevice_PanelMouseWheelCallback(null, MouseEvent_O);
                }
            }
        }
        #endregion		************  computer key  ************
		#endregion		************  Button Events  ************

		#region		***********  Linx form control event	************
		/// <summary>
		/// Sets the starting dial angle, queues a first state refresh, then blocks the UI thread in
		/// DoConnect's retry loop until the device answers or Escape is held.
		/// </summary>
		private void frmDevice_Shown(object sender, EventArgs e)
		{
            SetDialValue(END_OF_FIRST_WW);

            BeginInvoke(mRefreshDeviceStateCallBack_O, (Int32)0);
            
            DoConnect();
        }

        private void frmDevice_FormClosing(object _Sender_O, FormClosingEventArgs _e_O)
        {
        }
        /// <summary>
        /// Closing the form is what stops the threads and releases the connection.
        /// </summary>
        private void frmDevice_FormClosed(object _Sender_O, FormClosedEventArgs _e_O)
        {
            Delete();
        }
        #endregion		***********	Linx form control event	************

        #region		    ************  True form control event  ************
        /// <summary>
        /// Sets the fixed client size, icon, start position and title, and hooks the form's own
        /// lifetime, paint and key events. Because this runs only when LINX_Initialize succeeds,
        /// Shown and therefore DoConnect are also tied to that success.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDevice));
			this.SuspendLayout();
			// 
			// FrmDevice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			// The panel is the size of its background: no scaling to another default font (as Mono's), which would resize it in its first paint.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(985, 364);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmDevice";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Linx Device";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(frmDevice_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmDevice_FormClosing);
			this.Shown += new System.EventHandler(frmDevice_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmDevice_Paint);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmDevice_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDevice_KeyDown);
			this.ResumeLayout(false);

        }
        #endregion		************  True form control event  ************
        #region		    ************  Refresh ui thread  ************
        /// <summary>
        /// The target of the IZTI delegate, so RefreshDisplay can invalidate the screen zone from
        /// the UI thread.
        /// </summary>
        private void InvalidateZoneToInvoke(int param)
        {
            this.InvalidateZone(param);
        }
        #endregion		************  Refresh ui thread  ************

        #region		    ************  Handle paint of window  ************
		/// <summary>
		/// Draws the device name near the bottom-left on every paint. The font is created and
		/// disposed on each call.
		/// </summary>
		private void frmDevice_Paint(object sender, PaintEventArgs e)
		{
			Font font = new Font("Arial", 14);
			this.DrawString(font, Color.Red, 20, this.Size.Height - 40, mpName_c);
			font.Dispose();
		}
		#endregion		************  Handle paint of window  ************
		
	}

}
