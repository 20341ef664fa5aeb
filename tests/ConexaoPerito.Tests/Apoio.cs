extern alias servidor;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509.Store;
using Pdf = servidor::ConexaoPeritoServidor.Pdf;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ConexaoPerito.Tests
{
    /// <summary>
    /// Helpers the tests share: a small PDF, test certificates, text extraction and signature
    /// verification.
    /// </summary>
    internal static class Apoio
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        /// <summary>The CN of a certificate in the tests' store that belongs to no user.</summary>
        public const string SemCadastro = "PERITO SEM CADASTRO";

        /// <summary>The subject of a user's certificate that holds only its CN.</summary>
        public const string SoCN = "CN=CARLA MENDES ROCHA";

        static Apoio()
        {
            // The tests' own Mono certificate store, with the sample users' certificates. Mono
            // fixes the store's folder at the first certificate operation of the process, so this
            // runs before any test touches a certificate.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", PastaTemporaria());
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/certificados.sh"));
            Executa("bash", "\"" + script + "\"");
            Executa("bash", "\"" + script + "\" \"" + SemCadastro + "\" \"/" + SoCN + "\"");
        }

        public static string PastaTemporaria()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "cp-testes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        /// <summary>A two-page PDF, one portrait A4 page and one landscape page, with a classic xref.</summary>
        public static byte[] PdfDuasPaginas()
        {
            return Pdf.Gerar(new[] {
                new Pdf.Pagina { Largura = 595, Altura = 842, Linhas = new[] { "Laudo" } },
                new Pdf.Pagina { Largura = 842, Altura = 595, Linhas = new[] { "Anexo" } } });
        }

        /// <summary>Runs a command and returns its standard output; throws when it fails.</summary>
        public static string Executa(string programa, string argumentos)
        {
            var info = new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var processo = Process.Start(info))
            {
                string saida = processo.StandardOutput.ReadToEnd();
                string erro = processo.StandardError.ReadToEnd();
                processo.WaitForExit();
                if (processo.ExitCode != 0)
                    throw new InvalidOperationException(programa + " " + argumentos + ": " + erro);
                return saida;
            }
        }

        /// <summary>A self-signed RSA certificate with its private key, made by openssl.</summary>
        public static X509Certificate2 Certificado(string cn)
        {
            string pasta = PastaTemporaria();
            Executa("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN={cn}\" -keyout \"{pasta}/k.pem\" -out \"{pasta}/c.pem\"");
            Executa("openssl", $"pkcs12 -export -in \"{pasta}/c.pem\" -inkey \"{pasta}/k.pem\" -out \"{pasta}/c.pfx\" -passout pass:teste -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            return new X509Certificate2(Path.Combine(pasta, "c.pfx"), "teste", X509KeyStorageFlags.Exportable);
        }

        /// <summary>The text pdftotext reads on one page, white space folded.</summary>
        public static string TextoDaPagina(byte[] pdf, int pagina)
        {
            string arquivo = Path.Combine(PastaTemporaria(), "doc.pdf");
            File.WriteAllBytes(arquivo, pdf);
            string texto = Executa("pdftotext", $"-f {pagina} -l {pagina} \"{arquivo}\" -");
            return Regex.Replace(texto, @"\s+", " ");
        }

        /// <summary>
        /// Checks every signature in the file against the bytes its /ByteRange covers; returns the
        /// signers' subjects in file order.
        /// </summary>
        public static List<string> AssinaturasValidas(byte[] pdf)
        {
            var assinantes = new List<string>();
            string texto = Latin1.GetString(pdf);
            foreach (Match m in Regex.Matches(texto, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]"))
            {
                int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[2].Value), c = int.Parse(m.Groups[3].Value), d = int.Parse(m.Groups[4].Value);
                var coberto = new byte[b + d];
                Array.Copy(pdf, a, coberto, 0, b);
                Array.Copy(pdf, c, coberto, b, d);
                string hex = texto.Substring(a + b + 1, c - (a + b) - 2);
                var conteudo = ContentInfo.GetInstance(new Asn1InputStream(Hex.Decode(hex)).ReadObject());
                var cms = new CmsSignedData(new CmsProcessableByteArray(coberto), conteudo);
                IX509Store certificados = cms.GetCertificates("Collection");
                foreach (SignerInformation assinante in cms.GetSignerInfos().GetSigners())
                    foreach (Org.BouncyCastle.X509.X509Certificate certificado in certificados.GetMatches(assinante.SignerID))
                    {
                        if (!assinante.Verify(certificado))
                            throw new InvalidOperationException("assinatura inválida");
                        assinantes.Add(certificado.SubjectDN.ToString());
                    }
            }
            return assinantes;
        }
    }
}
