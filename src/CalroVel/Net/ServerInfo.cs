namespace CalroVel.Net
{
    /// <summary>
    /// 服务器地址：主机、端口（字符串，同 INetChannel）和连接时使用的代理
    /// </summary>
    public class ServerInfo
    {
        public string Host { get; set; }

        public string Port { get; set; }

        public ProxyInfo ProxyInfo { get; set; }
    }
}
