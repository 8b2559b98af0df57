using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace CsMidevel.MidevelBitmap
{
    /// <summary>
    /// A bitmap file holding mNbSubBitmap_i frames side by side horizontally; mWidth_i and
    /// mHeight_i are the size of one frame. A missing or empty file gives an empty bitmap
    /// (mBitmap_O null, size 0) that draws nothing.
    /// </summary>
    public class MidevelBitmap
    {
        public Int32 mNbSubBitmap_i = 1;
        public Int32 mWidth_i = 0;
        public Int32 mHeight_i = 0;
        public Int32 mCrtSubBitmap_i = 0;
        public Bitmap mBitmap_O = null;
        public BitmapData mBitmapData_O = null;
        private Bitmap mOriginalBitmap_O = null;           // Unrotated copy for CenterRotate

        /************************************
         *          public methode
         ************************************/
        public MidevelBitmap(String _pFn_c, Int32 _NbSubBitmap_i)
        {
            mNbSubBitmap_i = _NbSubBitmap_i;
            try
            {
                if (!String.IsNullOrEmpty(_pFn_c))
                {
                    using (Bitmap File_O = new Bitmap(_pFn_c))
                    {
                        mBitmap_O = new Bitmap(File_O);           // 32-bit ARGB copy, also of a palette file
                    }
                    mWidth_i = mBitmap_O.Width / Math.Max(mNbSubBitmap_i, 1);
                    mHeight_i = mBitmap_O.Height;
                }
            }
            catch
            {
                mBitmap_O = null;
            }
        }

        /// <summary>
        /// Locks the whole bitmap as 32-bit ARGB; returns the first pixel, or IntPtr.Zero.
        /// </summary>
        public IntPtr LockBitmapData32()
        {
            IntPtr pData_h = IntPtr.Zero;

            if ((mBitmap_O != null) && (mBitmapData_O == null))
            {
                mBitmapData_O = mBitmap_O.LockBits(new Rectangle(0, 0, mBitmap_O.Width, mBitmap_O.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                pData_h = mBitmapData_O.Scan0;
            }
            return pData_h;
        }

        public void UnlockBitmapData32()
        {
            if (mBitmapData_O != null)
            {
                mBitmap_O.UnlockBits(mBitmapData_O);
                mBitmapData_O = null;
            }
        }

        public Boolean SetCrtSubBitmap(Int32 _SubBitmap_i)
        {
            Boolean Ok_B = (_SubBitmap_i >= 0) && (_SubBitmap_i < mNbSubBitmap_i);

            if (Ok_B)
            {
                mCrtSubBitmap_i = _SubBitmap_i;
            }
            return Ok_B;
        }

        /// <summary>
        /// Draws the current frame with its upper-left corner at (_x_i, _y_i).
        /// </summary>
        public Boolean Show(Graphics _Graphics_O, Int32 _x_i, Int32 _y_i)
        {
            if (mBitmap_O == null)
            {
                return false;
            }
            _Graphics_O.DrawImage(mBitmap_O, new Rectangle(_x_i, _y_i, mWidth_i, mHeight_i), new Rectangle(mCrtSubBitmap_i * mWidth_i, 0, mWidth_i, mHeight_i), GraphicsUnit.Pixel);
            return true;
        }

        /// <summary>
        /// Draws text with a monospaced font into the current frame, (_x_i, _y_i) relative to it.
        /// </summary>
        public Boolean DrawString(MidevelMonoSpacedFont.MidevelMonoSpacedFont _Font_O, Int32 _x_i, Int32 _y_i, String _pText_c)
        {
            if (mBitmap_O == null)
            {
                return false;
            }
            using (Graphics Graphics_O = Graphics.FromImage(mBitmap_O))
            {
                return _Font_O.DrawString(Graphics_O, mCrtSubBitmap_i * mWidth_i + _x_i, _y_i, _pText_c);
            }
        }

        /// <summary>
        /// Fills then outlines a rectangle of the current frame (a transparent fill leaves the
        /// inside as it is).
        /// </summary>
        public Boolean DrawRect(Int32 _x_i, Int32 _y_i, Int32 _Width_i, Int32 _Height_i, Color _PenColor_O, Int32 _PenWidth_i, Color _FillColor_O)
        {
            if (mBitmap_O == null)
            {
                return false;
            }
            using (Graphics Graphics_O = Graphics.FromImage(mBitmap_O))
            using (SolidBrush Brush_O = new SolidBrush(_FillColor_O))
            using (Pen Pen_O = new Pen(_PenColor_O, _PenWidth_i))
            {
                Graphics_O.FillRectangle(Brush_O, mCrtSubBitmap_i * mWidth_i + _x_i, _y_i, _Width_i, _Height_i);
                Graphics_O.DrawRectangle(Pen_O, mCrtSubBitmap_i * mWidth_i + _x_i, _y_i, _Width_i, _Height_i);
            }
            return true;
        }

        /// <summary>
        /// Shows the original image turned by _Angle_f degrees (clockwise) around its centre; the
        /// angle is absolute, each call starts again from the original.
        /// </summary>
        public Boolean CenterRotate(Single _Angle_f)
        {
            if (mBitmap_O == null)
            {
                return false;
            }
            if (mOriginalBitmap_O == null)
            {
                mOriginalBitmap_O = (Bitmap)mBitmap_O.Clone();
            }
            using (Graphics Graphics_O = Graphics.FromImage(mBitmap_O))
            {
                Graphics_O.Clear(Color.Transparent);
                Graphics_O.TranslateTransform(mBitmap_O.Width / 2.0f, mBitmap_O.Height / 2.0f);
                Graphics_O.RotateTransform(_Angle_f);
                Graphics_O.TranslateTransform(-mBitmap_O.Width / 2.0f, -mBitmap_O.Height / 2.0f);
                Graphics_O.DrawImage(mOriginalBitmap_O, new Rectangle(0, 0, mBitmap_O.Width, mBitmap_O.Height));
            }
            return true;
        }
    }
}
