#!/usr/bin/env bash
# Builds everything, starts the stand-in quote server on 127.0.0.1 with its sample data, then the
# host example under the current DISPLAY; the server stops when the window closes.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build GoldTradeQuoteUi.sln -v q -nologo
mono stubs/QuoteServer/bin/Debug/net48/QuoteServer.exe stubs/QuoteServer/quotes.csv 14860 &
server=$!
trap 'kill $server' EXIT
sleep 1
mono examples/QuoteHost/bin/Debug/net48/QuoteHost.exe "$@"
