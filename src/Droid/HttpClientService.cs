using System.Net.Http;
using Jalmevia.Droid;
using Jalmevia.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(HttpClientService))]

namespace Jalmevia.Droid
{
    /// <summary>
    /// Un solo HttpClient per tutta l'app.
    /// </summary>
    public class HttpClientService : IHttpClientService
    {
        public HttpClient Client { get; } = new HttpClient();
    }
}
