/*
 * UI tests of the GraphicControl K-line chart, hosted in an 800×600 form and loaded with Au(T+D)
 * daily bars. The xUnit QuoteLink collection keeps these tests from running in parallel with other
 * tests in that collection. Expected bars come from the data rows that QuoteLinkTests.Rows reads,
 * or from fixed figures of that data. Each test drives the chart as a user would, raising
 * protected mouse and key handlers through UiHelper and reflection. It then checks the chart's bar
 * list, selection, panes and private fields.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl;
using CalroVel.WinFormQuote;
using GraphicsLib;
using PublicLib.Struct;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    /// <summary>
    /// The K-line chart on the bars the link brings from the stand-in server.
    /// </summary>
    [Collection("QuoteLink")]
    public class ChartTests
    {
        private static void WithChart(Action<GraphicControl> test)
        {
            using (Form form = new Form { ClientSize = new Size(800, 600) })
            {
                GraphicControl chart = new GraphicControl { Dock = DockStyle.Fill };
                form.Controls.Add(chart);
                form.Show();
                // The tests read _ListQDays straight after Load, so they rely on the bars being
                // present when Load returns.
                chart.Load("Au(T+D)", CycleType.日线);
                test(chart);
            }
        }

        [Fact]
        public void BarsFromTheLinkReachTheChartAndACycleChangeLoadsThatCycle()
        {
            WithChart(chart =>
            {
                // The first 8 rows of Au(T+D) make up its first day. The first daily bar must open
                // at the first price, close at the last, and span their maximum and minimum.
                float[] firstDay = QuoteLinkTests.Rows("Au(T+D)").Take(8).Select(f => float.Parse(f[4], CultureInfo.InvariantCulture)).ToArray();
                Assert.True(chart._ListQDays.Count >= 15);
                Assert.Equal(20261109u, chart._ListQDays[0].date);
                Assert.Equal(new[] { firstDay.First(), firstDay.Max(), firstDay.Min(), firstDay.Last() }, new[] { chart._ListQDays[0].Open, chart._ListQDays[0].High, chart._ListQDays[0].Low, chart._ListQDays[0].Close });
                // Bars are told apart by date, so a lookup finds the bar asked for.
                Assert.Equal(1, chart._ListQDays.IndexOf(chart._ListQDays[1]));
                Assert.True(chart._ListQDays[0] != chart._ListQDays[1]);
                Assert.False(chart._ListQDays[0] == null);
                chart.ChangeCycle(CycleType.周线);
                Assert.Equal(CycleType.周线, chart.Cycle);
                // After the switch to 周线, each bar's date, parsed as yyyyMMdd, must fall on a
                // Monday, so weekly bars are dated by the start of their week.
                Assert.All(chart._ListQDays, bar => Assert.Equal(DayOfWeek.Monday, DateTime.ParseExact(bar.date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).DayOfWeek));
                // A market list loads the last code of the last market.
                PublicLib.GoldMarket first = new PublicLib.GoldMarket(), last = new PublicLib.GoldMarket();
                first.listIndex.Add(new PublicLib.Q_Index { code = "EUR/USD" });
                last.listIndex.AddRange(new[] { new PublicLib.Q_Index { code = "AUD/USD" }, new PublicLib.Q_Index { code = "Ag(T+D)" } });
                chart.LoadMsg(new System.Collections.Generic.List<PublicLib.GoldMarket> { first, last });
                // _index is a private field of KlineControl, so it is read by reflection.
                Assert.Equal("Ag(T+D)", ((PublicLib.Q_Index)typeof(KlineControl).GetField("_index", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart)).code);
            });
        }

        [Fact]
        public void ArrowKeysMoveTheSelectedBarFromNoSelection()
        {
            WithChart(chart =>
            {
                Message msg = new Message();
                // Traced: from -1 (no selection) Right gives 1, then each Left takes one off, 1 →
                // 0 → -1 → -2. The test pins these values, including the value below -1.
                Assert.Equal(-1, chart.SelectedKIndex);
                chart.SetCmdKey(ref msg, Keys.Right);
                Assert.Equal(1, chart.SelectedKIndex);
                chart.SetCmdKey(ref msg, Keys.Left);
                chart.SetCmdKey(ref msg, Keys.Left);
                chart.SetCmdKey(ref msg, Keys.Left);
                Assert.Equal(-2, chart.SelectedKIndex);
                // Other keys go on to the host: Tab and shortcuts are not swallowed.
                Assert.False((bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, new object[] { msg, Keys.Tab }));

                graphicView main = chart.ChartView._mapping[0];
                // The mouse is placed at main.XOf(3), 50 pixels below the main pane's top; this
                // must select bar 3 and put K_CI_XRTemp at that same x.
                UiHelper.Raise(chart.ChartView, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, main.XOf(3), main.Top + 50, 0));
                Assert.Equal(3, chart.SelectedKIndex);
                Assert.Equal(main.XOf(3), main.K_CI_XRTemp);
                // Single also checks that the chart holds exactly one tip control.
                GraphicsLib.trendBase.KlineMinuteTips tip = chart.Controls.OfType<GraphicsLib.trendBase.KlineMinuteTips>().Single();
                Assert.True(tip.Visible);
                // The tip keeps the MA rows the mouse-move code adds for the main pane.
                Assert.Contains(((ktip)UiHelper.Field<object[]>(tip, "_oCodes")[0]).others.Values, row => row.StartsWith("MA"));
            });
        }

        [Fact]
        public void ClickingAnIndicatorTabInTheToolbarSwitchesTheIndicatorPane()
        {
            WithChart(chart =>
            {
                GraphicsLib.trendBase.UCZiBiaoToolBar toolbar = chart._ZBtoolBar;
                // The private _tabs list gives each tab's rect, so the click lands at the centre
                // of the BOLL tab, after a check that this rect lies inside the toolbar.
                var boll = UiHelper.Field<GraphicsLib.trendBase.UCZiBiaoToolBar.GroupOfTabStructure>(toolbar, "_tabs").Single(t => t.name == "BOLL");
                Assert.True(toolbar.ClientRectangle.Contains(boll.rect));
                UiHelper.Raise(toolbar, "OnMouseClick", UiHelper.Mouse(boll.rect.X + boll.rect.Width / 2, boll.rect.Y + boll.rect.Height / 2));
                Assert.Equal("BOLL", chart.GetIndiName());
                // Pane 2 of _mapping must take BOLL's id and its three output lines, in the order
                // MID, UPPER, LOWER.
                Assert.Equal("BOLL", chart.ChartView._mapping[2].K_ID);
                Assert.Equal(new[] { "MID", "UPPER", "LOWER" }, chart.ChartView._mapping[2].outputFunction.outVarNameList);
            });
        }

        [Fact]
        public void DoubleClickInTheIntradayViewSwitchesToDailyAndADragDrawsAUserLine()
        {
            WithChart(chart =>
            {
                chart.ChangeCycle(CycleType.分时);
                UiHelper.Raise(chart.ChartView, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(CycleType.日线, chart.Cycle);

                // With isShowUserLine set, a left drag from (100, 100) to (200, 150) must leave
                // one user line whose second event point is the mouse-up position.
                chart.isShowUserLine = true;
                UiHelper.Raise(chart.ChartView, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                UiHelper.Raise(chart.ChartView, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 200, 150, 0));
                // User lines live on the main pane, which is cast to graphicRegionView to reach
                // UserLines.
                graphicRegionView main = (graphicRegionView)chart.ChartView._mapping[0];
                Assert.Equal(new Point(200, 150), (Point)main.UserLines.Single().ULI.alEvents[1]);
            });
        }

        [Fact]
        public void SetIndicsWritesOnePngPerIndicator()
        {
            WithChart(chart =>
            {
                string[] files = new[] { "WR", "CCI" }.Select(n => CommonMethod.GetExePath("img_up_gzip\\" + n + "GoldGZIP.png")).ToArray();
                // The old PNGs are deleted first, so the assert only sees files written by this
                // SetIndics call.
                foreach (string file in files)
                    File.Delete(file);
                chart.SetIndics(new System.Collections.Generic.List<string> { "WR", "CCI" });
                // Every 7th pixel is sampled, about a seventh of the image, and more than one
                // distinct colour must appear. Here x is i*7 mod width and y is i*7 div width;
                // with width 100, i = 14 gives (98, 0) and i = 15 gives (5, 1).
                Assert.All(files, file =>
                {
                    // The picture holds the bars and lines, not only the background.
                    using (Bitmap png = new Bitmap(file))
                        Assert.True(Enumerable.Range(0, png.Width * png.Height / 7).Select(i => png.GetPixel(i * 7 % png.Width, i * 7 / png.Width)).Distinct().Count() > 1);
                });
                // The last name in the list passed to SetIndics stays as the current indicator.
                Assert.Equal("CCI", chart.GetIndiName());
            });
        }

        [Fact]
        public void ShowSingleQuoteShowsTheCodeInThePageChartAtTheCycleAskedFor()
        {
            QuoteListTests.WithPage(page =>
            {
                ((QuoteMainContainer)page.Parent).ShowSingleQuote("Ag(T+D)", CycleType.Week);
                // The chart sits inside the page's 多品种走势图Control and is reached through two
                // private fields.
                GraphicControl chart = UiHelper.Field<GraphicControl>(UiHelper.Field<多品种走势图Control>(page, "multiquoteChart1"), "graphicControl1");
                Assert.Equal(CycleType.周线, chart.Cycle);
                Assert.Equal(5797f, chart._ListQDays[0].Open);
                // The CycleType.Week request shows as 周线, and bar 1 is dated to a Monday like
                // other weekly bars.
                Assert.Equal(DayOfWeek.Monday, DateTime.ParseExact(chart._ListQDays[1].date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).DayOfWeek);
            });
        }
    }
}
