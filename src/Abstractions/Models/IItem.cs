namespace DraviTra.Abstractions.Models;

/// <summary>
/// One line of an order, priced in a single currency.
/// </summary>
public interface IItem
{
    Guid Id { get; }
    string? ExternalId { get; }
    decimal Quantity { get; }
    decimal? GivenQuantity { get; }
    decimal TotalQuantity { get; }
    decimal Price { get; }
    decimal Subtotal { get; }
    decimal Tax { get; }
    decimal Total { get; }
    string Name { get; }
    string Currency { get; }
    decimal? PercentageDiscount { get; }
    decimal? AbsoluteDiscount { get; }
}
