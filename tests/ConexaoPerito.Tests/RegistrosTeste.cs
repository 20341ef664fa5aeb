using System;
using System.Configuration;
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
            string arquivo = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            string original = File.ReadAllText(arquivo);
            try
            {
                var configuracao = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = arquivo }, ConfigurationUserLevel.None);
                configuracao.AppSettings.Settings.Add("talsalia.conexaoperito.assinatura.carimbo", "LLX=10; llx=20 ;imagem=sim=nao; ury=abc");
                configuracao.Save();
                ConfigurationManager.RefreshSection("appSettings");
                var dados = new DadosCarimbo();

                Assert.Equal(20, dados.llx);
                Assert.False(dados.imagem);
                Assert.Equal(150, dados.ury);
                Assert.Equal(0, dados.lly);
            }
            finally
            {
                File.WriteAllText(arquivo, original);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
    }
}
