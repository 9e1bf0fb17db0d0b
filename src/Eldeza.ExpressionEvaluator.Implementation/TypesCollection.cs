/*
 * An immutable wrapper over an ordered list of types with value equality. The hash is combined
 * once at construction from the types in list order. GetHashCode returns it, and Equals uses it as
 * a filter before comparing the sequences.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed partial class TypesCollection : IEquatable<TypesCollection>
{
    private readonly ConstantList<Type> _types;
    private readonly int _hashCode;

    public TypesCollection(ConstantList<Type> types)
    {
        // Rejects a list whose IsValid is false.
        Guard.ThrowIf.Argument.IsStructNotInitialized(types.IsValid, nameof(types));

        _types = types;

        var hashCode = new HashCode();

        foreach (var type in _types)
        {
            hashCode.Add(type);
        }

        // HashCode is seeded per process, so this value differs between runs and must not be
        // persisted.
        _hashCode = hashCode.ToHashCode();
    }


    /// <summary>
    /// Equal when both hold the same types in the same order.
    /// </summary>
    public bool Equals(TypesCollection? other) =>
        other is not null && (ReferenceEquals(this, other) || (_hashCode == other._hashCode && _types.AsEnumerable().SequenceEqual(other._types.AsEnumerable())));

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || (obj is TypesCollection other && Equals(other));

    public override int GetHashCode() => _hashCode;
}
