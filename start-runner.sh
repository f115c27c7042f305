#!/bin/sh
# Starts the runner under Mono with the stand-in CSPro applications of this checkout: it sets the
# runner's CSPro version setting to stubs/CSPro 7.7 (as an absolute path without its leading slash
# and with a trailing backslash, which the runner joins to an empty Program Files under Mono).
dir=$(cd "$(dirname "$0")" && pwd)
dotnet build "$dir/002_CSProProductionRunner/CSProProductionRunner.csproj" -nologo -v q >/dev/null || exit 1
key="$HOME/.mono/registry/CurrentUser/software/cspro production runner"
mkdir -p "$key"
[ -f "$key/values.xml" ] || printf '<values>\n</values>\n' > "$key/values.xml"
sed -i '/<value name="CSProVersion"/{/<\/value>/!N;d}' "$key/values.xml"
sed -i "s|</values>|<value name=\"CSProVersion\" type=\"string\">${dir#/}/stubs/CSPro 7.7\\\\</value>\n</values>|" "$key/values.xml"
export MONO_IOMAP=all PATH="$dir/stubs/windows:$PATH"
exec mono "$dir/002_CSProProductionRunner/bin/Debug/net48/CSProProductionRunner.exe" "$@"
