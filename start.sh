#!/bin/bash
# Starts the service as a user would here: MariaDB with the schema and three sample accounts (the
# third with keys the provider refuses), the call-log stand-in with sample calls of this moment,
# and CallCenterSchedular.exe under mono-service, which plays the service control manager.
set -eu
cd "$(dirname "$0")"
run=$PWD/run
mkdir -p "$run/C:\\inetpub\\wwwroot\\HighriseWeb\\CallCenterSchedular/CallCenterLog"

service mariadb start
mysql -e "DROP DATABASE IF EXISTS callcenter; CREATE DATABASE callcenter;
    CREATE USER IF NOT EXISTS 'callcenter'@'localhost' IDENTIFIED BY 'callcenter';
    GRANT ALL ON callcenter.* TO 'callcenter'@'localhost';"
mysql callcenter < src/schema.sql
mysql callcenter -e "INSERT INTO CallConfig VALUES ('101', 'auth-101', 'key-101', 'map-101'),
    ('102', 'auth-102', 'key-102', 'map-102'), ('103', 'auth-103', 'unknown-key', 'map-103');"

dotnet build src/CallCenterSchedular.csproj
dotnet build stubs/CallLogApi/CallLogApi.csproj

at() { date -d "$1" +"%Y-%m-%d %H:%M:%S+05:30"; }
call() { echo "{\"id\": $1, \"uuid\": \"$2\", \"knowlarity_number\": \"+918040000000\", \"business_call_type\": \"Phone\",
    \"customer_number\": \"$3\", \"Call_Type\": $4, \"start_time\": \"$(at "$5")\", \"call_duration\": $6,
    \"agent_number\": \"$7\", \"call_recording\": \"$8\", \"timezone_offset\": \"+05:30\"}"; }
cat > "$run/calls.json" <<EOF
{"accounts": [
  {"x-api-key": "key-101", "Authorization": "auth-101", "calls": [
    $(call 1 sample-101-1 +914842345678 0 '-40 minutes' 95 'Asha#+919800000001' 'https://recordings.example/1.mp3'),
    $(call 2 sample-101-2 +919845012345 1 '-10 minutes' 0 'NA#+919800000001' ''),
    $(call 3 sample-101-3 +919845099999 0 '-2 hours' 30 'Asha#+919800000001' 'https://recordings.example/3.mp3')]},
  {"x-api-key": "key-102", "Authorization": "auth-102", "calls": [
    $(call 4 sample-102-1 +914023344556 0 '-5 minutes' 0 'Busy#+919800000002' '')]}]}
EOF

pkill -f CallLogApi.exe || true
nohup mono stubs/CallLogApi/bin/Debug/net48/CallLogApi.exe "$run/calls.json" http://127.0.0.1:5080/ > "$run/stub.log" 2>&1 &
out=$PWD/src/bin/Debug/net48
sed -i 's#https://kpi.knowlarity.com/#http://127.0.0.1:5080/#' "$out/CallCenterSchedular.exe.config"
[ -f "$run/service.lock" ] && kill "$(cat "$run/service.lock")" 2>/dev/null && sleep 2
rm -f "$run/service.lock"
mono-service -d:"$run" -l:"$run/service.lock" "$out/CallCenterSchedular.exe"
echo "Started; stored calls: mysql callcenter -e 'SELECT * FROM CallData'; log: $run/C:\\inetpub\\...\\CallCenterSchedular/CallCenterLog/"
