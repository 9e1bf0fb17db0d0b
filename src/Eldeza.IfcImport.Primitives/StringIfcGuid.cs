using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// An IFC GlobalId in its 22-character compressed text form.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct StringIfcGuid : IEquatable<StringIfcGuid>
{
    /// <summary>
    /// The id of an object that has none (an empty text).
    /// </summary>
    public static readonly StringIfcGuid Empty = new(string.Empty);

    private readonly string? _value;

    public StringIfcGuid(string value)
    {
        ThrowIf.Argument.IsNull(value);

        _value = value;
    }

    /// <summary>
    /// Gets the GlobalId text; empty for <see cref="Empty" /> and for a default value.
    /// </summary>
    public string Value => _value ?? string.Empty;

    public bool Equals(StringIfcGuid other) => string.Equals(Value, other.Value, StringComparison.Ordinal);

    public override bool Equals(object? obj) => obj is StringIfcGuid other && Equals(other);

    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    public override string ToString() => Value;
}
