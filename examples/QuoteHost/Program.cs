using System;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.Model;
using CalroVel.Engine.GoldTrade.View.NTControl;
using CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig;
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
        private static readonly Tuple<string, Type>[] Panels =
        {
            Tuple.Create("BIAS", typeof(BIAS)), Tuple.Create("BOLL", typeof(BOLL)), Tuple.Create("CCI", typeof(CciIndicatorConfigControl)),
            Tuple.Create("DMA", typeof(DMA)), Tuple.Create("DMI", typeof(DMI)), Tuple.Create("MA", typeof(MovingAverageConfig)),
            Tuple.Create("OBV", typeof(OBV)), Tuple.Create("WR", typeof(IndicatorConfigControl2)),
        };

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
            // QuoteHost <indicator> [cycle]: the indicator settings panel a host settings dialog embeds
            Tuple<string, Type> panel = args.Length > 0 ? Array.Find(Panels, t => t.Item1 == args[0]) : null;
            if (panel != null)
            {
                CycleType cycle = args.Length > 1 ? (CycleType)Enum.Parse(typeof(CycleType), args[1]) : CycleType.Day;
                form.Text = "配码设置(" + cycle.ToCycleString() + ")";
                form.ClientSize = new Size(360, 260);
                Control settings = (Control)Activator.CreateInstance(panel.Item2, args[0], cycle);
                // The host listens to the panel's refresh event (its delegate differs per panel)
                // and would recompute its chart; here it notes the save in the caption.
                EventInfo refresh = panel.Item2.GetEvent("RefreshIndicatorConfig");
                ParameterExpression[] parameters = refresh.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                Action saved = () => form.Text = "配码设置(" + cycle.ToCycleString() + ") 已保存";
                refresh.AddEventHandler(settings, Expression.Lambda(refresh.EventHandlerType, Expression.Invoke(Expression.Constant(saved)), parameters).Compile());
                form.Controls.Add(settings);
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
