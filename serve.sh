#!/bin/bash
# Serves the example page (or the folder named by SITE) with fastcgi-mono-server4
# behind nginx on 127.0.0.1:$PORT, until it is stopped.
set -e
cd "$(dirname "$0")"
SITE=$(cd "${SITE:-example}" && pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
RUN=${RUN:-/tmp/qualelor-serve-$PORT}

dotnet build src/qualelor.asp.net.Controls.csproj -nologo -v q
mkdir -p "$SITE/bin" "$RUN"
cp src/bin/Debug/net48/*.dll "$SITE/bin/"

# PDF export reads C:\WINDOWS\Fonts\simsun.ttc: on Linux that is a file of that name
# in the folder the host starts from; WenQuanYi Zen Hei stands in for SimSun.
ln -sf "$(dpkg -L fonts-wqy-zenhei | grep 'wqy-zenhei.ttc$')" "$SITE/C:\\WINDOWS\\Fonts\\simsun.ttc"

cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index Default.aspx;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF

(cd "$SITE" && exec fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FASTCGI_PORT) &
FASTCGI_PID=$!
nginx -c "$RUN/nginx.conf" &
NGINX_PID=$!
trap 'kill $NGINX_PID $FASTCGI_PID 2>/dev/null' EXIT
trap 'exit 0' INT TERM
echo "serving $SITE at http://127.0.0.1:$PORT/"
wait
