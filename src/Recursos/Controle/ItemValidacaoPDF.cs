namespace Recursos.Controle
{
    /// <summary>
    /// Interface de validação de itens de documento assinado.
    /// </summary>
    public interface ItemValidacaoPDF
    {
        /// <summary>
        /// Implementations return an error message for the given validation data.
        /// </summary>
        string checaErro(DadosValidacao dados);
    }
}
