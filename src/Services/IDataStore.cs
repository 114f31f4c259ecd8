/*
 * Generic store of items T keyed by K: add, update, delete, read one or all, optionally forcing a
 * refresh, and read the latest updates.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalmevia.Services
{
    public interface IDataStore<T, K>
    {
        Task<T> AddItemAsync(T item);
        Task<T> UpdateItemAsync(T item);
        Task DeleteItemAsync(K id);
        Task<T> GetItemAsync(K id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
        Task<IEnumerable<T>> GetLastItemsUpdatesAsync();
    }
}
