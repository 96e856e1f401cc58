#!/bin/bash
# Starts the program here: a fresh copy of stubs/app with the built program, pointed at the stand-in
# update server (python3 -m http.server on 127.0.0.1, serving stubs/updates), under Xvfb where there is no display.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PORT:-8765}
dir=$(mktemp -d)
cp -p "$root"/stubs/app/* "$root"/src/bin/Debug/net48/* "$dir"
sed -i "s#https://updates.example#http://127.0.0.1:$port#" "$dir/GSM_Interface_Boost.exe.config"
python3 -m http.server "$port" --bind 127.0.0.1 --directory "$root/stubs/updates" >/dev/null 2>&1 &
trap "kill $!" EXIT
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
cd "$dir" && echo "$dir"
if [ -n "${DISPLAY:-}" ]; then mono GSM_Interface_Boost.exe; else xvfb-run -a mono GSM_Interface_Boost.exe; fi
