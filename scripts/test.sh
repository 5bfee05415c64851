#!/usr/bin/env bash
# The one test command: installs what is missing, builds, starts the site, runs the tests, stops.
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
export SITE_URL=${SITE_URL:-http://127.0.0.1:${SITE_PORT:-8080}/}
# The tests run on a database made anew from the shipped schema, in a run folder of their own.
export RUN_DIR="$root/.run/test"
rm -rf "$RUN_DIR/db"
"$root/scripts/install.sh" || exit 1
"$root/scripts/start.sh" || { "$root/scripts/stop.sh"; exit 1; }
dotnet build "$root/tests/SiteTests/SiteTests.csproj" -nologo -v q >"$RUN_DIR/tests-build.log" 2>&1 \
  || { tail -40 "$RUN_DIR/tests-build.log"; "$root/scripts/stop.sh"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all mono "$runner" "$root/tests/SiteTests/bin/Debug/net48/SiteTests.dll" | tee "$RUN_DIR/tests.log"
rc=${PIPESTATUS[0]}
"$root/scripts/stop.sh"
line=$(grep -E "Total: [0-9]+" "$RUN_DIR/tests.log" | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
[ -n "$line" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - errors)) passed, $((failed + errors)) failed"
exit $rc
