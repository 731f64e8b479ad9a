/*
 * Plain settings holders that XmlSerializer fills from CommonConfig.xml. ProxySettings starts as
 * an empty object, so a file with no proxy element still leaves it non-null, with every field
 * null.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    /// <summary>
    /// Settings shared by every environment. Timeouts are in seconds.
    /// </summary>
    public class CommonConfig
    {
        public int Timeout { get; set; }
        public int ConnectionTimeout { get; set; }
        public int SeriesPerEViewsRead { get; set; }
        public bool UseProxy { get; set; }
        public bool DetectProxySettings { get; set; }
        public ProxySettings ProxySettings { get; set; } = new ProxySettings();
    }

    public class ProxySettings
    {
        public string Server { get; set; }
        public string Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
