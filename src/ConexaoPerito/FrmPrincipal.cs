/*
 * Lists the logged-in expert's laudos and erratas awaiting signature in two grids filled from the
 * WCF service, and starts signing the selected row. Signing downloads the PDF to a per-user temp
 * path and hands that file to an assinador, which is given this form. The public envia/visualiza
 * methods then POST the signed file to the HTTP upload URL and, for a non-relator, record the
 * signature through the service. Every service call uses the credentials in Aplicacao.usuario, so
 * Program must set them before any of these calls runs. Each failure is shown in a message box and
 * becomes a false result or a plain return, never an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ConexaoPerito.Codigo.AssinaturaDigital;
using ConexaoPerito.ConexaoPeritoServico;

namespace ConexaoPerito
{
    /// <summary>
    /// Tela principal: lista os laudos e as erratas pendentes de assinatura do perito logado e
    /// assina o item selecionado. Os assinadores também criam instâncias descartáveis desta tela
    /// para enviar o arquivo assinado, por isso o construtor não acessa o serviço.
    /// </summary>
    public class FrmPrincipal : Form
    {
        /// <summary>
        /// Both grids are built the same way; their rows are the ListaAssinaturaModel objects
        /// returned by the service, which the sign handlers read back through DataBoundItem.
        /// </summary>
        private readonly DataGridView gridLaudos = criaGrid();
        private readonly DataGridView gridErratas = criaGrid();

        public FrmPrincipal()
        {
            Text = "Conexão Perito";
            ClientSize = new System.Drawing.Size(760, 480);
            StartPosition = FormStartPosition.CenterScreen;

            var btnAssinarLaudo = new Button { Text = "Assinar laudo", Width = 120 };
            var btnAssinarErrata = new Button { Text = "Assinar errata", Width = 120 };
            var btnAtualizar = new Button { Text = "Atualizar", Width = 120 };
            btnAssinarLaudo.Click += (s, e) => assinaLaudoSelecionado();
            btnAssinarErrata.Click += (s, e) => assinaErrataSelecionada();
            btnAtualizar.Click += (s, e) => carregaListas();

            var botoes = new FlowLayoutPanel { Dock = DockStyle.Fill };
            botoes.Controls.AddRange(new Control[] { btnAssinarLaudo, btnAssinarErrata, btnAtualizar });

            // Five rows: the two grids split the spare height 50/50 below their auto-sized labels,
            // and the button bar keeps a fixed 40 pixels at the bottom.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5 };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 40));
            layout.Controls.Add(new Label { Text = "Laudos pendentes de assinatura", AutoSize = true }, 0, 0);
            layout.Controls.Add(gridLaudos, 0, 1);
            layout.Controls.Add(new Label { Text = "Erratas pendentes de assinatura", AutoSize = true }, 0, 2);
            layout.Controls.Add(gridErratas, 0, 3);
            layout.Controls.Add(botoes, 0, 4);
            Controls.Add(layout);

            // Service access waits for Load, which fires only when the form is first shown, so an
            // instance that is never shown never lists anything.
            Load += (s, e) => carregaListas();
        }

        private static DataGridView criaGrid()
        {
            // AutoGenerateColumns is off, so only the three columns below appear; each binds
            // through DataPropertyName to the ListaAssinaturaModel property of that name, and
            // single full-row selection makes CurrentRow the one item to sign.
            var grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Protocolo", DataPropertyName = "protocoloRequisicao" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Caso", DataPropertyName = "numeroCaso" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Requisitante", DataPropertyName = "RQT_NM" });
            return grid;
        }

        private void carregaListas()
        {
            try
            {
                // Each call replaces the grid's whole DataSource with a new array, which resets
                // the selection; the first argument is always passed empty. If the errata call
                // throws, the laudo grid is already refreshed and the errata grid keeps its old
                // rows.
                gridLaudos.DataSource = Aplicacao.conexaoPeritoWcf.listaAssinaturasPendentesNovo("", Aplicacao.usuario.login, Aplicacao.usuario.senha);
                gridErratas.DataSource = Aplicacao.conexaoPeritoWcf.listaAssinaturasErratasPendentesNovo("", Aplicacao.usuario.login, Aplicacao.usuario.senha);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao buscar as assinaturas pendentes.\n" + ex.Message, "Atenção");
            }
        }

        private static FileInfo arquivoTemporario(string nome)
        {
            // Example: nome "Laudo 42.pdf" gives the expanded %APPDATA% followed by \Conexao
            // Perito\temp\Laudo 42.pdf. Program.Main creates the temp folder, and a given id
            // always maps to the same path.
            return new FileInfo(Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito") + @"\temp\" + nome);
        }

        private void assinaLaudoSelecionado()
        {
            // An empty grid or no current row makes this null, so the click does nothing.
            if (!(gridLaudos.CurrentRow?.DataBoundItem is ListaAssinaturaModel linha))
                return;
            try
            {
                // The file is downloaded to the temp path first, and then the certificate step
                // gets that same FileInfo and the row's relator flag. The static
                // DevDiagnosticoAtivo flag selects a diagnostic variant, which the errata path
                // does not have.
                var assinador = new AssinadorLaudo(this);
                FileInfo arquivo = arquivoTemporario("Laudo " + linha.REQ_ID + ".pdf");
                assinador.baixaLaudo(linha.REQ_ID, arquivo);
                if (AssinadorLaudo.DevDiagnosticoAtivo)
                    assinador.getListaCertificadosDiagnostico(linha.REQ_ID, arquivo, linha.LPE_RELATOR);
                else
                    assinador.getListaCertificados(linha.REQ_ID, arquivo, linha.LPE_RELATOR);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao assinar o laudo.\n" + ex.Message, "Atenção");
            }
            // This runs after both success and failure, so a signed item drops off the list once
            // the service stops reporting it.
            carregaListas();
        }

        private void assinaErrataSelecionada()
        {
            if (!(gridErratas.CurrentRow?.DataBoundItem is ListaAssinaturaModel linha))
                return;
            try
            {
                var assinador = new AssinadorErrata(this);
                // The file is named by LER_ID. The "Errata " prefix keeps it apart from a laudo
                // file even when the two ids are equal.
                FileInfo arquivo = arquivoTemporario("Errata " + linha.LER_ID + ".pdf");
                assinador.baixaErrata(linha.LER_ID, arquivo);
                assinador.getListaCertificados(linha.LER_ID, arquivo, linha.LPE_RELATOR);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao assinar a errata.\n" + ex.Message, "Atenção");
            }
            carregaListas();
        }

        /// <summary>
        /// O relator envia o laudo assinado; o serviço o guarda como versão atual e registra a
        /// assinatura do relator.
        /// </summary>
        public bool enviaLaudoAssinado(FileInfo arquivo, int REQ_ID)
        {
            // This always sends relator=true and registers nothing through the service. Only the
            // upload's result is returned.
            return enviaArquivoAssinado(arquivo, "laudo", REQ_ID, true);
        }

        public bool enviaErrataAssinada(FileInfo arquivo, int LER_ID)
        {
            return enviaArquivoAssinado(arquivo, "errata", LER_ID, true);
        }

        /// <summary>
        /// Assinatura de um perito que não é o relator: envia o arquivo e registra a assinatura
        /// dele no serviço.
        /// </summary>
        public bool visualizaLaudoAssinado(FileInfo arquivo, int REQ_ID, bool LPE_RELATOR)
        {
            // The && skips the registration when the upload fails. So on a false result at most
            // the upload has happened, and its error has already been shown.
            return enviaArquivoAssinado(arquivo, "laudo", REQ_ID, LPE_RELATOR)
                && registraAssinatura(() => Aplicacao.conexaoPeritoWcf.LaudoAssinadoPerito(REQ_ID, Aplicacao.usuario.login, Aplicacao.usuario.senha));
        }

        public bool visualizaErrataAssinada(FileInfo arquivo, int LER_ID, bool LPE_RELATOR)
        {
            return enviaArquivoAssinado(arquivo, "errata", LER_ID, LPE_RELATOR)
                && registraAssinatura(() => Aplicacao.conexaoPeritoWcf.ErrataAssinadaPerito(LER_ID, Aplicacao.usuario.login, Aplicacao.usuario.senha));
        }

        /// <summary>
        /// This wraps a service call so that its exception becomes a message box and false, the
        /// same contract enviaArquivoAssinado follows.
        /// </summary>
        private bool registraAssinatura(Action registro)
        {
            try
            {
                registro();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao registrar a assinatura.\n" + ex.Message, "Atenção");
                return false;
            }
        }

        private bool enviaArquivoAssinado(FileInfo arquivo, string tipo, int id, bool relator)
        {
            // Example: tipo laudo, id 42 and relator true give
            // base?tipo=laudo&id=42&login=…&senha=…&relator=true. Only login and senha are
            // escaped, because tipo is one of two fixed words and id is an integer. The base URL
            // must carry no query of its own, since ? is appended directly.
            string url = Aplicacao.urlConexaoPeritoHttp + "?tipo=" + tipo + "&id=" + id
                + "&login=" + Uri.EscapeDataString(Aplicacao.usuario.login)
                + "&senha=" + Uri.EscapeDataString(Aplicacao.usuario.senha)
                + "&relator=" + (relator ? "true" : "false");
            try
            {
                using (var cliente = new WebClient())
                {
                    cliente.Headers[HttpRequestHeader.ContentType] = "application/pdf";
                    // The whole PDF is read into memory and sent as the POST body. UploadData
                    // throws on a non-success HTTP status as well as on network errors, so both
                    // reach the catch and give false.
                    cliente.UploadData(url, "POST", File.ReadAllBytes(arquivo.FullName));
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao enviar o arquivo assinado.\n" + ex.Message, "Atenção");
                return false;
            }
        }
    }
}
