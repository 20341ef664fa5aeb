#pragma warning disable 1591

namespace ConexaoPerito.ConexaoPeritoServico
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ConexaoPeritoServico.IConexaoPerito")]
    public interface IConexaoPerito
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/autentica", ReplyAction="http://tempuri.org/IConexaoPerito/autenticaResponse")]
        ConexaoPerito.ConexaoPeritoServico.UsuarioModel autentica(string login, string senha, string versao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/autentica", ReplyAction="http://tempuri.org/IConexaoPerito/autenticaResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.UsuarioModel> autenticaAsync(string login, string senha, string versao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentes", ReplyAction="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentesResponse")]
        ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[] listaAssinaturasPendentes(string filtro, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentes", ReplyAction="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentesResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[]> listaAssinaturasPendentesAsync(string filtro, string login, string senha);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaLaudoAssintar", ReplyAction="http://tempuri.org/IConexaoPerito/buscaLaudoAssintarResponse")]
        ConexaoPerito.ConexaoPeritoServico.LaudoAssinarModel buscaLaudoAssintar(int REQ_ID, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaLaudoAssintar", ReplyAction="http://tempuri.org/IConexaoPerito/buscaLaudoAssintarResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.LaudoAssinarModel> buscaLaudoAssintarAsync(int REQ_ID, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaErrataAssinar", ReplyAction="http://tempuri.org/IConexaoPerito/buscaErrataAssinarResponse")]
        ConexaoPerito.ConexaoPeritoServico.ErrataAssinarModel buscaErrataAssinar(int LER_ID, string login, string senha);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaErrataAssinar", ReplyAction="http://tempuri.org/IConexaoPerito/buscaErrataAssinarResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.ErrataAssinarModel> buscaErrataAssinarAsync(int LER_ID, string login, string senha);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPorListaReq_id", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPorListaReq_idResponse")]
        int buscaPorListaReq_id(int req_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPorListaReq_id", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPorListaReq_idResponse")]
        System.Threading.Tasks.Task<int> buscaPorListaReq_idAsync(int req_id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaErrataPorListaReq_id", ReplyAction="http://tempuri.org/IConexaoPerito/buscaErrataPorListaReq_idResponse")]
        int buscaErrataPorListaReq_id(int req_id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaErrataPorListaReq_id", ReplyAction="http://tempuri.org/IConexaoPerito/buscaErrataPorListaReq_idResponse")]
        System.Threading.Tasks.Task<int> buscaErrataPorListaReq_idAsync(int req_id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaErrataPorListaLerId", ReplyAction="http://tempuri.org/IConexaoPerito/buscaErrataPorListaLerIdResponse")]
        int buscaErrataPorListaLerId(int ler_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaErrataPorListaLerId", ReplyAction="http://tempuri.org/IConexaoPerito/buscaErrataPorListaLerIdResponse")]
        System.Threading.Tasks.Task<int> buscaErrataPorListaLerIdAsync(int ler_id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPorAssinatura", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPorAssinaturaResponse")]
        ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[] buscaPorAssinatura(int req_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPorAssinatura", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPorAssinaturaResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[]> buscaPorAssinaturaAsync(int req_id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPorAssinaturaFuncionario", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPorAssinaturaFuncionarioResponse")]
        string buscaPorAssinaturaFuncionario(string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPorAssinaturaFuncionario", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPorAssinaturaFuncionarioResponse")]
        System.Threading.Tasks.Task<string> buscaPorAssinaturaFuncionarioAsync(string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasLaudo", ReplyAction="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasLaudoResponse")]
        string[] buscaTodasAssinaturasLaudo(int req_id, string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasLaudo", ReplyAction="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasLaudoResponse")]
        System.Threading.Tasks.Task<string[]> buscaTodasAssinaturasLaudoAsync(int req_id, string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasErrata", ReplyAction="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasErrataResponse")]
        string[] buscaTodasAssinaturasErrata(int ler_id, string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasErrata", ReplyAction="http://tempuri.org/IConexaoPerito/buscaTodasAssinaturasErrataResponse")]
        System.Threading.Tasks.Task<string[]> buscaTodasAssinaturasErrataAsync(int ler_id, string login);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentesNovo", ReplyAction="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentesNovoResponse")]
        ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[] listaAssinaturasPendentesNovo(string filtro, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentesNovo", ReplyAction="http://tempuri.org/IConexaoPerito/listaAssinaturasPendentesNovoResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[]> listaAssinaturasPendentesNovoAsync(string filtro, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaAssinaturasErratasPendentesNovo", ReplyAction="http://tempuri.org/IConexaoPerito/listaAssinaturasErratasPendentesNovoResponse")]
        ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[] listaAssinaturasErratasPendentesNovo(string filtro, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaAssinaturasErratasPendentesNovo", ReplyAction="http://tempuri.org/IConexaoPerito/listaAssinaturasErratasPendentesNovoResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.ListaAssinaturaModel[]> listaAssinaturasErratasPendentesNovoAsync(string filtro, string login, string senha);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaLaudosEnvio", ReplyAction="http://tempuri.org/IConexaoPerito/listaLaudosEnvioResponse")]
        ConexaoPerito.ConexaoPeritoServico.EnvioRemessaModel[] listaLaudosEnvio(int TEX_ID, int REQ_ANO, int REG_ID, 
                int REQ_NR, string LOGIN, string SENHA);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/listaLaudosEnvio", ReplyAction="http://tempuri.org/IConexaoPerito/listaLaudosEnvioResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.EnvioRemessaModel[]> listaLaudosEnvioAsync(
                    int TEX_ID, int REQ_ANO, int REG_ID, int REQ_NR, string LOGIN, string SENHA);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaTipoExameConexao", ReplyAction="http://tempuri.org/IConexaoPerito/buscaTipoExameConexaoResponse")]
        ConexaoPerito.ConexaoPeritoServico.TipoExameSistemaModel[] buscaTipoExameConexao();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaTipoExameConexao", ReplyAction="http://tempuri.org/IConexaoPerito/buscaTipoExameConexaoResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.TipoExameSistemaModel[]> buscaTipoExameConexaoAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaEmailporRegId", ReplyAction="http://tempuri.org/IConexaoPerito/buscaEmailporRegIdResponse")]
        string buscaEmailporRegId(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaEmailporRegId", ReplyAction="http://tempuri.org/IConexaoPerito/buscaEmailporRegIdResponse")]
        System.Threading.Tasks.Task<string> buscaEmailporRegIdAsync(int REQ_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaRequisicaoPorID", ReplyAction="http://tempuri.org/IConexaoPerito/buscaRequisicaoPorIDResponse")]
        string buscaRequisicaoPorID(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaRequisicaoPorID", ReplyAction="http://tempuri.org/IConexaoPerito/buscaRequisicaoPorIDResponse")]
        System.Threading.Tasks.Task<string> buscaRequisicaoPorIDAsync(int REQ_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPdfLaudoPorRequisicao", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPdfLaudoPorRequisicaoResponse")]
        byte[] buscaPdfLaudoPorRequisicao(int REQ_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPdfLaudoPorRequisicao", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPdfLaudoPorRequisicaoResponse")]
        System.Threading.Tasks.Task<byte[]> buscaPdfLaudoPorRequisicaoAsync(int REQ_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaRqtTpPorReqId", ReplyAction="http://tempuri.org/IConexaoPerito/buscaRqtTpPorReqIdResponse")]
        int buscaRqtTpPorReqId(int REQ_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaRemessaOnline", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaRemessaOnlineResponse")]
        ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[] VerificaRemessaOnline(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaRemessaOnline", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaRemessaOnlineResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[]> VerificaRemessaOnlineAsync(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvio", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvioResponse")]
        ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[] VerificaRemessaEnvio(int CRE_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvio", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvioResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[]> VerificaRemessaEnvioAsync(int CRE_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaCreIdEnvio", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaCreIdEnvioResponse")]
        ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[] VerificaCreIdEnvio(int CAS_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaCreIdEnvio", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaCreIdEnvioResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[]> VerificaCreIdEnvioAsync(int CAS_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvioValida", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvioValidaResponse")]
        ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[] VerificaRemessaEnvioValida(int CRE_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvioValida", ReplyAction="http://tempuri.org/IConexaoPerito/VerificaRemessaEnvioValidaResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[]> VerificaRemessaEnvioValidaAsync(int CRE_ID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/AlterarStatus", ReplyAction="http://tempuri.org/IConexaoPerito/AlterarStatusResponse")]
        void AlterarStatus(int REQ_ID, int STT_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/AlterarStatus", ReplyAction="http://tempuri.org/IConexaoPerito/AlterarStatusResponse")]
        System.Threading.Tasks.Task AlterarStatusAsync(int REQ_ID, int STT_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaporREQID_Remessa", ReplyAction="http://tempuri.org/IConexaoPerito/buscaporREQID_RemessaResponse")]
        ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[] buscaporREQID_Remessa(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaporREQID_Remessa", ReplyAction="http://tempuri.org/IConexaoPerito/buscaporREQID_RemessaResponse")]
        System.Threading.Tasks.Task<ConexaoPerito.ConexaoPeritoServico.RequisitanteModel[]> buscaporREQID_RemessaAsync(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/Tramitar", ReplyAction="http://tempuri.org/IConexaoPerito/TramitarResponse")]
        void Tramitar(int CAS_ID, int REQ_ID, int OPE_ID, int tipoTramitacao, string LOGIN, string SENHA);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/Tramitar", ReplyAction="http://tempuri.org/IConexaoPerito/TramitarResponse")]
        System.Threading.Tasks.Task TramitarAsync(int CAS_ID, int REQ_ID, int OPE_ID, int tipoTramitacao, string LOGIN, string SENHA);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPdfPorReq_id", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPdfPorReq_idResponse")]
        byte[] buscaPdfPorReq_id(int req_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPdfPorReq_id", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPdfPorReq_idResponse")]
        System.Threading.Tasks.Task<byte[]> buscaPdfPorReq_idAsync(int req_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPdfErrataPorLER_ID", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPdfErrataPorLER_IDResponse")]
        byte[] buscaPdfErrataPorLER_ID(int LER_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/buscaPdfErrataPorLER_ID", ReplyAction="http://tempuri.org/IConexaoPerito/buscaPdfErrataPorLER_IDResponse")]
        System.Threading.Tasks.Task<byte[]> buscaPdfErrataPorLER_IDAsync(int LER_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/LaudoAssinadoPerito", ReplyAction="http://tempuri.org/IConexaoPerito/LaudoAssinadoPeritoResponse")]
        void LaudoAssinadoPerito(int REQ_ID, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/LaudoAssinadoPerito", ReplyAction="http://tempuri.org/IConexaoPerito/LaudoAssinadoPeritoResponse")]
        System.Threading.Tasks.Task LaudoAssinadoPeritoAsync(int REQ_ID, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/ErrataAssinadaPerito", ReplyAction="http://tempuri.org/IConexaoPerito/ErrataAssinadaPeritoResponse")]
        void ErrataAssinadaPerito(int REQ_ID, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/ErrataAssinadaPerito", ReplyAction="http://tempuri.org/IConexaoPerito/ErrataAssinadaPeritoResponse")]
        System.Threading.Tasks.Task ErrataAssinadaPeritoAsync(int REQ_ID, string login, string senha);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/verificaCarimboLaudo", ReplyAction="http://tempuri.org/IConexaoPerito/verificaCarimboLaudoResponse")]
        System.Nullable<bool> verificaCarimboLaudo(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/verificaCarimboLaudo", ReplyAction="http://tempuri.org/IConexaoPerito/verificaCarimboLaudoResponse")]
        System.Threading.Tasks.Task<System.Nullable<bool>> verificaCarimboLaudoAsync(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/verificaCarimboErrata", ReplyAction="http://tempuri.org/IConexaoPerito/verificaCarimboErrataResponse")]
        System.Nullable<bool> verificaCarimboErrata(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/verificaCarimboErrata", ReplyAction="http://tempuri.org/IConexaoPerito/verificaCarimboErrataResponse")]
        System.Threading.Tasks.Task<System.Nullable<bool>> verificaCarimboErrataAsync(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/registraCarimboLaudo", ReplyAction="http://tempuri.org/IConexaoPerito/registraCarimboLaudoResponse")]
        void registraCarimboLaudo(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/registraCarimboLaudo", ReplyAction="http://tempuri.org/IConexaoPerito/registraCarimboLaudoResponse")]
        System.Threading.Tasks.Task registraCarimboLaudoAsync(int REQ_ID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/ConexaoPeritoVersion", ReplyAction="http://tempuri.org/IConexaoPerito/ConexaoPeritoVersionResponse")]
        string ConexaoPeritoVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConexaoPerito/ConexaoPeritoVersion", ReplyAction="http://tempuri.org/IConexaoPerito/ConexaoPeritoVersionResponse")]
        System.Threading.Tasks.Task<string> ConexaoPeritoVersionAsync();
    }
}
