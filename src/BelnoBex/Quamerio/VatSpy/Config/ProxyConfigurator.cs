using BelnoBex.Quamerio.VatSpy.Core;
using System.Net;

namespace BelnoBex.Quamerio.VatSpy.Config
{
    public class ProxyConfigurator : IProxyConfigurator
    {
        private readonly IVatSpyConfig mConfig;
        // The system proxy, kept so that it can be put back after a custom one.
        private readonly IWebProxy mDefaultProxy = WebRequest.DefaultWebProxy;

        public ProxyConfigurator(IVatSpyConfig config)
        {
            mConfig = config;
        }

        /// <summary>
        /// When UseProxy is false, or the system proxy is chosen, WebRequest.DefaultWebProxy is the
        /// system proxy again. The setting is process-wide, so this must run before any download.
        /// </summary>
        public void Configure()
        {
            if (mConfig.UseProxy)
            {
                NetworkCredential credential = null;
                // A credential is built if either value is non-empty. Null strings would throw
                // here; the config defaults are "".
                if (mConfig.ProxyUser.Length > 0 || mConfig.ProxyPassword.Length > 0)
                {
                    credential = new NetworkCredential
                    {
                        UserName = mConfig.ProxyUser,
                        Password = mConfig.ProxyPassword
                    };
                }

                if (mConfig.UseDefaultProxy)
                {
                    // With the system proxy, only its credentials are replaced. Without a
                    // credential, whatever it already had is kept.
                    WebRequest.DefaultWebProxy = mDefaultProxy;
                    if (credential != null)
                    {
                        WebRequest.DefaultWebProxy.Credentials = credential;
                    }
                }
                else
                {
                    var proxy = new WebProxy(mConfig.ProxyAddress, mConfig.ProxyPort);

                    if (credential != null)
                    {
                        proxy.Credentials = credential;
                    }

                    WebRequest.DefaultWebProxy = proxy;
                }
            }
            else
            {
                WebRequest.DefaultWebProxy = mDefaultProxy;
            }
        }
    }
}
