namespace Recursos.Controle
{
    /// <summary>
    /// Dados entregues a cada <see cref="ItemValidacaoPDF"/> na validação de um documento assinado.
    /// </summary>
    public class DadosValidacao
    {
    }
}
