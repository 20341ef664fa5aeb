using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using ConexaoPerito.ConexaoPeritoServico;

namespace ConexaoPerito
{
    /// <summary>
    /// Constrói o e-mail com cópia do laudo para envio ao SEAP.
    /// Responsável apenas por montar o MailMessage — não envia, não conhece SMTP.
    /// </summary>
    public class LaudoEmailService
    {
        private readonly IConexaoPerito _wcf;

        public LaudoEmailService(IConexaoPerito wcf)
        {
            _wcf = wcf;
        }

        /// <summary>
        /// Monta o e-mail com o PDF do laudo anexado para envio ao SEAP.
        /// </summary>
        /// <param name="reqId">ID da requisição</param>
        /// <param name="destinatario">Endereço de e-mail do destinatário</param>
        /// <param name="nomeApresentacao">Nome de quem enviou, citado no corpo do e-mail</param>
        public MailMessage CriarEmailSEAP(int reqId, string destinatario, string nomeApresentacao)
        {
            // The protocol number returned here names the attachment and appears in the sender
            // name, subject and body.
            var numeroProtocolo = _wcf.buscaRequisicaoPorID(reqId);
            var laudoFileName = "Laudo_" + numeroProtocolo + ".pdf";

            var mail = new MailMessage();
            mail.To.Add(destinatario);
            mail.From = new MailAddress("laudo@sistema.example", "Envio de Laudo Protocolo " + numeroProtocolo, Encoding.UTF8);
            mail.Subject = "Cópia de Laudo \u2014 Protocolo " + numeroProtocolo;
            mail.SubjectEncoding = Encoding.UTF8;
            // The text is HTML-encoded because the body is sent as HTML; a name containing "<" or
            // "&" shows literally instead of becoming markup.
            mail.Body = WebUtility.HtmlEncode("Segue em anexo cópia do Laudo do protocolo: " + numeroProtocolo + ", enviado por " + nomeApresentacao + ".");
            mail.BodyEncoding = Encoding.UTF8;
            mail.IsBodyHtml = true;
            mail.Priority = MailPriority.High;
            var pdfFile = _wcf.buscaPdfLaudoPorRequisicao(reqId);
            // The stream is not disposed here; it stays open until the caller disposes the
            // returned message.
            mail.Attachments.Add(new Attachment(new MemoryStream(pdfFile), laudoFileName, "application/pdf"));
            return mail;
        }
    }
}
