#!/usr/bin/env python3
# Stand-in for Microsoft SQL Server (the clip database, catalog Solsavel), which can't be had here.
# It speaks TDS 7.x as System.Data.SqlClient uses it: pre-login (no encryption), login (any user,
# no password check), transaction manager requests (begin, commit, rollback), SQL batches and RPC
# calls of stored procedures with typed parameters; it answers with typed result sets, return
# status and done tokens, and errors as ERROR tokens. The data is kept in an SQLite file.
# The catalog is read from a folder of .sql files (default: 031_RenlerixSolsavelBackEndDatabase/sql):
# tables.sql is run at start (it makes the tables a data file lacks); procedures.sql holds the
# stored procedures, each as
#   CREATE PROCEDURE Name @Param1, @Param2 AS
#   <SQLite statements, taking @Param1 ...>;
#   GO
# Every statement that returns rows gives one result set. A result column takes the type declared
# in the tables for a column of its name (INT, BIGINT, BIT, FLOAT, DATETIME, NVARCHAR, IMAGE), a
# column named "Name [TYPE]" that type under the name Name, any other the type of its first value.
# Usage: tds_server.py [--host 127.0.0.1] [--port 14330] [--data Solsavel.db] [--catalog DIR]
import argparse, datetime, os, re, signal, socket, socketserver, sqlite3, struct, sys, threading, uuid

HERE = os.path.dirname(os.path.abspath(__file__))

# Packet types (client to server) and tokens.
BATCH, RPC, ATTENTION, TRANSACTION, LOGIN7, PRELOGIN, REPLY = 0x01, 0x03, 0x06, 0x0E, 0x10, 0x12, 0x04
COLMETADATA, ROW, RETURNSTATUS, ERROR, LOGINACK, ENVCHANGE = 0x81, 0xD1, 0x79, 0xAA, 0xAD, 0xE3
DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x01, 0x02, 0x10, 0x20

# Result column types: TDS type with its length.
INT4, INT8, BIT, FLOAT, DATETIME, NVARCHAR, VARBINARY = 'int', 'bigint', 'bit', 'float', 'datetime', 'nvarchar', 'varbinary'
DECLARED = {'INT': INT4, 'INTEGER': INT4, 'BIGINT': INT8, 'BIT': BIT, 'FLOAT': FLOAT, 'REAL': FLOAT,
            'DATETIME': DATETIME, 'NVARCHAR': NVARCHAR, 'VARCHAR': NVARCHAR, 'TEXT': NVARCHAR,
            'IMAGE': VARBINARY, 'VARBINARY': VARBINARY, 'BLOB': VARBINARY}
# Latin1_General, case-insensitive (code page 1252).
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
EPOCH = datetime.datetime(1900, 1, 1)


class SqlError(Exception):
    def __init__(self, number, message):
        Exception.__init__(self, message)
        self.number = number


# ---------------------------------------------------------------------------------------------
# Catalog

class Catalog:
    """The tables' declared column types and the stored procedures, read from the catalog folder."""

    def __init__(self, folder, data):
        self.procedures = {}
        text = open(os.path.join(folder, 'procedures.sql'), encoding='utf-8').read()
        for block in re.split(r'^GO\s*$', text, flags=re.M | re.I):
            m = re.search(r'^CREATE\s+PROCEDURE\s+(\w+)(.*?)\bAS\b(.*)', block, re.S | re.I | re.M)
            if m:
                params = [p.strip().lstrip('@') for p in m.group(2).split(',') if p.strip()]
                self.procedures[m.group(1).lower()] = (m.group(1), params, statements(m.group(3)))
        db = connect(data)
        db.executescript(open(os.path.join(folder, 'tables.sql'), encoding='utf-8').read())
        self.types = {}
        for (table,) in db.execute("SELECT name FROM sqlite_master WHERE type = 'table'").fetchall():
            for column in db.execute('PRAGMA table_info("%s")' % table):
                declared = DECLARED.get(re.sub(r'\(.*', '', column[2]).strip().upper())
                if declared:
                    self.types.setdefault(column[1].lower(), declared)
        db.close()


def statements(text):
    """The SQL statements of text, in order (a missing last semicolon is added)."""
    result, current = [], ''
    for part in (text.rstrip().rstrip(';') + ';').split(';')[:-1]:
        current += part + ';'
        if sqlite3.complete_statement(current):
            if re.sub(r'--[^\n]*', '', current).strip(' \t\r\n;'):
                result.append(current.strip())
            current = ''
    return result


def connect(data):
    db = sqlite3.connect(data, timeout=30, isolation_level=None, check_same_thread=False)
    db.execute('PRAGMA foreign_keys = ON')
    db.create_function('NEWID', 0, lambda: str(uuid.uuid4()))   # SQL Server's new GUID
    db.execute('PRAGMA journal_mode = WAL')
    return db


# ---------------------------------------------------------------------------------------------
# Reading what the client sends

class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        if self.pos + n > len(self.data):
            raise SqlError(4002, 'The incoming tabular data stream (TDS) protocol stream is incorrect.')
        b = self.data[self.pos:self.pos + n]
        self.pos += n
        return b

    def unpack(self, fmt):
        return struct.unpack('<' + fmt, self.take(struct.calcsize('<' + fmt)))[0]

    def b_varchar(self):
        return self.take(self.unpack('B') * 2).decode('utf-16-le')

    def skip_all_headers(self):
        total = self.unpack('I')
        self.pos += total - 4

    def at_end(self):
        return self.pos >= len(self.data)


def read_type_info(r):
    """(type, size, scale) of a parameter's TYPE_INFO."""
    t = r.unpack('B')
    if t in (0x30, 0x32):                                  # tinyint, bit
        return t, 1, 0
    if t == 0x34:                                          # smallint
        return t, 2, 0
    if t in (0x38, 0x3B, 0x3A):                            # int, real, smalldatetime
        return t, 4, 0
    if t in (0x7F, 0x3E, 0x3D):                            # bigint, float, datetime
        return t, 8, 0
    if t in (0x26, 0x68, 0x6D, 0x6F, 0x24):                # intn, bitn, floatn, datetimen, guid
        return t, r.unpack('B'), 0
    if t in (0x6A, 0x6C):                                  # decimal, numeric
        size, _, scale = r.take(3)
        return t, size, scale
    if t in (0xA7, 0xAF, 0xE7, 0xEF):                      # varchar, char, nvarchar, nchar
        size = r.unpack('H')
        r.take(5)
        return t, size, 0
    if t in (0xA5, 0xAD):                                  # varbinary, binary
        return t, r.unpack('H'), 0
    raise SqlError(8016, 'The parameter type 0x%02X is not supported.' % t)


def read_value(r, t, size, scale):
    """A parameter value, as SQLite keeps it."""
    if t in (0x30, 0x32, 0x34, 0x38, 0x3B, 0x3A, 0x7F, 0x3E, 0x3D):
        raw = r.take(size)
    elif t in (0xA7, 0xAF, 0xE7, 0xEF, 0xA5, 0xAD):
        if size == 0xFFFF:                                 # (max): partially length-prefixed
            total = r.unpack('Q')
            if total == 0xFFFFFFFFFFFFFFFF:
                return None
            raw = b''
            while True:
                chunk = r.unpack('I')
                if chunk == 0:
                    break
                raw += r.take(chunk)
        else:
            n = r.unpack('H')
            if n == 0xFFFF:
                return None
            raw = r.take(n)
    else:
        n = r.unpack('B')
        if n == 0:
            return None
        raw = r.take(n)
    if t in (0xE7, 0xEF):
        return raw.decode('utf-16-le')
    if t in (0xA7, 0xAF):
        return raw.decode('cp1252')
    if t in (0xA5, 0xAD):
        return raw
    if t == 0x24:
        return str(uuid.UUID(bytes_le=raw))
    if t in (0x3B, 0x3E) or (t == 0x6D):
        return struct.unpack('<f' if len(raw) == 4 else '<d', raw)[0]
    if t in (0x3D, 0x3A) or t == 0x6F:
        if len(raw) == 4:
            days, minutes = struct.unpack('<HH', raw)
            value = EPOCH + datetime.timedelta(days=days, minutes=minutes)
        else:
            days, ticks = struct.unpack('<iI', raw)
            value = EPOCH + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
        return value.isoformat(' ', 'milliseconds')
    if t in (0x6A, 0x6C):
        number = int.from_bytes(raw[1:], 'little') * (1 if raw[0] else -1)
        return number / 10 ** scale if scale else number
    if t == 0x30:
        return raw[0]
    return int.from_bytes(raw, 'little', signed=True)     # int, bit


# ---------------------------------------------------------------------------------------------
# Writing what the server answers

def b_varchar(s):
    return struct.pack('<B', len(s)) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def env_change(kind, new, old):
    body = struct.pack('<B', kind) + new + old
    return struct.pack('<BH', ENVCHANGE, len(body)) + body


def done(token, status, count=0):
    return struct.pack('<BHHQ', token, status, 0xC1 if token == DONE else 0, count)


def error(number, message, procedure=''):
    body = struct.pack('<iBB', number, 1, 16) + us_varchar(message) + b_varchar('SqlServer') + b_varchar(procedure) + struct.pack('<i', 1)
    return struct.pack('<BH', ERROR, len(body)) + body


def column_type(catalog, name, values):
    declared = catalog.types.get(name.lower())
    if declared:
        return declared
    for v in values:
        if isinstance(v, int):
            return INT4 if -2 ** 31 <= v < 2 ** 31 else INT8
        if isinstance(v, float):
            return FLOAT
        if isinstance(v, bytes):
            return VARBINARY
        if v is not None:
            return NVARCHAR
    return NVARCHAR


def long_values(kind, values):
    """Whether the column needs the (max) form: a value longer than 4000 characters or 8000 bytes."""
    if kind == NVARCHAR:
        return any(v is not None and len(str(v)) > 4000 for v in values)
    return any(isinstance(v, (bytes, str)) and len(v) > 8000 for v in values)


def column_metadata(names, kinds, longs):
    out = struct.pack('<BH', COLMETADATA, len(names))
    for name, kind, long_ in zip(names, kinds, longs):
        out += struct.pack('<IH', 0, 0x0001)               # user type, flags (nullable)
        if kind in (INT4, INT8):
            out += struct.pack('<BB', 0x26, 4 if kind == INT4 else 8)
        elif kind == BIT:
            out += struct.pack('<BB', 0x68, 1)
        elif kind == FLOAT:
            out += struct.pack('<BB', 0x6D, 8)
        elif kind == DATETIME:
            out += struct.pack('<BB', 0x6F, 8)
        elif kind == NVARCHAR:
            out += struct.pack('<BH', 0xE7, 0xFFFF if long_ else 8000) + COLLATION
        else:
            out += struct.pack('<BH', 0xA5, 0xFFFF if long_ else 8000)
        out += b_varchar(name)
    return out


def plp(raw):
    if raw is None:
        return struct.pack('<Q', 0xFFFFFFFFFFFFFFFF)
    return struct.pack('<QI', len(raw), len(raw)) + raw + struct.pack('<I', 0) if raw else struct.pack('<QI', 0, 0)


def encode(kind, long_, v):
    if kind in (INT4, INT8, BIT, FLOAT, DATETIME):
        if v is None or v == '':
            return b'\x00'
        if kind == INT4:
            return struct.pack('<Bi', 4, int(v))
        if kind == INT8:
            return struct.pack('<Bq', 8, int(v))
        if kind == BIT:
            return struct.pack('<BB', 1, 1 if int(v) else 0)
        if kind == FLOAT:
            return struct.pack('<Bd', 8, float(v))
        value = datetime.datetime.fromisoformat(str(v))
        days = (value.date() - EPOCH.date()).days
        ticks = round((value - datetime.datetime.combine(value.date(), datetime.time())).total_seconds() * 300)
        if ticks >= 300 * 86400:
            days, ticks = days + 1, 0
        return struct.pack('<BiI', 8, days, ticks)
    if kind == NVARCHAR:
        raw = None if v is None else (v.decode('cp1252') if isinstance(v, bytes) else str(v)).encode('utf-16-le')
    else:
        raw = None if v is None else (v if isinstance(v, bytes) else str(v).encode('utf-8'))
    if long_:
        return plp(raw)
    return struct.pack('<H', 0xFFFF) if raw is None else struct.pack('<H', len(raw)) + raw


def result_set(catalog, cursor):
    """COLMETADATA and ROW tokens of the cursor's rows, and the row count."""
    names, kinds = [], []
    rows = cursor.fetchall()
    for i, d in enumerate(cursor.description):
        m = re.match(r'(.*?)\s*\[(\w+)\]$', d[0])
        names.append(m.group(1) if m else d[0])
        kinds.append(DECLARED[m.group(2).upper()] if m else column_type(catalog, d[0], [row[i] for row in rows]))
    longs = [k in (NVARCHAR, VARBINARY) and long_values(k, [row[i] for row in rows]) for i, k in enumerate(kinds)]
    out = bytearray(column_metadata(names, kinds, longs))
    for row in rows:
        out.append(ROW)
        for kind, long_, v in zip(kinds, longs, row):
            out += encode(kind, long_, v)
    return bytes(out), len(rows)


# ---------------------------------------------------------------------------------------------
# One client connection

class Session(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size = 4096
        self.db = None
        self.transaction = 0
        self.spid = 51 + threading.get_ident() % 1000

    def handle(self):
        server = self.server
        with server.lock:
            server.sessions.add(self.request)
        try:
            while True:
                kind, status, data = self.receive()
                if kind is None:
                    return
                if status & 0x08 and self.db is not None and self.db.in_transaction:
                    self.db.execute('ROLLBACK')            # reset of a pooled connection
                if kind == PRELOGIN:
                    self.send(self.prelogin())
                elif kind == LOGIN7:
                    answer = self.login(data)
                    self.send(answer)
                    if self.db is None:
                        return
                elif self.db is None:
                    return
                elif kind == ATTENTION:
                    self.send(done(DONE, DONE_ATTN))
                else:
                    self.send(self.request_answer(kind, data))
        except (ConnectionError, OSError):
            pass
        finally:
            with server.lock:
                server.sessions.discard(self.request)
            if self.db is not None:
                self.db.close()

    def receive(self):
        """The next message: its type, the status of its first packet and its data."""
        kind, status, data = None, 0, b''
        while True:
            header = self.read(8)
            if header is None:
                return None, 0, b''
            t, s, length = struct.unpack('>BBH', header[:4])
            if kind is None:
                kind, status = t, s
            data += self.read(length - 8) or b''
            if s & 0x01:
                return kind, status, data

    def read(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                return None
            buf += chunk
        return buf

    def send(self, payload):
        size = self.packet_size - 8
        parts = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        out = b''
        for i, part in enumerate(parts):
            out += struct.pack('>BBHHBB', REPLY, 1 if i == len(parts) - 1 else 0, len(part) + 8, self.spid, (i + 1) % 256, 0) + part
        self.request.sendall(out)

    def prelogin(self):
        options = [(0x00, struct.pack('>BBHH', 12, 0, 2000, 0)),   # version
                   (0x01, b'\x02'),                                # encryption not supported
                   (0x02, b'\x00'),                                # instance: ok
                   (0x03, b''),                                    # thread id
                   (0x04, b'\x00')]                                # no MARS
        offset = len(options) * 5 + 1
        head, body = b'', b''
        for token, value in options:
            head += struct.pack('>BHH', token, offset + len(body), len(value))
            body += value
        return head + b'\xFF' + body

    def login(self, data):
        version = struct.unpack('<I', data[4:8])[0]
        requested = struct.unpack('<I', data[8:12])[0]
        integrated = data[25] & 0x80

        def field(at):
            offset, count = struct.unpack('<HH', data[at:at + 4])
            return data[offset:offset + count * 2].decode('utf-16-le')
        database = field(68) or 'Solsavel'
        if integrated:
            return error(18452, 'Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.') + done(DONE, DONE_ERROR)
        if database.lower() != 'solsavel':
            return error(4060, 'Cannot open database "%s" requested by the login. The login failed.' % database) + done(DONE, DONE_ERROR)
        self.db = connect(self.server.data)
        if 512 <= requested <= 32767:
            self.packet_size = requested
        tds = version if version in (0x72090002, 0x730B0003, 0x74000004) else 0x74000004
        ack = struct.pack('<B', 1) + struct.pack('>I', tds) + b_varchar('Microsoft SQL Server') + bytes([12, 0, 0x07, 0xD0])
        return (env_change(1, b_varchar('Solsavel'), b_varchar('master'))
                + env_change(7, struct.pack('<B', 5) + COLLATION, b'\x00')
                + struct.pack('<BH', LOGINACK, len(ack)) + ack
                + env_change(4, b_varchar(str(self.packet_size)), b_varchar('4096'))
                + done(DONE, 0))

    def request_answer(self, kind, data):
        r = Reader(data)
        try:
            if kind in (BATCH, RPC, TRANSACTION) and len(data) >= 4 and struct.unpack('<I', data[:4])[0] <= len(data):
                r.skip_all_headers()
            if kind == TRANSACTION:
                return self.transaction_request(r)
            if kind == BATCH:
                return self.batch(r.take(len(data) - r.pos).decode('utf-16-le'))
            if kind == RPC:
                out = b''
                while not r.at_end():
                    out += self.rpc(r)
                    if not r.at_end() and r.data[r.pos] in (0x80, 0xFF):
                        r.pos += 1                         # next call of the batch
                return out
            raise SqlError(4002, 'The incoming tabular data stream (TDS) protocol stream is incorrect.')
        except SqlError as e:
            return error(e.number, str(e)) + done(DONE, DONE_ERROR)

    def transaction_request(self, r):
        request = r.unpack('H')
        if request == 5:                                   # TM_BEGIN_XACT
            if not self.db.in_transaction:
                self.db.execute('BEGIN')
            self.server.next_transaction += 1
            self.transaction = self.server.next_transaction
            return env_change(8, struct.pack('<BQ', 8, self.transaction), b'\x00') + done(DONE, 0)
        if request in (7, 8):                              # TM_COMMIT_XACT, TM_ROLLBACK_XACT
            if not self.db.in_transaction:
                raise SqlError(3902, 'The %s request has no corresponding BEGIN TRANSACTION.' % ('COMMIT TRANSACTION' if request == 7 else 'ROLLBACK TRANSACTION'))
            try:
                self.db.execute('COMMIT' if request == 7 else 'ROLLBACK')
            except sqlite3.Error as e:
                self.db.execute('ROLLBACK')
                raise SqlError(3902, str(e))
            ended, self.transaction = self.transaction, 0
            return env_change(9 if request == 7 else 10, b'\x00', struct.pack('<BQ', 8, ended)) + done(DONE, 0)
        raise SqlError(3910, 'Transaction manager request %d is not supported.' % request)

    def batch(self, text):
        out = b''
        for statement in statements(text):
            try:
                cursor = self.db.execute(statement)
            except sqlite3.Error as e:
                return out + error(50000, str(e)) + done(DONE, DONE_ERROR)
            if cursor.description:
                tokens, count = result_set(self.server.catalog, cursor)
                out += tokens
            else:
                count = max(cursor.rowcount, 0)
            out += done(DONE, DONE_MORE | DONE_COUNT, count)
        return out + done(DONE, 0)

    def rpc(self, r):
        length = r.unpack('H')
        if length == 0xFFFF:
            raise SqlError(2812, 'The special procedure %d is not supported.' % r.unpack('H'))
        name = r.take(length * 2).decode('utf-16-le').split('.')[-1].strip('[]')
        r.unpack('H')                                      # option flags
        values = {}
        while not r.at_end() and r.data[r.pos] not in (0x80, 0xFF):
            param = r.b_varchar().lstrip('@')
            r.unpack('B')                                  # status flags
            t, size, scale = read_type_info(r)
            values[param.lower()] = read_value(r, t, size, scale)
        procedure = self.server.catalog.procedures.get(name.lower())
        if procedure is None:
            return error(2812, "Could not find stored procedure '%s'." % name, name) + done(DONEPROC, DONE_ERROR)
        name, params, body = procedure
        for extra in values:
            if extra not in [p.lower() for p in params]:
                return error(8145, '@%s is not a parameter for procedure %s.' % (extra, name), name) + done(DONEPROC, DONE_ERROR)
        for p in params:
            if p.lower() not in values:
                return error(201, "Procedure or function '%s' expects parameter '@%s', which was not supplied." % (name, p), name) + done(DONEPROC, DONE_ERROR)
        arguments = dict((p, values[p.lower()]) for p in params)
        out = b''
        self.db.execute('SAVEPOINT procedure')
        try:
            for statement in body:
                cursor = self.db.execute(statement, arguments)
                if cursor.description:
                    tokens, count = result_set(self.server.catalog, cursor)
                    out += tokens
                else:
                    count = max(cursor.rowcount, 0)
                out += done(DONEINPROC, DONE_MORE | DONE_COUNT, count)
            self.db.execute('RELEASE procedure')
        except sqlite3.Error as e:
            self.db.execute('ROLLBACK TO procedure')
            self.db.execute('RELEASE procedure')
            return out + error(50000, str(e), name) + done(DONEPROC, DONE_ERROR)
        return out + struct.pack('<Bi', RETURNSTATUS, 0) + done(DONEPROC, 0)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True

    def __init__(self, address, data, catalog):
        self.data, self.catalog = data, catalog
        self.lock = threading.Lock()
        self.sessions = set()
        self.next_transaction = 0
        socketserver.ThreadingTCPServer.__init__(self, address, Session)

    def close_sessions(self):
        with self.lock:
            for s in list(self.sessions):
                try:
                    s.shutdown(socket.SHUT_RDWR)
                except OSError:
                    pass


def main():
    parser = argparse.ArgumentParser(description='SQL Server stand-in serving the Solsavel catalog over TDS.')
    parser.add_argument('--host', default='127.0.0.1')
    parser.add_argument('--port', type=int, default=14330)
    parser.add_argument('--data', default='Solsavel.db', help='SQLite data file (made on first use)')
    parser.add_argument('--catalog', default=os.path.join(HERE, '..', '..', '031_RenlerixSolsavelBackEndDatabase', 'sql'))
    args = parser.parse_args()
    catalog = Catalog(args.catalog, args.data)
    try:
        server = Server((args.host, args.port), args.data, catalog)
    except OSError as e:
        print('SqlServer stand-in: can not listen on %s:%d: %s' % (args.host, args.port, e), flush=True)
        return 1
    print('SqlServer stand-in: listening on %s,%d, catalog Solsavel (%d procedures), data %s'
          % (args.host, args.port, len(catalog.procedures), os.path.abspath(args.data)), flush=True)
    signal.signal(signal.SIGTERM, lambda signum, frame: sys.exit(0))
    try:
        server.serve_forever()
    except (KeyboardInterrupt, SystemExit):
        pass
    finally:
        server.server_close()
        server.close_sessions()
    print('SqlServer stand-in: stopped', flush=True)
    return 0


if __name__ == '__main__':
    sys.exit(main())
