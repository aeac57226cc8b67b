#!/usr/bin/env bash
# ./build.sh        build the program, the stand-ins and the tests
# ./build.sh test   build and run the tests (xunit under Mono, inside xvfb-run)
# ./build.sh run    start the program
# ./build.sh example [args]  run the example program (library parts nothing in the program calls)
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
OUT="$ROOT/src/bin/Debug/net48"

build() {
    dotnet build "$ROOT/tests/ZenviNo.Tests/ZenviNo.Tests.csproj" -nologo -v q -clp:NoSummary
    dotnet build "$ROOT/examples/Example.csproj" -nologo -v q -clp:NoSummary
}

case "${1:-}" in
    "")
        build
        ;;
    test)
        build
        TESTS="$ROOT/tests/ZenviNo.Tests/bin/Debug/net48"
        # The runner sits beside the tests, so the program's start-up folder holds the plugin.
        cp "$(ls -d ~/.nuget/packages/xunit.runner.console/*/tools/net48 | tail -1)"/* "$TESTS/"
        cd "$TESTS"
        set +e
        xvfb-run -a mono xunit.console.exe ZenviNo.Tests.dll -noappdomain -parallel none -xml "$TESTS/results.xml"
        rc=$?
        set -e
        python3 - "$TESTS/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = [x for x in ET.parse(sys.argv[1]).getroot().iter("assembly")]
    p = sum(int(x.get("passed", 0)) for x in a); f = sum(int(x.get("failed", 0)) for x in a)
except Exception:
    p, f = 0, 1
print(f"{p} passed, {f} failed")
PY
        exit $rc
        ;;
    example)
        dotnet build "$ROOT/examples/Example.csproj" -nologo -v q -clp:NoSummary
        shift
        mono "$ROOT/examples/bin/Debug/net48/Example.exe" "$@"
        ;;
    run)
        dotnet build "$ROOT/stubs/Plugin.AcqImage/Plugin.AcqImage.csproj" -nologo -v q -clp:NoSummary
        # The program keeps its files (C:\GarreTor\... paths) in the current directory.
        exec mono "$OUT/ZenviNo.exe"
        ;;
    *)
        echo "usage: $0 [test|run|example]" >&2
        exit 2
        ;;
esac
