#!/usr/bin/env bash
# Starts the program as a user starts it: builds if needed, starts the SQL Server stand-in (127.0.0.1,14330) and the
# web host (Web.WebService.DratanorService site on 18080, stubs/WebServices on 18081) in the background, waits until their ports answer, then
# runs the client on the current display. `./start.sh stop` stops the servers.
set -euo pipefail
cd "$(dirname "$0")"
run="${TMPDIR:-/tmp}/lordario-run"
if [ "${1:-}" = stop ]; then
  [ -f "$run/pids" ] && kill $(cat "$run/pids") 2>/dev/null || true
  rm -f "$run/pids"
  exit 0
fi

bin=bin/Debug/net48
app=jp.co.lordario.Dratanor.App/$bin/jp.co.lordario.Dratanor.App.exe
sql=stubs/SqlServer/$bin/SqlServerStandIn.exe
host=stubs/WebHost/$bin/WebHost.exe
for f in "$app" "$sql" "$host" jp.co.lordario.Web.WebService.DratanorService/site/bin/jp.co.lordario.Web.WebService.DratanorService.dll; do
  [ -f "$f" ] || { dotnet build Lordario.slnx; break; }
done

wait_port() {
  for _ in $(seq 300); do
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    sleep 0.2
  done
  echo "port $1 does not answer (see $run/*.log)" >&2
  exit 1
}

# The servers run once; a second start reuses them.
if ! (exec 3<>/dev/tcp/127.0.0.1/14330) 2>/dev/null; then
  mkdir -p "$run/site" "$run/services"
  # Copies of the site folders: the Web.WebService.DratanorService site writes each user's settings into its users/ folder.
  cp -r jp.co.lordario.Web.WebService.DratanorService/site/. "$run/site"
  cp -r stubs/WebServices/. "$run/services"
  mono "$sql" 14330 >"$run/sql.log" 2>&1 &
  echo $! >>"$run/pids"
  (cd "$(dirname "$host")" && exec mono WebHost.exe 18080 "$run/site" 18081 "$run/services") >"$run/web.log" 2>&1 &
  echo $! >>"$run/pids"
fi
wait_port 14330
wait_port 18080
wait_port 18081

export MONO_IOMAP=all
exec mono "$app"
