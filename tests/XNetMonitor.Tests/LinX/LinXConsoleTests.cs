/*
 * Drives the console program end to end through tmux. It starts the program under mono in a
 * detached 80x25 session, polls the captured pane until the expected text appears, types keys one
 * at a time, and checks that the typed line is echoed back and that F11 ends the session. Tmux is
 * the only way the file reaches the tmux binary, and WaitScreen and Type are built on it. The test
 * kills the tmux server before and after the run, so a session named linx left over from an
 * earlier run cannot interfere.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace XNetMonitor.Tests.LinX
{
    /// <summary>
    /// Runs LinXConsole.exe in a tmux terminal against the XT stand-in that tests/run starts on 127.0.0.1:50000.
    /// </summary>
    public class LinXConsoleTests
    {
        static string Tmux(string _Args_s)
        {
            // The -L linxtest socket keeps these sessions on their own tmux server, apart from the
            // default one.
            var Psi_X = new ProcessStartInfo("tmux", "-L linxtest " + _Args_s) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var Process_O = Process.Start(Psi_X))
            {
                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full pipe.
                string Out_s = Process_O.StandardOutput.ReadToEnd();
                Process_O.WaitForExit();
                // Null on a nonzero exit is the failure signal that the session checks below
                // depend on.
                return Process_O.ExitCode == 0 ? Out_s : null;
            }
        }

        static string WaitScreen(string _Text_s)
        {
            string Screen_s = "";
            // Polls at most 100 times, 100 ms apart, so about 10 s. It stops early once the text
            // shows or a capture fails, and returns the last screen either way.
            for (int i = 0; (i < 100) && (Screen_s != null) && !Screen_s.Contains(_Text_s); i++)
            {
                Thread.Sleep(100);
                Screen_s = Tmux("capture-pane -p -t linx");
            }
            return Screen_s;
        }

        // One key per write, as typed: Mono's Console.KeyAvailable does not see the rest of a burst it has already read
        static void Type(params string[] _pKey_s)
        {
            foreach (string Key_s in _pKey_s)
            {
                Tmux("send-keys -t linx " + Key_s);
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void TypedKeysComeBackOnTheXtScreenAndF11Quits()
        {
            string Exe_s = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LinXConsole.exe");
            // The process id makes the word unique, so text echoed by an earlier run cannot
            // satisfy the check.
            string Word_s = "hello" + Process.GetCurrentProcess().Id;
            Tmux("kill-server");
            // The program's command line is quoted so tmux runs it as a single shell command. A
            // null result means the session was not created.
            Assert.NotNull(Tmux($"new-session -d -s linx -x 80 -y 25 \"mono {Exe_s} /x=127.0.0.1 /l=127.0.0.1 /r=250\""));
            try
            {
                Assert.Contains("XT server stand-in", WaitScreen("XT server stand-in"));
                Type("Enter");                                  // a fresh prompt line
                foreach (char Key_c in Word_s) Type(Key_c.ToString());
                Type("F1", "Enter");
                Assert.Contains("XT> " + Word_s + "<F1>", WaitScreen("XT> " + Word_s + "<F1>"));
                Tmux("send-keys -t linx F11");
                // Waits up to 5 s for the session to end. has-session exits nonzero, and so yields
                // null, once no session named linx remains.
                for (int i = 0; (i < 50) && (Tmux("has-session -t linx") != null); i++) Thread.Sleep(100);
                Assert.Null(Tmux("has-session -t linx"));
            }
            finally
            {
                Tmux("kill-server");
            }
        }
    }
}
