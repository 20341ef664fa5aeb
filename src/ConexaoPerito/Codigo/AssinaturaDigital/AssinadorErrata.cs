/*
 * Downloads an errata PDF from the service, lets the user pick a certificate from the current
 * user's personal store, stamps every page with the expert's name and the local signing time, and
 * signs a copy detached (CAdES, SHA-256) into %APPDATA%\Conexao Perito\temp. getListaCertificados
 * reads the PDF at the path it is given, which baixaErrata can fill from the service. After
 * signing, the signed file goes to FrmPrincipal to be sent (relator) or viewed, the server's copy
 * is displayed, and excluiPdF deletes every unlocked file in the temp and app-data folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Security;
using iTextSharp.text.pdf.security;
using System.Security.Cryptography;
using ConexaoPerito.ConexaoPeritoServico;
namespace ConexaoPerito.Codigo.AssinaturaDigital {
    public class AssinadorErrata {
        private Form _formulario;

        public AssinadorErrata(Form formulario) {
            _formulario = formulario;
        }

        /// <summary>
        /// Fetches the errata with the logged-in user's login and password, writes its content to
        /// pathPdf and returns the peritos array the service sent with it.
        /// </summary>
        public string[] baixaErrata(int LER_ID, FileInfo pathPdf) {

            ErrataAssinarModel dadosErrata = Aplicacao.conexaoPeritoWcf.buscaErrataAssinar(LER_ID, Aplicacao.usuario.login, Aplicacao.usuario.senha);
            ArquivoExtencoes.salvaEmDisco(dadosErrata.conteudo, pathPdf.FullName);
            return dadosErrata.peritos;
        }

        /// <summary>
        /// Returns the chosen certificate, or an empty X509Certificate2 when the store is empty or
        /// nothing is chosen. Signing, sending, viewing and cleanup all happen inside as side
        /// effects, and nothing is signed unless the certificate's CN equals the name the service
        /// returns for the current login.
        /// </summary>
        public X509Certificate2 getListaCertificados(int LER_ID, FileInfo _pathOriginal, bool LPE_RELATOR) {
            X509Certificate2 _certificado = new X509Certificate2();
            X509Store store = null;
            PdfReader _pdfLeitura = null;
            FileStream _saidaPdf = null;
            try {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection certificadosToken = store.Certificates;
                certificadosToken.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                certificadosToken.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);
                // The dialog lists every certificate in the store, and with SingleSelection the
                // returned collection holds at most one item.
                X509Certificate2Collection certificadosSelecionado = X509Certificate2UI.SelectFromCollection(store.Certificates, "Por Favor, Escolha um certificado:", "Você precisa selecionar o certificado para assinar seu Laudo", X509SelectionFlag.SingleSelection);
                // An empty store ends here with only a console line and no message box, and the
                // empty certificate is returned.
                if (certificadosToken.Count == 0) {
                    store.Close();
                    _certificado.Reset();
                    Console.WriteLine("Nenhum certificado esta instalado", "Atenção");
                } else if (certificadosSelecionado.Count > 0) {
                    _certificado = certificadosSelecionado[0];
                    DateTime dataValidadeCertificado = _certificado.NotAfter.Date;
                    // Only the date part of NotAfter is kept (midnight), so a certificate is
                    // refused from the start of its expiry day, before its expiry hour.
                    if (DateTime.Now <= dataValidadeCertificado) {
                        // Takes the CN from a subject such as "CN=Name, OU=X", which gives "Name".
                        // A subject with no comma, such as "CN=Name", gives the whole name.
                        String _nomeCertificado = _certificado.SubjectName.Name.Replace("CN=", "");
                        int indicePosicao = _nomeCertificado.IndexOf(",");
                        String _nomeCertificadoConferencia = indicePosicao < 0 ? _nomeCertificado : _nomeCertificado.Substring(0, indicePosicao);
                        ConexaoPeritoClient conexaoPeritoWcf = new ConexaoPeritoClient();
                        conexaoPeritoWcf.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);
                        // The match is an exact, case-sensitive string comparison against the
                        // service's name for this login.
                        if (_nomeCertificadoConferencia.Equals(conexaoPeritoWcf.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login))) {
                            IList<Org.BouncyCastle.X509.X509Certificate> _chain = new List<Org.BouncyCastle.X509.X509Certificate>();
                            // The chain from the chosen certificate up to the issuers Windows can
                            // find is converted to BouncyCastle certificates, the form
                            // MakeSignature takes.
                            X509Chain _chainCadeia = new X509Chain();
                            _chainCadeia.Build(_certificado);
                            foreach (X509ChainElement _ele in _chainCadeia.ChainElements) {
                                _chain.Add(DotNetUtilities.FromX509Certificate(_ele.Certificate));
                            }
                            byte[] _arquivoPdf = null;
                            // The whole source file is read into memory so the PdfReader works
                            // from bytes and does not keep the source file open.
                            using (FileStream fs = new FileStream(_pathOriginal.ToString(), FileMode.Open, FileAccess.Read)) {
                                _arquivoPdf = new Byte[fs.Length];
                                fs.Read(_arquivoPdf, 0, Convert.ToInt32(fs.Length));
                            }
                            _pdfLeitura = new PdfReader(_arquivoPdf);
                            // For LER_ID 42 this gives "%APPDATA%\Conexao Perito\temp\ Errata
                            // Assinada 42.pdf", with a leading space in the file name.
                            string _assinadoPath = Path.Combine(System.Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito") + "\\temp", (" Errata Assinada " + LER_ID.ToString()) + ".pdf");
                            _saidaPdf = new FileStream(_assinadoPath, FileMode.Create, FileAccess.Write, FileShare.None);
                            // '\0' keeps the PDF version, null keeps the work in memory, and
                            // append mode (true) adds the signature as a new revision so earlier
                            // revisions and signatures stay intact.
                            PdfStamper _pdfAssinatura = PdfStamper.CreateSignature(_pdfLeitura, _saidaPdf, '\0', null, true);
                            foreach (var certificadoSelecionado in certificadosSelecionado) {
                                try {
                                    using (var signature = new CertificateExternalSignature(_certificado, DigestAlgorithms.SHA256)) {
                                        var signatureAppearance = _pdfAssinatura.SignatureAppearance;
                                        CultureInfo culture = new CultureInfo("pt-BR");
                                        string dataHoraAssinatura = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", culture);
                                        string nomePerito = conexaoPeritoWcf.buscaPorAssinaturaFuncionario(Aplicacao.usuario.login);
                                        string carimboTextoPerito = "ASSINADO ELETRONICAMENTE PELO PERITO: " + nomePerito;
                                        string carimboTextoHoraAssinatura = ("EM " + dataHoraAssinatura) + " (HORA LOCAL) -  (Lei 11.419/2006)";
                                        int numberOfPages = _pdfLeitura.NumberOfPages;
                                        // A stamping failure only shows a message; the signature
                                        // is still applied to whatever was stamped.
                                        if (!addCarimboUmPerito(_pdfAssinatura, _pdfLeitura, carimboTextoPerito, carimboTextoHoraAssinatura, numberOfPages)) {
                                            MessageBox.Show("Erro ao carimbar Laudo com 1 perito", "Atenção");
                                        }
                                        signatureAppearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.DESCRIPTION;
                                        try {
                                            // Estimated size 0 lets iText size the signature
                                            // container; no CRL, OCSP or timestamp data is added.
                                            MakeSignature.SignDetached(signatureAppearance, signature, _chain, null, null, null, 0, CryptoStandard.CADES);
                                            // Reader and output stream are closed before the file
                                            // is sent or viewed, so the signed PDF is complete on
                                            // disk and no longer held open.
                                            if (_pdfLeitura != null) {
                                                _pdfLeitura.Close();
                                            }
                                            if (_saidaPdf != null) {
                                                _saidaPdf.Close();
                                            }
                                            var dadosInfo = new FileInfo(_assinadoPath);
                                            FrmPrincipal frmPrincipal = new FrmPrincipal();
                                            // Only the relator sends the signed errata; the server
                                            // copy is shown only when sending or viewing reports
                                            // success.
                                            if (LPE_RELATOR) {
                                                if (frmPrincipal.enviaErrataAssinada(dadosInfo, LER_ID)) {
                                                    ArquivoExtencoes.visualizadorPdfPorByte(conexaoPeritoWcf.buscaPdfErrataPorLER_ID(LER_ID));
                                                }
                                            } else if (frmPrincipal.visualizaErrataAssinada(dadosInfo, LER_ID, LPE_RELATOR)) {
                                                ArquivoExtencoes.visualizadorPdfPorByte(conexaoPeritoWcf.buscaPdfErrataPorLER_ID(LER_ID));
                                            }
                                            // This also deletes the signed file just produced, and
                                            // any other unlocked file in both folders.
                                            excluiPdF();
                                        } catch (CryptographicException ex) {
                                            if (_pdfLeitura != null) {
                                                _pdfLeitura.Close();
                                            }
                                            if (_saidaPdf != null) {
                                                _saidaPdf.Close();
                                            }
                                            excluiPdF();
                                            MessageBox.Show("Erro ao assinar Errata, Por favor tente novamente. \n" + ex.Message, "Atenção");
                                        }
                                    }
                                } catch (CryptographicException) {
                                    if (_pdfLeitura != null) {
                                        _pdfLeitura.Close();
                                    }
                                    if (_saidaPdf != null) {
                                        _saidaPdf.Close();
                                    }
                                    excluiPdF();
                                    MessageBox.Show("Token não esta conectado no computador ou não é o mesmo selecionado", "Verifique seu Token");
                                }
                            }
                        } else {
                            MessageBox.Show("Token selecionado não corresponde ao perito logado", "Verifique seu Token ou faça o login com sua conta");
                        }
                    } else {
                        MessageBox.Show("A validade do Token selecionado expirou, procure o setor de informatica do talsalia para mais informações", "Problema com validade do Token");
                    }
                }
            } finally {
                if (store != null) {
                    store.Close();
                }
                // Also after an error that the catches above do not take, so the file is released.
                _pdfLeitura?.Close();
                _saidaPdf?.Close();
            }
            return _certificado;
        }


        /// <summary>
        /// Draws the two-line text on every page's over-content, rotated 90 degrees in a single
        /// borderless cell as tall as an A4 page. Returns false on any exception, and pages stamped
        /// before the failure stay stamped.
        /// </summary>
        public bool addCarimboUmPerito(PdfStamper pdfStamper, PdfReader reader, string peritoCarimbo, string textoCarimbo, int pageCount) {
            try {
                for (int pageNo = 1; pageNo <= pageCount; pageNo++) {
                    iTextSharp.text.Rectangle pageSize = reader.GetPageSizeWithRotation(pageNo);
                    // Width below height takes the portrait branch; a square page takes the other
                    // branch. The branches differ only in rect: portrait gives a column right edge
                    // of 10 + 350 = 360 and top 797, landscape gives 10 + 610 = 620 and top 567.
                    if (pageSize.Width < pageSize.Height) {
                        Rectangle rect = new Rectangle(50, 3, 400, 800);
                        // cria a fonte/tamanho/cor que será usado no carimbo
                        BaseFont bf = BaseFont.CreateFont("Times-Roman", BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                        Font times = new Font(bf, 8);
                        times.SetColor(60, 60, 60);
                        PdfContentByte cb = pdfStamper.GetOverContent(pageNo);
                        cb.BeginText();
                        ColumnText ct = new ColumnText(cb);
                        ct.SetSimpleColumn(2408, 80, 10 + rect.Width, rect.Height, -10, Element.ALIGN_CENTER);
                        Paragraph p = new Paragraph((peritoCarimbo + "\n ") + textoCarimbo, times);
                        PdfPTable table = new PdfPTable(1);
                        PdfPCell cell = new PdfPCell(p);
                        cell.FixedHeight = PageSize.A4.Height;
                        cell.Border = Rectangle.NO_BORDER;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.Rotation = 90;
                        table.AddCell(cell);
                        ct.AddElement(table);
                        cb.EndText();
                        ct.Go();
                    } else {
                        Rectangle rect = new Rectangle(50, 3, 660, 570);
                        // cria a fonte/tamanho/cor que será usado no carimbo
                        BaseFont bf = BaseFont.CreateFont("Times-Roman", BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                        Font times = new Font(bf, 8);
                        times.SetColor(60, 60, 60);
                        PdfContentByte cb = pdfStamper.GetOverContent(pageNo);
                        cb.BeginText();
                        ColumnText ct = new ColumnText(cb);
                        ct.SetSimpleColumn(2408, 80, 10 + rect.Width, rect.Height, -10, Element.ALIGN_CENTER);
                        Paragraph p = new Paragraph((peritoCarimbo + "\n ") + textoCarimbo, times);
                        PdfPTable table = new PdfPTable(1);
                        PdfPCell cell = new PdfPCell(p);
                        cell.FixedHeight = PageSize.A4.Height;
                        cell.Border = Rectangle.NO_BORDER;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.Rotation = 90;
                        table.AddCell(cell);
                        ct.AddElement(table);
                        cb.EndText();
                        ct.Go();
                    }
                }
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Deletes every file directly in the temp folder and in the app-data folder that another
        /// handle does not hold; subfolders are left alone. GetFiles throws if either folder is
        /// missing.
        /// </summary>
        public void excluiPdF() {
            string path = System.Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito");
            DirectoryInfo dir = new DirectoryInfo(path + "\\temp");
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files) {
                if (!verificaArquivoEmProcesso(file.FullName)) {
                    file.Delete();
                }
            }
            DirectoryInfo dirAppdata = new DirectoryInfo(path);
            FileInfo[] filesAppData = dirAppdata.GetFiles();
            foreach (FileInfo file in filesAppData) {
                if (!verificaArquivoEmProcesso(file.FullName)) {
                    file.Delete();
                }
            }
        }
        /// <summary>
        /// Opening the file for writing and closing it at once serves as the lock test: an
        /// IOException means another handle holds it. Other exceptions, such as
        /// UnauthorizedAccessException on a read-only file, are not caught and reach excluiPdF's
        /// caller.
        /// </summary>
        public bool verificaArquivoEmProcesso(string filePath) {
            bool IsLocked = false;
            try {
                File.OpenWrite(filePath).Close();
            } catch (IOException) {
                IsLocked = true;
            }
            return IsLocked;
        }
    }
}
