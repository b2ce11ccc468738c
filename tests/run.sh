#!/usr/bin/env bash
# Builds InstallStarter into a fresh folder and runs it there under mono, with folders made beside it.
set -u
tmp=$(cd "$(mktemp -d)" && pwd -P); trap 'rm -rf "$tmp"' EXIT
dotnet build "$(dirname "$0")/../src" -o "$tmp" -nologo -v q || exit 1
win="$tmp/A for Windows" passed=0 failed=0
check() { # case name, expected exit code, then a command that must also succeed
  local name=$1 want=$2; shift 2
  mono "$tmp/InstallStarter.exe"; local got=$?
  if [ "$got" = "$want" ] && "$@"; then passed=$((passed + 1))
  else failed=$((failed + 1)); echo "FAIL: $name (exit code $got, expected $want)"; fi
  rm -rf "$tmp/other" "$win" "$tmp/ran"
}
ran_in() { # waits for the started installer to record its working folder
  for _ in $(seq 50); do [ -s "$tmp/ran" ] && break; sleep 0.1; done
  [ "$(cat "$tmp/ran" 2>/dev/null)" = "$1" ]
}

mkdir "$tmp/other" && printf '#!/bin/sh\n' > "$tmp/other/Setup.exe" && chmod +x "$tmp/other/Setup.exe"
check "no folder ending in 'for Windows'" 2 true

mkdir "$win"
check "folder with neither program" 3 true

mkdir "$win" && echo plain > "$win/Setup.exe"
check "Setup.exe that can't be started" 10 true

mkdir "$win" && printf '#!/bin/sh\npwd -P > "%s/ran"\n' "$tmp" > "$win/Setup.exe" && chmod +x "$win/Setup.exe"
check "Setup.exe started in its own folder" 0 ran_in "$win"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
