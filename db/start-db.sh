#!/usr/bin/env bash
# Starts a private PostgreSQL cluster on 127.0.0.1:$PG_PORT (settings.env) and creates the
# database "portal" from db/schema.sql when it does not exist yet. --reset loads it anew.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
. "$root/settings.env"
data=${PG_DATA:-/tmp/rentetia-pg}
bin=/usr/lib/postgresql/15/bin
pg() { runuser -u postgres -- "$@"; }
if [ ! -f "$data/PG_VERSION" ]; then
  mkdir -p "$data" && chown postgres "$data"
  pg $bin/initdb -D "$data" -U portal --auth=trust >/dev/null
fi
if ! pg $bin/pg_ctl -D "$data" status >/dev/null 2>&1; then
  pg $bin/pg_ctl -D "$data" -l "$data/server.log" -w -o "-h 127.0.0.1 -p $PG_PORT -k /tmp" start >/dev/null
fi
sql() { psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PG_PORT" -U portal "$@"; }
if [ "$1" = "--reset" ]; then
  sql -d postgres -c "DROP DATABASE IF EXISTS portal"
fi
if ! sql -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'portal'" | grep -q 1; then
  sql -d postgres -c "CREATE DATABASE portal"
  sql -d portal -f "$root/db/schema.sql" >/dev/null
fi
echo "PostgreSQL ready on 127.0.0.1:$PG_PORT (database portal)"
