using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model;

/// <summary>
/// Read-only property values by their descriptions.
/// </summary>
public interface IReadOnlyExchangePropertyValues
{
    /// <summary>
    /// The value of a property; throws when it is not set.
    /// </summary>
    T GetValue<T>(IExchangePropertyDescription<T> propertyDescription);

    /// <summary>
    /// The value of a property, when it is set.
    /// </summary>
    bool TryGetValue<T>(IExchangePropertyDescription<T> propertyDescription, [NotNullWhen(true)] out T value);

    /// <summary>
    /// Whether a property's value is set.
    /// </summary>
    bool HasValue<T>(IExchangePropertyDescription<T> propertyDescription);

    /// <summary>
    /// Whether a value of any property of a family is set.
    /// </summary>
    bool HasValue(IExchangeFamilyDescription familyDescription);

    /// <summary>
    /// Whether no value is set.
    /// </summary>
    bool IsEmpty();

    /// <summary>
    /// All values by their descriptions.
    /// </summary>
    IReadOnlyDictionary<IExchangePropertyDescription, IExchangePropertyValue> Values { get; }
}
