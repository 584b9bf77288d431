#!/usr/bin/env bash
# Builds and starts the program under Mono together with the stand-in back end (stubs/server).
# Windows go to the user's display, or to a private Xvfb display when none is set.
# Arguments are handed to the program (e.g. /usr=demo /pwd=demo /sys=Local /gwy=local-no-ssl).
set -u
cd "$(dirname "$0")"
dotnet build stubs/server/Server.csproj -nologo -v q -clp:ErrorsOnly || exit 1
dotnet build com.welteno.gallero/gallero.csproj -nologo -v q -clp:ErrorsOnly || exit 1
export MONO_IOMAP=all
# Mono's X11 input method filter crashes when several threads run message loops (the alert windows do): it is turned off.
export MONO_WINFORMS_XIM_STYLE=disabled
# libgdiplus draws text through pango, which is not thread-safe: stubs/textlock runs those calls one at a time.
mkdir -p stubs/textlock/bin
if gcc -shared -fPIC -O2 -o stubs/textlock/bin/libtextlock.so stubs/textlock/textlock.c -ldl -lpthread; then
  export LD_PRELOAD="$PWD/stubs/textlock/bin/libtextlock.so"
  # it also holds the XIfEvent that Mono's X11 scrolling is mapped to (see textlock.c)
  d=stubs/textlock/bin/cfg; rm -rf $d; mkdir -p $d; cp -rs /etc/mono $d/ && mkdir -p $d/mono/assemblies/System.Windows.Forms \
    && cp --remove-destination stubs/textlock/System.Windows.Forms.config $d/mono/assemblies/System.Windows.Forms/ && export MONO_CFG_DIR="$PWD/$d"
fi
# the indicator link's TLS certificate, made for this run (sets XDG_CONFIG_HOME and STANDIN_CERTIFICATE)
. stubs/server/makecert.sh
pids=""
trap 'kill $pids 2>/dev/null' EXIT
mono stubs/server/bin/Debug/StandInServer.exe --quiet & pids="$pids $!"
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :98 -screen 0 1280x1024x24 >/dev/null 2>&1 & pids="$pids $!"
  export DISPLAY=:98
fi
cd "com.welteno.gallero/bin/Debug" && mono "Welteno Trader Pro.exe" "$@"
