using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LinxDevice;
using Xunit;

namespace XNetMonitor.Tests.LinX
{
    /// <summary>
    /// Runs the device window (FrmDevice, as LinXDevice.exe starts it) against the XT stand-in that tests/run
    /// starts on 127.0.0.1 (remote panels on 50100) and works it with the X mouse and keyboard (xdotool).
    /// </summary>
    public class LinXDeviceTests
    {
        // The LCD text the decoder put into the form's protocol state
        static string Lcd(FrmDevice _Form_O)
        {
            object State_O = typeof(FrmDevice).GetField("mRemoteProtocolState_X", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_Form_O);
            return Encoding.ASCII.GetString((byte[])State_O.GetType().GetField("pDisplayLine_U8").GetValue(State_O));
        }

        static bool WaitFor(Func<bool> _Done_O)
        {
            for (int i = 0; (i < 100) && !_Done_O(); i++) Thread.Sleep(100);
            return _Done_O();
        }

        // Centre of the zone between the two marker pixels of colour (255, _R_i, 255) in the panel background
        static Point ZoneCentre(string _pPng_c, int _R_i)
        {
            using (var Bmp_O = new Bitmap(_pPng_c))
            {
                BitmapData Data_O = Bmp_O.LockBits(new Rectangle(0, 0, Bmp_O.Width, Bmp_O.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] pPixel_i = new int[Bmp_O.Width * Bmp_O.Height];
                Marshal.Copy(Data_O.Scan0, pPixel_i, 0, pPixel_i.Length);
                Bmp_O.UnlockBits(Data_O);
                int Argb_i = Color.FromArgb(255, 255, _R_i, 255).ToArgb(), First_i = Array.IndexOf(pPixel_i, Argb_i), Last_i = Array.LastIndexOf(pPixel_i, Argb_i);
                return new Point((First_i % Bmp_O.Width + Last_i % Bmp_O.Width) / 2, (First_i / Bmp_O.Width + Last_i / Bmp_O.Width) / 2);
            }
        }

        static void XdoTool(string _Args_s)
        {
            using (var Process_O = Process.Start(new ProcessStartInfo("xdotool", _Args_s) { UseShellExecute = false }))
            {
                Process_O.WaitForExit();
            }
        }

        [Fact]
        public void KeyClickedOnThePanelComesBackOnTheLcdAndEscCloses()
        {
            string Dir_s = Directory.GetCurrentDirectory();
            FrmDevice Form_O = null;
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);      // Res/ next to the exe, as Program.Main does
            // Mono's WindowsFormsSynchronizationContext posts through one control, made by the first thread that uses it:
            // made on this thread, not on the window's, which ends with the test
            _ = WindowsFormsSynchronizationContext.AutoInstall;
            var Ui_O = new Thread(() =>
            {
                Form_O = new FrmDevice(new[] { "/x=127.0.0.1", "/l=127.0.0.1", "/r=250", "/p=0" });
                Application.Run(Form_O);
            });
            Ui_O.SetApartmentState(ApartmentState.STA);
            Ui_O.Start();
            try
            {
                Assert.True(WaitFor(() => (Form_O != null) && Form_O.IsHandleCreated && Lcd(Form_O).Contains("XT stand-in  remote port 0")), "the XT's LCD text");
                Point Key_X = ZoneCentre("Res/Remote.Png", 23);                             // marker of zone F2 (key 17)
                Key_X = (Point)Form_O.Invoke(new Func<Point>(() => Form_O.PointToScreen(Key_X)));
                XdoTool($"mousemove {Key_X.X} {Key_X.Y} click 1");
                Assert.True(WaitFor(() => Lcd(Form_O).Contains("KEY   F2 (17)")), Lcd(Form_O));
                // F11 asks for the whole screen again: the first LCD line, wiped here and not changed since, comes back
                object State_O = typeof(FrmDevice).GetField("mRemoteProtocolState_X", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form_O);
                Array.Clear((byte[])State_O.GetType().GetField("pDisplayLine_U8").GetValue(State_O), 0, 40);
                XdoTool("key F11");
                Assert.True(WaitFor(() => Lcd(Form_O).Contains("XT stand-in  remote port 0")), Lcd(Form_O));
                XdoTool("key Escape");
                Assert.True(Ui_O.Join(10000), "Esc closes the window");
            }
            finally
            {
                if (Ui_O.IsAlive) Form_O.BeginInvoke(new Action(Form_O.Close));
                Directory.SetCurrentDirectory(Dir_s);
            }
        }
    }
}
