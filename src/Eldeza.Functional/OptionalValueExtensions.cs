using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.Functional;

/// <summary>
/// Reads an optional's value in the try-pattern and maps it.
/// </summary>
public static class OptionalValueExtensions
{
    /// <summary>
    /// False, with a default value, when the optional holds none.
    /// </summary>
    public static bool TryGetValue<T>(this Optional<T> optional, [MaybeNullWhen(false)] out T value)
    {
        value = optional.HasValue ? optional.Value : default;
        return optional.HasValue;
    }

    /// <summary>
    /// The selector's result on the value, or none when the optional holds none.
    /// </summary>
    public static Optional<TResult> Map<T, TResult>(this Optional<T> optional, Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);

        return optional.HasValue ? new Optional<TResult>(selector(optional.Value)) : Optional<TResult>.None;
    }
}
