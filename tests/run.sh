#!/usr/bin/env bash
# The README's build-and-test command: builds everything, the win32 stand-ins beside the program,
# runs the tests under Xvfb, and closes with "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
log=$(mktemp)
dotnet build Security.sln > "$log" 2>&1 || { grep -E " error |rror" "$log" | sort -u | tail -40; exit 1; }
if [ -f stubs/win32/build.sh ]; then
  for d in ValnoNo/bin/Debug/net48 tests/Security.Tests/bin/Debug/net48; do [ -d "$d" ] && bash stubs/win32/build.sh "$d"; done
fi
# Mono finds the win32 stand-ins (lib<name>.so) on the library path under the test host, and
# cmd.exe on the PATH. The program's folder (Application.StartupPath) is the test host's own: the
# stand-ins and files that lie beside the program (Package/, package/) are copied there too.
export LD_LIBRARY_PATH=$PWD/tests/Security.Tests/bin/Debug/net48${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
export PATH=$PWD/stubs/win32:$PATH
for host in $(find "$(dirname "$(readlink -f "$(command -v dotnet)")")/sdk" -name testhost.net48.exe); do
  cp -r tests/Security.Tests/bin/Debug/net48/Package tests/Security.Tests/bin/Debug/net48/package "$(dirname "$host")"
done
out=$(mktemp)
# -noreset: by default Xvfb resets when its last client leaves, and a program that connects during
# the reset cannot open the display. The stand-in server's System.Drawing opens and closes a
# connection as it draws its first seal, just before the tests' first window opens.
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test Security.sln --no-build 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
passed=$(grep -oE "Passed: +[0-9]+" "$out" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE "Failed: +[0-9]+" "$out" | awk '{s+=$2} END {print s+0}')
echo "$passed passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
