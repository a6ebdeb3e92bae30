#!/usr/bin/env bash
# Builds and runs the project on Debian, as net48 under Mono:
#   bash run.sh test                      install what is missing, build everything, run all the tests
#   bash run.sh start [file | file size output]   build and start the program
#   bash run.sh example                   build and run the library's example
# A virtual display (Xvfb) is started when DISPLAY is unset.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-devel libgdiplus xvfb libx11-dev gcc"
if ! dpkg -s $packages > /dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi

# The stand-ins for DwmApi.dll and user32.dll.
mkdir -p stubs/winapi/bin
gcc -shared -fPIC -O2 -Wall -o stubs/winapi/bin/libDwmApi.so stubs/winapi/DwmApi.c -lX11
gcc -shared -fPIC -O2 -Wall -o stubs/winapi/bin/libuser32.so stubs/winapi/user32.c -lX11
export LD_LIBRARY_PATH="$PWD/stubs/winapi/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

if [ -z "${DISPLAY:-}" ]; then
  display=90
  while [ -e "/tmp/.X11-unix/X$display" ] || [ -e "/tmp/.X$display-lock" ]; do display=$((display + 1)); done
  Xvfb ":$display" -screen 0 1280x1024x24 -nolisten tcp > /dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
  export DISPLAY=":$display"
  for _ in $(seq 50); do [ -e "/tmp/.X11-unix/X$display" ] && break; sleep 0.1; done
fi

command="${1:-}"
[ $# -gt 0 ] && shift
case "$command" in
  test)
    dotnet test Solmetra.sln
    ;;
  start)
    dotnet build SolmetraThumbico/SolmetraThumbico.csproj -nologo -v quiet -clp:NoSummary
    mono SolmetraThumbico/bin/Debug/net48/SolmetraThumbico.exe "$@"
    ;;
  example)
    dotnet build examples/ReuseUIExample/ReuseUIExample.csproj -nologo -v quiet -clp:NoSummary
    mono examples/ReuseUIExample/bin/Debug/net48/ReuseUIExample.exe
    ;;
  *)
    echo "usage: bash run.sh test | start [file | file size output] | example" >&2
    exit 2
    ;;
esac
