#!/usr/bin/env bash
# ZaltaRio: build, test and start.
#   bash run.sh test    installs what is missing, builds everything, starts the stand-ins, runs all tests
#   bash run.sh start   builds, starts the stand-ins and the register program (ZaltaRio.exe)
#   bash run.sh build   builds only
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN="$ROOT/.run"
mkdir -p "$RUN"
# No MONO_IOMAP: Mono 6.8 maps only some file calls with it (open and copy, not exists, move or delete),
# which breaks KasaBest's file exchange in c:\HCP\. Without it those names are plain file names in the
# working folder, the folder stubs/Hcp watches (HCP_DIR, default the tests' working folder).
unset MONO_IOMAP

# Debian packages the build, the tests and the stand-ins need.
PACKAGES="mono-complete xvfb xauth mariadb-server socat python3-pymysql gcc libc6-dev"
# Stand-ins started before the tests and the program, in this order (stubs/<name>/service.sh start|stop).
SERVICES="SqlServer PrenosServer LimoExpress Hcp FiscalPrinter"

install() {
    local missing=""
    for p in $PACKAGES; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    if [ -n "$missing" ]; then
        echo "Installing:$missing"
        export DEBIAN_FRONTEND=noninteractive
        apt-get update -qq
        apt-get install -y -qq $missing >/dev/null
    fi
}

build() {
    dotnet build ZaltaRio.sln -nologo -v q -clp:ErrorsOnly
}

services() {
    local action=$1 list=$SERVICES
    if [ "$action" = stop ]; then list=$(echo $SERVICES | tr ' ' '\n' | tac); fi
    for s in $list; do
        bash "stubs/$s/service.sh" "$action"
    done
}

case "${1:-test}" in
    build)
        install; build ;;
    test)
        install; build
        trap 'services stop || true' EXIT
        services start
        # the fiscal printer stand-in's port, and the shim Mono needs to open a pty as a serial port
        export FP_PORT="$RUN/fp-pty" LD_PRELOAD="$RUN/ptyshim.so"
        set +e
        xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/ZaltaRio.Tests/ZaltaRio.Tests.csproj --no-build \
            --logger "console;verbosity=normal" 2>&1 | tee "$RUN/test.log"
        rc=${PIPESTATUS[0]}
        set -e
        # The plain closing line: passed and failed counts of the whole run.
        passed=$(grep -cE '^\s+Passed ' "$RUN/test.log" || true)
        failed=$(grep -cE '^\s+Failed ' "$RUN/test.log" || true)
        echo "$passed passed, $failed failed"
        exit $rc ;;
    start)
        install; build
        export HCP_DIR="$RUN"  # stubs/Hcp watches the register's working folder
        services start
        # a few articles for the register, once (plain SQL, into the database behind the SQL Server stand-in)
        mariadb --no-defaults -h127.0.0.1 -P3307 -uroot KasaDb < ZaltaRio/sql/Artikli.sql
        # ... and the same articles programmed on the fiscal printer (its PLU = the article's), as a shop sets
        # up its printer, through 005's driver (Kasa.ArtikalDefin)
        defin=$(mariadb --no-defaults -h127.0.0.1 -P3307 -uroot KasaDb -N -e "SELECT CONCAT('k.ArtikalDefin(\"', Tarifa, '\", \"', COALESCE(PLU, Sifra), '\", \"', Cena, '\", \"', NazivArtikla, '\", \"', COALESCE(Zalihe, 0), '\");') FROM ArtikliFP WHERE Tarifa IS NOT NULL AND Cena IS NOT NULL AND NazivArtikla IS NOT NULL")
        (cd "$RUN" && LD_PRELOAD="$RUN/ptyshim.so" csharp -r:"$ROOT/ZaltaRio/bin/Debug/ZaltaRio.FP.dll" -e "ZaltaRio.FP.Opcije.TipFp = ZaltaRio.FP.Opcije.TipFpEnum.Fp550; ZaltaRio.FP.Opcije.PortName = \"fp-pty\"; var k = new ZaltaRio.FP.Kasa(); k.SpremiPort(); $defin k.Dispose();" >"$RUN/fp-artikli.log" 2>&1)
        echo "Stand-ins running; 'bash run.sh stop' stops them."
        # the register program, on the display (a virtual one on :77 when there is none)
        if [ -z "${DISPLAY:-}" ]; then
            export DISPLAY=:77
            if ! { [ -f /tmp/.X77-lock ] && kill -0 "$(tr -d ' ' </tmp/.X77-lock)" 2>/dev/null; }; then
                rm -f /tmp/.X77-lock /tmp/.X11-unix/X77
                Xvfb :77 -screen 0 1280x1024x24 >"$RUN/xvfb.log" 2>&1 &
                sleep 1
            fi
        fi
        echo "ZaltaRio.exe on DISPLAY=$DISPLAY (working folder .run/)"
        export LD_PRELOAD="$RUN/ptyshim.so"  # lets Mono open the fiscal printer stand-in's pty (.run/fp-pty)
        cd "$RUN" && mono "$ROOT/ZaltaRio/bin/Debug/ZaltaRio.exe" ;;
    stop)
        services stop ;;
    *)
        echo "usage: bash run.sh test|start|stop|build"; exit 2 ;;
esac
