using System;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl;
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
            // QuoteHost RDControl <code>: the trend tile the host embeds, beside its container
            if (args.Length == 2 && args[0] == "RDControl")
            {
                RDControl tile = new RDControl { Dock = DockStyle.Fill };
                form.ClientSize = new Size(280, 300);
                form.Controls.Add(tile);
                form.Shown += delegate
                {
                    tile.SetCode(args[1]);
                    tile.AddRequst();
                };
                Application.Run(form);
                return;
            }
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
