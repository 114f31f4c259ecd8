/*
 * Gathers the app's data stores behind one interface and, through the assembly attribute,
 * registers JalmeviaDataStore with the Xamarin.Forms DependencyService so it can be resolved by
 * that interface. Each store is created once per JalmeviaDataStore instance, at construction, and
 * exposed through a get-only property. Utenti and PDF are typed as concrete classes because their
 * callers use Login and a per-product GetItemsAsync, which IDataStore does not declare.
 */
using Jalmevia.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(Jalmevia.Services.JalmeviaDataStore))]

namespace Jalmevia.Services
{
    /// <summary>
    /// Gli archivi dati dell'app, uno per tabella del web service.
    /// </summary>
    public interface IJalmeviaDataStore
    {
        IDataStore<Categoria, int> Categorie { get; }
        IDataStore<Prodotto, int> Prodotti { get; }
        IAttuatoreDataStore Attuatori { get; }
        IAccessorioAttuatoreDataStore AccessoriAttuatori { get; }
        IDataStore<ProdottoMetadati, int> ProdottoMetadati { get; }
        IDataStore<ProdottoMetadatiAccessoriAttuatori, int> ProdottoMetadatiAccessoriAttuatori { get; }
        IDataStore<Cliente, int> Clienti { get; }
        IDataStore<Ordine, int> Ordini { get; }
        JalmeviaUtentiDataStore Utenti { get; }
        JalmeviaPDFDataStore PDF { get; }
    }

    /// <summary>
    /// The property initializers build all ten stores when this class is constructed, whether or
    /// not a caller ever uses them.
    /// </summary>
    public class JalmeviaDataStore : IJalmeviaDataStore
    {
        public IDataStore<Categoria, int> Categorie { get; } = new JalmeviaCategorieDataStore();
        public IDataStore<Prodotto, int> Prodotti { get; } = new JalmeviaProdottiDataStore();
        public IAttuatoreDataStore Attuatori { get; } = new JalmeviaAttuatoriDataStore();
        public IAccessorioAttuatoreDataStore AccessoriAttuatori { get; } = new JalmeviaAccessoriAttuatoriDataStore();
        public IDataStore<ProdottoMetadati, int> ProdottoMetadati { get; } = new JalmeviaProdottoMetadatiDataStore();
        public IDataStore<ProdottoMetadatiAccessoriAttuatori, int> ProdottoMetadatiAccessoriAttuatori { get; } = new JalmeviaProdottoMetadatiAccessoriAttuatoriDataStore();
        public IDataStore<Cliente, int> Clienti { get; } = new JalmeviaClientiDataStore();
        public IDataStore<Ordine, int> Ordini { get; } = new JalmeviaOrdiniDataStore();
        public JalmeviaUtentiDataStore Utenti { get; } = new JalmeviaUtentiDataStore();
        public JalmeviaPDFDataStore PDF { get; } = new JalmeviaPDFDataStore();
    }
}
