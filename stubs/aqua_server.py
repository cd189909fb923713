"""Stand-in for the AQUA service that AQABN talks to (APPCFG.svc and AQFileDownLoadHandler.ashx).

Usage: python3 stubs/aqua_server.py PORT ROOT   (bound to 127.0.0.1)
Every answer is computed from ROOT: ROOT/files holds the client files, ROOT/appfiles.json the
business programs (a JSON array of {"key", "Enable", "NodeValue"} rows).
"""
import json
import os
import sys
import xml.etree.ElementTree as ET
from datetime import datetime, timedelta
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

ROOT = ""


def ticks(path):
    """Last-write time of path as .NET ticks, local time, whole seconds."""
    local = datetime.fromtimestamp(int(os.path.getmtime(path)))
    return str((local - datetime(1, 1, 1)) // timedelta(seconds=1) * 10000000)


def client_setup_files():
    files = os.path.join(ROOT, "files")
    if not os.path.isdir(files):
        raise LookupError("no client files: " + files + " is missing")
    rows = []
    for folder, _, names in sorted(os.walk(files)):
        rel = os.path.relpath(folder, files).replace(os.sep, "/")
        rel = "" if rel == "." else rel
        for name in sorted(names):
            rows.append({"Filename": name, "FileSetupPath": rel, "FileServicePath": rel,
                         "LastMaintDate": ticks(os.path.join(folder, name))})
    return rows


def app_files():
    path = os.path.join(ROOT, "appfiles.json")
    if not os.path.isfile(path):
        raise LookupError("no business programs: " + path + " is missing")
    with open(path, encoding="utf-8") as f:
        return json.load(f)


OPERATIONS = {"/SVC/APPCFG.svc/GetClientSetupFiles": client_setup_files,
              "/SVC/APPCFG.svc/GetAppFiles": app_files}


def answer(name, rows=None, error=None):
    """The XML that UhelperEx.GetSVCRCV reads."""
    root = ET.Element("AQ_SVCRCV")
    for tag, text in (("MessageId", name), ("MessageType", "E" if error else "I"),
                      ("MessageText", error or "OK"), ("IsError", "true" if error else "false"),
                      ("ResultSet", json.dumps(rows or [], ensure_ascii=False)), ("OutputSet", "[]")):
        ET.SubElement(root, tag).text = text
    return ET.tostring(root, encoding="utf-8")


class Handler(BaseHTTPRequestHandler):
    def send(self, code, body, ctype, headers=()):
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for key, value in headers:
            self.send_header(key, value)
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        operation = OPERATIONS.get(self.path)
        if operation is None:
            return self.send(404, b"no such service", "text/plain")
        name = self.path.rsplit("/", 1)[1]
        try:
            body = answer(name, rows=operation())
        except (LookupError, OSError, ValueError) as ex:
            body = answer(name, error=str(ex))
        self.send(200, body, "text/xml; charset=utf-8")

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query, keep_blank_values=True)
        files = os.path.realpath(os.path.join(ROOT, "files"))
        path = os.path.realpath(os.path.join(files, query.get("FILEPATH", [""])[0], query.get("FILENAME", [""])[0]))
        if (url.path != "/HDL/AQFileDownLoadHandler.ashx" or query.get("REQCMD") != ["GetClientSetupFile"]
                or not path.startswith(files + os.sep) or not os.path.isfile(path)):
            return self.send(404, b"no such file", "text/plain")
        with open(path, "rb") as f:
            self.send(200, f.read(), "application/octet-stream", [("File-Version", ticks(path))])


if __name__ == "__main__":
    ROOT = os.path.abspath(sys.argv[2])
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
