/*
 * Fetches the PDF list for a product from webservicepdf in the app's current language. It does not
 * cache the results, and it asks for an HttpClient from the DependencyService on each use.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Jalmevia.Models;
using Xamarin.Forms;
using System.Net.Http;
using Plugin.Connectivity;

namespace Jalmevia.Services
{
    public class JalmeviaPDFDataStore
    {
        HttpClient client => DependencyService.Get<IHttpClientService>().Client;

        public async Task<IEnumerable<PDF>> GetItemsAsync(int idProdotto)
        {

            // When offline it returns an empty list instead of throwing, so callers can bind the
            // result without an extra check.
            if (!CrossConnectivity.Current.IsConnected)
            {
                return new List<PDF>();
            }

            var reqUrl = $"{App.BackendUrl}webservicepdf.php?idprodotto={idProdotto}&lingua={App.CurLang.ToLower()}";
            var json = await client.GetStringAsync(reqUrl);
            // Deserialisation runs on a thread-pool task to keep parsing off the calling thread.
            var result = await Task.Run(() => JsonConvert.DeserializeObject<List<PDF>>(json));

            return result;
        }
    }
}
