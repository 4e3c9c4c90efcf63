#!/usr/bin/env bash
# bash run.sh test   builds Metro.sln and runs the tests (under Xvfb)
# bash run.sh start  builds, starts stubs/MallServer on 127.0.0.1 and starts Metro.exe pointed at it
set -euo pipefail
cd "$(dirname "$0")"

PKGS="mono-complete xvfb xauth libgdiplus libsqlite3-0 fonts-wqy-microhei"

install_packages() {
    local missing=""
    for p in $PKGS; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    if [ -n "$missing" ]; then
        echo "installing:$missing"
        local sudo=""
        [ "$(id -u)" = 0 ] || sudo="sudo"
        $sudo apt-get update -qq
        DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $missing >/dev/null
    fi
}

build() {
    dotnet build Metro.sln -c Debug -nologo -v q
}

case "${1:-}" in
    test)
        install_packages
        build
        runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
        cd tests/Metro.Tests/bin/Debug/net48
        xvfb-run -a mono "$runner" Metro.Tests.dll -noshadow -parallel none
        ;;
    start)
        install_packages
        build
        if [ ! -f Metro/bin/Debug/net48/Metro.exe ]; then
            echo "Metro.exe is not built yet"
            exit 1
        fi
        port="${METRO_PORT:-8790}"
        mono stubs/MallServer/bin/Debug/net48/MallServer.exe "$port" &
        server=$!
        trap 'kill $server 2>/dev/null || true' EXIT
        export METRO_HOST_PROXY="http://127.0.0.1:$port"
        if [ -n "${DISPLAY:-}" ]; then
            mono Metro/bin/Debug/net48/Metro.exe
        else
            xvfb-run -a mono Metro/bin/Debug/net48/Metro.exe
        fi
        ;;
    *)
        echo "usage: bash run.sh test|start"
        exit 2
        ;;
esac
