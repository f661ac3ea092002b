#!/usr/bin/env bash
# The start: MariaDB with the schema and the sample data, the web service replacement, then the
# example, which reads commands typed on standard input. Run as root.
set -euo pipefail
cd "$(dirname "$0")/.."
bash db/start.sh
mariadb walk < stubs/WebService/sample.sql
dotnet build App.slnx -v q -nologo >/dev/null
dotnet stubs/WebService/bin/Debug/net10.0/WebService.dll >/dev/null &
service=$!
trap 'kill $service' EXIT
until (echo > /dev/tcp/127.0.0.1/8090) 2>/dev/null; do sleep 0.2; done
dotnet example/bin/Debug/net10.0/Example.dll
