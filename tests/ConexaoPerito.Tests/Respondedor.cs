using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace ConexaoPerito.Tests
{
    /// <summary>
    /// Answers the program's dialogs while a test runs on this thread: picks the certificate with
    /// the given CN or subject in the certificate picker (or cancels it when that is null) and closes every
    /// message box, adding its caption to the given list.
    /// </summary>
    internal sealed class Respondedor : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly string certificado;
        private readonly List<string> mensagens;

        public Respondedor(string certificado, List<string> mensagens)
        {
            this.certificado = certificado;
            this.mensagens = mensagens;
            timer.Tick += (s, e) => responde();
            timer.Start();
        }

        private void responde()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                var lista = form.Controls.OfType<ListView>().FirstOrDefault();
                if (lista != null)
                {
                    foreach (ListViewItem item in lista.Items)
                    {
                        var cert = (X509Certificate2)item.Tag;
                        item.Selected = cert.GetNameInfo(X509NameType.SimpleName, false) == certificado || cert.Subject == certificado;
                    }
                    form.DialogResult = lista.SelectedItems.Count > 0 ? DialogResult.OK : DialogResult.Cancel;
                }
                else
                {
                    mensagens.Add(form.Text);
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
