# Stand-in for SQL Server's T-SQL dialect: translates the T-SQL the program sends (EF6's generated SQL,
# the SQL written in the code, the schema and procedure scripts) into MariaDB SQL.
# Statements it cannot translate raise Untranslatable, which the server returns as a TDS error.
import json
import re

class Untranslatable(Exception):
    pass

TOKEN = re.compile(r"""
   (?P<ws>\s+)
 | (?P<comment>--[^\n]*|/\*.*?\*/)
 | (?P<str>[Nn]?'(?:[^']|'')*')
 | (?P<br>\[[^\]]*\])
 | (?P<dq>"[^"]*")
 | (?P<num>0x[0-9A-Fa-f]+|\d+\.?\d*(?:[eE][-+]?\d+)?|\.\d+)
 | (?P<word>@{1,2}\w[\w$#@]*|[A-Za-z_\u00C0-\u024F][\w$#@\u00C0-\u024F]*)
 | (?P<op><>|!=|>=|<=|\|\||::|.)
""", re.X | re.S)


class Tok:
    __slots__ = ('kind', 'text')

    def __init__(self, kind, text):
        self.kind, self.text = kind, text

    @property
    def up(self):
        return self.text.upper() if self.kind == 'word' else self.text

    def __repr__(self):
        return '%s:%s' % (self.kind, self.text)


def tokenize(sql):
    out = []
    for m in TOKEN.finditer(sql):
        kind = m.lastgroup
        text = m.group()
        if kind == 'str' and text[0] in 'Nn':
            text = text[1:]
        elif kind in ('br', 'dq'):
            kind, text = 'word', '`' + text[1:-1].replace('`', '') + '`'
        if kind == 'comment':
            kind, text = 'ws', ' '
        out.append(Tok(kind, text))
    return out


def sig(toks):
    """Indices of significant (non-whitespace) tokens."""
    return [i for i, t in enumerate(toks) if t.kind != 'ws']


def render(toks):
    return ''.join(t.text for t in toks).strip()


def name_of(t):
    return t.text.strip('`').upper() if t.kind == 'word' else t.text


# ---------------------------------------------------------------- statements
STARTERS = {'SELECT', 'INSERT', 'UPDATE', 'DELETE', 'SET', 'EXEC', 'EXECUTE', 'CREATE', 'ALTER',
            'DROP', 'TRUNCATE', 'USE', 'BEGIN', 'COMMIT', 'ROLLBACK', 'PRINT', 'MERGE'}


def statement_end(toks, i):
    """Index just past the statement that starts at toks[i] (a significant token). T-SQL needs no
    semicolons: a statement ends where the next statement keyword starts at depth 0."""
    depth, kind, seen, prev = 0, None, set(), None
    j = i
    while j < len(toks):
        t = toks[j]
        u = name_of(t) if t.kind == 'word' else t.text
        if t.kind == 'op' and t.text == ';' and depth == 0:
            return j
        if t.kind == 'word' and depth == 0 and kind is not None:
            if u in STARTERS:
                cont = (prev in ('ON', 'UNION', 'ALL', 'EXCEPT', 'INTERSECT', '(') or
                        (kind == 'INSERT' and u == 'SELECT' and 'VALUES' not in seen and 'SELECT' not in seen) or
                        (kind == 'UPDATE' and u == 'SET' and 'SET' not in seen) or
                        (kind == 'ALTER' and u in ('ADD', 'DROP', 'ALTER', 'SET')) or
                        (kind == 'CREATE' and u == 'SELECT' and 'VIEW' in seen) or
                        (kind == 'BEGIN' and u in ('TRAN', 'TRANSACTION')) or
                        (kind in ('COMMIT', 'ROLLBACK') and u in ('TRAN', 'TRANSACTION', 'WORK')))
                if not cont:
                    return j
        if t.kind == 'op' and t.text == '(':
            depth += 1
        elif t.kind == 'op' and t.text == ')':
            depth -= 1
        if t.kind != 'ws':
            if kind is None:
                kind = u
            if depth == 0 and t.kind == 'word':
                seen.add(u)
            prev = u
        j += 1
    return j


def split_statements(toks):
    out, i = [], 0
    while True:
        while i < len(toks) and (toks[i].kind == 'ws' or toks[i].text == ';'):
            i += 1
        if i >= len(toks):
            return out
        j = statement_end(toks, i)
        out.append(toks[i:j])
        i = j


# ---------------------------------------------------------------- types
def map_type(name, args):
    """T-SQL type name and its (args) to a MariaDB type."""
    n = name.upper().strip('`')
    a = [x.strip().upper() for x in args] if args else []
    mx = a and a[0] == 'MAX'
    if n in ('NVARCHAR', 'VARCHAR', 'SYSNAME'):
        if n == 'SYSNAME':
            return 'VARCHAR(128)'
        if mx:
            return 'LONGTEXT'
        size = int(a[0]) if a else 1
        return 'VARCHAR(%d)' % size if size <= 2000 else 'TEXT'
    if n in ('NCHAR', 'CHAR'):
        return 'CHAR(%s)' % (a[0] if a else 1)
    if n in ('NTEXT', 'TEXT', 'XML'):
        return 'LONGTEXT'
    if n in ('VARBINARY', 'BINARY'):
        if mx:
            return 'LONGBLOB'
        return '%s(%s)' % (n, a[0] if a else 1)
    if n == 'IMAGE':
        return 'LONGBLOB'
    if n in ('INT', 'INTEGER'):
        return 'INT'
    if n in ('BIGINT', 'SMALLINT'):
        return n
    if n == 'TINYINT':
        return 'TINYINT UNSIGNED'
    if n == 'BIT':
        return 'BIT(1)'
    if n in ('DECIMAL', 'NUMERIC', 'DEC'):
        return 'DECIMAL(%s)' % (','.join(a) if a else '18,0')
    if n == 'MONEY':
        return 'DECIMAL(19,4)'
    if n == 'SMALLMONEY':
        return 'DECIMAL(10,4)'
    if n == 'FLOAT':
        return 'FLOAT' if a and int(a[0]) <= 24 else 'DOUBLE'
    if n == 'REAL':
        return 'FLOAT'
    if n == 'DATETIME':
        return 'DATETIME(3)'
    if n in ('DATETIME2', 'DATETIMEOFFSET'):
        return 'DATETIME(%d)' % min(int(a[0]) if a else 7, 6)
    if n == 'SMALLDATETIME':
        return 'DATETIME'
    if n == 'DATE':
        return 'DATE'
    if n == 'TIME':
        return 'TIME(6)'
    if n == 'UNIQUEIDENTIFIER':
        return 'UUID'
    return None


def cast_type(name, args):
    """Type for CAST/CONVERT targets, which MariaDB limits to a few names."""
    n = name.upper().strip('`')
    if n in ('INT', 'INTEGER', 'BIGINT', 'SMALLINT', 'TINYINT'):
        return 'SIGNED'
    if n in ('NVARCHAR', 'VARCHAR', 'NCHAR', 'CHAR', 'NTEXT', 'TEXT', 'SYSNAME', 'UNIQUEIDENTIFIER', 'XML'):
        return 'CHAR(%s)' % args[0] if args and args[0].strip().upper() != 'MAX' else 'CHAR'
    if n in ('FLOAT', 'REAL'):
        return 'DOUBLE'
    t = map_type(name, args)
    if t is None:
        raise Untranslatable('unknown type %s' % name)
    return t.replace(' UNSIGNED', '')


# ---------------------------------------------------------------- helpers on token lists
def find_close(toks, i):
    """toks[i] is '('; return the index of its matching ')'."""
    depth = 0
    for j in range(i, len(toks)):
        if toks[j].kind == 'op' and toks[j].text == '(':
            depth += 1
        elif toks[j].kind == 'op' and toks[j].text == ')':
            depth -= 1
            if depth == 0:
                return j
    raise Untranslatable('unbalanced parentheses')


def split_args(toks):
    """Split a token list at top-level commas."""
    out, cur, depth = [], [], 0
    for t in toks:
        if t.kind == 'op' and t.text in '(':
            depth += 1
        elif t.kind == 'op' and t.text == ')':
            depth -= 1
        if t.kind == 'op' and t.text == ',' and depth == 0:
            out.append(cur); cur = []
        else:
            cur.append(t)
    out.append(cur)
    return out


def next_sig(toks, i):
    j = i + 1
    while j < len(toks) and toks[j].kind == 'ws':
        j += 1
    return j


def prev_sig(toks, i):
    j = i - 1
    while j >= 0 and toks[j].kind == 'ws':
        j -= 1
    return j


def T(text, kind='raw'):
    return Tok(kind, text)


def parse_type_tokens(toks):
    """[name] [(args)] from a token list -> (name, args)."""
    s = [t for t in toks if t.kind != 'ws']
    if not s:
        raise Untranslatable('missing type')
    name = s[0].text.strip('`')
    args = []
    if len(s) > 1 and s[1].text == '(':
        args = [render(a) for a in split_args(s[2:-1])]
    return name, args


# ---------------------------------------------------------------- expression-level rewrites
DATEPARTS = {'YEAR': 'YEAR', 'YY': 'YEAR', 'YYYY': 'YEAR', 'MONTH': 'MONTH', 'MM': 'MONTH', 'M': 'MONTH',
             'DAY': 'DAY', 'DD': 'DAY', 'D': 'DAY', 'HOUR': 'HOUR', 'HH': 'HOUR', 'MINUTE': 'MINUTE',
             'MI': 'MINUTE', 'N': 'MINUTE', 'SECOND': 'SECOND', 'SS': 'SECOND', 'S': 'SECOND',
             'MILLISECOND': 'MICROSECOND', 'MS': 'MICROSECOND', 'WEEK': 'WEEK', 'WK': 'WEEK',
             'QUARTER': 'QUARTER', 'QQ': 'QUARTER', 'DAYOFYEAR': 'DAYOFYEAR', 'DY': 'DAYOFYEAR',
             'WEEKDAY': 'WEEKDAY', 'DW': 'WEEKDAY'}
STYLES = {104: '%d.%m.%Y', 103: '%d/%m/%Y', 101: '%m/%d/%Y', 102: '%Y.%m.%d', 112: '%Y%m%d',
          120: '%Y-%m-%d %H:%i:%s', 121: '%Y-%m-%d %H:%i:%s.%f', 23: '%Y-%m-%d', 126: '%Y-%m-%dT%H:%i:%s.%f',
          108: '%H:%i:%s', 105: '%d-%m-%Y'}
SIMPLE = {'ISNULL': 'IFNULL', 'GETDATE': 'NOW', 'CURRENT_TIMESTAMP': 'NOW', 'SYSDATETIME': 'NOW',
          'SCOPE_IDENTITY': 'LAST_INSERT_ID', 'NEWID': 'UUID', 'DATALENGTH': 'LENGTH', 'COUNT_BIG': 'COUNT',
          'IIF': 'IF', 'CHARINDEX': 'LOCATE', 'EOMONTH': 'LAST_DAY', 'SQUARE': 'POW', 'ATN2': 'ATAN2',
          'GETUTCDATE': 'UTC_TIMESTAMP', 'SYSUTCDATETIME': 'UTC_TIMESTAMP'}


def rw(toks):
    return [t for t in rewrite(toks)]


def rewrite(toks):
    """Rewrite functions, casts and operators in an expression/statement token list (recursively)."""
    out = []
    i = 0
    n = len(toks)
    while i < n:
        t = toks[i]
        if t.kind == 'word':
            u = t.text.upper()
            j = next_sig(toks, i)
            is_call = j < n and toks[j].kind == 'op' and toks[j].text == '('
            if u == '@@ROWCOUNT':
                out.append(T('ROW_COUNT()')); i += 1; continue
            if u == '@@IDENTITY':
                out.append(T('LAST_INSERT_ID()')); i += 1; continue
            if u == '@@VERSION':
                out.append(T("'Microsoft SQL Server 2016 (stand-in on MariaDB)'")); i += 1; continue
            if u == '@@TRANCOUNT':
                out.append(T('@@in_transaction')); i += 1; continue
            if u.strip('`') == 'INFORMATION_SCHEMA' and j < n and toks[j].text == '.' and name_of(toks[next_sig(toks, j)]) == 'TABLE_CONSTRAINTS':
                # this database's constraints; MariaDB names every primary key PRIMARY, the schema PK_<table>
                out.append(T("(SELECT TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_TYPE, IF(CONSTRAINT_TYPE = 'PRIMARY KEY', CONCAT('PK_', TABLE_NAME), "
                             "CONSTRAINT_NAME) AS CONSTRAINT_NAME FROM information_schema.TABLE_CONSTRAINTS WHERE TABLE_SCHEMA = DATABASE()) AS TABLE_CONSTRAINTS"))
                i = next_sig(toks, j) + 1; continue
            if u.strip('`').endswith('_SCHEMA') and j < n and toks[j].text == '=':
                k = next_sig(toks, j)
                if k < n and toks[k].kind == 'str' and toks[k].text.lower() == "'dbo'":
                    col = 'ROUTINE_SCHEMA' if u.strip('`') == 'SPECIFIC_SCHEMA' else t.text
                    out.append(T('%s = DATABASE()' % col)); i = k + 1; continue
            if u in ('CURRENT_TIMESTAMP',) and not is_call:
                out.append(T('NOW(3)')); i += 1; continue
            if is_call and not (out and out[-1].text == '.'):
                k = find_close(toks, j)
                args = split_args(toks[j + 1:k])
                r = call(u, args, toks[i:k + 1])
                if r is not None:
                    out.extend(r); i = k + 1; continue
        if t.kind == 'op' and t.text == '+':
            # T-SQL joins strings with +; a + next to a string literal is a concatenation.
            a, b = prev_sig(toks, i), next_sig(toks, i)
            if (a >= 0 and toks[a].kind == 'str') or (b < n and toks[b].kind == 'str'):
                out.append(T('||')); i += 1; continue
        out.append(t)
        i += 1
    return out


def joined(args):
    return ','.join(render(rewrite(a)) for a in args)


def call(u, args, whole):
    a = [render(rewrite(x)) for x in args]
    if u in SIMPLE:
        if u in ('GETDATE', 'SYSDATETIME', 'CURRENT_TIMESTAMP'):
            return [T('NOW(3)')]
        return [T('%s(%s)' % (SIMPLE[u], ','.join(a) if a != [''] else ''))]
    if u == 'LEN':
        return [T('CHAR_LENGTH(RTRIM(%s))' % a[0])]
    if u == 'DATEPART' or u == 'DATENAME':
        part = DATEPARTS.get(a[0].upper().strip('`'))
        if part is None:
            raise Untranslatable('DATEPART ' + a[0])
        if part == 'WEEKDAY':
            return [T('DAYOFWEEK(%s)' % a[1])]
        if part == 'DAYOFYEAR':
            return [T('DAYOFYEAR(%s)' % a[1])]
        r = 'EXTRACT(%s FROM %s)' % (part, a[1])
        return [T('FLOOR(%s/1000)' % r if part == 'MICROSECOND' else r)]
    if u == 'DATEADD':
        part = DATEPARTS.get(a[0].upper().strip('`'))
        return [T('DATE_ADD(%s, INTERVAL (%s) %s)' % (a[2], a[1], part))]
    if u == 'DATEDIFF':
        part = DATEPARTS.get(a[0].upper().strip('`'))
        if part == 'DAY':
            return [T('DATEDIFF(DATE(%s), DATE(%s))' % (a[2], a[1]))]
        return [T('TIMESTAMPDIFF(%s, %s, %s)' % (part, a[1], a[2]))]
    if u == 'ROUND' and len(a) == 3:
        return [T('tsql_round(%s)' % ','.join(a))]
    if u == 'SERVERPROPERTY':
        return [T('3' if 'ENGINEEDITION' in a[0].upper() else "'KasaDb'")]
    if u == 'CAST':
        inner = args[0]
        s = sig(inner)
        # find the top-level AS
        depth, pos = 0, None
        for k, t in enumerate(inner):
            if t.kind == 'op' and t.text == '(':
                depth += 1
            elif t.kind == 'op' and t.text == ')':
                depth -= 1
            elif depth == 0 and t.kind == 'word' and t.text.upper() == 'AS':
                pos = k
        if pos is None:
            raise Untranslatable('CAST without AS')
        expr = render(rewrite(inner[:pos]))
        name, targs = parse_type_tokens(inner[pos + 1:])
        return [T(cast_to(expr, name, targs))]
    if u in ('CONVERT', 'TRY_CONVERT'):
        name, targs = parse_type_tokens(args[0])
        expr = a[1]
        style = int(a[2]) if len(a) > 2 and a[2].isdigit() else None
        tn = name.upper()
        if style is not None and style in STYLES and tn in ('DATETIME', 'DATETIME2', 'DATE', 'SMALLDATETIME') and expr.startswith("'") is False:
            # a string in the given style back to a date
            return [T("STR_TO_DATE(%s, '%s')" % (expr, STYLES[style]))]
        if style is not None and style in STYLES and tn in ('NVARCHAR', 'VARCHAR', 'CHAR', 'NCHAR'):
            return [T("DATE_FORMAT(%s, '%s')" % (expr, STYLES[style]))]
        return [T(cast_to(expr, name, targs))]
    return None


def cast_to(expr, name, targs):
    n = name.upper()
    if n == 'BIT':
        e = expr.strip()
        if e in ('1', '0'):
            return "b'%s'" % e
        if e.upper() == 'NULL':
            return 'CAST(NULL AS BINARY(1))'
        return "(CASE WHEN (%s) IS NULL THEN NULL WHEN (%s)<>0 THEN b'1' ELSE b'0' END)" % (e, e)
    if n in ('DATETIME2', 'DATETIME', 'SMALLDATETIME') and re.match(r"^'\d{4}-\d\d-\d\d[ T][\d:]+\.\d{7}'$", expr.strip()):
        expr = expr.strip()[:-2] + "'"
    return 'CAST(%s AS %s)' % (expr, cast_type(name, targs))


# ---------------------------------------------------------------- statement-level rewrites
def drop_schema(toks):
    """[dbo].[X] / dbo.X / KasaDb.dbo.X -> X"""
    out = []
    i = 0
    while i < len(toks):
        t = toks[i]
        if t.kind == 'word' and t.text.strip('`').lower() == 'dbo' and i + 1 < len(toks) and toks[i + 1].text == '.':
            # also drop a database name in front: db.dbo.X or db..X
            if len(out) >= 2 and out[-1].text == '.' and out[-2].kind == 'word':
                out = out[:-2]
            i += 2
            continue
        out.append(t)
        i += 1
    return out


def top_to_limit(toks):
    """SELECT TOP (n) ... -> SELECT ... LIMIT n, at the end of the SELECT's own scope."""
    toks = list(toks)
    i = 0
    while i < len(toks):
        t = toks[i]
        if t.kind == 'word' and t.text.upper() == 'TOP':
            p = prev_sig(toks, i)
            if p >= 0 and toks[p].kind == 'word' and toks[p].text.upper() in ('SELECT', 'DISTINCT'):
                j = next_sig(toks, i)
                if toks[j].text == '(':
                    k = find_close(toks, j)
                    count = render(toks[j + 1:k])
                else:
                    k = j
                    count = toks[j].text
                nxt = next_sig(toks, k)
                if nxt < len(toks) and toks[nxt].kind == 'word' and toks[nxt].text.upper() == 'PERCENT':
                    raise Untranslatable('TOP PERCENT')
                if nxt < len(toks) and toks[nxt].kind == 'word' and toks[nxt].text.upper() == 'WITH':
                    raise Untranslatable('TOP WITH TIES')
                del toks[i:k + 1]
                # scope end: the ')' closing the depth we are at, or the end
                depth, end = 0, len(toks)
                for m in range(i, len(toks)):
                    if toks[m].text == '(' and toks[m].kind == 'op':
                        depth += 1
                    elif toks[m].text == ')' and toks[m].kind == 'op':
                        if depth == 0:
                            end = m
                            break
                        depth -= 1
                    elif depth == 0 and toks[m].kind == 'word' and toks[m].text.upper() in ('UNION', 'EXCEPT', 'INTERSECT'):
                        end = m
                        break
                toks[end:end] = [T(' LIMIT %s ' % count)]
                continue
        i += 1
    return toks


def flatten_derived(toks):
    """MariaDB does not let a derived table see the columns of the query around it, which EF's
    aggregates in projections need: (SELECT SUM(F.A) AS A1 FROM (SELECT expr AS A FROM t WHERE
    <outer reference>) AS F) becomes (SELECT SUM((expr)) AS A1 FROM t WHERE <outer reference>)."""
    toks = list(toks)
    changed = True
    while changed:
        changed = False
        for i, t in enumerate(toks):
            if not (t.kind == 'op' and t.text == '('):
                continue
            a = next_sig(toks, i)
            if not (a < len(toks) and name_of(toks[a]) == 'SELECT'):
                continue
            close = find_close(toks, i)
            body = toks[a + 1:close]
            # outer: SELECT <list> FROM ( SELECT ... ) AS alias   -- and nothing else
            depth, frm = 0, None
            for k, u in enumerate(body):
                if u.text == '(':
                    depth += 1
                elif u.text == ')':
                    depth -= 1
                elif depth == 0 and name_of(u) == 'FROM':
                    frm = k
                    break
            if frm is None:
                continue
            rest = [u for u in body[frm + 1:] if u.kind != 'ws']
            if not (rest and rest[0].text == '(' and len(rest) >= 2 and name_of(rest[1]) == 'SELECT'):
                continue
            p0 = body.index(rest[0], frm)
            p1 = find_close(body, p0)
            tail = [u for u in body[p1 + 1:] if u.kind != 'ws']
            if not (len(tail) == 2 and name_of(tail[0]) == 'AS' and tail[1].kind == 'word'):
                continue
            alias = tail[1].text.strip('`').lower()
            inner = body[p0 + 1:p1]
            isig = [u for u in inner if u.kind != 'ws']
            if name_of(isig[1]) in ('TOP', 'DISTINCT'):
                continue
            depth, ifrm, bad = 0, None, False
            for k, u in enumerate(inner):
                if u.text == '(':
                    depth += 1
                elif u.text == ')':
                    depth -= 1
                elif depth == 0 and name_of(u) in ('GROUP', 'UNION', 'HAVING', 'ORDER', 'LIMIT', 'EXCEPT', 'INTERSECT'):
                    bad = True
                elif depth == 0 and name_of(u) == 'FROM' and ifrm is None:
                    ifrm = k
            if bad or ifrm is None:
                continue
            cols = {}
            sel_start = inner.index(isig[0]) + 1
            for part in split_args(inner[sel_start:ifrm]):
                ps = [u for u in part if u.kind != 'ws']
                if len(ps) >= 3 and name_of(ps[-2]) == 'AS':
                    cols[ps[-1].text.strip('`').lower()] = part[:part.index(ps[-2])]
                elif ps and ps[-1].kind == 'word':
                    cols[ps[-1].text.strip('`').lower()] = part
            new_list, k = [], 0
            lst = body[:frm]
            ok = True
            while k < len(lst):
                u = lst[k]
                if u.kind == 'word' and u.text.strip('`').lower() == alias and k + 2 < len(lst) and lst[k + 1].text == '.':
                    c = lst[k + 2].text.strip('`').lower()
                    if c not in cols:
                        ok = False
                        break
                    new_list += [T('(')] + cols[c] + [T(')')]
                    k += 3
                    continue
                new_list.append(u)
                k += 1
            if not ok:
                continue
            toks[a + 1:close] = new_list + [Tok('ws', ' ')] + inner[ifrm:]
            changed = True
            break
    return toks


def translate_statement(st, ctx):
    """One T-SQL statement (token list) -> list of MariaDB statements (strings), or [] for a no-op.
    ctx: dict with 'nocount' etc. that the server keeps per connection."""
    s = [t for t in st if t.kind != 'ws']
    words = [name_of(t) for t in s[:4]]
    w0 = words[0]
    w1 = words[1] if len(words) > 1 else ''
    if w0 == 'SET':
        if w1 == 'NOCOUNT':
            ctx['nocount'] = words[2] == 'ON'
            return []
        if w1 in ('ANSI_NULLS', 'QUOTED_IDENTIFIER', 'ANSI_PADDING', 'ANSI_WARNINGS', 'ARITHABORT', 'XACT_ABORT',
                  'CONCAT_NULL_YIELDS_NULL', 'NUMERIC_ROUNDABORT', 'DATEFORMAT', 'LANGUAGE', 'IMPLICIT_TRANSACTIONS',
                  'TEXTSIZE', 'DATEFIRST', 'LOCK_TIMEOUT', 'DEADLOCK_PRIORITY', 'ROWCOUNT', 'ANSI_NULL_DFLT_ON',
                  'CURSOR_CLOSE_ON_COMMIT', 'ANSI_DEFAULTS', 'STATISTICS', 'SHOWPLAN_ALL', 'FMTONLY'):
            return []
    if w0 == 'PRINT' or w0 == 'GO':
        return []
    if w0 == 'BEGIN' and w1 in ('TRAN', 'TRANSACTION', ''):
        return ['START TRANSACTION']
    if w0 in ('COMMIT', 'ROLLBACK'):
        return [w0]
    if w0 == 'USE':
        return ['USE `%s`' % s[1].text.strip('`')]
    st = drop_schema(st)
    if w0 == 'CREATE' and w1 == 'TABLE':
        return [create_table(st)]
    if w0 == 'CREATE' and w1 == 'DATABASE':
        ctx['created_db'] = s[2].text.strip('`')
        return ['CREATE DATABASE `%s`' % ctx['created_db']]
    if w0 == 'CREATE' and w1 == 'FUNCTION':
        return [create_function(st)]
    if w0 == 'CREATE' and w1 in ('PROCEDURE', 'PROC', 'TRIGGER'):
        raise Untranslatable('CREATE %s is not translated yet' % w1)
    if w0 == 'ALTER' and w1 == 'TABLE':
        return [alter_table(st)]
    if w0 in ('EXEC', 'EXECUTE'):
        return [exec_proc(st, ctx)]
    if w0 == 'MERGE':
        raise Untranslatable('%s is not translated' % w0)
    if w0 == 'DELETE' and w1 != 'FROM' and (len(words) < 3 or words[2] != 'FROM'):
        k = next_sig(st, -1)
        st = st[:k + 1] + [T(' FROM')] + st[k + 1:]
    st = flatten_derived(st)
    st = top_to_limit(st)
    st = rewrite(st)
    st = [t for t in st if not (t.kind == 'word' and t.text.upper() in ('NOLOCK',))]
    return [render(st)]


def exec_proc(st, ctx):
    """EXEC name args: positional or @name = value; the procedure's own parameter list (from ctx's
    'proc_params' lookup) orders named arguments and fills left-out ones with their defaults."""
    s = [t for t in st if t.kind != 'ws']
    name = s[1].text.strip('`')
    rest = st[st.index(s[1]) + 1:]
    pos, named = [], {}
    for part in split_args(rest):
        ps = [t for t in part if t.kind != 'ws']
        if not ps:
            continue
        if len(ps) > 2 and ps[0].text.startswith('@') and ps[1].text == '=':
            named[ps[0].text.lstrip('@').lower()] = render(rewrite(part[part.index(ps[1]) + 1:]))
        else:
            pos.append(render(rewrite(part)))
    sig = ctx.get('proc_params', lambda n: None)(name)
    if sig is None:
        return 'CALL `%s`(%s)' % (name, ', '.join(pos + list(named.values())))
    names, defaults = sig
    args = []
    for k, pn in enumerate(names):
        if k < len(pos):
            args.append(pos[k])
        else:
            args.append(named.get(pn.lower(), defaults.get(pn.lower(), 'NULL')))
    return 'CALL `%s`(%s)' % (name, ', '.join(args))


def column_def(part, identity_cols):
    """A T-SQL column definition (tokens) -> MariaDB text."""
    s = [t for t in part if t.kind != 'ws']
    col = s[0].text
    # type: word [ (args) ]
    tname = s[1].text
    k = 2
    targs = []
    if k < len(s) and s[k].text == '(':
        m = find_close(s, k)
        targs = [render(a) for a in split_args(s[k + 1:m])]
        k = m + 1
    mt = map_type(tname, targs)
    if mt is None:
        raise Untranslatable('type %s' % tname)
    rest = s[k:]
    out = ['`%s`' % col.strip('`'), mt]
    i = 0
    while i < len(rest):
        t = rest[i]
        u = t.text.upper() if t.kind == 'word' else t.text
        if u == 'IDENTITY':
            out.append('AUTO_INCREMENT')
            # (column, seed): the seed of IDENTITY(seed, 1) becomes the table's AUTO_INCREMENT
            identity_cols.append((col.strip('`'), rest[i + 2].text if i + 1 < len(rest) and rest[i + 1].text == '(' else '1'))
            if i + 1 < len(rest) and rest[i + 1].text == '(':
                while rest[i].text != ')':
                    i += 1
            i += 1
            continue
        if u in ('CLUSTERED', 'NONCLUSTERED', 'ROWGUIDCOL', 'SPARSE'):
            i += 1
            continue
        if u == 'COLLATE':
            i += 2
            continue
        if u == 'NOT' and i + 2 < len(rest) and rest[i + 1].text.upper() == 'FOR':
            i += 3
            continue
        if u == 'CONSTRAINT':
            i += 2
            continue
        if u == 'DEFAULT':
            j = i + 1
            if rest[j].text == '(':
                m = find_close(rest, j)
                expr = rest[j:m + 1]
                i = m + 1
            else:
                expr = [rest[j]]
                i = j + 1
            e = render(rewrite(expr))
            if mt == 'BIT(1)':
                e = "b'%d'" % (1 if e.strip('() ') not in ('0', "b'0'") else 0)
            out.append('DEFAULT %s' % e)
            continue
        out.append(render(rewrite([t])))
        i += 1
    return ' '.join(out)


def create_table(st):
    s = [t for t in st if t.kind != 'ws']
    name = s[2].text.strip('`')
    op = next(k for k, t in enumerate(st) if t.text == '(')
    cl = find_close(st, op)
    parts = split_args(st[op + 1:cl])
    cols, identity_cols, pk = [], [], []
    for part in parts:
        ps = [t for t in part if t.kind != 'ws']
        if not ps:
            continue
        u = name_of(ps[0])
        if u in ('CONSTRAINT', 'PRIMARY', 'FOREIGN', 'UNIQUE', 'CHECK', 'INDEX'):
            txt = table_constraint(part)
            if 'PRIMARY KEY' in txt.upper():
                pk = re.findall(r'`?(\w+)`?', txt[txt.index('(') + 1:txt.index(')')])
            cols.append(txt)
        else:
            d = column_def(part, identity_cols)
            if 'PRIMARY KEY' in d.upper():
                pk = [ps[0].text.strip('`')]
            cols.append(d)
    for c, seed in identity_cols:
        if not pk or pk[0].lower() != c.lower():
            cols.append('KEY (`%s`)' % c)
    return 'CREATE TABLE `%s` (\n  %s\n)%s' % (name, ',\n  '.join(cols), ''.join(' AUTO_INCREMENT = %s' % seed for c, seed in identity_cols))


def table_constraint(part):
    out = []
    skip = 0
    toks = [t for t in part]
    i = 0
    while i < len(toks):
        t = toks[i]
        u = t.text.upper() if t.kind == 'word' else t.text
        if u in ('CLUSTERED', 'NONCLUSTERED'):
            i += 1
            continue
        if u == 'WITH' and next_sig(toks, i) < len(toks) and toks[next_sig(toks, i)].text == '(':
            i = find_close(toks, next_sig(toks, i)) + 1
            continue
        if u == 'ON' and next_sig(toks, i) < len(toks) and name_of(toks[next_sig(toks, i)]) == 'PRIMARY':
            i = next_sig(toks, i) + 1
            continue
        out.append(t)
        i += 1
    return render(rewrite(out))


def alter_table(st):
    s = [t for t in st if t.kind != 'ws']
    name = s[2].text.strip('`')
    action = name_of(s[3])
    body = st[st.index(s[3]) + 1:]
    if action == 'ADD':
        parts = split_args(body)
        adds, idn = [], []
        for part in parts:
            ps = [t for t in part if t.kind != 'ws']
            if not ps:
                continue
            if name_of(ps[0]) in ('CONSTRAINT', 'PRIMARY', 'FOREIGN', 'UNIQUE', 'CHECK'):
                txt = table_constraint(part)
                if re.search(r'PRIMARY\s+KEY', txt, re.I):
                    txt = re.sub(r'^CONSTRAINT\s+\S+\s+', '', txt, flags=re.I)
                adds.append('ADD ' + txt)
            else:
                adds.append('ADD COLUMN ' + column_def(part, idn))
        for c, seed in idn:
            adds.append('ADD KEY (`%s`), AUTO_INCREMENT = %s' % (c, seed))
        return 'ALTER TABLE `%s` %s' % (name, ', '.join(adds))
    if action == 'ALTER':
        # ALTER COLUMN x type [NULL|NOT NULL]
        b = [t for t in body if t.kind != 'ws']
        if name_of(b[0]) == 'COLUMN':
            body = body[body.index(b[0]) + 1:]
        return 'ALTER TABLE `%s` MODIFY COLUMN %s' % (name, column_def(body, []))
    if action == 'DROP':
        b = [t for t in body if t.kind != 'ws']
        if name_of(b[0]) == 'CONSTRAINT':
            cname = b[1].text.strip('`')
            if cname.upper().startswith('PK_'):
                return 'ALTER TABLE `%s` DROP PRIMARY KEY' % name
            if cname.upper().startswith('FK_'):
                return 'ALTER TABLE `%s` DROP FOREIGN KEY `%s`' % (name, cname)
            return 'ALTER TABLE `%s` DROP CONSTRAINT `%s`' % (name, cname)
        if name_of(b[0]) == 'COLUMN':
            return 'ALTER TABLE `%s` DROP COLUMN %s' % (name, ', DROP COLUMN '.join(render(a) for a in split_args(body[body.index(b[0]) + 1:])))
    raise Untranslatable('ALTER TABLE %s' % action)


def create_function(st):
    """CREATE FUNCTION [dbo].[F](@a type, ...) RETURNS type AS BEGIN RETURN expr END (scalar, one RETURN)."""
    s = [t for t in st if t.kind != 'ws']
    name = s[2].text.strip('`')
    op = next(k for k, t in enumerate(st) if t.text == '(')
    cl = find_close(st, op)
    params = []
    for part in split_args(st[op + 1:cl]):
        ps = [t for t in part if t.kind != 'ws']
        if not ps:
            continue
        tn, targs = parse_type_tokens(ps[1:])
        params.append('%s %s' % (ps[0].text.lstrip('@'), map_type(tn, targs)))
    rest = st[cl + 1:]
    rs = [t for t in rest if t.kind != 'ws']
    if name_of(rs[0]) != 'RETURNS':
        raise Untranslatable('only scalar functions')
    # return type up to AS
    k = next(i for i, t in enumerate(rs) if t.kind == 'word' and t.text.upper() == 'AS')
    tn, targs = parse_type_tokens(rs[1:k])
    body = rs[k + 1:]
    bu = [name_of(t) for t in body]
    if bu[0] == 'BEGIN' and bu[1] == 'RETURN' and bu[-1] == 'END':
        expr = body[2:-1]
    elif bu[0] == 'RETURN':
        expr = body[1:]
    else:
        raise Untranslatable('only functions of one RETURN are translated')
    spaced = []
    for t in expr:
        spaced.append(t)
        spaced.append(Tok('ws', ' '))
    e = render(rewrite(spaced))
    for p in params:
        e = re.sub(r'@(%s)\b' % re.escape(p.split()[0]), r'\1', e, flags=re.I)
    return 'CREATE FUNCTION `%s`(%s) RETURNS %s DETERMINISTIC RETURN %s' % (name, ', '.join(params), map_type(tn, targs), e)


def create_procedure(toks, ctx):
    """CREATE [OR ALTER] / ALTER PROCEDURE [dbo].[P] [(]@p type [= default], ...[)] AS [BEGIN] statements [END]
    -> a MariaDB procedure (CREATE OR REPLACE when the T-SQL alters). Parameters become p_p; their
    defaults ride in the procedure's comment, for EXEC and RPC calls that leave them out."""
    s = [t for t in toks if t.kind != 'ws']
    kp = next(i for i, t in enumerate(s) if name_of(t) in ('PROCEDURE', 'PROC'))
    name = s[kp + 1].text.strip('`')
    replace = name_of(s[0]) == 'ALTER' or name_of(s[1]) == 'OR'
    k = toks.index(s[kp + 1]) + 1
    depth, asx = 0, None
    for j in range(k, len(toks)):
        t = toks[j]
        if t.text == '(' and t.kind == 'op':
            depth += 1
        elif t.text == ')' and t.kind == 'op':
            depth -= 1
        elif depth == 0 and t.kind == 'word' and name_of(t) == 'AS':
            asx = j
            break
    if asx is None:
        raise Untranslatable('procedure without AS')
    ptoks = [t for t in toks[k:asx]]
    ps = [t for t in ptoks if t.kind != 'ws']
    if ps and ps[0].text == '(' and ps[-1].text == ')':
        ptoks = ptoks[ptoks.index(ps[0]) + 1:len(ptoks) - 1 - ptoks[::-1].index(ps[-1])]
    params, defaults, names = [], {}, {}
    for part in split_args(ptoks):
        pp = [t for t in part if t.kind != 'ws']
        if not pp:
            continue
        if name_of(pp[0]) == 'WITH':
            break
        pname = pp[0].text.lstrip('@')
        end = next((m for m, t in enumerate(pp) if t.text == '='), len(pp))
        tps = [t for t in pp[1:end] if name_of(t) != 'AS']
        tn, targs = parse_type_tokens(tps)
        names[pp[0].text.lower()] = 'p_' + pname
        params.append('p_%s %s' % (pname, map_type(tn, targs) or raise_(tn)))
        if end < len(pp):
            defaults[pname.lower()] = render(rewrite(pp[end + 1:]))
    body = [Tok('word', names[t.text.lower()]) if t.kind == 'word' and t.text.lower() in names else t for t in toks[asx + 1:]]
    bs = [t for t in body if t.kind != 'ws']
    if bs and name_of(bs[0]) == 'BEGIN' and name_of(bs[-1]) == 'END':
        body = body[body.index(bs[0]) + 1:len(body) - 1 - body[::-1].index(bs[-1])]
    inner = [q for st in split_statements(body) for q in translate_statement(st, dict(ctx))]
    comment = json.dumps(defaults).replace("'", "''")
    return "%s PROCEDURE `%s`(%s) COMMENT '%s' BEGIN %s END" % (
        'CREATE OR REPLACE' if replace else 'CREATE', name, ', '.join(params), comment,
        ''.join(x + '; ' for x in inner) or 'DO 0; ')


def raise_(what):
    raise Untranslatable('type %s' % what)


def translate_batch(sql, ctx, params=None):
    """A T-SQL batch (with parameter values already given as {name: literal}) -> list of
    (original statement text, [MariaDB statements])."""
    toks = tokenize(sql)
    if params:
        toks = [Tok('raw', params[t.text.lower()]) if t.kind == 'word' and t.text.lower() in params else t for t in toks]
    first = [name_of(t) for t in toks if t.kind != 'ws'][:4]
    if first[:1] in (['CREATE'], ['ALTER']) and ('PROCEDURE' in first[1:4] or 'PROC' in first[1:4]):
        return [(render(toks), [create_procedure(drop_schema(toks), ctx)])]
    if first and first[0] in ('CREATE', 'ALTER') and len(first) > 1 and first[1] in ('FUNCTION', 'VIEW', 'TRIGGER'):
        return [(render(toks), translate_statement(toks, ctx))]
    return [(render(st), translate_statement(st, ctx)) for st in split_statements(toks)]


def split_go(script):
    """Split a script into batches at lines holding only GO."""
    return [b for b in re.split(r'^\s*GO\s*;?\s*$', script, flags=re.M | re.I) if b.strip()]
