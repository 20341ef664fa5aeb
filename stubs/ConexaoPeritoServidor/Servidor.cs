// Stand-in for the real ConexaoPerito web service: hosts the WCF service (ConexaoPerito.svc) and
// the signed-file upload handler (RecebeArquivoAssinado.ashx) at the addresses in the client's
// App.config, over one in-memory state loaded from dados.xml.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;

namespace ConexaoPeritoServidor
{
    public sealed class Servidor : IDisposable
    {
        public string EnderecoServico { get; private set; }
        public string UrlUpload { get; private set; }
        public Estado Estado { get; private set; }

        ServiceHost _host;
        HttpListener _listener;
        Thread _thread;

        public static void Main(string[] args)
        {
            var s = Iniciar(args.Length > 0 ? args[0] : null);
            Console.WriteLine("ConexaoPeritoServidor ouvindo em " + s.EnderecoServico + " e " + s.UrlUpload);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts both listeners with a fresh state read from arquivoDados (null: dados.xml beside
        /// this assembly). Dispose stops them and frees the ports.
        /// </summary>
        public static Servidor Iniciar(string arquivoDados = null)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var s = new Servidor { Estado = Estado.Carregar(arquivoDados ?? Path.Combine(dir, "dados.xml")) };

            // The client's App.config is this exe's config; it is read from beside the assembly,
            // which also serves when the tests host the service in their own process.
            var cfg = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(dir, "ConexaoPeritoServidor.exe.config") }, ConfigurationUserLevel.None);
            s.EnderecoServico = ServiceModelSectionGroup.GetSectionGroup(cfg).Client.Endpoints[0].Address.ToString();
            s.UrlUpload = cfg.AppSettings.Settings["urlConexaoPeritoHttp"].Value;

            try
            {
                const int max = 100 * 1024 * 1024;
                var binding = new BasicHttpBinding { MaxReceivedMessageSize = max, MaxBufferSize = max, SendTimeout = TimeSpan.FromMinutes(5), ReceiveTimeout = TimeSpan.FromMinutes(5) };
                binding.ReaderQuotas.MaxArrayLength = max;
                binding.ReaderQuotas.MaxStringContentLength = max;
                binding.ReaderQuotas.MaxBytesPerRead = max;
                s._host = new ServiceHost(new Servico(s.Estado));
                s._host.AddServiceEndpoint(typeof(IServicoConexaoPerito), binding, s.EnderecoServico);
                s._host.Open();

                var url = new Uri(s.UrlUpload);
                s._listener = new HttpListener();
                s._listener.Prefixes.Add("http://" + url.Host + ":" + url.Port + url.AbsolutePath.TrimEnd('/') + "/");
                s._listener.Start();
                s._thread = new Thread(s.Atender) { IsBackground = true, Name = "RecebeArquivoAssinado" };
                s._thread.Start();
            }
            catch
            {
                s.Dispose();
                throw;
            }
            return s;
        }

        public void Dispose()
        {
            if (_host != null)
            {
                try { _host.Close(); } catch { _host.Abort(); }
                _host = null;
            }
            if (_listener != null)
            {
                try { _listener.Close(); } catch { }
                _listener = null;
            }
            _thread?.Join(5000);
            _thread = null;
        }

        void Atender()
        {
            var listener = _listener;
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { return; } // listener closed
                try
                {
                    int status = Receber(ctx.Request, out string texto);
                    var corpo = Encoding.UTF8.GetBytes(texto);
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    ctx.Response.ContentLength64 = corpo.Length;
                    ctx.Response.OutputStream.Write(corpo, 0, corpo.Length);
                    ctx.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("RecebeArquivoAssinado: " + ex.Message);
                    try { ctx.Response.Abort(); } catch { }
                }
            }
        }

        /// <summary>
        /// POST body = signed PDF; query: tipo=laudo|errata, id, login, senha, relator=true|false.
        /// Replaces the document's PDF; a relator upload by the relator records his signature.
        /// </summary>
        int Receber(HttpListenerRequest req, out string texto)
        {
            var q = req.QueryString;
            byte[] pdf;
            using (var ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                pdf = ms.ToArray();
            }
            if (req.HttpMethod != "POST") { texto = "Use POST."; return 405; }
            if (!int.TryParse(q["id"], out int id) || (q["tipo"] != "laudo" && q["tipo"] != "errata"))
            { texto = "Parâmetros tipo/id inválidos."; return 400; }
            if (pdf.Length == 0) { texto = "Arquivo vazio."; return 400; }

            lock (Estado)
            {
                var u = Estado.Autenticar(q["login"], q["senha"]);
                if (u == null) { texto = "Login ou senha inválidos."; return 401; }
                var docs = q["tipo"] == "laudo" ? Estado.Laudos : Estado.Erratas;
                if (!docs.TryGetValue(id, out var d)) { texto = "Documento " + id + " não encontrado."; return 404; }
                if (!d.EhPerito(u.Login)) { texto = "Usuário não é perito deste documento."; return 403; }
                d.Pdf = pdf;
                if (string.Equals(q["relator"], "true", StringComparison.OrdinalIgnoreCase) && d.EhRelator(u.Login))
                    d.Assinaram.Add(u.Login);
            }
            texto = "OK";
            return 200;
        }
    }
}
