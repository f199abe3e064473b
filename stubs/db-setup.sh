#!/usr/bin/env bash
# Sets up the stand-in for the DB2 server: a local PostgreSQL 15 with role db2inst1 (password db2inst1), its
# schema db2inst1, database sample, the SYSCAT/SYSIBM catalog views of IBM.Data.DB2/catalog.sql and the
# server routines of IBM.Data.DB2/db2psmdr.sql.
# Run as root; safe to run again.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
if ! dpkg -s postgresql-15 >/dev/null 2>&1; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql-15
fi
pg_ctlcluster 15 main start >/dev/null 2>&1 || pg_ctlcluster 15 main status >/dev/null
as_pg() { (cd / && PGOPTIONS=--client-min-messages=warning runuser -u postgres -- "$@"); }
for i in $(seq 30); do as_pg psql -qAtc 'select 1' >/dev/null 2>&1 && break; sleep 1; done
as_pg psql -v ON_ERROR_STOP=1 -qc "DO \$\$ BEGIN
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'db2inst1') THEN CREATE ROLE db2inst1 LOGIN PASSWORD 'db2inst1'; END IF;
END \$\$;"
[ "$(as_pg psql -qAtc "SELECT 1 FROM pg_database WHERE datname = 'sample'")" = 1 ] ||
  as_pg createdb -O db2inst1 sample
as_pg psql -v ON_ERROR_STOP=1 -q -d sample -c "CREATE SCHEMA IF NOT EXISTS db2inst1 AUTHORIZATION db2inst1;"
as_pg psql -v ON_ERROR_STOP=1 -q -d sample -f - < "$here/IBM.Data.DB2/catalog.sql"
as_pg psql -v ON_ERROR_STOP=1 -q -d sample -f - < "$here/IBM.Data.DB2/db2psmdr.sql"
