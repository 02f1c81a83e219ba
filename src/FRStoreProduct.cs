/*
 * Wraps a billing product and reads its contents and sale terms from the product's string
 * properties, parsing them again on every read. Every getter goes through GetString, so a missing
 * property map or key gives null, which becomes 0 for the counts, the live price for DefaultPrice
 * and DateTime.MaxValue for SaleEnds. A sale is on only while SaleType is set and SaleEnds lies
 * ahead, so a sale with no end date, or one that fails to parse, never lapses. CalculateDiscount
 * reduces both price strings to numbers before it compares them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MelriLor.Store;

/// <summary>
/// The game's view of a billing product. Contents and sale terms come from the catalogue's properties: Coins,
/// Shards, Artifacts, SaleType (PriceSlash or Bonus), DefaultPrice, BonusShards and SaleEnds (UTC).
/// </summary>
public class FRStoreProduct
{
    public FRStoreProduct(StoreProduct product)
    {
        Product = product;
    }

    public StoreProduct Product { get; private set; }

    public int Coins { get { return GetInt("Coins"); } }

    public int Shards { get { return GetInt("Shards"); } }

    public int Artifacts { get { return GetInt("Artifacts"); } }

    public string Price { get { return Product.Price; } }

    public string DefaultPrice { get { return GetString("DefaultPrice") ?? Product.Price; } }

    public bool IsOnSale { get { return GetString("SaleType") != null && SaleEnds > DateTime.UtcNow; } }

    public bool IsBonusGiftSale { get { return IsOnSale && GetString("SaleType") == "Bonus"; } }

    public bool IsPriceSlashedSale { get { return IsOnSale && GetString("SaleType") == "PriceSlash"; } }

    public int BonusShards { get { return GetInt("BonusShards"); } }

    public DateTime SaleEnds
    {
        get
        {
            DateTime ends;
            string value = GetString("SaleEnds");
            // A time with no zone is taken as UTC and the result kept in UTC; a missing or
            // unparsable value gives MaxValue.
            return value != null && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out ends) ? ends : DateTime.MaxValue;
        }
    }

    /// <summary>
    /// Percent off the default price, e.g. 2.99 against 4.99 is 40.
    /// </summary>
    public int CalculateDiscount()
    {
        decimal price = ParsePrice(Price);
        decimal defaultPrice = ParsePrice(DefaultPrice);
        // Rounds to the nearest percent: 2.99 / 4.99 is 0.5992, so 1 - 0.5992 = 0.4008 and the
        // result is 40. A default of 0 gives 0 rather than dividing by zero, and a price above the
        // default gives a negative percent.
        return defaultPrice > 0 ? (int)Math.Round((1 - price / defaultPrice) * 100) : 0;
    }

    private string GetString(string key)
    {
        string value;
        return Product.Properties != null && Product.Properties.TryGetValue(key, out value) ? value : null;
    }

    private int GetInt(string key)
    {
        int value;
        return int.TryParse(GetString(key), out value) ? value : 0;
    }

    private static decimal ParsePrice(string price)
    {
        decimal value;
        // Keeps only digits and dots, so "$4.99" becomes "4.99"; a string with no digits leaves
        // nothing to parse and yields 0.
        string digits = new string(Array.FindAll((price ?? string.Empty).ToCharArray(), c => char.IsDigit(c) || c == '.'));
        return decimal.TryParse(digits, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
    }
}
