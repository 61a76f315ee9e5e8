#!/usr/bin/env bash
# Starts the services the tests need, then builds and runs every test.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/services.sh
dotnet test CallOff.sln
