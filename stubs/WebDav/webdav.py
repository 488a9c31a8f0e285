#!/usr/bin/env python3
"""Stand-in for the WebDAV host of 001_CyriTec (CyriTecView's host address, dav.autocadws.com) and its web pages
(OpenInWSHandler's sign-in and open addresses, and the site address). Plain HTTP on 127.0.0.1. Serves a folder on
disk under /dav/, only as the client asks: Basic authentication against users.json beside this file; PROPFIND
Depth 1 (0 also) answering full-URL hrefs with displayname, resourcetype, size, dates and the thumbnail link
(namespace "WS"); PUT, DELETE, COPY and MOVE (Overwrite; a Destination ending in "/" names a folder,
so no file is copied or moved to one).
GET /thumb/<path> returns a thumbnail (an image file itself, else a grey square), without credentials.
GET /main/auth checks Basic credentials and returns a token; GET /main/open?path=&token= shows the opened path;
GET / is the site page. Usage: webdav.py PORT [ROOT_DIR]"""
import base64, email.utils, http.server, json, os, secrets, shutil, struct, sys, zlib
from datetime import datetime, timezone
from urllib.parse import quote, unquote, urlsplit, parse_qs
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
ROOT = sys.argv[2] if len(sys.argv) > 2 else os.path.join(
    os.environ.get('BWSTUBS_RUN') or os.path.expanduser('~/.cache/bwstubs'), 'webdav')
USERS = json.load(open(os.path.join(HERE, 'users.json')))
tokens = {}


def png(w, h, grey):
    row = b'\0' + bytes([grey, grey, grey]) * w
    chunk = lambda t, d: struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d))
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', w, h, 8, 2, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(row * h)) + chunk(b'IEND', b''))


def seed():
    if os.path.isdir(ROOT):
        return
    for d in ('Drawings', 'My Folder'):
        os.makedirs(os.path.join(ROOT, d))
    open(os.path.join(ROOT, 'Drawings', 'plan.dwg'), 'wb').write(b'AC1032' + bytes(250))
    open(os.path.join(ROOT, 'My Folder', 'site view.png'), 'wb').write(png(40, 30, 160))
    open(os.path.join(ROOT, 'logo.png'), 'wb').write(png(16, 16, 90))


class Dav(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def reply(self, code, body=b'', ctype='text/plain; charset=utf-8', extra=()):
        self.send_response(code)
        for k, v in extra:
            self.send_header(k, v)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(body)

    def log_message(self, fmt, *args):
        sys.stderr.write('%s %s\n' % (self.log_date_time_string(), (fmt % args)[:200]))

    def user(self):
        a = self.headers.get('Authorization', '').strip()
        if not a.startswith('Basic '):
            return None
        u, _, p = base64.b64decode(a[6:]).decode('utf-8', 'replace').partition(':')
        return u if u in USERS and USERS[u] == p else None

    def local(self, urlpath):
        """Disk path for a /dav/ URL path, or None when outside /dav/."""
        p = unquote(urlsplit(urlpath).path)
        if not (p + '/').startswith('/dav/'):
            return None
        parts = [s for s in p[4:].split('/') if s]
        if any(s in ('.', '..') for s in parts):
            return None
        return os.path.join(ROOT, *parts)

    def href(self, disk):
        rel = os.path.relpath(disk, ROOT).replace(os.sep, '/')
        rel = '' if rel == '.' else rel + ('/' if os.path.isdir(disk) else '')
        return 'http://%s/dav/%s' % (self.headers.get('Host'), quote(rel))

    def entry(self, disk):
        st, folder = os.stat(disk), os.path.isdir(disk)
        name = '' if disk == ROOT else os.path.basename(disk)
        made = datetime.fromtimestamp(st.st_ctime, timezone.utc).strftime('%Y-%m-%dT%H:%M:%SZ')
        props = ['<d:displayname>%s</d:displayname>' % escape(name),
                 '<d:resourcetype>%s</d:resourcetype>' % ('<d:collection/>' if folder else ''),
                 '<d:creationdate>%s</d:creationdate>' % made,
                 '<d:getlastmodified>%s</d:getlastmodified>' % email.utils.formatdate(st.st_mtime, usegmt=True)]
        if not folder:
            thumb = 'http://%s/thumb/%s' % (self.headers.get('Host'), quote(os.path.relpath(disk, ROOT)))
            props += ['<d:getcontentlength>%d</d:getcontentlength>' % st.st_size,
                      '<ws:WS_PROPERTY_LINK_TO_THUMBNAIL>%s</ws:WS_PROPERTY_LINK_TO_THUMBNAIL>' % escape(thumb)]
        return ('<d:response><d:href>%s</d:href><d:propstat><d:prop>%s</d:prop>'
                '<d:status>HTTP/1.1 200 OK</d:status></d:propstat></d:response>' % (escape(self.href(disk)), ''.join(props)))

    def dav(self):
        """Common start of the DAV methods: reads the body, checks the user; returns the disk path or None."""
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        self.body = body
        disk = self.local(self.path)
        if disk is None:
            self.reply(404, b'not found')
        elif self.user() is None:
            self.reply(401, b'authentication required', extra=[('WWW-Authenticate', 'Basic realm="WebDAV"')])
        else:
            return disk
        return None

    def do_PROPFIND(self):
        disk = self.dav()
        if disk is None:
            return
        if not os.path.exists(disk):
            return self.reply(404, b'not found')
        items = [disk]
        if os.path.isdir(disk) and self.headers.get('Depth', '1') != '0':
            items += [os.path.join(disk, n) for n in sorted(os.listdir(disk))]
        xml = ('<?xml version="1.0" encoding="utf-8"?><d:multistatus xmlns:d="DAV:" xmlns:ws="WS">%s</d:multistatus>'
               % ''.join(self.entry(i) for i in items))
        self.reply(207, xml.encode('utf-8'), 'text/xml; charset=utf-8')

    def do_PUT(self):
        disk = self.dav()
        if disk is None:
            return
        if os.path.isdir(disk) or not os.path.isdir(os.path.dirname(disk)):
            return self.reply(409, b'conflict')
        existed = os.path.exists(disk)
        open(disk, 'wb').write(self.body)
        self.reply(204 if existed else 201)

    def do_DELETE(self):
        disk = self.dav()
        if disk is None:
            return
        if disk == ROOT or not os.path.exists(disk):
            return self.reply(404 if disk != ROOT else 403)
        shutil.rmtree(disk) if os.path.isdir(disk) else os.remove(disk)
        self.reply(204)

    def do_COPY(self, move=False):
        src = self.dav()
        if src is None:
            return
        dest = self.headers.get('Destination', '')
        dst = self.local(dest.rstrip('/'))
        if not os.path.exists(src) or dst is None or src == ROOT:
            return self.reply(404 if dst is not None else 502)
        if dest.endswith('/') and not os.path.isdir(src):
            return self.reply(409, b'conflict')
        if dst == src or dst.startswith(src + os.sep) or not os.path.isdir(os.path.dirname(dst)):
            return self.reply(403 if os.path.isdir(os.path.dirname(dst)) else 409)
        existed = os.path.exists(dst)
        if existed:
            if self.headers.get('Overwrite', 'T').upper() == 'F':
                return self.reply(412)
            shutil.rmtree(dst) if os.path.isdir(dst) else os.remove(dst)
        if move:
            shutil.move(src, dst)
        elif os.path.isdir(src):
            shutil.copytree(src, dst)
        else:
            shutil.copy2(src, dst)
        self.reply(204 if existed else 201)

    def do_MOVE(self):
        self.do_COPY(True)

    def do_GET(self):
        u = urlsplit(self.path)
        if u.path.startswith('/thumb/'):
            disk = self.local('/dav/' + u.path[7:])
            if disk is None or not os.path.isfile(disk):
                return self.reply(404, b'not found')
            if disk.lower().endswith(('.png', '.jpg', '.bmp')):
                return self.reply(200, open(disk, 'rb').read(), 'image/' + disk[-3:].lower().replace('jpg', 'jpeg'))
            return self.reply(200, png(64, 48, 200), 'image/png')
        if u.path == '/main/auth':
            user = self.user()
            if user is None:
                return self.reply(401, b'sign-in failed', extra=[('WWW-Authenticate', 'Basic realm="Sign-in"')])
            token = secrets.token_hex(16)
            tokens[token] = user
            return self.reply(200, token.encode())
        q = parse_qs(u.query)
        if u.path == '/main/open':
            token = q.get('token', [''])[0]
            if token not in tokens:
                return self.reply(403, b'invalid token')
            path = q.get('path', [''])[0]
            return self.reply(200, ('<html><body><h1>Opened</h1><p id="path">%s</p><p>for %s</p></body></html>'
                                    % (escape(path), escape(tokens[token]))).encode(), 'text/html; charset=utf-8')
        if u.path == '/':
            return self.reply(200, b'<html><body><h1>WebDAV host (stand-in)</h1></body></html>', 'text/html')
        self.reply(404, b'not found')


if __name__ == '__main__':
    seed()
    http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Dav).serve_forever()
