/*
 * Pulsante3DInfo holds an identifier and an error text, plus a URL-encoded form of the identifier
 * that is not stored as a column.
 */
using System.Net;
using SQLite;

namespace Jalmevia.Models
{
    public class Pulsante3DInfo
    {
        public Pulsante3DInfo()
        {
        }

        public string mident { get; set; }

        public string error { get; set; }

        [Ignore]
        public string mident_encoded => !string.IsNullOrEmpty(mident) ? WebUtility.UrlEncode(mident) : "";
    }


}
