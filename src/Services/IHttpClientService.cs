using System.Net.Http;

namespace Jalmevia.Services
{
    /// <summary>
    /// Exposes an HttpClient for callers that need one.
    /// </summary>
    public interface IHttpClientService
    {
        HttpClient Client { get; }
    }
}
