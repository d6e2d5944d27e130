#!/usr/bin/env bash
# Stand-in for the installer: writes the registry values an installation would have written, into Mono's
# file-based registry (HKLM lives in $MONO_REGISTRY_PATH/LocalMachine, default /etc/mono/registry; Mono keeps
# key folders in lower case, one values.xml per key). Paths point into this checkout's bin/.
set -euo pipefail
bin="$(cd "$(dirname "$0")/../.." && pwd)/bin/"
hklm="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software"

# key <folder> <name> <type> <value> [<name> <type> <value> ...]: rewrites that key's values
key() {
  local dir="$hklm/$1"; shift
  mkdir -p "$dir"
  { echo "<values>"
    while [ $# -gt 0 ]; do
      local v="${3//&/&amp;}"; v="${v//</&lt;}"
      printf '<value name="%s"\ntype="%s">%s</value>\n' "$1" "$2" "$v"; shift 3
    done
    echo "</values>"; } > "$dir/values.xml"
}

key "agilent/io libraries" mfgName string Agilent keyName string "IO Libraries"
key "agilent/io libraries/currentversion" BaseDir string "$bin" CurrentVersion string 1.0 CustomBuild string stand-in \
  IOLibrariesVisaPresent int 1
key "vxipnp_alliance/vxipnp/currentversion" FrameworkPath string "$bin" VXIPNPPATH string "$bin"
key "agilent/io libraries/currentversion/visainfo" Logging string OFF DefaultLockWait int 0
# The VISA resource classes a device may have, with the interface types (VISAIntfType) that offer each one.
key "agilent/io libraries/currentversion/visainfo/defaultrsrcs/instr" GPIB int 1 TCPIP int 1 ASRL int 1 USB int 1 \
  VXI int 1 GPIB-VXI int 1
key "agilent/io libraries/currentversion/visainfo/defaultrsrcs/socket" TCPIP int 1
