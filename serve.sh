#!/usr/bin/env bash
# Serves the site folder $1 at http://127.0.0.1:${2:-8080}/ until stopped: fastcgi-mono-server4 on
# 127.0.0.1:${3:-9000} behind nginx. Pid, logs and temp files go into run/ beside the site folder.
set -eu
prefix=$(cd "$(dirname "$1")" && pwd)
site=$prefix/$(basename "$1")
mkdir -p "$prefix/run"
sed "s/8080/${2:-8080}/; s/9000/${3:-9000}/; s|root web;|root $site;|" "$(dirname "$0")/nginx.conf" > "$prefix/run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"${3:-9000}" &
mono_pid=$!
nginx -p "$prefix/" -c run/nginx.conf -e run/error.log &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid 2>/dev/null; wait' EXIT INT TERM
wait
