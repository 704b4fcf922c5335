#!/usr/bin/env bash
# Starts the stand-in servers (http://127.0.0.1:5081) and the example app (http://127.0.0.1:5080).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet run --project stubs/StandInServers &
trap 'kill $! 2>/dev/null' EXIT
dotnet run --project examples/Oblalix.Web.UI.Example --launch-profile Example
