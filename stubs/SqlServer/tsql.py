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
 | (?P<word>[@#]{1,2}\w[\w$#@]*|[A-Za-z_\u00C0-\u024F][\w$#@\u00C0-\u024F]*)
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
STARTERS = {'SELECT', 'INSERT', 'UPDATE', 'DELETE', 'DECLARE', 'SET', 'EXEC', 'EXECUTE', 'CREATE', 'ALTER',
            'DROP', 'TRUNCATE', 'USE', 'BEGIN', 'COMMIT', 'ROLLBACK', 'PRINT', 'MERGE', 'SAVE', 'RETURN',
            'RAISERROR', 'THROW'}


CONTROL = {'IF', 'ELSE', 'WHILE', 'END', 'BREAK', 'CONTINUE', 'RETURN'}


def statement_end(toks, i, control=False):
    """Index just past the statement that starts at toks[i] (a significant token). T-SQL needs no
    semicolons: a statement ends where the next statement keyword starts at depth 0 (or, inside
    procedure code, a control keyword: IF, ELSE, WHILE, BEGIN, an END that closes no CASE...)."""
    depth, case, kind, seen, prev = 0, 0, None, set(), None
    j = i
    while j < len(toks):
        t = toks[j]
        u = name_of(t) if t.kind == 'word' else t.text
        if t.kind == 'op' and t.text == ';' and depth == 0:
            return j
        if t.kind == 'word' and depth == 0 and kind is not None:
            if control and case == 0 and ((u in CONTROL and not (u == 'IF' and if_exists(toks, j))) or (u == 'BEGIN' and not begin_tran(toks, j))):
                return j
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
        elif t.kind == 'word' and u == 'CASE':
            case += 1
        elif t.kind == 'word' and u == 'END' and case:
            case -= 1
        if t.kind != 'ws':
            if kind is None:
                kind = u
            if depth == 0 and t.kind == 'word':
                seen.add(u)
            prev = u
        j += 1
    return j


def if_exists(toks, j):
    """IF [NOT] EXISTS after DROP TABLE / CREATE DATABASE ... is part of that statement, not control flow."""
    p = prev_sig(toks, j)
    return p >= 0 and name_of(toks[p]) in ('DATABASE', 'TABLE', 'PROCEDURE', 'PROC', 'FUNCTION', 'VIEW', 'INDEX',
                                            'TRIGGER', 'SCHEMA', 'COLUMN', 'CONSTRAINT', 'TEMPORARY', 'USER')


def begin_tran(toks, j):
    k = next_sig(toks, j)
    return k < len(toks) and name_of(toks[k]) in ('TRAN', 'TRANSACTION', 'DISTRIBUTED')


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


def has_control(toks):
    depth = 0
    for j, t in enumerate(toks):
        if t.text == '(' and t.kind == 'op':
            depth += 1
        elif t.text == ')' and t.kind == 'op':
            depth -= 1
        elif depth == 0 and t.kind == 'word' and ((name_of(t) in ('IF', 'WHILE') and not if_exists(toks, j)) or (name_of(t) == 'BEGIN' and not begin_tran(toks, j))):
            return True
    return False


def match_end(toks, i):
    """toks[i] is BEGIN; index of its END (CASE ... END pairs inside are skipped)."""
    level = 0
    for j in range(i, len(toks)):
        u = name_of(toks[j]) if toks[j].kind == 'word' else ''
        if (u == 'BEGIN' and not begin_tran(toks, j)) or u == 'CASE':
            level += 1
        elif u == 'END':
            level -= 1
            if level == 0:
                return j
    raise Untranslatable('BEGIN without END')


def compound(toks, ctx, loops=None):
    """Procedure code (IF/ELSE, WHILE, BEGIN...END blocks, statements) -> MariaDB compound statements."""
    loops = loops if loops is not None else []
    out, i = [], 0
    while True:
        while i < len(toks) and (toks[i].kind == 'ws' or toks[i].text == ';'):
            i += 1
        if i >= len(toks):
            return out
        stmts, i = control_statement(toks, i, ctx, loops)
        out += stmts


def control_statement(toks, i, ctx, loops):
    u = name_of(toks[i])
    if u == 'BEGIN' and not begin_tran(toks, i):
        j = match_end(toks, i)
        k = next_sig(toks, i)
        if name_of(toks[k]) in ('TRY', 'CATCH'):
            inner = toks[k + 1:j]
            end = next_sig(toks, j)  # END TRY / END CATCH
            if name_of(toks[k]) == 'CATCH':  # errors are not caught here: they reach the caller
                return [], end + 1
            return compound(inner, ctx, loops), end + 1
        inner = compound(toks[i + 1:j], ctx, loops)
        return ['BEGIN %s END' % ''.join(x + '; ' for x in inner)], j + 1
    if u in ('IF', 'WHILE'):
        k = i + 1
        depth = 0
        while k < len(toks):
            t = toks[k]
            if t.text == '(' and t.kind == 'op':
                depth += 1
            elif t.text == ')' and t.kind == 'op':
                depth -= 1
            elif depth == 0 and t.kind == 'word' and (name_of(t) in STARTERS or name_of(t) in CONTROL) and name_of(t) not in ('END', 'ELSE'):
                break
            k += 1
        cond = expression(toks[i + 1:k], ctx)
        if u == 'WHILE':
            label = 'w%d' % (len(loops) + 1)
            body, j = control_statement(toks, k, ctx, loops + [label])
            return ['%s: WHILE %s DO %s END WHILE %s' % (label, cond, ''.join(x + '; ' for x in body), label)], j
        body, j = control_statement(toks, k, ctx, loops)
        e = next_sig(toks, j - 1) if j < len(toks) else j
        while e < len(toks) and toks[e].text == ';':
            e = next_sig(toks, e)
        text = 'IF %s THEN %s' % (cond, ''.join(x + '; ' for x in body) or 'DO 0; ')
        if e < len(toks) and name_of(toks[e]) == 'ELSE':
            ebody, j = control_statement(toks, next_sig(toks, e), ctx, loops)
            text += 'ELSE %s' % ''.join(x + '; ' for x in ebody)
        return [text + 'END IF'], j
    if u in ('BREAK', 'CONTINUE'):
        if not loops:
            raise Untranslatable('%s outside a loop' % u)
        return ['%s %s' % ('LEAVE' if u == 'BREAK' else 'ITERATE', loops[-1])], i + 1
    if u == 'RETURN':
        j = statement_end(toks, i, True)
        if 'proc' not in ctx:
            raise Untranslatable('RETURN outside a procedure')
        return ['LEAVE proc'], j
    j = statement_end(toks, i, True)
    return translate_statement(toks[i:j], ctx), j


def expression(toks, ctx):
    return render(rewrite(top_to_limit(flatten_derived(drop_schema(toks)))))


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
    if w0 == 'SAVE':
        return ['SAVEPOINT %s' % s[2].text]
    if w0 == 'USE':
        return ['USE `%s`' % s[1].text.strip('`')]
    temp = any(t.kind == 'word' and t.text.startswith('#') for t in s)
    st = drop_schema(temp_tables(st))
    if w0 == 'DECLARE':
        # local variables are MariaDB user variables; DECLARE only sets them to NULL (or their initial value)
        out = []
        for part in split_args(st[next_sig(st, -1) + 1:]):
            ps = [t for t in part if t.kind != 'ws']
            if not ps:
                continue
            if len(ps) > 1 and ps[1].kind == 'word' and ps[1].text.upper() == 'TABLE':
                raise Untranslatable('table variables')
            eq = next((k for k, t in enumerate(part) if t.kind == 'op' and t.text == '='), None)
            if eq is None and not ps[0].text.startswith('@'):
                continue  # a procedure's local variable, declared at the top
            val = render(rewrite(part[eq + 1:])) if eq is not None else 'NULL'
            out.append('SET %s = %s' % (ps[0].text, val))
        return out
    if w0 == 'CREATE' and w1 == 'TABLE':
        t = create_table(st)
        return [t.replace('CREATE TABLE', 'CREATE OR REPLACE TEMPORARY TABLE', 1) if temp else t]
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
    if w0 in ('RAISERROR', 'THROW'):
        args = split_args(st[st.index(s[1]) + (1 if s[1].text == '(' else 0):])
        msg = render(rewrite(args[1 if w0 == 'THROW' else 0])).rstrip(')')
        return ["SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = %s" % msg]
    st = assignments(st, ctx)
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
        part = [t for t in part if not (t.kind == 'word' and t.text.upper() in ('OUTPUT', 'OUT'))]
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
            identity_cols.append(col.strip('`'))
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
    for c in identity_cols:
        if not pk or pk[0].lower() != c.lower():
            cols.append('KEY (`%s`)' % c)
    return 'CREATE TABLE `%s` (\n  %s\n)' % (name, ',\n  '.join(cols))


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
        for c in idn:
            adds.append('ADD KEY (`%s`)' % c)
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
    """CREATE [OR ALTER] / ALTER PROCEDURE [dbo].[P] [(]@p type [= default] [OUTPUT], ...[)] AS body
    -> a MariaDB procedure (CREATE OR REPLACE when the T-SQL alters). Parameters become p_p, local
    variables (DECLARE, anywhere in the body) v_x declared at the top; their defaults ride in the
    procedure's comment, for EXEC and RPC calls that leave them out."""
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
        end = next((m for m, t in enumerate(pp) if t.text == '=' or name_of(t) in ('OUTPUT', 'OUT', 'READONLY')), len(pp))
        tps = [t for t in pp[1:end] if name_of(t) != 'AS']
        tn, targs = parse_type_tokens(tps)
        out = any(name_of(t) in ('OUTPUT', 'OUT') for t in pp)
        names[pp[0].text.lower()] = 'p_' + pname
        params.append('%sp_%s %s' % ('INOUT ' if out else '', pname, map_type(tn, targs) or raise_(tn)))
        if end < len(pp) and pp[end].text == '=':
            stop = next((m for m in range(end + 1, len(pp)) if name_of(pp[m]) in ('OUTPUT', 'OUT', 'READONLY')), len(pp))
            defaults[pname.lower()] = render(rewrite(pp[end + 1:stop]))
    body = toks[asx + 1:]
    # local variables: DECLARE @x type [= v], ... wherever they stand
    decls = []
    for j, t in enumerate(body):
        if t.kind == 'word' and name_of(t) == 'DECLARE':
            for part in split_args(body[j + 1:statement_end(body, j, True)]):
                pp = [u for u in part if u.kind != 'ws']
                if pp and pp[0].text.startswith('@') and pp[0].text.lower() not in names:
                    if len(pp) > 1 and name_of(pp[1]) == 'TABLE':
                        raise Untranslatable('table variables')
                    end = next((m for m, u in enumerate(pp) if u.text == '='), len(pp))
                    tn, targs = parse_type_tokens([u for u in pp[1:end] if name_of(u) != 'AS'])
                    names[pp[0].text.lower()] = 'v_' + pp[0].text.lstrip('@')
                    decls.append('DECLARE v_%s %s; ' % (pp[0].text.lstrip('@'), map_type(tn, targs) or raise_(tn)))
    body = [Tok('word', names[t.text.lower()]) if t.kind == 'word' and t.text.lower() in names else t for t in body]
    bs = [t for t in body if t.kind != 'ws']
    if bs and name_of(bs[0]) == 'BEGIN' and match_end(body, body.index(bs[0])) == len(body) - 1 - body[::-1].index(bs[-1]):
        body = body[body.index(bs[0]) + 1:len(body) - 1 - body[::-1].index(bs[-1])]
    inner = compound(body, dict(ctx, proc=name, locals=set(names.values())))
    comment = json.dumps(defaults).replace("'", "''")
    return "%s PROCEDURE `%s`(%s) COMMENT '%s' proc: BEGIN %s%s END" % (
        'CREATE OR REPLACE' if replace else 'CREATE', name, ', '.join(params), comment, ''.join(decls),
        ''.join(x + '; ' for x in inner) or 'DO 0; ')


def raise_(what):
    raise Untranslatable('type %s' % what)


def assignments(st, ctx):
    """SELECT @a = x, @b = y FROM ... -> SELECT x, y INTO @a, @b FROM ... LIMIT 1"""
    s = [t for t in st if t.kind != 'ws']
    if len(s) < 3 or name_of(s[0]) != 'SELECT' or s[2].text != '=' or not (
            s[1].text.startswith('@') or s[1].text in ctx.get('locals', ())):
        return st
    start = st.index(s[0]) + 1
    depth, frm = 0, len(st)
    for j in range(start, len(st)):
        t = st[j]
        if t.text == '(' and t.kind == 'op':
            depth += 1
        elif t.text == ')' and t.kind == 'op':
            depth -= 1
        elif depth == 0 and t.kind == 'word' and name_of(t) in ('FROM', 'WHERE', 'GROUP', 'ORDER'):
            frm = j
            break
    names, exprs = [], []
    for part in split_args(st[start:frm]):
        pp = [t for t in part if t.kind != 'ws']
        names.append(pp[0].text)
        eq = part.index(pp[1])
        exprs.append(render(part[eq + 1:]))
    tail = render(st[frm:])
    return tokenize('SELECT %s INTO %s %s%s' % (', '.join(exprs), ', '.join(names), tail, '' if 'LIMIT' in tail.upper() or not tail.strip() else ' LIMIT 1'))


def temp_tables(st):
    """#t -> tmp_t; DROP TABLE #t -> TEMPORARY; SELECT ... INTO t FROM -> CREATE TABLE t AS SELECT"""
    s = [t for t in st if t.kind != 'ws']
    temp = any(t.kind == 'word' and t.text.startswith('#') for t in s)
    st = [Tok('word', '`tmp_%s`' % t.text.lstrip('#')) if t.kind == 'word' and t.text.startswith('#') else t for t in st]
    words = [name_of(t) for t in s[:3]]
    if temp and words[:2] == ['DROP', 'TABLE']:
        names = [t for t in st[st.index(s[1]) + 1:] if not (t.kind == 'word' and name_of(t) in ('IF', 'EXISTS'))]
        return tokenize('DROP TEMPORARY TABLE IF EXISTS') + names
    if words[:1] == ['SELECT']:
        depth = 0
        for j, t in enumerate(st):
            if t.text == '(' and t.kind == 'op':
                depth += 1
            elif t.text == ')' and t.kind == 'op':
                depth -= 1
            elif depth == 0 and t.kind == 'word' and name_of(t) == 'INTO':
                k = next_sig(st, j)
                if st[k].text.startswith('@'):
                    break
                return tokenize('CREATE OR REPLACE %sTABLE %s AS ' % ('TEMPORARY ' if temp else '', st[k].text)) + st[:j] + st[k + 1:]
    return st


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
    if has_control(toks):
        inner = compound(toks, ctx)
        return [(render(toks), ['BEGIN NOT ATOMIC %s END' % ''.join(x + '; ' for x in inner)])]
    return [(render(st), translate_statement(st, ctx)) for st in split_statements(toks)]


def split_go(script):
    """Split a script into batches at lines holding only GO."""
    return [b for b in re.split(r'^\s*GO\s*;?\s*$', script, flags=re.M | re.I) if b.strip()]
