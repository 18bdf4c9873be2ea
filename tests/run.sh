#!/usr/bin/env bash
cd "$(dirname "$0")/.."
python3 stubs/gateway.py 10800 & trap "kill $!" EXIT
dotnet publish SBDDirectIpNative --use-current-runtime -o out &&
cc example/send_mt.c -Lout -l:SBDDirectIpNative.so -Wl,-rpath,'$ORIGIN' -o out/send_mt || exit 1
passed=0 failed=0
check() {
    actual=$(timeout 10 out/send_mt 127.0.0.1 $2)
    if [ "$actual" = "$1" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $actual"; fi
}
check "0 7 1 1" "10800 7 300234010753370 hi"
check "0 9 0 -1" "10800 9 3002340107533 hi"
check "-1 0 0 0" "1 10 300234010753370 hi"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
