#!/usr/bin/env bash
# Builds the solution and runs every part's tests under mono (README).
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! ldconfig -p | grep libpcap.so.0.8 >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth libgdiplus libpcap0.8
fi
dotnet build DevelopmentLibrary.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
dll=tests/DevelopmentLibrary.Tests/bin/Debug/net48/DevelopmentLibrary.Tests.dll
export MONO_IOMAP=all
t=DevelopmentLibrary.Tests
# Most of the suite's time is the product's own waits (instrument connects, the VR5's 400 ms per command, step
# delays), so the classes run in shards side by side: each shard is its own runner process with its own X server
# and temp folder, and runs its tests one at a time as before. A class not named here runs in the shard of the -noclass list; StepsTests, which grew, is split by method
# (its layer-3 logging run, ~12 s, beside InTestCaseTests); the VR5 driver's run (~47 s, its own waits) has a shard
# of its own.
steps="$t.StepsTests.Registration_* $t.StepsTests.PowerRamp_* $t.StepsTests.RRState_* $t.StepsTests.CellReselection_* $t.StepsTests.IPContinuity_* $t.StepsTests.Transfer_* $t.StepsTests.ActiveSet_*"
shards=(
  "-class $t.ControllersTests"
  "-method $t.DLSCoreTests.PlatformFile_* -method $t.DLSCoreTests.Connect_* -class $t.AccessPointTests"
  "-noclass $t.ControllersTests -noclass $t.DLSCoreTests -noclass $t.AccessPointTests -noclass $t.StepsDeeTests -noclass $t.InTestCaseTests -noclass $t.AthenaTests -noclass $t.StepsTests"
  "-class $t.DLSCoreTests -nomethod $t.DLSCoreTests.PlatformFile_* -nomethod $t.DLSCoreTests.Connect_* -nomethod $t.DLSCoreTests.VR5_TheDriver*"
  "-method $t.DLSCoreTests.VR5_TheDriver*"
  "-class $t.InTestCaseTests -class $t.AthenaTests -method $t.StepsTests.Layer3MessageLogging_*"
  "-class $t.StepsTests -nomethod ${steps// / -nomethod } -nomethod $t.StepsTests.Layer3MessageLogging_*"
  "-method ${steps// / -method } -class $t.StepsDeeTests"
)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
# libgdiplus now and then crashes or hangs Mono freeing a font on the finalizer thread (fontconfig):
# a shard that ends with no summary is run once more. A shard still running after 10 minutes (it takes about 2)
# prints its threads (Mono's SIGQUIT dump, into its log) and is stopped; timeout bounds it where pgrep is missing.
shard() {
  local i=$1 log="$work/$1.log" run dog
  set -f # the filters' wildcards are xunit's
  for attempt in 1 2; do
    rm -rf "$work/tmp$i" && mkdir "$work/tmp$i"
    TMPDIR="$work/tmp$i" timeout 900 xvfb-run -a mono "$runner" "$dll" -noappdomain -parallel none ${shards[$i]} > "$log" 2>&1 &
    run=$!
    ( trap 'kill $s; exit' TERM; sleep 600 & s=$!; wait $s; m=$(pgrep -P "$(pgrep -d, -P $run)" -x mono) || exit; kill -QUIT $m; sleep 5; kill -9 $m ) > /dev/null 2>&1 &
    dog=$!
    wait $run || true
    kill $dog 2>/dev/null || true
    grep -q 'Total: [0-9]*, Errors' "$log" && return
    [ $attempt = 1 ] && cat "$log" > "$work/$i.first.log"
  done
}
for i in "${!shards[@]}"; do
  shard $i &
  sleep 2 # xvfb-run -a picks a free display: let each server take its lock before the next looks
done
wait
passed=0 failed=0 skipped=0 missing=0
for i in "${!shards[@]}"; do
  [ -f "$work/$i.first.log" ] && { cat "$work/$i.first.log"; echo "shard $i: the test runner ended with no summary: ran it again"; }
  cat "$work/$i.log"
  total=$(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$work/$i.log" | tail -1)
  [ -n "$total" ] || { echo "shard $i: the test runner printed no summary"; missing=$((missing + 1)); continue; }
  set -- $total
  passed=$((passed + $1 - $2 - $3 - $4)) failed=$((failed + $2 + $3)) skipped=$((skipped + $4))
done
echo "tests: $passed passed, $failed failed, $skipped skipped"
[ $missing = 0 ] && [ $failed = 0 ]
