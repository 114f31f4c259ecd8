/*
 * Stores for actuators and their accessories, adding a lookup of one item by code and, for
 * accessories, lists limited to one product and optionally one code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public interface IAttuatoreDataStore : IDataStore<Attuatore, int>
    {
        Task<Attuatore> GetInfo(string codiceValvola);
    }

    public interface IAccessorioAttuatoreDataStore : IDataStore<AccessorioAttuatore, int>
    {
        Task<AccessorioAttuatore> GetInfo(string codiceArticolo);
        Task<IEnumerable<AccessorioAttuatore>> GetItemsAsync(int productId, bool forceRefresh = false);
        Task<IEnumerable<AccessorioAttuatore>> GetItemsAsyncByCode(int productId, string code, bool forceRefresh = false);
    }
}
