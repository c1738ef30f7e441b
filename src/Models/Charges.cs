/*
 * Charge models that share a currency, amount and description through an abstract base. The seven
 * concrete types add no members and differ only in the interface they implement, which is how
 * callers tell tax, shipping, handling, surcharge and discount charges apart. Order keeps charges
 * per currency in additive and subtractive lists. BasicOrderTotalCalculator adds or subtracts each
 * Amount according to the list it sits in, not its charge type.
 */
using DraviTra.Abstractions.Models;

namespace DraviTra.Models;

public abstract class Charge : ICharge
{
    /// <summary>
    /// Kept exactly as given, with none of the trimming or uppercasing that ItemBuilder applies to
    /// item currencies.
    /// </summary>
    public string Currency { get; set; } = string.Empty;
    public decimal Amount { get; set; }
    public string Description { get; set; } = string.Empty;
}

public class SalesTaxCharge : Charge, ISalesTaxCharge
{
    /// <summary>
    /// The parameterless constructor keeps the base defaults: empty currency and description and a
    /// zero amount. Every subclass repeats this same pair of constructors.
    /// </summary>
    public SalesTaxCharge()
    {
        
    }
    
    public SalesTaxCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}

public class VATCharge : Charge, IVATCharge
{
    public VATCharge()
    {
    }

    public VATCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}

public class ShippingCharge : Charge, IShippingCharge
{
    public ShippingCharge()
    {
    }

    public ShippingCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}

public class HandlingCharge : Charge, IHandlingCharge
{
    public HandlingCharge()
    {
    }

    public HandlingCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}

public class SurchargeCharge : Charge, ISurchargeCharge
{
    public SurchargeCharge()
    {
    }

    public SurchargeCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}

public class PercentageDiscountCharge : Charge, IPercentageDiscountCharge
{
    public PercentageDiscountCharge()
    {
    }

    public PercentageDiscountCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}

public class AbsoluteDiscountCharge : Charge, IAbsoluteDiscountCharge
{
    public AbsoluteDiscountCharge()
    {
    }

    public AbsoluteDiscountCharge(string currency, decimal amount, string description = "")
    {
        Currency = currency;
        Amount = amount;
        Description = description;
    }
}
