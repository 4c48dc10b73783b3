#!/usr/bin/env bash
# Builds the site and serves it at http://127.0.0.1:${PORT:-8080}/WebForm1.aspx until stopped.
set -e
cd "$(dirname "$0")"
dotnet build src/WHDG_1 -nologo -v q
site=$PWD/src/WHDG_1
fastcgi=127.0.0.1:${FASTCGI_PORT:-9000}
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
master_process off;
pid $run/nginx.pid;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:${PORT:-8080};
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass $fastcgi;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:$fastcgi &
nginx -c "$run/nginx.conf" -e "$run/error.log" &
wait -n
