#!/usr/bin/env bash
# Builds everything and runs the xunit tests under Mono (on an X display; xvfb-run when none is set).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build MODEMMON.slnx
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
x=""
[ -n "${DISPLAY:-}" ] || x="xvfb-run -a"
out=$(mktemp)
cd tests/MODEMMN.Tests/bin/Debug/net48
set +e
LANG=ja_JP.UTF-8 MONO_IOMAP=all $x mono "$runner" MODEMMN.Tests.dll -noshadow 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
# "N passed, N failed" closing line
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$out" | tail -1 |
	awk -F'[:,] *' '{ printf "%d passed, %d failed\n", $2-$4-$6-$8, $4+$6 }'
exit $rc
