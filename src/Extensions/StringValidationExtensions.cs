/*
 * String guard methods that throw when a value is null, blank or the wrong length, naming the
 * caller's argument expression in the exception. The null and whitespace checks raise
 * ArgumentNullException, while the length checks raise ArgumentOutOfRangeException.
 */
using System.Runtime.CompilerServices;

namespace DraviTra.Extensions;

internal static class StringValidationExtensions
{
    internal static void EnsureNotNullOrEmpty(this string value, [CallerArgumentExpression(nameof(value))] string caller = "")
    {
        // Unlike the whitespace check below, a string made only of spaces passes here.
        if (string.IsNullOrEmpty(value))
            throw new ArgumentNullException(caller, $"The value of {caller} must not be null or empty.");
    }
    
    internal static void EnsureNotNullOrWhiteSpace(this string value, [CallerArgumentExpression(nameof(value))] string caller = "")
    {
        if (string.IsNullOrWhiteSpace(value))
            throw new ArgumentNullException(caller, $"The value of {caller} must not be null or whitespace.");
    }

    internal static void EnsureLength(this string value, int length, [CallerArgumentExpression(nameof(value))] string caller = "")
    {
        // Counts raw characters, surrounding spaces included, and reads Length directly, so value
        // must not be null.
        if (value.Length != length)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be exactly {length} characters long.");
    }

    internal static void EnsureLengthLessThan(this string value, int length, [CallerArgumentExpression(nameof(value))] string caller = "")
    {
        if (value.Length >= length)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be less than {length} characters long.");
    }
    
    internal static void EnsureLengthGreaterThan(this string value, int length, [CallerArgumentExpression(nameof(value))] string caller = "")
    {
        // Strictly greater: a length equal to the bound throws.
        if (value.Length <= length)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be greater than {length} characters long.");
    }
    
    internal static void EnsureActualLength(this string value, int length, [CallerArgumentExpression(nameof(value))] string caller = "")
    {
        // Trims before counting, so " USD " passes for length 3. Null or whitespace input throws
        // ArgumentOutOfRangeException here, not ArgumentNullException.
        if (string.IsNullOrWhiteSpace(value) || value.Trim().Length != length)
            throw new ArgumentOutOfRangeException(caller, $"The value of {caller} must be exactly {length} characters long.");
    }
}
