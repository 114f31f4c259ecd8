/*
 * Customer record stored in SQLite under IDCliente and sent to the web service as form fields.
 * ToDictionary builds those fields from the session token and the properties, adding the key only
 * for an update. Eliminato is sent as text, so a customer sent with it set to 1 is a request to
 * delete that customer.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace Jalmevia.Models
{
    public class Cliente : BaseWithId<int>
    {
        public override int GetId() => IDCliente;

        [PrimaryKey]
        public int IDCliente { get; set; }
        public int IDUtente { get; set; }
        public string RagioneSociale { get; set; }
        public string Piva { get; set; }
        public string CodiceFiscale { get; set; }
        public string Indirizzo { get; set; }
        public string Citta { get; set; }
        public string Cap { get; set; }
        public string Provincia { get; set; }
        public string Nazione { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Fax { get; set; }

        /// <summary>
        /// 1 per chiedere al web service di eliminare il cliente.
        /// </summary>
        public int Eliminato { get; set; }

        public DateTime dataora_modifica { get; set; }

        /// <summary>
        /// Campi del form inviato al web service; IDCliente solo in modifica.
        /// </summary>
        public Dictionary<string, string> ToDictionary(string token, bool update)
        {
            // Keys are the property names taken with nameof, so renaming a property changes the
            // field name the web service receives. Properties that are null go in as null values.
            var keys = new Dictionary<string, string>
            {
                { "token", token },
                { nameof(IDUtente), IDUtente.ToString() },
                { nameof(RagioneSociale), RagioneSociale },
                { nameof(Piva), Piva },
                { nameof(CodiceFiscale), CodiceFiscale },
                { nameof(Indirizzo), Indirizzo },
                { nameof(Citta), Citta },
                { nameof(Cap), Cap },
                { nameof(Provincia), Provincia },
                { nameof(Nazione), Nazione },
                { nameof(Email), Email },
                { nameof(Telefono), Telefono },
                { nameof(Fax), Fax },
                { nameof(Eliminato), Eliminato.ToString() },
            };
            // For a new customer the key is left out. With update true and IDCliente 42, the entry
            // "IDCliente" = "42" is added after all the other fields.
            if (update)
            {
                keys.Add(nameof(IDCliente), IDCliente.ToString());
            }
            return keys;
        }
    }
}
