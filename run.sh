#!/usr/bin/env bash
# ./run.sh test     builds, starts the stand-ins, runs all tests, stops the stand-ins
# ./run.sh example  builds, starts the stand-ins, runs the example, stops the stand-ins
set -euo pipefail
cd "$(dirname "$0")"
what="${1:-test}"
export MONO_IOMAP=all
dotnet build -c Release Selnotec.www.Rules.slnx -v q -nologo
pids=()
stop() { for p in "${pids[@]:-}"; do [ -n "$p" ] && kill "$p" 2>/dev/null || true; done; }
trap stop EXIT
case "$what" in
  test) dotnet test -c Release --no-build tests/Selnotec.www.Rules.Tests/Selnotec.www.Rules.Tests.csproj ;;
  example) (cd example/bin/Release/net48 && mono Example.exe) ;;
  *) echo "usage: $0 test|example" >&2; exit 2 ;;
esac
