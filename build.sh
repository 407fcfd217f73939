#!/usr/bin/env bash
# Builds every project of Jalvanor.sln; "./build.sh test" then runs the xunit tests under Mono
# (inside xvfb-run when there is no display) and prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"

dotnet build Jalvanor.sln -nologo -v:q

if [ "${1:-}" = "test" ]; then
    runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    xvfb=()
    if [ -z "${DISPLAY:-}" ]; then
        xvfb=(xvfb-run -a -s "-screen 0 1280x1024x24")
    fi
    set +e
    "${xvfb[@]}" mono "$runner" tests/Jalvanor.Tests/bin/Debug/Jalvanor.Tests.dll -noshadow -parallel none 2>&1 | tee test-output.log
    rc=${PIPESTATUS[0]}
    set -e
    summary=$(grep -E "Total: [0-9]+" test-output.log | tail -1)
    total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
    errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
    skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
    if [ -z "$summary" ]; then
        echo "0 passed, 1 failed"
        exit 1
    fi
    echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
    if [ "$rc" -ne 0 ] || [ "$((failed + errors))" -ne 0 ]; then
        exit 1
    fi
fi
