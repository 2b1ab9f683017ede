#!/bin/sh
# 把 stubs/win32 中的 DLL 替身编译为 lib<名称>.so，放到参数 1 给出的目录（ValnoNo.exe 旁边）。
# Mono 把 DllImport("X.dll") 找成 libX.so，大小写不同的名字（Kernel32.dll）要单独一个文件。
# 另放程序启动的替身：Package/ 下两个驱动安装程序（setup.sh）及其安装的服务程序 helper，
# package/SunloginClient.exe（远程协助客户端）。
set -e
out=${1:?usage: build.sh OUTPUT_DIR}
src=$(dirname "$0")
mkdir -p "$out"
for c in advapi32 wininet user32 kernel32 HenryTech_CertIECtrl RegCert SKF_CMD; do
    gcc -shared -fPIC -O2 -Wall -o "$out/lib$c.so" "$src/$c.c" -ldl
done

mkdir -p "$out/Package" "$out/package"
gcc -O2 -Wall -o "$out/Package/helper" "$src/background.c"
cp "$out/Package/helper" "$out/package/SunloginClient.exe"
for s in HSSKFCSPSetup.exe Haitai30686.exe; do cp "$src/setup.sh" "$out/Package/$s"; done
