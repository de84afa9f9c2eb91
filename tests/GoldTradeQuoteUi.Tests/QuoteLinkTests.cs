/*
 * Runs the quote link end to end against an in-process QuoteServer that serves rows from
 * quotes.csv in the test output folder. QuoteLinkFixture starts the server, writes its port into
 * the gold-market server config, creates a QuoteMainContainer and then starts QuoManagerService,
 * in that order, so the link connects to this server. xUnit builds one fixture for every class
 * marked [Collection("QuoteLink")]. Tests register a Subscriber through QuoManager.AddReq, read
 * what the link passes to SetM from its blocking queue, and compare prices and bars with the CSV
 * rows returned by Rows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CalroVel.Common;
using CalroVel.Engine.GoldTrade.Service;
using CalroVel.Net;
using CalroVel.WinFormQuote;
using PublicLib;
using PublicLib.Struct;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    /// <summary>
    /// The stand-in server in-process on a free loopback port, and the link the container starts.
    /// </summary>
    public class QuoteLinkFixture : IDisposable
    {
        /// <summary>
        /// The server and Rows read this same file, so assertions compare against exactly what the
        /// server serves.
        /// </summary>
        public static readonly string DataFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quotes.csv");
        /// <summary>
        /// Port 0 lets the server take a free port, and the real port is read from Server.Port
        /// after Start. The field is public and writable because the reconnect test swaps in a new
        /// server on the same port.
        /// </summary>
        public QuoteServer.Server Server = new QuoteServer.Server(DataFile, 0);

        public QuoteLinkFixture()
        {
            // Start must run before Port is read. The port must be in the GOLDMARKET_SERVER entry
            // before QuoManagerService.Run so that the link connects here.
            Server.Start();
            ConfigHelper.GetServerInfo(ServerType.GOLDMARKET_SERVER).Port = Server.Port.ToString();
            // The instance is not kept, so only its constructor matters before the service runs.
            new QuoteMainContainer();
            QuoManagerService.Run();
        }

        public void Dispose()
        {
            // Teardown runs in the reverse order of setup: the link is closed before the server
            // stops.
            QuoManagerService.CloseServer();
            Server.Stop();
        }
    }

    /// <summary>
    /// Records what the link hands to a subscribed control.
    /// </summary>
    class Subscriber : IintPtr
    {
        /// <summary>
        /// The queue is thread-safe because SetM can run on another thread while the test thread
        /// blocks in Next.
        /// </summary>
        public readonly BlockingCollection<object> Received = new BlockingCollection<object>();

        /// <summary>
        /// SetM is the only member that records anything. The other members satisfy IintPtr and
        /// have no effect.
        /// </summary>
        public void SetM(object ob) { Received.Add(ob); }
        public void AddRequst() { }
        public void CancleRequst(int iTag) { }
        public IntPtr GetHandle() { return IntPtr.Zero; }
        public string GetText() { return ""; }

        /// <summary>
        /// Blocks for up to seconds * 1000 ms, so Next(10) waits 10000 ms. On timeout the assert
        /// fails the test with "nothing received" instead of returning null.
        /// </summary>
        public object Next(int seconds)
        {
            object ob;
            Assert.True(Received.TryTake(out ob, seconds * 1000), "nothing received");
            return ob;
        }
    }

    /// <summary>
    /// xUnit creates a single QuoteLinkFixture for the classes in this collection and runs their
    /// tests one after another, not in parallel.
    /// </summary>
    [CollectionDefinition("QuoteLink")]
    public class QuoteLinkCollection : ICollectionFixture<QuoteLinkFixture>
    {
    }

    [Collection("QuoteLink")]
    public class QuoteLinkTests
    {
        /// <summary>
        /// The counter is shared by all tests, so Interlocked.Increment gives each request a
        /// distinct subscribe id starting at 1001.
        /// </summary>
        private static int nextId = 1000;
        private readonly QuoteLinkFixture link;

        public QuoteLinkTests(QuoteLinkFixture link)
        {
            this.link = link;
        }

        /// <summary>
        /// isSubscribe is true only for DetailSUBSCRIBE. KLineData requests carry their parameters
        /// in ob. The return value of AddReq is what the cancel test hands to DeleteReq.
        /// </summary>
        private static int Subscribe(Subscriber s, string code, RequstType type, object ob = null)
        {
            return QuoManager.AddReq(new DataUpdate { bdataType = type, CodeIndex = new Q_Index { code = code }, isSubscribe = type == RequstType.DetailSUBSCRIBE, iSubscribeId = Interlocked.Increment(ref nextId), Control = s, ob = ob });
        }

        /// <summary>
        /// Skips the header line, splits each line on commas and keeps rows whose field 1 equals
        /// code. The tests read field 4 as the price.
        /// </summary>
        internal static string[][] Rows(string code)
        {
            return File.ReadAllLines(QuoteLinkFixture.DataFile).Skip(1).Select(l => l.Split(',')).Where(f => f[1] == code).ToArray();
        }

        [Fact]
        public void SubscribedControlReceivesPushedQuotesAndTheGlobalsHoldThem()
        {
            Subscriber s = new Subscriber();
            Subscribe(s, "AUD/USD", RequstType.DetailSUBSCRIBE);
            // The first two received items are discarded, and the third is expected to be the
            // quote collection.
            s.Next(10);
            s.Next(5);
            ObservableCollection<Quotation> pushed = (ObservableCollection<Quotation>)s.Next(5);
            // Single fails if the push holds no AUD/USD quote or more than one.
            GoldMarket q = pushed.OfType<GoldMarket>().Single(x => x.QuoInfo.InstCode == "AUD/USD");
            // The test cannot know which row was current, so the pushed last price only has to
            // match one of the code's CSV prices within 1e-5.
            Assert.Contains(Rows("AUD/USD"), f => Math.Abs(double.Parse(f[4], CultureInfo.InvariantCulture) - q.RecvRtnMarketData.LastPrice) < 1e-5);
            Assert.Equal("外汇", q.MarketCode);
            // The current price must lie strictly between the first bid and the first ask.
            Assert.True(q.NowBase.BuyPrice1 < q.CurPrice && q.CurPrice < q.NowBase.SellPrice1);
            // The link also fills the global product list, checked here for Ag(T+D) with SType
            // "贵".
            Assert.Contains(PublicUnit.productCollection, p => p.InstCode == "Ag(T+D)" && p.SType == "贵");
        }

        [Fact]
        public void KLineRequestReturnsBarsComputedFromTheServerRows()
        {
            Subscriber s = new Subscriber();
            // The request object for daily bars travels in DataUpdate.ob.
            Subscribe(s, "Au(T+D)", RequstType.KLineData, new Requst_0x13 { sCode = "Au(T+D)", cycle = CycleType.Day });
            MessageForUpdate m = (MessageForUpdate)s.Next(10);
            CycleData bars = (CycleData)m.Data;
            Assert.Equal("Au(T+D)", m.sCode);
            Assert.True(bars.iCount >= 15);
            // The first bar is built from the code's first eight CSV rows: open is the first
            // price, high the max, low the min and close the last. For example, prices 5, 7, 4, 6
            // give 5, 7, 4, 6.
            float[] firstDay = Rows("Au(T+D)").Take(8).Select(f => float.Parse(f[4], CultureInfo.InvariantCulture)).ToArray();
            q_dayBase bar = bars.listDay[0];
            Assert.Equal(20261109u, bar.date);
            Assert.Equal(new[] { firstDay.First(), firstDay.Max(), firstDay.Min(), firstDay.Last() }, new[] { bar.Open, bar.High, bar.Low, bar.Close });
            // Each bar's PreClose must equal the previous bar's close.
            Assert.Equal(bar.Close, bars.listDay[1].PreClose);
        }

        [Fact]
        public void CancelledSubscriptionGetsNoMorePushes()
        {
            Subscriber s = new Subscriber();
            int id = Subscribe(s, "EUR/USD", RequstType.DetailSUBSCRIBE);
            s.Next(10);
            // DeleteReq must report exactly one removed request for this id.
            Assert.Equal(1, QuoManager.DeleteReq(id));
            // The 500 ms pause lets pushes already in flight arrive. They are then drained, and no
            // further push may arrive within 2500 ms.
            Thread.Sleep(500);
            while (s.Received.TryTake(out _)) { }
            Assert.False(s.Received.TryTake(out _, 2500));
        }

        [Fact]
        public void LinkReconnectsAfterTheServerRestartsAndPushesResume()
        {
            Subscriber s = new Subscriber();
            Subscribe(s, "Ag(T+D)", RequstType.DetailSUBSCRIBE);
            s.Next(10);
            link.Server.Stop();
            // The port is read from the old instance before the field is replaced, so the port the
            // link was given stays valid.
            link.Server = new QuoteServer.Server(QuoteLinkFixture.DataFile, link.Server.Port);
            // While no server is listening, leftovers are drained, so the final Next can only pass
            // on a push sent after the restart.
            Thread.Sleep(1500);
            while (s.Received.TryTake(out _)) { }
            link.Server.Start();
            // Allows 20 s for the link to reconnect and push again.
            s.Next(20);
        }
    }
}
