/*
 * Wraps a non-null text and compares it by exact characters, with a hash built the same ordinal
 * way so equal values always hash alike; ToString returns the text unchanged.
 */
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Multiline string.
/// </summary>
public sealed class MultilineString : IEquatable<MultilineString>
{
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="value">Value.</param>
    public MultilineString(string value)
    {
        // Rejecting null here lets Equals and GetHashCode read Value without null checks.
        Guard.ThrowIf.Argument.IsNull(value);
        
        Value = value;
    }

    /// <summary>
    /// Value.
    /// </summary>
    public string Value { get; }

    /// <inheritdoc />
    public bool Equals(MultilineString? other)
    {
        if (other == null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Ordinal comparison is case-sensitive and ignores culture, so text with LF line breaks
        // and the same text with CRLF breaks are different values.
        return string.Equals(Value, other.Value, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is MultilineString other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode(StringComparison.Ordinal);
    
    /// <inheritdoc />
    public override string ToString() => Value;
}
