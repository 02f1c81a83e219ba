// Stands in for the billing SDK's product: a catalogue entry with its store price and the maker's properties.
using System;
using System.Collections.Generic;

namespace MelriLor.Store
{
    [Serializable]
    public class StoreProduct
    {
        public string Identifier { get; set; }
        public string Category { get; set; }
        public string Price { get; set; }
        public Dictionary<string, string> Properties { get; set; }
    }
}
