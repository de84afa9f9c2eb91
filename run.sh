#!/usr/bin/env bash
# Builds everything, then starts the host example under the current DISPLAY.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build GoldTradeQuoteUi.sln -v q -nologo
mono examples/QuoteHost/bin/Debug/net48/QuoteHost.exe "$@"
