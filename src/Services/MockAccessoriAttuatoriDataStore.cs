/*
 * Implements the accessory-actuator store interfaces on top of the in-memory mock base, but each
 * member declared here throws NotSupportedException. The MockBaseDataStore constructor calls
 * GetMockItems, so creating an instance already raises that exception, before any lookup by
 * article code or product can run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalmevia.Models;
using Jalmevia.Views;

namespace Jalmevia.Services
{
	/// <summary>
	/// Archivio fittizio degli accessori attuatori, non supportato.
	/// </summary>
	public class MockAccessoriAttuatoriDataStore : MockBaseDataStore<AccessorioAttuatore, int>, IAccessorioAttuatoreDataStore, IDataStore<AccessorioAttuatore, int>, ITimers
    {
		/// <summary>
		/// No seed list is given; this is the first call made during construction.
		/// </summary>
		protected override IEnumerable<AccessorioAttuatore> GetMockItems()
		{
			throw new NotSupportedException();
		}

		public Task<AccessorioAttuatore> GetInfo(string codiceArticolo)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// This overload filters by product id, unlike the inherited GetItemsAsync(bool), but here
		/// it has no data to filter.
		/// </summary>
		public Task<IEnumerable<AccessorioAttuatore>> GetItemsAsync(int productId, bool forceRefresh = false)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Lookup by product plus code is likewise unsupported and throws on every call.
		/// </summary>
		public Task<IEnumerable<AccessorioAttuatore>> GetItemsAsyncByCode(int productId, string code, bool forceRefresh = false)
		{
			throw new NotSupportedException();
		}
	}
}
