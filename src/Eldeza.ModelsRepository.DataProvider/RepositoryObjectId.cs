/*
 * An immutable identifier made of a model id, a model object id and an optional generated index,
 * with its hash cached at construction. Equality needs all three parts to match and treats a
 * missing generated index as a value of its own. IsBaseFor and WithoutGeneratedId let callers
 * relate ids that differ only in that index.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class RepositoryObjectId : IEquatable<RepositoryObjectId>
{
    public static readonly RepositoryObjectId Empty = new RepositoryObjectId(ModelId.Null, new ModelObjectId(Guid.Empty));

    private readonly int _hashCode;

    public RepositoryObjectId(ModelId modelId, ModelObjectId id, uint? generatedId = default)
    {
        ModelId = modelId;
        Id = id;
        GeneratedId = generatedId;
        _hashCode = CalculateHashCode(modelId, id, generatedId);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int CalculateHashCode(ModelId modelId, ModelObjectId id, uint? generatedId)
    {
        // Equal ids either both have or both lack a generated index, so both land in the same
        // branch here; each branch hashes its own set of parts.
        if (generatedId.HasValue)
        {
            return HashCode.Combine(modelId, id, generatedId);
        }
        
        return HashCode.Combine(modelId, id);
    }

    public ModelId ModelId { get; }

    public ModelObjectId Id { get; }

    public uint? GeneratedId { get; }
    
    public RepositoryObjectId WithGeneratedId(uint? generatedId)
    {
        return new RepositoryObjectId(ModelId, Id, generatedId);
    }

    public bool Equals(RepositoryObjectId? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;
        // The cached hash gives a cheap early rejection before the component comparisons.
        if (_hashCode != other._hashCode) return false;
        if (!ModelId.Equals(other.ModelId)) return false;
        if (!Id.Equals(other.Id)) return false;

        if (GeneratedId.HasValue && other.GeneratedId.HasValue)
        {
            return GeneratedId.Value.Equals(other.GeneratedId.Value);
        }

        // Reached when at least one side lacks a generated index: the ids are equal only if both
        // lack it.
        return !GeneratedId.HasValue && !other.GeneratedId.HasValue;
    }

    /// <summary>
    /// Returns whether the current repository id references the same external product object without differences between 'generatedIds'.
    /// This methods is simpler version of 'Equals'. First, it compares only without other parts instead of this current one.
    /// </summary>
    public bool IsBaseFor(RepositoryObjectId other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        // A base without a generated index matches any index on other: (m, g, none) is base for
        // (m, g, 5), but (m, g, 5) is not base for (m, g, none).
        if (Id.Equals(other.Id) && ModelId.Equals(other.ModelId))
        {
            return GeneratedId != null ? GeneratedId == other.GeneratedId : true;
        }
        
        return false;
    }
    
    public RepositoryObjectId WithGeneratedId(uint generatedId) =>
        new RepositoryObjectId(ModelId, Id, generatedId);

    /// <summary>
    /// Returns the same instance when there is no index to drop, avoiding an allocation.
    /// </summary>
    public RepositoryObjectId WithoutGeneratedId() =>
        GeneratedId == null ? this : new RepositoryObjectId(ModelId, Id);

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(obj, null)) return false;
        return obj is RepositoryObjectId repositoryObjectId && Equals(repositoryObjectId);
    }
        
    public override int GetHashCode() => _hashCode;
        
    /// <summary>
    /// Static object.Equals handles null operands and otherwise calls the overridden Equals.
    /// </summary>
    public static bool operator ==(RepositoryObjectId? left, RepositoryObjectId? right) => Equals(left, right);

    public static bool operator !=(RepositoryObjectId? left, RepositoryObjectId? right) => !(left == right);

    public override string ToString() => RepositoryObjectIdFormatter.ToString(this);
}
