#!/usr/bin/env bash
# Starts the local PostgreSQL cluster and makes the role p8addin and the database p8addin anew
# from schema.sql (run as root; every earlier row is gone).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
version=$(ls /etc/postgresql | sort -n | tail -n 1)
pg_ctlcluster "$version" main status >/dev/null || pg_ctlcluster "$version" main start
su postgres -c "psql -qc \"drop database if exists p8addin\""
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname = 'p8addin'\"" | grep -q 1 || su postgres -c "createuser p8addin"
su postgres -c "psql -qc \"alter role p8addin password 'p8addin'\""
su postgres -c "createdb -O p8addin p8addin"
PGPASSWORD=p8addin psql -q -h localhost -U p8addin -d p8addin -v ON_ERROR_STOP=1 -f "$here/schema.sql"
