/*
 * Checks two helpers: LogErro keeps at most five .log files in the log folder, and DadosCarimbo
 * reads its stamp position and image flag from an application setting. The setting is read from a
 * config file written for the test and loaded in a separate application domain. Values come back
 * through SetData and GetData.
 */
using System;
using System.IO;
using ConexaoPerito.Codigo;
using ConexaoPerito.Codigo.AssinaturaDigital;
using Xunit;

namespace ConexaoPerito.Tests
{
    public class RegistrosTeste
    {
        [Fact]
        public void LogErroMantemNoMaximoCincoArquivos()
        {
            Environment.SetEnvironmentVariable("APPDATA", Apoio.PastaTemporaria());
            string pasta = Locais.montaPathLogs();
            Directory.CreateDirectory(pasta);
            // Seven old logs plus the new entry start above the limit, so the five left prove that
            // LogErro removes files.
            for (int i = 0; i < 7; i++)
                File.WriteAllText(Path.Combine(pasta, "antigo" + i + ".log"), "");

            new AssinadorLaudo(null).LogErro("mensagem nova");

            var arquivos = new DirectoryInfo(pasta).GetFiles("*.log");
            Assert.Equal(5, arquivos.Length);
            Assert.Contains(arquivos, a => File.ReadAllText(a.FullName).Contains("mensagem nova"));
        }

        [Fact]
        public void DadosCarimboLeAConfiguracao()
        {
            // The setting is read in an application domain of its own, with its own config file.
            string configuracao = Path.Combine(Apoio.PastaTemporaria(), "carimbo.config");
            // The string mixes a repeated key in two cases, stray spaces, a value with two "="
            // signs and a non-numeric number.
            File.WriteAllText(configuracao, "<configuration><appSettings><add key=\"talsalia.conexaoperito.assinatura.carimbo\" value=\"LLX=10; llx=20 ;imagem=sim=nao; ury=abc\" /></appSettings></configuration>");
            var dominio = AppDomain.CreateDomain("carimbo", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configuracao });
            try
            {
                dominio.DoCallBack(leDadosCarimbo);
                // The expected values show that llx=20 is taken over LLX=10 and that
                // "imagem=sim=nao" gives false. They also show that ury=abc leaves 150 and that
                // the missing lly leaves 0.
                Assert.Equal(new object[] { 20, false, 150, 0 }, (object[])dominio.GetData("valores"));
            }
            finally
            {
                AppDomain.Unload(dominio);
            }
        }

        private static void leDadosCarimbo()
        {
            var dados = new DadosCarimbo();
            // The values are boxed into an object array, so they can cross back to the test's
            // domain through SetData.
            AppDomain.CurrentDomain.SetData("valores", new object[] { dados.llx, dados.imagem, dados.ury, dados.lly });
        }
    }
}
