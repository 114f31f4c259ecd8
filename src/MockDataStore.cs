/*
 * Supplies a fixed list of six sample items to the generic MockBaseDataStore base type,
 * instantiated with Item and int.
 */
using System.Collections.Generic;

using Jalmevia.Services;

namespace Jalmevia
{
    public class MockDataStore : MockBaseDataStore<Item, int>
    {
        /// <summary>
        /// Builds a new array on each call; Ids run 1 to 6 with no duplicates, and every
        /// Description is the same text, so only Id and Text distinguish the items.
        /// </summary>
        protected override IEnumerable<Item> GetMockItems()
        {
            return new[]
             {
                new Item {
                    // Items are created with object initializers, so any Item property not set
                    // here keeps its default.
                    Id = 1,
                    Text = "First item",
                    Description = "This is an item description."
                },
                new Item {
                    Id = 2,
                    Text = "Second item",
                    Description = "This is an item description."
                },
                new Item {
                    Id = 3,
                    Text = "Third item",
                    Description = "This is an item description."
                },
                new Item {
                    Id = 4,
                    Text = "Fourth item",
                    Description = "This is an item description."
                },
                new Item {
                    Id = 5,
                    Text = "Fifth item",
                    Description = "This is an item description."
                },
                new Item {
                    Id = 6,
                    Text = "Sixth item",
                    Description = "This is an item description."
                },
            };
        }
    }
}
