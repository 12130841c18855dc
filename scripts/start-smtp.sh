#!/usr/bin/env bash
# Starts an SMTP server on 127.0.0.1:$SMTP_PORT (settings.env; the SmtpServer and SmtpPort rows of
# system_Configuration point at it) that keeps every message it receives in the maildir
# $MAIL_DIR (default /tmp/rentetia-mail).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
. "$root/settings.env"
dir=${MAIL_DIR:-/tmp/rentetia-mail}
mkdir -p "$dir/new" "$dir/cur" "$dir/tmp"
nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:$SMTP_PORT -c aiosmtpd.handlers.Mailbox "$dir" > "$dir.log" 2>&1 &
for i in $(seq 1 30); do
    if /usr/bin/python3 -c "import socket; socket.create_connection(('127.0.0.1', $SMTP_PORT), 1)" 2>/dev/null; then
        echo "SMTP server ready on 127.0.0.1:$SMTP_PORT (maildir $dir)"
        exit 0
    fi
    sleep 1
done
echo "The SMTP server did not start; see $dir.log" >&2
exit 1
