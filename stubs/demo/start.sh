#!/usr/bin/env bash
# Startet JalreLia auf der Demo-Installation (stubs/demo/make.sh): baut, wenn nötig, legt die Installation
# im angegebenen Ordner an (sonst in einem temporären Ordner) und startet JalreLia mit Mono,
# unter xvfb-run, wenn kein DISPLAY gesetzt ist.
# Aufruf: stubs/demo/start.sh [Ordner]
set -euo pipefail
root=$(cd "$(dirname "$0")/../.." && pwd)
if [ ! -f "$root/001_WelleNexJalreLia/bin/Debug/net48/JalreLia.exe" ] || [ ! -f "$root/stubs/jet/tool/bin/Debug/net48/JetSql.exe" ]; then
  dotnet build "$root/WelleNex.sln"
fi
folder=${1:-$(mktemp -d)}
wn=$("$root/stubs/demo/make.sh" "$folder")
echo "WelleNex-Installation: $wn"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a env MONO_IOMAP=all mono "$wn/JalreLia/JalreLia.exe"
else
  exec env MONO_IOMAP=all mono "$wn/JalreLia/JalreLia.exe"
fi
