#!/usr/bin/env bash
# Stand-in for Amazon S3, not the real service: starts moto's S3 server on 127.0.0.1 and makes the
# bucket that the settings name (S3BucketName, S3ServiceURL), readable by a plain GET of an object's
# address, as a public media domain is. Usage: stubs/s3-standin.sh [bucket] [port]; it prints the
# server's process id and leaves it running.
set -euo pipefail
bucket=${1:-core-media}
port=${2:-4566}
url=http://127.0.0.1:$port
moto_server -H 127.0.0.1 -p "$port" >/tmp/s3-standin.log 2>&1 &
pid=$!
for _ in $(seq 50); do
  curl -s -o /dev/null "$url" && break
  sleep 0.2
done
curl -sf -X PUT "$url/$bucket" >/dev/null
curl -sf -X PUT "$url/$bucket?policy" -H "Content-Type: application/json" --data-binary '{"Version":"2012-10-17","Statement":[{"Effect":"Allow",
  "Principal":"*","Action":"s3:GetObject","Resource":"arn:aws:s3:::'"$bucket"'/*"}]}' >/dev/null
echo "$pid"
