#!/usr/bin/env bash
# Starts MariaDB (Debian's mariadb-server, installed when missing), creates the database "walk"
# and its user, and loads db/schema.sql. Run as root.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mariadbd >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld
  chown mysql:mysql /run/mysqld
  nohup mysqld_safe >/dev/null 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin ping --silent >/dev/null 2>&1 && break
    sleep 1
  done
fi
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS walk CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'walk'@'localhost' IDENTIFIED BY 'walk';
CREATE USER IF NOT EXISTS 'walk'@'127.0.0.1' IDENTIFIED BY 'walk';
GRANT ALL ON walk.* TO 'walk'@'localhost';
GRANT ALL ON walk.* TO 'walk'@'127.0.0.1';
SQL
mariadb walk < schema.sql
