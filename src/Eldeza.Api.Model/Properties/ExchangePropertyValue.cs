using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Properties;

/// <summary>
/// The typed value of one property.
/// </summary>
internal sealed class ExchangePropertyValue<T> : IExchangePropertyValue
{
    public ExchangePropertyValue(IExchangePropertyDescription description, T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(description);

        Description = description;
        Value = value;
    }

    /// <inheritdoc />
    public IExchangePropertyDescription Description { get; }

    /// <summary>
    /// The value.
    /// </summary>
    public T Value { get; }

    /// <inheritdoc />
    object IExchangePropertyValue.Value => Value!;

    /// <inheritdoc />
    public Type ValueType => typeof(T);
}
