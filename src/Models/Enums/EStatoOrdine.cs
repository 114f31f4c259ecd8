/*
 * Order states. Ordine sends the numeric value: Aperto 0, Inviato 1, Annullato 2.
 */
namespace Jalmevia.Models.Enums
{
    public enum EStatoOrdine
    {
        Aperto,
        Inviato,
        Annullato
    }
}
