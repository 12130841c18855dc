#!/usr/bin/env bash
# Stops nginx and fastcgi-mono-server4 started by start-web.sh.
run=${WEB_RUN:-/tmp/rentetia-web}
[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null
exit 0
