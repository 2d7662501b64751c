#!/usr/bin/env bash
# Builds the application and the sms.dll stand-in, then serves src/ at http://127.0.0.1:8080
# through nginx and fastcgi-mono-server4, in the foreground until stopped.
set -eu
cd "$(dirname "$0")"
dotnet build src
gcc -shared -fPIC -o stubs/libsms.so stubs/sms.c
mkdir -p .nginx
trap exit INT TERM
trap 'kill $(jobs -p) 2>/dev/null' EXIT
export LD_LIBRARY_PATH="$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
nginx -e stderr -p "$PWD/.nginx/" -c "$PWD/nginx.conf" &
wait -n
