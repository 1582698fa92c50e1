#!/bin/bash
# Compila la solucion y el envoltorio ioctl del PinPad simulado, y ejecuta las pruebas bajo Mono.
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/PinPad/libioctl_pty.so stubs/PinPad/ioctl_pty.c -ldl
dotnet build MerchantPOS.sln -nologo -v q
LD_PRELOAD="$PWD/stubs/PinPad/libioctl_pty.so" dotnet test tests/MerchantPOS.Tests --no-build -nologo
