#!/bin/bash
# Builds the site and starts MariaDB (database pos, user pos), the FastCGI server and nginx on 127.0.0.1.
set -e
cd "$(dirname "$0")"
dotnet build src --nologo -v q
service mariadb start
mysql -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS pos CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'pos'@'127.0.0.1' IDENTIFIED BY 'pos';
GRANT ALL ON pos.* TO 'pos'@'127.0.0.1';
SQL
mysql -u root pos < db/schema.sql
mkdir -p run
[ -f run/fastcgi.pid ] && kill "$(cat run/fastcgi.pid)" 2>/dev/null || true
[ -f run/nginx.pid ] && kill "$(cat run/nginx.pid)" 2>/dev/null && sleep 1 || true
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
for i in $(seq 60); do (echo > /dev/tcp/127.0.0.1/9000) 2>/dev/null && break; sleep 1; done
nginx -p "$PWD/" -c deploy/nginx.conf
echo "http://127.0.0.1:8080/EjournalReport/HistoryOfCreateEJournalReport.aspx"
