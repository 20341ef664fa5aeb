using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Math;

namespace ConexaoPerito.Codigo.AssinaturaDigital
{
    /// <summary>
    /// Implementa IExternalSignature com suporte explícito a certificados de CERTIFICAÇÃO DIGITAL ICP-Brasil.
    ///
    /// Funciona com qualquer tipo de chave privada:
    ///   - RSA 1024 / RSA 2048 / RSA 4096  (A1/A3 — a maioria dos tokens/smartcards)
    ///   - ECDSA P-256 ou P-384            (AC Certisign VIDaaS, Valid Next Direct, ...)
    ///
    /// Usado em ambiente .NET 4.7.2.
    /// A propriedade PrivateKey de X509Certificate2 NÃO funciona para certificados ECDSA —
    /// este helper usa GetRSAPrivateKey() / GetECDsaPrivateKey() para acessar a chave correta.
    /// </summary>
    internal sealed class CertificateExternalSignature : IExternalSignature, IDisposable
    {
        /// <summary>
        /// Returned unchanged by GetHashAlgorithm, while Sign maps it through
        /// ConverterNomeAlgoritmo, so an unrecognized or null name still signs with SHA-256.
        /// </summary>
        private readonly string _hashAlgorithm;
        private readonly string _encryptionAlgorithm;

        // Uma das duas chaves estará preenchida dependendo do tipo do certificado
        private RSA   _rsaKey;
        private ECDsa _ecdsaKey;
        private bool  _disposed;

        /// <param name="certificate">
        /// Certificado de certificação digital.
        /// Pode ser chave RSA 1024/2048/4096 ou ECDSA P-256/P-384.
        /// </param>
        /// <param name="hashAlgorithm">
        /// Algoritmo de hash: "SHA-256" (padrão), "SHA-384" ou "SHA-512".
        /// Nunca usar SHA-1 em produção ICP-Brasil 2025+.
        /// </param>
        internal CertificateExternalSignature(X509Certificate2 certificate, string hashAlgorithm)
        {
            if (certificate == null)
                throw new ArgumentNullException(nameof(certificate));

            _hashAlgorithm = hashAlgorithm;

            // 1) Detecta o algoritmo de chave pelo OID do certificado — não pelo conteúdo da chave
            _encryptionAlgorithm = DeterminarAlgoritmoEncriptacao(certificate);

            // 2) Tenta RSA (cobre RSA 1024/2048/4096 e chaves em KSP CNG como Gemalto/SafeNet)
            _rsaKey = certificate.GetRSAPrivateKey();

            // RSA is tried first; ECDSA is looked up only when no RSA key came back, so at most
            // one of the two fields is filled here.
            if (_rsaKey == null)
            {
                // 3) Tenta ECDSA (cobre ECDSA P-256/P-384 e chaves em KSP CNG — ex.: AC Certisign VIDaaS)
                _ecdsaKey = certificate.GetECDsaPrivateKey();

                // 4) Fallback: PrivateKey casting (certificados .pfx com chave em CSP legado raiz)
                if (_ecdsaKey == null)
                    _rsaKey = certificate.PrivateKey as RSA;
            }
        }

        public string GetEncryptionAlgorithm() => _encryptionAlgorithm;
        public string GetHashAlgorithm()       => _hashAlgorithm;

        public byte[] Sign(byte[] message)
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(CertificateExternalSignature));

            var hashAlg = ConverterNomeAlgoritmo(_hashAlgorithm);

            if (_rsaKey != null)
                // RSA PKCS#1 v1.5
                return _rsaKey.SignData(message, hashAlg, RSASignaturePadding.Pkcs1);

            if (_ecdsaKey != null)
            {
                // ECDSA P-256/P-384: SignData calcula o hash da mensagem e o assina. Devolve r||s,
                // e o contêiner CMS espera a sequência DER de r e s.
                byte[] rs = _ecdsaKey.SignData(message, hashAlg);
                int metade = rs.Length / 2;
                return new DerSequence(
                    new DerInteger(new BigInteger(1, rs, 0, metade)),
                    new DerInteger(new BigInteger(1, rs, metade, metade))).GetDerEncoded();
            }

            // Reached when neither key was found, including a certificate with no accessible
            // private key; construction succeeds and the failure surfaces only at signing.
            throw new CryptographicException(
                "O certificado selecionado nao possui chave privada compativel (RSA/ECDSA). " +
                "Verifique se o token esta conectado e se o driver CSP/KSP esta instalado.");
        }

        public void Dispose()
        {
            // Repeated calls are no-ops; after the first, Sign throws ObjectDisposedException.
            if (_disposed) return;

            // The signer disposes the key objects it obtained from the certificate, so it must not
            // outlive its use.
            _rsaKey?.Dispose();
            _ecdsaKey?.Dispose();
            _disposed = true;
        }

        // ---- Helpers ----

        private static string DeterminarAlgoritmoEncriptacao(X509Certificate2 certificate)
        {
            // OID da chave pública do certificado (independente de ter a chave privada acessível)
            string oid = certificate.PublicKey?.Oid?.Value ?? string.Empty;

            // Any OID other than the ECDSA and DSA ones, including an empty string from a missing
            // public key, is reported as RSA.
            switch (oid)
            {
                // ECDSA: 1.2.840.10045.2.1  — NIST P-256, P-384, P-521
                case "1.2.840.10045.2.1":
                    return "ECDSA";

                // DSA: raro em ICP-Brasil, suportado por compatibilidade
                case "1.2.840.10040.4.1":
                    return "DSA";

                // RSA: 1.2.840.113549.1.1.1 — 1024, 2048, 4096 bits
                default:
                    return "RSA";
            }
        }

        private static HashAlgorithmName ConverterNomeAlgoritmo(string hashAlgorithm)
        {
            // Case and hyphens are ignored, so "sha-384", "SHA384" and "Sha384" all map to SHA384.
            switch ((hashAlgorithm ?? string.Empty).ToUpperInvariant().Replace("-", ""))
            {
                case "SHA1":   return HashAlgorithmName.SHA1;
                case "SHA384": return HashAlgorithmName.SHA384;
                case "SHA512": return HashAlgorithmName.SHA512;
                default:       return HashAlgorithmName.SHA256; // SHA-256 é o mínimo ICP-Brasil
            }
        }
    }
}
