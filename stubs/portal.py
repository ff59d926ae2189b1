#!/usr/bin/env python3
"""Stand-in for the portal API.

Usage: portal.py PORT. Serves HTTP on 127.0.0.1:PORT. A POST to .../ews_clap/application with
method=addUpdateDevice, a userId and a token keeps that user's four card numbers, prints them and
answers {"status": true}; any other post answers {"status": false}.
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

cards = {}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        form = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        ok = (self.path.endswith("/ews_clap/application") and form.get("method") == "addUpdateDevice"
              and form.get("userId") and form.get("token"))
        if ok:
            cards[form["userId"]] = [form.get(f"card_{i}_no", "") for i in range(1, 5)]
            print(form["userId"], cards[form["userId"]], flush=True)
        else:
            print("refused", form.get("method"), form.get("userId"), flush=True)
        reply = json.dumps({"status": bool(ok)}).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("portal listening on", server.server_address[1], flush=True)
    server.serve_forever()
