#!/bin/sh
# Stand-in for the key drivers' installers, Package/HSSKFCSPSetup.exe and Package/Haitai30686.exe
# beside the program (Tools.initUsbModels' PackagePath; build.sh copies this file under both names).
# Run, it does what that driver's install leaves behind, chosen by the name it is started under:
# - the driver's registry value (RegPath/KeyName under HKEY_LOCAL_MACHINE) in Mono's file registry,
#   $MONO_REGISTRY_PATH (Mono's default /etc/mono/registry without it), where Mono keeps a key as
#   the folder LocalMachine/<key path in lower case>/ and its values in values.xml there;
# - the driver's helper program (helper beside this file) where Mono maps its StartPath
#   (C:\Windows\SysWOW64\SKF_CLT.exe is /Windows/SysWOW64/SKF_CLT.exe), only when it is not there
#   yet, so that a running helper keeps running under its name.
set -eu
case $(basename "$0") in
  HSSKFCSPSetup.exe)
    key="hsic skf csp for hd provider" name="Image Path" value='C:\Windows\SysWOW64\SKF_APP.dll'
    helper=/Windows/SysWOW64/SKF_CLT.exe ;;
  Haitai30686.exe)
    key="haitai cryptographic service provider 30686" name=realPath value='C:\Program Files (x86)\HTDriver\30686\GEUU30686.exe'
    helper="/Program Files (x86)/HTDriver/30686/GEUU30686.exe" ;;
  *) echo "no stand-in driver named $0" >&2; exit 1 ;;
esac
dir=${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/wow6432node/microsoft/cryptography/defaults/provider/$key
mkdir -p "$dir" "$(dirname "$helper")"
printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' "$name" "$value" > "$dir/values.xml"
[ -e "$helper" ] || cp "$(dirname "$0")/helper" "$helper"
