#!/usr/bin/env bash
# Demo-Installation für JalreLia (Stand-in für eine WelleNex-Installation mit KingNotes daneben):
#   <Ordner>/WelleNex     settings.ini, mandanten.ini, Database/main.mdb, list, reports, templates,
#                         Mandanten/01 (eigene settings.ini und Database), JalreLia (das gebaute Programm)
#   <Ordner>/KingNotes    KingNotes.exe (leerer Platzhalter), Daten/briefdaten.mdb, Daten/briefe, Daten/vorlagen
#   <Ordner>/Sicherung    der als Vorgabe hinterlegte Sicherungsordner
# Aufruf: stubs/demo/make.sh <Ordner>   (eine vorhandene Installation bleibt, JalreLia wird neu kopiert)
set -euo pipefail
[ $# -eq 1 ] || { echo "Aufruf: $0 <Ordner>" >&2; exit 2; }
demo=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$demo/../.." && pwd)
jalrelia="$root/001_WelleNexJalreLia/bin/Debug/net48"
jetsql="$root/stubs/jet/tool/bin/Debug/net48/JetSql.exe"
for f in "$jalrelia/JalreLia.exe" "$jetsql"; do
  [ -f "$f" ] || { echo "$f fehlt: erst 'dotnet build WelleNex.sln'" >&2; exit 1; }
done

mkdir -p "$1"
folder=$(cd "$1" && pwd)
wn="$folder/WelleNex"

if [ ! -f "$wn/settings.ini" ]; then
  cp -r "$demo/WelleNex" "$demo/KingNotes" "$folder/"
  mkdir -p "$wn/Database" "$wn/Mandanten/01/Database" "$folder/Sicherung"
  sql="$root/002_WelleNexBusinessLayer/src/Database/main.sql"
  mono "$jetsql" "$wn/Database/main.mdb" "$sql"
  mono "$jetsql" "$wn/Mandanten/01/Database/main.mdb" "$sql"
  # Demo-Zeile: der zuletzt gewählte Sicherungsordner
  rows=$(mktemp)
  printf "INSERT INTO Settings ([Section], [Key], [Val]) VALUES ('Folder', 'Backup', '%s')\n" "${folder//\'/\'\'}/Sicherung" > "$rows"
  mono "$jetsql" "$wn/Database/main.mdb" "$rows"
  rm -f "$rows"
  # KingNotes-Datenbank: eine leere Datenbank
  : > "$folder/KingNotes/Daten/briefdaten.mdb"
fi

rm -rf "$wn/JalreLia"
cp -r "$jalrelia" "$wn/JalreLia"
echo "$wn"
