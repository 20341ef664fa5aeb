/*
 * Signs an expert report PDF with a certificate the user picks from the current user's Windows
 * certificate store. Before signing, it checks that the certificate has not expired, that its
 * private key can be reached, and that its subject name matches the signature name the service
 * returns for the logged-in user. The main flow reads the original PDF into memory and writes a
 * signed copy into the temp folder under %APPDATA%\Conexao Perito. It can stamp the pages with the
 * signers' names, signs the copy with a detached CAdES signature, passes the file to a new main
 * form for upload or viewing, and then deletes the temporary files. A diagnostic method runs the
 * same read-only service calls and reports each result, and an older variant keeps the earlier
 * flow without step logging. Every logged message goes into its own timestamped file, and old .log
 * files are trimmed before each write.
 */
using ConexaoPerito.ConexaoPeritoServico;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace ConexaoPerito.Codigo.AssinaturaDigital
{
    /// <summary>
    /// Holds the form given at construction and offers report download, signing, diagnostics, page
    /// stamping, temp cleanup and logging; every service call uses the global Aplicacao.usuario
    /// credentials or login.
    /// </summary>
    public class AssinadorLaudo
    {
        /// <summary>
        /// Set once by the constructor and not replaced afterwards.
        /// </summary>
        private Form _formulario;
        /// <summary>
        /// A compile-time constant, so any assembly that reads it gets the value copied in at its
        /// own compile time.
        /// </summary>
        public const bool DevDiagnosticoAtivo = false;
        public AssinadorLaudo(Form formulario)
        {
            _formulario = formulario;
        }

        /// <summary>
        /// Fetches the report for REQ_ID, writes its content bytes to pathPdf, and only then
        /// returns the peritos array from the same response, so the file is on disk when the caller
        /// gets the names.
        /// </summary>
        public string[] baixaLaudo(int REQ_ID, FileInfo pathPdf)
        {
            LaudoAssinarModel laudoRet = Aplicacao.conexaoPeritoWcf.buscaLaudoAssintar(REQ_ID, Aplicacao.usuario.login, Aplicacao.usuario.senha);
            ArquivoExtencoes.salvaEmDisco(laudoRet.conteudo, pathPdf.FullName);
            return laudoRet.peritos;
        }

        /// <summary>
        /// Returns the chosen certificate only after the signed file was uploaded or viewed and the
        /// signed PDF was fetched back; every other path shows a message box, most also log a line,
        /// and null is returned. _pathOriginal is the unsigned PDF, and LPE_RELATOR picks between
        /// upload (enviaLaudoAssinado) and viewing (visualizaLaudoAssinado).
        /// </summary>
        public X509Certificate2 getListaCertificados(int REQ_ID, FileInfo _pathOriginal, bool LPE_RELATOR)
        {
            X509Store store = null;
            X509Certificate2 chosencert = null;
            PdfReader reader = null;
            FileStream saida = null;
            // Becomes true only when the form call succeeds and the signed PDF has been fetched
            // and shown; it ends the signing loop and decides whether the certificate or null is
            // returned.
            bool envioVisualizacaoConcluido = false;
            // Updated at the start of each phase so the outer catches can log which phase failed,
            // for example "carimbo_peritos" when a service call in the stamping block throws.
            var etapaAtual = "inicializacao";

            try
            {
                etapaAtual = "selecao_certificado";
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly keeps the store from being created when it is missing; any
                // failure to open it reaches the outer catches with phase "selecao_certificado".
                store.Open(OpenFlags.OpenExistingOnly);

                X509Certificate2Collection certificadosInstalados = store.Certificates;
                if (certificadosInstalados == null || certificadosInstalados.Count == 0)
                {
                    MessageBox.Show("Nenhum certificado encontrado.", "Atenção");
                    return null;
                }

                // Single-selection dialog over every installed certificate; cancelling returns an
                // empty collection, which the next check turns into an early null.
                X509Certificate2Collection certificadosSelecionados = X509Certificate2UI.SelectFromCollection(
                    certificadosInstalados,
                    "Seleção de Certificado",
                    "Escolha o certificado digital para assinar o laudo:",
                    X509SelectionFlag.SingleSelection);

                if (certificadosSelecionados.Count == 0)
                {
                    MessageBox.Show("Nenhum certificado selecionado.", "Operação cancelada");
                    return null;
                }

                chosencert = certificadosSelecionados[0];

                // Compares against the full NotAfter timestamp, so a certificate that expires at
                // 10:00 today is still accepted at 09:59 and rejected at 10:01.
                if (DateTime.Now > chosencert.NotAfter)
                {
                    MessageBox.Show("A validade do certificado expirou.", "Certificado inválido");
                    return null;
                }

                // HasPrivateKey only reports that a key is associated; whether the key can
                // actually be opened is probed in the block below.
                if (!chosencert.HasPrivateKey)
                {
                    LogErroEtapa(REQ_ID, "preflight_chave", "Certificado sem chave privada associada.", null);
                    MessageBox.Show("O certificado selecionado não possui chave privada e não pode assinar documentos.", "Erro de Certificado");
                    return null;
                }

                try
                {
                    etapaAtual = "preflight_chave";
                    var temChave = false;

                    // The key is probed in three ways in turn (RSA, then ECDsa, then the
                    // PrivateKey property), and any non-null result counts; an exception from the
                    // first two goes to the catch below, which points the user to token, PIN and
                    // driver.
                    var rsa = chosencert.GetRSAPrivateKey();
                    if (rsa != null)
                    {
                        temChave = true;
                    }

                    if (!temChave)
                    {
                        var ecdsa = chosencert.GetECDsaPrivateKey();
                        if (ecdsa != null)
                        {
                            temChave = true;
                        }
                    }

                    if (!temChave)
                    {
                        // This inner catch swallows failures of the PrivateKey property, so a
                        // throw here counts as "no key" and is reported by the check that follows.
                        try
                        {
                            // Alguns provedores/stack implementam outros algoritmos e este acesso valida a chave privada.
                            if (chosencert.PrivateKey != null)
                            {
                                temChave = true;
                            }
                        }
                        catch
                        {
                            // Mantém tentativa nas próximas etapas e reporta falha se não houver chave ao final.
                        }
                    }

                    if (!temChave)
                    {
                        LogErroEtapa(REQ_ID, etapaAtual, "Falha ao obter chave privada do certificado.", null);
                        MessageBox.Show("Falha ao acessar a chave privada do certificado.", "Erro de Certificado");
                        return null;
                    }
                }
                catch (Exception exChave)
                {
                    LogErroEtapa(REQ_ID, etapaAtual, "Erro ao acessar a chave privada do certificado.", exChave);
                    MessageBox.Show("Não foi possível acessar a chave privada do certificado digital. Verifique o token, PIN e driver do dispositivo.", "Erro Criptográfico");
                    return null;
                }

                etapaAtual = "validacao_titular";
                // An empty or whitespace name stops the flow here, before any service call is
                // made.
                string nomeTitularCertificado = ExtrairNomeTitular(chosencert);
                if (string.IsNullOrWhiteSpace(nomeTitularCertificado))
                {
                    LogErroEtapa(REQ_ID, etapaAtual, "Nao foi possivel extrair o CN do certificado selecionado.", null);
                    MessageBox.Show("Nao foi possivel identificar o titular do certificado digital.", "Erro de Certificado");
                    return null;
                }

                ConexaoPeritoClient cliente = new ConexaoPeritoClient();
                string nomeperito = cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);
                // Both sides are trimmed and compared with the current culture, ignoring case, so
                // "Nome Perito " and "NOME PERITO" match; a null name from the service never
                // equals the non-empty certificate name, so it is rejected.
                if (!string.Equals(nomeTitularCertificado?.Trim(), nomeperito?.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    LogErroEtapa(REQ_ID, etapaAtual, "Titular do certificado diverge do perito autenticado.", null);
                    MessageBox.Show("Token selecionado não corresponde ao perito logado", "Verifique seu Token ou faça o login com sua conta");
                    return null;
                }

                // The chain is converted to BouncyCastle certificates because the iText signing
                // call takes that type; ChainElements lists the certificates in build order,
                // starting with the signing certificate, and all of them are embedded in the
                // signature.
                var lstchain = new List<Org.BouncyCastle.X509.X509Certificate>();
                X509Chain chain = new X509Chain();
                chain.Build(chosencert);

                foreach (X509ChainElement chainElement in chain.ChainElements)
                {
                    lstchain.Add(DotNetUtilities.FromX509Certificate(chainElement.Certificate));
                }

                byte[] pdf = null;
                // The whole original is copied into a byte array, so the PdfReader works from
                // memory and does not keep the original file open.
                using (FileStream fs = new FileStream(_pathOriginal.ToString(), FileMode.Open, FileAccess.Read))
                {
                    pdf = new byte[fs.Length];
                    fs.Read(pdf, 0, Convert.ToInt32(fs.Length));
                }

                reader = new PdfReader(pdf);
                // The output file name starts with a space, for example " Laudo Assinado 123.pdf"
                // in the temp subfolder; excluiPdF matches this exact prefix. FileStream does not
                // create folders, so a missing temp folder ends in the generic catch.
                var pathArquivo = Path.Combine(Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito") + @"\temp", " Laudo Assinado " + REQ_ID.ToString() + ".pdf");


                saida = new FileStream(pathArquivo, FileMode.Create, FileAccess.Write, FileShare.None);
                // A '\0' version keeps the PDF version unchanged, a null temp file keeps the work
                // in memory, and append mode true writes an incremental update, so earlier
                // revisions and signatures from other experts stay valid.
                PdfStamper stamper = PdfStamper.CreateSignature(reader, saida, '\0', null, true);


                etapaAtual = "carimbo_peritos";
                // The number of experts on the request picks the stamp: 2 or more gets a joint
                // stamp once per report here, exactly 1 gets a single-expert stamp inside the
                // signing block, and 0 gets no stamp.
                int qtdperitos = cliente.buscaPorListaReq_id(REQ_ID);
                if (qtdperitos >= 2)
                {
                    // The joint stamp is drawn only when the service answers exactly false; null
                    // or true skips it. registraCarimboLaudo then records the stamp so later
                    // signers of the same report skip this block.
                    bool? carimboLaudo = cliente.verificaCarimboLaudo(REQ_ID);
                    if (carimboLaudo.HasValue == true && carimboLaudo.Value == false)
                    {
                        // The current user's signature name is prepended separately below.
                        // This list holds the other names and is joined with ", ", for example "A,
                        // B" giving "...PERITOS: X, A, B".
                        string[] assinaturas = cliente.buscaTodasAssinaturasLaudo(REQ_ID, Aplicacao.usuario.login);
                        List<string> listaString = new List<string>();
                        for (int i = 0; i < assinaturas.Length; i++)
                        {
                            listaString.Add(assinaturas[i]);
                        }
                        var result = new StringBuilder();
                        foreach (var str in listaString)
                        {
                            result.Append(str).Append(",");
                        }
                        result.Remove(result.Length - 1, 1).ToString();

                        // For example, assinaturas {"A", "B"} becomes "A, B". A null array would
                        // already have thrown in the copy loop above and ended in the generic
                        // catch.
                        var peritos = string.Join(", ", listaString.ToArray());

                        var culture = new CultureInfo("pt-BR");
                        // Day-first 24-hour format with seconds, taken from the local clock.
                        var data = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", culture);


                        // The current user's name is fetched again and placed first, followed by
                        // the other signers.
                        var peritoCarimbo = "ASSINADO ELETRONICAMENTE PELOS PERITOS: " + cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login) + ", " + peritos;
                        var textocarimbo = "EM " + data + "(HORA LOCAL) -  (Lei 11.419/2006)";
                        int paginas = reader.NumberOfPages;

                        // The stamp is drawn in memory on the stamper's pages; it is written out
                        // together with the signature by SignDetached further down.
                        if (addCarimboUmPerito(stamper, reader, peritoCarimbo, textocarimbo, paginas))
                        {
                            cliente.registraCarimboLaudo(REQ_ID);
                        }
                        else
                        {
                            MessageBox.Show("Erro ao carimbar Laudo com 1 perito", "Atenção");
                        }
                    }
                }

                etapaAtual = "assinatura_pdf";
                // Single selection leaves one certificate in this collection, so the body normally
                // runs once; signing uses chosencert, and a success breaks out.
                foreach (X509Certificate2 item in certificadosSelecionados)
                {
                    try
                    {
                        // Wraps chosencert with "SHA-256" as the digest name for iText's
                        // external-signature call; the wrapper is disposed when this block ends.
                        using (CertificateExternalSignature externalSignature = new CertificateExternalSignature(chosencert, "SHA-256"))
                        {
                            PdfSignatureAppearance appearance = stamper.SignatureAppearance;

                            // The single-expert stamp is drawn before SignDetached, so it becomes
                            // part of the signed content; a stamping failure only shows a message,
                            // and signing still goes on.
                            if (qtdperitos == 1)
                            {
                                var culture = new CultureInfo("pt-BR");
                                var data = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", culture);
                                var perito = cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);

                                var peritoCarimbo = "ASSINADO ELETRONICAMENTE PELO PERITO: " + perito;
                                var textocarimbo = "EM " + data + " (HORA LOCAL) -  (Lei 11.419/2006)";
                                int paginas = reader.NumberOfPages;

                                if (!addCarimboUmPerito(stamper, reader, peritoCarimbo, textocarimbo, paginas))
                                {
                                    MessageBox.Show("Erro ao carimbar Laudo com 1 perito", "Atenção");
                                }
                            }

                            // DESCRIPTION mode renders the signature appearance as its text
                            // description only, with no graphic.
                            appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.DESCRIPTION;

                            try
                            {

                                // The CRL list, OCSP client and timestamp client are null, and an
                                // estimated size of 0 leaves the reserved signature space to
                                // iText's default; the call finishes the stamper and writes the
                                // signed PDF to saida.
                                MakeSignature.SignDetached(appearance, externalSignature, lstchain, null, null, null, 0, CryptoStandard.CADES);


                                // The reader and the output stream are closed right away because
                                // the stream was opened with FileShare.None, and the form calls
                                // below have to read the finished file.
                                if (reader != null)
                                    reader.Close();

                                if (saida != null)
                                    saida.Close();

                                FileInfo relatório = new FileInfo(pathArquivo);
                                // A fresh main form instance is created only to reach its upload
                                // and view methods.
                                FrmPrincipal frm = new FrmPrincipal();

                                // A true result from the form is followed by fetching the stored
                                // PDF back by REQ_ID and opening it in the viewer; a false result
                                // leaves the flag unset.
                                if (LPE_RELATOR == true)
                                {
                                    if (frm.enviaLaudoAssinado(relatório, REQ_ID))
                                    {
                                        byte[] pdfAssinado = cliente.buscaPdfPorReq_id(REQ_ID);
                                        ArquivoExtencoes.visualizadorPdfPorByte(pdfAssinado);
                                        envioVisualizacaoConcluido = true;
                                    }
                                }
                                else
                                {
                                    if (frm.visualizaLaudoAssinado(relatório, REQ_ID, LPE_RELATOR))
                                    {
                                        byte[] pdfAssinado = cliente.buscaPdfPorReq_id(REQ_ID);
                                        ArquivoExtencoes.visualizadorPdfPorByte(pdfAssinado);
                                        envioVisualizacaoConcluido = true;
                                    }
                                }

                                // Runs whether or not the upload or view succeeded, so the
                                // temporary signed file is removed either way; files that are
                                // still locked are skipped.
                                excluiPdF();

                                if (envioVisualizacaoConcluido)
                                {
                                    break;
                                }

                            }
                            catch (CryptographicException exCertificado)
                            {
                                // The handles are closed before excluiPdF, so the partly written
                                // output is not locked and can be deleted.
                                if (reader != null)
                                    reader.Close();

                                if (saida != null)
                                    saida.Close();

                                excluiPdF();
                                LogErroEtapa(REQ_ID, "assinatura_pdf", "Erro criptografico durante SignDetached.", exCertificado);
                                MessageBox.Show("Erro ao assinar Laudo, Por favor tente novamente. \n" + exCertificado.Message, "Atenção");
                            }

                        }
                    }
                    catch (CryptographicException exCert)
                    {
                        // Catches cryptographic failures raised outside the SignDetached try, such
                        // as creating the external signature or drawing the single-expert stamp,
                        // and cleans up the same way.
                        if (reader != null)
                            reader.Close();

                        if (saida != null)
                            saida.Close();

                        excluiPdF();

                        LogErroEtapa(REQ_ID, "assinatura_pdf", "Falha ao inicializar assinatura com o certificado selecionado.", exCert);
                        MessageBox.Show("Token não esta conectado no computador ou não é o mesmo selecionado", "Verifique seu Token");
                    }
                }

                // Reached when the loop ended without a success; the finally block below still
                // closes the store, the reader and the output.
                if (!envioVisualizacaoConcluido)
                {
                    LogErroEtapa(REQ_ID, "assinatura_pdf", "Fluxo de assinatura encerrado sem conclusao de envio/visualizacao.", null);
                    return null;
                }
            }
            catch (CryptographicException crypEx)
            {
                // Cryptographic errors raised outside the signing loop, such as opening the store
                // or building the chain, are logged with the current phase.
                LogErroEtapa(REQ_ID, etapaAtual, "Erro criptografico ao processar o certificado.", crypEx);
                MessageBox.Show("Erro ao acessar o certificado digital. Verifique o token, PIN e driver.\n" + crypEx.Message, "Erro Criptográfico");
                return null;
            }
            catch (Exception ex)
            {
                // Every other failure lands here, including I/O on the temp folder, PDF parsing
                // and service calls, tagged with whichever phase was last set.
                LogErroEtapa(REQ_ID, etapaAtual, "Erro inesperado durante a assinatura do laudo.", ex);
                MessageBox.Show("Ocorreu um erro ao assinar o documento.\n" + ex.Message, "Erro");
                return null;
            }
            finally
            {
                // The store, the reader and the output file are closed on every path, including the
                // early returns inside the try and the errors the catches report.
                store?.Close();
                reader?.Close();
                saida?.Close();
            }

            if (!envioVisualizacaoConcluido)
            {
                return null;
            }

            // Returned only after a successful upload or view; callers get null on every other
            // path.
            return chosencert;

        }

        /// <summary>
        /// Runs the same service calls as the signing flow, each in its own try, so one failure is
        /// logged and the next step still runs. The whole report is logged and shown at the end. No
        /// certificate is selected and nothing is signed. The steps that change data on the service
        /// (registraCarimboLaudo, enviaLaudoAssinado or visualizaLaudoAssinado, and
        /// LaudoAssinadoPerito) are skipped.
        /// </summary>
        public void getListaCertificadosDiagnostico(int REQ_ID, FileInfo _pathOriginal, bool LPE_RELATOR)
        {
            // Each step appends "[ETAPA] name..." and then either "  OK -> value" or "  ERRO ->
            // Type: message", and the failure is also logged on its own through LogErroEtapa.
            string etapaAtual = "inicializacao";
            StringBuilder diagnostico = new StringBuilder();
            diagnostico.AppendLine($"[DIAGNOSTICO] Inicio - REQ_ID={REQ_ID} | Usuario={Aplicacao.usuario.login} | {DateTime.Now:yyyy-MM-dd HH:mm:ss}");

            try
            {
                // The client is created inside the outer try, so a failure here skips every step
                // and adds only the "Erro geral" line.
                var cliente = new ConexaoPeritoClient();

                etapaAtual = "buscaPorAssinaturaFuncionario";
                diagnostico.AppendLine($"[ETAPA] {etapaAtual}...");
                try
                {
                    string nomeperito = cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);
                    diagnostico.AppendLine($"  OK -> assinatura: {nomeperito ?? "(nulo)"}");
                }
                catch (Exception exEtapa)
                {
                    diagnostico.AppendLine($"  ERRO -> {exEtapa.GetType().Name}: {exEtapa.Message}");
                    LogErroEtapa(REQ_ID, etapaAtual, "Falha na chamada WCF.", exEtapa);
                }

                etapaAtual = "buscaPorListaReq_id";
                diagnostico.AppendLine($"[ETAPA] {etapaAtual}...");
                // Stays 0 when the call fails, which skips the stamp-check branch just as a
                // request with no experts would.
                int qtdperitos = 0;
                try
                {
                    qtdperitos = cliente.buscaPorListaReq_id(REQ_ID);
                    diagnostico.AppendLine($"  OK -> qtdPeritos: {qtdperitos}");
                }
                catch (Exception exEtapa)
                {
                    diagnostico.AppendLine($"  ERRO -> {exEtapa.GetType().Name}: {exEtapa.Message}");
                    LogErroEtapa(REQ_ID, etapaAtual, "Falha na chamada WCF.", exEtapa);
                }

                // Mirrors the main flow: the stamp check runs only for two or more experts.
                if (qtdperitos >= 2)
                {
                    etapaAtual = "verificaCarimboLaudo";
                    diagnostico.AppendLine($"[ETAPA] {etapaAtual}...");
                    try
                    {
                        bool? carimboLaudo = cliente.verificaCarimboLaudo(REQ_ID);
                        diagnostico.AppendLine($"  OK -> carimbado: {carimboLaudo}");

                        // As in signing, the list of other signatures is fetched only when the
                        // service answers exactly false.
                        if (carimboLaudo.HasValue == true && carimboLaudo.Value == false)
                        {
                            etapaAtual = "buscaTodasAssinaturasLaudo";
                            diagnostico.AppendLine($"[ETAPA] {etapaAtual}...");
                            try
                            {
                                string[] assinaturas = cliente.buscaTodasAssinaturasLaudo(REQ_ID, Aplicacao.usuario.login);
                                // A null array is printed as an empty list instead of throwing.
                                diagnostico.AppendLine($"  OK -> assinaturas: {string.Join(", ", assinaturas ?? new string[0])}");
                            }
                            catch (Exception exEtapa)
                            {
                                diagnostico.AppendLine($"  ERRO -> {exEtapa.GetType().Name}: {exEtapa.Message}");
                                LogErroEtapa(REQ_ID, etapaAtual, "Falha na chamada WCF.", exEtapa);
                            }

                            // Recorded as skipped, because registraCarimboLaudo would mark the
                            // report as stamped on the service.
                            etapaAtual = "registraCarimboLaudo";
                            diagnostico.AppendLine($"[ETAPA] {etapaAtual} -> SKIP (nao altera dados em modo diagnostico)");
                        }
                    }
                    catch (Exception exEtapa)
                    {
                        diagnostico.AppendLine($"  ERRO -> {exEtapa.GetType().Name}: {exEtapa.Message}");
                        LogErroEtapa(REQ_ID, etapaAtual, "Falha na chamada WCF.", exEtapa);
                    }
                }

                // The step name follows LPE_RELATOR, the same switch the signing flow uses between
                // upload and viewing.
                etapaAtual = LPE_RELATOR ? "enviaLaudoAssinado" : "visualizaLaudoAssinado";
                diagnostico.AppendLine($"[ETAPA] {etapaAtual}...");
                try
                {
                    var url = Aplicacao.urlConexaoPeritoHttp;
                    diagnostico.AppendLine($"  URL base: {url}");
                    // FileInfo.Length throws when the file does not exist, so a missing original
                    // shows up as an ERRO line for this step.
                    diagnostico.AppendLine($"  Arquivo: {_pathOriginal.FullName} ({_pathOriginal.Length} bytes)");
                    diagnostico.AppendLine($"  LPE_RELATOR: {LPE_RELATOR}");
                    diagnostico.AppendLine($"  SKIP (nao altera dados em modo diagnostico)");
                }
                catch (Exception exEtapa)
                {
                    diagnostico.AppendLine($"  ERRO -> {exEtapa.GetType().Name}: {exEtapa.Message}");
                    LogErroEtapa(REQ_ID, etapaAtual, $"Falha ao executar {etapaAtual}.", exEtapa);
                }

                etapaAtual = "buscaPdfPorReq_id";
                diagnostico.AppendLine($"[ETAPA] {etapaAtual}...");
                try
                {
                    // The reported size is the byte count of the PDF the service returns for
                    // REQ_ID, or "(nulo)".
                    byte[] pdfRetorno = cliente.buscaPdfPorReq_id(REQ_ID);
                    diagnostico.AppendLine($"  OK -> tamanho PDF: {(pdfRetorno != null ? pdfRetorno.Length.ToString() + " bytes" : "(nulo)")}");
                }
                catch (Exception exEtapa)
                {
                    diagnostico.AppendLine($"  ERRO -> {exEtapa.GetType().Name}: {exEtapa.Message}");
                    LogErroEtapa(REQ_ID, etapaAtual, "Falha na chamada WCF.", exEtapa);
                }

                // Both branches only record a skip line; the text explains why the relator case
                // differs.
                if (!LPE_RELATOR)
                {
                    etapaAtual = "LaudoAssinadoPerito";
                    diagnostico.AppendLine($"[ETAPA] {etapaAtual} -> SKIP (nao altera dados em modo diagnostico)");
                }
                else
                {
                    etapaAtual = "LaudoAssinadoPerito-Relator";
                    diagnostico.AppendLine($"[ETAPA] {etapaAtual} -> SKIP (relator assina via enviaLaudoAssinado/ProcessRequest no servidor)");
                }

                diagnostico.AppendLine($"[DIAGNOSTICO] Fim - todas as etapas executadas.");
            }
            catch (Exception ex)
            {
                diagnostico.AppendLine($"[DIAGNOSTICO] Erro geral na etapa '{etapaAtual}': {ex.GetType().Name}: {ex.Message}");
                LogErroEtapa(REQ_ID, etapaAtual, "Erro geral no diagnostico.", ex);
            }

            // The whole report goes into a single log entry and then into one message box,
            // whatever the steps returned.
            string resultado = diagnostico.ToString();
            LogErro(resultado);
            MessageBox.Show(resultado, "Diagnostico de Assinatura - REQ_ID " + REQ_ID.ToString());
        }

        /// <summary>
        /// The Obsolete attribute makes the compiler warn at every call site. Unlike
        /// getListaCertificados, this method has no catch, logs nothing and never returns null: it
        /// returns the selected certificate even when the expiry or name checks fail, so callers
        /// cannot detect failure from the return value.
        /// </summary>
        [Obsolete("Metodo legado mantido temporariamente para compatibilidade. Utilize getListaCertificados.")]
        public X509Certificate2 getListaCertificadosOld(int REQ_ID, FileInfo _pathOriginal, bool LPE_RELATOR)
        {
            // Starts as an empty certificate object; it is replaced by the selected certificate,
            // or cleared with Reset when the store is empty.
            var resultado = new X509Certificate2();
            X509Store store = null;
            PdfReader reader = null;
            FileStream saida = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);

                X509Certificate2Collection coll = store.Certificates;
                X509Certificate2Collection cLista =
                 coll.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                X509Certificate2Collection cLista2 =
                 coll.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);


                // The dialog lists every certificate in the store and is shown before the store is
                // checked for being empty.
                X509Certificate2Collection collection =
            X509Certificate2UI.SelectFromCollection(store.Certificates, "Por Favor, Escolha um certificado:", "Você precisa selecionar o certificado para assinar seu Laudo", X509SelectionFlag.SingleSelection);

                // When the store is empty, the result is cleared and returned, and a line goes to
                // the console, not to a message box.
                if (coll.Count == 0)
                {
                    store.Close();
                    resultado.Reset();
                    Console.Out.WriteLine("Nenhum certificado esta instalado", "Atenção");
                    return resultado;
                }
                else
                {
                    if (collection.Count > 0)
                    {
                        resultado = collection[0];
                        // Uses the date part of NotAfter, so a certificate expiring at 10:00 on
                        // some day is rejected from midnight at the start of that day, which is
                        // stricter than the full-timestamp check in getListaCertificados.
                        DateTime validadeCertificado = resultado.NotAfter.Date;
                        if (DateTime.Now <= validadeCertificado)
                        {
                            string nomeTitularCertificado = ExtrairNomeTitular(resultado);
                            if (string.IsNullOrWhiteSpace(nomeTitularCertificado))
                            {
                                MessageBox.Show("Nao foi possivel identificar o titular do certificado digital.", "Erro de Certificado");
                                // A missing holder name still returns the selected certificate,
                                // not an empty one.
                                return resultado;
                            }

                            ConexaoPeritoClient cliente = new ConexaoPeritoClient();
                            string nomeperito = cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);
                            // Same trimmed, case-insensitive comparison as the main flow; a
                            // mismatch falls to the message at the end of this branch.
                            if (string.Equals(nomeTitularCertificado?.Trim(), nomeperito?.Trim(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                var lstchain = new List<Org.BouncyCastle.X509.X509Certificate>();
                                X509Chain chain = new X509Chain();
                                chain.Build(resultado);

                                foreach (X509ChainElement chainElement in chain.ChainElements)
                                {
                                    lstchain.Add(DotNetUtilities.FromX509Certificate(chainElement.Certificate));
                                }

                                byte[] pdf = null;
                                using (FileStream fs = new FileStream(_pathOriginal.ToString(), FileMode.Open, FileAccess.Read))
                                {
                                    pdf = new byte[fs.Length];
                                    fs.Read(pdf, 0, Convert.ToInt32(fs.Length));
                                }

                                reader = new PdfReader(pdf);
                                var pathArquivo = Path.Combine(Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito") + @"\temp", " Laudo Assinado " + REQ_ID.ToString() + ".pdf");


                                saida = new FileStream(pathArquivo, FileMode.Create, FileAccess.Write, FileShare.None);
                                PdfStamper stamper = PdfStamper.CreateSignature(reader, saida, '\0', null, true);

                                // Same expert-count rule as the main flow: 2 or more gets the
                                // joint stamp here once, 1 gets the single stamp inside the loop.
                                int qtdperitos = cliente.buscaPorListaReq_id(REQ_ID);
                                if (qtdperitos >= 2)
                                {
                                    bool? carimboLaudo = cliente.verificaCarimboLaudo(REQ_ID);
                                    if (carimboLaudo.HasValue == true && carimboLaudo.Value == false)
                                    {
                                        string[] assinaturas = cliente.buscaTodasAssinaturasLaudo(REQ_ID, Aplicacao.usuario.login);
                                        List<string> listaString = new List<string>();
                                        for (int i = 0; i < assinaturas.Length; i++)
                                        {
                                            listaString.Add(assinaturas[i]);
                                        }
                                        var result = new StringBuilder();
                                        foreach (var str in listaString)
                                        {
                                            result.Append(str).Append(",");
                                        }
                                        result.Remove(result.Length - 1, 1).ToString();

                                        var peritos = string.Join(", ", listaString.ToArray());

                                        var culture = new CultureInfo("pt-BR");
                                        var data = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", culture);


                                        var peritoCarimbo = "ASSINADO ELETRONICAMENTE PELOS PERITOS: " + cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login) + ", " + peritos;
                                        var textocarimbo = "EM " + data + "(HORA LOCAL) -  (Lei 11.419/2006)";
                                        int paginas = reader.NumberOfPages;

                                        if (addCarimboUmPerito(stamper, reader, peritoCarimbo, textocarimbo, paginas))
                                        {
                                            cliente.registraCarimboLaudo(REQ_ID);
                                        }
                                        else
                                        {
                                            MessageBox.Show("Erro ao carimbar Laudo com 1 perito", "Atenção");
                                        }
                                    }
                                }


                                // Same signing body as the main flow, but with no success flag and
                                // no break; errors are shown and not logged.
                                foreach (X509Certificate2 item in collection)
                                {
                                    try
                                    {
                                        using (CertificateExternalSignature externalSignature = new CertificateExternalSignature(resultado, "SHA-256"))
                                        {
                                            PdfSignatureAppearance appearance = stamper.SignatureAppearance;

                                            if (qtdperitos == 1)
                                            {
                                                var culture = new CultureInfo("pt-BR");
                                                var data = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", culture);
                                                var perito = cliente.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);

                                                var peritoCarimbo = "ASSINADO ELETRONICAMENTE PELO PERITO: " + perito;
                                                var textocarimbo = "EM " + data + " (HORA LOCAL) -  (Lei 11.419/2006)";
                                                int paginas = reader.NumberOfPages;

                                                if (!addCarimboUmPerito(stamper, reader, peritoCarimbo, textocarimbo, paginas))
                                                {
                                                    MessageBox.Show("Erro ao carimbar Laudo com 1 perito", "Atenção");
                                                }
                                            }

                                            appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.DESCRIPTION;

                                            try
                                            {

                                                MakeSignature.SignDetached(appearance, externalSignature, lstchain, null, null, null, 0, CryptoStandard.CADES);


                                                if (reader != null)
                                                    reader.Close();

                                                if (saida != null)
                                                    saida.Close();

                                                FileInfo relatório = new FileInfo(pathArquivo);
                                                FrmPrincipal frm = new FrmPrincipal();

                                                if (LPE_RELATOR == true)
                                                {
                                                    if (frm.enviaLaudoAssinado(relatório, REQ_ID))
                                                    {
                                                        byte[] pdfAssinado = cliente.buscaPdfPorReq_id(REQ_ID);
                                                        ArquivoExtencoes.visualizadorPdfPorByte(pdfAssinado);
                                                    }
                                                }
                                                else
                                                {
                                                    if (frm.visualizaLaudoAssinado(relatório, REQ_ID, LPE_RELATOR))
                                                    {
                                                        byte[] pdfAssinado = cliente.buscaPdfPorReq_id(REQ_ID);
                                                        ArquivoExtencoes.visualizadorPdfPorByte(pdfAssinado);
                                                    }
                                                }

                                                // Temp cleanup runs after either form call, whatever
                                                // its result.
                                                excluiPdF();
                                            }
                                            catch (CryptographicException exCertificado)
                                            {
                                                if (reader != null)
                                                    reader.Close();

                                                if (saida != null)
                                                    saida.Close();

                                                excluiPdF();

                                                MessageBox.Show("Erro ao assinar Laudo, Por favor tente novamente. \n" + exCertificado.Message, "Atenção");
                                            }

                                        }
                                    }
                                    catch (CryptographicException)
                                    {
                                        if (reader != null)
                                            reader.Close();

                                        if (saida != null)
                                            saida.Close();

                                        excluiPdF();

                                        MessageBox.Show("Token não esta conectado no computador ou não é o mesmo selecionado", "Verifique seu Token");
                                    }
                                }
                            }
                            else
                            {
                                // Shown when the certificate holder does not match the logged-in
                                // expert's signature name; the selected certificate is still
                                // returned.
                                MessageBox.Show("Token selecionado não corresponde ao perito logado", "Verifique seu Token ou faça o login com sua conta");
                            }
                        }
                        else
                        {
                            // Shown for an expired certificate; the selected certificate is still
                            // returned.
                            MessageBox.Show("A validade do Token selecionado expirou, procure o setor de informatica do talsalia para mais informações", "Problema com validade do Token");
                        }
                    }
                }
            }
            finally
            {
                // Cleanup runs even when an exception propagates out to the caller, since this
                // method does not catch.
                if (store != null)
                {
                    store.Close();
                }
                reader?.Close();
                saida?.Close();
            }
            // The selected certificate, or the cleared one when the store was empty.
            return resultado;
        }

        /// <summary>
        /// Each call writes one entry to a file named by the current second, so two calls in the
        /// same second append to the same file. Any exception, including one from a deletion, is
        /// swallowed and that message is lost; logging never throws to its callers.
        /// </summary>
        public void LogErro(string mensagem, Exception ex = null)
        {

            string logPath = Locais.montaPathLogs();
            int maxLogs = 5; // Número máximo de arquivos de log permitidos

            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                // Lista arquivos .log ordenados do mais recente para o mais antigo
                var arquivos = new DirectoryInfo(logPath)
                    .GetFiles("*.log")
                    .OrderByDescending(f => f.CreationTime)
                    .ToList();

                // For example, with 7 existing logs, Skip(4) deletes the 3 oldest, and the new
                // file brings the count back to 5.
                if (arquivos.Count >= maxLogs)
                {
                    // Remove os mais antigos até ficar com (maxLogs - 1)
                    foreach (var antigo in arquivos.Skip(maxLogs - 1)) // Começa do índice maxLogs-1 para manter
                    {
                        antigo.Delete();
                    }
                }

                // The name follows the pattern Log_yyyyMMdd_HHmmss.log in local time.
                string caminho = Path.Combine(logPath, $"Log_{DateTime.Now:yyyyMMdd_HHmmss}.log");
                // Each entry is a bracketed timestamp line, the message, the full exception text
                // when one is given, and an 80-dash separator.
                string conteudo = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}]\n{mensagem}\n" +
                                 (ex != null ? $"Exceção: {ex}\n" : "") +
                                 new string('-', 80) + "\n";

                File.AppendAllText(caminho, conteudo);
            }
            catch (Exception)
            {
                // Evita loop de erro em caso de falha no log
            }
        }

        /// <summary>
        /// Builds a single line such as "REQ_ID=42 | Etapa=preflight_chave | TipoExcecao=N/A |
        /// message" and passes the exception on, so LogErro appends its full text.
        /// </summary>
        private void LogErroEtapa(int reqId, string etapa, string mensagem, Exception ex = null)
        {
            string tipoExcecao = ex == null ? "N/A" : ex.GetType().Name;
            string logMensagem = $"REQ_ID={reqId} | Etapa={etapa} | TipoExcecao={tipoExcecao} | {mensagem}";
            LogErro(logMensagem, ex);
        }

        /// <summary>
        /// Three attempts in order: the framework's simple name, then the text after the first
        /// "CN=", then the first comma-separated segment. It returns an empty string for a null
        /// certificate or an empty subject.
        /// </summary>
        private string ExtrairNomeTitular(X509Certificate2 certificado)
        {
            if (certificado == null)
            {
                return string.Empty;
            }

            try
            {
                // SimpleName with false reads the subject, not the issuer; any exception falls
                // through to parsing the subject by hand.
                var nomeSimples = certificado.GetNameInfo(X509NameType.SimpleName, false);
                if (!string.IsNullOrWhiteSpace(nomeSimples))
                {
                    return nomeSimples.Trim();
                }
            }
            catch
            {
                // Fallback para parser manual do subject.
            }

            var subject = certificado.SubjectName?.Name ?? certificado.Subject ?? string.Empty;
            if (string.IsNullOrWhiteSpace(subject))
            {
                return string.Empty;
            }

            // Case-insensitive search; for "OU=C, CN=A B, O=D" the value runs from after "CN=" up
            // to the next comma, giving "A B".
            int indexCn = subject.IndexOf("CN=", StringComparison.OrdinalIgnoreCase);
            if (indexCn >= 0)
            {
                int indexInicio = indexCn + 3;
                int indexFim = subject.IndexOf(',', indexInicio);
                if (indexFim < 0)
                {
                    indexFim = subject.Length;
                }

                return subject.Substring(indexInicio, indexFim - indexInicio).Trim();
            }

            // Fallback final: alguns certificados podem vir sem "CN=" explicito em subject bruto.
            // Nesse caso, assume-se o primeiro segmento separado por virgula.
            int indexVirgula = subject.IndexOf(',');
            // A subject that starts with a comma has indexVirgula 0, so the whole trimmed subject
            // is returned.
            return (indexVirgula > 0 ? subject.Substring(0, indexVirgula) : subject).Trim();
        }

        /// <summary>
        /// Draws the two-line stamp over every page from 1 to pageCount as a one-cell table rotated
        /// 90 degrees, in 8-point grey Times-Roman with CP1252 encoding and no embedded font. It
        /// returns false on the first exception, and pages already drawn keep their stamp.
        /// </summary>
        public bool addCarimboUmPerito(PdfStamper pdfStamper, PdfReader reader, string peritoCarimbo, string textoCarimbo, int pageCount)
        {
            try
            {
                for (int i = 1; i <= pageCount; i++)
                {
                    // Rotation is included, so a 595x842 page with /Rotate 90 measures 842x595 and
                    // takes the landscape branch.
                    var rect = reader.GetPageSizeWithRotation(i);

                    if (rect.Width < rect.Height)
                    {
                        // Portrait area: width 400-50 = 350 and height 800-3 = 797, so the
                        // column's upper-right corner is x = 360, y = 797.
                        Rectangle area = new Rectangle(50, 3, 400, 800);

                        var fonteTimes = new Font(BaseFont.CreateFont("Times-Roman", BaseFont.CP1252, BaseFont.NOT_EMBEDDED), 8);
                        fonteTimes.SetColor(60, 60, 60);

                        // The over-content layer draws on top of the existing page content.
                        var contentByte = pdfStamper.GetOverContent(i);
                        contentByte.BeginText();
                        ColumnText column = new ColumnText(contentByte);

                        column.SetSimpleColumn(2408, 80, 10 + area.Width, area.Height, -10, Element.ALIGN_CENTER);

                        // First line names the signer or signers, second line carries the date
                        // text.
                        Paragraph p = new Paragraph(peritoCarimbo + "\n " + textoCarimbo, fonteTimes);

                        var tabela = new PdfPTable(1);
                        PdfPCell celula = new PdfPCell(p);
                        // The cell is as tall as an A4 page whatever the real page size, which
                        // leaves room for the rotated text to run along the page.
                        celula.FixedHeight = PageSize.A4.Height;

                        celula.Border = Rectangle.NO_BORDER;
                        celula.HorizontalAlignment = Element.ALIGN_CENTER;
                        celula.Rotation = 90;
                        tabela.AddCell(celula);

                        column.AddElement(tabela);

                        contentByte.EndText();
                        column.Go();
                    }
                    else
                    {
                        // Landscape area: width 660-50 = 610 and height 570-3 = 567, so the
                        // column's upper-right corner is x = 620, y = 567; the rest matches the
                        // portrait branch.
                        Rectangle area = new Rectangle(50, 3, 660, 570);

                        var fonteTimes = new Font(BaseFont.CreateFont("Times-Roman", BaseFont.CP1252, BaseFont.NOT_EMBEDDED), 8);
                        fonteTimes.SetColor(60, 60, 60);

                        var contentByte = pdfStamper.GetOverContent(i);
                        contentByte.BeginText();
                        ColumnText column = new ColumnText(contentByte);

                        column.SetSimpleColumn(2408, 80, 10 + area.Width, area.Height, -10, Element.ALIGN_CENTER);

                        Paragraph p = new Paragraph(peritoCarimbo + "\n " + textoCarimbo, fonteTimes);

                        var tabela = new PdfPTable(1);
                        PdfPCell celula = new PdfPCell(p);
                        celula.FixedHeight = PageSize.A4.Height;

                        celula.Border = Rectangle.NO_BORDER;
                        celula.HorizontalAlignment = Element.ALIGN_CENTER;
                        celula.Rotation = 90;
                        tabela.AddCell(celula);

                        column.AddElement(tabela);

                        contentByte.EndText();
                        column.Go();
                    }
                }
                // Reached only after every page has been drawn.
                return true;
            }
            catch
            {
                // Any failure on any page lands here, including font creation.
                return false;
            }
        }

        public void excluiPdF()
        {
            // excluir os arquivos
            string caminhoBase = Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito");
            // The signing flows write their signed output into this temp subfolder.
            string caminhoTemp = Path.Combine(caminhoBase, "temp");

            // Exclui todos os arquivos da pasta temp
            ExcluirArquivosDaPasta(caminhoTemp, true);

            // Exclui apenas arquivos "( Laudo Assinado ...)" na pasta base
            ExcluirArquivosDaPasta(caminhoBase, false);
        }

        /// <summary>
        /// Only top-level files are visited, and a missing folder is ignored. Each file is skipped
        /// if it is still in use, and a failed deletion is logged without stopping the loop.
        /// </summary>
        private void ExcluirArquivosDaPasta(string caminhoPasta, bool excluirTodos)
        {
            if (!Directory.Exists(caminhoPasta))
                return;

            foreach (var arquivo in new DirectoryInfo(caminhoPasta).GetFiles())
            {
                // The prefix match keeps the leading space, matching the output names the signing
                // flows build.
                if (excluirTodos || arquivo.Name.StartsWith(" Laudo Assinado ", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // Files that another process still holds, such as a viewer with the PDF
                        // open, are left for a later cleanup.
                        if (verificaArquivoEmProcesso(arquivo.FullName))
                            continue;

                        arquivo.Delete();
                    }
                    catch (Exception ex)
                    {
                        LogErro("Falha ao excluir arquivo temporario: " + arquivo.FullName, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Reports true only for IOException; other exceptions, such as access being denied,
        /// propagate to the caller. File.OpenWrite uses OpenOrCreate, so calling this on a missing
        /// path creates an empty file.
        /// </summary>
        public bool verificaArquivoEmProcesso(string filePath)
        {
            bool result = false;

            try
            {
                File.OpenWrite(filePath).Close();
            }
            catch (IOException)
            {
                // Arquivo está em uso ou bloqueado (bloqueio geralmente significa que está em uso)
                result = true;
            }

            return result;
        }
    }
}
