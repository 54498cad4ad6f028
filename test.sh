#!/usr/bin/env bash
# Builds the solution and runs every part's tests under mono (README, ../shared/BUILD.md).
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! ldconfig -p | grep libpcap.so.0.8 >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth libgdiplus libpcap0.8
fi
dotnet build DevelopmentLibrary.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
log=$(mktemp)
# libgdiplus now and then crashes or hangs Mono freeing a font on the finalizer thread (fontconfig):
# a run that ends with no summary is run once more.
for attempt in 1 2; do
  status=0
  timeout 1200 xvfb-run -a mono "$runner" tests/DevelopmentLibrary.Tests/bin/Debug/net48/DevelopmentLibrary.Tests.dll -noappdomain -parallel none 2>&1 | tee "$log" || status=$?
  total=$(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" | tail -1)
  [ -z "$total" ] && [ $attempt = 1 ] && echo "the test runner ended with no summary: running the tests again" || break
done
rm -f "$log"
[ -n "$total" ] || { echo "the test runner printed no summary"; exit 1; }
set -- $total
echo "tests: $(($1 - $2 - $3 - $4)) passed, $(($2 + $3)) failed, $4 skipped"
exit $status
