#!/usr/bin/env bash
# ./run.sh test [FILTER]  builds, starts the stand-ins, runs all tests (or those FILTER picks), stops the stand-ins
# ./run.sh example  builds, starts the stand-ins, runs the example, stops the stand-ins
set -euo pipefail
cd "$(dirname "$0")"
what="${1:-test}"
export MONO_IOMAP=all
dotnet build -c Release Selnotec.www.Rules.slnx -v q -nologo
mkdir -p /tmp/selnotec-mail   # the pickup folder of the App.configs' mail settings
mkdir -p www/log              # the site's log folder (Activities/SecondKill.cs writes /log/secondkill.txt)
pids=()
stop() { for p in "${pids[@]:-}"; do [ -n "$p" ] && kill "$p" 2>/dev/null || true; done; }
trap stop EXIT
# start NAME COMMAND...: runs a stand-in in the background and waits for it to print "ready"
start() {
  local name="$1"; shift
  local log="${TMPDIR:-/tmp}/selnotec-$name.log"
  "$@" > "$log" 2>&1 &
  pids+=($!)
  for _ in $(seq 1 120); do
    grep -q '^ready' "$log" && return 0
    kill -0 "${pids[-1]}" 2>/dev/null || break
    sleep 0.5
  done
  echo "stand-in $name did not start:" >&2; cat "$log" >&2; exit 1
}
start SqlServer dotnet stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll 14330 db
start WebServices mono stubs/WebServices/bin/WebServices.exe 18080
start Outbound dotnet stubs/Outbound/bin/Release/net10.0/OutboundRecorder.dll 18081
start Search dotnet stubs/Search/bin/Release/net10.0/SearchStandIn.dll 18082 stubs/Search/products.txt
case "$what" in
  test) dotnet test -c Release --no-build tests/Selnotec.www.Rules.Tests/Selnotec.www.Rules.Tests.csproj ${2:+--filter "$2"} ;;
  example) (cd example/bin/Release/net48 && mono Example.exe) ;;
  *) echo "usage: $0 test|example" >&2; exit 2 ;;
esac
