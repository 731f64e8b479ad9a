/*
 * Holds proxy settings; defaults are proxy off, detection on, every string empty and
 * IxbetroSupport off, so a new instance makes HttpProxy set nothing.
 */
namespace GARRALIN.DataInsight.Database.Edx
{
    public class ProxyConfig
    {
        public ProxyConfig()
        {
            ProxyUseProxy = false;
            ProxyDetectProxy = true;
            ProxyUser = string.Empty;
            ProxyPassword = string.Empty;
            ProxyAddress = string.Empty;
            ProxyPort = string.Empty;
            IxbetroSupport = false;
        }
        public bool ProxyUseProxy { get; set; }
        public bool ProxyDetectProxy { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        public string ProxyAddress { get; set; }
        /// <summary>
        /// Kept as text; HttpProxy parses it only when an explicit proxy is used.
        /// </summary>
        public string ProxyPort { get; set; }
        public bool IxbetroSupport { get; set; }
    }
}
