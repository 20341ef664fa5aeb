/*
 * End-to-end runs of report and errata signing against a service started in this process. Each
 * test logs in by setting the static Aplicacao.usuario, downloads a pending item into a temp
 * folder under a redirected APPDATA, and lets Respondedor answer the dialogs with a chosen
 * certificate. It then reads the stored PDF back from the service and checks the signatures and
 * stamp text, the pending lists and that the temp folder is empty. The download must come before
 * getListaCertificados, which signs the file already on disk.
 */
extern alias servidor;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using ConexaoPerito.Codigo;
using ConexaoPerito.Codigo.AssinaturaDigital;
using ConexaoPerito.ConexaoPeritoServico;
using Xunit;

namespace ConexaoPerito.Tests
{
    /// <summary>
    /// The signing jobs as the main window joins them, against the service stand-in, with the
    /// sample users' test certificates in the tests' own store (see Apoio). The stand-in starts once
    /// for the whole run (Mono's service host does not take a restart in one process well), so each
    /// test works on documents that no other test changes.
    /// </summary>
    public class FluxoAssinaturaTeste
    {
        /// <summary>
        /// SemCadastro names a certificate whose holder is not the logged-in user, as the
        /// "Verifique seu Token" message checked below shows.
        /// </summary>
        private const string Ana = "ANA PAULA SOUZA", Bruno = "BRUNO COSTA LIMA", SemCadastro = Apoio.SemCadastro;

        static FluxoAssinaturaTeste()
        {
            // As Program.Main does, so that the service calls made beside forms do not hang.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            // The tests' certificate store is complete before the service's threads start.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Apoio).TypeHandle);
            // The server starts here and nowhere else; if it throws, the type initializer fails
            // and every test in the class fails with it.
            servidor::ConexaoPeritoServidor.Servidor.Iniciar();
        }

        private readonly string pastaTemp;
        private readonly List<string> mensagens = new List<string>();

        public FluxoAssinaturaTeste()
        {
            // xUnit builds a new instance for each test, so each test gets its own fresh APPDATA;
            // the logs and temp files of one test never reach another.
            Environment.SetEnvironmentVariable("APPDATA", Apoio.PastaTemporaria());
            // %APPDATA% is expanded only after the variable is set, so the temp path falls inside
            // the new folder.
            pastaTemp = Environment.ExpandEnvironmentVariables("%APPDATA%/Conexao Perito/temp");
            Directory.CreateDirectory(pastaTemp);
            loga("ana", "ana123");
        }

        private static void loga(string login, string senha)
        {
            // Every later service call and signing step reads the login and password from this
            // static user, so it must be set before they run.
            Aplicacao.usuario = new Usuario { login = login, senha = senha };
        }

        private static ListaAssinaturaModel[] laudosPendentes()
        {
            return Aplicacao.conexaoPeritoWcf.listaAssinaturasPendentesNovo("", Aplicacao.usuario.login, Aplicacao.usuario.senha);
        }

        /// <summary>Downloads and signs a pending report as FrmPrincipal does, answering the dialogs.</summary>
        private X509Certificate2 assinaLaudo(int reqId, string certificado)
        {
            // Single fails the test at once if the report is not pending for this user.
            var linha = laudosPendentes().Single(l => l.REQ_ID == reqId);
            var assinador = new AssinadorLaudo(new FrmPrincipal());
            var arquivo = new FileInfo(Path.Combine(pastaTemp, "Laudo " + reqId + ".pdf"));
            assinador.baixaLaudo(reqId, arquivo);
            // Respondedor records each dialog text in mensagens and picks the named certificate;
            // with null it cancels the selection.
            using (var respondedor = new Respondedor(certificado, mensagens))
                return assinador.getListaCertificados(reqId, arquivo, linha.LPE_RELATOR);
        }

        private static int ocorrencias(string texto, string trecho)
        {
            // Regex.Escape makes the text count literally, so characters such as "." or "(" in a
            // stamp do not act as patterns.
            return Regex.Matches(texto, Regex.Escape(trecho)).Count;
        }

        [Fact]
        public void RelatorAssinaLaudoDeUmPerito()
        {
            // The recorded dialog texts become the failure message, so a refused signing shows
            // why.
            Assert.True(assinaLaudo(101, Ana) != null, string.Join(" | ", mensagens));

            byte[] pdf = Aplicacao.conexaoPeritoWcf.buscaPdfPorReq_id(101);
            Assert.Equal(new[] { "C=BR,O=ConexaoPerito Teste,OU=Perito,CN=" + Ana }, Apoio.AssinaturasValidas(pdf));
            Assert.Contains("ASSINADO ELETRONICAMENTE PELO PERITO: " + Ana, Apoio.TextoDaPagina(pdf, 1));
            // An empty folder shows that the downloaded copy was deleted after the upload.
            Assert.Empty(Directory.GetFiles(pastaTemp));
            Assert.DoesNotContain(laudosPendentes(), l => l.REQ_ID == 101);
        }

        [Fact]
        public void LaudoDeDoisPeritosRecebeUmCarimboConjuntoEDuasAssinaturas()
        {
            loga("bruno", "bruno123");
            Assert.True(assinaLaudo(102, Bruno) != null, string.Join(" | ", mensagens));
            // Once the first perito has signed, the service reports the report as stamped, so the
            // second signer must not stamp it again.
            Assert.True(Aplicacao.conexaoPeritoWcf.verificaCarimboLaudo(102));

            loga("ana", "ana123");
            Assert.True(assinaLaudo(102, Ana) != null, string.Join(" | ", mensagens));

            byte[] pdf = Aplicacao.conexaoPeritoWcf.buscaPdfPorReq_id(102);
            Assert.Equal(2, Apoio.AssinaturasValidas(pdf).Count);
            for (int pagina = 1; pagina <= 2; pagina++)
            {
                string texto = Apoio.TextoDaPagina(pdf, pagina);
                // On each page the joint stamp appears exactly once, with the names in signing
                // order (Bruno first, then Ana). No single-perito stamp may remain from either
                // signing.
                Assert.Equal(1, ocorrencias(texto, "ASSINADO ELETRONICAMENTE PELOS PERITOS: " + Bruno + ", " + Ana));
                Assert.Equal(0, ocorrencias(texto, "PELO PERITO:"));
            }
        }

        /// <summary>Downloads and signs the user's single pending errata as FrmPrincipal does.</summary>
        private void assinaErrata(string certificado)
        {
            // Single requires exactly one pending errata for the logged-in user.
            var linha = Aplicacao.conexaoPeritoWcf.listaAssinaturasErratasPendentesNovo("", Aplicacao.usuario.login, Aplicacao.usuario.senha).Single();
            var assinador = new AssinadorErrata(new FrmPrincipal());
            var arquivo = new FileInfo(Path.Combine(pastaTemp, "Errata " + linha.LER_ID + ".pdf"));
            assinador.baixaErrata(linha.LER_ID, arquivo);
            using (new Respondedor(certificado, mensagens))
                assinador.getListaCertificados(linha.LER_ID, arquivo, linha.LPE_RELATOR);
        }

        [Fact]
        public void PeritoERelatorAssinamErrata()
        {
            // A certificate whose subject is only its CN, and a temp file that another program holds open.
            loga("carla", "carla123");
            string aberto = Path.Combine(pastaTemp, "aberto.pdf");
            // FileShare.None keeps the file locked for the whole signing, so the cleanup cannot
            // delete it.
            using (new FileStream(aberto, FileMode.Create, FileAccess.Write, FileShare.None))
                assinaErrata(Apoio.SoCN);
            // Only the locked file is left, so the signing finished and the cleanup still removed
            // the errata copy next to it.
            Assert.Equal(new[] { aberto }, Directory.GetFiles(pastaTemp));
            File.Delete(aberto);

            loga("ana", "ana123");
            assinaErrata(Ana);

            // Both signatures, from Carla with a CN-only certificate and from Ana, must verify on
            // errata 501.
            Assert.Equal(2, Apoio.AssinaturasValidas(Aplicacao.conexaoPeritoWcf.buscaPdfErrataPorLER_ID(501)).Count);
            Assert.Empty(Directory.GetFiles(pastaTemp));
            Assert.Empty(Aplicacao.conexaoPeritoWcf.listaAssinaturasErratasPendentesNovo("", "ana", "ana123"));
            Assert.Empty(Aplicacao.conexaoPeritoWcf.listaAssinaturasErratasPendentesNovo("", "carla", "carla123"));
        }

        [Fact]
        public void CertificadoDeOutroTitularOuSelecaoCanceladaNaoAssina()
        {
            loga("bruno", "bruno123");
            Assert.Null(assinaLaudo(103, SemCadastro));
            Assert.Contains("Verifique seu Token ou faça o login com sua conta", mensagens);

            mensagens.Clear();
            // Cancelling the selection also returns null, and the report stays pending after both
            // failures.
            Assert.Null(assinaLaudo(103, null));
            Assert.Contains("Operação cancelada", mensagens);
            Assert.Contains(laudosPendentes(), l => l.REQ_ID == 103);

            // An error after the signed copy is opened (no such report on the service) releases
            // it, so the cleanup can delete it.
            mensagens.Clear();
            var assinador = new AssinadorLaudo(new FrmPrincipal());
            var arquivo = new FileInfo(Path.Combine(pastaTemp, "Laudo 103.pdf"));
            assinador.baixaLaudo(103, arquivo);
            using (new Respondedor(Bruno, mensagens))
                Assert.Null(assinador.getListaCertificados(999, arquivo, true));
            Assert.Contains("Erro", mensagens);
            // excluiPdF can only empty the folder if the failed signing released the file.
            assinador.excluiPdF();
            Assert.Empty(Directory.GetFiles(pastaTemp));
        }

        [Fact]
        public void EmailSeapLevaOLaudoDoServico()
        {
            // The email is disposed at the end of the block, and with it the attachment stream
            // read below.
            using (var email = new LaudoEmailService(new ConexaoPeritoClient()).CriarEmailSEAP(101, "seap@example.org", "Ana <Souza> & Cia"))
            {
                var anexo = email.Attachments.Single();
                // The attachment name is built from the report's protocol, here 2024.000101 for
                // report 101.
                Assert.Equal("Laudo_2024.000101.pdf", anexo.Name);
                var conteudo = new MemoryStream();
                anexo.ContentStream.CopyTo(conteudo);
                // The attachment must hold exactly the bytes the service returns for this request.
                Assert.Equal(Aplicacao.conexaoPeritoWcf.buscaPdfLaudoPorRequisicao(101), conteudo.ToArray());
                Assert.Equal("Cópia de Laudo \u2014 Protocolo 2024.000101", email.Subject);
                // The sender's name is HTML-encoded in the body, so "<", ">" and "&" reach the
                // email as entities.
                Assert.Contains("enviado por Ana &lt;Souza&gt; &amp; Cia.", email.Body);
            }
        }

        [Fact]
        public void DiagnosticoRelataCadaEtapaNoLog()
        {
            loga("carla", "carla123");
            var arquivo = new FileInfo(Path.Combine(pastaTemp, "Laudo 103.pdf"));
            var assinador = new AssinadorLaudo(new FrmPrincipal());
            assinador.baixaLaudo(103, arquivo);
            // With null the certificate selection is cancelled, so only the diagnostic steps
            // before signing are expected to run.
            using (new Respondedor(null, mensagens))
                assinador.getListaCertificadosDiagnostico(103, arquivo, false);

            Assert.Contains("Diagnostico de Assinatura - REQ_ID 103", mensagens);
            // The text of every log file in the folder is joined, so the check does not depend on
            // which file holds each line.
            string log = string.Concat(Directory.GetFiles(Locais.montaPathLogs()).Select(File.ReadAllText));
            foreach (string etapa in new[] { "buscaPorAssinaturaFuncionario", "buscaPorListaReq_id", "verificaCarimboLaudo", "buscaTodasAssinaturasLaudo", "visualizaLaudoAssinado", "buscaPdfPorReq_id", "LaudoAssinadoPerito" })
                Assert.Contains("[ETAPA] " + etapa, log);
            Assert.Contains("[DIAGNOSTICO] Fim", log);
            // The diagnostic run leaves the report pending.
            Assert.Contains(laudosPendentes(), l => l.REQ_ID == 103);
        }
    }
}
