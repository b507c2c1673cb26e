#!/usr/bin/python3
# Stand-in for Microsoft SQL Server: a TDS 7.4 endpoint that hands each statement on to MariaDB.
# One MariaDB connection per client connection; transactions are passed through; T-SQL is translated
# by tsql.py; what cannot be translated or fails comes back as a TDS ERROR and is logged.
#   tdsserver.py serve PORT LOGFILE             (MariaDB at 127.0.0.1:3307)
#   tdsserver.py load DATABASE SCRIPT.sql       (creates DATABASE if missing and runs the T-SQL script in it)
import datetime, decimal, json, os, socket, struct, sys, threading, traceback, uuid
import pymysql
import pymysql.constants.CLIENT
import tsql

HERE = os.path.dirname(os.path.abspath(__file__))
MARIADB = dict(host='127.0.0.1', port=3307, user='root')
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
SQL_MODE = 'ANSI_QUOTES,NO_BACKSLASH_ESCAPES,PIPES_AS_CONCAT,STRICT_TRANS_TABLES,NO_ENGINE_SUBSTITUTION'
LOG = None
_lock = threading.Lock()
_next_tx = [0x0000000100000000]


def log(cid, msg):
    if LOG:
        with _lock:
            LOG.write('%s [c%d] %s\n' % (datetime.datetime.now().strftime('%H:%M:%S.%f')[:-3], cid, msg))
            LOG.flush()


def mariadb(db=None):
    # FOUND_ROWS: UPDATE counts the rows it matched, as SQL Server does, not only the rows it changed
    c = pymysql.connect(**MARIADB, charset='utf8mb4', autocommit=True, database=db,
                        client_flag=pymysql.constants.CLIENT.FOUND_ROWS)
    with c.cursor() as cur:
        cur.execute("SET SESSION sql_mode='%s', SESSION time_zone='SYSTEM'" % SQL_MODE)
    return c


def system_objects(conn, dbname):
    """The catalog objects of SQL Server that the code reads, made in each new database."""
    text = open(os.path.join(HERE, 'system.sql'), encoding='utf-8').read().replace('{db}', dbname.lower())
    with conn.cursor() as cur:
        for st in text.split('\n$$\n'):
            if st.strip():
                cur.execute(st)


# ---------------------------------------------------------------- TDS encoding
def us(s): return struct.pack('<H', len(s)) + s.encode('utf-16-le')
def bv(s): return bytes([len(s)]) + s.encode('utf-16-le')


def envchange(typ, new, old):
    body = bytes([typ]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def done(token=0xFD, status=0, curcmd=0, rows=0):
    return bytes([token]) + struct.pack('<HHQ', status, curcmd, rows)


def error_token(number, msg, state=1, cls=16):
    msg = msg[:4000]
    body = struct.pack('<iBB', number, state, cls) + us(msg) + bv('KASADB') + bv('') + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(body)) + body


# pymysql FIELD_TYPE codes
DECIMAL, TINY, SHORT, LONG, FLOAT, DOUBLE, NULL, TIMESTAMP, LONGLONG, INT24, DATE, TIME, DATETIME, YEAR, \
    NEWDATE, VARCHAR, BIT = 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16
NEWDECIMAL, BLOBS, VAR_STRING, STRING = 246, (249, 250, 251, 252), 253, 254


def column_kinds(fields, rows):
    """MariaDB column metadata -> (kind, arg) per column."""
    kinds = []
    for n, f in enumerate(fields):
        t = f.type_code
        binary = f.charsetnr == 63
        if t == BIT or (t in (VAR_STRING, STRING) and binary and f.length == 1 and not f.org_table):
            kinds.append(('bit', None))
        elif t == TINY:
            kinds.append(('int', 1 if f.flags & 32 else 2))
        elif t == SHORT or t == YEAR:
            kinds.append(('int', 2))
        elif t in (LONG, INT24):
            kinds.append(('int', 4 if not (f.flags & 32) or f.length < 11 else 8))
        elif t == LONGLONG:
            fits = all(r[n] is None or -2 ** 31 <= r[n] < 2 ** 31 for r in rows)
            kinds.append(('int', 4 if (not f.org_table and fits) else 8))
        elif t in (DECIMAL, NEWDECIMAL):
            scale = f.scale
            prec = f.length - (0 if f.flags & 32 else 1) - (1 if scale > 0 else 0)
            prec = max(1, min(38, prec))
            kinds.append(('decimal', (prec, min(scale, prec))))
        elif t == FLOAT:
            kinds.append(('float', 4))
        elif t == DOUBLE:
            kinds.append(('float', 8))
        elif t in (DATETIME, TIMESTAMP):
            kinds.append(('datetime', None))
        elif t in (DATE, NEWDATE):
            kinds.append(('date', None))
        elif t == STRING and f.flags & 128 and f.length == 144:
            kinds.append(('guid', None))
        elif binary and t in BLOBS + (VAR_STRING, STRING, VARCHAR):
            kinds.append(('varbinary', f.length if f.length <= 8000 and t not in BLOBS else None))
        elif t == NULL:
            kinds.append(('int', 4))
        else:
            chars = f.length // 4 if f.length else 1
            kinds.append(('nvarchar', chars if t not in BLOBS and chars <= 4000 else None))
    return kinds


def colmetadata(names, kinds):
    out = b'\x81' + struct.pack('<H', len(kinds))
    for name, (k, a) in zip(names, kinds):
        out += struct.pack('<IH', 0, 0x0009)
        if k == 'int':
            out += bytes([0x26, a])
        elif k == 'bit':
            out += b'\x68\x01'
        elif k == 'decimal':
            out += bytes([0x6A, 17, a[0], a[1]])
        elif k == 'float':
            out += bytes([0x6D, a])
        elif k == 'datetime':
            out += b'\x6F\x08'
        elif k == 'date':
            out += b'\x28'
        elif k == 'guid':
            out += b'\x24\x10'
        elif k == 'varbinary':
            out += b'\xA5' + struct.pack('<H', a if a else 0xFFFF)
        else:
            out += b'\xE7' + struct.pack('<H', a * 2 if a else 0xFFFF) + COLLATION
        out += bv(name or '')
    return out


EPOCH = datetime.datetime(1900, 1, 1)


def plp(data):
    if data is None:
        return b'\xFF' * 8
    return struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + b'\x00\x00\x00\x00'


def value(kind, v):
    k, a = kind
    if k == 'int':
        if v is None:
            return b'\x00'
        return bytes([a]) + int(v).to_bytes(a, 'little', signed=(a != 1))
    if k == 'bit':
        if v is None:
            return b'\x00'
        b = int.from_bytes(v, 'big') if isinstance(v, (bytes, bytearray)) else int(v)
        return b'\x01' + bytes([1 if b else 0])
    if k == 'decimal':
        if v is None:
            return b'\x00'
        d = decimal.Decimal(v).quantize(decimal.Decimal(1).scaleb(-a[1]), rounding=decimal.ROUND_HALF_UP)
        mag = int(abs(d).scaleb(a[1]))
        return bytes([17, 0 if d < 0 else 1]) + mag.to_bytes(16, 'little')
    if k == 'float':
        if v is None:
            return b'\x00'
        return bytes([a]) + struct.pack('<f' if a == 4 else '<d', float(v))
    if k == 'datetime':
        if v is None:
            return b'\x00'
        if isinstance(v, datetime.date) and not isinstance(v, datetime.datetime):
            v = datetime.datetime(v.year, v.month, v.day)
        delta = v - EPOCH
        ticks = round((delta.seconds + delta.microseconds / 1e6) * 300)
        days = delta.days
        if ticks >= 300 * 86400:
            days, ticks = days + 1, ticks - 300 * 86400
        return b'\x08' + struct.pack('<iI', days, ticks)
    if k == 'date':
        if v is None:
            return b'\x00'
        return b'\x03' + (v - datetime.date(1, 1, 1)).days.to_bytes(3, 'little')
    if k == 'guid':
        if v is None:
            return b'\x00'
        return b'\x10' + uuid.UUID(v).bytes_le
    if k == 'varbinary':
        data = None if v is None else bytes(v)
        if a:
            return b'\xFF\xFF' if data is None else struct.pack('<H', len(data)) + data
        return plp(data)
    # nvarchar
    data = None if v is None else (v if isinstance(v, str) else str(v)).encode('utf-16-le')
    if a:
        return b'\xFF\xFF' if data is None else struct.pack('<H', len(data)) + data
    return plp(data)


def resultset(names, kinds, rows, tok):
    out = [colmetadata(names, kinds)]
    for r in rows:
        out.append(b'\xD1' + b''.join(value(k, v) for k, v in zip(kinds, r)))
    out.append(done(tok, 0x0010 | 0x0001, 0xC1, len(rows)))
    return b''.join(out)


# ---------------------------------------------------------------- TDS decoding (RPC parameters)
def read_plp(p, i):
    total = struct.unpack_from('<Q', p, i)[0]; i += 8
    if total == 0xFFFFFFFFFFFFFFFF:
        return None, i
    data = b''
    while True:
        n = struct.unpack_from('<I', p, i)[0]; i += 4
        if n == 0:
            return data, i
        data += p[i:i + n]; i += n


FIXED = {0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x7F: 8, 0x3E: 8, 0x3B: 4, 0x3D: 8, 0x3A: 4, 0x3C: 8, 0x7A: 4}


def dt_value(days, ticks):
    return EPOCH + datetime.timedelta(days=days, seconds=ticks / 300.0)


def time_value(raw, scale):
    n = int.from_bytes(raw, 'little')
    return n / (10 ** scale)


def read_typed_value(p, i):
    """-> (python value, next index). Values become SQL literals in literal()."""
    t = p[i]; i += 1
    if t in FIXED:
        n = FIXED[t]; raw = p[i:i + n]; i += n
        if t in (0x30, 0x34, 0x38, 0x7F):
            return int.from_bytes(raw, 'little', signed=(t != 0x30)), i
        if t == 0x32:
            return bool(raw[0]), i
        if t == 0x3E:
            return struct.unpack('<d', raw)[0], i
        if t == 0x3B:
            return struct.unpack('<f', raw)[0], i
        if t == 0x3D:
            return dt_value(*struct.unpack('<iI', raw)), i
        if t == 0x3A:
            d, m = struct.unpack('<HH', raw); return EPOCH + datetime.timedelta(days=d, minutes=m), i
        if t in (0x3C, 0x7A):
            v = int.from_bytes(raw[4:] + raw[:4], 'little', signed=True) if t == 0x3C else int.from_bytes(raw, 'little', signed=True)
            return decimal.Decimal(v).scaleb(-4), i
    if t in (0x26, 0x68, 0x6D, 0x6E, 0x6F, 0x24):
        i += 1; n = p[i]; i += 1
        raw = p[i:i + n]; i += n
        if n == 0:
            return None, i
        if t == 0x26:
            return int.from_bytes(raw, 'little', signed=(n != 1)), i
        if t == 0x68:
            return bool(raw[0]), i
        if t == 0x6D:
            return struct.unpack('<f' if n == 4 else '<d', raw)[0], i
        if t == 0x6E:
            v = int.from_bytes(raw[4:] + raw[:4], 'little', signed=True) if n == 8 else int.from_bytes(raw, 'little', signed=True)
            return decimal.Decimal(v).scaleb(-4), i
        if t == 0x6F:
            if n == 8:
                return dt_value(*struct.unpack('<iI', raw)), i
            d, m = struct.unpack('<HH', raw); return EPOCH + datetime.timedelta(days=d, minutes=m), i
        return str(uuid.UUID(bytes_le=raw)), i
    if t in (0x6A, 0x6C):
        i += 1; prec, scale = p[i], p[i + 1]; i += 2
        n = p[i]; i += 1
        raw = p[i:i + n]; i += n
        if n == 0:
            return None, i
        v = decimal.Decimal(int.from_bytes(raw[1:], 'little')).scaleb(-scale)
        return (v if raw[0] == 1 else -v), i
    if t == 0x28:
        n = p[i]; i += 1
        if n == 0:
            return None, i
        return datetime.date(1, 1, 1) + datetime.timedelta(days=int.from_bytes(p[i:i + 3], 'little')), i + 3
    if t in (0x29, 0x2A, 0x2B):
        scale = p[i]; i += 1; n = p[i]; i += 1
        raw = p[i:i + n]; i += n
        if n == 0:
            return None, i
        tl = {0: 3, 1: 3, 2: 3, 3: 4, 4: 4, 5: 5, 6: 5, 7: 5}[scale]
        secs = time_value(raw[:tl], scale)
        if t == 0x29:
            return str(datetime.timedelta(seconds=secs)), i
        d = datetime.datetime(1, 1, 1) + datetime.timedelta(days=int.from_bytes(raw[tl:tl + 3], 'little'), seconds=secs)
        return d, i
    if t in (0xE7, 0xA7, 0xEF, 0xAF, 0xA5, 0xAD):
        maxlen = struct.unpack_from('<H', p, i)[0]; i += 2
        if t in (0xE7, 0xA7, 0xEF, 0xAF):
            i += 5
        if maxlen == 0xFFFF:
            data, i = read_plp(p, i)
        else:
            n = struct.unpack_from('<H', p, i)[0]; i += 2
            data = None if n == 0xFFFF else p[i:i + n]; i += 0 if n == 0xFFFF else n
        if data is None:
            return None, i
        if t in (0xE7, 0xEF):
            return data.decode('utf-16-le'), i
        if t in (0xA7, 0xAF):
            return data.decode('cp1252'), i
        return bytes(data), i
    if t in (0x63, 0x23, 0x22):  # ntext, text, image: max length, collation, then a 4-byte length
        i += 4 + (5 if t != 0x22 else 0)
        ln = struct.unpack_from('<i', p, i)[0]; i += 4
        if ln < 0:
            return None, i
        data = p[i:i + ln]; i += ln
        return (data.decode('utf-16-le') if t == 0x63 else data.decode('cp1252') if t == 0x23 else bytes(data)), i
    raise ValueError('unsupported parameter type 0x%02x' % t)


def literal(v):
    if v is None:
        return 'NULL'
    if isinstance(v, bool):
        return '1' if v else '0'
    if isinstance(v, (int, decimal.Decimal)):
        return str(v)
    if isinstance(v, float):
        return repr(v)
    if isinstance(v, datetime.datetime):
        return "'%s'" % v.strftime('%Y-%m-%d %H:%M:%S.%f')
    if isinstance(v, datetime.date):
        return "'%s'" % v.isoformat()
    if isinstance(v, bytes):
        return "X'%s'" % v.hex() if v else "''"
    return "'%s'" % v.replace("'", "''")


def parse_all_headers(p):
    total = struct.unpack_from('<I', p, 0)[0]
    return total


def parse_rpc(p):
    i = parse_all_headers(p)
    calls = []
    while i < len(p):
        nl = struct.unpack_from('<H', p, i)[0]; i += 2
        if nl == 0xFFFF:
            pid = struct.unpack_from('<H', p, i)[0]; i += 2
            name = {10: 'sp_executesql', 12: 'sp_prepexec', 13: 'sp_execute', 15: 'sp_unprepare', 11: 'sp_prepare'}.get(pid, 'procid%d' % pid)
        else:
            name = p[i:i + 2 * nl].decode('utf-16-le'); i += 2 * nl
        i += 2  # option flags
        params = []
        while i < len(p) and p[i] not in (0x80, 0xFF):
            n = p[i]; i += 1
            pname = p[i:i + 2 * n].decode('utf-16-le'); i += 2 * n
            status = p[i]; i += 1
            val, i = read_typed_value(p, i)
            params.append((pname, val, status & 1))
        calls.append((name, params))
        if i < len(p) and p[i] in (0x80, 0xFF):
            i += 1
    return calls


# ---------------------------------------------------------------- connection
def recv_exact(sock, n):
    b = b''
    while len(b) < n:
        c = sock.recv(n - len(b))
        if not c:
            raise EOFError
        b += c
    return b


def read_message(sock):
    payload, first = b'', None
    while True:
        h = recv_exact(sock, 8)
        typ, status, length = h[0], h[1], struct.unpack('>H', h[2:4])[0]
        payload += recv_exact(sock, length - 8)
        first = first or (typ, status)
        if status & 0x01:
            return first[0], first[1], payload


def send_message(sock, payload, pkt_size):
    chunks = [payload[i:i + pkt_size - 8] for i in range(0, len(payload), pkt_size - 8)] or [b'']
    for n, c in enumerate(chunks):
        st = 0x01 if n == len(chunks) - 1 else 0x00
        sock.sendall(struct.pack('>BBHHBB', 0x04, st, len(c) + 8, 0, (n + 1) & 0xFF, 0) + c)


def prelogin_response():
    opts = [(0x00, bytes([13, 0, 0x0F, 0xA0, 0, 0])), (0x01, b'\x02'), (0x02, b'\x00'), (0x03, b''), (0x04, b'\x00')]
    off = 5 * len(opts) + 1
    hdr, data = b'', b''
    for tok, d in opts:
        hdr += struct.pack('>BHH', tok, off + len(data), len(d)); data += d
    return hdr + b'\xFF' + data


def parse_login7(p):
    pkt = struct.unpack_from('<I', p, 8)[0]
    f = {}
    for k, nm in enumerate(['HostName', 'UserName', 'Password', 'AppName', 'ServerName', 'Extension', 'CltIntName', 'Language', 'Database']):
        off, ln = struct.unpack_from('<HH', p, 36 + 4 * k)
        f[nm] = p[off:off + 2 * ln].decode('utf-16-le', 'replace') if nm not in ('Password', 'Extension') else ''
    return pkt, f


ERRNO = {1062: 2627, 1146: 208, 1054: 207, 1049: 911, 1451: 547, 1452: 547, 1406: 8152, 1064: 102, 1048: 515}


class Session:
    def __init__(self, sock, cid):
        self.sock, self.cid = sock, cid
        self.db = None
        self.pkt = 4096
        self.ctx = {'nocount': False, 'proc_params': self.proc_params}
        self.tx = 0

    def proc_params(self, name):
        """(parameter names, defaults) of a procedure made by tsql.create_procedure, or None."""
        with self.db.cursor() as cur:
            cur.execute("SELECT ROUTINE_COMMENT FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE()"
                        " AND ROUTINE_NAME = %s AND ROUTINE_TYPE = 'PROCEDURE'", (name,))
            row = cur.fetchone()
            if not row:
                return None
            cur.execute("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE()"
                        " AND SPECIFIC_NAME = %s ORDER BY ORDINAL_POSITION", (name,))
            names = [r[0][2:] if r[0].startswith('p_') else r[0] for r in cur.fetchall()]
        try:
            defaults = json.loads(row[0]) if row[0] else {}
        except ValueError:
            defaults = {}
        return names, defaults

    def run(self):
        try:
            while True:
                typ, status, p = read_message(self.sock)
                pre = b''
                if status & 0x08 and self.db:  # RESETCONNECTION: as sp_reset_connection
                    if self.tx:
                        self.db.rollback(); self.tx = 0
                    self.ctx = {'nocount': False, 'proc_params': self.proc_params}
                    pre = envchange(18, b'\x00', b'\x00')
                if typ == 18:
                    send_message(self.sock, prelogin_response(), 4096)
                elif typ == 16:
                    self.login(p)
                elif typ == 1:
                    i = parse_all_headers(p)
                    sql = p[i:].decode('utf-16-le', 'replace')
                    self.reply(pre + self.batch(sql, None, False) + done(0xFD, 0, 0, 0))
                elif typ == 3:
                    self.reply(pre + self.rpc(p))
                elif typ == 14:
                    self.reply(pre + self.tm(p))
                elif typ == 6:
                    self.reply(done(0xFD, 0x0020, 0, 0))
                else:
                    log(self.cid, 'UNHANDLED packet type %d' % typ)
                    self.reply(error_token(50000, 'unsupported request') + done(0xFD, 0x0002, 0, 0))
        except EOFError:
            pass
        except Exception as e:
            log(self.cid, 'ERROR %s\n%s' % (e, traceback.format_exc()))
        finally:
            self.sock.close()
            if self.db:
                try:
                    self.db.close()
                except Exception:
                    pass

    def reply(self, body):
        send_message(self.sock, body, self.pkt)

    def login(self, p):
        pkt, f = parse_login7(p)
        self.pkt = pkt or 4096
        name = f['Database'] or 'master'
        log(self.cid, 'LOGIN db=%s app=%s' % (name, f['AppName']))
        try:
            self.db = mariadb(None if name.lower() == 'master' else name)
        except pymysql.MySQLError as e:
            msg = 'Cannot open database "%s" requested by the login. The login failed.' % name
            log(self.cid, msg + ' ' + str(e))
            self.reply(error_token(4060, msg, 1, 11) + done(0xFD, 0x0002, 0, 0))
            return
        r = (envchange(1, bv(name), bv('master')) + envchange(7, b'\x05' + COLLATION, b'\x00')
             + envchange(2, bv('us_english'), bv('')))
        ack = bytes([1]) + bytes.fromhex('74000004') + bv('Microsoft SQL Server') + bytes([13, 0, 0x0F, 0xA0])
        r += b'\xAD' + struct.pack('<H', len(ack)) + ack
        r += envchange(4, bv(str(self.pkt)), bv('4096'))
        self.reply(r + done(0xFD, 0, 0, 0))

    def tm(self, p):
        i = parse_all_headers(p)
        rt = struct.unpack_from('<H', p, i)[0]
        cur = self.db.cursor()
        try:
            if rt == 5:
                iso = p[i + 2]
                level = {1: 'READ UNCOMMITTED', 2: 'READ COMMITTED', 3: 'REPEATABLE READ', 4: 'SERIALIZABLE', 5: 'REPEATABLE READ'}.get(iso)
                if level:
                    cur.execute('SET TRANSACTION ISOLATION LEVEL ' + level)
                cur.execute('START TRANSACTION')
                with _lock:
                    _next_tx[0] += 1
                    self.tx = _next_tx[0]
                log(self.cid, 'BEGIN TRAN')
                return envchange(8, b'\x08' + struct.pack('<Q', self.tx), b'\x00') + done()
            if rt in (7, 8):
                cur.execute('COMMIT' if rt == 7 else 'ROLLBACK')
                log(self.cid, 'COMMIT' if rt == 7 else 'ROLLBACK')
                old, self.tx = self.tx, 0
                return envchange(9 if rt == 7 else 10, b'\x00', b'\x08' + struct.pack('<Q', old)) + done()
            if rt == 9:
                return done()
            return error_token(50000, 'unsupported transaction request %d' % rt) + done(0xFD, 0x0002, 0, 0)
        except pymysql.MySQLError as e:
            return error_token(50000, str(e)) + done(0xFD, 0x0002, 0, 0)

    def rpc(self, p):
        body = b''
        for name, params in parse_rpc(p):
            if name == 'sp_executesql':
                sql = params[0][1]
                values = {pn.lower(): literal(v) for pn, v, out in params[2:]}
                body += self.batch(sql, values, True)
            elif name in ('sp_prepexec', 'sp_execute', 'sp_prepare', 'sp_unprepare'):
                body += error_token(50000, '%s is not supported' % name) + done(0xFF, 0x0002, 0, 0)
            else:  # a procedure called by name (CommandType.StoredProcedure)
                args = ', '.join(('%s = %s' % (pn, literal(v))) if pn else literal(v) for pn, v, out in params)
                body += self.batch('EXEC %s %s' % (name, args), None, True)
            body += b'\x79' + struct.pack('<i', 0) + done(0xFE, 0x0001, 0xE0, 0)
        if body.endswith(done(0xFE, 0x0001, 0xE0, 0)):
            body = body[:-13] + done(0xFE, 0, 0xE0, 0)
        return body

    def batch(self, sql, params, in_proc):
        tok = 0xFF if in_proc else 0xFD
        log(self.cid, ('RPC ' if in_proc else 'BATCH ') + sql.replace('\n', ' ')[:3000] + (' %s' % params if params else ''))
        out = b''
        try:
            stmts = tsql.translate_batch(sql, self.ctx, params)
        except tsql.Untranslatable as e:
            msg = 'Statement not translated (%s): %s' % (e, sql)
            log(self.cid, 'UNTRANSLATED ' + msg)
            return error_token(50000, msg) + done(tok, 0x0002, 0, 0)
        except Exception as e:
            msg = 'Statement not translated (%s): %s' % (e, sql)
            log(self.cid, 'UNTRANSLATED ' + msg + '\n' + traceback.format_exc())
            return error_token(50000, msg) + done(tok, 0x0002, 0, 0)
        rowcount = -1
        for original, translated in stmts:
            for q in translated:
                if rowcount >= 0:
                    q = q.replace('ROW_COUNT()', str(rowcount))
                log(self.cid, '  -> ' + q.replace('\n', ' ')[:3000])
                cur = self.db.cursor()
                try:
                    cur.execute(q)
                except pymysql.MySQLError as e:
                    code = e.args[0] if e.args else 0
                    msg = '%s (MariaDB %s) in: %s' % (e.args[1] if len(e.args) > 1 else e, code, original)
                    log(self.cid, 'FAILED ' + msg + ' | ' + q)
                    return out + error_token(ERRNO.get(code, 50000), msg) + done(tok, 0x0002, 0, 0)
                if self.ctx.pop('created_db', None):
                    name = q.split('`')[1]
                    with mariadb(name) as c:
                        system_objects(c, name)
                if q.upper().startswith('USE '):
                    name = q.split('`')[1]
                    out += envchange(1, bv(name), bv(''))
                if cur.description:
                    while cur.description:  # a procedure may return several result sets
                        rows = cur.fetchall()
                        kinds = column_kinds(cur._result.fields, rows)
                        out += resultset([d[0] for d in cur.description], kinds, rows, tok)
                        rowcount = len(rows)
                        if not cur.nextset():
                            break
                else:
                    rowcount = max(cur.rowcount, 0)
                    verb = q.lstrip()[:6].upper()
                    if verb in ('INSERT', 'UPDATE', 'DELETE', 'REPLAC') and not self.ctx['nocount']:
                        out += done(tok, 0x0011, {'INSERT': 0xC3, 'UPDATE': 0xC5, 'DELETE': 0xC4}.get(verb, 0xC3), rowcount)
                    else:
                        out += done(tok, 0x0001, 0, 0)
        return out


def serve(port, logfile):
    global LOG
    LOG = open(logfile, 'a', encoding='utf-8')
    srv = socket.socket()
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind(('127.0.0.1', port))
    srv.listen(64)
    log(0, 'listening on 127.0.0.1:%d, MariaDB 127.0.0.1:3307' % port)
    n = 0
    while True:
        c, _ = srv.accept()
        c.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
        n += 1
        threading.Thread(target=Session(c, n).run, daemon=True).start()


def load(dbname, script):
    """Create dbname (with the catalog objects) if missing and run a T-SQL script in it."""
    c = mariadb()
    with c.cursor() as cur:
        cur.execute("SELECT 1 FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = %s", (dbname,))
        if not cur.fetchone():
            cur.execute('CREATE DATABASE `%s`' % dbname)
        cur.execute('USE `%s`' % dbname)
    system_objects(c, dbname)
    ctx = {'nocount': False}
    for b in tsql.split_go(open(script, encoding='utf-8-sig').read()):
        for original, stmts in tsql.translate_batch(b, ctx):
            for q in stmts:
                with c.cursor() as cur:
                    try:
                        cur.execute(q)
                    except pymysql.MySQLError as e:
                        sys.exit('%s: %s\n%s\n-> %s' % (script, e, original, q))


if __name__ == '__main__':
    if sys.argv[1] == 'serve':
        serve(int(sys.argv[2]), sys.argv[3])
    elif sys.argv[1] == 'load':
        load(sys.argv[2], sys.argv[3])
