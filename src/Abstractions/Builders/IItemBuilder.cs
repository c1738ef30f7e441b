using DraviTra.Abstractions.Models;

namespace DraviTra.Abstractions.Builders;

/// <summary>
/// Fluent builder for an order item. Build rejects a blank name, a currency that is not three
/// letters, and a price or quantity that is not above zero.
/// </summary>
public interface IItemBuilder
{
    IItem Build();
    IItemBuilder WithAbsoluteDiscount(decimal absoluteDiscount);
    IItemBuilder Currency(string currency);
    IItemBuilder GivenQuantity(decimal givenQuantity);
    IItemBuilder Id(Guid id);
    IItemBuilder Named(string name);
    IItemBuilder ExternalId(string? externalId);
    IItemBuilder WithPercentageDiscount(decimal percentageDiscount);
    IItemBuilder PricedAt(decimal price);
    IItemBuilder Quantity(decimal quantity);
    IItemBuilder Taxed(decimal tax);
}
