#!/usr/bin/env python3
"""Stand-in for the vendor's cloud server, which can't be had here: a small HTTP server on
127.0.0.1 that does the work HttpService's calls expect.

  POST /api/device/data/save       multipart: the user's fields and the file filePdf; stores them
                                   under DATA/<id>/ and answers {"code":0,"data":{"id","path"}}
  POST /api/device/data/save/file  multipart: the MesInfo fields (with the id given above) and the
                                   image and model files; stores them under DATA/<id>/files/
  anything else                    answers code 0 with what it received

usage: cloud_server.py PORT [DATA]   (DATA defaults to ./cloud_data)
"""
import json
import os
import re
import sys
import threading
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

DATA = "cloud_data"
LOCK = threading.Lock()


def parse_multipart(body, content_type):
    """Returns (fields, files): files as a list of (field name, file name, bytes). Each delimiter is
    CRLF, "--" and the boundary (the first one may open the body without the CRLF)."""
    fields, files = {}, []
    match = re.search(r"boundary=([^;\s]+)", content_type or "")
    if not match:
        return fields, files
    delimiter = b"\r\n--" + match.group(1).strip('"').encode()
    for part in (b"\r\n" + body).split(delimiter)[1:]:
        if part.startswith(b"--"):
            break
        part = part[2:] if part.startswith(b"\r\n") else part
        head, _, content = part.partition(b"\r\n\r\n")
        head = head.decode("utf-8", "replace")
        name = re.search(r'\bname="([^"]*)"', head)
        filename = re.search(r'filename="([^"]*)"', head)
        if not name:
            continue
        if filename:
            files.append((name.group(1), os.path.basename(filename.group(1)), content))
        else:
            fields[name.group(1)] = content.decode("utf-8", "replace")
    return fields, files


def next_id():
    ids = [int(d) for d in os.listdir(DATA) if d.isdigit()]
    return max(ids + [1000]) + 1


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def read_body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            body = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    self.rfile.readline()
                    return body
                body += self.rfile.read(size)
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def answer(self, reply):
        data = json.dumps(reply, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(data)
        self.close_connection = True

    def handle_any(self):
        body = self.read_body() if self.command in ("POST", "PUT", "PATCH") else b""
        url = urlparse(self.path)
        content_type = self.headers.get("Content-Type", "")
        fields, files = parse_multipart(body, content_type)
        with LOCK:
            if self.command == "POST" and url.path == "/api/device/data/save":
                self.answer(self.save_record(fields, files))
            elif self.command == "POST" and url.path == "/api/device/data/save/file":
                self.answer(self.save_files(fields, files))
            else:
                received = {"method": self.command, "path": url.path, "query": parse_qs(url.query),
                            "fields": fields, "files": [{"name": n, "filename": f, "size": len(c)} for n, f, c in files],
                            "length": len(body)}
                try:
                    received["json"] = json.loads(body.decode("utf-8")) if body and "json" in content_type else None
                except ValueError:
                    received["json"] = None
                self.answer({"code": 0, "msg": "ok", "data": received})

    def save_record(self, fields, files):
        pdf = [f for f in files if f[0] == "filePdf"]
        if "name" not in fields or not pdf:
            return {"code": 1, "msg": "name and filePdf are required"}
        record_id = next_id()
        folder = os.path.join(DATA, str(record_id))
        os.makedirs(folder)
        path = str(uuid.uuid4())
        with open(os.path.join(folder, "record.json"), "w", encoding="utf-8") as out:
            json.dump({"id": record_id, "path": path, "fields": fields}, out, ensure_ascii=False)
        with open(os.path.join(folder, pdf[0][1]), "wb") as out:
            out.write(pdf[0][2])
        return {"code": 0, "msg": "成功", "data": {"id": record_id, "path": path}}

    def save_files(self, fields, files):
        record_id = fields.get("id", "")
        folder = os.path.join(DATA, record_id)
        if not record_id.isdigit() or not os.path.isdir(folder):
            return {"code": 1, "msg": "unknown id " + record_id}
        os.makedirs(os.path.join(folder, "files"), exist_ok=True)
        with open(os.path.join(folder, "mesinfo.json"), "w", encoding="utf-8") as out:
            json.dump(fields, out, ensure_ascii=False)
        for _, filename, content in files:
            with open(os.path.join(folder, "files", filename), "wb") as out:
                out.write(content)
        return {"code": 0, "msg": "成功", "data": {"id": int(record_id), "files": len(files)}}

    do_GET = do_POST = do_PUT = do_DELETE = do_PATCH = handle_any


if __name__ == "__main__":
    port = int(sys.argv[1])
    DATA = sys.argv[2] if len(sys.argv) > 2 else DATA
    os.makedirs(DATA, exist_ok=True)
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
