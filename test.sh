#!/usr/bin/env bash
# Starts alteZa with start.sh, runs the SOAP tests against it, and stops it.
set -uo pipefail
cd "$(dirname "$0")"
./start.sh > start.log 2>&1 &
START=$!
trap 'kill $START 2>/dev/null; wait $START 2>/dev/null' EXIT
for i in $(seq 300); do
    curl -sf -o /dev/null "http://127.0.0.1:8080/innPBXWebService/innPBXWebService_.asmx?wsdl" && \
    curl -sf -o /dev/null "http://127.0.0.1:8080/innCRSWebService/CRSWebservice.asmx?wsdl" && break
    kill -0 $START 2>/dev/null || { cat start.log; exit 1; }
    sleep 1
done
dotnet test tests/alteZa.Tests/alteZa.Tests.csproj
