#!/bin/bash
# End-to-end tests, run under xvfb-run: the built program in fresh folders against the stand-in update
# server on 127.0.0.1, its message boxes read (Ctrl+C, xclip) and answered with xdotool.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
T=$(mktemp -d)
freeport() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
port=$(freeport)
python3 -m http.server "$port" --bind 127.0.0.1 --directory "$T" >/dev/null 2>&1 &
trap "kill $!; rm -rf $T" EXIT
dotnet build "$root/src" -nologo -v q || exit 1
passed=0 failed=0
check() { if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL $1: $2"; fi; }

# setup N: $T/N/app is a copy of stubs/app, $T/N/GSM_Interface one of the update folder
setup() { n=$1 d=$T/$1/app; mkdir -p $d; cp -p "$root"/stubs/app/* $d; cp -rp "$root"/stubs/updates/GSM_Interface $T/$n; }

# boost [KEYS...]: runs the program in $d, pointed at $T/$n/GSM_Interface or at $URL; for each box,
# appends its text to $T/$n/boxes and presses its KEYS; sets rc and started (the version started, if any)
boost() {
	cp "$root"/src/bin/Debug/net48/* $d
	sed -i "s#https://updates.example/GSM_Interface#${URL:-http://127.0.0.1:$port/$n/GSM_Interface}#" $d/GSM_Interface_Boost.exe.config
	(cd $d && exec timeout 60 mono GSM_Interface_Boost.exe >/dev/null 2>&1) & local pid=$! w=
	for keys in "$@"; do
		for i in $(seq 100); do w=$(boxes | head -1); [ -n "$w" ] && break; sleep 0.2; done
		[ -n "$w" ] || break
		xdotool key ctrl+c; sleep 0.3
		timeout 5 xclip -o -selection clipboard >> $T/$n/boxes; xdotool key $keys
		for i in $(seq 50); do boxes | grep -qx $w || break; sleep 0.1; done
	done
	wait $pid; rc=$?
	for i in $(seq 25); do [ -e $d/started.log ] && break; [ $rc = 0 ] || break; sleep 0.2; done
	started=$(cat $d/started.log 2>/dev/null)
}
boxes() { xdotool search --maxdepth 1 --onlyvisible --name . 2>/dev/null; }
box() { grep -qF -- "$1" $T/$n/boxes; }
same() { cmp -s $1/GSM_Interface.exe $d/GSM_Interface.exe && cmp -s $1/version.log $d/version.log; }

# 1. up to date: no question, no file changes, GSM_Interface.exe started
setup 1; cp $d/version.log $T/1/GSM_Interface/; boost
check uptodate '[ $rc = 0 ] && [ ! -e $T/1/boxes ] && same "$root/stubs/app" && [ "$started" = 1.0.0 ]'

# 2. newer version, Yes: every file of maj.txt downloaded, "Update completed", the new one started
setup 2; boost Return Return
check yes 'box "Current version : 1.0.0. and Last version : 1.1.0" && same $T/2/GSM_Interface && box "Update completed" && [ "$started" = 1.1.0 ]'

# 3. newer version in a version.log with LF line ends, No: nothing downloaded, the installed one started
setup 3; sed -i "s/\r$//" $T/3/GSM_Interface/version.log; boost "Tab Return"
check no 'box "Last version : 1.1.0" && ! box "Update completed" && same "$root/stubs/app" && [ "$started" = 1.0.0 ]'

# 4. a missing file: "introuvable", then the stop, exit 0 and nothing started
for f in GSM_Interface.exe version.log; do
	setup 4$f; rm $d/$f; boost Return Return
	check "missing $f" 'box "ALDAFEN" && box "$d/$f est introuvable." && box "L'"'"'application va devoir s'"'"'arrêter." && [ $rc = 0 ] && [ -z "$started" ]'
done

# 5. update folder unreachable: the error's message, then GSM_Interface.exe still started
setup 5; URL=http://127.0.0.1:$(freeport)/GSM_Interface boost Return
check unreachable 'box "GSM_Interface_Boost" && box "refused" && [ "$started" = 1.0.0 ]'

# 6. a file of maj.txt that the update folder lacks: its error, the other files still downloaded
setup 6; sed -i 1imissing.txt $T/6/GSM_Interface/maj.txt; boost Return Return Return
check "missing update" 'box "(404)" && box "Update completed" && same $T/6/GSM_Interface && [ "$started" = 1.1.0 ]'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
