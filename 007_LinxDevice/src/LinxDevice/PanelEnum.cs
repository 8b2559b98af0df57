/*
 * Declares the integer codes for a device panel: its light states and zone identifiers, nested in
 * PanelEnum, and the server's key numbers as a top-level UInt32 enum.
 */
using System;

namespace LinxDevice
{
    /// <summary>
    /// Panel zone and light enums of the old form (frmDevice.cs), as FrmDevice names them.
    /// </summary>
    public static class PanelEnum
    {
        /// <summary>
        /// Values count up from 0 without gaps, so PANEL_LIGHT_MAX is 3, the number of states
        /// declared before it.
        /// </summary>
        public enum PANELLIGHTSTATE : int
        {
            PANEL_LIGHT_OFF = 0,
            PANEL_LIGHT_GREEN,
            PANEL_LIGHT_RED,
            PANEL_LIGHT_MAX
        }

        /// <summary>
        /// Each zone takes its position as its value, from SCREEN 0 to NONE 31, with MAX 32.
        /// Inserting or moving a member shifts every value after it.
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

    /// <summary>
    /// The server's key numbers of the old form's LINX_PROTOCOL_KEY (frmDevice.cs) under the names
    /// FrmDevice uses; bit 64 marks shift.
    /// </summary>
    public enum LINX_PROTOCOL_KEY : UInt32
    {
        /// <summary>
        /// Every value is given explicitly, so the order of members has no effect. A shifted key
        /// adds 64 to its number: shifted F1 is 16 + 64 = 80.
        /// </summary>
        LINX_PROTOCOL_KEY_SHIFT = 64,
        LINX_PROTOCOL_KEY_L1 = 26,
        LINX_PROTOCOL_KEY_F1 = 16,
        LINX_PROTOCOL_KEY_R1 = 28,
        LINX_PROTOCOL_KEY_IGNORE = 11,
        LINX_PROTOCOL_KEY_IGNORE5 = 10,
        LINX_PROTOCOL_KEY_B2 = 2,
        LINX_PROTOCOL_KEY_B1 = 1,
        LINX_PROTOCOL_KEY_B3 = 3,
        LINX_PROTOCOL_KEY_B5 = 5,
        LINX_PROTOCOL_KEY_B4 = 4,
        LINX_PROTOCOL_KEY_B7 = 7,
        LINX_PROTOCOL_KEY_B6 = 6,
        LINX_PROTOCOL_KEY_START = 8,
        LINX_PROTOCOL_KEY_IGNORE3 = 12,
        LINX_PROTOCOL_KEY_IGNORE1 = 13,
        LINX_PROTOCOL_KEY_IGNORE2 = 14,
        LINX_PROTOCOL_KEY_IGNORE4 = 15
    }
}
