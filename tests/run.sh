#!/usr/bin/env bash
# make test: serves a copy of web/ with the test page on other loopback ports and checks it with curl.
set -u
cd "$(dirname "$0")/.."
tmp=$(mktemp -d)
cp -r web "$tmp/web"
cp tests/Test.aspx "$tmp/web/"
bash serve.sh "$tmp/web" 18080 19000 > "$tmp/serve.log" 2>&1 &
server=$!
trap 'kill $server; wait $server; rm -rf "$tmp"' EXIT
# Waits for both ports without a request, so that the first request is the oversized post.
for port in 19000 18080; do
	for i in $(seq 100); do (exec 3<> /dev/tcp/127.0.0.1/$port) 2> /dev/null && break; sleep 0.2; done
done
site=http://127.0.0.1:18080
passed=0 failed=0
check() {  # check NAME PATTERN CURL-ARGUMENTS...: the responses, redirects followed, hold PATTERN
	local name=$1 pattern=$2
	shift 2
	out=$(curl -s -i -L --max-time 60 "$@")
	if grep -q -- "$pattern" <<< "$out"; then
		passed=$((passed + 1))
	else
		failed=$((failed + 1))
		echo "FAIL: $name: $(head -n 1 <<< "$out")"
	fi
}
sample='eMill/1.5.1 (CPU_PPC; OS 8.6.0; DEV PalmVIIx)'

head -c 4194305 /dev/zero > "$tmp/over"
head -c 4194304 /dev/zero > "$tmp/limit"
check "oversized post, first request" "maximum allowed size of 4 MB\." --data-binary @"$tmp/over" $site/Test.aspx
check "post at the limit" "^app=" --data-binary @"$tmp/limit" $site/Test.aspx
check "error page" "HTTP/1.1 200" $site/Error.aspx
check "page that throws" "An unexpected error occurred" "$site/Test.aspx?throw=1"
check "missing page" "HTTP/1.1 404" $site/Missing.aspx
check "unknown session" "Your session has expired" -b "ASP.NET_SessionId=0123456789ABCDEF01234567" $site/Test.aspx
check "first visit" "^app=" -c "$tmp/cookies" $site/Test.aspx
check "next visit" "^app=" -b "$tmp/cookies" $site/Test.aspx
check "neutral language" "culture=fr-FR" -H "Accept-Language: fr" $site/Test.aspx
check "malformed language" "culture=en-US" -H "Accept-Language: !x" $site/Test.aspx
check "no language" "culture=en-US" $site/Test.aspx
check "chart licence label" "^app=This edition" $site/Test.aspx
check "sample user agent" "eMill=True javascript=True callback=True" -A "$sample" $site/Test.aspx
check "eMill without parentheses" "eMill=False" -A "eMill/1.5.1" $site/Test.aspx
check "ordinary browser" "eMill=False" -A "Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0" $site/Test.aspx
check "no user agent" "eMill=False" -H "User-Agent:" $site/Test.aspx

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
