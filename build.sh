#!/usr/bin/env bash
# Builds the native stand-in, the assemblies, their test projects and the examples.
# "./build.sh test" then runs every test project under Mono in Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
projects=(tests/ntTest.Tests tests/nTrackExeManaged.Tests tests/std.Tests examples/ntTestExample examples/nTrackHost examples/SurroundEditorHost)
native=stubs/nTrackNative/nTrackNative.c
if [ -f "$native" ]; then
  mkdir -p build
  cc -shared -fPIC -O2 -Wall -o build/libnTrackNative.so "$native" -lX11
fi
for project in "${projects[@]}"; do
  dotnet build "$project" -nologo -v quiet
done
if [ -f build/libnTrackNative.so ]; then
  for output in $(find std nTrackExeManaged ntTest tests examples -type d -path '*/bin/Debug/net48'); do
    cp build/libnTrackNative.so "$output/"
  done
fi
if [ "${1:-}" = test ]; then
  runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472" -name xunit.console.exe)
  xvfb-run -a mono "$runner" tests/*/bin/Debug/net48/*.Tests.dll -noshadow -noappdomain
fi
