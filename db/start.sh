#!/usr/bin/env bash
# Installs MariaDB from Debian's packages when missing, starts it on 127.0.0.1, creates the
# database demo_database and its local user, and loads src/schema.sql. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v mysqld_safe >/dev/null 2>&1; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -q
    apt-get install -y -q mariadb-server mariadb-client
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    mkdir -p /run/mysqld
    chown mysql:mysql /run/mysqld
    (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
    for _ in $(seq 1 60); do
        mariadb-admin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
fi
mariadb-admin ping --silent >/dev/null

mariadb -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS demo_database CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'camada'@'127.0.0.1' IDENTIFIED BY 'camada_local';
CREATE USER IF NOT EXISTS 'camada'@'localhost' IDENTIFIED BY 'camada_local';
GRANT ALL PRIVILEGES ON demo_database.* TO 'camada'@'127.0.0.1';
GRANT ALL PRIVILEGES ON demo_database.* TO 'camada'@'localhost';
FLUSH PRIVILEGES;
SQL
mariadb -uroot demo_database < src/schema.sql
