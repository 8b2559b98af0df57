/*
 * Declares the bridge to the native LinXApi.dll remote-protocol decoder: LED mode values, display
 * and buffer size constants, fixed-layout structs that mirror the native state record, and one
 * Cdecl entry point. A caller builds a LINX_REMOTE_PROTOCOL_STATE through its int constructor,
 * then passes it by reference with each received byte block to LINX_DecodeRemoteProtocol. The
 * native side updates that state in place, reports through out values whether something changed
 * and how many output bytes it wrote, and fills a caller-supplied output array.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace LinXDevice
{
    internal class LinxXCsApiLocal
    {
        /// <summary>
        /// Display and Special Led Remote Enum of type
        /// </summary>
        public enum LINX_PROTOCOL_LED : uint
        {
            LINX_PROTOCOL_LED_OFF = 0x0000,
            LINX_PROTOCOL_LED_RED = 0xFFAA,
            LINX_PROTOCOL_LED_GREEN = 0xFF55,
            LINX_PROTOCOL_LED_BLINKRED = 0x00AA,
            LINX_PROTOCOL_LED_BLINKGREEN = 0x0055,
            LINX_PROTOCOL_LED_IDEM = 0xEE00,
            LINX_PROTOCOL_LED_CHANGED = 0xEEFF,
        }

        /// <summary>
        /// Display and Special Led Remote Structure
        /// </summary>
        public const int    LINX_DEVICE_DISPLAY_LINE_LEN = 40;
        /// <summary>
        /// Display buffers hold LINE_LEN * NB_LINE = 40 * 8 = 320 bytes, one per character cell,
        /// line after line.
        /// </summary>
        public const int    LINX_DEVICE_DISPLAY_NB_LINE = 8;
        public const int    LINX_DEVICE_NB_LED = 32;

        /// <summary>
        /// Pack = 1 removes padding, so the five bytes sit back to back as the native side expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PROTOCOL_PCK_RECT
        {
            public byte Line_U8;
            public byte Column_U8;
            public byte Length_U8;
            public byte On_U8;
            public byte Type_U8;
        }

        /// <summary>
        /// Every field order and array size here fixes the byte layout the native decoder reads and
        /// writes; reordering or resizing a field shifts everything after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_REMOTE_PROTOCOL_STATE
        {
            /// <summary>
            /// Without a MarshalAs attribute, bool fields marshal as 4-byte Win32 BOOL values.
            /// </summary>
            public bool BrakeChanged_B;
            public UInt32 Brake_U32;
            public bool ScreenChanged_B;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_NB_LED)] 
            public LINX_PROTOCOL_LED[]  pLedMode_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_NB_LED)]
            public LINX_PROTOCOL_LED[]  pLedState_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_NB_LED)]
            public LINX_PROTOCOL_LED[]  pLedChanged_E;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (LINX_DEVICE_DISPLAY_LINE_LEN * LINX_DEVICE_DISPLAY_NB_LINE))]
            public byte[]   pDisplayColor_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (LINX_DEVICE_DISPLAY_LINE_LEN * LINX_DEVICE_DISPLAY_NB_LINE))]
            public byte[]   pDisplayLine_U8;

            public bool LeverChanged_B;
            public UInt32 Lever_U32; 

            public bool DialChanged_B;
            public UInt32 Dial_U32; 

            public bool KeyChanged_B;
            public bool Shift_B;
            public UInt32 Key_U32;

            public UInt32 NbRect_U32;
            /// <summary>
            /// NbRect_U32 tells how many of these 64 slots are in use; the array always marshals
            /// all 64.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_DEVICE_DISPLAY_NB_RECT)]
            public LINX_PROTOCOL_PCK_RECT[] pRect_X;

            public bool NewMsg_B;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (LINX_DEVICE_MSG_LEN))]
            public byte[] pMsg_U8;
            public byte DipSwitchAnswer_U8;

            /// <summary>
            /// The int argument is ignored and only selects this constructor; the default struct
            /// value leaves every array null, so callers should use this constructor before
            /// marshaling.
            /// </summary>
            public LINX_REMOTE_PROTOCOL_STATE (int _NotUsed_i)
            {
                BrakeChanged_B = false;
                Brake_U32 = 1;
                DialChanged_B = true;
                Dial_U32 = 0;
                LeverChanged_B = true;
                Lever_U32 = 0xFF;

                ScreenChanged_B = false;
                // Each array is sized to match its SizeConst, so the marshaled block is complete.
                pDisplayLine_U8 = new byte[LINX_DEVICE_DISPLAY_LINE_LEN * LINX_DEVICE_DISPLAY_NB_LINE];
                pDisplayColor_U8 = new byte[pDisplayLine_U8.Length];
                pLedMode_E = new LINX_PROTOCOL_LED[LINX_DEVICE_NB_LED];
                pLedState_E = new LINX_PROTOCOL_LED[LINX_DEVICE_NB_LED];
                pLedChanged_E = new LINX_PROTOCOL_LED[LINX_DEVICE_NB_LED];
                pRect_X = new LINX_PROTOCOL_PCK_RECT[LINX_DEVICE_DISPLAY_NB_RECT];
                NewMsg_B = false;
                pMsg_U8 = new byte[LINX_DEVICE_MSG_LEN];

                KeyChanged_B = false;
                Shift_B = false;
                Key_U32 = 0;

                int i_Index;
                for (i_Index = 0; i_Index < pDisplayLine_U8.Length; i_Index++)
                {
                    // 0x20 is the ASCII space, so the display starts blank.
                    pDisplayLine_U8[i_Index] = 0x20;
                    pDisplayColor_U8[i_Index] = 0;
                }

                for (i_Index = 0; i_Index < LINX_DEVICE_NB_LED; i_Index++)
                {
                    pLedMode_E[i_Index] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                    pLedState_E[i_Index] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_OFF;
                    // Change markers start as LINX_PROTOCOL_LED_IDEM while mode and state start
                    // OFF.
                    pLedChanged_E[i_Index] = LINX_PROTOCOL_LED.LINX_PROTOCOL_LED_IDEM;
                }
                NbRect_U32 = 0;

                for (i_Index = 0; i_Index < pRect_X.Length; i_Index++)
                {
                    pRect_X[i_Index].Column_U8 = 0;
                    pRect_X[i_Index].Length_U8 = 0;
                    pRect_X[i_Index].Line_U8 = 0;
                    pRect_X[i_Index].On_U8 = 0;
                    pRect_X[i_Index].Type_U8 = 0;
                }
                DipSwitchAnswer_U8 = 0;
            }
        }

        public const int    LINX_DEVICE_DISPLAY_NB_RECT = 64;
        public const int    LINX_DEVICE_MSG_LEN = 18;


        /// <summary>
        /// Every DllImport here resolves its entry point in this library.
        /// </summary>
        public const string LinXDllImportAttribute = "LinXApi.dll";



        /// <summary>
        /// The state is passed by reference and updated in place; the caller must allocate
        /// _pDataOut_U8 beforehand, and _pNbOut_U32 reports how many bytes of it were written.
        /// </summary>
        [DllImport(LinXDllImportAttribute, EntryPoint = "LINX_DecodeRemoteProtocol", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 LINX_DecodeRemoteProtocol(IntPtr _pConnectionId, UInt32 _Nb_U32, Byte[] _pData_U8, ref LINX_REMOTE_PROTOCOL_STATE _pRemoteProtocolState_X, out UInt32 _pSomethingHasChanged_B, out UInt32 _pNbOut_U32, [Out] Byte[] _pDataOut_U8);
    }
}
