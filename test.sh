#!/usr/bin/env bash
# Builds CyraNia.sln and runs every test project; prints one line "N passed, N failed".
# Needs the packages that .ci/run installs (mono-complete, xvfb, libgdiplus, ...).
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CyraNia.sln -c Release -nologo -v q -clp:ErrorsOnly || { echo "build failed"; exit 1; }
mkdir -p test-results
passed=0; failed=0
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 2>/dev/null || true)
for dll in tests/*/bin/Release/net48/*.Tests.dll; do
  [ -f "$dll" ] || continue
  xml="test-results/$(basename "$dll" .dll).xml"
  timeout 1200 xvfb-run -a mono "$runner/xunit.console.exe" "$dll" -xml "$xml" -parallel none
  p=$(grep -o 'passed="[0-9]*"' "$xml" | head -1 | tr -dc 0-9); f=$(grep -o 'failed="[0-9]*"' "$xml" | head -1 | tr -dc 0-9)
  e=$(grep -o 'errors="[0-9]*"' "$xml" | head -1 | tr -dc 0-9)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-1} + ${e:-0}))
done
for proj in tests/*/*.Tests.csproj; do
  grep -q '<TargetFramework>net10' "$proj" || continue
  out=$(dotnet test "$proj" -c Release --nologo 2>&1); echo "$out" | tail -5
  p=$(echo "$out" | grep -o 'Passed: *[0-9]*' | tail -1 | tr -dc 0-9); f=$(echo "$out" | grep -o 'Failed: *[0-9]*' | tail -1 | tr -dc 0-9)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-1}))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
