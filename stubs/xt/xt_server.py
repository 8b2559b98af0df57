# Stand-in for the XT server: LinX command link on TCP 50000 serving an 80x25 text console (CP437 chars, Win32 attributes) with a line editor.
"""
Start:  /usr/bin/python3 stubs/xt/xt_server.py [bind-address]      (default 127.0.0.1; stop with Ctrl-C / kill)

Frames on TCP 50000 (the framing of stubs/LinXApi/linxapi.h), little-endian u32:
    {cmd, nbArg, size} nbArg x u32 args, size payload bytes
  CONSOLEDATA (1): payload = typed keys, u16 each (low byte first; flags SHIFT 0x4000, CTRL 0x2000, ALT 0x1000).
                   The keys are applied to the screen, then the answer is CONSOLEDATA with 4000 bytes:
                   80x25 cells of {CP437 char, Win32 attribute}, row-major.
  KEEPALIVE (0x100): ignored.   Any other command goes to COMMANDS[cmd](link, args, payload) if present.

Extension (remote panel): if a module xt_panel.py sits next to this file, it is imported and
xt_panel.start(bind_address, sys.modules[__name__]) is called before serving. It may add handlers to
COMMANDS (e.g. LINX_CMD_OPENDSPPORT = 2), reuse read_frame()/Link.send_frame(), and run its own
listeners in threads (e.g. the DSP port 50100). The one start command above then starts both.
"""
import socket
import socketserver
import struct
import sys
import threading

CMD_CONSOLEDATA = 0x01
CMD_KEEPALIVE = 0x100
MAXARG, MAXPAYLOAD = 10, 8192
WIDTH, HEIGHT = 80, 25
SHIFT, CTRL, ALT = 0x4000, 0x2000, 0x1000
PROMPT = "XT> "
KEY_NAMES = {0x09: "TAB", 0x1B: "ESC", 268: "DEL", 269: "UP", 270: "DOWN", 271: "LEFT", 272: "RIGHT",
             273: "HOME", 274: "PGUP", 275: "END", 276: "PGDN", 279: "INS"}
KEY_NAMES.update({0x100 + i: "F%d" % (i + 1) for i in range(10)})


def read_exact(sock, size):
    data = b""
    while len(data) < size:
        chunk = sock.recv(size - len(data))
        if not chunk:
            raise ConnectionError("peer closed")
        data += chunk
    return data


def read_frame(sock):
    """One frame: (cmd, [args], payload); ConnectionError when the peer closes."""
    cmd, nb_arg, size = struct.unpack("<III", read_exact(sock, 12))
    if nb_arg > MAXARG or size > MAXPAYLOAD:
        raise ConnectionError("bad frame")
    args = list(struct.unpack("<%dI" % nb_arg, read_exact(sock, 4 * nb_arg)))
    return cmd, args, read_exact(sock, size)


class Link:
    """One accepted connection; send_frame is safe from several threads."""
    def __init__(self, sock):
        self.sock = sock
        self.lock = threading.Lock()

    def send_frame(self, cmd, args=(), payload=b""):
        with self.lock:
            self.sock.sendall(struct.pack("<III%dI" % len(args), cmd, len(args), len(payload), *args) + payload)


class Screen:
    """80x25 cells of (CP437 byte, attribute); rows 1..23 hold the line editor."""
    TOP, BOTTOM = 1, HEIGHT - 2

    def __init__(self, title):
        self.lock = threading.Lock()
        self.cells = bytearray(b"\x20\x07" * (WIDTH * HEIGHT))
        self.keys = 0
        self.links = 0
        self.put(0, 0, (" XT server stand-in \u2502 console " + title).ljust(WIDTH), 0x1F)
        self.row, self.col = self.TOP, 0
        self.prompt()

    def put(self, row, col, text, attr):
        for i, byte in enumerate(text.encode("cp437", "replace")[:WIDTH - col]):
            self.cells[2 * (row * WIDTH + col + i)] = byte
            self.cells[2 * (row * WIDTH + col + i) + 1] = attr

    def newline(self):
        self.row, self.col = self.row + 1, 0
        if self.row > self.BOTTOM:
            self.row = self.BOTTOM
            start, end = 2 * WIDTH * self.TOP, 2 * WIDTH * (self.BOTTOM + 1)
            self.cells[start:end - 2 * WIDTH] = self.cells[start + 2 * WIDTH:end]
            self.put(self.BOTTOM, 0, " " * WIDTH, 0x07)

    def prompt(self):
        self.put(self.row, 0, PROMPT, 0x0A)
        self.col = len(PROMPT)

    def write(self, text, attr):
        for ch in text:
            if self.col >= WIDTH:
                self.newline()
            self.put(self.row, self.col, ch, attr)
            self.col += 1

    def key(self, code):
        self.keys += 1
        base, mods = code & 0x0FFF, code & (CTRL | ALT)
        if not mods and 0x20 <= base <= 0x7E:
            self.write(chr(base), 0x0F)
        elif not mods and base == 0x0D:
            self.newline()
            self.prompt()
        elif not mods and base == 0x08:
            if self.col > len(PROMPT):
                self.col -= 1
                self.put(self.row, self.col, " ", 0x07)
        else:
            name = KEY_NAMES.get(base, chr(base) if 0x20 <= base <= 0x7E else "0x%03X" % base)
            prefix = ("CTRL-" if code & CTRL else "") + ("ALT-" if code & ALT else "") + ("SHIFT-" if code & SHIFT else "")
            self.write("<%s%s>" % (prefix, name), 0x0B)

    def console_data(self, keys):
        """Apply the u16 keys, return the 4000-byte screen (cursor cell shown reversed)."""
        with self.lock:
            for (code,) in struct.iter_unpack("<H", keys[:len(keys) & ~1]):
                self.key(code)
            self.put(HEIGHT - 1, 0, (" Keys received %d \u2502 Console links %d" % (self.keys, self.links)).ljust(WIDTH), 0x70)
            cells = bytearray(self.cells)
        cells[2 * (self.row * WIDTH + min(self.col, WIDTH - 1)) + 1] = 0x70
        return bytes(cells)


SCREEN = None
COMMANDS = {
    CMD_CONSOLEDATA: lambda link, args, payload: link.send_frame(CMD_CONSOLEDATA, (), SCREEN.console_data(payload)),
    CMD_KEEPALIVE: lambda link, args, payload: None,
}


class CommandHandler(socketserver.BaseRequestHandler):
    def handle(self):
        link = Link(self.request)
        with SCREEN.lock:
            SCREEN.links += 1
        try:
            while True:
                cmd, args, payload = read_frame(self.request)
                handler = COMMANDS.get(cmd)
                if handler:
                    handler(link, args, payload)
                else:
                    print("xt: command 0x%X ignored" % cmd, file=sys.stderr, flush=True)
        except (ConnectionError, OSError):
            pass
        finally:
            with SCREEN.lock:
                SCREEN.links -= 1


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    global SCREEN
    address = sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1"
    SCREEN = Screen("%s:50000" % address)
    try:
        import xt_panel
    except ModuleNotFoundError:
        xt_panel = None
    if xt_panel:
        xt_panel.start(address, sys.modules[__name__])
    server = Server((address, 50000), CommandHandler)
    print("xt: listening on %s:50000" % address, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
