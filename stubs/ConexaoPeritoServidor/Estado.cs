// Stand-in for the real ConexaoPerito service's database: the users, requisições (laudos) and
// errata the service would read, loaded from dados.xml and kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ConexaoPeritoServidor
{
    public class Usuario
    {
        public int Id;
        public string Login, Senha, Assinatura, NomeApresentacao;
    }

    /// <summary>A laudo (requisição) or an errata: its PDF, its experts and who has signed.</summary>
    public class Documento
    {
        public int Id, ReqId, Numero;
        public string Protocolo, NumeroCaso, Requisitante, TipoExame;
        public byte[] Pdf;
        public List<string> Peritos = new List<string>();
        public string Relator;
        public HashSet<string> Assinaram = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public bool Carimbado;

        public bool EhPerito(string login) => Peritos.Any(p => string.Equals(p, login, StringComparison.OrdinalIgnoreCase));
        public bool EhRelator(string login) => string.Equals(Relator, login, StringComparison.OrdinalIgnoreCase);
        public bool SubPeritosAssinaram => Peritos.Where(p => !EhRelator(p)).All(Assinaram.Contains);
    }

    public class Estado
    {
        public readonly List<Usuario> Usuarios = new List<Usuario>();
        public readonly Dictionary<int, Documento> Laudos = new Dictionary<int, Documento>();
        public readonly Dictionary<int, Documento> Erratas = new Dictionary<int, Documento>();

        public static Estado Carregar(string arquivo)
        {
            var e = new Estado();
            var raiz = XDocument.Load(arquivo).Root;
            foreach (var u in raiz.Elements("usuario"))
                e.Usuarios.Add(new Usuario
                {
                    Id = (int)u.Attribute("USU_ID"), Login = (string)u.Attribute("login"), Senha = (string)u.Attribute("senha"),
                    Assinatura = (string)u.Attribute("assinatura"), NomeApresentacao = (string)u.Attribute("nomeApresentacao"),
                });
            foreach (var r in raiz.Elements("requisicao"))
            {
                var d = LerDocumento(r, (int)r.Attribute("REQ_ID"));
                d.ReqId = d.Id;
                d.Protocolo = (string)r.Attribute("protocolo");
                d.NumeroCaso = (string)r.Attribute("numeroCaso");
                d.Requisitante = (string)r.Attribute("RQT_NM");
                d.TipoExame = (string)r.Attribute("TEX_DS");
                e.Laudos.Add(d.Id, d);
            }
            foreach (var x in raiz.Elements("errata"))
            {
                var d = LerDocumento(x, (int)x.Attribute("LER_ID"));
                d.Numero = (int)x.Attribute("LER_NR");
                d.ReqId = (int)x.Attribute("REQ_ID");
                var req = e.Laudos[d.ReqId];
                d.Protocolo = req.Protocolo; d.NumeroCaso = req.NumeroCaso; d.Requisitante = req.Requisitante; d.TipoExame = req.TipoExame;
                e.Erratas.Add(d.Id, d);
            }
            return e;
        }

        static Documento LerDocumento(XElement el, int id)
        {
            var d = new Documento { Id = id };
            foreach (var p in el.Elements("perito"))
            {
                d.Peritos.Add((string)p.Attribute("login"));
                if ((bool?)p.Attribute("relator") == true) d.Relator = (string)p.Attribute("login");
            }
            d.Pdf = Pdf.Gerar(el.Elements("pagina").Select(p => new Pdf.Pagina
            {
                Largura = (int?)p.Attribute("largura") ?? 595,
                Altura = (int?)p.Attribute("altura") ?? 842,
                Linhas = p.Elements("linha").Select(l => l.Value).ToArray(),
            }).ToList());
            return d;
        }

        public Usuario Usuario(string login) =>
            Usuarios.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));

        /// <summary>The user when login and password match, else null.</summary>
        public Usuario Autenticar(string login, string senha)
        {
            var u = Usuario(login);
            return u != null && u.Senha == senha ? u : null;
        }

        public string Assinatura(string login) => Usuario(login)?.Assinatura;
    }

    /// <summary>Minimal PDF writer: Helvetica text lines, one page per entry, classic xref table.</summary>
    public static class Pdf
    {
        public class Pagina { public int Largura, Altura; public string[] Linhas; }

        public static byte[] Gerar(IList<Pagina> paginas)
        {
            var latin1 = Encoding.GetEncoding(28591);
            var ms = new MemoryStream();
            var offsets = new List<long>();
            void Escrever(string s) { var b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); }
            void Objeto(string corpo) { offsets.Add(ms.Position); Escrever($"{offsets.Count} 0 obj\n{corpo}\nendobj\n"); }

            int n = paginas.Count;
            Escrever("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            Objeto("<< /Type /Catalog /Pages 2 0 R >>");
            Objeto($"<< /Type /Pages /Count {n} /Kids [{string.Join(" ", Enumerable.Range(0, n).Select(i => $"{4 + 2 * i} 0 R"))}] >>");
            Objeto("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < n; i++)
            {
                var p = paginas[i];
                Objeto($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {p.Largura} {p.Altura}] /Resources << /Font << /F1 3 0 R >> >> /Contents {5 + 2 * i} 0 R >>");
                var conteudo = new StringBuilder("BT /F1 12 Tf 16 TL 50 " + (p.Altura - 60) + " Td\n");
                foreach (var l in p.Linhas)
                    conteudo.Append('(').Append(l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                conteudo.Append("ET");
                Objeto($"<< /Length {latin1.GetByteCount(conteudo.ToString())} >>\nstream\n{conteudo}\nendstream");
            }
            long xref = ms.Position;
            Escrever($"xref\n0 {offsets.Count + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets) Escrever($"{o:D10} 00000 n \n");
            Escrever($"trailer\n<< /Size {offsets.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return ms.ToArray();
        }
    }
}
