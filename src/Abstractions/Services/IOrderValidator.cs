using DraviTra.Abstractions.Models;

namespace DraviTra.Abstractions.Services;

/// <summary>
/// A caller's check of a whole order. Returning false makes the build throw.
/// </summary>
public interface IOrderValidator
{
    bool IsValid(IOrder order);
    Task<bool> IsValidAsync(IOrder order);
}
