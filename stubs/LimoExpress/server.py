# Stand-in for the LimoExpress web API (the booking service LimoExpressService calls): a small HTTP server on
# loopback that answers GET /api/integration/bookings, /clients and /invoices from the data it holds (data.json),
# filtered and paged as the real service does. A request without a bearer key is refused with 401.
import json, os, sys
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlparse, parse_qs

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"), encoding="utf-8"))


def matches(item, text):
    return not text or text.lower() in json.dumps(item, ensure_ascii=False).lower()


def page(items, q):
    p = int(q.get("page", "1") or 1)
    n = int(q.get("per_page", "100") or 100)
    part = items[(p - 1) * n:p * n]
    return {"data": part, "meta": {"current_page": p, "per_page": n, "total": len(items),
                                   "last_page": max(1, (len(items) + n - 1) // n)}}


def bookings(q):
    out = []
    for b in DATA["bookings"]:
        t = b["pickup_time"]  # "yyyy-mm-dd hh:mm:ss" compares as text
        if q.get("pickup_date_from") and t < q["pickup_date_from"]:
            continue
        if q.get("pickup_date_to") and t > q["pickup_date_to"]:
            continue
        if q.get("client_id") and (b.get("client") or {}).get("id") != q["client_id"]:
            continue
        if matches(b, q.get("search_string")):
            # The service sends the locations as JSON text.
            out.append(dict(b, from_location=json.dumps(b["from_location"]), to_location=json.dumps(b["to_location"])))
    return page(out, q)


ROUTES = {
    "/api/integration/bookings": bookings,
    "/api/integration/clients": lambda q: page([c for c in DATA["clients"] if matches(c, q.get("search_string"))], q),
    "/api/integration/invoices": lambda q: page([i for i in DATA["invoices"] if matches(i, q.get("search_string"))], q),
}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        route = ROUTES.get(url.path.rstrip("/"))
        if route is None:
            return self.answer(404, {"message": "Not found"})
        if not self.headers.get("Authorization", "").startswith("Bearer ") or len(self.headers["Authorization"]) <= 7:
            return self.answer(401, {"message": "Unauthenticated."})
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        self.answer(200, route(q))

    def answer(self, code, body):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write("%s %s\n" % (self.log_date_time_string(), fmt % args))


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8300), Handler).serve_forever()
