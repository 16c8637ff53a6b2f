#!/usr/bin/env python3
# A stand-in for Microsoft SQL Server for this project's database jobs (listing the
# databases, BACKUP DATABASE). It speaks a small part of TDS (MS-TDS: PRELOGIN without
# TLS, LOGIN7 with SQL logins, SQL batch, RPC sp_executesql); it is not a database engine.
# Start:  python3 stubs/sqlserver.py --port 14330 --data DIR --login sa:PASSWORD [--login U:P ...]
# Each entry (file or folder) of DIR is a database; its backup is the file's bytes, or a
# tar of the folder. Any statement other than those two gets an error, never a result.
import argparse, os, re, shutil, socketserver, struct, sys, tarfile, threading

SELECT_DBS = re.compile(r'\s*select\s+name\s+from\s+sys\.databases\s*;?\s*', re.I)
BACKUP = re.compile(r'\s*backup\s+database\s+(@\w+|\[[^\]]+\])\s+to\s+disk\s*=\s*(@\w+)\s*;?\s*', re.I)
COLLATION = bytes.fromhex('0904d00034')            # SQL_Latin1_General_CP1_CI_AS
VERSION = bytes([15, 0, 0x07, 0xD0])               # 15.0.2000 (SQL Server 2019)
DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
D_MORE, D_ERROR, D_COUNT, D_ATTN = 0x01, 0x02, 0x10, 0x20


def uni(s): return s.encode('utf-16-le')
def b_varchar(s): return bytes([len(s)]) + uni(s)
def us_varchar(s): return struct.pack('<H', len(s)) + uni(s)
def token(tok, body): return struct.pack('<BH', tok, len(body)) + body
def envchange(kind, new, old): return token(0xE3, bytes([kind]) + new + old)
def done(tok=DONE, status=0, cmd=0, rows=0): return struct.pack('<BHHQ', tok, status, cmd, rows)


def message(num, text, cls=16, state=1, tok=0xAA):   # ERROR (0xAA) or INFO (0xAB)
    return token(tok, struct.pack('<IBB', num, state, cls) + us_varchar(text)
                 + b_varchar('sqlserver-stub') + b_varchar('') + struct.pack('<I', 1))


class Failure(Exception):
    def __init__(self, num, text, cls=16):
        super().__init__(text)
        self.token = message(num, text, cls)


def read_value(d, p, typ):
    """Decode one RPC parameter value (TYPE_INFO + value) at d[p:]; return (str or None, p)."""
    if typ in (0xE7, 0xEF, 0xA7, 0xAF):              # (n)varchar / (n)char
        maxlen, = struct.unpack_from('<H', d, p); p += 7   # max length + collation
        if maxlen == 0xFFFF:                              # (n)varchar(max): PLP chunks
            total, = struct.unpack_from('<Q', d, p); p += 8
            raw = None if total == 0xFFFFFFFFFFFFFFFF else b''
            while raw is not None:
                n, = struct.unpack_from('<I', d, p); p += 4
                if n == 0: break
                raw += d[p:p + n]; p += n
        else:
            n, = struct.unpack_from('<H', d, p); p += 2
            raw = None if n == 0xFFFF else d[p:p + n]; p += 0 if raw is None else n
    elif typ in (0x63, 0x23):                         # ntext / text
        p += 9
        n, = struct.unpack_from('<i', d, p); p += 4
        raw = None if n < 0 else d[p:p + n]; p += max(n, 0)
    else:
        raise Failure(8016, 'The stand-in reads only string parameters (got TDS type 0x%02X).' % typ)
    if raw is None: return None, p
    return raw.decode('utf-16-le' if typ in (0xE7, 0xEF, 0x63) else 'cp1252'), p


def parse_rpc(d):
    p, = struct.unpack_from('<I', d)                   # skip ALL_HEADERS
    n, = struct.unpack_from('<H', d, p); p += 2
    if n == 0xFFFF: proc, = struct.unpack_from('<H', d, p); p += 2
    else: proc = d[p:p + 2 * n].decode('utf-16-le'); p += 2 * n
    p += 2                                             # option flags
    params = []
    while p < len(d) and d[p] not in (0x80, 0xFE, 0xFF):   # stop at a batch separator
        n = d[p]; name = d[p + 1:p + 1 + 2 * n].decode('utf-16-le'); p += 2 + 2 * n
        value, p = read_value(d, p + 1, d[p])
        params.append((name, value))
    return proc, params


class Session(socketserver.BaseRequestHandler):
    spids = iter(range(51, 1 << 15))

    def setup(self):
        self.size, self.packet_id, self.spid = 4096, 0, next(Session.spids)

    def recv_exact(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk: raise EOFError
            buf += chunk
        return buf

    def receive(self):                                 # one message: packets up to EOM
        data, first = b'', None
        while True:
            typ, status, length = struct.unpack('>BBH', self.recv_exact(8)[:4])
            first = first or (typ, status)
            data += self.recv_exact(length - 8)
            if status & 1: return first[0], first[1], data

    def send(self, data, typ=0x04):
        step = self.size - 8
        for i in range(0, max(len(data), 1), step):
            chunk, last = data[i:i + step], i + step >= len(data)
            self.packet_id = (self.packet_id + 1) % 256
            head = struct.pack('>BBHHBB', typ, 1 if last else 0, len(chunk) + 8, self.spid, self.packet_id, 0)
            self.request.sendall(head + chunk)

    def handle(self):
        try:
            typ, _, data = self.receive()
            if typ == 0x12:                            # PRELOGIN: answer ENCRYPT_NOT_SUP
                opts = [(0, VERSION + b'\0\0'), (1, b'\x02'), (2, b'\0'), (4, b'\0')]
                off, head, body = 5 * len(opts) + 1, b'', b''
                for o, v in opts:
                    head += struct.pack('>BHH', o, off + len(body), len(v)); body += v
                self.send(head + b'\xff' + body)
                typ, _, data = self.receive()
            if typ != 0x10 or not self.login(data): return
            while True:
                typ, status, data = self.receive()
                reply = envchange(18, b'\0', b'\0') if status & 0x18 else b''   # reset ack
                if typ == 0x06:                        # attention: acknowledge it
                    self.send(done(status=D_ATTN)); continue
                try:
                    reply += self.request_reply(typ, data)
                except Failure as f:
                    print('sqlserver-stub: error sent:', f, file=sys.stderr, flush=True)
                    reply += f.token + done(DONEPROC if typ == 3 else DONE, D_ERROR)
                except (struct.error, IndexError, UnicodeDecodeError):
                    reply += message(8009, 'The stand-in could not decode the request.') + done(status=D_ERROR)
                self.send(reply)
        except (EOFError, ConnectionError):
            pass

    def login(self, d):
        def field(off):
            ib, cch = struct.unpack_from('<HH', d, off)
            return d[ib:ib + 2 * cch]
        user = field(40).decode('utf-16-le')
        password = bytes(((b ^ 0xA5) >> 4) | (((b ^ 0xA5) & 15) << 4) for b in field(44)).decode('utf-16-le')
        if d[25] & 0x80:                               # fIntSecurity: SSPI is not served
            err = message(18452, 'Login failed. The login is from an untrusted domain and cannot be '
                                 'used with Integrated authentication.', 14)
        elif (user, password) not in self.server.logins:
            err = message(18456, "Login failed for user '%s'." % user, 14)
        else:
            size = struct.unpack_from('<I', d, 8)[0] or 4096
            ack = b'\x01' + d[4:8][::-1] + b_varchar('Microsoft SQL Server') + VERSION
            self.send(envchange(1, b_varchar('master'), b_varchar('master'))
                      + envchange(7, b'\x05' + COLLATION, b'\0')
                      + envchange(2, b_varchar('us_english'), b'\0')
                      + token(0xAD, ack)
                      + envchange(4, b_varchar(str(size)), b_varchar(str(self.size)))
                      + done())
            self.size = size
            return True
        print('sqlserver-stub: login refused for %r' % user, file=sys.stderr, flush=True)
        self.send(err + done(status=D_ERROR))
        return False

    def request_reply(self, typ, d):
        if typ == 0x01:                                # SQL batch
            text = d[struct.unpack_from('<I', d)[0]:].decode('utf-16-le')
            return self.statement(text, {}) + done()
        if typ != 0x03:
            raise Failure(40000, 'The stand-in does not serve TDS requests of type 0x%02X.' % typ)
        proc, params = parse_rpc(d)
        if proc != 10 and str(proc).lower() not in ('sp_executesql', 'sys.sp_executesql'):
            raise Failure(2812, "Could not find stored procedure '%s'." % proc)
        if not params or params[0][1] is None:
            raise Failure(201, "Procedure sp_executesql expects parameter '@statement'.")
        values = {name.lower(): value for name, value in params[2:]}
        return (self.statement(params[0][1], values, DONEINPROC)
                + struct.pack('<Bi', 0x79, 0) + done(DONEPROC))

    def statement(self, text, values, tok=DONE):
        more = D_MORE if tok == DONEINPROC else 0
        data = self.server.data
        if SELECT_DBS.fullmatch(text):
            names = sorted(os.listdir(data))
            meta = struct.pack('<HIH', 1, 0, 0) + b'\xE7' + struct.pack('<H', 256) + COLLATION + b_varchar('name')
            rows = b''.join(b'\xD1' + struct.pack('<H', 2 * len(n)) + uni(n) for n in names)
            return b'\x81' + meta + rows + done(tok, D_COUNT | more, 0xC1, len(names))
        m = BACKUP.fullmatch(text)
        if not m:
            raise Failure(102, 'The stand-in serves only "SELECT name from sys.databases" and '
                               '"BACKUP DATABASE @db TO DISK = @file"; not: %s' % text.strip())
        def value(ref):
            if ref.startswith('['): return ref[1:-1]
            if values.get(ref.lower()) is None:
                raise Failure(137, 'Must declare the scalar variable "%s".' % ref, 15)
            return values[ref.lower()]
        db, target = value(m.group(1)), value(m.group(2))
        entry = [e for e in sorted(os.listdir(data)) if e.lower() == db.lower()][:1]
        if not entry:
            raise Failure(911, "Database '%s' does not exist. Make sure that the name is entered correctly. "
                               "BACKUP DATABASE is terminating abnormally." % db)
        source, path = os.path.join(data, entry[0]), target.replace('\\', '/')
        try:
            if os.path.isdir(source):
                with tarfile.open(path, 'w') as tar: tar.add(source, arcname=entry[0])
            else:
                shutil.copyfile(source, path)
        except OSError as e:
            raise Failure(3201, "Cannot open backup device '%s'. Operating system error %d(%s). "
                                "BACKUP DATABASE is terminating abnormally." % (target, e.errno or 0, e.strerror))
        note = "BACKUP DATABASE successfully wrote database '%s' (%d bytes) to '%s'." % (
            entry[0], os.path.getsize(path), path)
        return message(3014, note, 0, tok=0xAB) + done(tok, more, 0)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = allow_reuse_address = True


def main():
    ap = argparse.ArgumentParser(description='TDS stand-in for Microsoft SQL Server (see the top of this file)')
    ap.add_argument('--port', type=int, required=True)
    ap.add_argument('--data', required=True, help='folder whose entries are the databases')
    ap.add_argument('--login', action='append', required=True, metavar='USER:PASSWORD')
    a = ap.parse_args()
    server = Server(('127.0.0.1', a.port), Session)
    server.data, server.logins = a.data, {tuple(x.split(':', 1)) for x in a.login}
    print('sqlserver stand-in ready on 127.0.0.1:%d, databases from %s' % (a.port, a.data), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
