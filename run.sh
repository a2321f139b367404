#!/usr/bin/env bash
# Starts Foot_cmd as a user runs it: builds it when needed, starts the cloud server stand-in on
# 127.0.0.1:$PORT, points the registry value HKLM\SOFTWARE\IXVELIA\url at it, and runs the program
# under Mono from its output folder (under xvfb-run when there is no DISPLAY).
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8765}
[ -f out/Foot_cmd.exe ] || dotnet build src/Foot_cmd.csproj
python3 stubs/cloud_server.py "$PORT" out/cloud_data 2>/dev/null &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
source stubs/mono-env.sh "http://127.0.0.1:$PORT"
cd out
# Mono runs the program under a copy of itself named Foot_cmd, so that the process is named
# Foot_cmd, as the single-instance check (ProcessSingleton) looks for it.
[ -x Foot_cmd ] || cp /usr/bin/mono-sgen Foot_cmd
if [ -n "$DISPLAY" ]; then ./Foot_cmd Foot_cmd.exe; else xvfb-run -a ./Foot_cmd Foot_cmd.exe; fi
