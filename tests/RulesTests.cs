/*
 * Checks the rules beneath the pages: store caching and online refresh, incremental updates,
 * dropped metadata rows, the price check of a cart line, the Utility helpers and the mock stores.
 * Tests needing data start the app in Italian; connectivity, the current activity and permissions
 * are driven through the plugins' current instances.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Jalmevia.Models;
using Jalmevia.Services;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    /// <summary>The rules the pages rest on: the stores, the prices of a cart line, the helpers.</summary>
    public class RulesTests : AppTest
    {
        /// <summary>
        /// Resolved on each use, so it follows the store registered by the started app.
        /// </summary>
        static IJalmeviaDataStore DataStore => DependencyService.Get<IJalmeviaDataStore>();

        [Fact]
        public async Task StoresReadTheCacheAndReplaceItOnlyWhenRefreshedOnline()
        {
            await StartInItalian();
            // The added row sits in the cache beside the 10 downloaded ones, giving 11.
            await DataStore.Categorie.AddItemAsync(new Categoria { idcategoria = 99 });
            Assert.Equal(11, (await DataStore.Categorie.GetItemsAsync()).Count());
            CrossConnectivity.Current.IsConnected = false;
            // Offline, a refresh keeps the cache and an update returns nothing.
            Assert.Equal(11, (await DataStore.Categorie.GetItemsAsync(true)).Count());
            Assert.Empty(await DataStore.Categorie.GetLastItemsUpdatesAsync());

            CrossConnectivity.Current.IsConnected = true;
            App.UseZip = false;
            // Online, a refresh replaces the cache with the backend's 10 rows, dropping row 99,
            // and records the web service read time.
            Assert.Equal(10, (await DataStore.Categorie.GetItemsAsync(true)).Count());
            Assert.Equal(10, (await DataStore.Categorie.GetItemsAsync()).Count());
            Assert.NotNull(((ITimers)DataStore.Categorie).WebServiceReadTime);
        }

        [Fact]
        public async Task AnUpdateAsksForTheRowsChangedSinceMidnightOfTheLastOne()
        {
            await StartInItalian();
            App.LastUpdate = new DateTime(2026, 6, 1, 15, 30, 0);
            // Only rows changed since midnight of that day return: category 9 and metadata 4.
            Assert.Equal(new[] { 9 }, (await DataStore.Categorie.GetLastItemsUpdatesAsync()).Select(x => x.idcategoria));
            Assert.Equal(new[] { 4 }, (await DataStore.ProdottoMetadati.GetLastItemsUpdatesAsync()).Select(x => x.idmetadato));
            // The accessory metadata answer null: nothing changed.
            Assert.Empty(await DataStore.ProdottoMetadatiAccessoriAttuatori.GetLastItemsUpdatesAsync());
        }

        [Fact]
        public async Task MetadataRowsWithoutTheirIdsAreDropped()
        {
            await StartInItalian();
            // Results keep the backend's order; accessory metadata rows lacking their ids are
            // missing.
            Assert.Equal(new[] { 1, 4, 2, 3 }, (await DataStore.ProdottoMetadati.GetItemsAsync()).Select(x => x.idmetadato));
            Assert.Equal(new[] { 1, 2 }, (await DataStore.ProdottoMetadatiAccessoriAttuatori.GetItemsAsync()).Select(x => x.idmetadato));
        }

        [Fact]
        public void LoadPrezziTellsAChangedPriceAndAChangedAtexOnlyWhenTheLineHadOne()
        {
            var articolo = new Attuatore { Prezzo = 12.5, Atex = 3 };
            var carrello = new Carrello { PrezzoUnitario = 12.5 };
            // Same price gives true; the line takes Atex 3 without UseAtex, as it had none before.
            Assert.True(articolo.LoadPrezzi(carrello));
            Assert.Equal((3.0, false), (carrello.Atex, carrello.UseAtex));
            articolo.Atex = 4;
            // The line now has Atex 3, so the change to 4 gives false and sets UseAtex.
            Assert.False(articolo.LoadPrezzi(carrello));
            Assert.True(carrello.UseAtex);
            articolo.Prezzo = 13;
            // A line priced 10 against 13 also gives false.
            Assert.False(articolo.LoadPrezzi(new Carrello { PrezzoUnitario = 10 }));
        }

        [Fact]
        public async Task ViewFileOpensAPdfAsAPdfAndNothingForABlankAddress()
        {
            var device = CrossCurrentActivity.Current.Activity = new Activity();
            // A blank address opens nothing and returns false.
            Assert.False(await Utility.ViewFile(" "));
            Assert.Null(device.LastIntent);

            // The .Pdf extension, whatever its case, overrides the given type; other files keep
            // theirs.
            Assert.True(await Utility.ViewFile("https://example.com/report.Pdf", "text/plain"));
            Assert.Equal(("application/pdf", "android.intent.action.VIEW"), (device.LastIntent.Type, device.LastIntent.Action));
            Assert.True(await Utility.ViewFile("https://example.com/photo.png", "image/png"));
            Assert.Equal("image/png", device.LastIntent.Type);
        }

        [Fact]
        public async Task AskPermissionRequestsOnlyWhatIsNotGranted()
        {
            var permissions = CrossPermissions.Current;
            permissions.RequestAnswer = PermissionStatus.Denied;
            Assert.False(await Utility.AskPermission(Permission.Storage));
            permissions.RequestAnswer = PermissionStatus.Granted;
            Assert.True(await Utility.AskPermission(Permission.Storage));
            permissions.RequestAnswer = PermissionStatus.Denied;
            // Once granted, a later Denied answer is not asked for, so the result stays true.
            Assert.True(await Utility.AskPermission(Permission.Storage));
        }

        [Fact]
        public void WrapHtmlInLayoutPutsTheContentInTheBodyAsItIs()
        {
            // The ampersand stays unescaped and the layout brings its font.
            var html = Utility.WrapHtmlInLayout("<p>a & b</p>");
            Assert.Contains("<body><p>a & b</p></body>", html);
            Assert.Contains("fonts/Montserrat-Regular.ttf", html);
        }

        [Fact]
        public async Task MockStoresKeepTheirItemsApart()
        {
            var store = new MockDataStore();
            // Clearing the returned list leaves the store's 6 items.
            var items = (System.Collections.Generic.List<Item>)await store.GetItemsAsync();
            items.Clear();
            Assert.Equal(6, (await store.GetItemsAsync()).Count());

            // The update moves item 2 to the end; deleting a missing id raises nothing.
            await store.UpdateItemAsync(new Item { Id = 2, Text = "Second again" });
            await store.DeleteItemAsync(42);
            Assert.Equal(new[] { 1, 3, 4, 5, 6, 2 }, (await store.GetItemsAsync()).Select(x => x.Id));
            Assert.Equal("Second again", (await store.GetItemAsync(2)).Text);

            Assert.Equal(new[] { 1, 4, 2, 3 }, (await new MockProdottoMetadatiAccessoriAttuatoriDataStore().GetItemsAsync()).Select(x => x.idmetadato));
            Assert.Throws<NotSupportedException>(() => new MockAccessoriAttuatoriDataStore());
        }
    }
}
