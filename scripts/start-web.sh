#!/usr/bin/env bash
# Starts the web application on http://127.0.0.1:$WEB_PORT (settings.env): PostgreSQL (when not
# running yet), fastcgi-mono-server4 on the app root Rentetia.Portal.Web, and nginx
# in front of it. Logs and the nginx config go to $WEB_RUN (default /tmp/rentetia-web).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
. "$root/settings.env"
app=$root/Rentetia.Portal.Web
run=${WEB_RUN:-/tmp/rentetia-web}
mkdir -p "$run"
bash "$root/db/start-db.sh" >/dev/null
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$WEB_PORT;
        root $app;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/:"$app" /socket=tcp:127.0.0.1:$FASTCGI_PORT \
    /logfile="$run/fastcgi.log" /loglevels=Error > "$run/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
# The first request compiles the application; wait for it.
for i in $(seq 1 120); do
    if curl -sf "http://127.0.0.1:$WEB_PORT/Utility/GetConfigValue?name=ApplicationName" >/dev/null; then
        echo "Web application ready on http://127.0.0.1:$WEB_PORT"
        exit 0
    fi
    sleep 1
done
echo "The web application did not answer; see $run" >&2
exit 1
