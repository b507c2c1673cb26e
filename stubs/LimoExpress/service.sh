#!/usr/bin/env bash
# Starts/stops the LimoExpress web API stand-in (server.py) on 127.0.0.1:8300; state and log under .run/.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(cd ../.. && pwd)
PORT=8300
PIDF="$ROOT/.run/limoexpress.pid"
mkdir -p "$ROOT/.run"
up() { (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; }
case "${1:-}" in
    start)
        if up; then exit 0; fi
        nohup /usr/bin/python3 server.py $PORT >"$ROOT/.run/limoexpress.log" 2>&1 &
        echo $! >"$PIDF"
        for _ in $(seq 50); do up && exit 0; sleep 0.2; done
        echo "LimoExpress stand-in did not start (see .run/limoexpress.log)" >&2; exit 1 ;;
    stop)
        if [ -f "$PIDF" ]; then kill "$(cat "$PIDF")" 2>/dev/null || true; rm -f "$PIDF"; fi ;;
    *) echo "usage: service.sh start|stop"; exit 2 ;;
esac
