# Stand-in for the XT's remote-panel ports: DSP links on TCP 50100 serving an 8x40 LCD, lights and frames to LinXDevice.exe, applying its keys, lever and dial.
"""
Loaded by xt_server.py (start(address, xt)); the same start command serves both.

Frames of stubs/LinXApi/linxapi.h on TCP 50100 (decoded on the device side by stubs/LinXApi/linxdsp.c):
  OPENDSPPORT (2) {port, protocol}  ->  OPENDSPPORT {status}: 0, or 0xC0090109 when the protocol is not
      PROTOCOL, the one the remotes speak (006 LINX_SPIPPROTOCOL; the device tries EVSREMOTE first).
  DSPDATA (0x200), payload = remote-protocol bytes
      XT -> device:  'L' line, 40 chars, 40 colours (0 normal, 1 reverse) | 'E' led, u16 mode | 'R' n, n x
                     {line, column, length, on, type 1 = frame} | 'P' poll (sent every 50 ms when nothing changed)
      device -> XT:  'G' send the full state | 'K' key (+64 shift) | 'V' lever 0..255 | 'D' dial step (signed byte)
A light's index is the device's panel zone; each port (0..7) has one panel shared by its links.
"""
import socketserver
import struct
import threading
import time

CMD_OPENDSPPORT, CMD_DSPDATA = 0x02, 0x200
PROTOCOL = 1                                    # LINX_SPIP_PROTOCOL_XSENSEREMOTE
ERR_UNKNOWNPROTOCOL = 0xC0090109
OFF, RED, GREEN, BLINKRED, BLINKGREEN = 0x0000, 0xFFAA, 0xFF55, 0x00AA, 0x0055
ZONES = ["", "L1", "L2", "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F0", "R1", "R2",
         "A", "B", "C", "D", "B1", "B2", "B3", "B4", "B5", "V1", "V2", "V3", "V4", "V5"]
KEY_ZONE = {26: 1, 28: 13, 29: 14, 11: 15, 10: 16, 2: 17, 1: 18, 3: 19, 5: 20, 4: 21, 7: 22, 6: 23,
            8: 24, 12: 25, 13: 26, 14: 27, 15: 28, **{16 + i: 3 + i for i in range(10)}}
BASE_LEDS = {3: GREEN, 13: RED, 19: BLINKGREEN, 24: RED}
xt = None


class Panel:
    def __init__(self, port):
        self.lock = threading.Lock()
        self.port, self.links, self.lit = port, 0, None
        self.leds = [BASE_LEDS.get(i, OFF) for i in range(32)]
        self.lines = [(b" " * 40, b"\0" * 40)] * 8
        self.counts = {"K": 0, "V": 0, "D": 0}
        self.dial = 0
        self.put(0, " XT stand-in  remote port %d" % port, 1)
        self.put(1, "protocol XSENSEREMOTE")
        for line, text in ((3, "KEY   -"), (4, "LEVER -"), (5, "DIAL  -")):
            self.put(line, text)

    def put(self, line, text, colour=0):
        self.lines[line] = (text.encode("ascii", "replace")[:40].ljust(40), bytes([colour]) * 40)

    def apply(self, code, value):
        """One change from the device, shown on the LCD (and the pressed key lit)."""
        self.counts[code] += 1
        if code == "K":
            zone = KEY_ZONE.get(value & 63, 0)
            if self.lit is not None:
                self.leds[self.lit] = BASE_LEDS.get(self.lit, OFF)
            if zone:
                self.lit, self.leds[zone] = zone, GREEN
            self.put(3, "KEY   %s%s (%d)" % ("SHIFT-" if value & 64 else "", ZONES[zone] or "?", value))
        elif code == "V":
            self.put(4, "LEVER %-3d %s" % (value, "#" * (value * 30 // 255)))
        else:
            step = value - 256 if value > 127 else value
            self.dial += step
            self.put(5, "DIAL  %+d  total %d" % (step, self.dial))
        self.put(7, "keys %d  lever %d  dial %d" % (self.counts["K"], self.counts["V"], self.counts["D"]))

    def changes(self, sent):
        """Remote-protocol bytes for what differs from `sent` (what this link last got), or a poll."""
        self.put(6, "links %d  time %s" % (self.links, time.strftime("%H:%M:%S")))
        out = b""
        for i, line in enumerate(self.lines):
            if sent.get(("L", i)) != line:
                out += b"L" + bytes([i]) + line[0] + line[1]
                sent[("L", i)] = line
        for i, mode in enumerate(self.leds):
            if sent.get(("E", i)) != mode:
                out += struct.pack("<cBH", b"E", i, mode)
                sent[("E", i)] = mode
        if "R" not in sent:
            out += b"R\x01" + bytes([3, 0, 40, 1, 1])      # a frame around the KEY line
            sent["R"] = True
        return out or b"P"


PANELS = {}


class DspHandler(socketserver.BaseRequestHandler):
    def handle(self):
        link = xt.Link(self.request)
        try:
            cmd, args, _ = xt.read_frame(self.request)
            if cmd != CMD_OPENDSPPORT or len(args) < 2:
                return
            if args[1] != PROTOCOL:
                link.send_frame(CMD_OPENDSPPORT, (ERR_UNKNOWNPROTOCOL,))
                return
            link.send_frame(CMD_OPENDSPPORT, (0,))
            panel = PANELS.setdefault(args[0], Panel(args[0]))
            with panel.lock:
                panel.links += 1
            sent, done = {}, threading.Event()

            def push():
                with panel.lock:
                    link.send_frame(CMD_DSPDATA, (), panel.changes(sent))

            def ticker():
                try:
                    while not done.wait(0.05):
                        push()
                except OSError:
                    pass
            threading.Thread(target=ticker, daemon=True).start()
            try:
                while True:
                    cmd, args, payload = xt.read_frame(self.request)
                    i = 0
                    while cmd == CMD_DSPDATA and i < len(payload):
                        code = chr(payload[i])
                        if code == "G":
                            with panel.lock:
                                sent.clear()
                            i += 1
                        elif code in "KVD" and i + 1 < len(payload):
                            with panel.lock:
                                panel.apply(code, payload[i + 1])
                            i += 2
                        else:
                            break
                    push()
            finally:
                done.set()
                with panel.lock:
                    panel.links -= 1
        except (ConnectionError, OSError):
            pass


def start(address, server_module):
    """Called by xt_server.py: serves the DSP port in a thread."""
    global xt
    xt = server_module
    server = xt.Server((address, 50100), DspHandler)
    threading.Thread(target=server.serve_forever, daemon=True).start()
    print("xt: remote panels on %s:50100" % address, flush=True)
