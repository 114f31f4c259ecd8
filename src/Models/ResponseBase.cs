namespace Jalmevia.Models
{
    /// <summary>
    /// Risposta del web service a un invio: HasError diverso da 0 indica un errore, descritto in
    /// italiano e in inglese.
    /// </summary>
    public abstract class ResponseBase
    {
        public int HasError { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorDescription_En { get; set; }
    }

    public class ResponseClienti : ResponseBase
    {
        public int? Id { get; set; }
    }

    public class ResponseOrdini : ResponseBase
    {
        public int? IDOrdine { get; set; }
    }
}
