namespace LorreVia.Networking
{
    public enum Protocol
    {
        HTTP,
        HTTPS
    }

    /// <summary>
    /// Serializable so Unity can store it in inspector fields and assets.
    /// </summary>
    [System.Serializable]
    public class ServiceInfo
    {
        public int ServiceId;
        public string ServiceName;
        public string Dns;
        public Protocol Protocol;
        public int Port;
        public string DefaultPath;
    }
}
