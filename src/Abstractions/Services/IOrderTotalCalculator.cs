using DraviTra.Abstractions.Models;

namespace DraviTra.Abstractions.Services;

/// <summary>
/// Computes an order's total for each currency.
/// </summary>
public interface IOrderTotalCalculator
{
    IDictionary<string, decimal> Calculate(IOrder order);
    Task<IDictionary<string, decimal>> CalculateAsync(IOrder order);
}
