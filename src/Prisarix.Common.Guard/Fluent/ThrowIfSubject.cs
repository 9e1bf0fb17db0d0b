namespace Prisarix.Common.Guard;

/// <summary>
/// Значение, для которого начата проверка <c>value.ThrowIf()</c>.
/// </summary>
public readonly struct ThrowIfSubject<T>
{
    private readonly T? _value;
    private readonly string? _valueExpression;

    internal ThrowIfSubject(T? value, string? valueExpression)
    {
        _value = value;
        _valueExpression = valueExpression;
    }

    /// <summary>
    /// Проверки значения как аргумента метода.
    /// </summary>
    public ArgumentSubject<T> Argument => new(_value, _valueExpression);
}
