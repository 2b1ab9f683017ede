#!/usr/bin/env bash
# Stand-in for what the key drivers' installers leave in the registry: the values that
# Tools.pnPEntityInfos names (RegPath/KeyName under HKEY_LOCAL_MACHINE), written into Mono's file
# registry at $MONO_REGISTRY_PATH. Mono keeps a key as the folder
# LocalMachine/<key path in lower case>/ and its values in values.xml there.
# usage: MONO_REGISTRY_PATH=DIR bash stubs/registry.sh
set -eu
root=${MONO_REGISTRY_PATH:?set MONO_REGISTRY_PATH}/LocalMachine/software/wow6432node/microsoft/cryptography/defaults/provider
put() {
  mkdir -p "$root/$1"
  printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' "$2" "$3" > "$root/$1/values.xml"
}
put "hsic skf csp for hd provider" "Image Path" 'C:\Windows\SysWOW64\SKF_APP.dll'
put "haitai cryptographic service provider 30686" "realPath" 'C:\Program Files (x86)\HTDriver\30686\GEUU30686.exe'
