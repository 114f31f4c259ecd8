/*
 * Keeps entities in a private list that is filled once in the constructor from the subclass's
 * GetMockItems, then runs add, get, delete and update against that list with no database or web
 * service behind it. Lookups compare each item's GetId() with the key through Equals. An update is
 * a delete by id followed by an add. The timing properties always report zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Models;
using Jalmevia.Views;

namespace Jalmevia.Services
{
    /// <summary>
    /// Fornisce un archivio dati fittizio in memoria
    /// </summary>
    public abstract class MockBaseDataStore<T, K> : IDataStore<T, K>, ITimers
        where T : BaseWithId<K>
    {
        #region ITimers

        public TimeSpan? DataBaseReadTime => TimeSpan.Zero;

        public TimeSpan? DataBaseWriteTime => TimeSpan.Zero;

        public TimeSpan? WebServiceReadTime => TimeSpan.Zero;

        #endregion ITimers

        /// <summary>
        /// This list is the only storage. It is not synchronized, so concurrent callers share it
        /// unguarded.
        /// </summary>
        List<T> Items { get; set; } = new List<T>();

        protected abstract IEnumerable<T> GetMockItems();

        /// <summary>
        /// The abstract GetMockItems runs from the base constructor, before any subclass
        /// constructor body. A null result leaves the list empty.
        /// </summary>
        protected MockBaseDataStore()
        {
            var items = GetMockItems();
            if (!(items is null))
                foreach (var item in items)
                {
                    Items.Add(item);
                }
        }

        public async Task<T> AddItemAsync(T item)
        {
            Items.Add(item);

            return item;
        }

        public async Task DeleteItemAsync(K id)
        {
            // When several items share an id, only the first match is removed. For example,
            // deleting id 1 among three items with id 1 leaves two.
            var oldItem = await GetItemAsync(id);
            if (!(oldItem is null))
                Items.Remove(oldItem);
        }

        public async Task<T> GetItemAsync(K id)
        {
            // Returns the first item whose id matches, or null when none does.
            return Items.FirstOrDefault(x => x.GetId().Equals(id));
        }

        public async Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false)
        {
            // Returns a new list, so callers cannot add to or remove from Items through it.
            return Items.ToList();
        }

        public async Task<IEnumerable<T>> GetLastItemsUpdatesAsync()
        {
            return Items.ToList();
        }

        public async Task<T> UpdateItemAsync(T item)
        {
            // If no item has this id, the delete does nothing and the item is simply added. Either
            // way, the updated item ends up at the end of the list.
            await DeleteItemAsync(item.GetId());
            await AddItemAsync(item);
            return item;
        }


    }
}
