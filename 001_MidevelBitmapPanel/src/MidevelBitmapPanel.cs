/*
 * Shows a borderless form painted from a background bitmap and split into rectangular zones, each
 * drawn from its own MidevelBitmap. At construction LookForZone finds each zone's rectangle by
 * scanning the background for that zone's marker color. Drawing calls and sub-bitmap changes
 * update a zone under mLock_O and can invalidate just its rectangle, which the Paint handler then
 * redraws alone or with the whole panel. Mouse events are hit-tested against enabled zones and
 * forwarded to the Panel* events, where a true return asks for a zone repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CsMidevel.MidevelBitmap;
using CsMidevel.MidevelMonoSpacedFont;

namespace MidevelBitmapPanel
{
	public class MidevelBitmapPanel : Form
	{
		/// <summary>
		/// Caller's description of one zone: UpperLeftBottomRightColor_O is the marker color
		/// searched for in the background, and SubBitmapIndex_i picks which sub-bitmap of
		/// MidevelBitmap_O is shown.
		/// </summary>
		public struct BOFBITMAPPANELZONE
		{
			public Int32 Id_i;								// Zone id
			public Boolean Enabled_B;						// Zone enabled
			public Color UpperLeftBottomRightColor_O;		// Color for upper left and bottom right
			public MidevelBitmap MidevelBitmap_O;					// Background bitmap
			public Int32 SubBitmapIndex_i;					// Initial bitmap subbitmap index

			public BOFBITMAPPANELZONE(Int32 _Id_i, Boolean _Enabled_B, Color _UpperLeftBottomRightColor_O, MidevelBitmap _MidevelBitmap_O, Int32 _SubBitmapIndex_i)
			{
				Id_i = _Id_i;
				Enabled_B = _Enabled_B;
				UpperLeftBottomRightColor_O = _UpperLeftBottomRightColor_O;
				MidevelBitmap_O = _MidevelBitmap_O;
				SubBitmapIndex_i = _SubBitmapIndex_i;
			}
		};

		/// <summary>
		/// Runtime state per zone: r_X is filled by LookForZone in panel pixels, and NbPoint_i
		/// counts the marker pixels met, of which only the first two shape r_X.
		/// </summary>
		public struct BOFBITMAPPANELZONEENTRY
		{
			public BOFBITMAPPANELZONE Zone_X;
			public Rectangle r_X;
			public Int32 NbPoint_i;
		}

		private MidevelBitmap mBackgroundBmp_O;
		private Int32 mNbZone_i;
		private BOFBITMAPPANELZONEENTRY[] mpPanelZone_X;
		private IContainer components;
		private Color mTransparentColor_O = Color.Black;
		/// <summary>
		/// Guards zone state and painting; C# lock is re-entrant on one thread, so InvalidateZone
		/// and RefreshPanelZone can lock again while the caller already holds it.
		/// </summary>
		private Object mLock_O = new Object();

		public MidevelBitmapPanel()
		{
			InitializeComponent();
		}

		public delegate Boolean PanelMouseUpCallback(Object _Sender_O, PanelMouseEventArgs _e_O);
		public event PanelMouseUpCallback PanelMouseUpEventHandler;

		public delegate Boolean PanelMouseDownCallback(Object _Sender_O, PanelMouseEventArgs _e_O);
		public event PanelMouseDownCallback PanelMouseDownEventHandler;

		public delegate Boolean PanelMouseClickCallback(Object _Sender_O, PanelMouseEventArgs _e_O);
		public event PanelMouseClickCallback PanelMouseClickEventHandler;

		public delegate Boolean PanelMouseMoveCallback(Object _Sender_O, PanelMouseEventArgs _e_O);
		public event PanelMouseMoveCallback PanelMouseMoveEventHandler;

		public delegate Boolean PanelMouseWheelCallback(Object _Sender_O, PanelMouseEventArgs _e_O);
		public event PanelMouseWheelCallback PanelMouseWheelEventHandler;

		/// <summary>
		/// The caller's list needs at least _NbZone_i entries. Zone structs are copied by value, so
		/// later edits to the caller's array don't reach the panel, though the MidevelBitmap
		/// references are shared.
		/// </summary>
		public MidevelBitmapPanel(String _pBackgroundBitmapFile_c, Color _TransparentColor_O, Int32 _NbZone_i, ref BOFBITMAPPANELZONE[] _pPanelZoneList_X)
		{
			InitializeComponent();

			mTransparentColor_O = _TransparentColor_O;
			mNbZone_i = _NbZone_i;
			mpPanelZone_X = new BOFBITMAPPANELZONEENTRY[_NbZone_i];
			for (Int32 i = 0; i < mNbZone_i; i++)
			{
				mpPanelZone_X[i].r_X = new Rectangle();
				mpPanelZone_X[i].NbPoint_i = 0;
				mpPanelZone_X[i].Zone_X = _pPanelZoneList_X[i];
			}

			PanelMouseUpEventHandler = null;
			PanelMouseDownEventHandler = null;
			PanelMouseClickEventHandler = null;
			PanelMouseMoveEventHandler = null;
			PanelMouseWheelEventHandler = null;

			mBackgroundBmp_O = new MidevelBitmap(_pBackgroundBitmapFile_c, 1);

			// Must follow loading the background, since the scan reads its pixels.
			Int32 Nb_i = LookForZone();

			FormBorderStyle = FormBorderStyle.None;
		}

		~MidevelBitmapPanel()
		{
			Delete();
		}

		public void Delete()
		{

		}

		/// <summary>
		/// Lets callers hold the paint lock across several zone updates so Paint never draws them
		/// half done.
		/// </summary>
		public Object PaintLock
		{
			get
			{
				return mLock_O;
			}
		}

		/// <summary>
		/// The index takes effect at the next paint, where SetCrtSubBitmap is called with it.
		/// Returns false and changes nothing when the zone id is not below the zone count or the
		/// index is not below the bitmap's sub-bitmap count.
		/// </summary>
		public Boolean SetSubBitmapIndex(Int32 _ZoneId_i, Boolean _Invalidate_B, Int32 _SubBitmapIndex_i)
		{
			Boolean B_B = false;

			if (_ZoneId_i < mNbZone_i)
			{
				if (_SubBitmapIndex_i < mpPanelZone_X[_ZoneId_i].Zone_X.MidevelBitmap_O.mNbSubBitmap_i)
				{
					lock (mLock_O)
					{
						mpPanelZone_X[_ZoneId_i].Zone_X.SubBitmapIndex_i = _SubBitmapIndex_i;

						if (_Invalidate_B)
						{
							InvalidateZone(_ZoneId_i);
						}
					}

					B_B = true;
				}
			}

			return B_B;
		}

		/// <summary>
		/// Draws into the zone's own bitmap, not onto the screen; the text appears once the zone is
		/// repainted, which _Invalidate_B requests at once.
		/// </summary>
		public Boolean DrawString(Int32 _ZoneId_i, Boolean _Invalidate_B, MidevelMonoSpacedFont _Font_O, Int32 _x_i, Int32 _y_i, String _pText_c)
		{
			Boolean B_B = false;

			if (_ZoneId_i < mNbZone_i)
			{
				lock (mLock_O)
				{
					mpPanelZone_X[_ZoneId_i].Zone_X.MidevelBitmap_O.DrawString(_Font_O, _x_i, _y_i, _pText_c);
					B_B = true;

					if (_Invalidate_B)
					{
						InvalidateZone(_ZoneId_i);
					}
				}
			}

			return B_B;
		}

		public Boolean DrawRect(Int32 _ZoneId_i, Boolean _Invalidate_B, Int32 _x_i, Int32 _y_i, Int32 _Width_i, Int32 _Height_i, Color _PenColor_O, Int32 _PenWidth_i, Color _FillColor_O)
		{
			Boolean B_B = false;

			if (_ZoneId_i < mNbZone_i)
			{
				lock (mLock_O)
				{
					mpPanelZone_X[_ZoneId_i].Zone_X.MidevelBitmap_O.DrawRect(_x_i, _y_i, _Width_i, _Height_i, _PenColor_O, _PenWidth_i, _FillColor_O);
					B_B = true;

					if (_Invalidate_B)
					{
						InvalidateZone(_ZoneId_i);
					}
				}
			}

			return B_B;
		}

		public void RefreshPanel(Graphics _Graphic_O)
		{
			lock (mLock_O)
			{
				for (Int32 i = 0; i < mNbZone_i; i++)
				{
					// Each zone's stored sub-bitmap is selected just before it is shown at the
					// zone's top-left corner.
					mpPanelZone_X[i].Zone_X.MidevelBitmap_O.SetCrtSubBitmap(mpPanelZone_X[i].Zone_X.SubBitmapIndex_i);
					mpPanelZone_X[i].Zone_X.MidevelBitmap_O.Show(_Graphic_O, mpPanelZone_X[i].r_X.Left, mpPanelZone_X[i].r_X.Top);
				}
			}
		}

		public void RefreshPanelZone(Graphics _Graphic_O, Int32 _Zone_i)
		{
			if (_Zone_i < mNbZone_i)
			{
				lock (mLock_O)
				{
					mpPanelZone_X[_Zone_i].Zone_X.MidevelBitmap_O.SetCrtSubBitmap(mpPanelZone_X[_Zone_i].Zone_X.SubBitmapIndex_i);
					mpPanelZone_X[_Zone_i].Zone_X.MidevelBitmap_O.Show(_Graphic_O, mpPanelZone_X[_Zone_i].r_X.Left, mpPanelZone_X[_Zone_i].r_X.Top);
				}
			}
		}

		public void InvalidateZone(Int32 _Zone_i)
		{
			lock (mLock_O)
			{
				if (_Zone_i < mNbZone_i)
				{
					// Invalidating exactly r_X lets the Paint handler recognise the clip rectangle
					// as this zone and repaint only it.
					Invalidate(mpPanelZone_X[_Zone_i].r_X);
				}
			}
		}

		public Boolean GetZoneSize(Int32 _ZoneId_i, ref Size _pSize_X)
		{
			Boolean B_B = false;

			// Reset first, so an out-of-range zone id yields a 0 x 0 size.
			_pSize_X = new Size(0, 0);

			if (_ZoneId_i < mNbZone_i)
			{
				_pSize_X.Height = mpPanelZone_X[_ZoneId_i].r_X.Height;
				_pSize_X.Width = mpPanelZone_X[_ZoneId_i].r_X.Width;
				B_B = true;
			}

			return B_B;
		}

		/// <summary>
		/// Scans the background row by row, left to right, testing every pixel against every zone's
		/// marker color as an exact ARGB match. The first match sets the zone's corner, the second
		/// sets width and height as the distance to it. Returns how many zones got a second marker.
		/// Example: markers at (10,5) and (50,30) give X=10, Y=5, Width=40, Height=25.
		/// </summary>
		unsafe private Int32 LookForZone()
		{
			Int32 NbZone_i = 0;

			UInt32* pData_UI;
			pData_UI = (UInt32*)(void*)mBackgroundBmp_O.LockBitmapData32();

			if(pData_UI != null)
			{
				for (Int32 y = 0; y < mBackgroundBmp_O.mBitmapData_O.Height; y++)
				{
					for (Int32 x = 0; x < mBackgroundBmp_O.mBitmapData_O.Width; x++)
					{
						for (Int32 Zone_i = 0; Zone_i < mNbZone_i; Zone_i++)
						{
							if ((Int32)pData_UI[x] == mpPanelZone_X[Zone_i].Zone_X.UpperLeftBottomRightColor_O.ToArgb())
							{
								switch (mpPanelZone_X[Zone_i].NbPoint_i)
								{
									case 0:
										{
											mpPanelZone_X[Zone_i].r_X.X = x;
											mpPanelZone_X[Zone_i].r_X.Y = y;
											break;
										}

									case 1:
										{
											// In row-major order the second marker is never above
											// the first, but it can lie to the left, so the corner
											// moves and the width stays positive.
											if (x >= mpPanelZone_X[Zone_i].r_X.X)
											{
												mpPanelZone_X[Zone_i].r_X.Width = x - mpPanelZone_X[Zone_i].r_X.X;
											}
											else
											{
												mpPanelZone_X[Zone_i].r_X.Width = mpPanelZone_X[Zone_i].r_X.X - x;
												mpPanelZone_X[Zone_i].r_X.X = x;
											}

											if (y >= mpPanelZone_X[Zone_i].r_X.Y)
											{
												mpPanelZone_X[Zone_i].r_X.Height = y - mpPanelZone_X[Zone_i].r_X.Y;
											}
											else
											{
												mpPanelZone_X[Zone_i].r_X.Height = mpPanelZone_X[Zone_i].r_X.Y - y;
												mpPanelZone_X[Zone_i].r_X.Y = y;
											}

											NbZone_i++;
											break;
										}
								}

								// Counting goes on past two, but from the third marker r_X is no
								// longer changed.
								mpPanelZone_X[Zone_i].NbPoint_i++;
							}
						}
					}

					// Stride is in bytes and may include padding; shifting by 2 turns it into
					// 32-bit pixels to reach the next row.
					pData_UI += mBackgroundBmp_O.mBitmapData_O.Stride >> 2;
				}

				mBackgroundBmp_O.UnlockBitmapData32();
			}

			return NbZone_i;
		}

		/// <summary>
		/// Returns the lowest-index enabled zone holding the point, or -1. Bounds are inclusive on
		/// every side, so X=10, Width=40 hits columns 10 through 50.
		/// </summary>
		private Int32 CheckIfClick(Int32 _x_i, Int32 _y_i)
		{
			Int32 RetZoneId_i = -1;

			for (Int32 Zone_i = 0; Zone_i < mNbZone_i; Zone_i++)
			{
				if (mpPanelZone_X[Zone_i].Zone_X.Enabled_B)
				{
					if (_x_i >= mpPanelZone_X[Zone_i].r_X.Left && _x_i <= mpPanelZone_X[Zone_i].r_X.Right && _y_i >= mpPanelZone_X[Zone_i].r_X.Top && _y_i <= mpPanelZone_X[Zone_i].r_X.Bottom)
					{
						RetZoneId_i = Zone_i;
						break;
					}
				}
			}

			return RetZoneId_i;
		}

		/// <summary>
		/// When the clip rectangle equals one zone's rectangle, as InvalidateZone produces, only
		/// the background under it and that zone are redrawn; any other non-empty clip triggers a
		/// full redraw.
		/// </summary>
		private void MidevelBitmapPanel_Paint(object _Sender_O, PaintEventArgs _e_O)
		{
			Boolean B_B = true;

			lock (mLock_O)
			{
				if (_e_O.ClipRectangle.Width != 0)
				{
					if (_e_O.ClipRectangle.Height != 0)
					{
						for (Int32 Zone_i = 0; Zone_i < mNbZone_i; Zone_i++)
						{
							if (mpPanelZone_X[Zone_i].r_X == _e_O.ClipRectangle)
							{
								_e_O.Graphics.DrawImage(mBackgroundBmp_O.mBitmap_O, _e_O.ClipRectangle, _e_O.ClipRectangle, GraphicsUnit.Pixel);
								RefreshPanelZone(_e_O.Graphics, Zone_i);
								B_B = false;
								break;
							}
						}

						if (B_B)
						{
							// Full redraw: the form takes the background's size, pixels of
							// mTransparentColor_O are keyed out of the background, and every zone
							// is drawn on top.
							System.Drawing.Imaging.ImageAttributes ImageAttributes_O = new System.Drawing.Imaging.ImageAttributes();
							GraphicsUnit GraphicsUnit_X = GraphicsUnit.Pixel;

							Width = mBackgroundBmp_O.mWidth_i;
							Height = mBackgroundBmp_O.mHeight_i;

							ImageAttributes_O.SetColorKey(mTransparentColor_O, mTransparentColor_O);

							_e_O.Graphics.FillRectangle(System.Drawing.Brushes.Transparent, DisplayRectangle);
							_e_O.Graphics.DrawImage(mBackgroundBmp_O.mBitmap_O, Rectangle.Truncate(mBackgroundBmp_O.mBitmap_O.GetBounds(ref GraphicsUnit_X)), 0, 0, mBackgroundBmp_O.mWidth_i, mBackgroundBmp_O.mHeight_i, GraphicsUnit.Pixel, ImageAttributes_O);
							RefreshPanel(_e_O.Graphics);
						}
					}
				}
			}
		}

		/// <summary>
		/// Inside an enabled zone, coordinates become relative to the zone's top-left and a true
		/// return from the handler repaints the zone. Outside any zone, ZoneId is -1, coordinates
		/// stay in panel space and the return is ignored.
		/// </summary>
		private void MidevelBitmapPanel_MouseDown(object _Sender_O, MouseEventArgs _e_O)
		{
			if (PanelMouseDownEventHandler != null)
			{
				Int32 ZoneId_i = CheckIfClick(_e_O.X, _e_O.Y);

				if (ZoneId_i >= 0)
				{
					if (PanelMouseDownEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X - mpPanelZone_X[ZoneId_i].r_X.Left, _e_O.Y - mpPanelZone_X[ZoneId_i].r_X.Top, 0)) == true)
					{
						InvalidateZone(ZoneId_i);
					}
				}
				else
				{
					PanelMouseDownEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X, _e_O.Y, 0));
				}
			}
		}

		/// <summary>
		/// Same dispatch as MouseDown.
		/// </summary>
		private void MidevelBitmapPanel_MouseClick(object _Sender_O, MouseEventArgs _e_O)
		{
			if (PanelMouseClickEventHandler != null)
			{
				Int32 ZoneId_i = CheckIfClick(_e_O.X, _e_O.Y);

				if (ZoneId_i >= 0)
				{
					if (PanelMouseClickEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X - mpPanelZone_X[ZoneId_i].r_X.Left, _e_O.Y - mpPanelZone_X[ZoneId_i].r_X.Top, 0)) == true)
					{
						InvalidateZone(ZoneId_i);
					}
				}
				else
				{
					PanelMouseClickEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X, _e_O.Y, 0));
				}
			}
		}

		/// <summary>
		/// Same dispatch as MouseDown.
		/// </summary>
		private void MidevelBitmapPanel_MouseUp(object _Sender_O, MouseEventArgs _e_O)
		{
			if (PanelMouseUpEventHandler != null)
			{
				Int32 ZoneId_i = CheckIfClick(_e_O.X, _e_O.Y);

				if (ZoneId_i >= 0)
				{
					if (PanelMouseUpEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X - mpPanelZone_X[ZoneId_i].r_X.Left, _e_O.Y - mpPanelZone_X[ZoneId_i].r_X.Top, 0)) == true)
					{
						InvalidateZone(ZoneId_i);
					}
				}
				else
				{
					PanelMouseUpEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X, _e_O.Y, 0));
				}
			}
		}

		/// <summary>
		/// Same dispatch as MouseDown, on every move.
		/// </summary>
		private void MidevelBitmapPanel_MouseMove(object _Sender_O, MouseEventArgs _e_O)
		{
			if (PanelMouseMoveEventHandler != null)
			{
				Int32 ZoneId_i = CheckIfClick(_e_O.X, _e_O.Y);

				if (ZoneId_i >= 0)
				{
					if (PanelMouseMoveEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X - mpPanelZone_X[ZoneId_i].r_X.Left, _e_O.Y - mpPanelZone_X[ZoneId_i].r_X.Top, 0)) == true)
					{
						InvalidateZone(ZoneId_i);
					}
				}
				else
				{
					PanelMouseMoveEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X, _e_O.Y, 0));
				}
			}
		}

		/// <summary>
		/// Same dispatch, passing the wheel Delta as Arg instead of 0.
		/// </summary>
		private void MidevelBitmapPanel_MouseWheel(object _Sender_O, MouseEventArgs _e_O)
		{
			if (PanelMouseWheelEventHandler != null)
			{
				Int32 ZoneId_i = CheckIfClick(_e_O.X, _e_O.Y);

				if (ZoneId_i >= 0)
				{
					if (PanelMouseWheelEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X - mpPanelZone_X[ZoneId_i].r_X.Left, _e_O.Y - mpPanelZone_X[ZoneId_i].r_X.Top, _e_O.Delta)) == true)
					{
						InvalidateZone(ZoneId_i);
					}
				}
				else
				{
					PanelMouseWheelEventHandler.Invoke(this, new PanelMouseEventArgs(ZoneId_i, _e_O.X, _e_O.Y, _e_O.Delta));
				}
			}
		}

		protected override void Dispose(Boolean _Disposing_B)
		{
			if (_Disposing_B && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(_Disposing_B);
		}

		private void InitializeComponent()
		{
			SuspendLayout();

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(284, 264);
			DoubleBuffered = true;
			Name = "MidevelBitmapPanel";
			MouseWheel += new MouseEventHandler(MidevelBitmapPanel_MouseWheel);
			MouseUp += new MouseEventHandler(MidevelBitmapPanel_MouseUp);
			Paint += new PaintEventHandler(MidevelBitmapPanel_Paint);
			MouseClick += new MouseEventHandler(MidevelBitmapPanel_MouseClick);
			MouseDown += new MouseEventHandler(MidevelBitmapPanel_MouseDown);
			MouseMove += new MouseEventHandler(MidevelBitmapPanel_MouseMove);

			ResumeLayout(false);
		}
	}
}
