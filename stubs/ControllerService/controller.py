#!/usr/bin/env python3
"""Stand-in for the document server: the SOAP web service `Controller` (009_BwWrapper, dk/valnetix/ws) that
ValneTixBLL calls. Plain HTTP on 127.0.0.1 (stubs/start.sh puts a TLS front before it); MTOM/XOP in and out
(Mono's request carries its MIME headers in the body); cookie session from authenticate; only the 22 operations
the code calls. Users and projects come from users.json beside this file; folders, files with their versions,
metadata and locks are kept in STATE_DIR (previews: a JPEG's own bytes, or STATE_DIR/previews/ID.jpg; xrefs: the
project's files that a drawing names).  Usage: controller.py PORT [STATE_DIR]"""
import base64, hashlib, http.server, json, os, re, sys, threading, uuid, xml.etree.ElementTree as ET
from urllib.parse import unquote
from datetime import datetime, timezone
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
STATE = sys.argv[2] if len(sys.argv) > 2 else os.path.join(
    os.environ.get('BWSTUBS_RUN') or os.path.expanduser('~/.cache/bwstubs'), 'controller')
USERS = json.load(open(os.path.join(HERE, 'users.json')))
PROJECTS = {p['projectNumber']: p for p in USERS['projects']}
EDITABLE = ['docNo', 'revName', 'revDate', 'scale', 'scaleUnit', 'note', 'completionRate', 'ref', 'ref2', 'ref3',
            'ref4'] + ['meta%d' % i for i in range(1, 21)] + ['category', 'type']
XOP = 'http://www.w3.org/2004/08/xop/include'
lock, sessions = threading.RLock(), {}


class Fault(Exception):
    pass


def load():
    os.makedirs(os.path.join(STATE, 'blobs'), exist_ok=True)
    p = os.path.join(STATE, 'state.json')
    s = json.load(open(p)) if os.path.exists(p) else {'next': 1, 'dirs': {}, 'files': {}}
    for pn, p in PROJECTS.items():  # every project has one top folder (parent 0), titled like the project
        if not any(d['project'] == pn and d['parent'] == 0 for d in s['dirs'].values()):
            s['dirs'][str(s['next'])] = {'project': pn, 'title': p['name'], 'parent': 0}
            s['next'] += 1
    return s


def save():
    p = os.path.join(STATE, 'state.json')
    with open(p + '.tmp', 'w') as f:
        json.dump(st, f, indent=1)
    os.replace(p + '.tmp', p)


def blob(fid, ver):
    return os.path.join(STATE, 'blobs', '%s.%s' % (fid, ver))


def now():
    return datetime.now(timezone.utc).strftime('%Y-%m-%dT%H:%M:%S.%f')[:-3] + 'Z'


def like(pattern, text):  # the service's simple wildcards: * and ?; no pattern matches all (BwEnums.BWSearchFiles)
    if not pattern:
        return True
    rx = re.escape(pattern).replace(r'\*', '.*').replace(r'\?', '.')
    return re.fullmatch(rx, text or '', re.I | re.S) is not None


# --- state lookups (ids are unique across projects) ---
def project(user, pn):
    if pn not in PROJECTS or pn not in user['projects']:
        raise Fault('Unknown project: %s' % pn)
    return pn


def dir_of(pn, did):
    d = st['dirs'].get(str(did))
    return d if d and d['project'] == pn else None


def file_of(pn, fid):
    f = st['files'].get(str(fid))
    return f if f and st['dirs'][str(f['dir'])]['project'] == pn else None


def dirvw(did):
    if not did or str(did) not in st['dirs']:
        return [('id', 0), ('parentHierarchyNode', 0), ('childCount', 0)]
    d = st['dirs'][str(did)]
    n = sum(1 for x in st['dirs'].values() if x['parent'] == int(did))
    return [('id', int(did)), ('title', d['title']), ('parentHierarchyNode', d['parent']), ('childCount', n)]


def metavw(fid):
    f = st['files'].get(str(fid))
    if not f:
        return [('filesId', 0), ('version', 0), ('size', 0), ('locked', False), ('completionRate', 0)]
    v = f['versions'][-1]
    return [('filesId', int(fid)), ('version', len(f['versions'])), ('size', v['size']), ('mdate', v['date']),
            ('MD5', v['md5']), ('locked', f['locked'])] + [(k, f['meta'][k]) for k in EDITABLE if k in f['meta']]


def preview(fid, f):
    p = os.path.join(STATE, 'previews', '%s.jpg' % fid)  # a stored preview, else a JPEG is its own preview
    if os.path.exists(p):
        return open(p, 'rb').read()
    if f['type'].lower() in ('.jpg', '.jpeg'):
        return open(blob(fid, len(f['versions'])), 'rb').read()


def filevw(fid, data=False, prev=False):
    f, fid = st['files'][str(fid)], int(fid)
    v = f['versions'][-1]
    r = [('id', fid), ('name', f['name']), ('type', f['type']), ('size', v['size']),
         ('version', len(f['versions'])), ('locked', f['locked']), ('lastUpdated', v['date']),
         ('metadata', metavw(fid))]
    if data:
        r.append(('dataHandler', open(blob(fid, len(f['versions'])), 'rb').read()))
    if prev:
        r.append(('previewHandler', preview(fid, f)))
    return r


# --- the 22 operations: (session user, request fields) -> result: a value, a VW as (member, value) pairs, or a list of VWs
def authenticate(q, handler):
    u = USERS['users'].get(q.get('username'))
    if not u or u['password'] != q.get('password'):
        return '500 ERROR'
    tok = uuid.uuid4().hex
    sessions[tok] = dict(u, name=q['username'])
    handler.cookie = 'JSESSIONID=%s; Path=/; HttpOnly' % tok
    return '200 OK'


def getProjects(u, q):
    return [[(k, PROJECTS[pn][k]) for k in ('id', 'name', 'projectNumber', 'metadataTemplateID')]
            for pn in u['projects'] if pn in PROJECTS]


def getTopDirectory(u, q):
    pn = project(u, q['projectNumber'])
    return dirvw(next(i for i, d in st['dirs'].items() if d['project'] == pn and d['parent'] == 0))


def getHierarchy(u, q):
    pn = project(u, q['projectNumber'])
    return [dirvw(i) for i, d in st['dirs'].items() if d['project'] == pn]


def searchDirs(u, q):
    pn = project(u, q['projectNumber'])
    return [dirvw(i) for i, d in st['dirs'].items() if d['project'] == pn and like(q['dir'].get('title'), d['title'])]


def getDirectory(u, q):
    pn = project(u, q['projectNumber'])
    return dirvw(q['dirId'] if dir_of(pn, q['dirId']) else 0)


def getSubDirectories(u, q):
    pn = project(u, q['projectNumber'])
    return [dirvw(i) for i, d in st['dirs'].items() if d['project'] == pn and d['parent'] == int(q['dirId'])]


def getFileDirectory(u, q):
    f = st['files'].get(q['fileID'])
    return dirvw(f['dir'] if f and st['dirs'][str(f['dir'])]['project'] in u['projects'] else 0)


def makeDirectory(u, q):
    pn, d = project(u, q['projectNumber']), q['directoryToCreate']
    if not d.get('title') or not dir_of(pn, d.get('parentHierarchyNode', 0)):
        raise Fault('No such parent folder, or no title')
    did = st['next']
    st['next'] += 1
    st['dirs'][str(did)] = {'project': pn, 'title': d['title'], 'parent': int(d['parentHierarchyNode'])}
    save()
    return dirvw(did)


def updateDirectory(u, q):
    pn, d = project(u, q['projectNumber']), q['directoryToUpdate']
    if not dir_of(pn, d.get('id', 0)) or not d.get('title'):
        return '500 ERROR'
    st['dirs'][d['id']]['title'] = d['title']
    save()
    return '200 OK'


def getFilesFromDirectory(u, q):
    pn = project(u, q['projectNumber'])
    return [filevw(i, q['withAttachment'] == 'true') for i, f in st['files'].items()
            if f['dir'] == int(q['dirId']) and dir_of(pn, f['dir'])]


def getFile(u, q):
    pn = project(u, q['projectNumber'])
    return filevw(q['fileId'], q['withAttachment'] == 'true') if file_of(pn, q['fileId']) else None


def getFileWithPreview(u, q):
    pn = project(u, q['projectNumber'])
    return filevw(q['fileId'], q['withAttachment'] == 'true', True) if file_of(pn, q['fileId']) else None


def saveFiles(u, q):
    pn, did = project(u, q['projectNumber']), int(q['dirId'])
    if not dir_of(pn, did):
        return '500 ERROR'
    for x in q.get('filesToSave', []):
        name, data = x.get('name'), x.get('dataHandler') or b''
        fid = next((i for i, f in st['files'].items() if f['dir'] == did and f['name'].lower() == (name or '').lower()), None)
        if not name or fid and st['files'][fid]['locked']:
            return '500 ERROR'
        if not fid:
            fid = str(st['next'])
            st['next'] += 1
            st['files'][fid] = {'dir': did, 'name': name, 'locked': False, 'lockNote': '', 'meta': {}, 'versions': []}
        f = st['files'][fid]
        f['type'] = x.get('type') or os.path.splitext(name)[1]
        f['versions'].append({'size': len(data), 'md5': '0x' + hashlib.md5(data).hexdigest().upper(), 'date': now(),
                              'user': u['name']})
        with open(blob(fid, len(f['versions'])), 'wb') as out:
            out.write(data)
        f['meta'].update({k: v for k, v in (x.get('metadata') or {}).items() if k in EDITABLE})
    save()
    return '200 OK'


def getXrefs(u, q):  # files of the project whose names the drawing's bytes mention (ASCII or UTF-16)
    pn, f = project(u, q['projectNumber']), file_of(q['projectNumber'], q['fileId'])
    if not f:
        return []
    data = open(blob(q['fileId'], len(f['versions'])), 'rb').read().lower()
    return [filevw(i) for i, g in st['files'].items() if i != q['fileId'] and dir_of(pn, g['dir']) and
            any(g['name'].lower().encode(e) in data for e in ('latin-1', 'utf-16-le'))]


def searchFiles(u, q):
    pn = project(u, q['projectNumber'])
    return [filevw(i) for i, f in st['files'].items() if dir_of(pn, f['dir']) and like(q['file'].get('name'), f['name'])]


def getMetadata(u, q):
    pn = project(u, q['projectNumber'])
    return metavw(q['fileId'] if file_of(pn, q['fileId']) else 0)


def setMetadata(u, q):
    m = q['metadataVW']
    f = st['files'].get(m.get('filesId'))
    if not f or st['dirs'][str(f['dir'])]['project'] not in u['projects']:
        return '500 ERROR'
    f['meta'].update({k: v for k, v in m.items() if k in EDITABLE})
    f['locked'] = m.get('locked') == 'true'
    save()
    return '200 OK'


def setFileLocked(u, q):
    f = file_of(project(u, q['projectNumber']), q['fileId'])
    if not f:
        return False
    f['locked'], f['lockNote'] = q['locked'] == 'true', q.get('lockedNote', '')
    save()
    return True


def getFileUploaderName(u, q):
    f = file_of(project(u, q['projectNumber']), q['fileId'])
    n = int(q['fileVersion'])
    return f['versions'][n - 1]['user'] if f and 0 < n <= len(f['versions']) else '500 ERROR'


def getDocListings(u, q):  # no operation in use makes document listings: the stored list is empty
    project(u, q['projectNumber'])
    return []


def getDistributionFiles(u, q):  # likewise for distributions
    project(u, q['projectNumber'])
    return []


OPS = {f.__name__: f for f in (getProjects, getTopDirectory, getHierarchy, searchDirs, getDirectory, getSubDirectories,
                               getFileDirectory, makeDirectory, updateDirectory, getFilesFromDirectory, getFile,
                               getFileWithPreview, saveFiles, getXrefs, searchFiles, getMetadata, setMetadata,
                               setFileLocked, getFileUploaderName, getDocListings, getDistributionFiles)}
RESULT = {'setFileLocked': 'setFileLocked'}  # result element named after the operation, not opResult


# --- wire: MTOM/XOP request in, MTOM/XOP reply out ---
def mime_parts(ctype, body):
    """Parts of a multipart/related body as (headers, content); Mono puts the MIME header lines (with the
    boundary) at the start of the body instead of the HTTP Content-Type."""
    m = re.search(r'boundary="?([^";]+)"?', ctype)
    if not m:
        head, _, rest = body.partition(b'\r\n\r\n')
        m = re.search(r'boundary="?([^";\r\n]+)"?', head.decode('latin-1'), re.I)
        if not m:
            return [({}, body)]
        body = rest
    parts = []
    for chunk in body.split(b'--' + m.group(1).encode())[1:]:
        if chunk.startswith(b'--'):
            break
        head, _, content = chunk[2:].partition(b'\r\n\r\n')
        hdr = dict((k.strip().lower(), v.strip()) for k, _, v in
                   (line.partition(':') for line in head.decode('latin-1').split('\r\n')))
        parts.append((hdr, content[:-2] if content.endswith(b'\r\n') else content))
    return parts


def local(tag):
    return tag.rsplit('}', 1)[-1]


def fields(el, atts):
    """Request element -> dict: text for simple elements, bytes for base64/XOP ones, dicts for VW objects,
    lists for repeated elements."""
    r = {}
    for c in el:
        inc = c.find('{%s}Include' % XOP)
        if inc is not None:
            v = atts.get(unquote(inc.get('href')[4:]), b'')
        elif c.tag.endswith('Handler'):
            v = base64.b64decode(c.text or '')
        elif len(c):
            v = fields(c, atts)
        else:
            v = c.text or ''
        n = local(c.tag)
        if n == 'filesToSave':
            r.setdefault(n, []).append(v)
        else:
            r[n] = v
    return r


def xml(name, v, atts):
    if v is None or v == []:  # null, or an empty array: no element
        return ''
    if isinstance(v, list) and isinstance(v[0], list):  # an array: the element repeats
        return ''.join(xml(name, x, atts) for x in v)
    if isinstance(v, list):
        return '<%s>%s</%s>' % (name, ''.join(xml(k, x, atts) for k, x in v), name)
    if isinstance(v, bytes):
        cid = '%d.%s@ws.valnetix.dk' % (len(atts) + 1, uuid.uuid4().hex)
        atts.append((cid, v))
        return '<%s><xop:Include xmlns:xop="%s" href="cid:%s"/></%s>' % (name, XOP, cid.replace('@', '%40'), name)
    s = ('true' if v else 'false') if isinstance(v, bool) else str(v)
    return '<%s>%s</%s>' % (name, escape(s), name)


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def log_message(self, fmt, *a):
        sys.stderr.write('%s %s\n' % (self.log_date_time_string(), fmt % a))

    def read_body(self):
        if 'chunked' in self.headers.get('Transfer-Encoding', ''):
            out = b''
            while True:
                n = int(self.rfile.readline().split(b';')[0], 16)
                out += self.rfile.read(n)
                self.rfile.readline()
                if n == 0:
                    return out
        return self.rfile.read(int(self.headers.get('Content-Length', 0)))

    def do_POST(self):
        self.cookie, atts, ns = None, [], 'http://ws.valnetix.dk/'
        try:
            parts = mime_parts(self.headers.get('Content-Type', ''), self.read_body())
            ids = {unquote(h.get('content-id', '').strip('<>')): c for h, c in parts}
            body = ET.fromstring(parts[0][1]).find('{http://schemas.xmlsoap.org/soap/envelope/}Body')
            req = body[0]
            op, ns = local(req.tag), req.tag[1:].split('}')[0] if req.tag.startswith('{') else ''
            q = fields(req, ids)
            with lock:
                if op == 'authenticate':
                    res = authenticate(q, self)
                elif op in OPS:
                    tok = re.search(r'JSESSIONID=(\w+)', self.headers.get('Cookie', ''))
                    if not tok or tok.group(1) not in sessions:
                        raise Fault('Not logged in')
                    res = OPS[op](sessions[tok.group(1)], q)
                else:
                    raise Fault('Unknown operation: %s' % op)
            inner = '<ns2:%sResponse xmlns:ns2="%s">%s</ns2:%sResponse>' % (
                op, ns, xml(RESULT.get(op, op + 'Result'), res, atts), op)
            status = 200
        except Exception as e:
            inner = '<S:Fault><faultcode>S:Server</faultcode><faultstring>%s</faultstring></S:Fault>' % escape(str(e))
            status = 500
        self.reply(status, '<S:Envelope xmlns:S="http://schemas.xmlsoap.org/soap/envelope/"><S:Body>%s</S:Body>'
                            '</S:Envelope>' % inner, atts)

    def reply(self, status, envelope, atts):
        b = 'uuid:' + uuid.uuid4().hex
        out = [b'--%s\r\nContent-Id: <root@ws.valnetix.dk>\r\nContent-Type: application/xop+xml; '
               b'charset=UTF-8; type="text/xml"\r\nContent-Transfer-Encoding: binary\r\n\r\n%s\r\n'
               % (b.encode(), envelope.encode())]
        for cid, data in atts:
            out.append(b'--%s\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: binary\r\n'
                       b'Content-ID: <%s>\r\n\r\n%s\r\n' % (b.encode(), cid.encode(), data))
        data = b''.join(out) + b'--%s--\r\n' % b.encode()
        self.send_response(status)
        self.send_header('Content-Type', 'multipart/related; type="application/xop+xml"; boundary="%s"; '
                         'start="<root@ws.valnetix.dk>"; start-info="text/xml"' % b)
        self.send_header('Content-Length', str(len(data)))
        if self.cookie:
            self.send_header('Set-Cookie', self.cookie)
        self.end_headers()
        self.wfile.write(data)


st = load()
save()
http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
