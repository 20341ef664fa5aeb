#!/usr/bin/env bash
# Stand-in for the experts' ICP-Brasil tokens: makes one self-signed RSA-2048 test certificate per
# sample user of stubs/ConexaoPeritoServidor/dados.xml (CN = the user's signing name, attribute
# "assinatura") and installs it with its private key in Mono's user store (X509Store My,
# CurrentUser), which lives under $XDG_CONFIG_HOME/.mono, else ~/.config/.mono.
# Usage: stubs/certificados.sh            # one certificate per user in dados.xml
#        stubs/certificados.sh "SOME CN"  # certificates for the given CNs instead (e.g. one that matches no user)
#        stubs/certificados.sh "/CN=SOME CN"  # an argument that starts with "/" is the whole subject
set -euo pipefail

dados="$(cd "$(dirname "$0")" && pwd)/ConexaoPeritoServidor/dados.xml"
senha=teste

if [ $# -gt 0 ]; then
  nomes=("$@")
else
  mapfile -t nomes < <(grep -o 'assinatura="[^"]*"' "$dados" | sed 's/^assinatura="//; s/"$//')
fi

tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT

instalados=$(certmgr -list -c My 2>/dev/null || true)
for nome in "${nomes[@]}"; do
  assunto="/C=BR/O=ConexaoPerito Teste/OU=Perito/CN=$nome"
  [[ $nome == /* ]] && assunto=$nome
  if grep -Fqx "  Subject Name:  $(sed 's|^/||; s|/|, |g' <<<"$assunto")" <<<"$instalados"; then
    echo "já instalado: $assunto"
    continue
  fi
  openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 1095 -utf8 \
    -subj "$assunto" \
    -keyout "$tmp/k.pem" -out "$tmp/c.pem" 2>/dev/null
  openssl x509 -in "$tmp/c.pem" -outform DER -out "$tmp/c.cer"
  openssl pkcs12 -export -in "$tmp/c.pem" -inkey "$tmp/k.pem" -passout "pass:$senha" \
    -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out "$tmp/c.pfx"
  certmgr -add -c My "$tmp/c.cer" >/dev/null
  certmgr -importKey -c -p "$senha" My "$tmp/c.pfx" >/dev/null
  echo "instalado: $assunto ($(openssl x509 -in "$tmp/c.pem" -noout -fingerprint -sha1 | cut -d= -f2 | tr -d :))"
done
