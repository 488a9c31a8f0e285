using System;
using System.Drawing;
using System.Windows.Forms;
using BwWrapper;

namespace BwLoginCtrl
{
    /// <summary>
    /// The login box of the integrator. Login checks the user name and password against the document
    /// server (ValneTixBLL.Login at ValneTixBLL.EndPoint) and raises Login with the outcome.
    /// </summary>
    public class BwLogin : UserControl
    {
        private Label lblUser = new Label();
        private TextBox txtUser = new TextBox();
        private Label lblPassword = new Label();
        private TextBox txtPassword = new TextBox();
        private Button btnLogin = new Button();
        private Label lblStatus = new Label();

        /// <summary>
        /// Handlers get the entered user name and password on failure too.
        /// </summary>
        public class LoginArgs : EventArgs
        {
            public readonly bool loginStatus;
            public readonly string username;
            public readonly string password;

            public LoginArgs(bool LoginStatus, string Username, string Password)
            {
                loginStatus = LoginStatus;
                username = Username;
                password = Password;
            }
        }

        public delegate void LoginEventHandler(object sender, LoginArgs e);
        public event LoginEventHandler Login;

        public BwLogin()
        {
            lblUser.SetBounds(12, 14, 80, 20);
            lblUser.Text = "User name";
            txtUser.SetBounds(96, 12, 170, 20);
            txtUser.Name = "txtUser";
            lblPassword.SetBounds(12, 42, 80, 20);
            lblPassword.Text = "Password";
            txtPassword.SetBounds(96, 40, 170, 20);
            txtPassword.Name = "txtPassword";
            txtPassword.UseSystemPasswordChar = true;
            btnLogin.SetBounds(191, 68, 75, 23);
            btnLogin.Name = "btnLogin";
            btnLogin.Text = "Login";
            btnLogin.Click += new EventHandler(btnLogin_Click);
            txtPassword.KeyDown += new KeyEventHandler(txtPassword_KeyDown);
            lblStatus.SetBounds(12, 96, 254, 30);
            lblStatus.ForeColor = Color.Red;
            Controls.AddRange(new Control[] { lblUser, txtUser, lblPassword, txtPassword, btnLogin, lblStatus });
            BorderStyle = BorderStyle.FixedSingle;
            Size = new Size(280, 132);
        }

        void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box acts as the Login button.
            if (e.KeyCode == Keys.Enter) btnLogin_Click(btnLogin, EventArgs.Empty);
        }

        void btnLogin_Click(object sender, EventArgs e)
        {
            // An empty user name does nothing and raises no event.
            if (txtUser.Text == "") return;
            // Disabled so it can't be pressed again; the server call runs on the UI thread.
            btnLogin.Enabled = false;
            lblStatus.Text = "";
            Cursor.Current = Cursors.WaitCursor;
            string reason = "";
            ValneTixBLL bll = new ValneTixBLL(ValneTixBLL.EndPoint);
            bool ok = bll.Login(txtUser.Text, txtPassword.Text, ref reason);
            // The session is closed at once, since the call only checks the credentials.
            bll.Logout();
            Cursor.Current = Cursors.Default;
            // The server's reason shows only on failure; it was cleared before the call.
            if (!ok) lblStatus.Text = reason;
            btnLogin.Enabled = true;
            // Raised for both outcomes; handlers must check loginStatus.
            if (Login != null) Login(this, new LoginArgs(ok, txtUser.Text, txtPassword.Text));
        }

        /// <summary>
        /// Back to a fresh login: the password is cleared and gets the focus.
        /// </summary>
        public void ResetLogin()
        {
            // The user name is kept.
            txtPassword.Text = "";
            btnLogin.Enabled = true;
            Visible = true;
            txtPassword.Focus();
        }
    }
}
