// Stand-in for the real ConexaoPerito WCF service (ConexaoPerito.svc): only the operations the
// client program calls, answered from the in-memory Estado.
using System;
using System.Linq;
using System.ServiceModel;
using ConexaoPerito.ConexaoPeritoServico;

namespace ConexaoPeritoServidor
{
    [ServiceContract(Name = "IConexaoPerito", Namespace = "http://tempuri.org/")]
    public interface IServicoConexaoPerito
    {
        [OperationContract] UsuarioModel autentica(string login, string senha, string versao);
        [OperationContract] ListaAssinaturaModel[] listaAssinaturasPendentesNovo(string filtro, string login, string senha);
        [OperationContract] ListaAssinaturaModel[] listaAssinaturasErratasPendentesNovo(string filtro, string login, string senha);
        [OperationContract] LaudoAssinarModel buscaLaudoAssintar(int REQ_ID, string login, string senha);
        [OperationContract] ErrataAssinarModel buscaErrataAssinar(int LER_ID, string login, string senha);
        [OperationContract] string buscaPorAssinaturaFuncionario(string login);
        [OperationContract] int buscaPorListaReq_id(int req_id);
        [OperationContract] bool? verificaCarimboLaudo(int REQ_ID);
        [OperationContract] void registraCarimboLaudo(int REQ_ID);
        [OperationContract] string[] buscaTodasAssinaturasLaudo(int req_id, string login);
        [OperationContract] byte[] buscaPdfPorReq_id(int req_id);
        [OperationContract] byte[] buscaPdfLaudoPorRequisicao(int REQ_ID);
        [OperationContract] byte[] buscaPdfErrataPorLER_ID(int LER_ID);
        [OperationContract] void LaudoAssinadoPerito(int REQ_ID, string login, string senha);
        // The client's contract names this parameter REQ_ID although it carries the LER_ID.
        [OperationContract] void ErrataAssinadaPerito(int REQ_ID, string login, string senha);
        [OperationContract] string buscaRequisicaoPorID(int REQ_ID);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    public class Servico : IServicoConexaoPerito
    {
        readonly Estado _e;
        public Servico(Estado estado) { _e = estado; }

        Usuario Autenticado(string login, string senha) =>
            _e.Autenticar(login, senha) ?? throw new FaultException("Login ou senha inválidos.");

        static Documento Buscar(System.Collections.Generic.Dictionary<int, Documento> docs, int id, string tipo) =>
            docs.TryGetValue(id, out var d) ? d : throw new FaultException(tipo + " " + id + " não encontrada.");

        Documento Laudo(int id) => Buscar(_e.Laudos, id, "Requisição");
        Documento Errata(int id) => Buscar(_e.Erratas, id, "Errata");

        static Documento DoPerito(Documento d, Usuario u) =>
            d.EhPerito(u.Login) ? d : throw new FaultException("Usuário não é perito deste documento.");

        public UsuarioModel autentica(string login, string senha, string versao)
        {
            lock (_e)
            {
                var u = _e.Autenticar(login, senha);
                return u == null ? null : new UsuarioModel { USU_ID = u.Id, nomeApresentacao = u.NomeApresentacao, certificado = u.Assinatura };
            }
        }

        ListaAssinaturaModel[] Pendentes(System.Collections.Generic.Dictionary<int, Documento> docs, bool errata, string filtro, string login, string senha)
        {
            lock (_e)
            {
                var u = Autenticado(login, senha);
                return docs.Values
                    .Where(d => d.EhPerito(u.Login) && !d.Assinaram.Contains(u.Login))
                    .Where(d => string.IsNullOrWhiteSpace(filtro)
                                || d.Protocolo.IndexOf(filtro.Trim(), StringComparison.OrdinalIgnoreCase) >= 0
                                || d.NumeroCaso.IndexOf(filtro.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                    .OrderBy(d => d.Id)
                    .Select(d => new ListaAssinaturaModel
                    {
                        REQ_ID = d.ReqId, LER_ID = errata ? d.Id : 0, LER_NR = d.Numero,
                        protocoloRequisicao = d.Protocolo, numeroCaso = d.NumeroCaso, CAS_DS = d.NumeroCaso,
                        RQT_NM = d.Requisitante, TEX_DS = d.TipoExame,
                        LPE_RELATOR = d.EhRelator(u.Login), subPeritosAssinaram = d.SubPeritosAssinaram,
                    }).ToArray();
            }
        }

        public ListaAssinaturaModel[] listaAssinaturasPendentesNovo(string filtro, string login, string senha) =>
            Pendentes(_e.Laudos, false, filtro, login, senha);

        public ListaAssinaturaModel[] listaAssinaturasErratasPendentesNovo(string filtro, string login, string senha) =>
            Pendentes(_e.Erratas, true, filtro, login, senha);

        public LaudoAssinarModel buscaLaudoAssintar(int REQ_ID, string login, string senha)
        {
            lock (_e)
            {
                var u = Autenticado(login, senha);
                var d = DoPerito(Laudo(REQ_ID), u);
                return new LaudoAssinarModel { conteudo = d.Pdf, peritos = d.Peritos.Select(_e.Assinatura).ToArray(), LPE_RELATOR = d.EhRelator(u.Login), subPeritosAssinaram = d.SubPeritosAssinaram };
            }
        }

        public ErrataAssinarModel buscaErrataAssinar(int LER_ID, string login, string senha)
        {
            lock (_e)
            {
                var u = Autenticado(login, senha);
                var d = DoPerito(Errata(LER_ID), u);
                return new ErrataAssinarModel { conteudo = d.Pdf, peritos = d.Peritos.Select(_e.Assinatura).ToArray(), LPE_RELATOR = d.EhRelator(u.Login), subPeritosAssinaram = d.SubPeritosAssinaram };
            }
        }

        public string buscaPorAssinaturaFuncionario(string login) { lock (_e) return _e.Assinatura(login); }

        public int buscaPorListaReq_id(int req_id) { lock (_e) return Laudo(req_id).Peritos.Count; }

        public bool? verificaCarimboLaudo(int REQ_ID) { lock (_e) return Laudo(REQ_ID).Carimbado; }

        public void registraCarimboLaudo(int REQ_ID) { lock (_e) Laudo(REQ_ID).Carimbado = true; }

        public string[] buscaTodasAssinaturasLaudo(int req_id, string login)
        {
            lock (_e)
                return Laudo(req_id).Peritos.Where(p => !string.Equals(p, login, StringComparison.OrdinalIgnoreCase)).Select(_e.Assinatura).ToArray();
        }

        public byte[] buscaPdfPorReq_id(int req_id) { lock (_e) return Laudo(req_id).Pdf; }

        public byte[] buscaPdfLaudoPorRequisicao(int REQ_ID) { lock (_e) return Laudo(REQ_ID).Pdf; }

        public byte[] buscaPdfErrataPorLER_ID(int LER_ID) { lock (_e) return Errata(LER_ID).Pdf; }

        public void LaudoAssinadoPerito(int REQ_ID, string login, string senha)
        {
            lock (_e) { var u = Autenticado(login, senha); DoPerito(Laudo(REQ_ID), u).Assinaram.Add(u.Login); }
        }

        public void ErrataAssinadaPerito(int REQ_ID, string login, string senha)
        {
            lock (_e) { var u = Autenticado(login, senha); DoPerito(Errata(REQ_ID), u).Assinaram.Add(u.Login); }
        }

        public string buscaRequisicaoPorID(int REQ_ID) { lock (_e) return Laudo(REQ_ID).Protocolo; }
    }
}
