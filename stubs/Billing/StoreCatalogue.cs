// Stands in for the billing SDK's catalogue of products.
using System.Collections.Generic;

namespace MelriLor.Store
{
    public class StoreCatalogue
    {
        public List<StoreProduct> Products { get; set; }
    }
}
