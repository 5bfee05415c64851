using System;
using System.Net;
using System.Net.Http;

namespace SiteTests
{
    /// <summary>HTTP access to the site that scripts/test.sh started (SITE_URL, default http://127.0.0.1:8080/).</summary>
    public static class Site
    {
        public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");

        /// <summary>A client with its own cookies, as one browser.</summary>
        public static HttpClient Client(bool followRedirects = true)
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = followRedirects };
            return new HttpClient(handler) { BaseAddress = Root, Timeout = TimeSpan.FromSeconds(120) };
        }
    }
}
