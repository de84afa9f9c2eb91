using System;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.WinFormQuote;
using PublicLib.Struct;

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
            form.Shown += delegate
            {
                container.LoadMarket();
                container.SetCustomizeCodes("Ag(T+D),Au(T+D),mAu(T+D),AUD/USD,EUR/USD");
                container.ShowSingleQuote("Au(T+D)", CycleType.Day);
            };
            Timer prices = new Timer { Interval = 1000, Enabled = true };
            prices.Tick += delegate { form.Text = "QuoteHost  " + container.QueryRealtimePrice("AUD/USD,EUR/USD"); };
            Application.Run(form);
        }
    }
}
