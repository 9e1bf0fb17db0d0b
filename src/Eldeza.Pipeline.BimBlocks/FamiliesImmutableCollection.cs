/*
 * Wraps an ImmutableHashSet of family ids as a read-only collection whose changes produce new
 * instances instead of mutating. Add and Remove return the same instance when the set's count does
 * not change. The ICollection mutators throw NotSupportedException, so a shared instance never
 * changes in place. WithContext pairs the current set with an instance context.
 */
using Prisarix.Common.Guard;
using System.Collections;
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

#pragma warning disable CA1710
public sealed class FamiliesImmutableCollection
    : ICollection<FamilyId>, IReadOnlyCollection<FamilyId>
{
    private readonly ImmutableHashSet<FamilyId> _innerSet;

    /// <summary>
    /// Shared empty instance, built through the private constructor that needs no set.
    /// </summary>
    public static readonly FamiliesImmutableCollection Empty = new ();

    public FamiliesImmutableCollection(ImmutableHashSet<FamilyId> set)
    {
        ThrowIf.Argument.IsNull(set, nameof(set));
        _innerSet = set;
    }

    private FamiliesImmutableCollection()
    {
        _innerSet = ImmutableHashSet<FamilyId>.Empty;
    }

    public int Count => _innerSet.Count;

    public bool IsReadOnly => true;

    /// <summary>
    /// Returns the set's struct enumerator so a foreach over this type does not box; the interface
    /// versions below wrap the same enumerator.
    /// </summary>
    public ImmutableHashSet<FamilyId>.Enumerator GetEnumerator()
    {
        return _innerSet.GetEnumerator();
    }

    IEnumerator<FamilyId> IEnumerable<FamilyId>.GetEnumerator()
    {
        return GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public FamiliesWithContextImmutableCollection
        WithContext(InstanceContextId newContext)
    {
        ThrowIf.Argument.IsNull(newContext, nameof(newContext));

        return new FamiliesWithContextImmutableCollection(_innerSet, newContext);
    }

    bool ICollection<FamilyId>.Remove(FamilyId item)
    {
        throw new NotSupportedException();
    }

    void ICollection<FamilyId>.Add(FamilyId item)
    {
        throw new NotSupportedException();
    }

    void ICollection<FamilyId>.Clear()
    {
        throw new NotSupportedException();
    }

    public bool Contains(FamilyId item)
    {
        return _innerSet.Contains(item);
    }

    public void CopyTo(FamilyId[] array, int arrayIndex)
    {
        ThrowIf.Argument.IsNull(array, nameof(array));
        // Rejects a start index beyond array.Length - Count, so all Count items fit from the start
        // index onward.
        ThrowIf.Argument.OutOfRange(arrayIndex, 0, array.Length - Count, nameof(arrayIndex));

        ((ICollection<FamilyId>)_innerSet).CopyTo(array, arrayIndex);
    }

    public FamiliesImmutableCollection Remove(FamilyId element)
    {
        var newSet = _innerSet.Remove(element);

        // An unchanged count means the element was absent, so the current instance is returned
        // instead of a new, equal one.
        if (newSet.Count == _innerSet.Count)
        {
            return this;
        }

        return new FamiliesImmutableCollection(newSet);
    }

    public FamiliesImmutableCollection Add(FamilyId element)
    {
        var newSet = _innerSet.Add(element);

        // An unchanged count means the element was already present, so no new instance is made.
        if (newSet.Count == _innerSet.Count)
        {
            return this;
        }

        return new FamiliesImmutableCollection(newSet);
    }

    public bool HasSameFamilyIdsWith(FamiliesImmutableCollection other)
    {
        ThrowIf.Argument.IsNull(other, nameof(other));

        // Compares contents regardless of order or of which set instance holds them.
        return _innerSet.SetEquals(other._innerSet);
    }
}
