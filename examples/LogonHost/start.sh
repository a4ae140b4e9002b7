#!/usr/bin/env bash
# Starts the example host with what it needs from stubs/: the authentication server stand-in on
# 127.0.0.1:8088 (its outbox printed here), C:\Obsato.json in a fresh working directory pointing at
# it, a copy of the sample account store, COMPUTERNAME, and for the uac scenario C:\Cylock.json.
# usage: examples/LogonHost/start.sh logon|unlock|changepassword|uac|reset USER [PASSWORD [NEW CONFIRM]]
set -eu
root="$(cd "$(dirname "$0")/../.." && pwd)"
dotnet build -v q "$root/stubs/AuthServer" >/dev/null
dotnet build -v q "$root/examples/LogonHost" >/dev/null

work="$(mktemp -d)"
cp "$root/src/Obsato.json" "$work/C:\\Obsato.json"
[ "${1:-}" = uac ] && cp "$root/src/Cylock.json" "$work/C:\\Cylock.json"
cp "$root/stubs/win32/accounts.txt" "$work/accounts.txt"
export STUB_ACCOUNTS="$work/accounts.txt" COMPUTERNAME="${COMPUTERNAME:-TESTPC}"

mono "$root/stubs/AuthServer/bin/Debug/net48/AuthServer.exe" 8088 "$root/stubs/AuthServer/users.json" &
server=$!
trap 'kill $server' EXIT
sleep 1
cd "$work"
mono "$root/examples/LogonHost/bin/Debug/net48/LogonHost.exe" "$@"
