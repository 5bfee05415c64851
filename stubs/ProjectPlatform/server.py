#!/usr/bin/env python3
# Stand-in for the remote project platform (an outside server) that the Admin area's MisProjectExample/PushData
# pushes to through Dradatec.ApiSdk.ProjectService; for local runs and tests only. Plain HTTP on 127.0.0.1, port from
# the first argument (scripts/start.sh takes it from the ApiSdk.Url setting of Web.config). Calls, each with the
# environment's public key in the X-Api-Public header:
#   POST /api/projects/{id}  body {"ProjectID":id,"Name":..,"Version":..,"Examples":[{ID,Name,...},...]}
#        -> answers the project's data back as {"code":0,"message":"ok","data":{...}}
# Refusals (HTTP 4xx, {"code":..,"message":..}): a key it does not know (401), a body that is not such a project,
# names another project or holds no environment (400). Keys are in KEYS.
import json, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

KEYS = {"pk-standin-0001", "pk-standin-0002"}


class Handler(BaseHTTPRequestHandler):
    def answer(self):
        m = re.fullmatch(r"/api/projects/(\d+)", self.path)
        if not m:
            return 404, {"code": 40400, "message": "no such api"}
        key, pid = self.headers.get("X-Api-Public"), int(m.group(1))
        if key not in KEYS:
            return 401, {"code": 40101, "message": "api key not registered"}
        try:
            data = json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8"))
        except ValueError:
            return 400, {"code": 40001, "message": "body is not json"}
        if not isinstance(data, dict) or data.get("ProjectID") != pid:
            return 400, {"code": 40002, "message": "project id mismatch"}
        if not isinstance(data.get("Examples"), list) or not data["Examples"]:
            return 400, {"code": 40003, "message": "no environment to keep"}
        return 200, {"code": 0, "message": "ok", "data": data}

    def reply(self):
        status, result = self.answer()
        data = json.dumps(result, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        self.reply()

    def log_message(self, fmt, *args):
        sys.stderr.write("%s\n" % (fmt % args))


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
