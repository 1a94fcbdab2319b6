#!/usr/bin/env bash
# Builds everything and runs all tests: starts this machine's PostgreSQL with the login that the
# TestSQLConnection test uses, builds the solution and runs the xunit tests under Mono on a
# virtual display, bounded in time.
set -euo pipefail
cd "$(dirname "$0")/.."
if command -v pg_ctlcluster >/dev/null; then
  pg_ctlcluster 15 main start 2>/dev/null || true
  su postgres -c "psql -qc \"CREATE ROLE srstest LOGIN PASSWORD 'srstest'\"" 2>/dev/null || true
fi
dotnet build LanteNo.sln -nologo -v q
timeout 1200 xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/LanteNo.Tests/bin/Debug/net48/LanteNo.Tests.dll -parallel none -noappdomain "$@"
