#!/bin/bash
# Starts quarimex on 127.0.0.1: PostgreSQL :5432, the SQL Server stand-in :1433, fastcgi-mono-server4 :9000
# (site root src/) and nginx :8080 in front of it. Installs with apt-get what the machine lacks.
#   bash scripts/start.sh           keeps the database if it is there
#   bash scripts/start.sh --fresh   loads the database anew from src/App_Data/quarimex.sql
set -e
cd "$(dirname "$0")/.."
ROOT=$PWD
RUN=${QUARIMEX_RUN:-/tmp/quarimex}
SUDO=""; [ "$(id -u)" = 0 ] && SUDO="runuser -u postgres --"

need=()
command -v mcs >/dev/null || need+=(mono-devel)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx-light)
ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1 || need+=(postgresql)
if [ ${#need[@]} -gt 0 ]; then
    # no service of a package starts at install: everything here is started below, on 127.0.0.1 only
    made=""
    [ -e /usr/sbin/policy-rc.d ] || { printf '#!/bin/sh\nexit 101\n' > /usr/sbin/policy-rc.d; chmod +x /usr/sbin/policy-rc.d; made=1; }
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
    [ -n "$made" ] && rm -f /usr/sbin/policy-rc.d
fi

dotnet build -v q --nologo

bash scripts/stop.sh >/dev/null 2>&1 || true
mkdir -p "$RUN"
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
[ "$1" = --fresh ] && rm -rf "$RUN/pg"
if [ ! -d "$RUN/pg" ]; then
    mkdir -p "$RUN/pg" && [ -n "$SUDO" ] && chown postgres "$RUN/pg"
    $SUDO "$PGBIN/initdb" -D "$RUN/pg" -A trust -U postgres >/dev/null
fi
$SUDO "$PGBIN/pg_ctl" -D "$RUN/pg" -l "$RUN/pg/log" -w -o "-c listen_addresses=127.0.0.1 -p 5432 -c unix_socket_directories=''" start >/dev/null
if [ -z "$(psql -h 127.0.0.1 -U postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'quarimex'")" ]; then
    psql -h 127.0.0.1 -U postgres -qc "CREATE DATABASE quarimex"
    psql -h 127.0.0.1 -U postgres -d quarimex -q -v ON_ERROR_STOP=1 -f src/App_Data/quarimex.sql
fi

QUARIMEX_PG="Host=127.0.0.1;Port=5432;Username=postgres;Database=quarimex" QUARIMEX_TDS_PORT=1433 \
    nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll > "$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"

nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/mono.log" 2>&1 &
echo $! > "$RUN/mono.pid"

mkdir -p "$RUN/nginx"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/nginx;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nohup nginx -e "$RUN/nginx/error.log" -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
echo $! > "$RUN/nginx.pid"

for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/quarimex_segsis.aspx && break
    sleep 2
done
echo "quarimex is up:"
echo "  http://127.0.0.1:8080/Default.aspx"
echo "  http://127.0.0.1:8080/quarimex_inifrm.aspx"
