#!/usr/bin/env bash
# Stand-in for SQL Server Express: installs (when missing) and starts the local PostgreSQL that
# stubs/SqlClient hands its calls to, gives the role postgres the password that the stand-in
# expects by default, and creates the database dbtaxitel with 002_TaxiTelephoni/DBTaxiTel.sql.
# Run as root. Running it again does no harm.
set -euo pipefail
schema="$(cd "$(dirname "$0")/.." && pwd)/002_TaxiTelephoni/DBTaxiTel.sql"
if ! dpkg -s postgresql >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$version" "$cluster" status >/dev/null || pg_ctlcluster "$version" "$cluster" start
sql() { runuser -u postgres -- psql -X -v ON_ERROR_STOP=1 -qtA "$@"; }
sql -c "ALTER ROLE postgres PASSWORD 'postgres'"
sql -c "SELECT 1 FROM pg_database WHERE datname = 'dbtaxitel'" | grep -q 1 || runuser -u postgres -- createdb dbtaxitel
sql -d dbtaxitel -c "SELECT to_regclass('users')" | grep -q users || sql -1 -d dbtaxitel < "$schema"
