using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

/// <summary>
/// Проверки аргумента в форме <c>value.ThrowIf().Argument...</c>.
/// </summary>
public readonly struct ArgumentSubject<T>
{
    private readonly T? _value;
    private readonly string? _valueExpression;

    internal ArgumentSubject(T? value, string? valueExpression)
    {
        _value = value;
        _valueExpression = valueExpression;
    }

    /// <summary>
    /// Бросает <see cref="System.ArgumentNullException"/>, если проверяемое значение равно null;
    /// иначе возвращает его. <paramref name="argumentName"/> — имя аргумента в сообщении
    /// (по умолчанию — выражение перед <c>.ThrowIf()</c>).
    /// </summary>
    public T IsNull(string? argumentName = null) =>
        ThrowIf.Argument.IsNull(_value, argumentName ?? _valueExpression);

    /// <summary>
    /// Бросает <see cref="System.ArgumentNullException"/>, если переданный аргумент равен null;
    /// иначе возвращает его.
    /// </summary>
    public TArgument IsNull<TArgument>(
        [NotNull] TArgument? argument,
        [CallerArgumentExpression(nameof(argument))] string? argumentName = null) =>
        ThrowIf.Argument.IsNull(argument, argumentName);
}
