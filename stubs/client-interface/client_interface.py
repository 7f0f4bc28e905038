#!/usr/bin/env python3
"""A stand-in for the product's client interface server, for runs and tests on this machine only.

It answers the program's posts (form fields, `action=...`) in the server's "label~value`label~value"
form:
  getlatestversion   -> success with the latest version given by --latest-version
  submitfeedback     -> appends the submission as one JSON line to --feedback-file, success
  register, checkregistration -> always refused, with the reason in the details
Usage: python3 client_interface.py --latest-version 1.0.0.0 --feedback-file feedback.jsonl [--port 8765]
It prints "listening on 127.0.0.1:PORT" once ready (--port 0 picks a free port).
"""
import argparse, datetime, json, urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer

REFUSAL = "Registration refused: this is a stand-in for the registration server and it confirms no registration."


def answer(args, fields):
    action = fields.get("action", "")
    if action == "getlatestversion":
        return "success", args.latest_version
    if action == "submitfeedback":
        fields["received"] = datetime.datetime.now().isoformat(timespec="seconds")
        with open(args.feedback_file, "a", encoding="utf-8") as f:
            f.write(json.dumps(fields) + "\n")
        return "success", "Thank you, your feedback was received."
    if action in ("register", "checkregistration"):
        return "failed", REFUSAL
    return "failed", "Unknown action: " + action


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the client interface server.")
    parser.add_argument("--latest-version", required=True)
    parser.add_argument("--feedback-file", required=True)
    parser.add_argument("--port", type=int, default=8765)
    args = parser.parse_args()

    class Handler(BaseHTTPRequestHandler):
        def do_POST(self):
            body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("ascii", "replace")
            fields = {k: v[0] for k, v in urllib.parse.parse_qs(body, keep_blank_values=True).items()}
            result, details = answer(args, fields)
            data = ("result~%s`details~%s" % (result, details)).encode("utf-8")
            self.send_response(200)
            self.send_header("Content-Type", "text/plain; charset=utf-8")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

    server = HTTPServer(("127.0.0.1", args.port), Handler)
    print("listening on 127.0.0.1:%d" % server.server_port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
