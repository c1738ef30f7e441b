using DraviTra.Abstractions.Models;

namespace DraviTra.Abstractions.Services;

/// <summary>
/// A caller's check of an order's charges. Returning false makes the build throw.
/// </summary>
public interface IOrderChargesValidator
{
    bool Validate(IOrder order);
}
