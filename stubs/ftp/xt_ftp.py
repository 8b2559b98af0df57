# Stand-in for an XT server's FTP side: Debian's pyftpdlib with the accounts XNet Monitor uses, the server's folders, MS-DOS style LIST.
# Usage: python3 xt_ftp.py DATA_DIR ADDR [ADDR ...]   (one root folder DATA_DIR/ADDR per address, port 21)
import os
import sys
import time
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.ioloop import IOLoop
from pyftpdlib.servers import FTPServer

# user, password as the code sends them (installer, keyword files, log extraction)
ACCOUNTS = (('xnetmonitor', 'PASSWORD_PLACEHOLDER'), ('torbetorData', 'PASSWORD_PLACEHOLDER'), ('USERNAME', 'PASSWORD'))
FOLDERS = ('C/VERSIONS', 'C/LSMCE/DATA/KWD', 'C/LSMCE/DATA/LOG', 'mnt/SYS/Packages', 'kwd')
FILES = {'C/INFO.INI': '[System]\r\nExtendedMemory = 131072\r\n',
         'C/LSMCE/DATA/SETUP.INI': '[Setup]\r\nChannels = 4\r\n',
         'C/LSMCE/DATA/LOG/MULTICAM.LOG': '12:30:00 Multicam started\r\n12:31:10 Channel 1 recording\r\n'}


class DosFS(AbstractedFS):
    """LIST in the MS-DOS form: date, time, <DIR> or size, name."""

    def format_list(self, basedir, listing, ignore_err=True):
        for name in listing:
            try:
                st = self.stat(os.path.join(basedir, name))
            except OSError:
                if ignore_err:
                    continue
                raise
            when = time.strftime('%m-%d-%y  %I:%M%p', time.localtime(st.st_mtime))
            size = '<DIR>         ' if self.isdir(os.path.join(basedir, name)) else '%14d' % st.st_size
            yield ('%s %s %s\r\n' % (when, size, name)).encode('utf8', self.cmd_channel.unicode_errors)


class XtHandler(FTPHandler):
    abstracted_fs = DosFS

    def ftp_SIZE(self, path):
        """SIZE also in ASCII mode (the byte size), as FtpWebRequest sends no TYPE before it."""
        mode, self._current_type = self._current_type, 'i'
        try:
            return FTPHandler.ftp_SIZE(self, path)
        finally:
            self._current_type = mode


def server(data, addr):
    root = os.path.join(data, addr)
    for folder in FOLDERS:
        os.makedirs(os.path.join(root, folder), exist_ok=True)
    for name, text in FILES.items():
        if not os.path.exists(os.path.join(root, name)):
            with open(os.path.join(root, name), 'w', newline='') as f:
                f.write(text)
    auth = DummyAuthorizer()
    for user, password in ACCOUNTS:
        auth.add_user(user, password, root, perm='elradfmwMT')
    handler = type('Handler', (XtHandler,), {'authorizer': auth})
    return FTPServer((addr, 21), handler)


if __name__ == '__main__':
    for a in sys.argv[2:]:
        server(os.path.abspath(sys.argv[1]), a)
    print('xt_ftp: serving %s from %s on port 21' % (' '.join(sys.argv[2:]), sys.argv[1]), flush=True)
    IOLoop.instance().loop()
