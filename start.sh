#!/usr/bin/env bash
# Starts the host example (README): builds, then runs host/ under mono with the given arguments.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! ldconfig -p | grep libpcap.so.0.8 >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth libgdiplus libpcap0.8
fi
dotnet build DevelopmentLibrary.sln -nologo -v q >/dev/null
export MONO_IOMAP=all
# The ADB steps type into cmd.exe, found on the PATH: the stand-in (stubs/cmd) is in bin/.
export PATH="$PWD/bin:$PATH"
# The test case is a WinForms control: without a display it runs on a virtual one.
if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a mono bin/Host.exe "$@"; fi
exec mono bin/Host.exe "$@"
