#!/usr/bin/env bash
# Builds the native stand-ins: every stubs/native/<name>.c becomes stubs/native/lib/lib<name>.so,
# which Mono loads for a [DllImport("<name>.dll")] (it tries lib<name>.so).
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p lib
for src in *.c; do
  [ -e "$src" ] || continue
  [ "lib/lib${src%.c}.so" -nt "$src" ] && continue
  gcc -shared -fPIC -O2 -o "lib/lib${src%.c}.so" "$src"
done
