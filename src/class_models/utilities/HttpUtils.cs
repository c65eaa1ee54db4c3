using System.Net.Http;
using ElsaRia.Properties;

namespace ElsaRia.class_models.utilities
{
    public static class HttpUtils
    {
        public static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// The shop server's address, from the BaseUrl setting in App.config.
        /// </summary>
        public static readonly string baseUrl = Settings.Default.BaseUrl;
    }
}
