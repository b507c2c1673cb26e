#!/usr/bin/env bash
# Stand-in for SQL Server: MariaDB (127.0.0.1:3307, data under .run/mariadb) behind a TDS endpoint
# (127.0.0.1:14330, tdsserver.py). start creates KasaDb from 002's schema when it is missing.
#   bash stubs/SqlServer/service.sh start|stop|recreate   (recreate: drop KasaDb and build it again from the schema)
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
RUN="$ROOT/.run"
DATA="$RUN/mariadb"
mkdir -p "$RUN"

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_port() {
    for _ in $(seq 1 300); do answers "$1" && return 0; sleep 0.1; done
    echo "SqlServer: port $1 did not open (see $RUN/$2)" >&2; return 1
}

# KasaDb from 002's schema and then its procedure scripts.
load_kasadb() {
    local f
    for f in "$ROOT/ZaltaRio.DataAccess/sql/KasaDb.sql" "$ROOT"/ZaltaRio.DataAccess/sql/pos*.sql; do
        /usr/bin/python3 "$HERE/tdsserver.py" load KasaDb "$f"
    done
}

start() {
    if ! answers 3307; then
        if [ ! -d "$DATA/mysql" ]; then
            rm -rf "$DATA"
            mariadb-install-db --no-defaults --datadir="$DATA" --user=root --auth-root-authentication-method=normal \
                --lower-case-table-names=1 --skip-test-db >"$RUN/mariadb-install.log" 2>&1
        fi
        mariadbd --no-defaults --datadir="$DATA" --user=root --port=3307 --bind-address=127.0.0.1 \
            --socket="$RUN/mariadb.sock" --pid-file="$RUN/mariadb.pid" --log-error="$RUN/mariadb.err" \
            --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
            --skip-log-bin --skip-name-resolve --innodb-buffer-pool-size=64M --innodb-flush-log-at-trx-commit=2 \
            >/dev/null 2>&1 &
        wait_port 3307 mariadb.err
        # the stand-in connects over TCP as root
        mariadb --no-defaults -S "$RUN/mariadb.sock" -uroot -e \
            "CREATE USER IF NOT EXISTS 'root'@'127.0.0.1'; GRANT ALL ON *.* TO 'root'@'127.0.0.1' WITH GRANT OPTION;"
    fi
    if ! mariadb --no-defaults -h127.0.0.1 -P3307 -uroot -N -e "SHOW DATABASES LIKE 'kasadb'" | grep -q .; then
        load_kasadb
    fi
    # our own stand-in, started before its code changed: start it again
    if [ -f "$RUN/sqlserver.pid" ] && [ -n "$(find "$HERE" -name '*.py' -newer "$RUN/sqlserver.pid")" ]; then
        stop_server
        for _ in $(seq 1 50); do answers 14330 || break; sleep 0.1; done
    fi
    if ! answers 14330; then
        nohup /usr/bin/python3 "$HERE/tdsserver.py" serve 14330 "$RUN/sqlserver.log" >>"$RUN/sqlserver.out" 2>&1 &
        echo $! >"$RUN/sqlserver.pid"
        wait_port 14330 sqlserver.out
    fi
}

stop_server() {
    if [ -f "$RUN/sqlserver.pid" ]; then
        kill "$(cat "$RUN/sqlserver.pid")" 2>/dev/null || true
        rm -f "$RUN/sqlserver.pid"
    fi
}

stop() {
    stop_server
    if [ -f "$RUN/mariadb.pid" ]; then
        local pid; pid=$(cat "$RUN/mariadb.pid")
        kill "$pid" 2>/dev/null || true
        for _ in $(seq 1 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    fi
}

case "${1:-}" in
    start) start ;;
    recreate)
        start
        mariadb --no-defaults -h127.0.0.1 -P3307 -uroot -e "DROP DATABASE IF EXISTS KasaDb"
        load_kasadb ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop|recreate"; exit 2 ;;
esac
