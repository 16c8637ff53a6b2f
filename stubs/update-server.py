#!/usr/bin/env python3
# Stand-in for the product's update server (http://update-server.example/download/v.php).
# The program reaches it through a proxy setting: http_proxy=http://127.0.0.1:PORT.
# Start:  python3 stubs/update-server.py --port 8808 --versions FILE
# FILE holds one program a line: name, newest version, download address, e.g.
#   Bridavan 2.86 http://update-server.example/indir/Bridavan-2.86.zip
#   Konsol 1.4 http://update-server.example/indir/Konsol.exe
# v.php?v=VERSION asks for Bridavan, v.php?k=VERSION for Konsol: the answer is the download
# address when VERSION is older than the newest, else an empty body. Any other path is a
# download, served from the versions file's folder by its file name.
import argparse, os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

ap = argparse.ArgumentParser()
ap.add_argument('--port', type=int, required=True)
ap.add_argument('--versions', required=True)
ayar = ap.parse_args()
ADLAR = {'v': 'Bridavan', 'k': 'Konsol'}


def surum(metin):
    return [int(p) for p in metin.strip().split('.')]


def eskimi(istenen, yeni):
    a, b = surum(istenen), surum(yeni)
    n = max(len(a), len(b))
    return a + [0] * (n - len(a)) < b + [0] * (n - len(b))


class Isleyici(BaseHTTPRequestHandler):
    def do_GET(self):
        adres = urlsplit(self.path)
        if adres.path.endswith('/v.php'):
            cevap = b''
            with open(ayar.versions, encoding='utf-8') as f:
                surumler = {s.split()[0]: s.split()[1:3] for s in f if s.strip()}
            for anahtar, degerler in parse_qs(adres.query).items():
                yeni = surumler.get(ADLAR.get(anahtar))
                if yeni and eskimi(degerler[0], yeni[0]):
                    cevap = yeni[1].encode()
            return self.gonder(200, cevap)
        yol = os.path.join(os.path.dirname(os.path.abspath(ayar.versions)), os.path.basename(adres.path))
        if not os.path.isfile(yol):
            return self.gonder(404, b'')
        with open(yol, 'rb') as f:
            self.gonder(200, f.read())

    def gonder(self, kod, govde):
        self.send_response(kod)
        self.send_header('Content-Length', str(len(govde)))
        self.end_headers()
        self.wfile.write(govde)


sunucu = ThreadingHTTPServer(('127.0.0.1', ayar.port), Isleyici)
print('update-server stand-in ready on 127.0.0.1:%d' % ayar.port, flush=True)
sunucu.serve_forever()
