// Stand-in for X509Certificate2UI and X509SelectionFlag (System.Security.dll), whose
// SelectFromCollection throws NotImplementedException under Mono. Compiled into the program only
// where the OS is not Windows; a Windows build keeps the real dialog.
using System.IO;
using System.Windows.Forms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace System.Security.Cryptography.X509Certificates
{
    public enum X509SelectionFlag
    {
        SingleSelection,
        MultiSelection
    }

    public static class X509Certificate2UI
    {
        /// <summary>
        /// Modal dialog listing each certificate (subject, issuer, valid to). Returns the chosen
        /// ones on OK, or an empty collection on Cancel.
        /// </summary>
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            var escolhidos = new X509Certificate2Collection();
            using (var form = new Form { Text = title, ClientSize = new Drawing.Size(640, 300), StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                var lista = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = selectionFlag == X509SelectionFlag.MultiSelection, Left = 10, Top = 35, Width = 620, Height = 215 };
                lista.Columns.Add("Emitido para", 230);
                lista.Columns.Add("Emitido por", 230);
                lista.Columns.Add("Válido até", 140);
                foreach (X509Certificate2 certificado in certificates)
                    lista.Items.Add(new ListViewItem(new[] { certificado.Subject, certificado.Issuer, certificado.NotAfter.ToString("g") }) { Tag = certificado });

                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 470, Top = 262 };
                var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Left = 555, Top = 262 };
                form.Controls.AddRange(new Control[] { new Label { Text = message, Left = 10, Top = 10, Width = 620 }, lista, ok, cancelar });
                form.AcceptButton = ok;
                form.CancelButton = cancelar;

                if (form.ShowDialog() == DialogResult.OK)
                    foreach (ListViewItem item in lista.SelectedItems)
                        escolhidos.Add(copia((X509Certificate2)item.Tag));
            }
            return escolhidos;
        }

        /// <summary>
        /// An independent copy of a certificate with an RSA private key. Under Mono the store's
        /// certificates hand out one shared key object, which the signer disposes after use (on
        /// Windows each call gets a key of its own); the copy keeps the store's key usable for
        /// the next signing.
        /// </summary>
        private static X509Certificate2 copia(X509Certificate2 certificado)
        {
            var chave = certificado.HasPrivateKey ? certificado.PrivateKey as RSA : null;
            if (chave == null)
                return certificado;

            var pkcs12 = new Pkcs12StoreBuilder().SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc).Build();
            pkcs12.SetKeyEntry("chave", new AsymmetricKeyEntry(DotNetUtilities.GetRsaKeyPair(chave.ExportParameters(true)).Private), new[] { new X509CertificateEntry(DotNetUtilities.FromX509Certificate(certificado)) });
            using (var saida = new MemoryStream())
            {
                pkcs12.Save(saida, "copia".ToCharArray(), new SecureRandom());
                return new X509Certificate2(saida.ToArray(), "copia", X509KeyStorageFlags.Exportable);
            }
        }
    }
}
