/*
 * Builds an order number from the first eight hex digits of a new random Guid. In the D format
 * that first group contains no hyphen.
 */
using DraviTra.Abstractions.Models;
using DraviTra.Abstractions.Services;

namespace DraviTra.Services;

public class RandomOrderNumberGenerator : IOrderNumberGenerator
{
    public string Generate<TOrder>(TOrder order) where TOrder : IOrder
    {
        return Guid.NewGuid().ToString("D")[..8];
    }

    public Task<string> GenerateAsync<TOrder>(TOrder order) where TOrder : IOrder
    {
        return Task.FromResult(Generate(order));
    }
}
