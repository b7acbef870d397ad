#!/usr/bin/env bash
# Installs what RSSSettings and its tests need from Debian's packages, starts MariaDB and loads
# the schema. Safe to run again.
set -e
here=$(cd "$(dirname "$0")" && pwd)
packages="mono-devel mono-csharp-shell libmono-system-windows-forms4.0-cil gcc
  xvfb xauth unixodbc odbc-mariadb mariadb-server"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $packages
fi
service mariadb status >/dev/null 2>&1 || service mariadb start
mariadb < "$here/src/schema.sql"
