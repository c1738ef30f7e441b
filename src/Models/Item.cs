/*
 * Line item whose derived figures are recomputed on every read from the stored values. Only code
 * in the same assembly can set those values.
 */
using DraviTra.Abstractions.Models;

namespace DraviTra.Models;

public class Item : IItem
{
    public Guid Id { get; internal set; }
    public string? ExternalId { get; internal set; }
    public decimal Quantity { get; internal set; }
    public decimal? GivenQuantity { get; internal set; }
    public decimal TotalQuantity => Quantity + (GivenQuantity ?? 0);
    public decimal Price { get; internal set; }
    public decimal Subtotal => Quantity * Price;
    public decimal Tax { get; internal set; }
    /// <summary>
    /// Example: quantity 2, price 50, tax 10, absolute 5 and percentage 0.1 give 100 + 10 - 5 - 0.1
    /// * 100 = 95. Given quantity enters neither Subtotal nor Total.
    /// </summary>
    public decimal Total => Subtotal + Tax -
                            (AbsoluteDiscount ?? 0) - (PercentageDiscount ?? 0) * Subtotal;
    public string Name { get; internal set; } = string.Empty;
    public string Currency { get; internal set; } = string.Empty;
    public decimal? PercentageDiscount { get; internal set; }
    public decimal? AbsoluteDiscount { get; internal set; }
}
