#!/bin/sh
# Builds every part and runs all tests under Mono, in a virtual display, with the stand-ins.
# The tests keep their registry settings in a home folder of their own.
set -e
cd "$(dirname "$0")"
dotnet build All.slnx -nologo -v q
{ [ ! -e /LBA24 ] || [ -L /LBA24 ]; } && ln -sfn "$PWD/stubs/LBA24" /LBA24
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all PATH="$PWD/stubs/windows:$PATH" HOME="$(mktemp -d)"
timeout 1800 xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none -noappdomain "$@"
