/*
 * Identifies a type definition as an immutable, ordered sequence of GUIDs. A plain id holds one
 * GUID, and Combine chains ids into longer sequences. Equality, hashing and both operators compare
 * the whole sequence in order, so A combined with B differs from B combined with A. Empty is a
 * one-element id, so it is unequal to an id built from a zero-length sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Immutable;
using System.Linq;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class TypeDefinitionId : IEquatable<TypeDefinitionId>
{
    public static readonly TypeDefinitionId Empty = new TypeDefinitionId(Guid.Empty);
    
    private readonly ImmutableArray<Guid> _typeDefinitionIds;

    public TypeDefinitionId(Guid typeDefinitionId)
    {
        _typeDefinitionIds = ImmutableArray.Create(typeDefinitionId);
    }

    internal TypeDefinitionId(IEnumerable<Guid> typeDefinitionIds)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionIds);
        _typeDefinitionIds = typeDefinitionIds.ToImmutableArray();
    }

    private TypeDefinitionId(ImmutableArray<Guid> typeDefinitionIds) 
    {
        _typeDefinitionIds = typeDefinitionIds;
    }

    public TypeDefinitionId Combine(TypeDefinitionId next)
    {
        Guard.ThrowIf.Argument.IsNull(next);
        // AddRange returns a new array and leaves both operands unchanged; for example, [a]
        // combined with [b, c] gives [a, b, c].
        return new TypeDefinitionId(_typeDefinitionIds.AddRange(next._typeDefinitionIds));
    }

    internal IReadOnlyList<Guid> ToGuids() => _typeDefinitionIds;

    public bool Equals(TypeDefinitionId? other)
    {
        return other is not null &&
               _typeDefinitionIds.SequenceEqual(other._typeDefinitionIds);
    }

    [Localizable(false)]
    public override string ToString() => $"TypeDefinitionId({string.Join(", ", _typeDefinitionIds)})";

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is TypeDefinitionId t && Equals(t);
    }

    public override int GetHashCode()
    {
        // The hash depends on order: for [a, b] it is (0*31 + h(a))*31 + h(b), and a zero-length
        // sequence hashes to 0.
        return _typeDefinitionIds.Aggregate(
            0,
            (result, id) => result * 31 + id.GetHashCode());
    }

    public static bool operator ==(TypeDefinitionId? left, TypeDefinitionId? right)
    {
        if (left is null || right is null)
        {
            return left is null == right is null;
        }

        return left.Equals(right);
    }

    public static bool operator !=(TypeDefinitionId? left, TypeDefinitionId? right) => !(left == right);
}
