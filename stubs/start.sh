#!/usr/bin/env bash
# Starts 寻北仪上位机 on this machine with the stand-ins of stubs/: a socat pseudo-terminal pair
# for the cable, its program end linked at /dev/ttyUSB0, the device stand-in on the other end,
# the program run through the DataReceived launcher with the modem-line library preloaded.
# socat and the device stop when the program exits.
# With a command given (stubs/start.sh dotnet test tests), it builds the same pieces and runs that
# command with the library preloaded instead; the tests make their own pair and device.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/Launcher -nologo -v q
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/libmodemlines.so stubs/modemlines.c -ldl
preload="$PWD/stubs/bin/libmodemlines.so"
if [ $# -gt 0 ]; then
    LD_PRELOAD="$preload" exec "$@"
fi
out=stubs/Launcher/bin/Debug/net48
socat pty,link=/dev/ttyUSB0,raw,echo=0 pty,link=/tmp/ttyDEVICE0,raw,echo=0 &
socat_pid=$!
trap 'kill $socat_pid ${device_pid:-} 2>/dev/null' EXIT
while [ ! -e /tmp/ttyDEVICE0 ]; do sleep 0.1; done
mono $out/Device.exe --port /tmp/ttyDEVICE0 &
device_pid=$!
LD_PRELOAD="$preload" mono $out/Launcher.exe $out/寻北仪上位机.exe
