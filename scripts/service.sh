#!/usr/bin/env bash
# Builds the solution and serves the WSEnum site (WSEnum/) on http://localhost:$PORT/
# (8080 unless set) through nginx and fastcgi-mono-server4, in the foreground until Ctrl-C.
# Sourced, it only defines build, start_service and stop_service.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
SITE="$ROOT/WSEnum"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}

build() {
  dotnet build "$ROOT/WSEnum.sln" -nologo -v q || return 1
  mkdir -p "$SITE/App_Data"
}

start_service() {
  RUN_DIR=$(mktemp -d)
  cat > "$RUN_DIR/nginx.conf" <<CONF
daemon off;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN_DIR/body;
  fastcgi_temp_path $RUN_DIR/fastcgi;
  fastcgi_read_timeout 300s;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    index Default.aspx;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
  fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN_DIR/fastcgi.log" 2>&1 &
  FCGI_PID=$!
  nginx -c "$RUN_DIR/nginx.conf" &
  NGINX_PID=$!
  # The first request compiles the site: wait for the service to answer before anything else.
  for i in $(seq 1 90); do
    if curl -sf -m 60 -o /dev/null "http://localhost:$PORT/WSEnum.svc?wsdl"; then
      echo "WSEnum service on http://localhost:$PORT/"
      return 0
    fi
    sleep 1
  done
  echo "the service did not start; see $RUN_DIR" >&2
  return 1
}

stop_service() {
  kill $NGINX_PID $FCGI_PID 2>/dev/null
  wait $NGINX_PID $FCGI_PID 2>/dev/null
}

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
  build || exit 1
  trap stop_service EXIT
  start_service || exit 1
  echo "Files are served from $SITE/App_Data. Ctrl-C stops."
  wait $NGINX_PID
fi
