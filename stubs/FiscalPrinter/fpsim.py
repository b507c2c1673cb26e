#!/usr/bin/python3
"""Stand-in for the serial fiscal printer (Datecs FP-550 command set) that ZaltaRio.FP.Kasa drives.

It sits on one end of a socat pseudo-terminal pair, reads the host's frames
(01 LEN SEQ CMD DATA 05 BCC 03), and answers each one with 01 LEN SEQ CMD DATA 04 S0..S5 05 BCC 03.
It keeps what a printer keeps (open receipt, day totals per tax group and per payment kind, receipt and
closing numbers, cash in/out, articles, tax rates, operators, clock, fiscal memory, journal) in a JSON
file and computes every reply from it.

A test may make it misbehave for the next frame by writing one word to the control file:
  silent (no answer), nak (a NAK instead of the answer), syntax (a syntax-error status, nothing done);
  or for every frame until the test removes the file: dead (no answer).

usage: fpsim.py PTY STATE.json CONTROL
"""
import datetime
import json
import os
import sys
import tty
from decimal import Decimal, ROUND_HALF_UP, InvalidOperation

PTY, STATE, CONTROL = sys.argv[1:4]
GROUPS = "ABCDEFGH"
NAK, SYN = 0x15, 0x16


class Greska(Exception):
    """A refused command: the status bits to raise (S0 and S1 masks)."""

    def __init__(self, s0=0x20, s1=0):
        super().__init__()
        self.s0, self.s1 = s0, s1


def syntax():
    return Greska(0x21)


def refused():
    return Greska(0x20, 0x02)


def cents(text):
    """'12.34' -> 1234; a syntax error when not a number."""
    try:
        return int((Decimal(text) * 100).quantize(Decimal(1), ROUND_HALF_UP))
    except (InvalidOperation, ValueError):
        raise syntax()


def qty(text):
    try:
        return Decimal(text)
    except (InvalidOperation, ValueError):
        raise syntax()


def money(c):
    return "%d.%02d" % (c // 100, c % 100) if c >= 0 else "-" + money(-c)


def vat(turnover, rate):
    """Tax inside a gross amount, as the register computes it."""
    if not turnover or not rate:
        return 0
    return turnover - int((Decimal(turnover) / (1 + Decimal(str(rate)) / 100)).quantize(Decimal(1), ROUND_HALF_UP))


def new_state():
    return {
        "offset": 0, "rates": [21, 7, 0, 21, 7, 0, 0, 0], "pib": "", "header": {},
        "articles": {}, "operators": {str(i): new_operator("Operater %d" % i) for i in range(1, 9)},
        "all_no": 0, "fisc_no": 0, "closure": 0, "fm": [], "journal": [],
        "day": new_day(), "receipt": None, "last": {"items": 0, "amount": 0, "tender": 0, "groups": [0] * 8},
        "nonfiscal": None, "display": "",
    }


def new_operator(name):
    return {"name": name, "pwd": "0000", "receipts": 0, "sales": [0, 0], "disc": [0, 0], "surch": [0, 0], "void": [0, 0]}


def new_day():
    return {"groups": [0] * 8, "pay": {"P": 0, "N": 0, "D": 0, "C": 0}, "fisc": 0, "all": 0, "neg": 0,
            "cash_in": 0, "cash_out": 0}


class Printer:
    def __init__(self):
        try:
            with open(STATE) as f:
                self.s = json.load(f)
        except (OSError, ValueError):
            self.s = new_state()
        self.reading = []
        self.article_cursor = []
        self.cursor_sold = False

    def save(self):
        with open(STATE + ".tmp", "w") as f:
            json.dump(self.s, f)
        os.replace(STATE + ".tmp", STATE)

    def now(self):
        return datetime.datetime.now() + datetime.timedelta(seconds=self.s["offset"])

    def status(self, err=None):
        s = self.s
        b = [0x80, 0x80, 0x80, 0x80, 0x80, 0x80 | 0x3A]
        if err:
            b[0] |= err.s0
            b[1] |= err.s1
        if s["nonfiscal"] is not None:
            b[2] |= 0x20
        if s["receipt"] is not None:
            b[2] |= 0x08
        return bytes(b)

    # -- documents -------------------------------------------------------------------------------
    def document(self, kind, lines, fiscal=False, closure=None):
        """A printed document, kept in the journal with its number, date and the day (closure) it belongs to."""
        s = self.s
        s["all_no"] += 1
        s["day"]["all"] += 1
        if fiscal:
            s["fisc_no"] += 1
            s["day"]["fisc"] += 1
        head = ["%s  %s" % (self.now().strftime("%d.%m.%Y %H:%M"), kind)]
        s["journal"] = s["journal"][-1999:] + [{"no": s["all_no"], "date": self.now().strftime("%d%m%y"),
                                                "closure": closure or s["closure"] + 1, "lines": head + lines}]
        return s["all_no"]

    def report_lines(self, groups):
        return ["%s %6.2f%% %12s" % (g, self.s["rates"][i], money(groups[i])) for i, g in enumerate(GROUPS) if groups[i]] + \
               ["UKUPNO %20s" % money(sum(groups))]

    # -- commands --------------------------------------------------------------------------------
    def run(self, cmd, data):
        handler = getattr(self, "c%02X" % cmd, None)
        if handler is None:
            raise Greska(0x22)
        return handler(data) or ""

    def c5A(self, d):  # diagnostic information
        return "2.00BG 01Jan26 1200,FFFF,00000000,0,DT000001,02000001"

    def c4A(self, d):  # status: the status bytes as data
        return self.status().decode("latin-1")

    def c66(self, d):  # operator name
        op, pwd, name = (d.split(",", 2) + ["", ""])[:3]
        if op not in self.s["operators"]:
            raise syntax()
        self.s["operators"][op]["name"] = name
        return "P"

    def c30(self, d):  # open fiscal receipt: op,pwd,till
        s = self.s
        op = d.split(",")[0]
        if op not in s["operators"]:
            raise syntax()
        if s["receipt"] is not None or s["nonfiscal"] is not None:
            raise refused()
        s["receipt"] = {"op": op, "items": [], "groups": [0] * 8, "tender": 0, "pay": {}, "text": []}
        return "%04d,%04d" % (s["all_no"] + 1, s["fisc_no"] + 1)

    def c34(self, d):  # sale: [-]PLU[#price][*qty][,-disc%|,+surch%]
        s = self.s
        r = s["receipt"]
        if r is None:
            raise refused()
        minus = d.startswith("-")
        d = d.lstrip("-")
        d, _, adj = d.partition(",")
        d, _, q = d.partition("*")
        plu, _, price = d.partition("#")
        art = s["articles"].get(plu.zfill(5))
        if art is None or not plu.isdigit():
            raise refused()
        price = cents(price) if price else art["price"]
        q = qty(q) if q else Decimal(1)
        amount = int((price * q).quantize(Decimal(1), ROUND_HALF_UP))
        adj_amount = 0
        if adj:
            adj_amount = int((amount * qty(adj) / 100).quantize(Decimal(1), ROUND_HALF_UP))
            amount += adj_amount
        if minus:
            amount, q = -amount, -q
        g = GROUPS.index(art["tax"])
        r["groups"][g] += amount
        r["items"].append({"plu": plu.zfill(5), "name": art["name"], "qty": str(q), "price": price, "amount": amount,
                           "tax": art["tax"], "adj": adj_amount})
        art["sold"] = str(Decimal(art["sold"]) + q)
        art["value"] += amount
        art["stock"] = str(Decimal(art["stock"]) - q)
        op = s["operators"][r["op"]]
        if minus:
            op["void"][0] += 1
            op["void"][1] -= amount
            s["day"]["neg"] -= amount
        else:
            op["sales"][0] += 1
            op["sales"][1] += amount
        if adj_amount < 0:
            op["disc"][0] += 1
            op["disc"][1] -= adj_amount
        elif adj_amount > 0:
            op["surch"][0] += 1
            op["surch"][1] += adj_amount
        return ""

    def c33(self, d):  # subtotal: print flags[,disc%]
        r = self.s["receipt"]
        if r is None:
            raise refused()
        parts = d.split(",")
        if len(parts) > 1 and parts[1]:
            p = qty(parts[1])
            for i in range(8):
                r["groups"][i] -= int((r["groups"][i] * p / 100).quantize(Decimal(1), ROUND_HALF_UP))
        return ",".join(str(x) for x in [sum(r["groups"])] + r["groups"])

    def c4C(self, d):  # fiscal transaction status: open,items,amount,tender
        r = self.s["receipt"]
        if r is None:
            l = self.s["last"]
            return "0,%d,%d,%d" % (l["items"], l["amount"], l["tender"])
        return "1,%d,%d,%d" % (len(r["items"]), sum(r["groups"]), r["tender"])

    def c67(self, d):  # current receipt: can void, turnover per group
        r = self.s["receipt"]
        groups = r["groups"] if r else self.s["last"]["groups"]
        return ",".join(["1" if r else "0"] + [str(x) for x in groups])

    def c35(self, d):  # payment: [text]\t{P|C|N|D}amount
        r = self.s["receipt"]
        if r is None or "\t" not in d:
            return "F"
        text, _, pay = d.rpartition("\t")
        kind, amount = pay[:1] or "P", pay[1:]
        if kind not in "PCND" or not amount:
            raise syntax()
        a = cents(amount)
        if a <= 0:
            return "F"
        if text:
            r["text"] += text.split("\n")
        r["pay"][kind] = r["pay"].get(kind, 0) + a
        r["tender"] += a
        due = sum(r["groups"]) - r["tender"]
        return "D%010d" % due if due > 0 else "R%010d" % -due

    def c38(self, d):  # close fiscal receipt
        s = self.s
        r = s["receipt"]
        total = sum(r["groups"]) if r else 0
        if r is None or r["tender"] < total:
            raise refused()
        change = r["tender"] - total
        r["pay"]["P"] = r["pay"].get("P", 0) - change
        day = s["day"]
        for k, v in r["pay"].items():
            day["pay"][k] += v
        for i in range(8):
            day["groups"][i] += r["groups"][i]
        op = s["operators"][r["op"]]
        op["receipts"] += 1
        lines = ["%s x %s %s %10s %s" % (it["name"], it["qty"], money(it["price"]), money(it["amount"]), it["tax"])
                 for it in r["items"]] + r["text"] + self.report_lines(r["groups"]) + \
                ["%s %s" % ({"P": "GOTOVINA", "C": "CEK", "N": "KREDIT", "D": "KARTICA"}[k], money(v)) for k, v in r["pay"].items()]
        s["last"] = {"items": len(r["items"]), "amount": total, "tender": r["tender"], "groups": r["groups"]}
        s["receipt"] = None
        self.document("FISKALNI RACUN %s" % op["name"], lines, fiscal=True)
        return "%04d,%04d" % (s["all_no"], s["fisc_no"])

    def c39(self, d):  # void the open receipt
        s = self.s
        r = s["receipt"]
        if r is None:
            raise refused()
        op = s["operators"][r["op"]]
        op["void"][0] += 1
        op["void"][1] += sum(r["groups"])
        for it in r["items"]:
            art = s["articles"].get(it["plu"])
            if art:
                art["sold"] = str(Decimal(art["sold"]) - Decimal(it["qty"]))
                art["value"] -= it["amount"]
                art["stock"] = str(Decimal(art["stock"]) + Decimal(it["qty"]))
        s["receipt"] = None
        s["last"] = {"items": 0, "amount": 0, "tender": 0, "groups": [0] * 8}
        self.document("STORNO RACUNA", ["%s x %s %s" % (it["name"], it["qty"], money(it["amount"])) for it in r["items"]])

    def c3E(self, d):  # read the clock
        return self.now().strftime("%d-%m-%y %H:%M:%S")

    def c3D(self, d):  # set the clock: dd-MM-yy HH:mm[:ss]
        for fmt in ("%d-%m-%y %H:%M:%S", "%d-%m-%y %H:%M"):
            try:
                t = datetime.datetime.strptime(d.strip(), fmt)
                break
            except ValueError:
                t = None
        if t is None:
            raise syntax()
        self.s["offset"] = (t - datetime.datetime.now()).total_seconds()

    def z_reply(self, closure, groups):
        return ",".join(["%04d" % closure] + ["%012d" % x for x in [sum(groups)] + groups])

    def c45(self, d):  # daily report: 2 = X, 0[N][A] = Z
        s = self.s
        if s["receipt"] is not None or d[:1] not in ("0", "2"):
            raise refused() if d[:1] in ("0", "2") else syntax()
        day = s["day"]
        lines = self.report_lines(day["groups"]) + \
            ["VAT %s %s" % (g, money(vat(day["groups"][i], s["rates"][i]))) for i, g in enumerate(GROUPS) if day["groups"][i]] + \
            ["%s %s" % (n, money(day["pay"][k])) for k, n in (("P", "GOTOVINA"), ("D", "KARTICA"), ("C", "CEK"), ("N", "KREDIT"))] + \
            ["UPLATA %s" % money(day["cash_in"]), "ISPLATA %s" % money(day["cash_out"]),
             "FISKALNIH RACUNA %d" % day["fisc"]]
        if d[0] == "2":
            self.document("X IZVESTAJ", lines)
            return self.z_reply(s["closure"] + 1, day["groups"])
        s["closure"] += 1
        groups = day["groups"]
        s["fm"].append({"no": s["closure"], "date": self.now().strftime("%d%m%y"), "groups": groups, "rates": list(s["rates"])})
        self.document("Z IZVESTAJ %04d" % s["closure"], lines, closure=s["closure"])
        s["day"] = new_day()
        if "N" not in d:
            for op in s["operators"].values():
                op.update({k: v for k, v in new_operator(op["name"]).items() if k not in ("name", "pwd")})
        if "A" in d:
            for art in s["articles"].values():
                art["sold"], art["value"] = "0", 0
        return self.z_reply(s["closure"], groups)

    def c40(self, d):  # last daily report
        if not self.s["fm"]:
            return "F"
        z = self.s["fm"][-1]
        return ",".join(["%04d" % z["no"], str(sum(z["groups"]))] + [str(x) for x in z["groups"]] + [z["date"]])

    def c44(self, d):  # free fiscal memory records: logical,physical
        left = 1976 - self.s["closure"]
        return "%d,%d" % (left, left)

    def c41(self, d):  # day's turnover per tax group
        g = self.s["day"]["groups"]
        return ",".join(str(x) for x in [sum(g)] + g)

    def c43(self, d):  # day's receipts: total,negative,not paid,fiscal,all
        day = self.s["day"]
        return "%d,%d,0,%d,%d" % (sum(day["groups"]), day["neg"], day["fisc"], day["all"])

    def c6E(self, d):  # day's money: cash,credit,debit,cheque,closure,next receipt
        day = self.s["day"]
        p = day["pay"]
        return "%d,%d,%d,%d,%04d,%d" % (p["P"], p["N"], p["D"], p["C"], self.s["closure"] + 1, self.s["fisc_no"] + 1)

    def c70(self, d):  # operator's figures
        op = self.s["operators"].get(d.strip())
        if op is None:
            raise syntax()
        return "%d,%d;%s,%d;%s,%d;%s,%d;%s,%s" % (op["receipts"], op["sales"][0], money(op["sales"][1]), op["disc"][0],
                                                  money(op["disc"][1]), op["surch"][0], money(op["surch"][1]),
                                                  op["void"][0], money(op["void"][1]), op["name"])

    def c46(self, d):  # cash in (+) / out (-): P,cash,in,out
        s = self.s
        day = s["day"]
        if s["receipt"] is not None:
            raise refused()
        if d:
            a = cents(d.lstrip("+-"))
            if d.startswith("-"):
                if a > day["pay"]["P"] + day["cash_in"] - day["cash_out"]:
                    return "F"
                day["cash_out"] += a
                self.document("ISPLATA", ["IZNOS %s" % money(a)])
            else:
                day["cash_in"] += a
                self.document("UPLATA", ["IZNOS %s" % money(a)])
        return "P,%d,%d,%d" % (day["pay"]["P"] + day["cash_in"] - day["cash_out"], day["cash_in"], day["cash_out"])

    def record(self, plu, sold=False):
        a = self.s["articles"][plu]
        return "P,%s,%s,%s,%s,%s,%s" % (plu, a["tax"], money(a["price"]), a["sold"] if sold else a["stock"],
                                        money(a["value"]), a["name"])

    def c6B(self, d):  # articles
        arts = self.s["articles"]
        op, rest = d[:1], d[1:]
        if op == "I":
            return "30,99999,%d" % len(arts)
        if op in "FfNn" and op:
            if op in "Ff":
                self.article_cursor = [p for p in sorted(arts) if op == "F" or Decimal(arts[p]["sold"]) != 0]
                self.cursor_sold = op == "f"
            if not self.article_cursor:
                return "F"
            return self.record(self.article_cursor.pop(0), self.cursor_sold)
        if op == "R":
            plu = rest.zfill(5)
            return self.record(plu) if plu in arts else "F"
        if op == "P":  # P<tax><plu>,price[,qty],name
            fields = rest[1:].split(",")
            if rest[:1] not in GROUPS or len(fields) < 3 or not fields[0].isdigit():
                return "F"
            q = fields[2] if len(fields) > 3 else "0"
            arts[fields[0].zfill(5)] = {"tax": rest[0], "price": cents(fields[1]), "stock": str(qty(q)),
                                        "name": fields[-1][:30], "sold": "0", "value": 0}
            return "P"
        if op in "CA":
            plu, _, v = rest.partition(",")
            a = arts.get(plu.zfill(5))
            if a is None:
                return "F"
            if op == "C":
                a["price"] = cents(v)
            else:
                a["stock"] = str(Decimal(a["stock"]) + qty(v))
            return "P"
        if op == "D":
            if rest == "A":
                arts.clear()
                return "P"
            lo, _, hi = rest.partition(",")
            lo, hi = lo.zfill(5), (hi or lo).zfill(5)
            gone = [p for p in arts if lo <= p <= hi]
            for p in gone:
                del arts[p]
            return "P" if gone else "F"
        raise syntax()

    def c61(self, d):  # tax rates
        return ",".join("%.2f" % r for r in self.s["rates"])

    def c60(self, d):  # set tax rates
        try:
            rates = [float(x) for x in d.split(",")]
        except ValueError:
            raise syntax()
        if not 1 <= len(rates) <= 8 or self.s["receipt"] is not None:
            return "F"
        self.s["rates"][:len(rates)] = rates
        self.document("PORESKE STOPE", ["%s %.2f%%" % (g, self.s["rates"][i]) for i, g in enumerate(GROUPS)])
        return "P"

    def c62(self, d):  # set PIB
        pib = d.split(",")[0]
        if not pib:
            raise syntax()
        self.s["pib"] = pib
        return "P"

    def c63(self, d):  # read PIB
        return "%s,%s" % (self.s["pib"], "DT000001")

    def c2B(self, d):  # header/footer line: I<n> reads, <n><text> sets
        if d.startswith("I"):
            return self.s["header"].get(d[1:2], "")
        if not d[:1].isdigit():
            raise syntax()
        self.s["header"][d[0]] = d[1:]
        return "P"

    def c71(self, d):  # last document number
        return "%04d" % self.s["all_no"]

    def c72(self, d):  # fiscal memory: n,0 turnover / n,1 tax / n,2 rates / n,4,m and n,5,m summed
        parts = d.split(",")
        try:
            lo, kind = int(parts[0]), parts[1]
            hi = int(parts[2]) if len(parts) > 2 else lo
        except (ValueError, IndexError):
            raise syntax()
        zs = [z for z in self.s["fm"] if lo <= z["no"] <= hi]
        if not zs:
            return "F"
        if kind == "2":
            return ",".join([str(lo)] + ["%.2f" % r for r in zs[0]["rates"]])
        sums = [0] * 8
        for z in zs:
            for i in range(8):
                sums[i] += z["groups"][i] if kind in "04" else vat(z["groups"][i], z["rates"][i])
        return ",".join([str(lo)] + [money(x) for x in sums])

    def periodic(self, d, title, by_date, detailed):
        a, _, b = d.partition(",")
        try:
            if by_date:
                lo, hi = (datetime.datetime.strptime(x, "%d%m%y").date() for x in (a, b))
                zs = [z for z in self.s["fm"] if lo <= datetime.datetime.strptime(z["date"], "%d%m%y").date() <= hi]
            else:
                zs = [z for z in self.s["fm"] if int(a) <= z["no"] <= int(b)]
        except ValueError:
            raise syntax()
        lines = []
        sums = [0] * 8
        for z in zs:
            if detailed:
                lines.append("Z %04d %s %s" % (z["no"], z["date"], money(sum(z["groups"]))))
            for i in range(8):
                sums[i] += z["groups"][i]
        self.document("%s %s - %s" % (title, a, b), lines + self.report_lines(sums))

    def c5E(self, d):
        self.periodic(d, "PERIODICNI IZVESTAJ", True, True)

    def c4F(self, d):
        self.periodic(d, "PERIODICNI IZVESTAJ ZBIRNI", True, False)

    def c49(self, d):
        self.periodic(d, "PERIODICNI IZVESTAJ PO BROJU", False, True)

    def c5F(self, d):
        self.periodic(d, "PERIODICNI IZVESTAJ PO BROJU ZBIRNI", False, False)

    def c32(self, d):  # tax rates in a period
        self.document("PORESKE STOPE " + d, ["%s %.2f%%" % (g, r) for g, r in zip(GROUPS, self.s["rates"])])
        return "P"

    def c69(self, d):  # operators' report
        self.document("IZVESTAJ KASIRA", ["%s %d %s" % (o["name"], o["receipts"], money(o["sales"][1]))
                                          for o in self.s["operators"].values() if o["receipts"]])

    def c6F(self, d):  # print the articles
        self.document("ARTIKLI", [self.record(p)[2:] for p in sorted(self.s["articles"])])

    def c47(self, d):  # diagnostic print
        self.document("DIJAGNOSTIKA", [self.c5A("")])

    def c6D(self, d):  # duplicate of the last receipt
        last = [j for j in self.s["journal"] if "FISKALNI RACUN" in j["lines"][0]]
        if not last:
            return "F"
        self.document("DUPLIKAT", last[-1]["lines"])
        return "P"

    def c68(self, d):  # clear an operator's figures
        op = self.s["operators"].get(d.split(",")[0])
        if op is None:
            raise syntax()
        op.update({k: v for k, v in new_operator(op["name"]).items() if k not in ("name", "pwd")})

    def c65(self, d):  # change an operator's password: op,old,new
        op, old, new = (d.split(",") + ["", ""])[:3]
        o = self.s["operators"].get(op)
        if o is None or o["pwd"] != old or not new.isdigit():
            raise syntax()
        o["pwd"] = new

    def c26(self, d):  # open a non-fiscal receipt
        s = self.s
        if s["receipt"] is not None:
            return "%d,2" % s["all_no"]
        if s["nonfiscal"] is not None:
            return "%d,3" % s["all_no"]
        s["nonfiscal"] = []
        return "%d,0" % (s["all_no"] + 1)

    def c2A(self, d):  # non-fiscal text
        if self.s["nonfiscal"] is None:
            raise refused()
        self.s["nonfiscal"].append(d)

    def c27(self, d):  # close the non-fiscal receipt
        if self.s["nonfiscal"] is None:
            raise refused()
        lines, self.s["nonfiscal"] = self.s["nonfiscal"], None
        self.document("NEFISKALNI", lines)

    def c36(self, d):  # fiscal text on the open receipt
        if self.s["receipt"] is None:
            raise refused()
        self.s["receipt"]["text"].append(d)

    def c77(self, d):  # journal: I info; R/P + D<from>,<to> (ddMMyy) or Z<closure>,<doc from>,<doc to> [,C]; N next
        j = self.s["journal"]
        if d == "I":
            days = [x.get("closure", 0) for x in j]
            return "P,2000,%d,%d,%d,%d,%d" % (len(j), min(days, default=0), max(days, default=0),
                                              j[0]["no"] if j else 0, j[-1]["no"] if j else 0)
        if d == "N":
            return self.reading.pop(0) if self.reading else "F"
        if d[:1] not in ("R", "P") or d[1:2] not in ("D", "Z"):
            raise syntax()
        parts = d[2:].split(",")
        condensed = parts[-1] == "C"
        parts = parts[:-1] if condensed else parts
        try:
            if d[1] == "D":
                lo, hi = (datetime.datetime.strptime(x, "%d%m%y").date() for x in parts[:2])
                docs = [x for x in j if lo <= datetime.datetime.strptime(x.get("date", "010100"), "%d%m%y").date() <= hi]
            else:
                day, lo, hi = (int(x) for x in parts[:3])
                docs = [x for x in j if x.get("closure") == day and (lo == hi == 0 or lo <= x["no"] <= hi)]
        except ValueError:
            raise syntax()
        if d[0] == "P":
            return "P" if docs else "F"
        self.reading = []
        for x in docs:
            self.reading += [("P," + line)[:200] for line in (x["lines"][:1] if condensed else x["lines"])] + ["*"]
        return self.reading.pop(0) if self.reading else "F"

    def display(self, d):
        self.s["display"] = d

    c21 = c23 = c2F = c3F = c64 = display

    def nothing(self, d):  # beep, drawer, paper feed, cut
        return ""

    c50 = c6A = c2C = c2D = nothing


def bcc(data):
    return bytes(0x30 + ((sum(data) >> s) & 0xF) for s in (12, 8, 4, 0))


def frame(seq, cmd, data, status):
    body = bytes([0x2B + len(data), seq, cmd]) + data + b"\x04" + status + b"\x05"
    return b"\x01" + body + bcc(body) + b"\x03"


def control():
    try:
        with open(CONTROL) as f:
            word = f.read().strip()
        if word != "dead":
            os.remove(CONTROL)
        return word
    except OSError:
        return ""


def main():
    printer = Printer()
    fd = os.open(PTY, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    print("ready", flush=True)
    buf = b""
    while True:
        try:
            chunk = os.read(fd, 1024)
        except OSError:  # socat, the other end, is gone
            return
        if not chunk:
            return
        buf += chunk.replace(b"\x11", b"").replace(b"\x13", b"")
        while True:
            start = buf.find(b"\x01")
            if start < 0:
                buf = b""
                break
            end = buf.find(b"\x05", start)
            if end < 0 or len(buf) < end + 6:
                buf = buf[start:]
                break
            raw, buf = buf[start:end + 6], buf[end + 6:]
            body = raw[1:-5]
            if raw[-1] != 0x03 or bcc(body) != raw[-5:-1] or len(body) < 4:
                os.write(fd, bytes([NAK]))
                continue
            word = control()
            if word in ("silent", "dead"):
                continue
            if word == "nak":
                os.write(fd, bytes([NAK]))
                continue
            seq, cmd, data = body[1], body[2], body[3:-1].decode("latin-1")
            if word == "syntax":
                out, err = "", syntax()
            else:
                try:
                    out, err = printer.run(cmd, data), None
                    printer.save()
                except Greska as g:
                    out, err = "", g
            os.write(fd, frame(seq, cmd, out.encode("latin-1"), printer.status(err)))


if __name__ == "__main__":
    main()
