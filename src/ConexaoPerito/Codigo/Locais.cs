using System;

namespace ConexaoPerito.Codigo
{
    public static class Locais
    {
        /// <summary>
        /// Pasta dos logs, dentro de %APPDATA%\Conexao Perito. É uma subpasta porque a limpeza do
        /// assinador de erratas apaga os arquivos que ficam direto na pasta base.
        /// </summary>
        public static string montaPathLogs()
        {
            return Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito") + @"\logs";
        }
    }
}
