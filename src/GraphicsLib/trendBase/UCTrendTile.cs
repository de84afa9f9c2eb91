/*
 * A WinForms quote panel for one market: the instrument name, last price, change and percent
 * change, then ten rows of five ask levels above five bid levels, each with a price and a volume.
 * ResetTabsBoundsAndReDrawAll reads the market's NowBase snapshot and rebuilds mTabs, which holds
 * one QuoteData with one GraphicsNode of positioned DataTile2 text cells. Each cell carries its
 * own bounds, brush and StringFormat. OnPaint draws those cells, and a left double-click hit-tests
 * the same cells and raises PriceDoubleClick with the price under the cursor. Glob has to be set
 * before Reload, because without a market the layout stays empty. FloorHelper picks how many
 * decimal places each price shows.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Text;
using PublicLib;
using Microsoft.Win32;

namespace GraphicsLib.trendBase
{
    public partial class UCTrendTtile : GraphicsControl
    {
        /// <summary>
        /// Margin in pixels. Each layout rebuild copies it into the top, left and bottom borders.
        /// </summary>
        public float _fViewborder = 2f;
        /// <summary>
        /// Width of the label column, which holds the name and the level labels. The price column
        /// starts at left plus this width.
        /// </summary>
        private int _TabLenght = 72;
        
        /// <summary>
        /// These formats are static and shared by every instance. Each constructor run outside
        /// design mode assigns new objects here, and Dispose releases and clears them.
        /// </summary>
        private static StringFormat _sfLeftCenter;
        private static StringFormat _sfRightCenter;
        private static StringFormat _sfCenterCenter;
        private static StringFormat _sfCenterCenterForPrice;
        private static StringFormat _sfRevertedCenterCenterNoWrap;

        /// <summary>
        /// Source of every value shown. While it is null, a layout rebuild produces an empty tile
        /// list.
        /// </summary>
        GoldMarket _globMarket;
        /// <summary>
        /// When true, OnPaint only clears to BackColor and draws no tiles.
        /// </summary>
        bool _isFreeze;
        /// <summary>
        /// Set from _fViewborder on each rebuild. _borderTop is also the reference for the
        /// double-click offset.
        /// </summary>
        float _borderTop, _borderLeft, _borderBottom;
        long _volumeMaxCount;
        /// <summary>
        /// Null until the first layout rebuild. After that it holds one QuoteData when a market is
        /// set, and none otherwise.
        /// </summary>
        List<QuoteData> mTabs;
        /// <summary>
        /// Never read by the control itself. It is passed unchanged to PriceDoubleClick handlers.
        /// </summary>
        Q_Index _currentSelectedIndex;

        /// <summary>
        /// Write-only setter. It does not relayout, so Reload must follow for new data to show.
        /// </summary>
        public PublicLib.GoldMarket Glob
        {
            set
            {
                _globMarket = value;
            }
        }

        public Q_Index Index
        {
            set
            {
                _currentSelectedIndex = value;
            }
        }

        /// <summary>
        /// When DesignMode is true, the shared StringFormats are not created here.
        /// </summary>
        public UCTrendTtile()
        {
            InitializeComponent();

            if (DesignMode)
                return;

            _sfLeftCenter = new StringFormat();
            _sfLeftCenter.Alignment = StringAlignment.Near;
            _sfLeftCenter.LineAlignment = StringAlignment.Center;

            _sfRightCenter = new StringFormat();
            _sfRightCenter.Alignment = StringAlignment.Far;
            _sfRightCenter.LineAlignment = StringAlignment.Center;

            _sfCenterCenter = new StringFormat();
            _sfCenterCenter.Alignment = StringAlignment.Center;
            _sfCenterCenter.LineAlignment = StringAlignment.Center;

            _sfCenterCenterForPrice = new StringFormat();
            _sfCenterCenterForPrice.Alignment = StringAlignment.Near;
            _sfCenterCenterForPrice.LineAlignment = StringAlignment.Center;
            StringFormatFlags sfpf = _sfCenterCenterForPrice.FormatFlags;
            sfpf &= ~StringFormatFlags.LineLimit; //设定文本换行，而不限于定义的外围，否则可能不能刷新重叠去掉的部分的背景色
            _sfCenterCenterForPrice.FormatFlags = sfpf;

            // Right-aligned, no wrapping and no clipping, so long text can run past its rectangle
            // instead of being cut.
            _sfRevertedCenterCenterNoWrap = new StringFormat();
            _sfRevertedCenterCenterNoWrap.Alignment = StringAlignment.Far;
            _sfRevertedCenterCenterNoWrap.LineAlignment = StringAlignment.Center;

            sfpf = _sfRevertedCenterCenterNoWrap.FormatFlags;
            sfpf |= StringFormatFlags.NoWrap; //设定文本不换行
            sfpf |= StringFormatFlags.NoClip;  //设定文本不裁剪
            _sfRevertedCenterCenterNoWrap.FormatFlags = sfpf;
        }

        //双击
        public event PriceDoubleClickEventHandler PriceDoubleClick;

        /// <summary>
        /// Hit-tests every tile against the click point shifted by the node top minus _borderTop.
        /// The layout places the node top at _borderTop, so the shift is (0, 0) for the node built
        /// there.
        /// </summary>
        private void UCTrendBuySale_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                foreach (QuoteData tab in mTabs)
                {
                    foreach (GraphicsNode node in tab.Nodes)
                    {
                        foreach (DataTile2 tile in node.DataTiles)
                        {
                            if (tile.Bounds.Contains(e.Location + new Size(0, (int)(node.NodeBounds.Top - _borderTop))))
                            {
                                // decimal.MinValue marks "no price found", and the event fires
                                // only when this sentinel is replaced.
                                decimal param = decimal.MinValue;
                                // The slots are checked in a fixed order: last price first, then
                                // ask levels 1 to 5, then bid levels 1 to 5. The first matching
                                // slot supplies the price.
                                if (tile.Datatype[(int)DataType.Price] == DataType.Price)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Price];
                                }
                                else if (tile.Datatype[(int)DataType.Ask] == DataType.Ask)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Ask];
                                }
                                else if (tile.Datatype[(int)DataType.Ask_2] == DataType.Ask_2)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Ask_2];
                                }
                                else if (tile.Datatype[(int)DataType.Ask_3] == DataType.Ask_3)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Ask_3];
                                }
                                else if (tile.Datatype[(int)DataType.Ask_4] == DataType.Ask_4)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Ask_4];
                                }
                                else if (tile.Datatype[(int)DataType.Ask_5] == DataType.Ask_5)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Ask_5];
                                }
                                else if (tile.Datatype[(int)DataType.Bid] == DataType.Bid)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Bid];
                                }
                                else if (tile.Datatype[(int)DataType.Bid_2] == DataType.Bid_2)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Bid_2];
                                }
                                else if (tile.Datatype[(int)DataType.Bid_3] == DataType.Bid_3)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Bid_3];
                                }
                                else if (tile.Datatype[(int)DataType.Bid_4] == DataType.Bid_4)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Bid_4];
                                }
                                else if (tile.Datatype[(int)DataType.Bid_5] == DataType.Bid_5)
                                {
                                    param = (decimal)tile.Data[(int)DataType.Bid_5];
                                }
                                else
                                {
                                    // Fallback for tiles without a price type: the trimmed tile
                                    // text is parsed, and a parsed zero counts as no price.
                                    param = PublicParam.parseDecimal(tile.Text.Trim());
                                    if (param == 0)
                                        param = decimal.MinValue;
                                }

                                // The event fires once for each tile that contains the click point
                                // and yields a price.
                                if (PriceDoubleClick != null && param != decimal.MinValue)
                                    PriceDoubleClick(this, _globMarket, _currentSelectedIndex, param);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also releases the static formats, which are shared by every instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_sfLeftCenter != null) { _sfLeftCenter.Dispose(); _sfLeftCenter = null; }
                if (_sfRightCenter != null) { _sfRightCenter.Dispose(); _sfRightCenter = null; }
                if (_sfCenterCenter != null) { _sfCenterCenter.Dispose(); _sfCenterCenter = null; }
                if (_sfCenterCenterForPrice != null) { _sfCenterCenterForPrice.Dispose(); _sfCenterCenterForPrice = null; }
                if (_sfRevertedCenterCenterNoWrap != null) { _sfRevertedCenterCenterNoWrap.Dispose(); _sfRevertedCenterCenterNoWrap = null; };
            }

            base.Dispose(disposing);
        }

        #region Functions

        /// <summary>
        /// Full rebuild that both clears and requests a repaint.
        /// </summary>
        public void Reload()
        {
            ResetTabsBoundsAndReDrawAll(true, true);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        #endregion

        //重排所有tab的位置信息以及区域信息
        public void ResetTabsBoundsAndReDrawAll(bool needClearByBackColor, bool needRender)
        {
            // A new list replaces the old tiles on every call. With no market set it stays empty,
            // and OnPaint then draws nothing.
            mTabs = new List<QuoteData>();
            if (_globMarket != null)
            {
                Q_NowBase now = _globMarket.NowBase;
                // Snapshot of the current quote. quoteTime comes from the local clock, not from
                // the market data.
                QuoteData tab = new QuoteData
                {
                    quoteTime = DateTime.Now.ToString("HH:mm:ss"), last = (decimal)now.LastPrice, lastClose = (decimal)_globMarket.NowStatic.PrevClose,
                    ask = (decimal)now.SellPrice1, bid = (decimal)now.BuyPrice1, vol = (long)now.Volume, Nodes = new List<GraphicsNode>()
                };
                _borderTop = _borderLeft = _borderBottom = _fViewborder;
                // The node covers the client area inside the borders. The right margin reuses
                // _borderLeft, hence 2 * _borderLeft in the width.
                GraphicsNode node = new GraphicsNode { NodeBounds = new RectangleF(_borderLeft, _borderTop, Width - 2 * _borderLeft, Height - _borderTop - _borderBottom) };
                int rowHeight = 20, y = (int)_borderTop, left = (int)_borderLeft;
                // Columns allow eight pixels per character of the longest text, with a minimum
                // width. A longest price of "1234.56" gives 7*8=56, so the width becomes 60. A
                // 6-digit volume gives 48, above the minimum of 40.
                int priceWidth = Math.Max(60, GetBidAskFiveMaxLength() * 8), volumeWidth = Math.Max(40, GetVolumeMaxLength() * 8);
                // 名称和最新价，涨跌
                node.DataTiles.Add(new DataTile2(new Rectangle(left, y, _TabLenght, rowHeight), _globMarket.QuoInfo.InstName, DataType.None, 0) { Format = _sfLeftCenter });
                // The last price is coloured against the previous close.
                node.DataTiles.Add(new DataTile2(new Rectangle(left + _TabLenght, y, priceWidth, rowHeight), PriceText(tab.last), DataType.Price, tab.last) { Brush = GetPriceBrush(tab.last, tab.lastClose), Format = _sfRightCenter });
                y += rowHeight;
                decimal change = tab.last - tab.lastClose;
                // Only positive changes get an explicit "+", because negatives already carry "-".
                // For example, last 404.00 against a close of 400.00 gives "+4.00  +1.00%". The
                // percent part is left out when the close is zero, which avoids dividing by zero.
                node.DataTiles.Add(new DataTile2(new Rectangle(left, y, _TabLenght + priceWidth, rowHeight),
                    (change > 0 ? "+" : "") + PriceText(change) + (tab.lastClose == 0 ? "" : string.Format("  {0:+0.00;-0.00;0.00}%", change / tab.lastClose * 100)), DataType.None, 0) { Brush = GetPriceBrush(tab.last, tab.lastClose), Format = _sfRightCenter });
                // Extra 4 px gap between the header rows and the level rows.
                y += rowHeight + 4;
                // 卖五到卖一，买一到买五
                float[] prices = LevelPrices(now);
                float[] volumes = LevelVolumes(now);
                DataType[] types = { DataType.Ask_5, DataType.Ask_4, DataType.Ask_3, DataType.Ask_2, DataType.Ask, DataType.Bid, DataType.Bid_2, DataType.Bid_3, DataType.Bid_4, DataType.Bid_5 };
                string[] labels = { "卖五", "卖四", "卖三", "卖二", "卖一", "买一", "买二", "买三", "买四", "买五" };
                // Each row adds a label, a price and a volume tile. With the 2 px border, the
                // first level row starts at y=46. The row at i == 4 (the first ask level) adds 4
                // px, so the first bid level starts at y=150 and the last row ends at y=250.
                for (int i = 0; i < 10; i++)
                {
                    decimal price = (decimal)prices[i];
                    node.DataTiles.Add(new DataTile2(new Rectangle(left, y, _TabLenght, rowHeight), labels[i], DataType.None, 0) { Format = _sfLeftCenter });
                    // The price tile records its level type and value so the double-click handler
                    // can read the price back without parsing text.
                    node.DataTiles.Add(new DataTile2(new Rectangle(left + _TabLenght, y, priceWidth, rowHeight), PriceText(price), types[i], price) { Brush = GetPriceBrush(price, tab.lastClose), Format = _sfRightCenter });
                    // Volume tiles are untyped, and the fractional part of the volume is truncated
                    // by the cast to long.
                    node.DataTiles.Add(new DataTile2(new Rectangle(left + _TabLenght + priceWidth, y, volumeWidth, rowHeight), ((long)volumes[i]).ToString(), DataType.None, 0) { Brush = Brushes.Yellow, Format = _sfRightCenter });
                    y += rowHeight + (i == 4 ? 4 : 0);
                }
                tab.Nodes.Add(node);
                mTabs.Add(tab);
                _volumeMaxCount = tab.vol;
            }
            // When both flags are false the tiles are rebuilt but no repaint is requested.
            if (needClearByBackColor || needRender)
                Invalidate();
        }

        /// <summary>
        /// The number of decimal places comes from FloorHelper. For example, 3.25 gives "3.25" and
        /// 3.125 gives "3.125".
        /// </summary>
        private static string PriceText(decimal value)
        {
            return value.ToString("F" + FloorHelper.GetFloorLength(value));
        }

        /// <summary>卖五到卖一、买一到买五的价格</summary>
        private static float[] LevelPrices(Q_NowBase now)
        {
            // Index 0 is the fifth ask level, index 4 the first ask, index 5 the first bid and
            // index 9 the fifth bid. This order must match the types and labels arrays in the
            // layout.
            return new[] { now.SellPrice5, now.SellPrice4, now.SellPrice3, now.SellPrice2, now.SellPrice1, now.BuyPrice1, now.BuyPrice2, now.BuyPrice3, now.BuyPrice4, now.BuyPrice5 };
        }

        private static float[] LevelVolumes(Q_NowBase now)
        {
            // Same level order as LevelPrices, so index i of both arrays describes the same row.
            return new[] { now.SellVolume5, now.SellVolume4, now.SellVolume3, now.SellVolume2, now.SellVolume1, now.BuyVolume1, now.BuyVolume2, now.BuyVolume3, now.BuyVolume4, now.BuyVolume5 };
        }

        /// <summary>
        /// Character count of the longest formatted level price, used to size the price column.
        /// Returns 0 without a market.
        /// </summary>
        public int GetBidAskFiveMaxLength()
        {
            if (_globMarket == null)
                return 0;
            int max = 0;
            foreach (float price in LevelPrices(_globMarket.NowBase))
                max = Math.Max(max, PriceText((decimal)price).Length);
            return max;
        }

        /// <summary>
        /// Character count of the longest truncated level volume, used to size the volume column.
        /// </summary>
        public int GetVolumeMaxLength()
        {
            if (_globMarket == null)
                return 0;
            int max = 0;
            foreach (float volume in LevelVolumes(_globMarket.NowBase))
                max = Math.Max(max, ((long)volume).ToString().Length);
            return max;
        }

        //重建缓存
        protected override void OnBufferedGraphicsReseted()
        {
            // Rebuilds the tiles after the drawing buffer is recreated. needRender is true, so a
            // repaint is still requested.
            ResetTabsBoundsAndReDrawAll(false, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is cleared even when frozen or empty, so stale text never remains.
            e.Graphics.Clear(BackColor);
            if (mTabs == null || _isFreeze)
                return;
            foreach (QuoteData tab in mTabs)
                foreach (GraphicsNode node in tab.Nodes)
                    foreach (DataTile2 tile in node.DataTiles)
                        e.Graphics.DrawString(tile.Text, Font, tile.Brush, tile.Bounds, tile.Format);
        }

        /// <summary>
        /// 高于参照价为红，低于为绿，相等为白
        /// </summary>
        private Brush GetPriceBrush(decimal priceBid, decimal priceAsk)
        {
            // Whatever the parameter names say, callers pass a price and the previous close. The
            // price is red when above the close, lime when below and white when equal.
            return priceBid > priceAsk ? Brushes.Red : priceBid < priceAsk ? Brushes.Lime : Brushes.White;
        }
    }

    public static class FloorHelper
    {
        /// <summary>
        /// Returns 2 for multiples of 0.01 and 3 for multiples of 0.005. Any other value gets 5
        /// from 1000 upward, and 4 below that. For example, 1.23 gives 2, 1.235 gives 3, 1.2345
        /// gives 4 and 1234.5678 gives 5. Negative values are handled the same way, since the
        /// remainder is then zero or negative.
        /// </summary>
        public static int GetFloorLength(decimal value)
        {
            if (value % PublicParam.parseDecimal("0.01") == 0)
                return 2;
            if (value % PublicParam.parseDecimal("0.005") == 0)
                return 3;

            if (value >= 1000)
                return 5;
            else
                return 4;
        }

        /// <summary>
        /// Adjusts the decimal places so the text reaches maxFloorLength characters, then left-pads
        /// with '0'. For example, 12.34 with maxFloorLength 6 has 2 characters before the decimals,
        /// giving floor = 4 and tmp = 0.0001. The computed floor must stay between 0 and 6, because
        /// it is used as a Substring length.
        /// </summary>
        public static string GetNewValue(int maxFloorLength, decimal value)
        {
            decimal tmp;
            // Zero and 0.005 skip the place calculation and are only padded.
            if (value == 0.005m || value == 0)
                return value.ToString().PadLeft(maxFloorLength, '0');

            //没有尾数的位数
            int noNeedFloor = value.ToString().Length - FloorHelper.GetFloorLength(value) - 1;
            //尾数的位数
            int floor = maxFloorLength - noNeedFloor;

            //如果尾数位数不够重新设定补充0
            tmp = PublicParam.parseDecimal("0." + "000001".Substring(6 - floor));
            // If the value has digits finer than tmp, one more decimal place is kept so those
            // digits are not rounded away.
            if (value % tmp != 0)
                floor++;

            value = PublicParam.parseDecimal(value.ToString("F" + floor));
            return value.ToString().PadLeft(maxFloorLength, '0');
        }
    }
}
