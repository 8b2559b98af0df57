/*
 * Builds a panel from PNGs generated in a temporary folder and checks zone detection, frame
 * selection, drawing and mouse mapping. The background holds pairs of marker pixels in three
 * colours, and each zone is given by one of those colours. The test reads the zone sizes back from
 * the marker positions, selects the second frame of a two-frame strip, renders the panel and
 * checks the pixels. It then raises mouse events through a subclass and checks the zone-relative
 * coordinates that the handlers receive. The folder is deleted in finally whatever the outcome.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CsMidevel.MidevelBitmap;
using MidevelBitmapPanel;
using Xunit;
using Panel = MidevelBitmapPanel.MidevelBitmapPanel;

namespace XNetMonitor.Tests.MidevelBitmapPanelTests
{
    public class MidevelBitmapPanelTests
    {
        // The panel as 007 uses it: a derived form; here it only raises the mouse events.
        class TestPanel : Panel
        {
            public TestPanel(String _pFn_c, ref BOFBITMAPPANELZONE[] _pZone_X) : base(_pFn_c, Color.Black, _pZone_X.Length, ref _pZone_X) { }
            /// <summary>
            /// OnMouseDown and OnMouseWheel are protected, so the subclass exposes them to let the
            /// test feed events directly.
            /// </summary>
            public void Down(Int32 x, Int32 y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Wheel(Int32 x, Int32 y, Int32 d) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, x, y, d)); }
        }

        static String SavePng(String _pDir_c, String _pName_c, Int32 w, Int32 h, Action<Bitmap> _Draw_O)
        {
            String Fn_c = Path.Combine(_pDir_c, _pName_c);
            using (var Bmp_O = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                // The background is cleared to grey 90,90,90 first, so any undrawn pixel has a
                // known colour, which the empty-zone check relies on.
                using (var g = Graphics.FromImage(Bmp_O)) g.Clear(Color.FromArgb(255, 90, 90, 90));
                _Draw_O(Bmp_O);
                Bmp_O.Save(Fn_c, ImageFormat.Png);
            }
            return Fn_c;
        }

        [Fact]
        public void PanelFindsZonesShowsFramesAndMapsTheMouse()
        {
            String Dir_c = Path.Combine(Path.GetTempPath(), "XNetPanel" + Guid.NewGuid());
            Directory.CreateDirectory(Dir_c);
            Color Key_O = Color.FromArgb(255, 255, 20, 255), Light_O = Color.FromArgb(255, 255, 10, 255), Off_O = Color.FromArgb(255, 255, 60, 255);
            // Each colour is placed at two corners of its zone. For Key these are (5,5) and
            // (25,20), giving a 20x15 zone that matches one frame of Key.png.
            String Bg_c = SavePng(Dir_c, "Bg.png", 80, 50, b => { b.SetPixel(5, 5, Key_O); b.SetPixel(25, 20, Key_O); b.SetPixel(50, 10, Light_O); b.SetPixel(40, 40, Light_O); b.SetPixel(60, 5, Off_O); b.SetPixel(70, 15, Off_O); });
            // two frames side by side: red then green
            String Key_c = SavePng(Dir_c, "Key.png", 40, 15, b => { using (var g = Graphics.FromImage(b)) { g.FillRectangle(Brushes.Red, 0, 0, 20, 15); g.FillRectangle(Brushes.Lime, 20, 0, 20, 15); } });
            // Zone 1 has an empty file name. Zone 2 is disabled and points at a file that is never
            // created.
            var Zone_X = new Panel.BOFBITMAPPANELZONE[]
            {
                new Panel.BOFBITMAPPANELZONE(0, true, Key_O, new MidevelBitmap(Key_c, 2), 0),
                new Panel.BOFBITMAPPANELZONE(1, true, Light_O, new MidevelBitmap("", 1), 0),
                new Panel.BOFBITMAPPANELZONE(2, false, Off_O, new MidevelBitmap(Path.Combine(Dir_c, "None.png"), 1), 0),
            };
            try
            {
                using (var Panel_O = new TestPanel(Bg_c, ref Zone_X))
                {
                    Size Size_X = new Size();
                    // 25-5 = 20 wide and 20-5 = 15 high.
                    Assert.True(Panel_O.GetZoneSize(0, ref Size_X)); Assert.Equal(new Size(20, 15), Size_X);
                    // The markers at (50,10) and (40,40) give |40-50| = 10 wide and 40-10 = 30
                    // high.
                    Assert.True(Panel_O.GetZoneSize(1, ref Size_X)); Assert.Equal(new Size(10, 30), Size_X);   // second marker left of the first
                    Assert.False(Panel_O.GetZoneSize(3, ref Size_X));

                    Assert.True(Panel_O.SetSubBitmapIndex(0, false, 1));
                    // The strip has two frames, so index 2 is out of range and is rejected.
                    Assert.False(Panel_O.SetSubBitmapIndex(0, false, 2));
                    using (var Shot_O = new Bitmap(80, 50))
                    {
                        Panel_O.DrawToBitmap(Shot_O, new Rectangle(0, 0, 80, 50));
                        Assert.Equal(new Size(80, 50), Panel_O.Size);                              // sized to its background
                        // (10,10) lies inside zone 0, which spans x 5..25 and y 5..20. Lime is the
                        // right half of the strip, which is frame 1.
                        Assert.Equal(Color.Lime.ToArgb(), Shot_O.GetPixel(10, 10).ToArgb());       // zone 0, frame 1
                        Assert.Equal(Color.FromArgb(255, 90, 90, 90).ToArgb(), Shot_O.GetPixel(45, 25).ToArgb());   // empty zone shows the background
                    }

                    PanelMouseEventArgs Got_O = null;
                    Panel_O.PanelMouseDownEventHandler += (s, e) => { Got_O = e; return false; };
                    Panel_O.PanelMouseWheelEventHandler += (s, e) => { Got_O = e; return true; };
                    Panel_O.Down(12, 9);
                    // (12,9) minus zone 0's corner (5,5) gives (7,4). Arg is 0 for a click.
                    Assert.Equal(new[] { 0, 7, 4, 0 }, new[] { Got_O.ZoneId, Got_O.X, Got_O.Y, Got_O.Arg });
                    Panel_O.Wheel(42, 39, -120);
                    // (42,39) minus zone 1's top-left corner (40,10) gives (2,29). Arg carries the
                    // wheel delta.
                    Assert.Equal(new[] { 1, 2, 29, -120 }, new[] { Got_O.ZoneId, Got_O.X, Got_O.Y, Got_O.Arg });
                    Panel_O.Down(65, 10);                                                            // disabled zone: window coordinates
                    // (65,10) falls in the disabled zone 2, so ZoneId is -1 and the coordinates
                    // pass through unchanged.
                    Assert.Equal(new[] { -1, 65, 10, 0 }, new[] { Got_O.ZoneId, Got_O.X, Got_O.Y, Got_O.Arg });
                }
            }
            finally { Directory.Delete(Dir_c, true); }
        }
    }
}
