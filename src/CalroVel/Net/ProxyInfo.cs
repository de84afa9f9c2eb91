namespace CalroVel.Net
{
    /// <summary>
    /// The proxy a channel connects through, as the host sets it.
    /// </summary>
    public class ProxyInfo
    {
        public ProxyType Type { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string PassWord { get; set; }
    }
}
