#!/usr/bin/env bash
# Builds the library into the site's bin/, then serves the site with fastcgi-mono-server4 behind
# nginx on 127.0.0.1 until interrupted.
set -euo pipefail
site="$(cd "$(dirname "$0")" && pwd)"
port="${PORT:-8080}"
fastcgi="${FASTCGI_PORT:-9000}"
dotnet build "$site/../OnBarcode.csproj" -o "$site/bin"
run="$(mktemp -d)"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
	access_log off;
	client_body_temp_path $run;
	fastcgi_temp_path $run;
	server {
		listen 127.0.0.1:$port;
		root $site;
		index index.aspx;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_index index.aspx;
			fastcgi_pass 127.0.0.1:$fastcgi;
		}
	}
}
CONF
fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:"$fastcgi" &
server=$!
trap 'kill $server; rm -rf "$run"' EXIT
echo "OnBarcode web site: http://127.0.0.1:$port/"
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;'
