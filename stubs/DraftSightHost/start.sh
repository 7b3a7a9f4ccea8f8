#!/usr/bin/env bash
# Stand-in for the CAD host: builds the host with the exam add-in, bundles the host into a native
# executable (the panel restarts the host by starting its own process file again, which under plain
# Mono would be the mono runtime), puts the add-in's dlls and the host's config beside it, and runs
# it from that folder. Arguments pass on: [/addin <assemblyPath> <className>] [/p "<profile>"].
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
build="$here/bin/Debug/net48"
host="$here/bin/host"
# cmd.exe and msiexec.exe stand-ins (stubs/WindowsCommands), which the panel's Uninstall runs.
PATH="$(cd "$here/../WindowsCommands" && pwd):$PATH"; export PATH
dotnet build "$here/DraftSightHost.csproj" -nologo -v q >&2
mkdir -p "$host"
mkbundle --simple --deps -L "$build" -o "$host/DraftSightHost" "$build/DraftSightHost.exe" \
  --machine-config /etc/mono/4.5/machine.config --config /etc/mono/config >/dev/null
# The bundle reads its App.config and loads the add-in from its working folder.
cp "$build"/*.dll "$build/DraftSightHost.exe.config" "$host/"
cd "$host"
exec ./DraftSightHost "$@"
