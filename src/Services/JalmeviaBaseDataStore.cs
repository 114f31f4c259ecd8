/*
 * Keeps one SQLite table per entity type T as a local mirror of the web service table named in the
 * constructor. GetItemsAsync always reads the local table first. With forceRefresh it replaces the
 * whole table with the server list. GetLastItemsUpdatesAsync instead upserts only the rows changed
 * since App.LastUpdate. GetListFromServer adds the token and zip flags to each download and
 * records timings in the nullable time properties. PostForInsertOrUpdate sends form data and
 * throws unless the first returned element reports no error.
 */
using System;
using System.Threading.Tasks;
using Jalmevia.Models;
using System.Collections.Generic;
using Jalmevia.Common;
using Plugin.Connectivity;
using Jalmevia.Persistence;
using Xamarin.Forms;
using Jalmevia.Services.Messages;
using SQLite;
using System.Linq;
using Jalmevia.AppResources;
using Newtonsoft.Json;
using System.Net.Http;

namespace Jalmevia.Services
{
    public abstract class JalmeviaBaseDataStore<T, K> : JalmeviaHttpDataStore<T>, IDataStore<T, K>, ITimers
        where T : BaseWithId<K>, new()
    {
        /// <summary>
        /// Resolved through DependencyService on every access rather than cached in a field.
        /// </summary>
        protected SQLiteAsyncConnection Connection => DependencyService.Get<ISQLiteDb>().GetConnection();

        public IJalmeviaDataStore DataStore => DependencyService.Get<IJalmeviaDataStore>();

        public bool Zip { get; private set; }

        public string WsTableName { get; private set; }

        /// <summary>
        /// The three timing properties stay null until the matching step first runs. Each call
        /// overwrites them.
        /// </summary>
        public TimeSpan? DataBaseReadTime { get; private set; }

        public TimeSpan? DataBaseWriteTime { get; private set; }

        public TimeSpan? WebServiceReadTime { get; private set; }

        protected JalmeviaBaseDataStore(string wsTableName)
        {
            // The name ends up in every request URL as the tabella query value, so a blank name is
            // refused here.
            if (string.IsNullOrWhiteSpace(wsTableName))
            {
                throw new ArgumentNullException("wsTableName");
            }

            // Copied once at construction. GetListFromServer reads App.UseZip again on each call
            // instead of this value.
            Zip = App.UseZip;
            WsTableName = wsTableName;
        }

        public virtual async Task<T> GetItemAsync(K id)
        {
            // This check can only trigger when K is a reference type. For a value key such as int
            // it is never true.
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            var result = await Connection.GetAsync<T>(id);

            return result;
        }

        public virtual async Task<T> AddItemAsync(T item)
        {
            // Uses insert-or-replace, so adding an item whose key already exists overwrites that
            // row.
            await Connection.InsertOrReplaceAsync(item);
            return item;
        }

        public virtual async Task<T> UpdateItemAsync(T item)
        {
            await Connection.UpdateAsync(item);
            return item;
        }

        public virtual async Task DeleteItemAsync(K id)
        {
            var item = await GetItemAsync(id);
            await Connection.DeleteAsync(item);
        }

        public virtual async Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false)
        {
            List<T> items = null;

            // 1- always try to load from database
            {
                // The local read runs even when a refresh is requested. Its result is what gets
                // returned when there is no refresh or no connection.
                TimeSpan timespan = await Time(async () =>
                {
                    items = await Connection.Table<T>().ToListAsync();
                });
                this.DataBaseReadTime = timespan;
            }
            if (forceRefresh)
            {
                // When offline, a forced refresh silently falls back to the local rows read above.
                if (CrossConnectivity.Current.IsConnected)
                {
                    //Server
                    var timespan = await Time(async () =>
                    {
                        items = await GetListFromServer(App.BackendUrl + "webservice.php?tabella=" + WsTableName);
                    });

                    // This overwrites the value GetListFromServer just stored. The new value is
                    // longer because it also covers deserialization.
                    this.WebServiceReadTime = timespan;
                    // Database
                    timespan = await Time(async () =>
                    {
                        // Dropping and recreating the table removes rows the server no longer
                        // returns before the full list is reinserted.
                        await Connection.DropTableAsync<T>();
                        await Connection.CreateTableAsync<T>();

                        // All inserts run in one transaction instead of one commit per row.
                        await Connection.RunInTransactionAsync((nonAsyncConnection) =>
                        {
                            foreach (var item in items)
                            {
                                nonAsyncConnection.InsertOrReplace(item);
                            }
                        });
                    });

                    this.DataBaseWriteTime = timespan;
                }
            }

            return items;
        }

        public virtual async Task<IEnumerable<T>> GetLastItemsUpdatesAsync()
        {
            // Without a previous update time there is nothing to diff against, so a full refresh
            // is done instead.
            if (App.LastUpdate == null)
            {
                // Load all
                return await this.GetItemsAsync(forceRefresh: true);
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                // Offline returns an empty list rather than the local rows, so callers see no
                // updates.
                return new List<T>();
            }

            // Only the date part of LastUpdate is used. For example, 14:35 on some day is sent as
            // that day followed by the literal 00:00:00, so the whole day is fetched again.
            var url = string.Format(
                "{0}webservice.php?tabella={1}&dataora_modifica={2:yyyy-MM-dd 00:00:00}",
                App.BackendUrl,
                WsTableName,
                App.LastUpdate.Value);

            var items = await GetListFromServer(url);

            var timespan = await Time(async () =>
            {
                // Changed rows are upserted into the existing table. Unlike the forced refresh,
                // the table is not dropped first.
                await Connection.RunInTransactionAsync((nonAsyncConnection) =>
                {
                    foreach (var item in items)
                    {
                        nonAsyncConnection.InsertOrReplace(item);
                    }
                });
            });
            this.DataBaseWriteTime = timespan;

            return items;
        }

        protected async Task<List<T>> GetListFromServer(string url)
        {
            string json = null;
            var timespan = await Time(async () =>
            {
                // The URL already carries a query string, so extra parameters are joined with &.
                if (App.CurToken != null)
                {
                    url += "&token=" + App.CurToken.token;
                }
                if (App.UseZip)
                {
                    url += "&zip=1";

                    var data = await Client.GetByteArrayAsync(url);
                    json = Compression.UnZip(data);
                }
                else
                {
                    json = await Client.GetStringAsync(url);
                }
            });

            this.WebServiceReadTime = timespan;

            // Blank text or the literal JSON null becomes an empty list, so DeserializeList never
            // receives either case.
            if (string.IsNullOrWhiteSpace(json) || json == JSON_NULL)
            {
                return new List<T>();
            }

            return await DeserializeList(json);
        }

        private async Task<TimeSpan> Time(Func<Task> f)
        {
            return await Utility.Time(f);
        }

        protected void AssertValidResponse(ResponseBase response)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            // Any nonzero HasError throws. The message is the Italian or English description,
            // depending on App.LangIsIT.
            if (response.HasError != 0)
            {
                throw new Exception(App.LangIsIT ? response.ErrorDescription : response.ErrorDescription_En);
            }
        }

        /// <summary>
        /// Execute the post HTTP request using url and form param keys and return a response using
        /// the provided deserialized type T. The type must expend from ResponseBase abstract class and
        /// contain at least the fields there are: HasError and ErrorDescription.
        /// Throws in case there are not values, data is empty or a HasError is not false.
        /// </summary>
        protected async Task<R> PostForInsertOrUpdate<R>(
            string url,
            IEnumerable<KeyValuePair<string, string>> keys)
            where R : ResponseBase
        {
            if (App.CurToken != null)
            {
                url += string.Format("&token={0}", App.CurToken.token);
            }

            using (var formContent = new FormUrlEncodedContent(keys))
            {
                using (HttpResponseMessage response = await Client.PostAsync(url, formContent))
                {
                    string json = await response.Content.ReadAsStringAsync();
                    var jsonSerializerSettings = new JsonSerializerSettings
                    {
                        MissingMemberHandling = MissingMemberHandling.Ignore
                    };
                    // Extra JSON members are ignored. Only the first element of the data array is
                    // checked and returned.
                    var wrapper = JsonConvert.DeserializeAnonymousType(json, new { data = new List<R>() }, jsonSerializerSettings);

                    if (wrapper == null || wrapper.data == null || wrapper.data.Count == 0)
                    {
                        throw new Exception("Response is empty");
                    }

                    var data = wrapper.data.First();
                    this.AssertValidResponse(data);
                    return data;
                }
            }
        }
    }
}
