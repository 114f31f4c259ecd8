namespace Jalmevia.Models
{
    /// <summary>
    /// Base dei modelli con chiave: GetId restituisce la chiave usata dagli archivi dati.
    /// </summary>
    public abstract class BaseWithId<K>
    {
        public virtual K GetId() => default(K);
    }
}
