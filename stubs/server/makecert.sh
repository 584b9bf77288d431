#!/usr/bin/env bash
# Makes the certificate of stubs/server's indicator link (007 opens that link with TLS and checks
# that the server's certificate, named "localhost" in omneconfig.tbl, chains to a trusted root)
# for one run: a CA of its own and a "localhost" certificate it signs, in stubs/server/bin/tls.
# Mono trusts that CA only through the user store of this folder
# (XDG_CONFIG_HOME), never the machine's; the program's per-user data stays there too, from run to
# run. Source it, so the run sees XDG_CONFIG_HOME and STANDIN_CERTIFICATE (the PKCS#12 file the
# server loads).
tls="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/bin/tls"
mkdir -p "$tls" && rm -rf "$tls/.mono/certs" "$tls/.mono/new-certs"
openssl req -x509 -newkey rsa:2048 -nodes -keyout "$tls/ca.key" -out "$tls/ca.crt" -days 2 -subj "/CN=Stand-in server run CA" \
  -addext basicConstraints=critical,CA:TRUE -addext keyUsage=critical,keyCertSign,cRLSign 2>/dev/null &&
openssl req -newkey rsa:2048 -nodes -keyout "$tls/localhost.key" -out "$tls/localhost.csr" -subj "/CN=localhost" 2>/dev/null &&
openssl x509 -req -in "$tls/localhost.csr" -CA "$tls/ca.crt" -CAkey "$tls/ca.key" -CAcreateserial -out "$tls/localhost.crt" -days 2 \
  -extfile <(printf 'basicConstraints=CA:FALSE\nkeyUsage=critical,digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\nsubjectAltName=DNS:localhost,IP:127.0.0.1\n') 2>/dev/null &&
# Mono reads PKCS#12 made with SHA1/3DES, not OpenSSL 3's default AES
openssl pkcs12 -export -in "$tls/localhost.crt" -inkey "$tls/localhost.key" -certfile "$tls/ca.crt" -out "$tls/localhost.pfx" -passout pass: \
  -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 &&
XDG_CONFIG_HOME="$tls" cert-sync --quiet --user "$tls/ca.crt" >/dev/null &&
export XDG_CONFIG_HOME="$tls" STANDIN_CERTIFICATE="$tls/localhost.pfx" || echo "makecert.sh: no certificate made, the indicator link will refuse"
