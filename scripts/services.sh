#!/usr/bin/env bash
# Starts, each on loopback and only if it is not running yet, what the program needs:
# PostgreSQL (a cluster outside the repository, port 55432, database "calloff"),
# Azurite blob storage (port 10000) and the Lime CRM stand-in from stubs/LimeCrm (port 5081).
# State lives in $CALLOFF_STATE (default /var/tmp/calloff).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
state=${CALLOFF_STATE:-/var/tmp/calloff}
mkdir -p "$state"

port_open() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_port() {
  for _ in $(seq 1 120); do port_open "$1" && return 0; sleep 0.5; done
  echo "$2 did not start; see $3" >&2; exit 1
}

# PostgreSQL: initdb refuses root, so as root the cluster belongs to the postgres user.
if ! ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
pgdata=$state/pgdata
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ ! -s "$pgdata/PG_VERSION" ]; then
  mkdir -p "$pgdata"
  [ "$(id -u)" = 0 ] && chown postgres "$pgdata"
  as_pg "$pgbin/initdb" -D "$pgdata" -U postgres --auth=trust >/dev/null
fi
if ! port_open 55432; then
  as_pg "$pgbin/pg_ctl" -D "$pgdata" -l "$pgdata/server.log" -w \
    -o "-c listen_addresses=127.0.0.1 -p 55432 -k /tmp" start >/dev/null
fi
if ! as_pg "$pgbin/psql" -h 127.0.0.1 -p 55432 -U postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'calloff'" | grep -q 1; then
  as_pg "$pgbin/createdb" -h 127.0.0.1 -p 55432 -U postgres calloff
fi

# Azurite (npm package; 3.35.0 runs on Node 20).
azurite=$state/azurite
if [ ! -x "$azurite/node_modules/.bin/azurite-blob" ]; then
  npm install --prefix "$azurite" --no-audit --no-fund --silent azurite@3.35.0 >/dev/null
fi
if ! port_open 10000; then
  setsid nohup "$azurite/node_modules/.bin/azurite-blob" --blobHost 127.0.0.1 --blobPort 10000 \
    --location "$azurite/data" --skipApiVersionCheck </dev/null >"$azurite/azurite.log" 2>&1 &
  wait_port 10000 Azurite "$azurite/azurite.log"
fi

# The Lime CRM stand-in.
if ! port_open 5081; then
  dotnet build "$root/stubs/LimeCrm/LimeCrm.csproj" -nologo -v q --disable-build-servers -o "$state/limecrm" >/dev/null
  setsid nohup dotnet "$state/limecrm/LimeCrm.dll" --urls http://127.0.0.1:5081 --contentRoot "$root/stubs/LimeCrm" \
    </dev/null >"$state/limecrm.log" 2>&1 &
  wait_port 5081 "The CRM stand-in" "$state/limecrm.log"
fi
