/*
 * Computes per-currency totals for an order as item subtotals plus additive charges minus
 * subtractive charges, returning a new dictionary.
 */
using DraviTra.Abstractions.Models;
using DraviTra.Abstractions.Services;

namespace DraviTra.Services;

public class BasicOrderTotalCalculator : IOrderTotalCalculator
{
    public IDictionary<string, decimal> Calculate(IOrder order)
    {
        var totalPerCurrency = new Dictionary<string, decimal>();

        // Populate subtotal per currency first
        foreach (var (currency, subtotal) in order.SubtotalPerCurrency)
        {
            totalPerCurrency[currency] = subtotal;
        }

        foreach (var (currency, additiveCharges) in order.AdditiveChargesPerCurrency)
        {
            // Empty lists are skipped, so they create no zero entry for their currency.
            if (additiveCharges.Length < 1) continue;
            
            // A currency with charges but no items starts at zero, so subtractive charges alone
            // give a negative total.
            if (!totalPerCurrency.ContainsKey(currency))
                totalPerCurrency[currency] = decimal.Zero;

            totalPerCurrency[currency] += additiveCharges.Sum(c => c.Amount);
        }

        foreach (var (currency, subtractiveCharges) in order.SubtractiveChargesPerCurrency)
        {
            if (subtractiveCharges.Length < 1) continue;
            
            if (!totalPerCurrency.ContainsKey(currency))
                totalPerCurrency[currency] = decimal.Zero;

            // Example: a USD subtotal of 100 with additive charges of 10 and subtractive charges
            // of 15 gives 95.
            totalPerCurrency[currency] -= subtractiveCharges.Sum(c => c.Amount);
        }

        return totalPerCurrency;
    }

    /// <summary>
    /// Runs synchronously and wraps the result in a completed task.
    /// </summary>
    public Task<IDictionary<string, decimal>> CalculateAsync(IOrder order)
    {
        return Task.FromResult(Calculate(order));
    }
}
