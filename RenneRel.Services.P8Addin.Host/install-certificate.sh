#!/usr/bin/env bash
# Puts a self-signed certificate CN=EldeRixAddinServer with its private key into Mono's machine
# store (My for the services, Trust for the clients that check it); run as root. Does nothing when
# the store holds it already.
set -euo pipefail
certmgr -list -c -m My 2>/dev/null | grep -q "CN=EldeRixAddinServer" && exit 0
dir=$(mktemp -d)
cd "$dir"
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=EldeRixAddinServer" -keyout key.pem -out cert.pem 2>/dev/null
openssl x509 -in cert.pem -outform der -out cert.cer
openssl pkcs12 -export -in cert.pem -inkey key.pem -out cert.pfx -passout pass:pw -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
certmgr -add -c -m My cert.cer
certmgr -add -c -m Trust cert.cer
certmgr -importKey -c -m -p pw My cert.pfx
rm -rf "$dir"
