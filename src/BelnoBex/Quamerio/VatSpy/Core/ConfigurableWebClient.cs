/*
 * Adds a request timeout, in milliseconds, to WebClient by setting it on each WebRequest that the
 * base class creates.
 */
using System;
using System.Net;

namespace BelnoBex.Quamerio.VatSpy.Core
{
    public class ConfigurableWebClient : WebClient
    {
        private readonly int mTimeout;

        public ConfigurableWebClient(int timeout)
        {
            mTimeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            request.Timeout = mTimeout;
            return request;
        }
    }
}
