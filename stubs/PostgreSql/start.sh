#!/usr/bin/env bash
# Stand-in for the product's SQL Server: starts a private PostgreSQL 15 on 127.0.0.1:55432, (re)loads
# schema dbo from compat.sql and src/Database/schema.sql, and prints the DALDENIA_CONNECTION value
# as its only stdout line:  export DALDENIA_CONNECTION=$(bash stubs/PostgreSql/start.sh)
set -e
PGBIN=/usr/lib/postgresql/15/bin
DIR=/tmp/daldenia-pg
PORT=55432
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
exec 3>&1 1>&2   # everything but the final line goes to stderr

if [ ! -x "$PGBIN/initdb" ]; then
  echo "PostgreSQL 15 is missing ($PGBIN/initdb); install it: apt-get install -y postgresql" >&2
  exit 1
fi
as_owner() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

mkdir -p "$DIR"
[ "$(id -u)" = 0 ] && chown postgres: "$DIR"
if [ ! -f "$DIR/data/PG_VERSION" ]; then
  as_owner "$PGBIN/initdb" -D "$DIR/data" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8
fi
if ! as_owner "$PGBIN/pg_ctl" -D "$DIR/data" status >/dev/null 2>&1; then
  as_owner "$PGBIN/pg_ctl" -D "$DIR/data" -w -l "$DIR/server.log" start \
    -o "-c listen_addresses=127.0.0.1 -p $PORT -k $DIR -c fsync=off" 3>&-   # the server must not hold our stdout
fi

psql() { "$PGBIN/psql" -h 127.0.0.1 -p "$PORT" -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
if [ -z "$(psql -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'daldenia'")" ]; then
  psql -d postgres -c "CREATE DATABASE daldenia"
fi
export PGOPTIONS="-c client_min_messages=warning"
psql -d daldenia -c "ALTER DATABASE daldenia SET search_path = dbo, public" \
  -c "DROP SCHEMA IF EXISTS dbo CASCADE" -c "CREATE SCHEMA dbo"
export PGOPTIONS="$PGOPTIONS -c search_path=dbo,public"
psql -d daldenia -o /dev/null -f "$HERE/compat.sql"
if [ -f "$ROOT/src/Database/schema.sql" ]; then
  psql -d daldenia -o /dev/null -f "$ROOT/src/Database/schema.sql"
else
  echo "no $ROOT/src/Database/schema.sql yet: loaded compat.sql only" >&2
fi
echo "Host=127.0.0.1;Port=$PORT;Database=daldenia;Username=postgres;Search Path=dbo,public" >&3
