#!/usr/bin/env bash
# Builds every part that compiles, then runs every test project under Mono.
# Prints one closing line "N passed, N failed"; exits non-zero on any failure.
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
# Mono's X11 input method filter crashes when several threads run message loops (the alert windows do): it is turned off.
export MONO_WINFORMS_XIM_STYLE=disabled
# The libraries and stand-ins, built before the program.
GREEN="com.prideren.omne.priceformat/OmnePriceFormatLib.csproj com.prideren.omne/OmneVerse.csproj com.prideren.omne.omnechannel/OmneChannel.csproj zombo/ZomboCom.csproj com.prideren.omne.cache/OmneCache.csproj com.prideren.zenderix/OmneBook.csproj com.prideren.omne.ose/OmneStreamEngine.csproj com.prideren.welteno.plugin/ElneVo.csproj stubs/Xceed/Xceed.csproj stubs/StockChartX/StockChartX.csproj stubs/Excel/Excel.csproj stubs/server/Server.csproj stubs/Bookmap/Bookmap.csproj"
# 007 is built after them; with GALLERO_GREEN other than yes only its error count is printed.
GALLERO_GREEN=yes
fail=0
for p in $GREEN; do
  dotnet build "$p" -nologo -v q -clp:ErrorsOnly || { echo "BUILD FAILED: $p"; fail=1; }
done
if [ "$GALLERO_GREEN" = yes ]; then
  dotnet build com.welteno.gallero/gallero.csproj -nologo -v q -clp:ErrorsOnly || { echo "BUILD FAILED: 007"; fail=1; }
else
  n=$(dotnet build com.welteno.gallero/gallero.csproj -nologo -v q -clp:ErrorsOnly 2>&1 | grep -cE ": error ")
  echo "com.welteno.gallero: not green yet, $n build errors"
fi
if [ -z "${DISPLAY:-}" ] && command -v Xvfb >/dev/null; then
  Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 & xvfb=$!
  export DISPLAY=:97
  trap 'kill $xvfb 2>/dev/null' EXIT
fi
# libgdiplus's text calls are not thread-safe: the program's tests run with stubs/textlock preloaded, as start.sh does.
mkdir -p stubs/textlock/bin
if gcc -shared -fPIC -O2 -o stubs/textlock/bin/libtextlock.so stubs/textlock/textlock.c -ldl -lpthread; then
  export LD_PRELOAD="$PWD/stubs/textlock/bin/libtextlock.so"
  # it also holds the XIfEvent that Mono's X11 scrolling is mapped to (see textlock.c)
  d=stubs/textlock/bin/cfg; rm -rf $d; mkdir -p $d; cp -rs /etc/mono $d/ && mkdir -p $d/mono/assemblies/System.Windows.Forms \
    && cp --remove-destination stubs/textlock/System.Windows.Forms.config $d/mono/assemblies/System.Windows.Forms/ && export MONO_CFG_DIR="$PWD/$d"
fi
# the indicator link's TLS certificate, made for this run (sets XDG_CONFIG_HOME and STANDIN_CERTIFICATE)
. stubs/server/makecert.sh
passed=0; failed=0
for proj in tests/*/*.csproj; do
  name=$(basename "$proj" .csproj)
  if ! dotnet build "$proj" -nologo -v q -clp:ErrorsOnly; then
    echo "BUILD FAILED: $proj"; failed=$((failed+1)); continue
  fi
  runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe 2>/dev/null | head -1)
  out=$(timeout 2400 mono "$runner" "tests/bin/$name/$name.dll" -noappdomain -parallel none 2>&1)
  rc=$?
  echo "$out" | grep -vE "^\s*$"
  line=$(echo "$out" | grep -E "Total: [0-9]+" | tail -1)
  if [ -z "$line" ]; then echo "NO SUMMARY: $name (exit $rc)"; failed=$((failed+1)); continue; fi
  t=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
  e=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
  f=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
  s=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  passed=$((passed+t-f-s)); failed=$((failed+f+e))
  [ $rc -eq 0 ] || [ $((f+e)) -gt 0 ] || failed=$((failed+1))
done
[ $fail -eq 0 ] || failed=$((failed+1))
echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
