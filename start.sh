#!/bin/bash
# Builds and starts the planner in a given kind (1 documents, 2 duties, 3 personal, 4 events,
# none: every kind) with the school web host (serve.sh) on this machine, as set in inis.ini.
# usage: bash start.sh [KIND]
cd "$(dirname "$0")" || exit 1
dotnet build src/month_gongmun.csproj -v q -nologo || exit 1
read WPID FPID < <(bash serve.sh "$PWD/webroot" 8765 8721) || exit 1
trap 'kill $WPID $FPID 2>/dev/null' EXIT
cd src/bin/Debug/net48 && mono month_gongmun.exe "$@"
