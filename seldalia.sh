#!/usr/bin/env bash
# Seldalia on Linux: Mono runs the net48 build.
#   ./seldalia.sh test          install what is needed, build, run the tests
#   ./seldalia.sh start [FILE]  install what is needed, build, start the program
set -euo pipefail
cd "$(dirname "$0")"

setup() {
    # Debian's Mono, Xvfb and libgdiplus run the program; CUPS with cups-pdf is the printer.
    local need=""
    for c in mono:mono-devel xvfb-run:xvfb cupsd:cups lpadmin:cups-client xdg-open:xdg-utils; do
        command -v "${c%%:*}" >/dev/null || need="$need ${c#*:}"
    done
    [ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need="$need libgdiplus"
    [ -e /usr/lib/cups/backend/cups-pdf ] || need="$need printer-driver-cups-pdf"
    if [ -n "$need" ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need xauth >/dev/null
    fi
    # The printer stand-in: a PDF printer named PDF, the default; pages land in $HOME/PDF.
    pgrep -x cupsd >/dev/null || cupsd
    for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
    lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
    lpadmin -d PDF
    export MONO_IOMAP=all
}

case "${1:-}" in
    test)
        setup
        dotnet build Seldalia.slnx -v q -nologo
        # Mono keeps the registry under $HOME/.mono: each test run has its own HOME, so no folder
        # that another run stored is read.
        HOME="$(mktemp -d)" xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test Seldalia.slnx --no-build -v q --nologo
        ;;
    start)
        setup
        dotnet build Seldalia/Seldalia.csproj -v q -nologo
        # The program's settings (folders, language, user ID) stay beside this build, in its own HOME.
        export XAUTHORITY="${XAUTHORITY:-$HOME/.Xauthority}" HOME="$PWD/bin/home"
        shift
        if [ -n "${DISPLAY:-}" ]; then exec mono bin/Seldalia.exe "$@"; fi
        exec xvfb-run -a -s "-screen 0 1280x1024x24" mono bin/Seldalia.exe "$@"
        ;;
    *)
        echo "usage: $0 test | start [FILE]" >&2; exit 2 ;;
esac
