/*
 * Compares RepositoryObjectId values by Id and ModelId only, ignoring GeneratedId, through one
 * shared instance; two null references are equal, and a single null is not.
 */
using System;
using System.Collections.Generic;
using Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Comparer for <see cref="RepositoryObjectId"/>.
/// </summary>
public sealed class RepositoryObjectIdWithoutGeneratedPartComparer : IEqualityComparer<RepositoryObjectId>
{
    private RepositoryObjectIdWithoutGeneratedPartComparer() { }

    public static RepositoryObjectIdWithoutGeneratedPartComparer Instance { get; } = new RepositoryObjectIdWithoutGeneratedPartComparer();

    public bool Equals(RepositoryObjectId? x, RepositoryObjectId? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x is null || y is null)
        {
            return false;
        }

        if (!x.Id.Equals(y.Id))
        {
            return false;
        }

        return x.ModelId.Equals(y.ModelId);
    }

    public int GetHashCode(RepositoryObjectId obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);
        // Hashes the same two fields that Equals checks, so ids that differ only in GeneratedId
        // share a hash; a null argument throws here instead of yielding a value.
        return HashCode.Combine(obj.Id, obj.ModelId);
    }
}
