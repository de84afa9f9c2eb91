/*
 * Checks the trend tile inside an RDControl fed by the shared link, and the price formatting
 * helper FloorHelper. Tiles walks the tile's private mTabs list through its tabs, nodes and data
 * tiles. LastPrice picks the tile whose Datatype slot for Price holds Price. The first test waits
 * for a price and then for a change. It then double-clicks a label tile and the second bid tile
 * and expects a single raised price.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl;
using GraphicsLib.trendBase;
using Xunit;

namespace GoldTradeQuoteUi.Tests
{
    /// <summary>
    /// The trend tile the host embeds, fed by the link from the stand-in server.
    /// </summary>
    [Collection("QuoteLink")]
    public class TrendTileTests
    {
        private static List<DataTile2> Tiles(UCTrendTtile tile)
        {
            // mTabs can be null before data arrives, and an empty list is returned in that case.
            List<QuoteData> tabs = UiHelper.Field<List<QuoteData>>(tile, "mTabs");
            return tabs == null ? new List<DataTile2>() : tabs.SelectMany(t => t.Nodes).SelectMany(n => n.DataTiles).ToList();
        }

        private static string LastPrice(UCTrendTtile tile)
        {
            // Datatype is indexed by DataType value, and the price tile is the one whose Price
            // slot holds Price.
            DataTile2 price = Tiles(tile).FirstOrDefault(t => t.Datatype[(int)DataType.Price] == DataType.Price);
            return price == null ? null : price.Text;
        }

        [Fact]
        public void PushedQuotesChangeTheTileAndADoubleClickedPriceIsRaised()
        {
            using (Form form = new Form { ClientSize = new Size(280, 300) })
            {
                RDControl rd = new RDControl { Dock = DockStyle.Fill };
                form.Controls.Add(rd);
                form.Show();
                // The code is set before AddRequst so the subscription is made for EUR/USD.
                rd.SetCode("EUR/USD");
                rd.AddRequst();
                UCTrendTtile tile = UiHelper.Field<UCTrendTtile>(rd, "trendTtile");
                UiHelper.Pump(() => LastPrice(tile) != null);
                string first = LastPrice(tile);
                UiHelper.Pump(() => LastPrice(tile) != first);

                List<decimal> raised = new List<decimal>();
                tile.PriceDoubleClick += (sender, market, index, price) => raised.Add(price);
                DataTile2 bid2 = Tiles(tile).Single(t => t.Datatype[(int)DataType.Bid_2] == DataType.Bid_2);
                DataTile2 label = Tiles(tile).First(t => t.Text == "卖一");
                // The click on the "卖一" label raises nothing. The click two pixels inside the
                // second bid tile raises that tile's Data value as a decimal, so exactly one price
                // is recorded.
                UiHelper.Raise(tile, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, label.Bounds.X + 2, label.Bounds.Y + 2, 0));
                UiHelper.Raise(tile, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, bid2.Bounds.X + 2, bid2.Bounds.Y + 2, 0));
                Assert.Equal(new[] { (decimal)bid2.Data[(int)DataType.Bid_2] }, raised);
                // The request is cancelled before the form is disposed.
                rd.CancleRequst();
            }
        }

        [Fact]
        public void FloorHelperKeepsThePlacesThePriceNeeds()
        {
            Assert.Equal(new[] { 2, 3, 4, 5 }, new[] { 12.34m, 12.345m, 12.3456m, 1234.5678m }.Select(FloorHelper.GetFloorLength));
            // GetNewValue pads to the given count of digits: 12.34 with 6 becomes 12.3400, two
            // integer and four decimal digits, and 0 becomes six zeros.
            Assert.Equal("12.3400", FloorHelper.GetNewValue(6, 12.34m));
            Assert.Equal("000000", FloorHelper.GetNewValue(6, 0m));
        }
    }
}
