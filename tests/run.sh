#!/usr/bin/env bash
# Builds the driver, the editor stand-in, the AGLink40 stand-in and the tests, and runs the tests
# under Mono (in Xvfb when there is no display). Prints "N passed, N failed" and fails with a test.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
status=0
$xvfb mono "$runner" tests/bin/Debug/net48/SIE_MPID.Tests.dll -parallel none -noshadow -xml tests/bin/results.xml "$@" || status=$?
total=$(grep -o 'total="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' tests/bin/results.xml | head -1 | tr -dc 0-9)
echo "$((total - failed)) passed, $failed failed"
exit $status
