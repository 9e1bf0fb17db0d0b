using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Value of a user-defined enumeration: the text of the chosen item.
/// </summary>
public sealed class CustomEnumValue : IEquatable<CustomEnumValue>
{
    /// <summary>
    /// No item chosen: the empty text.
    /// </summary>
    public static readonly CustomEnumValue Empty = new(string.Empty);

    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="value">Text of the chosen item.</param>
    public CustomEnumValue(string value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Value = value;
    }

    /// <summary>
    /// Text of the chosen item.
    /// </summary>
    public string Value { get; }

    public bool Equals(CustomEnumValue? other) => other is not null && Value == other.Value;

    public override bool Equals(object? obj) => Equals(obj as CustomEnumValue);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value;
}
