/*
 * Carries one line item's raw input with public setters and no checks of its own. Its fields
 * mirror Item's settable values, Id defaults to Guid.Empty and both strings default to empty.
 */
using DraviTra.Abstractions.Dtos.Requests;

namespace DraviTra.Dtos.Requests;

public class CreateOrderItemRequest : ICreateOrderItemRequest
{
    public Guid Id { get; set; }
    public string? ExternalId { get; set; }
    public decimal Quantity { get; set; }
    public decimal Price { get; set; }
    public decimal Tax { get; set; }
    public decimal? PercentageDiscount { get; set; }
    public decimal? AbsoluteDiscount { get; set; }
    public decimal? GivenQuantity { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Currency { get; set; } = string.Empty;
}
