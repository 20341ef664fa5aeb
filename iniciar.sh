#!/usr/bin/env bash
# Starts the service stand-in (stubs/ConexaoPeritoServidor) unless it is already running, then the program.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build ConexaoPerito.sln -nologo -v q
export MONO_IOMAP=all APPDATA="${APPDATA:-$HOME/.config}"

if ! (exec 3<>/dev/tcp/localhost/8733) 2>/dev/null; then
    mono stubs/ConexaoPeritoServidor/bin/Debug/net48/ConexaoPeritoServidor.exe > "${TMPDIR:-/tmp}/ConexaoPeritoServidor.log" 2>&1 &
    for _ in $(seq 50); do
        (exec 3<>/dev/tcp/localhost/8733) 2>/dev/null && break
        sleep 0.2
    done
fi

exec mono src/ConexaoPerito/bin/Debug/net48/ConexaoPerito.exe
