#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests into out/, then runs the tests under Mono and
# Xvfb on a copy of it in test-out/; the last line is "N passed, N failed".
set -e
cd "$(dirname "$0")"
dotnet build tests/tests.csproj
[ -x out/Foot_cmd ] || cp /usr/bin/mono-sgen out/Foot_cmd
source stubs/mono-env.sh
# The tests run on their own copy of the program's folder, without the user's records, so that
# what they write stays out of out/. The runner sits beside the program and runs the tests in its
# own domain, whose base folder is then the program's folder (the code reads its files from there).
rm -rf test-out && mkdir test-out && tar -C out --exclude=./img -cf - . | tar -C test-out -xf -
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.* test-out/
cd test-out
set +e
xvfb-run -a mono xunit.console.exe tests.dll -noappdomain -parallel none 2>&1 | tee /tmp/foot_cmd_tests.log
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" /tmp/foot_cmd_tests.log | tail -1)
[ -n "$summary" ] || summary="Total: 0, Errors: 1, Failed: 0, Skipped: 0"
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit $status
