"""Stand-in for the Telvora server, which can't be had: UDP provisioning, HTTP API and
SIP registrar on 127.0.0.1, from the data file telvora.json. Used by the program and the tests.
Start: python3 stubs/telvora_server.py [path-to-json]  (default: telvora.json beside the script)
"""
import hashlib, json, os, re, secrets, socket, sys, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

PATH = os.path.abspath(sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "telvora.json"))
with open(PATH, encoding="utf-8") as f:
    C = json.load(f)
ADDR, SIP_PORT = C["address"], C["sip_port"]
FILES = os.path.join(os.path.dirname(PATH), C["files"])
EXTS = {e["number"]: e for e in C["extensions"]}
REALM = "telvora"
nonces, bindings = set(), {}


def md5(s):
    return hashlib.md5(s.encode()).hexdigest()


def provisioning_answer():
    base = f"http://{ADDR}:{C['http_port']}/api/"
    return "ZS|" + json.dumps({"Address": ADDR, "Port": int(SIP_PORT), "Transport": C["transport"],
              "RegistrtionExpir": str(C["expiry"]), "STUNServer": C["stun_server"],
              "ApiKey": C["api_key"], "ApiKeyName": C["api_key_name"],
              "CheckConnectivityUrl": base + "connectivity", "CheckExtUrl": base + "ext/check",
              "GetNumberingPlanUrl": base + "ext/directory"})


class Api(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def reply(self, code, body=b"", ctype="text/plain"):
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        if C["api_key"] and self.headers.get(C["api_key_name"]) != C["api_key"]:
            return self.reply(401)
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/api/connectivity":
            return self.reply(200, b"OK")
        if url.path == "/api/ext/check":
            e = EXTS.get(q.get("ext"))
            return self.reply(200, b"OK") if e and e["password"] == q.get("password") else self.reply(403)
        if url.path == "/api/ext/directory":
            body = json.dumps({n: e["name"] for n, e in EXTS.items()}).encode()
            return self.reply(200, body, "application/json")
        if url.path.startswith("/files/"):
            p = os.path.join(FILES, os.path.basename(unquote(url.path[7:])))
            if os.path.isfile(p):
                with open(p, "rb") as f:
                    return self.reply(200, f.read(), "application/octet-stream")
        self.reply(404)


def handle(raw, transport):
    lines = raw.decode("utf-8", "replace").lstrip("\r\n").split("\r\n\r\n", 1)[0].split("\r\n")
    start = lines[0].split()
    if len(start) < 3 or start[0].startswith("SIP/") or start[0] == "ACK":
        return None
    hdrs = [(k.strip().lower(), v.strip()) for k, v in (l.split(":", 1) for l in lines[1:] if ":" in l)]
    get = lambda name: next((v for k, v in hdrs if k == name), "")

    def resp(status, extra=()):
        out = [f"SIP/2.0 {status}"]
        for name in ("Via", "From", "To", "Call-ID", "CSeq"):
            for k, v in hdrs:
                if k == name.lower():
                    if name == "To" and not re.search(r";\s*tag=", v, re.I):
                        v += ";tag=" + secrets.token_hex(4)
                    out.append(f"{name}: {v}")
        return "\r\n".join(out + list(extra) + ["Content-Length: 0", "", ""]).encode()

    if start[0] != "REGISTER":
        return resp("501 Not Implemented")
    m = re.search(r"sips?:([^@;>]+)@", get("to"))
    ext = m.group(1) if m else ""
    auth = get("authorization") or get("proxy-authorization")
    a = {k.lower(): v1 or v2 for k, v1, v2 in re.findall(r'(\w+)\s*=\s*(?:"([^"]*)"|([^\s,]+))', auth)}
    if a.get("nonce") not in nonces:
        nonce = secrets.token_hex(16)
        nonces.add(nonce)
        return resp("401 Unauthorized", [f'WWW-Authenticate: Digest realm="{REALM}", nonce="{nonce}", algorithm=MD5'])
    e = EXTS.get(ext)
    if not e or a.get("username") != ext:
        return resp("403 Forbidden")
    ha1 = md5(f"{ext}:{REALM}:{e['password']}")
    ha2 = md5("REGISTER:" + a.get("uri", ""))
    if a.get("response", "").lower() != md5(f"{ha1}:{a['nonce']}:{ha2}"):
        return resp("403 Forbidden")
    contact = get("contact")
    n = int(get("expires") or (re.findall(r"expires\s*=\s*(\d+)", contact, re.I) or [3600])[0])
    if n == 0:
        bindings.pop(ext, None)
        print(f"unbound {ext}", flush=True)
        return resp("200 OK", ["Expires: 0"])
    m = re.search(r"<([^>]*)>", contact)
    uri = m.group(1) if m else contact.split(";")[0].strip()
    bindings[ext] = (uri, transport, n)
    print(f"bound {ext} -> {uri} via {transport} expires {n}", flush=True)
    return resp("200 OK", [f"Contact: <{uri}>;expires={n}", f"Expires: {n}"])


def serve_udp(sock, answer):
    while True:
        data, peer = sock.recvfrom(65535)
        r = answer(data)
        if r:
            sock.sendto(r, peer)


def sip_tcp_conn(conn):
    buf = b""
    try:
        with conn:
            while True:
                buf = buf.lstrip(b"\r\n")
                i = buf.find(b"\r\n\r\n")
                if i >= 0:
                    m = re.search(rb"(?im)^content-length\s*:\s*(\d+)", buf[:i])
                    end = i + 4 + (int(m.group(1)) if m else 0)
                    if len(buf) >= end:
                        r = handle(buf[:end], "TCP")
                        buf = buf[end:]
                        if r:
                            conn.sendall(r)
                        continue
                data = conn.recv(65535)
                if not data:
                    break
                buf += data
    except OSError:
        pass


def serve_tcp(srv):
    while True:
        conn, _ = srv.accept()
        threading.Thread(target=sip_tcp_conn, args=(conn,), daemon=True).start()


def udp(port):
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind((ADDR, port))
    return sock


def start(what, sock, target, *args):
    threading.Thread(target=target, args=(sock, *args), daemon=True).start()
    print(f"{what} {ADDR}:{sock.getsockname()[1]} listening", flush=True)


def main():
    prov = provisioning_answer().encode()
    start("provisioning udp", udp(C["provisioning_port"]), serve_udp, lambda d: prov if d == b"ZC" else None)
    start("sip udp", udp(SIP_PORT), serve_udp, lambda d: handle(d, "UDP"))
    start("sip tcp", socket.create_server((ADDR, SIP_PORT)), serve_tcp)
    httpd = ThreadingHTTPServer((ADDR, C["http_port"]), Api)
    print(f"http {ADDR}:{C['http_port']} listening", flush=True)
    try:
        httpd.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
