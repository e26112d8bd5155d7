#!/usr/bin/env bash
# Builds the kiosk web site and serves it on 127.0.0.1:1234 (setting KioskAddress) with nginx and
# fastcgi-mono-server4 under Mono, MONO_IOMAP=all. Stop it with: bash scripts/start-site.sh stop
set -euo pipefail
cd "$(dirname "$0")/.."
site="$(pwd)/RalreVel.Kiosk.WebServer"
pkill -f "fastcgi-mono-server4.exe /applications=/:$site" || true
[ "${1:-}" = stop ] && exit 0
dotnet build RalreVel.Kiosk.WebServer/RalreVel.Kiosk.WebServer.csproj -nologo -v q -clp:ErrorsOnly
cat > /etc/nginx/conf.d/kiosk.conf <<CONF
server {
    listen 127.0.0.1:1234;
    root $site;
    location / {
        include /etc/nginx/fastcgi_params;
        fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        fastcgi_param PATH_INFO "";
        fastcgi_pass 127.0.0.1:9000;
    }
}
CONF
nginx -t -q
nginx -s reload 2>/dev/null || nginx
mkdir -p "$site/App_Data"
cd "$site"
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 > App_Data/fastcgi.log 2>&1 &
for i in $(seq 1 60); do
  curl -sf -o /dev/null -m 60 http://127.0.0.1:1234/ && { echo "site on http://127.0.0.1:1234/"; exit 0; }
  sleep 1
done
echo "the site did not answer; see $site/App_Data/fastcgi.log" >&2
exit 1
