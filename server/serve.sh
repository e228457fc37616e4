#!/bin/sh
# Serves web/ at http://localhost:PORT/ (8080 unless given) with Mono's FastCGI server behind
# nginx, until stopped.
set -e
cd "$(dirname "$0")/.."
port=${1:-8080}
fcgi=$((port + 1000))
run="$(pwd)/.run/$port"
mkdir -p "$run"
sed -e "s|@PORT@|$port|g" -e "s|@FCGI@|$fcgi|g" -e "s|@RUN@|$run|g" -e "s|@WEB@|$(pwd)/web|g" server/nginx.conf > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$(pwd)/web" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
fastcgi=$!
nginx -p "$run" -c "$run/nginx.conf" &
nginx=$!
trap 'kill $fastcgi $nginx 2>/dev/null; exit 0' INT TERM
echo "Serving http://localhost:$port/"
wait
