using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Jalmevia.AppResources;
using Jalmevia.Models;
using Jalmevia.Persistence;
using Jalmevia.Services.Messages;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace Jalmevia.Services
{
    /// <summary>
    /// Shared HTTP helpers; lists arrive wrapped as an object with a Data array.
    /// </summary>
    public abstract class JalmeviaHttpDataStore<T>
    {
        /// <summary>
        /// Holds the literal text "null", so a body of just "null" can be treated as an empty list.
        /// </summary>
        protected readonly string JSON_NULL = JsonConvert.SerializeObject(null);

        // The default Xamarin.Forms.DependencyFetchTarget is GlobalInstance,
        // so the same shared instance is returned each time.
        protected HttpClient Client => DependencyService.Get<IHttpClientService>().Client;

        /// <summary>
        /// Non tutti i service api puntano restituiscono un valore anche quando vuoto: alcuni sembrano restituire null.
        /// </summary>
        protected bool AcceptNullResponseForLists { get; set; }

        protected virtual async Task<List<T>> DeserializeList(string json)
        {
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            // Unknown JSON fields are ignored. A body of "null" yields a null wrapper, and the
            // null-conditional then returns null instead of throwing.
            var wrapper = await Task.Run(() => JsonConvert
                .DeserializeAnonymousType(json, new { Data = new List<T>() }, jsonSerializerSettings));
            return wrapper?.Data;
        }

        /// <summary>
        /// Throws with the localised no-connection message, so callers must be ready for an
        /// exception when offline.
        /// </summary>
        protected void AssertOnline()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                var resmng = new Traduzioni();
                throw new Exception(resmng.SrtConnessioneAssente);
            }
        }
    }
}
