#!/bin/sh
# Stand-in for the helper program of the key driver RenewForm looks for (Epoint_CLT):
# stays running under the name given as $1 until it is killed. Mono names a process after the file
# /proc/PID/exe points to (not the script or argv[0]), so the running program must itself carry the
# name: a copy of `sleep` named $1 (kept in $TMPDIR), started with exec so its pid is this script's.
# usage: sh stubs/driver.sh SKF_CLT &
set -eu
d=${TMPDIR:-/tmp}/ukey-drivers-$(id -u)
mkdir -p "$d"
[ -x "$d/$1" ] || cp "$(command -v sleep)" "$d/$1"
exec "$d/$1" infinity
