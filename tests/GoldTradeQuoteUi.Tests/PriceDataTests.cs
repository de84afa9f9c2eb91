/*
 * Points servers.ini at the fixture's HTTP price server, runs the quote page until the market and
 * forex price lists fill and the save timer writes both XML files, then checks the prices against
 * the server's rows and against the re-parsed XML. The settings file and any created folder are
 * restored in finally. A separate test checks syntaxColorList's order and bounds.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using compiler;
using CalroVel.Engine.GoldTrade.View.NTControl;
using PublicLib;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    [Collection("QuoteLink")]
    public class PriceDataTests
    {
        private readonly QuoteLinkFixture link;

        public PriceDataTests(QuoteLinkFixture link)
        {
            this.link = link;
        }

        [Fact]
        public void WhileThePageRunsMarketPricesDownloadFromThePriceApiAndSaveAsXml()
        {
            string settings = System.IO.Path.Combine(文件夹位置配置.配置文件夹, "servers.ini");
            // The original settings text is kept so the finally block can restore it.
            string saved = File.ReadAllText(settings);
            string file = Application.StartupPath + PublicLib.Path.ClientProviderPath + "quote_gold.xml";
            string forexFile = Application.StartupPath + PublicLib.Path.ClientProviderPath + "quote_forex.xml";
            // Under the test host the start-up folder is the host's, which has no config folder.
            string folder = System.IO.Path.GetDirectoryName(file);
            // The folder is deleted afterwards only if this test created it.
            bool made = !Directory.Exists(folder);
            Directory.CreateDirectory(folder);
            try
            {
                // Only the default local address's port changes, so the page downloads from the
                // fixture server.
                File.WriteAllText(settings, saved.Replace("127.0.0.1:14861", "127.0.0.1:" + link.Server.HttpPort));
                // The watch list starts the download and the save timer with its requests. The timer
                // ticks on the thread that started it, so it is started again on this test's thread.
                FieldInfo timer = typeof(自选Control).GetField("timerSaveMarketPrice", BindingFlags.Static | BindingFlags.NonPublic);
                ((IDisposable)timer.GetValue(null))?.Dispose();
                // Clearing the static field lets the page create a new timer on this test's
                // thread.
                timer.SetValue(null, null);
                QuoteListTests.WithPage(page =>
                {
                    UiHelper.Pump(() => Data.marketPriceList.Count > 0 && Data.forexPriceList.Count > 0);
                    // The files are deleted once the lists have filled, so files that appear later
                    // prove a save made during this run.
                    File.Delete(file);
                    File.Delete(forexFile);
                    // Saved at second 3 of a minute.
                    UiHelper.Pump(() => File.Exists(file) && File.Exists(forexFile), 65);
                });
                Assert.Equal(new[] { "Ag(T+D)", "Au(T+D)", "mAu(T+D)", "Au99.99" }, Data.marketPriceList.Select(q => q.QuoInfo.InstCode));
                GoldMarket ag = Data.marketPriceList[0];
                // Column 4 of the server rows is parsed with the invariant culture so the decimal
                // point reads the same on any system locale.
                Assert.Contains(QuoteLinkTests.Rows("Ag(T+D)"), f => float.Parse(f[4], CultureInfo.InvariantCulture) == ag.LastPrice);
                Assert.Equal("白银T+D", ag.GetCnName());

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(file);
                // Parsing the saved XML must give back the same last prices, in the same order as
                // the list.
                Assert.Equal(Data.marketPriceList.Select(q => q.LastPrice), PublicLib.Tool.PriceReader.Parse(doc).Select(q => q.LastPrice));
            }
            finally
            {
                File.WriteAllText(settings, saved);
                File.Delete(file);
                File.Delete(forexFile);
                if (made)
                    Directory.Delete(folder);
            }
        }

        [Fact]
        public void SyntaxColourListKeepsItsOrderAndBounds()
        {
            syntaxColorList list = new syntaxColorList();
            list.addColorNode(new syntaxColorNode { startCharIndex = 4 });
            list.addColorNode(new syntaxColorNode { startCharIndex = 1 });
            // Nodes stay in the order they were added, not sorted by start index.
            Assert.Equal(new[] { 4, 1 }, Enumerable.Range(0, list.getCount()).Select(i => list.getAt(i).startCharIndex));
            // Index 2 is past the two nodes, so an out-of-range exception is thrown.
            Assert.Throws<ArgumentOutOfRangeException>(() => list.getAt(2));
            list.reset();
            Assert.Equal(0, list.getCount());
        }
    }
}
