/*
 * Drives the quote page inside a QuoteMainContainer in a shown form while the shared
 * QuoteLinkFixture keeps the link running. WithPage builds the form, docks the container, shows
 * it, calls LoadMarket and hands the single QuanjingPanel to the test, then cancels the
 * container's requests even if the test throws. The three lists (SingleQuote, SingleQuote1 and
 * SingleQuote2) fill asynchronously, so each test first pumps messages until the expected row
 * counts appear. It then checks cells, colours, menus, layout files and key routing. Tests that
 * change globals or config files restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Engine.GoldTrade.Core;
using CalroVel.Engine.GoldTrade.View.NTControl;
using CalroVel.UI.Grid;
using CalroVel.WinFormQuote;
using PublicLib;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    /// <summary>
    /// Appends each code passed to Update in order, so a test can count the notifications.
    /// </summary>
    class CodeObserver : IObserver
    {
        public readonly List<string> Codes = new List<string>();

        public void Update(string code) { Codes.Add(code); }
    }

    /// <summary>
    /// The page in the container in a host window, its lists filled by the link from the stand-in server.
    /// </summary>
    [Collection("QuoteLink")]
    public class QuoteListTests
    {
        internal static void WithPage(Action<QuanjingPanel> test)
        {
            using (Form form = new Form { ClientSize = new Size(1200, 700) })
            {
                QuoteMainContainer container = new QuoteMainContainer { Dock = DockStyle.Fill };
                form.Controls.Add(container);
                form.Show();
                // LoadMarket runs after the form is shown. Single fails unless exactly one
                // QuanjingPanel is among the container's controls.
                container.LoadMarket();
                QuanjingPanel page = container.Controls.OfType<QuanjingPanel>().Single();
                try
                {
                    test(page);
                }
                finally
                {
                    // Runs in finally so a failing test still cancels the container's requests
                    // before the form is disposed.
                    container.CancleRequst(0);
                }
            }
        }

        /// <summary>
        /// Returns the given column's text from the first row whose column 0 text ends with code,
        /// or null if no row matches. EndsWith is used because column 0 holds more than the code.
        /// </summary>
        private static string Cell(GridView grid, string code, int column)
        {
            Row row = grid.Rows.FirstOrDefault(r => r.Cells[0].Value.ToString().EndsWith(code));
            return row == null ? null : row.Cells[column].Value.ToString();
        }

        [Fact]
        public void PageShowsTheThreeListsFromTheLinkAndPushesUpdateTheForexRow()
        {
            WithPage(page =>
            {
                // Waits until the lists reach 4, 4 and 8 rows.
                UiHelper.Pump(() => page.SingleQuote.GridView.RowCount == 4 && page.SingleQuote1.GridView.RowCount == 4 && page.SingleQuote2.GridView.RowCount == 8);
                Assert.Equal(new[] { "Ag(T+D)", "Au(T+D)", "mAu(T+D)", "Au99.99" }, page.SingleQuote.GridView.Rows.Select(r => r.Cells["colMarketCode"].Value.ToString()));
                // Saves the current AUD/USD text and waits for it to change, which proves that a
                // later push reached the row.
                string last = Cell(page.SingleQuote1.GridView, "AUD/USD", 1);
                UiHelper.Pump(() => Cell(page.SingleQuote1.GridView, "AUD/USD", 1) != last);
                double shown = double.Parse(Cell(page.SingleQuote1.GridView, "AUD/USD", 1), CultureInfo.InvariantCulture);
                // The displayed value must match one of the CSV prices within 1e-6.
                Assert.Contains(QuoteLinkTests.Rows("AUD/USD"), f => Math.Abs(double.Parse(f[4], CultureInfo.InvariantCulture) - shown) < 1e-6);
                // The host's price query answers the prices as the data has them, not widened from float.
                string answer = ((QuoteMainContainer)page.Parent).QueryRealtimePrice("AUD/USD");
                // The answer has the form code=price, with the price in the double's default text.
                // For example, a CSV price of 0.6543 gives "AUD/USD=0.6543".
                Assert.Contains(QuoteLinkTests.Rows("AUD/USD"), f => answer == "AUD/USD=" + double.Parse(f[4], CultureInfo.InvariantCulture));
            });
        }

        [Fact]
        public void WatchListColoursRowsByDirectionAndRiskState()
        {
            WithPage(page =>
            {
                GridView grid = page.SingleQuote2.GridView;
                UiHelper.Pump(() => grid.RowCount == 8);
                // The rows are built from the quotes of one push: the link swaps the whole collection.
                ObservableCollection<Quotation> quos;
                // Repeats until allQuos has the same reference before and after AddRequst, so the
                // grid rows and quos come from the same push.
                do
                {
                    quos = PublicUnit.allQuos;
                    page.SingleQuote2.AddRequst();
                } while (quos != PublicUnit.allQuos);
                {
                    foreach (Quotation q in quos)
                    {
                        Row row = grid.Rows.First(r => r.Cells[0].Value.ToString().EndsWith("\r" + q.QuoInfo.InstCode));
                        // Red when dbSXJ is above dbSJZSP, lime when below, white when equal. For
                        // example, 10.2 against 10.0 gives red.
                        Color expected = q.QuoInfo.dbSXJ > q.QuoInfo.dbSJZSP ? Color.Red : q.QuoInfo.dbSXJ < q.QuoInfo.dbSJZSP ? Color.Lime : Color.White;
                        Assert.Equal(expected, row.ForeColor);
                    }
                }
                // With isTradeEveryDay set, column 10 decides the colour once Notify is called
                // with the row's code: "警示" gives yellow and "正常" gives white.
                PublicUnit.isTradeEveryDay = true;
                try
                {
                    grid.Rows[0][10].Value = "警示";
                    grid.Rows[1][10].Value = "正常";
                    // Element 1 of fromMarket's result for the column 0 text is used as the row's
                    // code.
                    page.SingleQuote2.Notify(PublicUnit.fromMarket(grid.Rows[0].Cells[0].Value.ToString())[1]);
                    page.SingleQuote2.Notify(PublicUnit.fromMarket(grid.Rows[1].Cells[0].Value.ToString())[1]);
                    Assert.Equal(Color.Yellow, grid.Rows[0].ForeColor);
                    Assert.Equal(Color.White, grid.Rows[1].ForeColor);
                }
                finally
                {
                    // Reset in finally so later tests see the default.
                    PublicUnit.isTradeEveryDay = false;
                }
            });
        }

        [Fact]
        public void WatchListColumnsShareTheGridWidthAndUseTheQuoteTextFontAfterOk()
        {
            // The global font and colour are saved here and restored in finally, because the test
            // overwrites them.
            Font font = QuoGlobal.quoMarketFont;
            Color color = QuoGlobal.quoMarketNormalColor;
            try
            {
                WithPage(page =>
                {
                    GridView grid = page.SingleQuote2.GridView;
                    UiHelper.Pump(() => grid.RowCount == 8);
                    // The column widths must fill the grid, with at most one pixel per column left
                    // over from rounding. For example, 11 columns in a 1000-pixel grid may sum to
                    // anything from 989 to 1000.
                    Assert.InRange(grid.Width - grid.Columns.Sum(c => c.Width), 0, grid.Columns.Count);
                    // What the 行情文字 page and the dialog's OK leave behind.
                    QuoGlobal.quoMarketFont = new Font(FontFamily.GenericSansSerif, 12f);
                    QuoGlobal.quoMarketNormalColor = Color.Cyan;
                    // After the update the grid still has 11 columns. Its default style must refer
                    // to the same Font object, not an equal copy, and must use the new colour.
                    page.SingleQuote2.config_UpdateUIEvent();
                    Assert.Equal(11, grid.Columns.Count);
                    Assert.Same(QuoGlobal.quoMarketFont, grid.DefaultCellStyle.Font);
                    Assert.Equal(Color.Cyan, grid.DefaultCellStyle.ForeColor);
                });
            }
            finally
            {
                QuoGlobal.quoMarketFont = font;
                QuoGlobal.quoMarketNormalColor = color;
            }
        }

        [Fact]
        public void WatchListInTradeModeStartsAtTheUserInstrumentAndLeavesTheSharedListsAlone()
        {
            WithPage(page =>
            {
                GridView grid = page.SingleQuote2.GridView;
                UiHelper.Pump(() => grid.RowCount == 8);
                // The shared list is kept so finally can put it back.
                List<InstrumentObject> products = PublicUnit.currentProductCollection;
                try
                {
                    // A TradeUser holding the sixth product puts the watch list in trade mode.
                    PublicUnit.user = new TradeUser { InstCode = products[5].InstCode, InstObject = products[5] };
                    // The second call shows that repeating AddRequst neither changes the shared
                    // list of 8 nor grows the grid past 3 rows.
                    page.SingleQuote2.AddRequst();
                    page.SingleQuote2.AddRequst();
                    Assert.Equal(8, PublicUnit.currentProductCollection.Count);
                    Assert.Equal(3, grid.RowCount);
                    // 行情: the contract list plus the user's instrument, however often it is called.
                    page.SingleQuote2.CancleRequst();
                    page.SingleQuote2.CancleRequst();
                    Assert.Empty(PublicUnit.contractigList);
                    Assert.Equal(1, grid.RowCount);
                }
                finally
                {
                    PublicUnit.user = null;
                    // Both globals are restored because the trade-mode calls run against the
                    // shared product list.
                    PublicUnit.currentProductCollection = products;
                }
            });
        }

        [Fact]
        public void WatchListUpdateMessageNotifiesItsCodeAndTheMenuHidesTheClickedRow()
        {
            WithPage(page =>
            {
                GridView grid = page.SingleQuote2.GridView;
                UiHelper.Pump(() => grid.RowCount == 8);
                // IsTest is set only around the WndProc call and reset to null afterwards.
                PublicUnit.IsTest = true;
                try
                {
                    // The message goes to SingleQuote2's handle with wParam zero and lParam 2181.
                    Message update = Message.Create(page.SingleQuote2.Handle, 0x0010019, IntPtr.Zero, (IntPtr)2181);
                    // WndProc is protected, so it is invoked through reflection on Control. The
                    // lParam is expected to become SelectedCode as text.
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page.SingleQuote2, new object[] { update });
                    Assert.Equal("2181", page.SingleQuote2.SelectedCode);
                }
                finally
                {
                    PublicUnit.IsTest = null;
                }
                // The second row's code is read before the click so the test can check afterwards
                // that it is gone.
                string code = PublicUnit.fromMarket(grid.Rows[1].Cells[0].Value.ToString())[1];
                // The y value is header height plus one row height plus 5, which lands inside the
                // second row. For example, a 24-pixel header and 20-pixel rows give y = 49.
                UiHelper.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 20, grid.HeaderHeight + grid.Rows[0].Height + 5, 0));
                // The menu's hide item removes the clicked row, taking the count from 8 to 7.
                UiHelper.Field<ContextMenuStrip>(page.SingleQuote2, "ntMenuStrip").Items["tsmiHideColumn"].PerformClick();
                Assert.Equal(7, grid.RowCount);
                Assert.DoesNotContain(grid.Rows, r => r.Cells[0].Value.ToString().EndsWith("\r" + code));
            });
        }

        [Fact]
        public void CommandKeysGoOnFromTheListsThroughTheContainerToTheHost()
        {
            WithPage(page =>
            {
                // 0x100 is WM_KEYDOWN, here carrying the Down key.
                Message key = Message.Create(page.Handle, 0x100, (IntPtr)Keys.Down, IntPtr.Zero);
                MethodInfo process = typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
                // ProcessCmdKey is protected and is called by reflection on the container and two
                // of the lists. False from each means none of them consumes the key.
                foreach (Control control in new Control[] { page.Parent, page.SingleQuote, page.SingleQuote2 })
                    Assert.False((bool)process.Invoke(control, new object[] { key, Keys.Down }));
            });
        }

        [Fact]
        public void LeavingTheFormBringsForwardThePanelOfADeeplyFocusedControl()
        {
            WithPage(page =>
            {
                // Builds an outer panel and four nested panels. The innermost holds a plain panel
                // and a TransparentPanel, and the TransparentPanel holds the focused TextBox, so
                // focus sits deep below the page.
                Control outer = new Panel(), parent = outer;
                page.Controls.Add(outer);
                for (int i = 0; i < 4; i++)
                    parent.Controls.Add(parent = new Panel());
                TransparentPanel transparent = new TransparentPanel();
                parent.Controls.Add(new Panel());
                parent.Controls.Add(transparent);
                TextBox focused = new TextBox();
                transparent.Controls.Add(focused);
                Form form = page.FindForm();
                form.ActiveControl = focused;
                // After OnLeave the TransparentPanel must be at index 0 of its parent's controls,
                // the front of the z-order, and docked Fill.
                UiHelper.Raise(form, "OnLeave", EventArgs.Empty);
                Assert.Equal(0, parent.Controls.GetChildIndex(transparent));
                Assert.Equal(DockStyle.Fill, transparent.Dock);
                // Removes the added panels so the page is left as it was.
                page.Controls.Remove(outer);
            });
        }

        [Fact]
        public void SelectingAContractNotifiesTheObserversOnce()
        {
            WithPage(page =>
            {
                CodeObserver observer = new CodeObserver();
                // The observer is attached before the rows arrive, so the first selection is seen.
                page.SingleQuote.Attach(observer);
                UiHelper.Pump(() => page.SingleQuote.GridView.RowCount == 4);
                // Selecting row 1 twice yields a single notification with Au(T+D). Re-selecting
                // the same row does not notify again.
                page.SingleQuote.GridView.Select(1);
                page.SingleQuote.GridView.Select(1);
                Assert.Equal(new[] { "Au(T+D)" }, observer.Codes);
            });
        }

        [Fact]
        public void ContractListMarksTheSelectListCodesAndIsRefilledAfterTheSettingsDialog()
        {
            // The select list is saved and replaced with three codes, of which "XX" has no row.
            // The original is restored in finally.
            string selectList = File.ReadAllText(PFConfig.Config_MarketSelectList);
            File.WriteAllLines(PFConfig.Config_MarketSelectList, new[] { "Au(T+D)", "XX", "Au99.99" });
            try
            {
                WithPage(page =>
                {
                    GridView grid = page.SingleQuote.GridView;
                    // A row counts as marked when its colDelete cell has a non-null Tag. The
                    // marked codes come back in row order.
                    Func<string[]> marked = () => grid.Rows.Where(r => r.Cells["colDelete"].Tag != null).Select(r => r.Cells["colMarketCode"].Value.ToString()).ToArray();
                    UiHelper.Pump(() => grid.RowCount == 4);
                    // Only codes that appear in both the file and the grid are marked.
                    Assert.Equal(new[] { "Au(T+D)", "Au99.99" }, marked());
                    // What the dialog's OK raises: the list is rebuilt and filled again.
                    page.SingleQuote.config_UpdateUIEvent();
                    // After the rebuild the grid has 4 rows again with the same marks.
                    Assert.Equal(4, grid.RowCount);
                    Assert.Equal(new[] { "Au(T+D)", "Au99.99" }, marked());
                });
            }
            finally
            {
                File.WriteAllText(PFConfig.Config_MarketSelectList, selectList);
            }
        }

        [Fact]
        public void HidingAContractColumnRewritesTheLayoutFile()
        {
            // The layout file is saved and restored because hiding a column rewrites it.
            string layout = File.ReadAllText(PFConfig.Config_InstListPreStruct);
            try
            {
                WithPage(page =>
                {
                    GridView grid = page.SingleQuote.GridView;
                    UiHelper.Pump(() => grid.RowCount == 4);
                    // An x just past column 0's width falls in column 1, and y 30 lies below the
                    // header.
                    UiHelper.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, grid.Columns[0].Width + 5, 30, 0));
                    UiHelper.Field<ContextMenuStrip>(page.SingleQuote, "ntMenuStrip").Items["tsmiHideColumn"].PerformClick();
                    Assert.False(grid.Columns[1].Visible);
                    string[] lines = File.ReadAllLines(PFConfig.Config_InstListPreStruct);
                    // The test expects column 1's flag on line index 3 and column 0's on line
                    // index 2, as field 1 after '|'.
                    Assert.Equal("false", lines[3].Split('|')[1]);
                    Assert.Equal("true", lines[2].Split('|')[1]);
                    // The same place now lies in the column after the hidden one.
                    UiHelper.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, grid.Columns[0].Width + 5, 30, 0));
                    UiHelper.Field<ContextMenuStrip>(page.SingleQuote, "ntMenuStrip").Items["tsmiHideColumn"].PerformClick();
                    Assert.False(grid.Columns[2].Visible);
                    Assert.True(grid.Columns[0].Visible);
                });
            }
            finally
            {
                File.WriteAllText(PFConfig.Config_InstListPreStruct, layout);
            }
        }
    }
}
