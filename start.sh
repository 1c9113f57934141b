#!/usr/bin/env bash
# Builds QuateVio, stages it in site/ and serves it on http://127.0.0.1:$PORT (default 8080)
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SITE=$PWD/site
dotnet build src -p:SiteDir=$SITE/
mkdir -p $SITE/nginx
sed -e "s|SITE|$SITE|g; s|FASTCGI_PORT|$FASTCGI_PORT|; s|PORT|$PORT|" nginx.conf > $SITE/nginx/nginx.conf
fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:$FASTCGI_PORT &
trap "kill $!" EXIT
nginx -c $SITE/nginx/nginx.conf
