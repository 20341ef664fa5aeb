/*
 * Holds the data of one PDF signature, settable only from inside its own assembly, and an
 * exception that carries the list of messages from a failed PDF validation.
 */
using Org.BouncyCastle.X509;
using System;
using System.Diagnostics;

namespace Recursos.Controle
{
    [DebuggerDisplay("Proprietário: {nomeAssinatura}")]
    public class AssinaturaModel
    {
        public string nomeAssinatura { get; internal set; }
        public DateTime dataAssinatura { get; internal set; }
        public bool visivel { get; internal set; }
        public string algoritimoHash { get; internal set; }
        public string algoritimoDigest { get; internal set; }
        /// <summary>
        /// This is the BouncyCastle certificate type, not the one from
        /// System.Security.Cryptography.X509Certificates.
        /// </summary>
        public X509Certificate certificado { get; internal set; }
    }
    public class ErroValidacaoPDF : Exception
    {
        /// <summary>
        /// The array is stored as given, without a copy or a null check.
        /// </summary>
        public ErroValidacaoPDF(string[] erros)
        {
            this.erros = erros;
        }
        public string[] erros { get; private set; }
    }
}
