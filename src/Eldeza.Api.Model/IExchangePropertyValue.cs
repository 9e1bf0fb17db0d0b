namespace Eldeza.Api.Model;

/// <summary>
/// The value of one property.
/// </summary>
public interface IExchangePropertyValue
{
    /// <summary>
    /// The property the value is of.
    /// </summary>
    IExchangePropertyDescription Description { get; }

    /// <summary>
    /// The value.
    /// </summary>
    object Value { get; }

    /// <summary>
    /// The declared type of the value.
    /// </summary>
    Type ValueType { get; }
}
