#!/usr/bin/env python3
"""Stand-in for the project service `IBWService` (BWService.svc) that 004's BwFiles.SetupGrid asks for a project's
metadata template: SOAP 1.1 over plain HTTP on 127.0.0.1 (stubs/start.sh puts a TLS front before it, as the client's
binding is https). Its three operations serve the projects and templates kept in templates.json beside this file;
a template is the JSON array SetupGrid reads (keys Metadatafield, Desc, ShortDesc, Type, MaxLength, InGrid,
ListItems[IndexValue, DataValue]). Usage: projectservice.py PORT"""
import http.server, json, os, sys, xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'templates.json')))
NS = 'http://tempuri.org/'


def args(op):
    return {c.tag.split('}')[-1]: c.text or '' for c in op}


def BW_DoStartup(a):
    return None


def GetProjectMetadataTemplateID(a):  # 0 for a project the service does not know
    return str(DATA['projects'].get(a.get('projectNumber', ''), 0))


def GetMetadataTemplateSetting(a):  # an unknown template id gives an empty template
    return json.dumps(DATA['templates'].get(a.get('templateId', ''), []))


OPS = {f.__name__: f for f in (BW_DoStartup, GetProjectMetadataTemplateID, GetMetadataTemplateSetting)}


class Handler(http.server.BaseHTTPRequestHandler):
    def log_message(self, fmt, *a):
        sys.stderr.write('%s\n' % (fmt % a))

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        status, inner = 200, ''
        try:
            op = next(iter(ET.fromstring(body).find('{http://schemas.xmlsoap.org/soap/envelope/}Body')))
            name = op.tag.split('}')[-1]
            result = OPS[name](args(op))
            res = '' if result is None else '<%sResult>%s</%sResult>' % (name, escape(result), name)
            inner = '<%sResponse xmlns="%s">%s</%sResponse>' % (name, NS, res, name)
        except Exception as e:
            status = 500
            inner = '<s:Fault><faultcode>s:Client</faultcode><faultstring>%s</faultstring></s:Fault>' % escape(repr(e))
        out = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body>%s</s:Body></s:Envelope>'
               % inner).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(out)))
        self.end_headers()
        self.wfile.write(out)


if __name__ == '__main__':
    http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
