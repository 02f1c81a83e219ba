using System.Collections.Generic;

namespace MelriLor.PCubed
{
    /// <summary>
    /// A claimed reward: each item's Data is the JSON of what it grants.
    /// </summary>
    public class Reward
    {
        public List<Reward.Item> Items { get; set; } = new List<Item>();

        public class Item
        {
            public string Data { get; set; }
        }
    }
}
