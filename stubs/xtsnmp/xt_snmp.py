# Stand-in for an XT server's SNMP agent: SNMP v1/v2c GET, GETNEXT, GETBULK and SET on UDP, any community, values from xt_table.py.
# Usage: python3 xt_snmp.py MODE ADDR [MODE ADDR ...] [--port N]   MODE: v2 (product MIB 5353.2.2), v2ce (v2 on Windows CE) or v1 (element/XT MIB)
import sys
import time
from bisect import bisect_right
from pyasn1.codec.ber import decoder, encoder
from pysnmp.carrier.asyncore.dgram import udp
from pysnmp.carrier.asyncore.dispatch import AsyncoreDispatcher
from pysnmp.proto import api
import xt_table

E = xt_table.E
PRODUCT_STATE = {'v2': E + '2.2.1.1.1.6.1', 'v1': E + '2.1.1.5'}
RUNNING, RESETTING, HALTED = {'v2': 2, 'v1': 1}, 7, 8
ADMIN = {'v2': E + '3.2.2.1.1.0', 'v1': E + '3.1.1.1'}
LOG_STATE = {'v2': E + '3.2.2.1.2.0', 'v1': E + '3.1.1.4'}
TRAP_TABLE = {'v2': (E + '2.2.2.3.0', E + '2.2.2.4.1.'), 'v1': (E + '2.1.3.5', E + '2.1.3.6.1.')}
REMOVE_VERSION, VERSION_NAME = E + '6.1.2.4.0', E + '6.1.2.5.1.2.'
SHELL_CMD, SHELL_STATUS = E + '6.1.4.1.0', E + '6.1.4.2.0'


def key(oid):
    return tuple(int(p) for p in oid.split('.'))


class Agent:
    def __init__(self, mode, addr):
        self.mode = mode[:2]  # v2ce answers as v2
        self.table = xt_table.TABLES[mode](addr)
        self.pending = []  # (due time, oid, value): delayed effects of SETs
        self.keys = None

    def settle(self):
        now = time.time()
        for due, oid, val in [p for p in self.pending if p[0] <= now]:
            self.table[oid] = val
            self.pending.remove((due, oid, val))

    def later(self, delay, oid, val):
        self.pending.append((time.time() + delay, oid, val))

    def value(self, oid):
        """Value of an exact OID, or None."""
        nxt, rows = TRAP_TABLE[self.mode]
        if oid in (nxt, nxt + '.0'):  # next free trap-target row (0: none)
            free = [n for n in range(1, 11) if self.table.get(rows + '2.%d' % n, ('a', '0.0.0.0'))[1] == '0.0.0.0']
            return ('i', free[0] if free else 0)
        for o in (oid, oid[:-2] if oid.endswith('.0') else oid + '.0'):  # scalars answered with and without ".0"
            if o in self.table:
                return self.table[o]
        if any(oid.startswith(r) for r in xt_table.EMPTY_STRING_ROOTS):
            return ('s', '')
        if any(oid.startswith(r) for r in xt_table.DEFAULT_ROOTS[self.mode]):
            return ('i', 1)
        return None

    def next(self, oid):
        if self.keys is None:
            self.keys = sorted(self.table, key=key)
        ks = [key(k) for k in self.keys]
        i = bisect_right(ks, key(oid))
        return self.keys[i] if i < len(self.keys) else None

    def set(self, oid, val):
        nxt, rows = TRAP_TABLE[self.mode]
        if oid not in self.table and not (oid.endswith('.0') and oid[:-2] in self.table):
            self.keys = None
        elif oid not in self.table:
            oid = oid[:-2]
        self.table[oid] = val
        state = PRODUCT_STATE[self.mode]
        if oid in (ADMIN[self.mode], ADMIN[self.mode][:-2]):
            if val[1] == 3:  # halt
                self.table[state] = ('i', HALTED)
            elif val[1] == 1:  # reboot
                self.table[state] = ('i', RESETTING)
                self.later(2, state, ('i', RUNNING[self.mode]))
            elif val[1] == 2:  # extract the logs
                self.table[LOG_STATE[self.mode]] = ('i', 2)
                self.later(1, LOG_STATE[self.mode], ('i', 1))
        elif oid.startswith(rows + '4.'):  # trap-target row status: 4 create, 5 destroy
            n = oid.rsplit('.', 1)[1]
            if val[1] == 4:
                self.table[oid] = ('i', 2)
            elif val[1] == 5:
                self.table[oid] = ('i', 1)
                self.table[rows + '2.' + n] = ('a', '0.0.0.0')
                self.table[rows + '3.' + n] = ('s', '')
        elif oid == REMOVE_VERSION:
            self.table[VERSION_NAME + str(val[1])] = ('s', '')
        elif oid == SHELL_CMD:
            self.later(1, SHELL_STATUS, ('s', '0;ok'))


def to_asn1(pMod, val):
    typ, v = val
    if typ == 'i':
        return pMod.Integer(v)
    if typ == 's':
        return pMod.OctetString(v.encode('latin-1'))
    if typ == 'x':
        return pMod.OctetString(v)
    if typ == 'a':
        return pMod.IpAddress(v)
    if typ == 'o':
        return pMod.ObjectIdentifier(v)
    if typ == 't':
        return pMod.TimeTicks(v)
    if typ == 'g':
        return getattr(pMod, 'Gauge32', None) and pMod.Gauge32(v) or pMod.Gauge(v)
    return getattr(pMod, 'Counter32', None) and pMod.Counter32(v) or pMod.Counter(v)


def from_asn1(val):
    name = val.__class__.__name__
    if name in ('Integer', 'Integer32'):
        return ('i', int(val))
    if name == 'OctetString':
        return ('s', bytes(val).decode('latin-1'))
    if name == 'IpAddress':
        return ('a', '.'.join(str(b) for b in val.asNumbers()))
    if name == 'ObjectIdentifier':
        return ('o', str(val))
    if name == 'TimeTicks':
        return ('t', int(val))
    if name in ('Counter', 'Counter32'):
        return ('c', int(val))
    return ('g', int(val))


def handle(agent, wholeMsg):
    msgVer = int(api.decodeMessageVersion(wholeMsg))
    pMod = api.protoModules[msgVer]
    reqMsg, wholeMsg = decoder.decode(wholeMsg, asn1Spec=pMod.Message())
    rspMsg = pMod.apiMessage.getResponse(reqMsg)
    rspPDU = pMod.apiMessage.getPDU(rspMsg)
    reqPDU = pMod.apiMessage.getPDU(reqMsg)
    agent.settle()
    varBinds, error = [], None
    reqBinds = [(str(o), v) for o, v in pMod.apiPDU.getVarBinds(reqPDU)]

    def missing(i, v2type):
        nonlocal error
        if msgVer == api.protoVersion1:
            error = error or ('noSuchName', i)
            return pMod.Null('')
        return getattr(pMod, v2type)('')

    if reqPDU.isSameTypeWith(pMod.GetRequestPDU()):
        for i, (oid, _) in enumerate(reqBinds, 1):
            val = agent.value(oid)
            varBinds.append((oid, to_asn1(pMod, val) if val else missing(i, 'NoSuchObject')))
    elif reqPDU.isSameTypeWith(pMod.GetNextRequestPDU()):
        for i, (oid, _) in enumerate(reqBinds, 1):
            nxt = agent.next(oid)
            varBinds.append((nxt or oid, to_asn1(pMod, agent.table[nxt]) if nxt else missing(i, 'EndOfMibView')))
    elif msgVer != api.protoVersion1 and reqPDU.isSameTypeWith(pMod.GetBulkRequestPDU()):
        nonRep = int(pMod.apiBulkPDU.getNonRepeaters(reqPDU))
        maxRep = int(pMod.apiBulkPDU.getMaxRepetitions(reqPDU)) or 1
        walk = reqBinds[nonRep:]
        for oid, _ in reqBinds[:nonRep]:
            nxt = agent.next(oid)
            varBinds.append((nxt or oid, to_asn1(pMod, agent.table[nxt]) if nxt else pMod.EndOfMibView('')))
        cur = [o for o, _ in walk]
        for _ in range(maxRep if walk else 0):
            for j, oid in enumerate(cur):
                nxt = agent.next(oid) if oid else None
                varBinds.append((nxt or walk[j][0], to_asn1(pMod, agent.table[nxt]) if nxt else pMod.EndOfMibView('')))
                cur[j] = nxt
            if not any(cur):
                break
    elif reqPDU.isSameTypeWith(pMod.SetRequestPDU()):
        for oid, val in reqBinds:
            agent.set(oid, from_asn1(val))
            varBinds.append((oid, val))
    else:
        return None
    if error:
        pMod.apiPDU.setErrorStatus(rspPDU, error[0])
        pMod.apiPDU.setErrorIndex(rspPDU, error[1])
        varBinds = reqBinds
    pMod.apiPDU.setVarBinds(rspPDU, varBinds)
    return encoder.encode(rspMsg)


def main(argv):
    port = 161
    if '--port' in argv:
        port = int(argv[argv.index('--port') + 1])
        argv = argv[:argv.index('--port')] + argv[argv.index('--port') + 2:]
    dispatcher = AsyncoreDispatcher()
    agents = {}
    for i, (mode, addr) in enumerate(zip(argv[0::2], argv[1::2])):
        domain = udp.domainName + (i + 1,)
        agents[domain] = Agent(mode, addr)
        dispatcher.registerTransport(domain, udp.UdpSocketTransport().openServerMode((addr, port)))

    def recv(disp, domain, address, msg):
        try:
            rsp = handle(agents[domain], msg)
            if rsp:
                disp.sendMessage(rsp, domain, address)
        except Exception as exc:
            print('xt_snmp: %s' % exc, file=sys.stderr)
        return b''

    dispatcher.registerRecvCbFun(recv)
    dispatcher.jobStarted(1)
    print('xt_snmp: serving %s on port %d' % (' '.join(argv), port), flush=True)
    dispatcher.runDispatcher()


if __name__ == '__main__':
    main(sys.argv[1:])
