#!/usr/bin/env python3
# Stand-in for the WeChat official-account API server (an outside server), for local runs and tests only.
# Plain HTTP on 127.0.0.1, port from the first argument (scripts/start.sh takes it from the Weixin.ApiUrl setting
# of Web.config). It answers only the calls the site makes, in the real server's JSON shapes and error codes:
#   GET  /cgi-bin/token?grant_type=client_credential&appid=&secret=   -> {access_token, expires_in}
#   POST /cgi-bin/menu/create?access_token=  body {"button":[...]}    -> keeps the menu of that account
#   GET  /cgi-bin/menu/get?access_token=                               -> {"menu":{"button":[...]}}
#   GET  /cgi-bin/menu/delete?access_token=                            -> removes it
# The accounts it knows are in ACCOUNTS (the schema seeds the first one); state lives in memory.
import json, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

ACCOUNTS = {"wx5f1e2d3c4b5a6978": "standin-secret-0001"}
tokens, menus = {}, {}
OK = {"errcode": 0, "errmsg": "ok"}


def err(code, msg):
    return {"errcode": code, "errmsg": msg}


def check_menu(body):
    try:
        menu = json.loads(body or "")
    except ValueError:
        return None, err(47001, "data format error")
    buttons = menu.get("button") if isinstance(menu, dict) else None
    if not isinstance(buttons, list) or not 1 <= len(buttons) <= 3:
        return None, err(40016, "invalid button size")
    for b in buttons:
        if not b.get("name"):
            return None, err(40018, "invalid button name size")
        if len(b.get("sub_button") or []) > 5:
            return None, err(40023, "invalid sub button size")
    return buttons, None


class Handler(BaseHTTPRequestHandler):
    def answer(self, method):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8") if method == "POST" else ""
        if url.path == "/cgi-bin/token":
            if q.get("grant_type") != "client_credential":
                return err(40002, "invalid grant_type")
            if q.get("appid") not in ACCOUNTS:
                return err(40013, "invalid appid")
            if ACCOUNTS[q["appid"]] != q.get("secret"):
                return err(40125, "invalid appsecret")
            token = secrets.token_hex(32)
            tokens[token] = q["appid"]
            return {"access_token": token, "expires_in": 7200}
        if url.path not in ("/cgi-bin/menu/create", "/cgi-bin/menu/get", "/cgi-bin/menu/delete"):
            return None
        if not q.get("access_token"):
            return err(41001, "access_token missing")
        appid = tokens.get(q["access_token"])
        if appid is None:
            return err(40001, "invalid credential, access_token is invalid or not latest")
        if url.path == "/cgi-bin/menu/create":
            buttons, refusal = check_menu(body)
            if refusal:
                return refusal
            menus[appid] = buttons
            return OK
        if url.path == "/cgi-bin/menu/get":
            return {"menu": {"button": menus[appid]}} if appid in menus else err(46003, "menu no exist")
        menus.pop(appid, None)
        return OK

    def reply(self, method):
        result = self.answer(method)
        data = json.dumps(result if result is not None else err(-1, "system error"), ensure_ascii=False).encode("utf-8")
        self.send_response(200 if result is not None else 404)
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
