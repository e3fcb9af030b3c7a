#!/usr/bin/env bash
# Starts alteZa: PostgreSQL (creating the caldevo role and database and loading db/caldevo.sql when missing), the
# build, and fastcgi-mono-server4 behind nginx on http://127.0.0.1:8080, until stopped.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=/tmp/alteZa-host

service postgresql start >/dev/null
for i in $(seq 30); do runuser -u postgres -- pg_isready -q && break; sleep 1; done
if [ -z "$(runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'caldevo'")" ]; then
    runuser -u postgres -- psql -q -c "CREATE ROLE caldevo LOGIN PASSWORD 'caldevo'"
fi
if [ -z "$(runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'caldevo'")" ]; then
    runuser -u postgres -- createdb -O caldevo caldevo
    PGPASSWORD=caldevo psql -h 127.0.0.1 -U caldevo -d caldevo -q -v ON_ERROR_STOP=1 -f db/caldevo.sql
fi

dotnet build alteZa.slnx -v q -nologo

mkdir -p "$RUN"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN;
    fastcgi_temp_path $RUN;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/src/alteZa;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$ROOT/src/alteZa/" /socket=tcp:127.0.0.1:9000 &
nginx -c "$RUN/nginx.conf"
echo "alteZa: http://127.0.0.1:8080/innPBXWebService/innPBXWebService_.asmx and /innCRSWebService/CRSWebservice.asmx"
wait
