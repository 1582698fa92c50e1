#!/bin/bash
# Arranca el PinPad simulado (con los argumentos dados, p. ej. --modelo iPP320 --aid A0000000031010),
# la pasarela SolvaTia simulada en el puerto 8734 y MerchantPOS apuntado a ambos. Ctrl+C detiene todo.
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/PinPad/libioctl_pty.so stubs/PinPad/ioctl_pty.c -ldl
dotnet build MerchantPOS.sln -nologo -v q
PUERTO=/tmp/merchantpos-pinpad
MODELO=Vx820
[[ " $* " == *" --modelo iPP320 "* ]] && MODELO=iPP320
CONFIG=MerchantPOS/bin/Debug/net48/MerchantPOS.exe.config
for AJUSTE in "PuertoUnix=$PUERTO" "ModeloPinPad=$MODELO" "UrlSolvaTia=http://127.0.0.1:8734/pos"; do
    sed -i "/name=\"${AJUSTE%%=*}\"/,/<\/setting>/ s#<value>.*</value>#<value>${AJUSTE#*=}</value>#" $CONFIG
done
trap 'kill 0' EXIT
mono stubs/PinPad/bin/Debug/net48/PinPadSimulado.exe --enlace $PUERTO "$@" &
mono stubs/SolvaTia/bin/Debug/net48/PasarelaSolvaTia.exe 8734 &
LD_PRELOAD="$PWD/stubs/PinPad/libioctl_pty.so" mono MerchantPOS/bin/Debug/net48/MerchantPOS.exe
