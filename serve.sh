#!/bin/bash
# School web host for month_gongmun: PHP (reading) and FTP (writing) on one web root.
# usage: serve.sh [ROOT] [WEB_PORT] [FTP_PORT]   prints: WEB_PID FTP_PID
ROOT=${1:-webroot}; WEB=${2:-8765}; FTP=${3:-8721}
for p in $WEB $FTP; do
    (exec 3<>/dev/tcp/127.0.0.1/$p) 2>/dev/null && { echo "serve.sh: port $p is in use" >&2; exit 1; }
done
mkdir -p "$ROOT" || exit 1
php -S 127.0.0.1:$WEB -t "$ROOT" </dev/null >/dev/null 2>&1 &
WPID=$!
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p $FTP -w -d "$ROOT" </dev/null >/dev/null 2>&1 &
FPID=$!
for i in $(seq 50); do
    kill -0 $WPID $FPID 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/$WEB) 2>/dev/null \
        && (exec 3<>/dev/tcp/127.0.0.1/$FTP) 2>/dev/null && { echo "$WPID $FPID"; exit 0; }
    sleep 0.2
done
echo "serve.sh: host did not start on $WEB/$FTP" >&2
kill $WPID $FPID 2>/dev/null
exit 1
