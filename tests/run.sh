#!/bin/bash
# Builds, serves the example page (8080) and the tests' own page (8081) as serve.sh does,
# runs every test, and stops both hosts.
set -e
cd "$(dirname "$0")/.."

started=()
trap 'kill ${started[@]} 2>/dev/null; wait' EXIT

serve() # folder port fastcgi-port
{
    SITE=$1 PORT=$2 FASTCGI_PORT=$3 ./serve.sh > "/tmp/qualelor-serve-$2.log" 2>&1 &
    started+=($!)
    for i in $(seq 120); do
        if curl -sf -o /dev/null "http://127.0.0.1:$2/Default.aspx"; then
            return 0
        fi
        sleep 1
    done
    cat "/tmp/qualelor-serve-$2.log"
    return 1
}

serve example 8080 9000
serve tests/site 8081 9001
dotnet test tests
