using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace CalroVel.Net
{
    /// <summary>
    /// TCP 通道。每个包为 4 字节小端长度加包体，直连或经 HTTP/SOCKS5 代理。
    /// </summary>
    public class SocketChannel : INetChannel
    {
        private TcpClient m_client;
        private NetworkStream m_stream;
        private readonly object m_writeLock = new object();

        public string Host { get; set; }

        public string Port { get; set; }

        public ProxyInfo ProxyInfo { get; set; }

        public IMessageMapper MessageMapper { get; set; }

        public bool Connected
        {
            get { return m_client != null && m_client.Connected; }
        }

        public void Connect()
        {
            bool useProxy = ProxyInfo != null && ProxyInfo.Type != ProxyType.NOPROXY;
            m_client = new TcpClient();
            m_client.Connect(useProxy ? ProxyInfo.Host : Host, useProxy ? ProxyInfo.Port : int.Parse(Port));
            m_stream = m_client.GetStream();
            if (!useProxy)
                return;
            if (ProxyInfo.Type == ProxyType.SOCKS5)
                ConnectSocks5();
            else
                ConnectHttp();
        }

        private void ConnectHttp()
        {
            string request = "CONNECT " + Host + ":" + Port + " HTTP/1.1\r\nHost: " + Host + ":" + Port + "\r\n";
            if (!string.IsNullOrEmpty(ProxyInfo.UserName))
                request += "Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(ProxyInfo.UserName + ":" + ProxyInfo.PassWord)) + "\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(request + "\r\n");
            m_stream.Write(bytes, 0, bytes.Length);
            StringBuilder reply = new StringBuilder();
            while (!reply.ToString().EndsWith("\r\n\r\n"))
            {
                int b = m_stream.ReadByte();
                if (b < 0)
                    throw new IOException("proxy closed");
                reply.Append((char)b);
            }
            if (reply.ToString().Split(' ')[1] != "200")
                throw new IOException("proxy refused: " + reply.ToString().Split('\r')[0]);
        }

        private void ConnectSocks5()
        {
            bool auth = !string.IsNullOrEmpty(ProxyInfo.UserName);
            m_stream.Write(new byte[] { 5, 1, (byte)(auth ? 2 : 0) }, 0, 3);
            byte[] method = ReadExactly(m_stream, 2);
            if (method[1] == 2)
            {
                byte[] user = Encoding.UTF8.GetBytes(ProxyInfo.UserName);
                byte[] pass = Encoding.UTF8.GetBytes(ProxyInfo.PassWord ?? "");
                MemoryStream login = new MemoryStream();
                login.WriteByte(1);
                login.WriteByte((byte)user.Length);
                login.Write(user, 0, user.Length);
                login.WriteByte((byte)pass.Length);
                login.Write(pass, 0, pass.Length);
                m_stream.Write(login.ToArray(), 0, (int)login.Length);
                if (ReadExactly(m_stream, 2)[1] != 0)
                    throw new IOException("proxy login refused");
            }
            else if (method[1] != 0)
                throw new IOException("proxy method refused");
            byte[] host = Encoding.ASCII.GetBytes(Host);
            int port = int.Parse(Port);
            MemoryStream request = new MemoryStream();
            request.Write(new byte[] { 5, 1, 0, 3, (byte)host.Length }, 0, 5);
            request.Write(host, 0, host.Length);
            request.WriteByte((byte)(port >> 8));
            request.WriteByte((byte)port);
            m_stream.Write(request.ToArray(), 0, (int)request.Length);
            byte[] reply = ReadExactly(m_stream, 4);
            if (reply[1] != 0)
                throw new IOException("proxy connect refused: " + reply[1]);
            int addressLength = reply[3] == 1 ? 4 : reply[3] == 4 ? 16 : ReadExactly(m_stream, 1)[0];
            ReadExactly(m_stream, addressLength + 2);
        }

        public void Close()
        {
            if (m_client != null)
                m_client.Close();
        }

        /// <summary>
        /// 发送一个包
        /// </summary>
        public void Write(byte[] body)
        {
            lock (m_writeLock)
            {
                WriteFrame(m_stream, body);
            }
        }

        /// <summary>
        /// 读取下一个包，连接断开时抛出 IOException
        /// </summary>
        public byte[] Read()
        {
            return ReadFrame(m_stream);
        }

        public INetResponseMessage Send(INetRequestMessage message)
        {
            Write(message.FormateValue);
            return MessageMapper.getResponseMessage(message, Read());
        }

        public static void WriteFrame(Stream stream, byte[] body)
        {
            byte[] frame = new byte[4 + body.Length];
            BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
        }

        public static byte[] ReadFrame(Stream stream)
        {
            return ReadExactly(stream, BitConverter.ToInt32(ReadExactly(stream, 4), 0));
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }
    }
}
