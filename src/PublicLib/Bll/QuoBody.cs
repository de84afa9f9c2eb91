using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using PublicLib.Struct;

namespace PublicLib.Bll
{
    /// <summary>
    /// 行情包体的读写：代码表、K线请求、行情快照（Q_NowBase、Q_NowStatic）和 K线（FileHead_0x13 加 q_dayBase）
    /// </summary>
    public static class QuoBody
    {
        public static byte[] WriteCodes(string[] codes)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(codes.Length);
            foreach (string code in codes)
                w.Write(code);
            return ms.ToArray();
        }

        public static string[] ReadCodes(byte[] body)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(body));
            string[] codes = new string[r.ReadInt32()];
            for (int i = 0; i < codes.Length; i++)
                codes[i] = r.ReadString();
            return codes;
        }

        public static byte[] WriteKLineRequest(Requst_0x13 req)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(req.sCode);
            w.Write((byte)req.cycle);
            w.Write(req.iDownLoadTag);
            return ms.ToArray();
        }

        public static Requst_0x13 ReadKLineRequest(byte[] body)
        {
            return ReadKLineRequest(new BinaryReader(new MemoryStream(body)));
        }

        private static Requst_0x13 ReadKLineRequest(BinaryReader r)
        {
            return new Requst_0x13 { sCode = r.ReadString(), cycle = (CycleType)r.ReadByte(), iDownLoadTag = r.ReadInt32() };
        }

        public static byte[] WriteQuotes(IList<GoldMarket> quotes)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(quotes.Count);
            foreach (GoldMarket q in quotes)
            {
                w.Write(q.QuoInfo.InstCode);
                w.Write(q.QuoInfo.InstName);
                w.Write(q.MarketCode);
                w.Write((byte)q.QuoInfo.MarketState);
                w.Write(ToBytes(q.NowBase));
                w.Write(ToBytes(q.NowStatic));
            }
            return ms.ToArray();
        }

        public static List<GoldMarket> ReadQuotes(byte[] body)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(body));
            List<GoldMarket> quotes = new List<GoldMarket>();
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                GoldMarket q = new GoldMarket { QuoInfo = new QuoInfo(), RecvRtnMarketData = new RecvRtnMarketData() };
                q.QuoInfo.InstCode = r.ReadString();
                q.QuoInfo.InstName = r.ReadString();
                q.MarketCode = r.ReadString();
                q.QuoInfo.MarketState = (EnumMarketState)r.ReadByte();
                q.NowBase = FromBytes<Q_NowBase>(r.ReadBytes(Marshal.SizeOf(typeof(Q_NowBase))));
                q.NowStatic = FromBytes<Q_NowStatic>(r.ReadBytes(Marshal.SizeOf(typeof(Q_NowStatic))));
                q.FillPrices();
                quotes.Add(q);
            }
            return quotes;
        }

        /// <summary>
        /// K线应答：请求原样在前，其后是 FileHead_0x13 和各根K线
        /// </summary>
        public static byte[] WriteBars(Requst_0x13 req, List<q_dayBase> bars)
        {
            FileHead_0x13 head = new FileHead_0x13 { iCount = bars.Count };
            if (bars.Count > 0)
            {
                head.iUpdateDate = (int)bars[bars.Count - 1].date;
                head.lStartTime = bars[0].date;
                head.lEndTime = bars[bars.Count - 1].date;
            }
            MemoryStream ms = new MemoryStream();
            byte[] request = WriteKLineRequest(req);
            ms.Write(request, 0, request.Length);
            ms.Write(ToBytes(head), 0, FileHead_0x13.size);
            foreach (q_dayBase bar in bars)
                ms.Write(ToBytes(bar), 0, q_dayBase.Size);
            return ms.ToArray();
        }

        public static CycleData ReadBars(byte[] body, out Requst_0x13 req)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(body));
            req = ReadKLineRequest(r);
            FileHead_0x13 head = FromBytes<FileHead_0x13>(r.ReadBytes(FileHead_0x13.size));
            CycleData data = new CycleData { iCount = head.iCount, listDay = new List<q_dayBase>() };
            for (int i = 0; i < head.iCount; i++)
                data.listDay.Add(FromBytes<q_dayBase>(r.ReadBytes(q_dayBase.Size)));
            return data;
        }

        private static byte[] ToBytes<T>(T value)
        {
            byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            handle.Free();
            return bytes;
        }

        private static T FromBytes<T>(byte[] bytes)
        {
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            T value = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            handle.Free();
            return value;
        }
    }
}
