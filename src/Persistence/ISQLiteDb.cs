using SQLite;

namespace Jalmevia.Persistence
{
    /// <summary>
    /// Connessione al database SQLite locale, fornita dalla piattaforma.
    /// </summary>
    public interface ISQLiteDb
    {
        SQLiteAsyncConnection GetConnection();
    }
}
