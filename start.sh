#!/usr/bin/env bash
# Builds, starts the shop server's stand-in on 127.0.0.1 and the app under the phone's stand-in,
# pointed at it through SHOP_ROOT. PORT picks another port.
set -euo pipefail
cd "$(dirname "$0")"
port=${PORT:-5080}
dotnet build Obtaria.slnx -v q -nologo >&2
dotnet stubs/ShopServer/bin/Debug/net10.0/ShopServer.dll --urls "http://127.0.0.1:$port" >&2 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
SHOP_ROOT="http://127.0.0.1:$port" dotnet stubs/PhoneHost/bin/Debug/net10.0/PhoneHost.dll
