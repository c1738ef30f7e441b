/*
 * Input for one item of a create-order request, read by the order builder.
 */
namespace DraviTra.Abstractions.Dtos.Requests;

public interface ICreateOrderItemRequest
{
    /// <summary>
    /// Left empty, the built item still gets a non-empty id.
    /// </summary>
    Guid Id { get; }
    string? ExternalId { get; }
    decimal Quantity { get; }
    decimal Price { get; }
    decimal Tax { get; }
    decimal? PercentageDiscount { get; }
    decimal? AbsoluteDiscount { get; }
    decimal? GivenQuantity { get; }
    string Name { get; }
    string Currency { get; }
}
