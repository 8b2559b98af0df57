/*
 * Carries a mouse event to Panel* subscribers: ZoneId is the hit zone or -1, X and Y are relative
 * to that zone's top-left corner or in panel space when ZoneId is -1, and Arg is the wheel delta
 * for wheel events, 0 otherwise.
 */
using System;
using System.Windows.Forms;

namespace MidevelBitmapPanel
{
    public class PanelMouseEventArgs : EventArgs
    {
        private Int32 mZoneId_i;
        private Int32 mx_i;
        private Int32 my_i;
        private Int32 mArg_i;

        public Int32 ZoneId
        {
            get { return mZoneId_i; }
            set { mZoneId_i = value; }
        }

        public Int32 X
        {
            get { return mx_i; }
        }

        public Int32 Y
        {
            get { return my_i; }
        }

        public Int32 Arg
        {
            get { return mArg_i; }
            set { mArg_i = value; }
        }

        public PanelMouseEventArgs(Int32 _ZoneId_i, Int32 _x_i, Int32 _y_i, Int32 _Arg_i)
        {
            mZoneId_i = _ZoneId_i;
            mx_i = _x_i;
            my_i = _y_i;
            mArg_i = _Arg_i;
        }
    }
}
