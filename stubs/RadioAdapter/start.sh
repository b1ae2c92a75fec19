#!/usr/bin/env bash
# Starts the radio adapter stand-in (RadioAdapter.exe) on the pseudo-terminal /dev/ttyUSB<n>, where
# SerialPort.GetPortNames finds it, with a node list (default: nodes.txt beside this script).
# The program that opens the port must run with LD_PRELOAD=<the library>, which lets the
# modem-control ioctls succeed on a pseudo-terminal (see ptymodem.c).
#   start.sh [n] [node list]   builds what is missing, then runs socat in the foreground
#   start.sh --lib             builds the LD_PRELOAD library if needed and prints its path
set -e
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
lib="$root/bin/libptymodem.so"
if [ ! -f "$lib" ] || [ "$here/ptymodem.c" -nt "$lib" ]; then
    mkdir -p "$root/bin"
    gcc -shared -fPIC -O2 -o "$lib" "$here/ptymodem.c" -ldl
fi
if [ "$1" = "--lib" ]; then
    echo "$lib"
    exit 0
fi
n="${1:-0}"
nodes="$(cd "$(dirname "${2:-$here/nodes.txt}")" && pwd)/$(basename "${2:-$here/nodes.txt}")"
exe="$root/bin/RadioAdapter.exe"
if [ ! -f "$exe" ]; then
    dotnet build "$here/RadioAdapter.csproj" -nologo -v q -clp:ErrorsOnly
fi
exec socat PTY,link=/dev/ttyUSB$n,raw,echo=0 EXEC:"mono $exe $nodes"
