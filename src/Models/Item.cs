using Jalmevia.Models;

namespace Jalmevia
{
    /// <summary>
    /// Elemento di esempio di MockDataStore.
    /// </summary>
    public class Item : BaseWithId<int>
    {
        public override int GetId() => Id;

        public int Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
