#!/usr/bin/env bash
# Installs what is missing (Debian packages), builds Program.sln and runs all tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
need=""
for p in mono-complete xvfb xauth; do dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
if [ "${1:-}" = "--limits" ]; then python3 ../shared/limits; fi
dotnet build Program.sln -v q -nologo
log=$(mktemp)
set +e
xvfb-run -a dotnet test Program.sln --no-build -m:1 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
echo "Tests: $passed passed, $failed failed"
exit $rc
