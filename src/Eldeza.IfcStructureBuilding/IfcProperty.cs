using System.Text;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
///     Represents mapped IFC property.
/// </summary>
public readonly struct IfcProperty : IEquatable<IfcProperty>
{
    /// <summary>
    /// Equality and hashing compare the value through the default comparer of object, so two
    /// properties are equal only when their values are equal by that value's own Equals.
    /// </summary>
    private readonly DataValueFieldId _propertyId;
    private readonly object _value;
    private readonly bool _isUnlocked;

    /// <summary>
    ///     Initializes a new instance of the <see cref="IfcProperty" /> struct.
    /// </summary>
    /// <param name="propertyId">The mapped property ID.</param>
    /// <param name="value">The mapped value.</param>
    /// <param name="isUnlocked">Specifies whether the property is unlocked for editing.</param>
    /// <exception cref="ArgumentNullException"><paramref name="propertyId" /> is <see langword="null" />.</exception>
    public IfcProperty(DataValueFieldId propertyId, object value, bool isUnlocked)
    {
        Guard.ThrowIf.Argument.IsNull(propertyId);

        _propertyId = propertyId;
        _value = value;
        _isUnlocked = isUnlocked;
    }

    /// <summary>
    ///     Gets the mapped property ID.
    /// </summary>
    public DataValueFieldId PropertyId => _propertyId;

    /// <summary>
    ///     Gets the mapped value.
    /// </summary>
    public object Value => _value;

    /// <summary>
    ///     Gets a value indicating whether the property is unlocked for editing.
    /// </summary>
    public bool IsUnlocked => _isUnlocked;

    /// <inheritdoc />
    public override string ToString()
    {
        var result = new StringBuilder();
        result.Append("IfcProperty");
        result.Append(" { ");
        // PrintMembers always returns true, so a single space always precedes the closing brace,
        // giving "IfcProperty { PropertyId = ..., Value = ..., IsUnlocked = ... }".
        if (PrintMembers(result))
        {
            result.Append(' ');
        }

        result.Append('}');
        return result.ToString();
    }

    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append("PropertyId = ");
        builder.Append(PropertyId);
        builder.Append(", Value = ");
        // A null value appends nothing, so it prints as "Value = ," with nothing between.
        builder.Append(Value);
        builder.Append(", IsUnlocked = ");
        builder.Append(IsUnlocked.ToString());
        return true;
    }

    /// <inheritdoc />
    public static bool operator !=(IfcProperty left, IfcProperty right)
    {
        return !(left == right);
    }

    /// <inheritdoc />
    public static bool operator ==(IfcProperty left, IfcProperty right)
    {
        return left.Equals(right);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Combines the three fields with a fixed multiplier; the arithmetic wraps on overflow,
        // which is harmless for a hash. Must stay consistent with Equals, which compares the same
        // three fields.
        return (EqualityComparer<DataValueFieldId>.Default.GetHashCode(_propertyId) * -1521134295 +
                EqualityComparer<object>.Default.GetHashCode(_value)) * -1521134295 +
               EqualityComparer<bool>.Default.GetHashCode(_isUnlocked);
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        return obj is IfcProperty property && Equals(property);
    }

    /// <inheritdoc />
    public bool Equals(IfcProperty other)
    {
        return EqualityComparer<DataValueFieldId>.Default.Equals(_propertyId, other._propertyId) &&
               EqualityComparer<object>.Default.Equals(_value, other._value) &&
               EqualityComparer<bool>.Default.Equals(_isUnlocked, other._isUnlocked);
    }
}
