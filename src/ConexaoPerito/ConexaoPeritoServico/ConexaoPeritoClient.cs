#pragma warning disable 1591

namespace ConexaoPerito.ConexaoPeritoServico {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConexaoPeritoClient : System.ServiceModel.ClientBase<IConexaoPerito>, IConexaoPerito {
        
        #region ctors
        
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConexaoPeritoClient"/>.
        /// </summary>
        public ConexaoPeritoClient() {
        }
        
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConexaoPeritoClient"/>.
        /// </summary>
        /// <param name="endpointConfigurationName">Nome de configuração de ponto de extremidade.</param>
        public ConexaoPeritoClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConexaoPeritoClient"/>.
        /// </summary>
        /// <param name="endpointConfigurationName">Nome de configuração de ponto de extremidade.</param>
        /// <param name="remoteAddress">Endereço remoto.</param>
        public ConexaoPeritoClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConexaoPeritoClient"/>.
        /// </summary>
        /// <param name="endpointConfigurationName">Nome de configuração de ponto de extremidade.</param>
        /// <param name="remoteAddress">Endereço remoto.</param>
        public ConexaoPeritoClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ConexaoPeritoClient"/>.
        /// </summary>
        /// <param name="binding">Associação.</param>
        /// <param name="remoteAddress">Endereço remoto.</param>
        public ConexaoPeritoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        #endregion
        
        public UsuarioModel autentica(string login, string senha, string versao) {
            return base.Channel.autentica(login, senha, versao);
        }
        
        public System.Threading.Tasks.Task<UsuarioModel> autenticaAsync(string login, string senha, string versao) {
            return base.Channel.autenticaAsync(login, senha, versao);
        }
        
        public ListaAssinaturaModel[] listaAssinaturasPendentes(string filtro, string login, string senha) {
            return base.Channel.listaAssinaturasPendentes(filtro, login, senha);
        }
        
        public System.Threading.Tasks.Task<ListaAssinaturaModel[]> listaAssinaturasPendentesAsync(string filtro, string login, string senha) {
            return base.Channel.listaAssinaturasPendentesAsync(filtro, login, senha);
        }
        
        public LaudoAssinarModel buscaLaudoAssintar(int REQ_ID, string login, string senha) {
            return base.Channel.buscaLaudoAssintar(REQ_ID, login, senha);
        }
        
        public System.Threading.Tasks.Task<LaudoAssinarModel> buscaLaudoAssintarAsync(int REQ_ID, string login, string senha) {
            return base.Channel.buscaLaudoAssintarAsync(REQ_ID, login, senha);
        }
        
        public ErrataAssinarModel buscaErrataAssinar(int LER_ID, string login, string senha) {
            return base.Channel.buscaErrataAssinar(LER_ID, login, senha);
        }
        
        public System.Threading.Tasks.Task<ErrataAssinarModel> buscaErrataAssinarAsync(int LER_ID, string login, string senha) {
            return base.Channel.buscaErrataAssinarAsync(LER_ID, login, senha);
        }
        
        public int buscaPorListaReq_id(int req_id) {
            return base.Channel.buscaPorListaReq_id(req_id);
        }
        
        public System.Threading.Tasks.Task<int> buscaPorListaReq_idAsync(int req_id) {
            return base.Channel.buscaPorListaReq_idAsync(req_id);
        }
        
        public int buscaErrataPorListaReq_id(int req_id) {
            return base.Channel.buscaErrataPorListaReq_id(req_id);
        }
        
        public System.Threading.Tasks.Task<int> buscaErrataPorListaReq_idAsync(int req_id) {
            return base.Channel.buscaErrataPorListaReq_idAsync(req_id);
        }
        
        public int buscaErrataPorListaLerId(int ler_id) {
            return base.Channel.buscaErrataPorListaLerId(ler_id);
        }
        
        public System.Threading.Tasks.Task<int> buscaErrataPorListaLerIdAsync(int ler_id) {
            return base.Channel.buscaErrataPorListaLerIdAsync(ler_id);
        }
        
        public ListaAssinaturaModel[] buscaPorAssinatura(int req_id) {
            return base.Channel.buscaPorAssinatura(req_id);
        }
        
        public System.Threading.Tasks.Task<ListaAssinaturaModel[]> buscaPorAssinaturaAsync(int req_id) {
            return base.Channel.buscaPorAssinaturaAsync(req_id);
        }
        
        public string buscaPorAssinaturaFuncionario(string login) {
            return base.Channel.buscaPorAssinaturaFuncionario(login);
        }
        
        public System.Threading.Tasks.Task<string> buscaPorAssinaturaFuncionarioAsync(string login) {
            return base.Channel.buscaPorAssinaturaFuncionarioAsync(login);
        }
        
        public string[] buscaTodasAssinaturasLaudo(int req_id, string login) {
            return base.Channel.buscaTodasAssinaturasLaudo(req_id, login);
        }
        
        public System.Threading.Tasks.Task<string[]> buscaTodasAssinaturasLaudoAsync(int req_id, string login) {
            return base.Channel.buscaTodasAssinaturasLaudoAsync(req_id, login);
        }
        
        public string[] buscaTodasAssinaturasErrata(int ler_id, string login) {
            return base.Channel.buscaTodasAssinaturasErrata(ler_id, login);
        }
        
        public System.Threading.Tasks.Task<string[]> buscaTodasAssinaturasErrataAsync(int ler_id, string login) {
            return base.Channel.buscaTodasAssinaturasErrataAsync(ler_id, login);
        }
        
        public ListaAssinaturaModel[] listaAssinaturasPendentesNovo(string filtro, string login, string senha) {
            return base.Channel.listaAssinaturasPendentesNovo(filtro, login, senha);
        }
        
        public System.Threading.Tasks.Task<ListaAssinaturaModel[]> listaAssinaturasPendentesNovoAsync(string filtro, string login, string senha) {
            return base.Channel.listaAssinaturasPendentesNovoAsync(filtro, login, senha);
        }
        
        public ListaAssinaturaModel[] listaAssinaturasErratasPendentesNovo(string filtro, string login, string senha) {
            return base.Channel.listaAssinaturasErratasPendentesNovo(filtro, login, senha);
        }
        
        public System.Threading.Tasks.Task<ListaAssinaturaModel[]> listaAssinaturasErratasPendentesNovoAsync(string filtro, string login, string senha) {
            return base.Channel.listaAssinaturasErratasPendentesNovoAsync(filtro, login, senha);
        }
        
        public EnvioRemessaModel[] listaLaudosEnvio(int TEX_ID, int REQ_ANO, int REG_ID, int REQ_NR, string LOGIN, string SENHA) {
            return base.Channel.listaLaudosEnvio(TEX_ID, REQ_ANO, REG_ID, REQ_NR, LOGIN, SENHA);
        }
        
        public System.Threading.Tasks.Task<EnvioRemessaModel[]> listaLaudosEnvioAsync(int TEX_ID, int REQ_ANO, int REG_ID, int REQ_NR, string LOGIN, string SENHA) {
            return base.Channel.listaLaudosEnvioAsync(TEX_ID, REQ_ANO, REG_ID, REQ_NR, LOGIN, SENHA);
        }
        
        public TipoExameSistemaModel[] buscaTipoExameConexao() {
            return base.Channel.buscaTipoExameConexao();
        }
        
        public System.Threading.Tasks.Task<TipoExameSistemaModel[]> buscaTipoExameConexaoAsync() {
            return base.Channel.buscaTipoExameConexaoAsync();
        }
        
        public string buscaEmailporRegId(int REQ_ID) {
            return base.Channel.buscaEmailporRegId(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<string> buscaEmailporRegIdAsync(int REQ_ID) {
            return base.Channel.buscaEmailporRegIdAsync(REQ_ID);
        }
        
        public string buscaRequisicaoPorID(int REQ_ID) {
            return base.Channel.buscaRequisicaoPorID(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<string> buscaRequisicaoPorIDAsync(int REQ_ID) {
            return base.Channel.buscaRequisicaoPorIDAsync(REQ_ID);
        }
        
        public byte[] buscaPdfLaudoPorRequisicao(int REQ_ID) {
            return base.Channel.buscaPdfLaudoPorRequisicao(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<byte[]> buscaPdfLaudoPorRequisicaoAsync(int REQ_ID) {
            return base.Channel.buscaPdfLaudoPorRequisicaoAsync(REQ_ID);
        }
        
        public int buscaRqtTpPorReqId(int REQ_ID) {
            return base.Channel.buscaRqtTpPorReqId(REQ_ID);
        }
        
        public RequisitanteModel[] VerificaRemessaOnline(int REQ_ID) {
            return base.Channel.VerificaRemessaOnline(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<RequisitanteModel[]> VerificaRemessaOnlineAsync(int REQ_ID) {
            return base.Channel.VerificaRemessaOnlineAsync(REQ_ID);
        }
        
        public RequisitanteModel[] VerificaRemessaEnvio(int CRE_ID) {
            return base.Channel.VerificaRemessaEnvio(CRE_ID);
        }
        
        public System.Threading.Tasks.Task<RequisitanteModel[]> VerificaRemessaEnvioAsync(int CRE_ID) {
            return base.Channel.VerificaRemessaEnvioAsync(CRE_ID);
        }
        
        public RequisitanteModel[] VerificaCreIdEnvio(int CAS_ID) {
            return base.Channel.VerificaCreIdEnvio(CAS_ID);
        }
        
        public System.Threading.Tasks.Task<RequisitanteModel[]> VerificaCreIdEnvioAsync(int CAS_ID) {
            return base.Channel.VerificaCreIdEnvioAsync(CAS_ID);
        }
        
        public RequisitanteModel[] VerificaRemessaEnvioValida(int CRE_ID) {
            return base.Channel.VerificaRemessaEnvioValida(CRE_ID);
        }
        
        public System.Threading.Tasks.Task<RequisitanteModel[]> VerificaRemessaEnvioValidaAsync(int CRE_ID) {
            return base.Channel.VerificaRemessaEnvioValidaAsync(CRE_ID);
        }
        
        public void AlterarStatus(int REQ_ID, int STT_ID) {
            base.Channel.AlterarStatus(REQ_ID, STT_ID);
        }
        
        public System.Threading.Tasks.Task AlterarStatusAsync(int REQ_ID, int STT_ID) {
            return base.Channel.AlterarStatusAsync(REQ_ID, STT_ID);
        }
        
        public RequisitanteModel[] buscaporREQID_Remessa(int REQ_ID) {
            return base.Channel.buscaporREQID_Remessa(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<RequisitanteModel[]> buscaporREQID_RemessaAsync(int REQ_ID) {
            return base.Channel.buscaporREQID_RemessaAsync(REQ_ID);
        }
        
        public void Tramitar(int CAS_ID, int REQ_ID, int OPE_ID, int tipoTramitacao, string LOGIN, string SENHA) {
            base.Channel.Tramitar(CAS_ID, REQ_ID, OPE_ID, tipoTramitacao, LOGIN, SENHA);
        }
        
        public System.Threading.Tasks.Task TramitarAsync(int CAS_ID, int REQ_ID, int OPE_ID, int tipoTramitacao, string LOGIN, string SENHA) {
            return base.Channel.TramitarAsync(CAS_ID, REQ_ID, OPE_ID, tipoTramitacao, LOGIN, SENHA);
        }
        
        public byte[] buscaPdfPorReq_id(int req_id) {
            return base.Channel.buscaPdfPorReq_id(req_id);
        }
        
        public System.Threading.Tasks.Task<byte[]> buscaPdfPorReq_idAsync(int req_id) {
            return base.Channel.buscaPdfPorReq_idAsync(req_id);
        }
        
        public byte[] buscaPdfErrataPorLER_ID(int LER_ID) {
            return base.Channel.buscaPdfErrataPorLER_ID(LER_ID);
        }
        
        public System.Threading.Tasks.Task<byte[]> buscaPdfErrataPorLER_IDAsync(int LER_ID) {
            return base.Channel.buscaPdfErrataPorLER_IDAsync(LER_ID);
        }
        
        public void LaudoAssinadoPerito(int REQ_ID, string login, string senha) {
            base.Channel.LaudoAssinadoPerito(REQ_ID, login, senha);
        }
        
        public System.Threading.Tasks.Task LaudoAssinadoPeritoAsync(int REQ_ID, string login, string senha) {
            return base.Channel.LaudoAssinadoPeritoAsync(REQ_ID, login, senha);
        }
        
        public void ErrataAssinadaPerito(int REQ_ID, string login, string senha) {
            base.Channel.ErrataAssinadaPerito(REQ_ID, login, senha);
        }
        
        public System.Threading.Tasks.Task ErrataAssinadaPeritoAsync(int REQ_ID, string login, string senha) {
            return base.Channel.ErrataAssinadaPeritoAsync(REQ_ID, login, senha);
        }
        
        public System.Nullable<bool> verificaCarimboLaudo(int REQ_ID) {
            return base.Channel.verificaCarimboLaudo(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<System.Nullable<bool>> verificaCarimboLaudoAsync(int REQ_ID) {
            return base.Channel.verificaCarimboLaudoAsync(REQ_ID);
        }
        
        public System.Nullable<bool> verificaCarimboErrata(int REQ_ID) {
            return base.Channel.verificaCarimboErrata(REQ_ID);
        }
        
        public System.Threading.Tasks.Task<System.Nullable<bool>> verificaCarimboErrataAsync(int REQ_ID) {
            return base.Channel.verificaCarimboErrataAsync(REQ_ID);
        }
        
        public void registraCarimboLaudo(int REQ_ID) {
            base.Channel.registraCarimboLaudo(REQ_ID);
        }
        
        public System.Threading.Tasks.Task registraCarimboLaudoAsync(int REQ_ID) {
            return base.Channel.registraCarimboLaudoAsync(REQ_ID);
        }
        
        public string ConexaoPeritoVersion() {
            return base.Channel.ConexaoPeritoVersion();
        }
        
        public System.Threading.Tasks.Task<string> ConexaoPeritoVersionAsync() {
            return base.Channel.ConexaoPeritoVersionAsync();
        }
    }
}
#pragma warning restore 1591
