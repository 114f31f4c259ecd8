// Stand-in for the company web service, rebuilt from what the app's stores call, over its own seed
// data (seed.json). It keeps in memory what is posted while it runs.
//   GET  webservice.php?tabella=T      rows of T as {"Data":[...]} (a bare array for the metadata
//                                      tables, null when empty); dataora_modifica keeps the rows changed since then,
//                                      codice_articolo the article with that code, zip=1 sends GZip;
//                                      clienti and ordini are those of the token's user.
//   POST webservicei.php?tabella=clienti|ordinicarrelli   inserts, updates or (Eliminato=1) deletes
//   GET  webservicepdf.php?idprodotto=&lingua=           the product's documents, a bare array
//   POST webservicelogin.php           email and password give the user's token
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Jalmevia.Backend
{
    public static class Backend
    {
        static readonly string[] Tables = { "categorie", "prodotti", "attuatori", "accessoriattuatori", "metadati", "metadati_accessori_attuatori", "clienti", "ordini" };
        static readonly string[] PerUser = { "clienti", "ordini" };
        static readonly string[] BareArray = { "metadati", "metadati_accessori_attuatori" };

        public static void Main(string[] args) =>
            Create(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").Run();

        /// <summary>
        /// The web service on url, with a fresh copy of the seed data.
        /// </summary>
        public static WebApplication Create(string url)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            var db = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject();

            app.MapGet("/webservice.php", (HttpRequest request) =>
            {
                var q = request.Query;
                string table = q["tabella"];
                JsonNode body;
                lock (db)
                {
                    var user = User(db, q["token"]);
                    var rows = Tables.Contains(table) ? Rows(db, table) : Enumerable.Empty<JsonObject>();
                    if (PerUser.Contains(table))
                        rows = rows.Where(x => user != null && (int)x["IDUtente"] == (int)user["IDUtente"]);
                    if (!string.IsNullOrEmpty(q["dataora_modifica"]))
                    {
                        var since = DateTime.Parse(q["dataora_modifica"], CultureInfo.InvariantCulture);
                        rows = rows.Where(x => DateTime.Parse((string)x["dataora_modifica"], CultureInfo.InvariantCulture) >= since);
                    }
                    if (!string.IsNullOrEmpty(q["codice_articolo"]))
                        rows = rows.Where(x => (string)x["codice_articolo"] == q["codice_articolo"]);
                    var array = new JsonArray(rows.Select(x => x.DeepClone()).ToArray());
                    // The metadata tables answer null when they have no rows.
                    body = !BareArray.Contains(table) ? new JsonObject { ["Data"] = array } : array.Count > 0 ? array : null;
                }
                var json = body?.ToJsonString() ?? "null";
                if (q["zip"] != "1")
                    return Results.Text(json, "application/json");
                var zipped = new MemoryStream();
                using (var gzip = new GZipStream(zipped, CompressionLevel.Fastest))
                    gzip.Write(Encoding.UTF8.GetBytes(json));
                return Results.Bytes(zipped.ToArray(), "application/octet-stream");
            });

            app.MapPost("/webservicei.php", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                string Field(string key) => form[key].FirstOrDefault();
                int Number(string key) => int.TryParse(Field(key), out var n) ? n : 0;
                lock (db)
                {
                    var user = User(db, request.Query["token"].FirstOrDefault() ?? Field("token"));
                    if (user == null)
                        return Answer(1, "Token non valido", "Invalid token");
                    var userId = (int)user["IDUtente"];
                    var now = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);

                    if (request.Query["tabella"] == "clienti")
                    {
                        var customers = db["clienti"].AsArray();
                        var id = Number("IDCliente");
                        var row = Rows(db, "clienti").FirstOrDefault(x => (int)x["IDCliente"] == id && (int)x["IDUtente"] == userId);
                        if (Field("Eliminato") == "1")
                        {
                            customers.Remove(row);
                            return Answer(0, "", "", "Id", id);
                        }
                        if (string.IsNullOrWhiteSpace(Field("RagioneSociale")))
                            return Answer(1, "La ragione sociale è obbligatoria", "The company name is required");
                        if (row == null)
                        {
                            id = Rows(db, "clienti").Select(x => (int)x["IDCliente"]).DefaultIfEmpty().Max() + 1;
                            customers.Add(row = new JsonObject());
                        }
                        foreach (var key in form.Keys.Where(x => x != "token"))
                            row[key] = Field(key);
                        row["IDCliente"] = id;
                        row["IDUtente"] = userId;
                        row["Eliminato"] = 0;
                        row["dataora_modifica"] = now;
                        return Answer(0, "", "", "Id", id);
                    }
                    if (request.Query["tabella"] == "ordinicarrelli")
                    {
                        var id = Number("IDOrdine");
                        var row = Rows(db, "ordini").FirstOrDefault(x => (int)x["IdOrdine"] == id && (int)x["IDUtente"] == userId);
                        if (row == null)
                        {
                            id = Rows(db, "ordini").Select(x => (int)x["IdOrdine"]).DefaultIfEmpty().Max() + 1;
                            db["ordini"].AsArray().Add(row = new JsonObject());
                        }
                        row["IdOrdine"] = id;
                        row["CodiceOrdine"] = Field("CodiceOrdine");
                        row["IDUtente"] = userId;
                        row["IdCliente"] = Number("IdCliente");
                        row["DataInizio"] = Field("DataInizio");
                        row["Stato"] = Number("Stato");
                        row["carrelli"] = JsonNode.Parse(Field("carrelli") ?? "[]");
                        row["dataora_modifica"] = now;
                        return Answer(0, "", "", "IDOrdine", id);
                    }
                    return Answer(1, "Tabella sconosciuta", "Unknown table");
                }
            });

            app.MapGet("/webservicepdf.php", (int idprodotto, string lingua) =>
            {
                lock (db)
                {
                    var documents = Rows(db, "pdf").Where(x => (int)x["idprodotto"] == idprodotto && (string)x["lingua"] == lingua);
                    return Results.Text(new JsonArray(documents.Select(x => x.DeepClone()).ToArray()).ToJsonString(), "application/json");
                }
            });

            app.MapPost("/webservicelogin.php", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                lock (db)
                {
                    var user = Rows(db, "utenti").FirstOrDefault(x =>
                        string.Equals((string)x["email_utente"], form["email"], StringComparison.OrdinalIgnoreCase) && (string)x["password"] == form["password"]);
                    if (user == null)
                        return Answer(1, "E-mail o password errati", "Wrong e-mail or password");
                    var token = (JsonObject)user.DeepClone();
                    token.Remove("password");
                    token["HasError"] = 0;
                    return Results.Text(new JsonObject { ["data"] = new JsonArray(token) }.ToJsonString(), "application/json");
                }
            });

            return app;
        }

        static System.Collections.Generic.IEnumerable<JsonObject> Rows(JsonObject db, string table) =>
            db[table].AsArray().Select(x => x.AsObject()).ToList();

        static JsonObject User(JsonObject db, string token) =>
            string.IsNullOrEmpty(token) ? null : Rows(db, "utenti").FirstOrDefault(x => (string)x["token"] == token);

        static IResult Answer(int hasError, string error, string errorEn, string idName = null, int id = 0)
        {
            var answer = new JsonObject { ["HasError"] = hasError, ["ErrorDescription"] = error, ["ErrorDescription_En"] = errorEn };
            if (idName != null) answer[idName] = id;
            return Results.Text(new JsonObject { ["data"] = new JsonArray(answer) }.ToJsonString(), "application/json");
        }
    }
}
