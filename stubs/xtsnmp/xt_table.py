# Stand-in for an XT server's SNMP agent: the value table (one per MIB generation) that xt_snmp.py serves and SETs change.
# Values are (type, value): i INTEGER, g Gauge32, c Counter32, t TimeTicks, s OCTET STRING, x OCTET STRING bytes, a IpAddress, o OID.

E = '1.3.6.1.4.1.5353.'

# GETs of unlisted OIDs under these roots answer an empty string (names) or INTEGER 1 (the "Unknown"/"OK" code of most enums).
EMPTY_STRING_ROOTS = [E + '3.2.1.1.1.1.3.', E + '3.2.1.1.1.1.4.', E + '2.1.2.1.1.3.', E + '2.1.2.1.1.4.',
                      E + '3.2.2.1.3.1.2.', E + '3.1.1.3.1.2.', E + '6.1.2.5.1.2.']
DEFAULT_ROOTS = {'v2': [E + '3.2.', E + '6.1.'], 'v1': [E + '2.1.', E + '3.1.', E + '6.1.']}


def common(t, addr, name):
    # MIB-II system group, interfaces, ipAddrTable, HOST-RESOURCES basics and UCD dskAvail
    t['1.3.6.1.2.1.1.1.0'] = ('s', 'Linux %s 4.19.0 x86_64' % name)
    t['1.3.6.1.2.1.1.2.0'] = ('o', '1.3.6.1.4.1.8072.3.2.10')
    t['1.3.6.1.2.1.1.3.0'] = ('t', 8640000)
    t['1.3.6.1.2.1.1.4.0'] = ('s', 'root@localhost')
    t['1.3.6.1.2.1.1.5.0'] = ('s', name)
    t['1.3.6.1.2.1.1.9.1.2.1'] = ('o', '1.3.6.1.6.3.1')
    t['1.3.6.1.2.1.1.9.1.3.1'] = ('s', 'The MIB module for SNMPv2 entities')
    t['1.3.6.1.2.1.2.1.0'] = ('i', 2)
    for n, descr, typ, mtu, speed, mac in ((1, 'lo', 24, 65536, 10000000, ''), (2, 'eth0', 6, 1500, 1000000000, '\x00\x0e\x2c\x10\x20\x30')):
        p = '1.3.6.1.2.1.2.2.1.'
        t[p + '1.%d' % n] = ('i', n)
        t[p + '2.%d' % n] = ('s', descr)
        t[p + '3.%d' % n] = ('i', typ)
        t[p + '4.%d' % n] = ('i', mtu)
        t[p + '5.%d' % n] = ('g', speed)
        t[p + '6.%d' % n] = ('x', mac.encode('latin-1'))
        t[p + '8.%d' % n] = ('i', 1)
        t[p + '10.%d' % n] = ('c', 123456 * n)
        t[p + '16.%d' % n] = ('c', 654321 * n)
    for ip, ifx, mask in (('127.0.0.1', 1, '255.0.0.0'), (addr, 2, '255.0.0.0')):
        t['1.3.6.1.2.1.4.20.1.1.' + ip] = ('a', ip)
        t['1.3.6.1.2.1.4.20.1.2.' + ip] = ('i', ifx)
        t['1.3.6.1.2.1.4.20.1.3.' + ip] = ('a', mask)
    t['1.3.6.1.2.1.25.1.2.0'] = ('x', bytes([0x07, 0xe8, 3, 14, 12, 30, 0, 0]))
    for n, typ, descr, unit, size, used in ((1, '2', 'Physical memory', 1024, 16777216, 4194304),
                                            (31, '4', '/', 4096, 13107200, 3276800),
                                            (32, '4', '/mnt/SYS', 4096, 26214400, 6553600)):
        p = '1.3.6.1.2.1.25.2.3.1.'
        t[p + '2.%d' % n] = ('o', '1.3.6.1.2.1.25.2.1.' + typ)
        t[p + '3.%d' % n] = ('s', descr)
        t[p + '4.%d' % n] = ('i', unit)
        t[p + '5.%d' % n] = ('i', size)
        t[p + '6.%d' % n] = ('i', used)
    t['1.3.6.1.2.1.25.3.3.1.2.196608'] = ('i', 12)
    t['1.3.6.1.2.1.25.3.3.1.2.196609'] = ('i', 7)
    for n, proc in ((1, 'init'), (412, 'snmpd'), (980, 'multicam')):
        t['1.3.6.1.2.1.25.4.2.1.2.%d' % n] = ('s', proc)
    t['1.3.6.1.4.1.2021.9.1.7.1'] = ('i', 20971520)
    t['1.3.6.1.4.1.2021.9.1.7.2'] = ('i', 52428800)
    t[E + '6.1.2.3.0'] = ('i', 20971520)
    # installed versions (expr MIB), current revision, Linux shell command and its status
    for n, v in ((1, '11.02.03'), (2, '11.01.50'), (3, '10.05.12')):
        t[E + '6.1.2.5.1.2.%d' % n] = ('s', v)
    t[E + '6.1.2.6.0'] = ('g', 1102003)
    t[E + '6.1.4.1.0'] = ('s', '')
    t[E + '6.1.4.2.0'] = ('s', '')


def v2(addr):
    t = {}
    common(t, addr, 'XT-STANDIN-V2')
    t['1.3.6.1.2.1.1.9.1.2.2'] = ('o', E + '2.2')
    t['1.3.6.1.2.1.1.9.1.3.2'] = ('s', 'Product MIB')
    p = E + '2.2.1.1.1.'  # product table, row 1 = the X-server
    t[p + '2.1'] = ('i', 1001)
    t[p + '3.1'] = ('s', 'Production Server XT')
    t[p + '4.1'] = ('s', 'XT6U-00421')
    t[p + '5.1'] = ('s', '11.02.03')
    t[p + '6.1'] = ('i', 2)
    t[E + '2.2.2.1.0'] = ('s', '02.00.41')
    t[E + '2.2.2.2.0'] = ('s', '2024-03-14 12:30:00')
    for n in range(1, 11):  # trap-target table: row 1 holds another manager
        t[E + '2.2.2.4.1.2.%d' % n] = ('a', '127.0.0.99' if n == 1 else '0.0.0.0')
        t[E + '2.2.2.4.1.3.%d' % n] = ('s', 'public' if n == 1 else '')
        t[E + '2.2.2.4.1.4.%d' % n] = ('i', 2 if n == 1 else 1)
    s = E + '3.2.1.'
    t[s + '1.2.0'] = ('i', 5)  # main PSU: Psu2Fault
    t[s + '1.3.0'] = ('s', 'Rev C')
    for n, temp in ((5, 41), (6, 52), (7, 38), (8, 35)):
        t[s + '1.%d.0' % n] = ('i', temp)
        t[s + '1.%d.0' % (n + 4)] = ('i', 2)
    for n in range(1, 9):
        t[s + '1.4.1.1.%d' % n] = ('i', n)
        t[s + '1.4.1.2.%d' % n] = ('i', 45 + n)
        t[s + '1.4.1.3.%d' % n] = ('i', 2)
    for n, name, ver in ((1, 'MTPC', '5.2.1'), (2, 'H3X', '4.0.7'), (4, 'CODEC', '2.3.0')):  # no board in slot 3
        t[s + '1.1.1.3.%d' % n] = ('s', name)
        t[s + '1.1.1.4.%d' % n] = ('s', ver)
    # ethernet rows: 1 PC LAN 1, 2/3 GigE 1/2, 4 X-Net, 6 PC LAN 2
    for n, ip, ident in ((1, addr, 3), (2, addr, 5), (3, '', 6), (4, '', 1), (5, '', 1), (6, '', 4)):
        t[s + '2.1.1.2.%d' % n] = ('s', ip)
        t[s + '2.1.1.3.%d' % n] = ('s', '255.0.0.0' if ip else '')
        t[s + '2.1.1.4.%d' % n] = ('s', '')
        t[s + '2.1.1.7.%d' % n] = ('x', bytes([0, 0x0e, 0x2c, 0x10, 0x20, 0x30 + n]))
        t[s + '2.1.1.9.%d' % n] = ('i', ident)
        t[s + '2.1.1.10.%d' % n] = ('i', 2)
    for n, con, num, typ, state in ((1, 2, 1, 3, 3), (2, 4, 1, 19, 3), (3, 2, 2, 7, 4)):  # controllers
        t[s + '2.2.1.2.%d' % n] = ('i', con)
        t[s + '2.2.1.3.%d' % n] = ('i', num)
        t[s + '2.2.1.4.%d' % n] = ('i', typ)
        t[s + '2.2.1.5.%d' % n] = ('i', state)
    for n, alias, typ in ((1, 'REF IN', 2), (2, 'LTC IN', 4)):
        t[s + '2.3.1.2.%d' % n] = ('s', alias)
        t[s + '2.3.1.3.%d' % n] = ('i', typ)
        t[s + '2.3.1.4.%d' % n] = ('i', 2)
    t[s + '3.1.0'] = ('i', 2)  # 2 recorders, 2 players
    t[s + '3.2.0'] = ('i', 2)
    t[s + '3.3.0'] = ('i', 8)
    for n, descr, typ in ((1, 'REC A', 3), (2, 'REC B', 3), (3, 'PLAY A', 2), (4, 'PLAY B', 2)):
        t[s + '3.4.1.2.%d' % n] = ('s', descr)
        t[s + '3.4.1.10.%d' % n] = ('i', 7200)
        t[s + '3.4.1.11.%d' % n] = ('s', '10:%02d:00:00' % n)
        t[s + '3.4.1.12.%d' % n] = ('s', '00:00:00:00')
        t[s + '3.4.1.13.%d' % n] = ('i', 3 if typ == 3 else 9)
        t[s + '3.4.1.27.%d' % n] = ('i', typ)
    t[s + '4.1.0'] = ('i', 36000)  # storage: capacities in seconds
    t[s + '4.2.0'] = ('i', 27000)
    t[s + '4.4.0'] = ('i', 2)
    t[s + '4.5.0'] = ('i', 3)  # SAS
    t[s + '4.7.0'] = ('i', 1)
    t[s + '4.8.0'] = ('i', 2)
    t[s + '4.9.0'] = ('i', 2)
    t[s + '4.10.0'] = ('i', 4)
    t[s + '4.11.1.2.1'] = ('i', 2)
    t[s + '4.11.1.5.1'] = ('i', 3)
    t[s + '4.11.1.6.1'] = ('i', 3)
    t[s + '4.11.1.7.1'] = ('i', 2)
    for n, status in ((1, 2), (2, 4)):  # RAID 2 degraded by disk 4
        t[s + '4.12.1.1.%d' % n] = ('i', n)
        t[s + '4.12.1.2.%d' % n] = ('i', status)
        t[s + '4.12.1.3.%d' % n] = ('i', 100)
        for c in range(4, 8):
            t[s + '4.12.1.%d.%d' % (c, n)] = ('i', 0)
    for n in range(1, 5):  # disk 4 disconnected
        t[s + '4.13.1.2.%d' % n] = ('i', 1)
        t[s + '4.13.1.3.%d' % n] = ('i', n)
        t[s + '4.13.1.4.%d' % n] = ('i', (n + 1) // 2)
        t[s + '4.13.1.5.%d' % n] = ('s', 'ST4000NM0023')
        t[s + '4.13.1.6.%d' % n] = ('s', 'Z1Z0%04d' % n)
        t[s + '4.13.1.7.%d' % n] = ('s', '0004')
        t[s + '4.13.1.8.%d' % n] = ('i', 4000)
        t[s + '4.13.1.9.%d' % n] = ('i', 36 + n)
        t[s + '4.13.1.10.%d' % n] = ('i', 3 if n == 4 else 2)
        t[s + '4.13.1.11.%d' % n] = ('i', 512)
    t[s + '4.16.0'] = ('i', 100000)
    t[s + '4.17.0'] = ('i', 2)
    t[s + '5.2.0'] = ('i', 61440)
    t[s + '5.4.0'] = ('i', 2)
    t[s + '5.5.0'] = ('i', 16384)
    t[s + '5.6.0'] = ('i', 2)
    t[s + '5.8.0'] = ('i', 1)
    t[s + '7.3.0'] = ('s', '')
    x = E + '3.2.2.'
    t[x + '1.1.0'] = ('g', 0)  # adminState
    t[x + '1.2.0'] = ('i', 1)  # logExtractionState: Ready
    for n, (name, num) in enumerate((('Operator A', 100), ('Operator B', 101), ('Replay', 200)), 1):
        t[x + '1.3.1.2.%d' % n] = ('s', name)
        t[x + '1.3.1.3.%d' % n] = ('i', num)
    t[x + '1.4.0'] = ('s', 'Studio 4')
    for n in range(5, 9):
        t[x + '1.%d.0' % n] = ('i', 2)  # licences: none lacking
    t[x + '2.1.0'] = ('i', 2)
    t[x + '3.1.0'] = ('i', 3)
    t[x + '3.2.0'] = ('s', 'XNET-STANDIN')
    t[x + '3.3.0'] = ('i', 2)  # X-Net speed Off: stand-alone
    t[x + '3.7.0'] = ('i', 120)
    t[x + '3.8.0'] = ('i', 2000)
    t[x + '3.9.0'] = ('i', 2)
    t[x + '3.10.0'] = ('i', 480)
    t[x + '3.11.0'] = ('i', 2)
    t[x + '3.12.0'] = ('i', 4)
    t[x + '3.13.0'] = ('i', 2)
    t[x + '3.14.0'] = ('i', 2)
    t[x + '3.15.0'] = ('i', 2)
    t[x + '4.1.0'] = ('i', 2)
    t[x + '4.2.0'] = ('i', 8)
    t[s + '4.3.0'] = ('i', 10)
    return t


def v1(addr):
    t = {}
    common(t, addr, 'XT-STANDIN-V1')
    t['1.3.6.1.2.1.1.9.1.2.2'] = ('o', E[:-1])
    t['1.3.6.1.2.1.1.9.1.3.2'] = ('s', 'Element and XT MIB')
    el = E + '2.1.'  # element MIB: scalars without ".0" (also answered with ".0")
    t[el + '1.1'] = ('i', 2)
    t[el + '1.3'] = ('s', 'XT2-00042')
    t[el + '1.4'] = ('s', '10.03.21')
    t[el + '1.5'] = ('i', 1)  # Running
    t[el + '3.3'] = ('s', '01.00.03')
    for n, alias, typ in ((1, 'REF IN', 2), (2, 'LTC IN', 3)):
        t[el + '4.1.1.2.%d' % n] = ('s', alias)
        t[el + '4.1.1.3.%d' % n] = ('i', typ)
        t[el + '4.1.1.4.%d' % n] = ('i', 3)
    for n in range(1, 11):
        t[el + '3.6.1.2.%d' % n] = ('a', '127.0.0.99' if n == 1 else '0.0.0.0')
        t[el + '3.6.1.4.%d' % n] = ('i', 2 if n == 1 else 1)
    for n, name, ver in ((1, 'MTPC', '3.1.0'), (2, 'COD', '2.0.4')):
        t[el + '2.1.1.3.%d' % n] = ('s', name)
        t[el + '2.1.1.4.%d' % n] = ('s', ver)
    x = E + '3.1.'  # XT MIB
    t[x + '1.1'] = ('g', 0)
    t[x + '1.2'] = ('i', 4)  # PSU1 fault
    t[x + '1.4'] = ('i', 1)
    for n, (name, num) in enumerate((('Operator A', 100), ('Replay', 200)), 1):
        t[x + '1.3.1.2.%d' % n] = ('s', name)
        t[x + '1.3.1.3.%d' % n] = ('i', num)
    for n, ip in ((1, addr), (2, addr), (3, '')):
        t[x + '2.1.1.2.%d' % n] = ('s', ip)
        t[x + '2.1.1.3.%d' % n] = ('s', '255.0.0.0' if ip else '')
        t[x + '2.1.1.4.%d' % n] = ('s', '')
    t[x + '2.2.1.3.1'] = ('i', 3)
    t[x + '2.2.1.4.1'] = ('i', 3)
    t[x + '3.1'] = ('i', 2)
    t[x + '3.2'] = ('i', 1)
    t[x + '3.3'] = ('i', 4)
    t[x + '3.4'] = ('i', 3)
    for n, descr, state in ((1, 'REC A', 3), (2, 'REC B', 3), (3, 'PLAY A', 9)):
        t[x + '3.5.1.2.%d' % n] = ('s', descr)
        t[x + '3.5.1.4.%d' % n] = ('i', 50)
        t[x + '3.5.1.5.%d' % n] = ('i', 2)
        t[x + '3.5.1.6.%d' % n] = ('i', 625)
        t[x + '3.5.1.8.%d' % n] = ('i', state)
        t[x + '3.5.1.9.%d' % n] = ('i', 3600)
        t[x + '3.5.1.12.%d' % n] = ('s', '10:0%d:00:00' % n)
    for oid, val in (('4.1', ('i', 2)), ('4.2', ('s', 'XNET-OLD')), ('4.3', ('i', 2)), ('4.4', ('i', 2)), ('4.5', ('i', 2)),
                     ('4.6', ('i', 80)), ('4.7', ('i', 2000)), ('4.8', ('i', 2)), ('4.9', ('i', 300)), ('4.10', ('i', 2)),
                     ('4.11', ('i', 4)), ('4.12', ('i', 2)), ('5.1', ('i', 2)), ('5.3', ('i', 18000)), ('5.4', ('i', 9000)),
                     ('5.5', ('i', 10)), ('5.6', ('i', 2)), ('5.7', ('i', 3)), ('5.8', ('i', 3)), ('5.9', ('i', 2))):
        t[x + oid] = val
    for r in (1, 3):  # RAIDs 1 and 3 (disks 1-5, 11-15); RAID 2 absent; disk 3 disconnected
        for c in range(2, 7):
            t[x + '5.10.1.%d.%d' % (c, r)] = ('i', 100 if c == 2 else 0)
        for n in range(5 * r - 4, 5 * r + 1):
            t[x + '5.11.1.3.%d' % n] = ('s', 'ST373455SS')
            t[x + '5.11.1.4.%d' % n] = ('s', '3LQ0%04d' % n)
            t[x + '5.11.1.5.%d' % n] = ('s', 'S515')
            t[x + '5.11.1.6.%d' % n] = ('i', 73)
            t[x + '5.11.1.7.%d' % n] = ('i', 35)
            t[x + '5.11.1.8.%d' % n] = ('i', 3 if n == 3 else 2)
    return t


TABLES = {'v2': v2, 'v1': v1}
