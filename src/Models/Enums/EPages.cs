namespace Jalmevia.Models.Enums
{
    /// <summary>
    /// Le schede della pagina principale, nell'ordine in cui compaiono.
    /// </summary>
    public enum EPages
    {
        Search,
        Archivio,
        Configuration
    }
}
