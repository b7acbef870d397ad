#!/usr/bin/env bash
# Starts RSSSettings as it runs here: ./RSSSettings.sh <language> [connection type 0..3]
# Temp, WinDir and DISPLAY may be set by the caller; without a DISPLAY it runs under Xvfb.
here=$(cd "$(dirname "$0")" && pwd)
export MONO_IOMAP=all ODBCSYSINI="$here/stubs"
export Temp="${Temp:-/tmp}" WinDir="${WinDir:-/etc}"
exe="$here/src/bin/Debug/net48/RSSSettings.exe"
if [ -n "$DISPLAY" ]; then
    exec mono "$exe" "$@"
fi
exec xvfb-run -a mono "$exe" "$@"
