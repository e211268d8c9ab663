#!/usr/bin/env bash
# Builds the program, the tests and the modem-lines shim, then runs every test under a screen.
set -euo pipefail
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
dotnet build tests/blstm32f407.Tests.csproj -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
log=$(mktemp)
set +e
LD_PRELOAD="$PWD/stubs/modemlines.so" xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Release/net48/blstm32f407.Tests.dll -noshadow | tee "$log"
status=${PIPESTATUS[0]}
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -1 |
    awk -F'[:,] *' '{ print "tests: " $2 - $4 - $6 - $8 " passed, " $4 + $6 " failed, " $8 " skipped" }'
rm -f "$log"
exit "$status"
