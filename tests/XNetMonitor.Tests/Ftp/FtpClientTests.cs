using System;
using System.Collections;
using System.IO;
using CsMidevel.MidevelFtp;
using Xunit;
using ZenroLin;

namespace XNetMonitor.Tests.Ftp
{
    // FTP clients against the XT's FTP side (stubs/ftp/xt_ftp.py on 127.0.0.2:21, started by tests/run)
    public class FtpClientTests
    {
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "xnet-ftp-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void MidevelFtpClientWorksFilesAndFolders()
        {
            string local = TempDir(), file = Path.Combine(local, "a.kwd"), back = Path.Combine(local, "b.kwd");
            File.WriteAllText(file, "KWD 1\r\nKWD 2\n");   // sent and read back byte for byte
            string dir = "/kwd/m" + Guid.NewGuid().ToString("N").Substring(0, 8) + "/";
            MidevelFtpClient c = new MidevelFtpClient("127.0.0.2", "xnetmonitor", "PASSWORD_PLACEHOLDER");

            Assert.True(c.CreateDirectory(dir));
            Assert.True(c.Upload(file, dir + "a.kwd"));
            Assert.True(c.FtpFileExists(dir + "a.kwd"));
            Assert.Equal(13, c.GetFileSize(dir + "a.kwd"));
            Assert.True(c.Rename(dir + "a.kwd", dir + "b.kwd"));
            ArrayList lines = c.ListDirectory(dir);
            Assert.Single(lines);
            Assert.EndsWith(" b.kwd", (string)lines[0]);
            Assert.True(c.Download(dir + "b.kwd", back, false));
            Assert.Equal("KWD 1\r\nKWD 2\n", File.ReadAllText(back));
            Assert.True(c.DeleteFile(dir + "b.kwd"));
            Assert.False(c.FtpFileExists(dir + "b.kwd"));
            Assert.True(c.DeleteDirectory(dir));

            // A missing file, a missing folder and a wrong password give false
            Assert.False(c.DeleteFile(dir + "b.kwd"));
            Assert.False(c.DeleteDirectory(dir));
            Assert.False(new MidevelFtpClient("127.0.0.2", "xnetmonitor", "wrong").Download("/C/INFO.INI", Path.Combine(local, "i"), true));
            Directory.Delete(local, true);
        }

        [Fact]
        public void CftpWorksFilesAndFolders()
        {
            string local = TempDir(), file = Path.Combine(local, "v.zip"), error = "";
            File.WriteAllBytes(file, new byte[] { 0x50, 0x4b, 0x0d, 0x0a, 0x00, 0xff });
            string url = "ftp://xnetmonitor:PASSWORD_PLACEHOLDER@127.0.0.2//C/VERSIONS/c" + Guid.NewGuid().ToString("N").Substring(0, 8) + "/";
            ArrayList lines = null;

            Assert.True(CFTP.MakeDir(url, ref error), error);
            Assert.True(CFTP.Upload(file, url + "v.zip", ref error), error);
            Assert.True(CFTP.List(url, ref lines, ref error), error);
            Assert.Single(lines);
            Assert.Matches(@"^\d\d-\d\d-\d\d +\d\d:\d\d[AP]M +6 v\.zip$", (string)lines[0]);
            string into = TempDir();
            Assert.True(CFTP.Download(url + "v.zip", into, ref error), error);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(into, "v.zip")));
            Assert.True(CFTP.Delete(url + "v.zip", ref error, true), error);
            Assert.True(CFTP.Delete(url, ref error, false), error);

            // Gone now: the error text comes back with false
            Assert.False(CFTP.Download(url + "v.zip", into, ref error));
            Assert.Contains("550", error);
            Assert.False(CFTP.List(url, ref lines, ref error));
            Directory.Delete(local, true);
            Directory.Delete(into, true);
        }
    }
}
