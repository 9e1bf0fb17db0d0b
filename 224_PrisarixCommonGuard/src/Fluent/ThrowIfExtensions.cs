using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

/// <summary>
/// Проверки в форме <c>value.ThrowIf().Argument.IsNull()</c>: проверяемое значение стоит
/// перед точкой, имя аргумента по умолчанию — выражение, из которого оно взято.
/// </summary>
public static class ThrowIfExtensions
{
    /// <summary>
    /// Начинает проверку значения <paramref name="value"/>.
    /// </summary>
    public static ThrowIfSubject<T> ThrowIf<T>(
        this T? value,
        [CallerArgumentExpression(nameof(value))] string? valueExpression = null) =>
        new(value, valueExpression);
}
