/*
 * Gives the shared code a connection to the app's SQLite database, registered with
 * DependencyService as the ISQLiteDb implementation.
 */
using System;
using System.IO;
using Jalmevia.Droid;
using Jalmevia.Persistence;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLiteDb))]

namespace Jalmevia.Droid
{
    /// <summary>
    /// Il database dell'app, nella cartella dei dati dell'applicazione.
    /// </summary>
    public class SQLiteDb : ISQLiteDb
    {
        /// <summary>
        /// Each call creates a new connection object on Jalmevia.db3 in the local application data
        /// folder, creating that folder if it is missing.
        /// </summary>
        public SQLiteAsyncConnection GetConnection()
        {
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return new SQLiteAsyncConnection(Path.Combine(documentsPath, "Jalmevia.db3"));
        }
    }
}
