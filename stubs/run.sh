#!/usr/bin/env bash
# The README's start command: builds if needed, starts the stand-in server (port $PORT, default
# 8765), makes a stand-in key in stubs/.ukey if there is none (or has the server record the one
# there), installs the stand-in drivers (registry values into stubs/.registry, helper programs
# under /Windows and /Program Files (x86)) and starts their helpers, and runs ValnoNo.exe under
# Mono with http_proxy, UKEY_DIR, MONO_REGISTRY_PATH, MONO_IOMAP=all and stubs/win32 on the PATH
# (under xvfb-run when there is no display). Stops what it started when the program exits.
set -eu
cd "$(dirname "$0")/.."
root=$PWD
port=${PORT:-8765}
exe=ValnoNo/bin/Debug/net48/ValnoNo.exe
server=stubs/server/bin/Debug/net48/StubServer.exe

# build when an output is missing or a source is newer than it
if [ ! -f "$exe" ] || [ ! -f "$server" ] || [ ! -f "$(dirname "$exe")/libadvapi32.so" ] \
  || [ -n "$(find XSSealComLib ValnoNo stubs \( -name bin -o -name obj -o -name .ukey -o -name .registry \) -prune \
       -o -type f -newer "$exe" -print -o -type f -newer "$server" -print | head -1)" ]; then
  echo "building..."
  dotnet build ValnoNo/ValnoNo.csproj > /tmp/valnono-build.log 2>&1 \
    && dotnet build stubs/server/StubServer.csproj >> /tmp/valnono-build.log 2>&1 \
    || { grep -E " error " /tmp/valnono-build.log | sort -u; exit 1; }
  bash stubs/win32/build.sh "$(dirname "$exe")"
  touch "$exe" "$server"
fi

pids=()
cleanup() { set +e; kill "${pids[@]}" 2>/dev/null; pkill -x SKF_CLT.exe; pkill -x GEUU30686.exe; true; }
trap cleanup EXIT
trap 'exit 130' INT TERM

log=$(mktemp -t stubserver.XXXXXX.log)
mono "$server" "$port" > "$log" 2>&1 &
pids+=($!)
for i in $(seq 100); do
  curl -s --noproxy '*' -o /dev/null "http://127.0.0.1:$port/" && break
  kill -0 "${pids[0]}" 2>/dev/null || { echo "the stand-in server did not start:"; cat "$log"; exit 1; }
  sleep 0.2
done
echo "stand-in server on port $port (log: $log)"

# the stand-in key; one this server's CA did not issue (its CA was made anew) is made again
ukey() { PORT=$port bash stubs/make-ukey.sh dir=stubs/.ukey name=演示科技有限公司 idtype=N idno=91320000MA00000001 \
  "csp=HSIC SKF CSP For HD Provider" xmid=1001 project=建设工程; }
ukey || { rm -rf stubs/.ukey; ukey; }

sh stubs/driver.sh Epoint_CLT &
pids+=($!)

# the stand-in drivers, installed as 一键检测's 修复 installs them, and their helpers started
export MONO_REGISTRY_PATH=$root/stubs/.registry
for setup in "$(dirname "$exe")"/Package/*.exe; do "$setup"; done
/Windows/SysWOW64/SKF_CLT.exe
"/Program Files (x86)/HTDriver/30686/GEUU30686.exe"

run=()
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a)
PATH=$root/stubs/win32:$PATH env -u no_proxy -u NO_PROXY http_proxy="http://127.0.0.1:$port" UKEY_DIR="$root/stubs/.ukey" MONO_IOMAP=all \
  "${run[@]}" mono "$exe"
