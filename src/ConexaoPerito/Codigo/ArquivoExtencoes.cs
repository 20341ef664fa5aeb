using System;
using System.Diagnostics;
using System.IO;

namespace ConexaoPerito.Codigo
{
    public static class ArquivoExtencoes
    {
        /// <summary>
        /// Grava o conteúdo em caminho, substituindo o arquivo se ele existir.
        /// </summary>
        public static void salvaEmDisco(byte[] conteudo, string caminho)
        {
            File.WriteAllBytes(caminho, conteudo);
        }

        /// <summary>
        /// Abre o PDF no visualizador do sistema. O arquivo fica na pasta temporária do sistema,
        /// fora de %APPDATA%\Conexao Perito, porque os assinadores esvaziam aquela pasta logo
        /// depois desta chamada, com o visualizador ainda aberto.
        /// </summary>
        public static void visualizadorPdfPorByte(byte[] pdf)
        {
            string caminho = Path.Combine(Path.GetTempPath(), "Conexao Perito " + Guid.NewGuid().ToString("N") + ".pdf");
            salvaEmDisco(pdf, caminho);

            // Fora do Windows a abertura de documentos pelo shell do Mono falha; o xdg-open
            // escolhe o visualizador padrão.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start(caminho);
            else
                Process.Start("xdg-open", "\"" + caminho + "\"");
        }
    }
}
