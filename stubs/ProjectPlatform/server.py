#!/usr/bin/env python3
# Stand-in for the remote project platform (an outside server) that the Admin area's MisProjectExample/PushData
# pushes to through Dradatec.ApiSdk.ProjectService; for local runs and tests only. Plain HTTP on 127.0.0.1, port from
# the first argument (scripts/start.sh takes it from the ApiSdk.Url setting of Web.config). Calls, each with the
# environment's public key in the X-Api-Public header:
#   POST /api/projects/{id}  body {"ProjectID":id,"Name":..,"Version":..,"Examples":[{ID,Name,...},...]}
#        -> keeps the project's data for that key and answers it back as {"code":0,"message":"ok","data":{...}}
#   GET  /api/projects/{id}  -> the data kept for that key and project
# Refusals (HTTP 4xx, {"code":..,"message":..}): a key it does not know (401), a body that is not such a project,
# names another project or holds no environment (400), data never pushed (404). Keys are in KEYS; state is in memory.
import json, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

KEYS = {"pk-standin-0001", "pk-standin-0002"}
projects = {}


class Handler(BaseHTTPRequestHandler):
    def answer(self, method):
        m = re.fullmatch(r"/api/projects/(\d+)", self.path)
        if not m:
            return 404, {"code": 40400, "message": "no such api"}
        key, pid = self.headers.get("X-Api-Public"), int(m.group(1))
        if key not in KEYS:
            return 401, {"code": 40101, "message": "api key not registered"}
        if method == "GET":
            data = projects.get((key, pid))
            return (200, {"code": 0, "message": "ok", "data": data}) if data else (404, {"code": 40401, "message": "project not pushed"})
        try:
            data = json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8"))
        except ValueError:
            return 400, {"code": 40001, "message": "body is not json"}
        if not isinstance(data, dict) or data.get("ProjectID") != pid:
            return 400, {"code": 40002, "message": "project id mismatch"}
        if not isinstance(data.get("Examples"), list) or not data["Examples"]:
            return 400, {"code": 40003, "message": "no environment to keep"}
        projects[(key, pid)] = data
        return 200, {"code": 0, "message": "ok", "data": data}

    def reply(self, method):
        status, result = self.answer(method)
        data = json.dumps(result, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.reply("GET")

    def do_POST(self):
        self.reply("POST")

    def log_message(self, fmt, *args):
        sys.stderr.write("%s\n" % (fmt % args))


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
