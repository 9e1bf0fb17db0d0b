using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

/// <summary>
/// Проверки в форме <c>value.ThrowIf().Argument.IsNull()</c> и <c>value.ThrowIfNull()</c>:
/// проверяемое значение стоит перед точкой, имя по умолчанию — выражение, из которого оно взято.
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

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull{T}"/>: бросает
    /// <see cref="System.ArgumentNullException"/>, если значение равно null; иначе возвращает его.
    /// </summary>
    public static T ThrowIfNull<T>(
        [NotNull] this T? argument,
        [CallerArgumentExpression(nameof(argument))] string? argumentName = null) =>
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(argument, argumentName);

    /// <summary>
    /// То же, что <see cref="ThrowIfNull{T}"/>.
    /// </summary>
    public static T ThrowIfArgumentIsNull<T>(
        [NotNull] this T? argument,
        [CallerArgumentExpression(nameof(argument))] string? argumentName = null) =>
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(argument, argumentName);

    /// <summary>
    /// То же, что <see cref="ThrowIfNull{T}"/>.
    /// </summary>
    public static T ThrowIfArgumentNull<T>(
        [NotNull] this T? argument,
        [CallerArgumentExpression(nameof(argument))] string? argumentName = null) =>
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(argument, argumentName);

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Variable.IsNull{T}"/>: бросает
    /// <see cref="System.InvalidOperationException"/>, если значение переменной равно null; иначе возвращает его.
    /// </summary>
    public static T ThrowIfVariableNull<T>(
        [NotNull] this T? variable,
        [CallerArgumentExpression(nameof(variable))] string? variableName = null) =>
        global::Prisarix.Common.Guard.ThrowIf.Variable.IsNull(variable, variableName);
}
