namespace DraviTra.Abstractions.Models;

/// <summary>
/// An amount in one currency. Whether it adds to or subtracts from a total depends on where the
/// order holds it.
/// </summary>
public interface ICharge
{
    string Currency { get; }
    decimal Amount { get; }
    string Description { get; }
}

public interface ISalesTaxCharge : ICharge
{
}

public interface IVATCharge : ICharge
{
}

public interface IShippingCharge : ICharge
{
}

public interface IHandlingCharge : ICharge
{
}

public interface ISurchargeCharge : ICharge
{
}

public interface IPercentageDiscountCharge : ICharge
{
}

public interface IAbsoluteDiscountCharge : ICharge
{
}
