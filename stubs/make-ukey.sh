#!/usr/bin/env bash
# Makes a stand-in USB key folder (layout in README.md: csp, sn, usb, one container with sign.key,
# sign.cer, enc.cer, enc.key, and seal.xml with a seal project) through the stand-in server's
# stand-in-only call Stub/MakeUkey: the server's CA issues the certificates and remembers them, so
# renewals find them. For a folder that already holds a key the server only records that key's
# certificates again (needed after a server restart); it fails if this CA did not issue them.
# usage: bash stubs/make-ukey.sh dir=DIR name=NAME idtype=N|0 idno=ID [csp=CSP] [keyno=SN] [xmid=ID]
#          [period=MONTHS] [keylength=1024|2048] [project=SEALPROJECT] [seal=1-公章:IMAGE.png ...]
# (with project= and no seal=, the server draws one round seal). The server: 127.0.0.1:${PORT:-8765}.
set -eu
seals=$(mktemp)
trap 'rm -f "$seals"' EXIT
args=()
for a in "$@"; do
  case "$a" in
    dir=*) args+=(--data-urlencode "dir=$(realpath -m "${a#dir=}")") ;;
    seal=*) s=${a#seal=}; [ -s "$seals" ] && printf ';' >> "$seals"; printf '%s,%s' "${s%%:*}" "$(base64 -w0 "${s#*:}")" >> "$seals" ;;
    *) args+=(--data-urlencode "$a") ;;
  esac
done
[ -s "$seals" ] && args+=(--data-urlencode "seals@$seals")
reply=$(curl -s --noproxy '*' "http://127.0.0.1:${PORT:-8765}/Stub/MakeUkey" "${args[@]}" || true)
if [ "$(sed -n 's:.*<Code>\(.*\)</Code>.*:\1:p' <<<"$reply")" != 2000 ]; then
  echo "make-ukey: ${reply:-no answer from the stand-in server on port ${PORT:-8765}}" >&2
  exit 1
fi
sed -n 's:.*<Body>\(.*\)</Body>.*:\1:p' <<<"$reply" | base64 -d
echo
