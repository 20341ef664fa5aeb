/*
 * Tests that a PDF opened for signing gets its stamp on every page and a signature that still
 * verifies. They also check the stamp call with a page count above the file's, and which hash
 * CertificateExternalSignature picks from a name. The stamp must be added through the same stamper
 * before SignDetached closes it, so the stamp is part of the signed revision.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ConexaoPerito.Codigo.AssinaturaDigital;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Security;
using Xunit;

namespace ConexaoPerito.Tests
{
    public class AssinaturaPdfTeste
    {
        private const string Carimbo = "ASSINADO ELETRONICAMENTE PELO PERITO: Ana Souza";

        [Fact]
        public void CarimboEAssinaturaFicamEmTodasAsPaginasEAssinaturaConfere()
        {
            var certificado = Apoio.Certificado("Ana Souza");
            var reader = new PdfReader(Apoio.PdfDuasPaginas());
            var saida = new MemoryStream();
            // '\0' keeps the reader's PDF version, and the final true opens the stamper in append
            // mode, so the signature goes in an incremental update.
            var stamper = PdfStamper.CreateSignature(reader, saida, '\0', null, true);

            // The last argument is the number of pages to stamp; passing reader.NumberOfPages asks
            // for all of them, and true means the stamp was placed.
            Assert.True(new AssinadorLaudo(null).addCarimboUmPerito(stamper, reader, Carimbo, "EM 14/12/2026 10:00:00 (HORA LOCAL)", reader.NumberOfPages));
            using (var assinatura = new CertificateExternalSignature(certificado, DigestAlgorithms.SHA256))
                MakeSignature.SignDetached(stamper.SignatureAppearance, assinatura, new List<Org.BouncyCastle.X509.X509Certificate> { DotNetUtilities.FromX509Certificate(certificado) }, null, null, null, 0, CryptoStandard.CADES);

            byte[] assinado = saida.ToArray();
            Assert.Contains(Carimbo, Apoio.TextoDaPagina(assinado, 1));
            Assert.Contains(Carimbo, Apoio.TextoDaPagina(assinado, 2));
            // Only one signature verifies, and the certificate's subject is its bare CN.
            Assert.Equal(new[] { "CN=Ana Souza" }, Apoio.AssinaturasValidas(assinado));
        }

        [Fact]
        public void CarimboComMaisPaginasQueOArquivoFalha()
        {
            var reader = new PdfReader(Apoio.PdfDuasPaginas());
            var stamper = PdfStamper.CreateSignature(reader, new MemoryStream(), '\0', null, true);

            // The file has 2 pages, so asking for 3 must return false instead of stamping.
            Assert.False(new AssinadorLaudo(null).addCarimboUmPerito(stamper, reader, Carimbo, "EM", 3));
        }

        /// <summary>
        /// Both "sha-384" and "SHA384" must give SHA384, and an unknown name must give SHA256.
        /// </summary>
        [Theory]
        [InlineData("sha-384", "SHA384")]
        [InlineData("SHA384", "SHA384")]
        [InlineData("desconhecido", "SHA256")]
        public void AssinaComOHashQueONomeIndica(string nome, string esperado)
        {
            var certificado = Apoio.Certificado("Ana Souza");
            byte[] mensagem = { 1, 2, 3 };

            byte[] assinado;
            using (var assinatura = new CertificateExternalSignature(certificado, nome))
                assinado = assinatura.Sign(mensagem);

            // A PKCS#1 RSA check with the expected hash only succeeds if Sign hashed the message
            // with that same algorithm.
            Assert.True(certificado.GetRSAPublicKey().VerifyData(mensagem, assinado, new HashAlgorithmName(esperado), RSASignaturePadding.Pkcs1));
        }
    }
}
