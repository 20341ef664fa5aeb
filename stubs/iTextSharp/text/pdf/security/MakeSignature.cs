// Stand-in for iTextSharp 5's iTextSharp.text.pdf.security IExternalSignature, DigestAlgorithms,
// CryptoStandard and MakeSignature.SignDetached, written from the project's callers
// (AssinadorLaudo, AssinadorErrata, CertificateExternalSignature). Detached CMS SignedData built
// with BouncyCastle; RSA (PKCS#1 v1.5) and ECDSA keys, the signature taken as the
// IExternalSignature returns it (DER for ECDSA); no CRL/OCSP/timestamp.
using System;
using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using PkcsObjectIdentifiers = Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using CmsAttribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace iTextSharp.text.pdf.security
{
    public interface IExternalSignature
    {
        string GetEncryptionAlgorithm();
        string GetHashAlgorithm();
        byte[] Sign(byte[] message);
    }

    public static class DigestAlgorithms
    {
        public const string SHA256 = "SHA-256";
    }

    public enum CryptoStandard { CMS, CADES }

    public static class MakeSignature
    {
        /// <summary>
        /// Signs the stamper's document as one incremental update and flushes (does not close) its
        /// output stream. chain[0] is the signer; crlList, ocspClient and tsaClient must be null;
        /// estimatedSize 0 reserves 8192 bytes for the signature.
        /// </summary>
        public static void SignDetached(PdfSignatureAppearance sap, IExternalSignature externalSignature,
            ICollection<X509Certificate> chain, ICollection<object> crlList, object ocspClient, object tsaClient,
            int estimatedSize, CryptoStandard sigtype)
        {
            // iTextSharp uses these clients to embed CRLs and OCSP responses and to add a
            // timestamp. Here any non-null one throws NotSupportedException.
            if (crlList != null || ocspClient != null || tsaClient != null)
                throw new NotSupportedException("MakeSignature stand-in: CRL, OCSP and timestamp clients are not supported");
            if (chain == null || chain.Count == 0) throw new ArgumentException("the certificate chain is empty", nameof(chain));
            var certs = chain.Select(c => X509CertificateStructure.GetInstance(Asn1Object.FromByteArray(c.GetEncoded()))).ToList();
            string h = (externalSignature.GetHashAlgorithm() ?? "").ToUpperInvariant().Replace("-", "");
            // Only SHA-1 and the SHA-256/384/512 names are accepted, with or without the hyphen.
            // iTextSharp's digest table also covers others, such as SHA-224 and RIPEMD160.
            string digestName = h == "SHA1" ? "SHA-1" : h == "SHA256" ? "SHA-256" : h == "SHA384" ? "SHA-384" : h == "SHA512" ? "SHA-512"
                : throw new NotSupportedException("MakeSignature stand-in: unsupported hash algorithm " + externalSignature.GetHashAlgorithm());
            var digestAlg = new AlgorithmIdentifier(DigestUtilities.GetObjectIdentifier(digestName), DerNull.Instance);
            string key = (externalSignature.GetEncryptionAlgorithm() ?? "").ToUpperInvariant();
            // Only RSA and ECDSA keys are accepted here, while iTextSharp also signs with DSA
            // keys.
            var sigAlg = key == "RSA" ? new AlgorithmIdentifier(PkcsObjectIdentifiers.RsaEncryption, DerNull.Instance)
                : key == "ECDSA" ? new AlgorithmIdentifier(new DerObjectIdentifier(h == "SHA1" ? "1.2.840.10045.4.1"
                    : "1.2.840.10045.4.3." + (h == "SHA256" ? 2 : h == "SHA384" ? 3 : 4)))
                : throw new NotSupportedException("MakeSignature stand-in: unsupported key algorithm " + externalSignature.GetEncryptionAlgorithm());
            bool cades = sigtype == CryptoStandard.CADES;

            sap.Stamper.SignAndClose(cades ? "ETSI.CAdES.detached" : "adbe.pkcs7.detached", estimatedSize > 0 ? estimatedSize : 8192, (pdf, range) =>
            {
                var digest = DigestUtilities.GetDigest(digestName);
                digest.BlockUpdate(pdf, 0, (int)range[1]);
                digest.BlockUpdate(pdf, (int)range[2], (int)range[3]);
                var signer = certs[0];
                var attrs = new Asn1EncodableVector(
                    new CmsAttribute(CmsAttributes.ContentType, new DerSet(CmsObjectIdentifiers.Data)),
                    new CmsAttribute(CmsAttributes.MessageDigest, new DerSet(new DerOctetString(DigestUtilities.DoFinal(digest)))));
                if (cades)
                {
                    // ESSCertIDv2 with the default (omitted) SHA-256 hash algorithm and the issuer/serial.
                    var certId = new DerSequence(new DerOctetString(DigestUtilities.CalculateDigest("SHA-256", signer.GetEncoded())),
                        new IssuerSerial(new GeneralNames(new GeneralName(signer.Issuer)), signer.SerialNumber));
                    attrs.Add(new CmsAttribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(new DerSequence(new DerSequence(certId)))));
                }
                var signedAttrs = new DerSet(attrs);
                byte[] sig = externalSignature.Sign(signedAttrs.GetEncoded(Asn1Encodable.Der));
                var si = new SignerInfo(new SignerIdentifier(new IssuerAndSerialNumber(signer.Issuer, signer.SerialNumber)),
                    digestAlg, signedAttrs, sigAlg, new DerOctetString(sig), (Asn1Set)null);
                var sd = new SignedData(new DerSet(digestAlg), new ContentInfo(CmsObjectIdentifiers.Data, null),
                    new DerSet(certs.ToArray()), (Asn1Set)null, new DerSet(si));
                return new ContentInfo(CmsObjectIdentifiers.SignedData, sd).GetEncoded(Asn1Encodable.Der);
            });
        }
    }
}
