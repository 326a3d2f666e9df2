#!/usr/bin/env python3
"""Stands in for the two admin servers DataCreator talks to, which cannot be had here:
admin.pelrozo.example (the live checkouts of aeronautical data) and admin.chartdata.example
(the NOTAM and plate depiction uploads). The program reaches it through the appSettings key
"ServerBaseAddress" in DataCreator.exe.config, which replaces the scheme and host of those addresses.

    python3 stubs/admin_server.py PORT CHECKOUT_DIR UPLOAD_DIR

It listens on 127.0.0.1:PORT and answers:
  GET  /api/AeronauticalData/ListCheckouts   JSON array, one checkout per file in CHECKOUT_DIR
  GET  /api/AeronauticalData/Checkout/{id}   the checkout file's contents
  POST /api/AeronauticalData/Checkout/{id}   replaces the checkout file's contents
  POST /api/Notam/Depict/{notam}             kept as UPLOAD_DIR/notam-{notam}.bin
  POST /api/PlateDepiction/Depict/{plate}    kept as UPLOAD_DIR/plate-{plate}.json

A checkout file is named COUNTRYCODE_COUNTRYNAME_YYYYMMDD_FILENAME, for example
"FR_France_20240321_france.airspace"; the date is the checkout's period. Its id is a checksum of
the whole name, so it stays the same while the file is there. Other files (and hidden ones) are
skipped.
"""
import datetime
import http.server
import json
import os
import re
import sys
import urllib.parse
import zlib

LIST = "/api/AeronauticalData/ListCheckouts"
CHECKOUT = "/api/AeronauticalData/Checkout/"
NOTAM = "/api/Notam/Depict/"
PLATE = "/api/PlateDepiction/Depict/"


def checkouts(folder):
    """Yields (entry, path) for each checkout file in the folder."""
    for name in sorted(os.listdir(folder)):
        path = os.path.join(folder, name)
        parts = name.split("_", 3)
        if name.startswith(".") or not os.path.isfile(path) or len(parts) != 4:
            continue
        code, country, period, filename = parts
        try:
            date = datetime.datetime.strptime(period, "%Y%m%d")
        except ValueError:
            continue
        entry = {
            "countryCode": code,
            "countryName": country,
            "id": zlib.crc32(name.encode("utf-8")) & 0x7FFFFFFF,
            "filename": filename,
            "period": date.strftime("%Y-%m-%dT%H:%M:%S"),
        }
        yield entry, path


class Handler(http.server.BaseHTTPRequestHandler):
    checkout_dir = None
    upload_dir = None

    def reply(self, status, body=b"", content_type="application/octet-stream"):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def find_checkout(self, text):
        for entry, path in checkouts(self.checkout_dir):
            if str(entry["id"]) == text:
                return path
        return None

    def do_GET(self):
        if self.path == LIST:
            entries = [entry for entry, _ in checkouts(self.checkout_dir)]
            self.reply(200, json.dumps(entries).encode("utf-8"), "application/json")
        elif self.path.startswith(CHECKOUT):
            path = self.find_checkout(self.path[len(CHECKOUT):])
            if path is None:
                self.reply(404)
            else:
                with open(path, "rb") as f:
                    self.reply(200, f.read())
        else:
            self.reply(404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if self.path.startswith(CHECKOUT):
            target = self.find_checkout(self.path[len(CHECKOUT):])
            if target is None:
                self.reply(404)
                return
        elif self.path.startswith(NOTAM) or self.path.startswith(PLATE):
            notam = self.path.startswith(NOTAM)
            key = urllib.parse.unquote(self.path[len(NOTAM if notam else PLATE):])
            # A NOTAM identifier may hold a slash; only plain characters go into the file name.
            key = re.sub(r"[^A-Za-z0-9.-]", "_", key)
            if not key:
                self.reply(404)
                return
            target = os.path.join(self.upload_dir, ("notam-%s.bin" if notam else "plate-%s.json") % key)
        else:
            self.reply(404)
            return
        # Written beside the target under a hidden name first, so a listing never sees half a file.
        partial = os.path.join(os.path.dirname(target), "." + os.path.basename(target) + ".part")
        with open(partial, "wb") as f:
            f.write(body)
        os.replace(partial, target)
        self.reply(200)


def main():
    if len(sys.argv) != 4:
        sys.exit("usage: admin_server.py PORT CHECKOUT_DIR UPLOAD_DIR")
    port = int(sys.argv[1])
    Handler.checkout_dir = sys.argv[2]
    Handler.upload_dir = sys.argv[3]
    os.makedirs(Handler.checkout_dir, exist_ok=True)
    os.makedirs(Handler.upload_dir, exist_ok=True)
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("Listening on http://127.0.0.1:%d" % port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
