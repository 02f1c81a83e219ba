// Stands in for the billing SDK's record of a paid or restored purchase.
namespace MelriLor.Store
{
    public class Transaction
    {
        public Transaction(StoreProduct product)
        {
            Product = product;
        }

        public StoreProduct Product { get; private set; }
    }
}
