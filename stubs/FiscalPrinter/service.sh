#!/usr/bin/env bash
# Stand-in for the serial fiscal printer: a socat pseudo-terminal pair, .run/fp-pty (the port the driver
# opens, setting Opcije.PortName) <-> .run/fp-sim (where fpsim.py answers as the printer).
# Also builds .run/ptyshim.so, which Mono needs in LD_PRELOAD to open a pty as a serial port.
#   bash stubs/FiscalPrinter/service.sh start|stop
set -euo pipefail
HERE=$(cd "$(dirname "$0")" && pwd)
RUN="$HERE/../../.run"
mkdir -p "$RUN"
RUN=$(cd "$RUN" && pwd)

alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

case "${1:-}" in
    start)
        if [ ! -f "$RUN/ptyshim.so" ] || [ "$HERE/ptyshim.c" -nt "$RUN/ptyshim.so" ]; then
            gcc -shared -fPIC -o "$RUN/ptyshim.so" "$HERE/ptyshim.c" -ldl
        fi
        if alive "$RUN/fp-socat.pid" && alive "$RUN/fp-sim.pid"; then
            exit 0
        fi
        bash "$0" stop
        socat pty,raw,echo=0,link="$RUN/fp-pty" pty,raw,echo=0,link="$RUN/fp-sim" 2>"$RUN/fp-socat.log" &
        echo $! > "$RUN/fp-socat.pid"
        for _ in $(seq 50); do [ -e "$RUN/fp-sim" ] && [ -e "$RUN/fp-pty" ] && break; sleep 0.1; done
        /usr/bin/python3 "$HERE/fpsim.py" "$RUN/fp-sim" "$RUN/fp-state.json" "$RUN/fp-pty.ctl" >"$RUN/fp-sim.log" 2>&1 &
        echo $! > "$RUN/fp-sim.pid"
        for _ in $(seq 50); do grep -q ready "$RUN/fp-sim.log" 2>/dev/null && break; sleep 0.1; done
        grep -q ready "$RUN/fp-sim.log" || { cat "$RUN/fp-sim.log"; exit 1; }
        echo "FiscalPrinter: $RUN/fp-pty" ;;
    stop)
        for p in fp-sim fp-socat; do
            if alive "$RUN/$p.pid"; then kill "$(cat "$RUN/$p.pid")"; fi
            rm -f "$RUN/$p.pid"
        done ;;
    *)
        echo "usage: $0 start|stop"; exit 2 ;;
esac
