using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;
using System.ComponentModel;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Untyped custom enum value. 
/// </summary>
[PartOfPublicApi]
public sealed class CustomEnumValue : IEquatable<CustomEnumValue>
{
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="value">Value.</param>
    [Localizable(false)]
    public CustomEnumValue(string value)
    {
        // Only null is rejected. Empty text is allowed and equals Empty.
        Guard.ThrowIf.Argument.IsNull(value);
        
        Value = value;
    }
    
    /// <summary>
    /// Custom enum value.
    /// </summary>
    [Localizable(false)]
    public string Value { get; }
    
    /// <inheritdoc />
    public override string ToString() => Value;

    /// <inheritdoc />
    public bool Equals(CustomEnumValue? other)
    {
        if (other == null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Ordinal comparison, so "A" and "a" are different values. The hash code follows the same
        // ordinal rule, keeping it consistent with equality.
        return string.Equals(Value, other.Value, StringComparison.Ordinal);
    }
    
    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is CustomEnumValue other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode(StringComparison.Ordinal);
    
    /// <summary>
    /// Empty instance.
    /// </summary>
    public static readonly CustomEnumValue Empty = new(string.Empty);
}
