/*
 * Generic guard methods for any INumber type. Each compares a value with a bound through CompareTo
 * and throws ArgumentOutOfRangeException when the bound is not met. The expression captured at the
 * call site becomes both the parameter name and part of the message.
 */
using System.Numerics;
using System.Runtime.CompilerServices;

namespace DraviTra.Extensions;

internal static class NumberValidationExtensions
{
    internal static void EnsureLessThan<TNumber>(this TNumber number, TNumber other,  [CallerArgumentExpression(nameof(number))] string caller = "") where TNumber : INumber<TNumber>
    {
        // Equality fails here: 5.EnsureLessThan(5) throws because CompareTo returns 0.
        if(number.CompareTo(other) >= 0)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be less than {other}.");
    }
    
    internal static void EnsureLessThanOrEqualTo<TNumber>(this TNumber number, TNumber other, [CallerArgumentExpression(nameof(number))] string caller = "") where TNumber : INumber<TNumber>
    {
        // Equal values pass; only a strictly larger value throws.
        if(number.CompareTo(other) > 0)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be less than or equal to {other}.");
    }
    
    internal static void EnsureGreaterThan<TNumber>(this TNumber number, TNumber other, [CallerArgumentExpression(nameof(number))] string caller = "") where TNumber : INumber<TNumber>
    {
        // Equality fails here as well; only a value strictly above other passes.
        if(number.CompareTo(other) <= 0)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be greater than {other}.");
    }
    
    internal static void EnsureGreaterThanOrEqualTo<TNumber>( this TNumber number, TNumber other, [CallerArgumentExpression(nameof(number))] string caller = "") where TNumber : INumber<TNumber>
    {
        if(number.CompareTo(other) < 0)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be greater than or equal to {other}.");
    }
    
    /// <summary>
    /// Zero fails this check; the value must be greater than zero.
    /// </summary>
    internal static void EnsurePositive<TNumber>(this TNumber number, [CallerArgumentExpression(nameof(number))] string caller = "") where TNumber : INumber<TNumber>
    {
        // Passing caller on keeps the original expression, such as _item.Quantity, in the message;
        // without it the captured text would be number.
        number.EnsureGreaterThan(TNumber.Zero, caller);
    }
    
    /// <summary>
    /// Zero passes this check; only negative values throw.
    /// </summary>
    internal static void EnsureZeroOrPositive<TNumber>(this TNumber number, [CallerArgumentExpression(nameof(number))] string caller = "") where TNumber : INumber<TNumber>
    {
        number.EnsureGreaterThanOrEqualTo(TNumber.Zero, caller);
    }
}
