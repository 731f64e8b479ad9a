/*
 * Applies a ProxyConfig to the web service client. With proxy use on, it either takes the system
 * default proxy or builds one from address and port, choosing default or explicit credentials in
 * each case.
 */
using System;
using System.Net;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
    internal class HttpProxy
    {
        /// <summary>
        /// With ProxyUseProxy off, no proxy is set up, but the IxbetroSupport step at the end
        /// still runs.
        /// </summary>
        public static void SetupHTTPProxy(Service clientProxy, ProxyConfig pc)
        {
            if (pc.ProxyUseProxy)
            {
                if (pc.ProxyDetectProxy)
                {
                    // Detection uses the system default proxy; if user or password is empty,
                    // default network credentials are used and the client also sends its default
                    // credentials.
                    clientProxy.Proxy = WebRequest.DefaultWebProxy;
                    if (string.IsNullOrEmpty(pc.ProxyUser) || string.IsNullOrEmpty(pc.ProxyPassword))
                    {
                        clientProxy.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                        clientProxy.UseDefaultCredentials = true;
                    }
                    else
                    {
                        clientProxy.Proxy.Credentials = new NetworkCredential(pc.ProxyUser, pc.ProxyPassword);
                    }
                }
                else
                {
                    var uriBuilder = new UriBuilder("http", pc.ProxyAddress, int.Parse(pc.ProxyPort));
                    var proxyUri = uriBuilder.Uri;
                    var webProxy = new WebProxy(proxyUri.AbsoluteUri);
                    // Only the user is checked here, so a user with an empty password still gets
                    // explicit credentials.
                    if (string.IsNullOrEmpty(pc.ProxyUser))
                    {
                        webProxy.Credentials = CredentialCache.DefaultCredentials;
                        clientProxy.UseDefaultCredentials = true;
                    }
                    else
                    {
                        webProxy.Credentials = new NetworkCredential(pc.ProxyUser, pc.ProxyPassword);
                    }
                    clientProxy.Proxy = webProxy;
                }
            }

            // When enabled, redirects are allowed and the client's own credentials are set from
            // the proxy user and password, even if both are empty.
            if (!pc.IxbetroSupport) return;

            clientProxy.AllowAutoRedirect = true;
            clientProxy.Credentials = new NetworkCredential(pc.ProxyUser, pc.ProxyPassword);
        }
    }
}
