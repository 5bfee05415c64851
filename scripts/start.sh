#!/usr/bin/env bash
# Builds the site and starts MariaDB, the Mono FastCGI server and nginx on 127.0.0.1.
# Settings: SITE_PORT (default 8080), FCGI_PORT (9010), DB_PORT (3307, as in Web.config).
# Process ids go to .run/; scripts/stop.sh ends exactly those.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
site="$root/Dradatec.WebFrame"
run="${RUN_DIR:-$root/.run}"
SITE_PORT=${SITE_PORT:-8080}; FCGI_PORT=${FCGI_PORT:-9010}; DB_PORT=${DB_PORT:-3307}
mkdir -p "$run"
"$root/scripts/stop.sh" >/dev/null 2>&1 || true

dotnet build "$site/Dradatec.WebFrame.csproj" -nologo -v q >"$run/build.log" 2>&1 || { tail -40 "$run/build.log"; exit 1; }

# MariaDB: a data folder of the project's own; the schema is loaded when the database is new.
if [ ! -d "$run/db/mysql" ]; then
  mariadb-install-db --no-defaults --datadir="$run/db" --user=root --auth-root-authentication-method=normal >"$run/db-init.log" 2>&1
fi
mariadbd --no-defaults --datadir="$run/db" --user=root --port="$DB_PORT" --bind-address=127.0.0.1 \
  --socket="$run/db.sock" --pid-file="$run/db.pid" --character-set-server=utf8mb4 >"$run/db.log" 2>&1 &
echo $! >"$run/db.proc"
for i in $(seq 60); do mariadb --no-defaults -uroot -S "$run/db.sock" -e "select 1" >/dev/null 2>&1 && break; sleep 0.5; done
if [ -f "$site/App_Data/schema.sql" ] && ! mariadb --no-defaults -uroot -S "$run/db.sock" -e "use dradatec" >/dev/null 2>&1; then
  mariadb --no-defaults -uroot -S "$run/db.sock" -e "CREATE DATABASE dradatec CHARACTER SET utf8mb4"
  mariadb --no-defaults -uroot -S "$run/db.sock" --default-character-set=utf8mb4 dradatec <"$site/App_Data/schema.sql"
fi

export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" >"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.proc"

mkdir -p "$run/nginx"
cat >"$run/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/nginx/body; fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy; uwsgi_temp_path $run/nginx/uwsgi; scgi_temp_path $run/nginx/scgi;
  server {
    listen 127.0.0.1:$SITE_PORT;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $site\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$run/nginx.conf" >"$run/nginx.log" 2>&1 &
echo $! >"$run/nginx.proc"

# The stand-in WeChat server (stubs/WeixinServer), on the port of the Weixin.ApiUrl setting in Web.config.
wx_port=$(sed -n 's|.*key="Weixin.ApiUrl" value="http://127.0.0.1:\([0-9]*\).*|\1|p' "$site/Web.config")
python3 "$root/stubs/WeixinServer/server.py" "$wx_port" >"$run/weixin.log" 2>&1 &
echo $! >"$run/weixin.proc"

# The stand-in remote project platform (stubs/ProjectPlatform), on the port of the ApiSdk.Url setting in Web.config.
api_port=$(sed -n 's|.*key="ApiSdk.Url" value="http://127.0.0.1:\([0-9]*\).*|\1|p' "$site/Web.config")
python3 "$root/stubs/ProjectPlatform/server.py" "$api_port" >"$run/platform.log" 2>&1 &
echo $! >"$run/platform.proc"

# The first request compiles the views: wait until the home page answers.
for i in $(seq 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$SITE_PORT/" || true)
  [ "$code" != "000" ] && [ "$code" != "502" ] && break
  sleep 1
done
echo "site: http://127.0.0.1:$SITE_PORT/"
