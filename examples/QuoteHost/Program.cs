using System;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.WinFormQuote;

namespace QuoteHost
{
    /// <summary>
    /// Plays the host program's part: a window that holds the quote container and makes the
    /// calls a host makes.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "QuoteHost", ClientSize = new Size(1200, 700) };
            QuoteMainContainer container = new QuoteMainContainer { Dock = DockStyle.Fill };
            form.Controls.Add(container);
            container.LoadMarket();
            Application.Run(form);
        }
    }
}
