#!/usr/bin/env bash
# The site's start: installs what is missing, builds, starts the database and the site on 127.0.0.1.
#   ./run.sh start   install + build + database + site (prints the URL and the seeded sign-in)
#   ./run.sh fresh   the same on a database loaded anew from Database/
#   ./run.sh test    fresh start, then the tests in Tests/, then stop; closes with "N passed, N failed"
#   ./run.sh stop    stops the site and the database
set -u
shopt -s nullglob
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/.run"
DB_PORT="${DB_PORT:-13306}"; FCGI_PORT="${FCGI_PORT:-19000}"; WEB_PORT="${WEB_PORT:-18080}"; FTP_PORT="${FTP_PORT:-2121}"
SOCK="$RUN/mysql.sock"
SQL="mariadb --socket=$SOCK -uroot"
export MONO_IOMAP=all

install() {
  local need=""
  command -v mono >/dev/null || need="$need mono-complete"
  command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
  command -v nginx >/dev/null || need="$need nginx-light"
  command -v mariadbd >/dev/null || need="$need mariadb-server"
  /usr/bin/python3 -c "import pyftpdlib" 2>/dev/null || need="$need python3-pyftpdlib"
  if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null || exit 1
  fi
}

build() {
  dotnet build "$ROOT/SchoolManagement.csproj" -nologo -v q || exit 1
}

db_start() {
  mkdir -p "$RUN"
  if [ ! -d "$RUN/mysql/mysql" ]; then
    mariadb-install-db --no-defaults --user=root --datadir="$RUN/mysql" --auth-root-authentication-method=socket >/dev/null || exit 1
  fi
  if ! $SQL -e "select 1" >/dev/null 2>&1; then
    mariadbd --no-defaults --user=root --datadir="$RUN/mysql" --socket="$SOCK" --port="$DB_PORT" \
      --bind-address=127.0.0.1 --lower-case-table-names=1 --sql-mode=MSSQL --log-error="$RUN/mysql.err" \
      --pid-file="$RUN/mysql.pid" >/dev/null 2>&1 &
    for _ in $(seq 60); do $SQL -e "select 1" >/dev/null 2>&1 && break; sleep 1; done
  fi
  [ "${1:-}" = fresh ] && $SQL -e "DROP DATABASE IF EXISTS dbo"
  if ! $SQL -e "use dbo" 2>/dev/null; then
    $SQL -e "CREATE DATABASE dbo CHARACTER SET utf8mb4; CREATE USER IF NOT EXISTS 'sms'@'127.0.0.1' IDENTIFIED BY 'sms'; GRANT ALL ON dbo.* TO 'sms'@'127.0.0.1';" || exit 1
    for f in "$ROOT"/Database/tables/*.sql; do $SQL dbo < "$f" || { echo "in $f"; exit 1; }; done
    $SQL dbo < "$ROOT/Database/seed.sql" || exit 1
  fi
  for f in "$ROOT"/Database/procs/*.sql; do $SQL dbo < "$f" || { echo "in $f"; exit 1; }; done
}

site_start() {
  # Web/docs/127: the notes folder (CreateNotes) of the school at the address printed below, named by its first label
  mkdir -p "$RUN/nginx" "$ROOT/Web/docs/127" "$ROOT/Web/whatsapp" "$ROOT/Web/Media/Support_Documents" "$ROOT/Web/Media/Others" "$ROOT/Web/Media/Photos"
  # the media share is a Windows folder, where /media (Support's FTP folder) is /Media
  ln -sfn Media "$ROOT/Web/media"
  # the ports this start was given reach the site's settings (on the default ports web.config stays as it is)
  sed -E -e "s/Port=[0-9]+;/Port=$DB_PORT;/" -e "s#ftp://127.0.0.1:[0-9]+/#ftp://127.0.0.1:$FTP_PORT/#" \
    -e "s#http://127.0.0.1:[0-9]+/sms-gateway#http://127.0.0.1:$WEB_PORT/sms-gateway#" "$ROOT/Web/web.config" >"$RUN/web.config"
  cmp -s "$RUN/web.config" "$ROOT/Web/web.config" || cp "$RUN/web.config" "$ROOT/Web/web.config"
  if [ ! -f "$RUN/ftp.pid" ] || ! kill -0 "$(cat "$RUN/ftp.pid")" 2>/dev/null; then
    nohup /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$FTP_PORT" -u sms -P sms -w -d "$ROOT/Web" >"$RUN/ftp.log" 2>&1 &
    echo $! >"$RUN/ftp.pid"
  fi
  if [ ! -f "$RUN/fcgi.pid" ] || ! kill -0 "$(cat "$RUN/fcgi.pid")" 2>/dev/null; then
    nohup fastcgi-mono-server4 /applications=/:"$ROOT/Web/" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
      >"$RUN/fcgi.log" 2>&1 &
    echo $! >"$RUN/fcgi.pid"
  fi
  cat >"$RUN/nginx/nginx.conf" <<CONF
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
  access_log $RUN/nginx/access.log;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  # Mono's FastCGI server now and then ends a request with no output (nginx: "upstream sent unexpected FastCGI
  # record: 3", a 502); the same server, listed again as a backup, gets that request once more.
  upstream mono { server 127.0.0.1:$FCGI_PORT max_fails=0; server 127.0.0.1:$FCGI_PORT max_fails=0 backup; }
  server {
    listen 127.0.0.1:$WEB_PORT;
    root $ROOT/Web;
    index Default.aspx;
    location = / { return 302 /Login.aspx; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_next_upstream invalid_header non_idempotent;
      fastcgi_pass mono;
    }
  }
}
CONF
  if [ -f "$RUN/nginx/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx/nginx.pid")" 2>/dev/null; then
    nginx -c "$RUN/nginx/nginx.conf" -s reload
  else
    nginx -c "$RUN/nginx/nginx.conf" || exit 1
  fi
  for _ in $(seq 180); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$WEB_PORT/Login.aspx")" = 200 ] && break; sleep 1
  done
  echo "Site: http://127.0.0.1:$WEB_PORT/Login.aspx  (sign in as admin / admin123)"
}

stop() {
  [ -f "$RUN/nginx/nginx.pid" ] && nginx -c "$RUN/nginx/nginx.conf" -s stop 2>/dev/null
  [ -f "$RUN/fcgi.pid" ] && kill "$(cat "$RUN/fcgi.pid")" 2>/dev/null && rm -f "$RUN/fcgi.pid"
  [ -f "$RUN/ftp.pid" ] && kill "$(cat "$RUN/ftp.pid")" 2>/dev/null && rm -f "$RUN/ftp.pid"
  [ -f "$RUN/mysql.pid" ] && kill "$(cat "$RUN/mysql.pid")" 2>/dev/null
  sleep 2
}

case "${1:-start}" in
  start) install; build; db_start; site_start ;;
  fresh) install; build; db_start fresh; site_start ;;
  db) db_start "${2:-}" ;;
  stop) stop ;;
  test)
    install; build; db_start fresh; site_start
    out="$RUN/test.log"
    SITE_URL="http://127.0.0.1:$WEB_PORT" DB_SOCKET="$SOCK" DB_PORT="$DB_PORT" dotnet test "$ROOT/Tests/Tests.csproj" -nologo 2>&1 | tee "$out"
    stop
    passed=$(grep -oP 'Passed:\s*\K\d+' "$out" | tail -1); failed=$(grep -oP 'Failed:\s*\K\d+' "$out" | tail -1)
    echo "${passed:-0} passed, ${failed:-0} failed"
    [ "${failed:-0}" = 0 ] && [ "${passed:-0}" != 0 ] ;;
  *) echo "usage: $0 start|fresh|test|stop|db"; exit 2 ;;
esac
