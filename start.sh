#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1 and the game client on the engine stand-in.
# Type lines such as: show | click <object> | type <object> <text> | wait <frames> | quit
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll > "${TMPDIR:-/tmp}/gameserver.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "http://127.0.0.1:18888/Resources/" 2> "${TMPDIR:-/tmp}/game-client.log"
