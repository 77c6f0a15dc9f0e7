#!/bin/bash
# Builds, starts the stack from a fresh database, runs the tests against the running site, stops what it started.
cd "$(dirname "$0")/.."
bash scripts/start.sh --fresh || { bash scripts/stop.sh; exit 1; }
dotnet test tests --no-build
code=$?
bash scripts/stop.sh
exit $code
