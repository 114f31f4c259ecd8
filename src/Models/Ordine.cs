/*
 * Order header stored in SQLite under IdOrdine. Its rows are kept in memory in carrelli and saved
 * to the table as JSON text through carrelli_json. ToDictionary flattens the order and its rows
 * into form fields for the web service, with dates in invariant culture and the state sent as its
 * number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Jalmevia.Models.Enums;
using Newtonsoft.Json;
using SQLite;

namespace Jalmevia.Models
{
    public class Ordine : BaseWithId<int>
    {
        public override int GetId() => IdOrdine;

        [PrimaryKey]
        public int IdOrdine { get; set; }
        public string CodiceOrdine { get; set; }
        public int IDUtente { get; set; }
        public int IdCliente { get; set; }
        public string ClienteRagSoc { get; set; }
        public DateTime DataInizio { get; set; }
        public EStatoOrdine Stato { get; set; }
        public DateTime dataora_modifica { get; set; }

        /// <summary>
        /// SQLite ignores this list. The rows reach the table only through carrelli_json, while
        /// JSON serialization of the order writes this list itself.
        /// </summary>
        [Ignore]
        public List<Carrello> carrelli { get; set; } = new List<Carrello>();

        /// <summary>
        /// Le righe salvate in SQLite con l'ordine, come testo JSON.
        /// </summary>
        [JsonIgnore]
        public string carrelli_json
        {
            // Reading serializes the current list, so changes to carrelli are stored the next time
            // the order is written. A null column value is read back as an empty list.
            get => JsonConvert.SerializeObject(carrelli);
            set => carrelli = JsonConvert.DeserializeObject<List<Carrello>>(value ?? "[]");
        }

        /// <summary>
        /// Not stored. A new Traduzioni is created on each read, so the label follows the language
        /// at the moment it is read.
        /// </summary>
        [Ignore]
        public string DescStato => new AppResources.Traduzioni().DescStato(Stato);

        /// <summary>
        /// Campi del form ordinicarrelli: l'ordine e le sue righe in JSON.
        /// </summary>
        public Dictionary<string, string> ToDictionary() => new Dictionary<string, string>
        {
            { "IDOrdine", IdOrdine.ToString() },
            { nameof(CodiceOrdine), CodiceOrdine },
            { nameof(IDUtente), IDUtente.ToString() },
            { nameof(IdCliente), IdCliente.ToString() },
            { nameof(DataInizio), DataInizio.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
            { nameof(Stato), ((int)Stato).ToString() },
            { nameof(carrelli), JsonConvert.SerializeObject(carrelli) },
        };
    }
}
