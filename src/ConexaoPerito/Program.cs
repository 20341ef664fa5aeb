/*
 * Logs the user in before any window opens, then runs the main form. Main loops on a login dialog
 * until the service accepts the credentials or the user cancels. A connection error or a null user
 * from autentica asks again rather than exiting. Only after success are login and senha stored in
 * Aplicacao.usuario, which FrmPrincipal reads for every service call, so it is set before
 * Application.Run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ConexaoPerito.ConexaoPeritoServico;

namespace ConexaoPerito
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Under Mono a blocking service call waits for work that the client posts to the
            // current synchronization context; with the UI thread's context it would never run.
            WindowsFormsSynchronizationContext.AutoInstall = false;

            // Os assinadores baixam e gravam os PDFs nesta pasta.
            Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%APPDATA%\\Conexao Perito") + @"\temp");

            while (true)
            {
                string login, senha;
                // Cancelling the dialog leaves Main without showing the main form.
                if (!pedeLogin(out login, out senha))
                    return;

                UsuarioModel usuarioModel = null;
                try
                {
                    // The application's version is sent along with the credentials. A non-null
                    // UsuarioModel is the only sign of success used here; its fields are not read.
                    usuarioModel = Aplicacao.conexaoPeritoWcf.autentica(login, senha, Application.ProductVersion);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Não foi possível conectar ao serviço.\n" + ex.Message, "Atenção");
                    continue;
                }

                if (usuarioModel == null)
                {
                    MessageBox.Show("Login ou senha inválidos.", "Atenção");
                    continue;
                }

                Aplicacao.usuario = new Usuario { login = login, senha = senha };
                break;
            }

            Application.Run(new FrmPrincipal());
        }

        /// <summary>
        /// Pede login e senha; false quando o usuário cancela.
        /// </summary>
        private static bool pedeLogin(out string login, out string senha)
        {
            using (var form = new Form { Text = "Conexão Perito - Login", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new System.Drawing.Size(260, 130) })
            {
                var txtLogin = new TextBox { Left = 80, Top = 15, Width = 160 };
                var txtSenha = new TextBox { Left = 80, Top = 45, Width = 160, UseSystemPasswordChar = true };
                var btnEntrar = new Button { Text = "Entrar", Left = 80, Top = 85, DialogResult = DialogResult.OK };
                var btnCancelar = new Button { Text = "Cancelar", Left = 165, Top = 85, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] {
                    new Label { Text = "Login:", Left = 15, Top = 18, Width = 60 }, txtLogin,
                    new Label { Text = "Senha:", Left = 15, Top = 48, Width = 60 }, txtSenha,
                    btnEntrar, btnCancelar });
                // AcceptButton and CancelButton map Enter and Esc to the two buttons. Their
                // DialogResult closes the modal dialog with OK or Cancel, and closing it from the
                // title bar also gives Cancel.
                form.AcceptButton = btnEntrar;
                form.CancelButton = btnCancelar;

                bool ok = form.ShowDialog() == DialogResult.OK;
                // The login is trimmed, but the password is kept exactly as typed. Both are read
                // even on cancel, so the out parameters are always assigned.
                login = txtLogin.Text.Trim();
                senha = txtSenha.Text;
                return ok;
            }
        }
    }
}
