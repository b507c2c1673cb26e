#!/usr/bin/env bash
# Starts/stops the central-server stand-in (PrenosServer.exe under Mono) on the address in its App.config
# (http://127.0.0.1:8200/Prenos.svc); its data, pid and log under .run/PrenosServer.
#   bash stubs/PrenosServer/service.sh start|stop
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
RUN="$ROOT/.run/PrenosServer"
PORT=$(grep -o '127.0.0.1:[0-9]*' "$HERE/App.config" | head -1 | cut -d: -f2)
mkdir -p "$RUN/data"
up() { (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; }
case "${1:-}" in
    start)
        if up; then exit 0; fi
        nohup mono "$HERE/bin/Debug/PrenosServer.exe" "$RUN/data" >"$RUN/log" 2>&1 &
        echo $! >"$RUN/pid"
        for _ in $(seq 150); do up && exit 0; sleep 0.2; done
        echo "PrenosServer did not start (see $RUN/log)" >&2; exit 1 ;;
    stop)
        if [ -f "$RUN/pid" ]; then kill "$(cat "$RUN/pid")" 2>/dev/null || true; rm -f "$RUN/pid"; fi ;;
    *) echo "usage: service.sh start|stop"; exit 2 ;;
esac
