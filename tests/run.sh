#!/usr/bin/env bash
# Installs what is needed, builds the solution and runs the xunit tests under Mono inside Xvfb.
# The last line printed is "N passed, N failed"; the exit code is non-zero on a failed build or test.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/install.sh
dotnet restore RalreVel.Kiosk.slnx -v q
dotnet build RalreVel.Kiosk.slnx --no-restore -nologo -v q -clp:ErrorsOnly
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
cd tests/RalreVel.Kiosk.Tests/bin/Debug/net48
status=0
MONO_IOMAP=all xvfb-run -a mono "$runner" RalreVel.Kiosk.Tests.dll -noshadow -parallel none -xml results.xml "$@" || status=$?
total=$(grep -o 'total="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
errors=$(grep -o 'errors="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
skipped=$(grep -o 'skipped="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $status
