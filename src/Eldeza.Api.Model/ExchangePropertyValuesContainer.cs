/*
 * Stores property values keyed by their descriptions, and for a container made by ForProduct also
 * reports to the owning product each family whose property receives a value. ForInstance builds a
 * container with no owner, so family registration and exclusion do nothing there and only the
 * values are kept. The typed SetValue wraps the value in ExchangePropertyValue<T>, while the enum
 * overload first converts it to CustomEnumValue through CustomEnumsCache. Readers match the stored
 * wrapper's runtime type against the requested T. Key lookup relies on the description's own
 * equality: for ExchangePropertyDescription that is Id plus family Id, so an unbound description
 * throws InvalidOperationException as soon as it is hashed.
 */
using Eldeza.Api.Model.Properties;
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

internal sealed class ExchangePropertyValuesContainer : IExchangePropertyValues
{
    private readonly Dictionary<IExchangePropertyDescription, IExchangePropertyValue> _values = new Dictionary<IExchangePropertyDescription, IExchangePropertyValue>();
    /// <summary>
    /// Null for instance containers; every family callback below is skipped through the
    /// null-conditional call.
    /// </summary>
    private readonly INewExchangeProduct? _familyOwner;

    private ExchangePropertyValuesContainer(INewExchangeProduct? familyOwner)
    {
        _familyOwner = familyOwner;
    }

    public static ExchangePropertyValuesContainer ForProduct(INewExchangeProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        return new ExchangePropertyValuesContainer(product);
    }

    public static ExchangePropertyValuesContainer ForInstance()
    {
        return new ExchangePropertyValuesContainer(null);
    }

    /// <inheritdoc cref="IExchangePropertyValues.SetValue{T}"/>
    public void SetValue<T>(IExchangePropertyDescription<T> propertyDescription, T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        // Indexer assignment replaces any earlier value for an equal description instead of
        // throwing. Registration follows the store, so the owner learns the family only once the
        // value is kept.
        _values[propertyDescription] = new ExchangePropertyValue<T>(propertyDescription, value);
        RegisterFamilyDescription(propertyDescription.FamilyDescription);
    }

    /// <inheritdoc cref="IExchangePropertyValues.SetValue{T}(IExchangePropertyEnumDescription{T},T)"/>
    public void SetValue<T>(IExchangePropertyEnumDescription<T> propertyDescription, T value) where T : Enum
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        // The stored wrapper is ExchangePropertyValue<CustomEnumValue>, not of the enum type, so a
        // later typed read only matches when it asks for CustomEnumValue.
        _values[propertyDescription] = new ExchangePropertyValue<CustomEnumValue>(
            propertyDescription,
            CustomEnumsCache.Instance.Convert(value));
        RegisterFamilyDescription(propertyDescription.FamilyDescription);
    }

    private void RegisterFamilyDescription(IExchangeFamilyDescription familyDescription)
    {
        _familyOwner?.AddFamilyDescription(familyDescription);
    }

    /// <inheritdoc cref="IExchangePropertyValues.GetValue{T}"/>
    public T GetValue<T>(IExchangePropertyDescription<T> propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        if (_values.TryGetValue(propertyDescription, out var value))
        {
            // A stored value whose wrapper type differs from the requested T gives
            // InvalidOperationException, while a missing key gives KeyNotFoundException below.
            return value is ExchangePropertyValue<T> typedValue
                ? typedValue.Value
                : throw new InvalidOperationException($"Property value type mismatch for property '{propertyDescription}'.");
        }

        throw new KeyNotFoundException($"Property '{propertyDescription}' not found.");
    }

    /// <inheritdoc cref="IExchangePropertyValues.TryGetValue{T}"/>
    public bool TryGetValue<T>(IExchangePropertyDescription<T> propertyDescription,
                               [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out T value)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        if (_values.TryGetValue(propertyDescription, out var pv) &&
            pv is ExchangePropertyValue<T> typedValue)
        {
            value = typedValue.Value;
            return true;
        }

        // Unlike GetValue, both a missing key and a type mismatch end here with false and a
        // default value.
        value = default!;

        return false;
    }

    /// <inheritdoc cref="IExchangePropertyValues.HasValue{T}"/>
    public bool HasValue<T>(IExchangePropertyDescription<T> propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        // Checks only that the key exists; the stored value's type is not compared with T.
        return _values.ContainsKey(propertyDescription);
    }

    /// <inheritdoc cref="IExchangePropertyValues.IsEmpty"/>
    public bool IsEmpty()
    {
        return _values.Count == 0;
    }

    /// <inheritdoc cref="IReadOnlyExchangePropertyValues.Values"/>
    public IReadOnlyDictionary<IExchangePropertyDescription, IExchangePropertyValue> Values => _values;

    /// <inheritdoc cref="IExchangePropertyValues.ExcludeFamilyDescription"/>
    public void ExcludeFamilyDescription(IExchangeFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // Only records the exclusion on the owning product; values stay in this container until
        // the product applies its exclusions.
        _familyOwner?.ExcludeFamilyDescription(familyDescription);
    }

    /// <inheritdoc cref="IExchangePropertyValues.HasValue(IExchangeFamilyDescription)"/>
    public bool HasValue(IExchangeFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // Linear scan over all keys, comparing each key's family description, so one matching
        // property is enough.
        return _values.Keys.Any(k =>
            k.FamilyDescription.Equals(familyDescription));
    }

    /// <inheritdoc cref="IExchangePropertyValues.RemoveValues"/>
    public void RemoveValues(IExchangeFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // Keys are copied to a list first because removing from the dictionary while enumerating
        // its Keys would break the enumeration.
        foreach (var equalKey in _values.Keys
                                        .Where(k => k.FamilyDescription
                                                     .Equals(familyDescription))
                                        .ToList())
        {
            _values.Remove(equalKey);
        }
    }

    /// <summary>
    /// Stores the value as given and, unlike SetValue, registers no family on the owner.
    /// </summary>
    internal void SetValueRaw(IExchangePropertyDescription description, IExchangePropertyValue value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(description);

        _values[description] = value;
    }

    /// <inheritdoc cref="object.ToString()"/>
    [System.ComponentModel.Localizable(false)]
    public override string ToString()
    {
        // Example: two values give "  Name=A, \n  Color=B"; an empty container prints "none".
        return _values.Count > 0
            ? string.Join(", \n", _values.Select(v => $"  {v.Key.Name}={v.Value.Value}"))
            : "none";
    }
}
