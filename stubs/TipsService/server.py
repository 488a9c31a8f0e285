#!/usr/bin/env python3
"""Stand-in for the TIPS licence and usage service (ServiceTFM, contract IServiceTFM; SOAP 1.1,
http://tempuri.org/), only for the operations the suite calls. It refuses every licence, key, user
and payment check, generates no key, and records the log and info calls it receives in
<run folder>/tips-received.txt. Plain HTTP on 127.0.0.1:PORT; start.sh puts a TLS front before it.
Usage: server.py PORT RUNFOLDER"""
import sys, time, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

T = "http://tempuri.org/"
ACTION = T + "IServiceTFM/"
DC = 'xmlns:a="http://schemas.datacontract.org/2004/07/TIPS_WCF" xmlns:i="http://www.w3.org/2001/XMLSchema-instance"'
ARR = 'xmlns:a="http://schemas.microsoft.com/2003/10/Serialization/Arrays"'
port, run = int(sys.argv[1]), sys.argv[2]
received = 0

def record(op, body):
    """One line per call: time, operation, and the fields of its data contract."""
    global received
    received += 1
    fields = ["%s=%s" % (e.tag.split("}")[-1], e.text or "") for e in body.iter() if len(e) == 0 and e is not body]
    with open(run + "/tips-received.txt", "a", encoding="utf-8") as f:
        f.write("%s\t%s\t%s\n" % (time.strftime("%Y-%m-%d %H:%M:%S"), op, "\t".join(fields)))

# operation -> reply elements after <OpResult>; every check answers false.
REFUSED = {
    "CheckUser": '<resultInfo %s/>' % DC, "CheckUserByID": '<resultInfo %s/>' % DC,
    "CheckKey": '<resultInfo %s/>' % DC, "SendNewEmail": '<resultInfo %s/>' % DC,
    "InsertAcceptPayment": '<pay_out %s/>' % DC, "IsAccepted": "",
}

def answer(op, body):
    if op in REFUSED:
        return "<%sResult>false</%sResult>%s" % (op, op, REFUSED[op])
    if op == "GenerateKey":
        return "<GenerateKeyResult/>"
    if op == "GetProjects":
        return "<GetProjectsResult %s/>" % ARR
    if op == "InsertInfo":
        record(op, body)
        return "<InsertInfoResult>true</InsertInfoResult><rows>%d</rows>" % received
    if op == "InsertLog":
        record(op, body)
        return "<InsertLogResult>true</InsertLogResult>"
    return None

class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        op = self.headers.get("SOAPAction", "").strip('"')
        op = op[len(ACTION):] if op.startswith(ACTION) else op
        try:
            body = ET.fromstring(data).find("{http://schemas.xmlsoap.org/soap/envelope/}Body")[0]
            reply = answer(op, body)
        except Exception:
            reply = None
        if reply is None:
            status, inner = 500, ('<s:Fault><faultcode>s:Client</faultcode><faultstring>%s is not served '
                                  'by this stand-in</faultstring></s:Fault>' % op)
        else:
            status, inner = 200, '<%sResponse xmlns="%s">%s</%sResponse>' % (op, T, reply, op)
        out = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body>%s</s:Body>'
               '</s:Envelope>' % inner).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
