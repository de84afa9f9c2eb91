// Stand-in for the quote server (not the real one): serves the instruments and price rows of a data
// file over the project's own frame format (CalroVel.Net.SocketChannel, QuoMessages, PublicLib.Bll).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalroVel.Net;
using Cycles.Core;
using PublicLib;
using PublicLib.Bll;
using PublicLib.Struct;
using QuoMessages;

namespace QuoteServer
{
    static class Program
    {
        /// <summary>QuoteServer [data file] [port]</summary>
        static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quotes.csv");
            Server server = new Server(file, args.Length > 1 ? int.Parse(args[1]) : 14860);
            server.Start();
            Console.WriteLine("QuoteServer on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// A price row of the data file: time,code,name,market,price,volume
    /// </summary>
    public class PriceRow
    {
        public DateTime Time;
        public string Code, Name, Market;
        public float Price, Volume;
    }

    public class Server
    {
        private readonly Dictionary<string, List<PriceRow>> rows = new Dictionary<string, List<PriceRow>>();
        private readonly Dictionary<string, int> cursor = new Dictionary<string, int>();
        private readonly List<Client> clients = new List<Client>();
        private readonly CycleCalendar calendar = new CycleCalendar();
        private TcpListener listener;
        private TcpListener httpListener;
        public int HttpPort;
        private Timer pushTimer;

        public int Port;

        /// <summary>
        /// GET /currentmarketprice or /currentforexprice answers the precious-metal or forex prices at
        /// the cursor as the price table XML.
        /// </summary>
        private void ServePrices()
        {
            try
            {
                while (true)
                    using (TcpClient http = httpListener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(http.GetStream());
                        string request = reader.ReadLine() ?? "";
                        while (!string.IsNullOrEmpty(reader.ReadLine()))
                        {
                        }
                        string market = request.Contains("currentforexprice") ? "外汇" : "贵金属";
                        string[] codes = rows.Keys.Where(code => rows[code][0].Market == market).ToArray();
                        byte[] body = System.Text.Encoding.UTF8.GetBytes(PublicLib.Tool.PriceWriter.Write(Snapshots(codes)).OuterXml);
                        byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        http.GetStream().Write(head, 0, head.Length);
                        http.GetStream().Write(body, 0, body.Length);
                    }
            }
            catch (Exception)
            {
            }
        }

        public Server(string dataFile, int port)
        {
            Port = port;
            foreach (string line in File.ReadAllLines(dataFile).Skip(1))
            {
                string[] f = line.Split(',');
                PriceRow row = new PriceRow { Time = DateTime.ParseExact(f[0], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), Code = f[1], Name = f[2], Market = f[3], Price = float.Parse(f[4], CultureInfo.InvariantCulture), Volume = float.Parse(f[5], CultureInfo.InvariantCulture) };
                if (!rows.ContainsKey(row.Code))
                    rows[row.Code] = new List<PriceRow>();
                rows[row.Code].Add(row);
            }
            // Three quarters of the rows are history; pushes walk through the rest and start over.
            foreach (string code in rows.Keys)
                cursor[code] = rows[code].Count * 3 / 4;
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start(listener);
            // The price API: HTTP on the next port (any free one when the quote port is).
            httpListener = new TcpListener(IPAddress.Loopback, Port == 0 ? 0 : Port + 1);
            httpListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            httpListener.Start();
            HttpPort = ((IPEndPoint)httpListener.LocalEndpoint).Port;
            new Thread(ServePrices) { IsBackground = true }.Start();
            pushTimer = new Timer(Advance, null, 1000, 1000);
        }

        public void Stop()
        {
            pushTimer.Dispose();
            listener.Stop();
            httpListener.Stop();
            lock (clients)
            {
                foreach (Client c in clients)
                    c.Tcp.Close();
                clients.Clear();
            }
        }

        private void Accept(object state)
        {
            TcpListener l = (TcpListener)state;
            try
            {
                while (true)
                {
                    Client c = new Client { Tcp = l.AcceptTcpClient() };
                    lock (clients)
                        clients.Add(c);
                    new Thread(Serve) { IsBackground = true }.Start(c);
                }
            }
            catch (SocketException)
            {
            }
        }

        private void Serve(object state)
        {
            Client c = (Client)state;
            try
            {
                while (true)
                {
                    QuoRequest req = new QuoRequest();
                    req.Parse(SocketChannel.ReadFrame(c.Tcp.GetStream()));
                    switch (req.Type)
                    {
                        case RequstType.DetailSUBSCRIBE:
                            // No codes subscribes every instrument.
                            string[] codes = QuoBody.ReadCodes(req.Body);
                            if (codes.Length == 0)
                                codes = rows.Keys.ToArray();
                            lock (c.Subscriptions)
                                c.Subscriptions[req.SubscribeId] = codes;
                            Send(c, req.Type, req.SubscribeId, QuoBody.WriteQuotes(Snapshots(codes)));
                            break;
                        case RequstType.cancelSUBSCRIBE:
                            lock (c.Subscriptions)
                                c.Subscriptions.Remove(req.SubscribeId);
                            break;
                        case RequstType.MarketProductListQuery:
                            Send(c, req.Type, req.SubscribeId, QuoBody.WriteQuotes(Snapshots(rows.Keys.ToArray())));
                            break;
                        case RequstType.KLineData:
                            Requst_0x13 k = QuoBody.ReadKLineRequest(req.Body);
                            Send(c, req.Type, req.SubscribeId, QuoBody.WriteBars(k, Bars(k)));
                            break;
                        default:
                            Send(c, req.Type, req.SubscribeId, new byte[0]);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                lock (clients)
                    clients.Remove(c);
                c.Tcp.Close();
            }
        }

        private static void Send(Client c, RequstType type, int id, byte[] body)
        {
            lock (c)
                SocketChannel.WriteFrame(c.Tcp.GetStream(), new QuoRequest(type, id, body).FormateValue);
        }

        /// <summary>
        /// Moves every code one row on and pushes the new snapshots to each subscription.
        /// </summary>
        private void Advance(object state)
        {
            lock (cursor)
                foreach (string code in rows.Keys)
                    cursor[code] = cursor[code] + 1 < rows[code].Count ? cursor[code] + 1 : rows[code].Count * 3 / 4;
            Client[] all;
            lock (clients)
                all = clients.ToArray();
            foreach (Client c in all)
            {
                KeyValuePair<int, string[]>[] subs;
                lock (c.Subscriptions)
                    subs = c.Subscriptions.ToArray();
                try
                {
                    foreach (KeyValuePair<int, string[]> s in subs)
                        Send(c, RequstType.DetailSUBSCRIBE, s.Key, QuoBody.WriteQuotes(Snapshots(s.Value)));
                }
                catch (Exception)
                {
                    c.Tcp.Close();
                }
            }
        }

        /// <summary>
        /// The quote of each known code at its cursor: the day's open, high, low and volume so far, the
        /// last price, the previous day's close, limits of 10 % and five levels around the last price.
        /// </summary>
        private List<GoldMarket> Snapshots(string[] codes)
        {
            List<GoldMarket> list = new List<GoldMarket>();
            foreach (string code in codes.Where(rows.ContainsKey))
            {
                List<PriceRow> r = rows[code];
                int at;
                lock (cursor)
                    at = cursor[code];
                List<PriceRow> day = r.Take(at + 1).Where(x => x.Time.Date == r[at].Time.Date).ToList();
                PriceRow before = r.Take(at + 1).LastOrDefault(x => x.Time.Date < r[at].Time.Date);
                float prevClose = before != null ? before.Price : day[0].Price;
                float tick = r[at].Price * 0.0002f;
                GoldMarket q = new GoldMarket { QuoInfo = new QuoInfo { InstCode = code, InstName = r[at].Name, MarketState = EnumMarketState.Trade }, MarketCode = r[at].Market };
                q.NowBase = new Q_NowBase
                {
                    HighPrice = day.Max(x => x.Price), LowPrice = day.Min(x => x.Price), LastPrice = r[at].Price,
                    Volume = day.Sum(x => x.Volume), Amount = day.Sum(x => x.Price * x.Volume),
                    BuyPrice1 = r[at].Price - tick, BuyPrice2 = r[at].Price - 2 * tick, BuyPrice3 = r[at].Price - 3 * tick, BuyPrice4 = r[at].Price - 4 * tick, BuyPrice5 = r[at].Price - 5 * tick,
                    SellPrice1 = r[at].Price + tick, SellPrice2 = r[at].Price + 2 * tick, SellPrice3 = r[at].Price + 3 * tick, SellPrice4 = r[at].Price + 4 * tick, SellPrice5 = r[at].Price + 5 * tick,
                    BuyVolume1 = r[at].Volume, BuyVolume2 = r[at].Volume / 2, BuyVolume3 = r[at].Volume / 3, BuyVolume4 = r[at].Volume / 4, BuyVolume5 = r[at].Volume / 5,
                    SellVolume1 = r[at].Volume, SellVolume2 = r[at].Volume / 2, SellVolume3 = r[at].Volume / 3, SellVolume4 = r[at].Volume / 4, SellVolume5 = r[at].Volume / 5,
                };
                q.NowStatic = new Q_NowStatic { PrevClose = prevClose, OpenPrice = day[0].Price, LimitUpPrice = prevClose * 1.1f, LimitDownPrice = prevClose * 0.9f };
                list.Add(q);
            }
            return list;
        }

        /// <summary>
        /// Bars of the cycle made from the rows up to the cursor; the last iDownLoadTag of them when it is
        /// above 0. Dates are yyyyMMdd, or yyMMddHHmm for minute cycles.
        /// </summary>
        public List<q_dayBase> Bars(Requst_0x13 req)
        {
            List<q_dayBase> bars = new List<q_dayBase>();
            if (!rows.ContainsKey(req.sCode))
                return bars;
            int at;
            lock (cursor)
                at = cursor[req.sCode];
            bool minutes = req.cycle < CycleType.Day || req.cycle == CycleType.Minute;
            foreach (var g in rows[req.sCode].Take(at + 1).GroupBy(x => calendar.PeriodStart(x.Time, req.cycle)))
            {
                float preClose = bars.Count > 0 ? bars[bars.Count - 1].Close : g.First().Price;
                float close = g.Last().Price;
                bars.Add(new q_dayBase
                {
                    date = uint.Parse(g.Key.ToString(minutes ? "yyMMddHHmm" : "yyyyMMdd")),
                    PreClose = preClose, Open = g.First().Price, High = g.Max(x => x.Price), Low = g.Min(x => x.Price), Close = close,
                    Change = close - preClose, ChangeRate = (close - preClose) / preClose * 100,
                    Volume = g.Sum(x => x.Volume), Turnover = g.Sum(x => x.Price * x.Volume), TradeCount = g.Sum(x => x.Price * x.Volume) / g.Sum(x => x.Volume),
                });
            }
            return req.iDownLoadTag > 0 ? bars.Skip(Math.Max(0, bars.Count - req.iDownLoadTag)).ToList() : bars;
        }

        private class Client
        {
            public TcpClient Tcp;
            public readonly Dictionary<int, string[]> Subscriptions = new Dictionary<int, string[]>();
        }
    }
}
