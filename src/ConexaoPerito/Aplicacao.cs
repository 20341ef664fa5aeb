using System.Configuration;
using ConexaoPerito.ConexaoPeritoServico;

namespace ConexaoPerito
{
    /// <summary>
    /// Estado da aplicação compartilhado pelas telas e pelos assinadores: o cliente do serviço, o
    /// usuário logado e o endereço HTTP que recebe os arquivos assinados.
    /// </summary>
    public static class Aplicacao
    {
        public static ConexaoPeritoClient conexaoPeritoWcf = new ConexaoPeritoClient();

        public static Usuario usuario;

        public static string urlConexaoPeritoHttp = ConfigurationManager.AppSettings["urlConexaoPeritoHttp"];
    }

    /// <summary>
    /// Credenciais do perito logado, repassadas ao serviço em cada chamada.
    /// </summary>
    public class Usuario
    {
        public string login { get; set; }
        public string senha { get; set; }
    }
}
