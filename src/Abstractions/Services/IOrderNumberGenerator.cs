using DraviTra.Abstractions.Models;

namespace DraviTra.Abstractions.Services;

/// <summary>
/// Makes a number for an order that has none.
/// </summary>
public interface IOrderNumberGenerator
{
    string Generate<TOrder>(TOrder order) where TOrder : IOrder;
    Task<string> GenerateAsync<TOrder>(TOrder order) where TOrder : IOrder;
}
