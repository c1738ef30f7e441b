namespace DraviTra.Abstractions.Models;

/// <summary>
/// A built order, read-only to its callers, with its items, charges and totals per currency.
/// </summary>
public interface IOrder
{
    Guid Id { get; }
    Guid BusinessId { get; }
    DateTimeOffset CreatedAt { get; }
    DateTimeOffset Timestamp { get; }
    long Serial { get; }
    string Number { get; }
    IParty Party { get; }
    IReadOnlyDictionary<string, decimal> TotalPerCurrency { get; }
    IReadOnlyList<ICharge> Charges { get; }
    IReadOnlyList<IItem> Items { get; }
    IReadOnlyDictionary<string, ICharge[]> AdditiveChargesPerCurrency { get; }
    IReadOnlyDictionary<string, ICharge[]> SubtractiveChargesPerCurrency { get; }
    IReadOnlyDictionary<string, decimal> SubtotalPerCurrency { get; }
}
