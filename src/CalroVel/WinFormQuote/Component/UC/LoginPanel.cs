using System;
using System.Windows.Forms;

namespace CalroVel.WinFormQuote.Component.UC
{
    /// <summary>
    /// Stand-in for the host's sign-in panel: sign-in is the host's service and is not rebuilt
    /// here. It only keeps the status callback the container hands it.
    /// </summary>
    public class LoginPanel : UserControl
    {
        private readonly Action<string, string> loginStatus;

        public LoginPanel(Action<string, string> loginStatus)
        {
            this.loginStatus = loginStatus;
        }
    }
}
