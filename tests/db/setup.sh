#!/usr/bin/env bash
# Starts MariaDB (if it is not running) and makes a fresh, empty user-management database for the
# tests: database UserManagement, user umuser/umpass over TCP (as bin/usermanagement.ini says),
# tables from projects/UserManagement/UserManagement.sql.
set -euo pipefail
cd "$(dirname "$0")/../.."
if ! mysqladmin ping >/dev/null 2>&1; then
  if command -v service >/dev/null && service mariadb start >/dev/null 2>&1; then :; else
    (mysqld_safe >/dev/null 2>&1 &)
  fi
  for i in $(seq 1 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql <<'SQL'
DROP DATABASE IF EXISTS UserManagement;
CREATE DATABASE UserManagement;
CREATE USER IF NOT EXISTS 'umuser'@'localhost' IDENTIFIED BY 'umpass';
CREATE USER IF NOT EXISTS 'umuser'@'127.0.0.1' IDENTIFIED BY 'umpass';
GRANT ALL ON UserManagement.* TO 'umuser'@'localhost';
GRANT ALL ON UserManagement.* TO 'umuser'@'127.0.0.1';
SQL
mysql UserManagement < projects/UserManagement/UserManagement.sql
