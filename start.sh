#!/bin/bash
# Builds the site, creates its database when missing, starts the backend and Apache; Ctrl-C stops both.
set -e
cd "$(dirname "$0")/src/Main_Project/Digital_Library/Digital_Library"
export PORT=${PORT:-8080} BACKEND_PORT=${BACKEND_PORT:-9000} RUN=$PWD/obj/run
dotnet build -nologo -v q
mkdir -p $RUN
[ -f App_Data/Library.db ] || sqlite3 App_Data/Library.db < App_Data/Library.sql
mod-mono-server4 --port $BACKEND_PORT --address 127.0.0.1 --applications /:$PWD --nonstop > $RUN/backend.log 2>&1 &
backend=$!
apache2 -f $PWD/apache.conf -DNO_DETACH &
trap "kill $backend $!; wait" EXIT
echo "Site: http://127.0.0.1:$PORT/"
wait
