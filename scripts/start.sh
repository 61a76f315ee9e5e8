#!/usr/bin/env bash
# Starts the services the program needs, then the program on http://127.0.0.1:5080.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/services.sh
cd src && exec dotnet run
