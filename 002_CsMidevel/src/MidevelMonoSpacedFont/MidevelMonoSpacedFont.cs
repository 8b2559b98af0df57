/*
 * Renders each character code from 0 to 255 once into a one-row strip bitmap, one fixed-size cell
 * per code, then draws text by copying cells from that strip instead of rendering glyphs again.
 * The constructor builds the strip and disposes its temporary font, brushes and graphics.
 * DrawString reads the strip, and Delete disposes it. After Delete, DrawString on non-empty text
 * returns false. Cell size, colours and the strip are exposed read-only.
 */
using System;
using System.Drawing;


namespace CsMidevel.MidevelMonoSpacedFont {
    public class MidevelMonoSpacedFont {

        private Bitmap mAlphabetBm_O = null;
        private int mMonoCharWidth_i = 0;
        private int mMonoCharHeight_i = 0;
        private Color mFontForeColor_O = Color.Transparent;
        private Color mFontBackColor_O = Color.Transparent;

        public MidevelMonoSpacedFont( string _pFontName_c, int _Size_i, Color _FontForeColor_O, Color _FontBackColor_O, int _MonoCharWidth_i, int _MonoCharHeight_i, int _OffsetX_i, int _OffsetY_i ) {

            Font WelteDexMidevelBasicMonoSpacedFont_O = null;
            SolidBrush WelteDexMidevelBasicMonoSpacedBrush_O = null;
            SolidBrush WelteDexMidevelBasicMonoSpacedBackBrush_O = null;
            Graphics WelteDexMidevelBasicMonoSpacedGraphics_O = null;

            try {
                mMonoCharWidth_i = _MonoCharWidth_i;
                mMonoCharHeight_i = _MonoCharHeight_i;
                mFontForeColor_O = _FontForeColor_O;
                mFontBackColor_O = _FontBackColor_O;
                WelteDexMidevelBasicMonoSpacedFont_O = new Font( _pFontName_c, _Size_i );
                WelteDexMidevelBasicMonoSpacedBrush_O = new SolidBrush( mFontForeColor_O );
                WelteDexMidevelBasicMonoSpacedBackBrush_O = new SolidBrush( mFontBackColor_O );
                // The strip is 256 cells wide: an 8 by 12 cell gives a 2048 by 12 bitmap, with
                // code i starting at x = 8 * i.
                mAlphabetBm_O = new Bitmap( 256 * mMonoCharWidth_i, mMonoCharHeight_i );
                WelteDexMidevelBasicMonoSpacedGraphics_O = Graphics.FromImage( mAlphabetBm_O );
                for ( int WelteDex_i = 0; WelteDex_i < 256; WelteDex_i++ ) {
                    string WelteDex0_c = new string( Convert.ToChar( WelteDex_i ), 1 );

                    // Each cell is filled before its glyph is drawn. With an opaque back colour,
                    // any ink a glyph spills into the next cell is painted over on the next pass,
                    // while spill to the left stays.
                    WelteDexMidevelBasicMonoSpacedGraphics_O.FillRectangle( WelteDexMidevelBasicMonoSpacedBackBrush_O, WelteDex_i * mMonoCharWidth_i, 0, mMonoCharWidth_i, mMonoCharHeight_i );
                    // The offsets shift the glyph inside its cell by the same amount for every
                    // code.
                    WelteDexMidevelBasicMonoSpacedGraphics_O.DrawString( WelteDex0_c, WelteDexMidevelBasicMonoSpacedFont_O, WelteDexMidevelBasicMonoSpacedBrush_O, WelteDex_i * mMonoCharWidth_i + _OffsetX_i, _OffsetY_i );
                }

                if ( WelteDexMidevelBasicMonoSpacedGraphics_O != null ) {
                    WelteDexMidevelBasicMonoSpacedGraphics_O.Dispose();
                    WelteDexMidevelBasicMonoSpacedGraphics_O = null;
                }
                if ( WelteDexMidevelBasicMonoSpacedFont_O != null ) {
                    WelteDexMidevelBasicMonoSpacedFont_O.Dispose();
                    WelteDexMidevelBasicMonoSpacedFont_O = null;
                }
                if ( WelteDexMidevelBasicMonoSpacedBrush_O != null ) {
                    WelteDexMidevelBasicMonoSpacedBrush_O.Dispose();
                    WelteDexMidevelBasicMonoSpacedBrush_O = null;
                }
                if ( WelteDexMidevelBasicMonoSpacedBackBrush_O != null ) {
                    WelteDexMidevelBasicMonoSpacedBackBrush_O.Dispose();
                    WelteDexMidevelBasicMonoSpacedBackBrush_O = null;
                }
            } catch { }
        }


        ~MidevelMonoSpacedFont() {
            Delete();
        }


        public void Delete() {
            if ( mAlphabetBm_O != null ) {
                mAlphabetBm_O.Dispose();
                mAlphabetBm_O = null;
            }
        }


        /// <summary>
        /// Returns the instance's own bitmap, which Delete disposes.
        /// </summary>
        public Bitmap AlphabetBitmap {
            get {
                return ( mAlphabetBm_O );
            }
        }
        public int CharCellWidth {
            get {
                return ( mMonoCharWidth_i );
            }
        }
        public int CharCellHeight {
            get {
                return ( mMonoCharHeight_i );
            }
        }
        public Color ForeColor {
            get {
                return ( mFontForeColor_O );
            }
        }
        public Color BackColor {
            get {
                return ( mFontBackColor_O );
            }
        }


        public bool DrawString( Graphics _Graphics_O, int _x_i, int _y_i, string _pTxt_c ) {
            int WelteDex_i;
            int WelteDex0_i;
            bool WelteDexSuccess_B = true;

            try {
                for ( WelteDex_i = 0; WelteDex_i < _pTxt_c.Length; WelteDex_i++ ) {
                    WelteDex0_i = (int)_pTxt_c[WelteDex_i];

                    // Source x is the character code times the cell width: with 8-pixel cells, 'A'
                    // (65) is read from x = 520. The destination is one cell at the current pen
                    // position.
                    _Graphics_O.DrawImage( mAlphabetBm_O, new Rectangle( _x_i, _y_i, mMonoCharWidth_i, mMonoCharHeight_i ), new Rectangle( mMonoCharWidth_i * WelteDex0_i, 0, mMonoCharWidth_i, mMonoCharHeight_i ), GraphicsUnit.Pixel );
                    // Advances exactly one cell per character, so a string of n characters spans n
                    // cell widths.
                    _x_i += mMonoCharWidth_i;
                }
            } catch {
                // Any exception, including one from a null string or null graphics, ends drawing
                // there, and characters already drawn stay.
                WelteDexSuccess_B = false;
            }

            return ( WelteDexSuccess_B );
        }


        public struct BOFCHAR {
            public int LeftOffset_i;
            public uint Width_i;
            public int RightOffset_i;


            /// <summary>
            /// The argument is ignored, and the constructor only sets all three fields to zero.
            /// </summary>
            public BOFCHAR( int _NotUsed_i ) {
                LeftOffset_i = 0;
                Width_i = 0;
                RightOffset_i = 0;
            }
        }
    }
}
