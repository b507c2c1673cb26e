#!/usr/bin/env bash
# stubs/Hcp: stand-in for the HCP device's PC program that KasaBest exchanges files with.
#   bash stubs/Hcp/service.sh start|stop
# It watches $HCP_DIR (default: the tests' working folder) and keeps its state, paper roll and log
# in .run/hcp/ (paper.txt: what the device printed).
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/../.." && pwd)
STATE="$ROOT/.run/hcp"
PIDFILE="$STATE/hcp.pid"
DIR="${HCP_DIR:-$ROOT/tests/ZaltaRio.Tests/bin/Debug}"
mkdir -p "$STATE"

running() { [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; }

case "${1:-}" in
    start)
        if running; then exit 0; fi
        rm -f "$STATE/ready"
        nohup /usr/bin/python3 "$ROOT/stubs/Hcp/hcp.py" "$DIR" "$STATE" >>"$STATE/hcp.log" 2>&1 &
        echo $! >"$PIDFILE"
        for _ in $(seq 50); do
            [ -f "$STATE/ready" ] && { echo "Hcp stand-in watching $DIR"; exit 0; }
            sleep 0.1
        done
        echo "Hcp stand-in did not start, see $STATE/hcp.log" >&2; exit 1 ;;
    stop)
        if running; then kill "$(cat "$PIDFILE")"; fi
        rm -f "$PIDFILE" ;;
    *)
        echo "usage: $0 start|stop"; exit 2 ;;
esac
