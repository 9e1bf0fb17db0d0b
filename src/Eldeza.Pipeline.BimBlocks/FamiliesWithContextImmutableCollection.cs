/*
 * Wraps an immutable set of family ids together with one instance context and presents every
 * element as belonging to that context. The enumerator rebuilds each element from its DataObjectId
 * plus the collection's context, so CopyTo, the indexer and the TinyHashSet comparison all see
 * those rebuilt values. Lookups inside the set match on DataObjectId alone, through the private
 * comparer. IList and ICollection mutators throw NotSupportedException, and WithNewContext returns
 * a new wrapper over the same set instead of changing this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Immutable representation of <see cref="FamilyId"/> collection.
  /// </summary>
  public sealed class FamiliesWithContextImmutableCollection:
    IList<FamilyId>, IReadOnlyCollection<FamilyId>, IEquatable<FamiliesWithContextImmutableCollection>
  {
    /// <summary>
    /// Shared empty instance. It is built through the private constructor, which skips the null
    /// checks and uses the empty context id.
    /// </summary>
    public static readonly FamiliesWithContextImmutableCollection Empty = new(in InstanceContextId.EmptyContextId);

    /// <summary>
    /// Only DataObjectId is read from stored elements: enumeration replaces their context, and
    /// lookups use the DataObjectId comparer.
    /// </summary>
    private readonly ImmutableHashSet<FamilyId> _innerSet;
    private readonly InstanceContextId _contextId;

    public FamiliesWithContextImmutableCollection(ImmutableHashSet<FamilyId> set, InstanceContextId contextId)
    {
      ThrowIf.Argument.IsNull(contextId, nameof(contextId));
      ThrowIf.Argument.IsNull(set, nameof(set));

      _innerSet = set;
      _contextId = contextId;
    }

    private FamiliesWithContextImmutableCollection(in InstanceContextId contextId)
    {
      _innerSet = ImmutableHashSet<FamilyId>.Empty;
      _contextId = contextId;
    }

    public static FamiliesWithContextImmutableCollection FromSingleElement(
      FamilyId element, InstanceContextId contextId)
    {
      ThrowIf.Argument.IsNull(contextId, nameof(contextId));

      return new FamiliesWithContextImmutableCollection(ImmutableHashSet.Create(element), contextId);
    }

    public int Count => _innerSet.Count;
    public bool IsReadOnly => true;

    /// <summary>
    /// Because this is a public struct enumerator, a foreach over the concrete type avoids boxing;
    /// each yielded id carries _contextId.
    /// </summary>
    public Enumerator GetEnumerator()
      => new(_innerSet.GetEnumerator(), _contextId);

    IEnumerator<FamilyId> IEnumerable<FamilyId>.GetEnumerator() => GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Compares against a TinyHashSet: counts must match, and every context-stamped element must be
    /// found in other. A null other throws rather than returning false.
    /// </summary>
    public bool Equals(TinyHashSet<FamilyId> other)
    {
      ThrowIf.Argument.IsNull(other, nameof(other));

      if (Count != other.Count)
      {
        return false;
      }

      foreach (FamilyId item in this)
      {
        if (!other.Contains(item))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// An unchanged context returns this and allocates nothing; otherwise the new wrapper shares
    /// the inner set.
    /// </summary>
    public FamiliesWithContextImmutableCollection WithNewContext(InstanceContextId newContext)
    {
      ThrowIf.Argument.IsNull(newContext, nameof(newContext));

      if (!newContext.Equals(_contextId))
      {
        return new FamiliesWithContextImmutableCollection(_innerSet, newContext);
      }
      return this;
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
      // An id with the right DataObjectId but a different context returns false; both the context
      // and the DataObjectId must match.
      return item.ContextId.Equals(_contextId) && _innerSet.Contains(item, Comparer.Instance);
    }

    public void CopyTo(FamilyId[] array, int arrayIndex)
    {
      ThrowIf.Argument.IsNull(array, nameof(array));
      // Valid start positions run from 0 to array.Length - Count. For example, an array of 5 with
      // Count 3 accepts 0 to 2, which leaves room for every element.
      ThrowIf.Argument.OutOfRange(arrayIndex,0, array.Length - Count, nameof(arrayIndex));

      int index = arrayIndex;
      foreach (FamilyId element in this)
      {
        array[index++] = element;
      }
    }

    int IList<FamilyId>.IndexOf(FamilyId item)
    {
      throw new NotSupportedException();
    }

    void IList<FamilyId>.Insert(int index, FamilyId item)
    {
      throw new NotSupportedException();
    }

    void IList<FamilyId>.RemoveAt(int index)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Walks the set linearly, so an element's position follows the set's hash-based order, not
    /// insertion order.
    /// </summary>
    FamilyId IList<FamilyId>.this[int index]
    {
      get
      {
        ThrowIf.Argument.OutOfRange(index, 0, Count - 1, nameof(index));

        int currIndex = 0;
        foreach (FamilyId familyId in this)
        {
          if (index == currIndex)
          {
            return familyId;
          }
          currIndex++;
        }

        throw new ArgumentOutOfRangeException();
      }
      set => throw new NotSupportedException();
    }
    
    /// <summary>
    /// Equal when the contexts match, the counts match, and each stored DataObjectId is found in
    /// the other set.
    /// </summary>
    public bool Equals(FamiliesWithContextImmutableCollection other)
    {
      if (other is null)
      {
        return false;
      }
      if (ReferenceEquals(this, other))
      {
        return true;
      }

      if (!_contextId.Equals(other._contextId))
      {
        return false;
      }

      if (_innerSet.Count != other._innerSet.Count)
      {
        return false;
      }
      foreach (FamilyId item in _innerSet)
      {
        if (!other._innerSet.Contains(item, Comparer.Instance))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Matches family ids by DataObjectId only, so context ids never affect lookups made through
    /// it.
    /// </summary>
    private sealed class Comparer: IEqualityComparer<FamilyId>
    {
      public static Comparer Instance { get; } = new Comparer();

      public bool Equals(FamilyId x, FamilyId y)
        => x.DataObjectId.Equals(y.DataObjectId);

      public int GetHashCode(FamilyId obj)
        => obj.DataObjectId.GetHashCode();
    }

    public struct Enumerator: IEnumerator<FamilyId>
    {
      private ImmutableHashSet<FamilyId>.Enumerator _setEnumerator;
      private readonly InstanceContextId _contextId;
      
      public Enumerator(
        ImmutableHashSet<FamilyId>.Enumerator enumerator, 
        InstanceContextId contextId)
      {
        ThrowIf.Argument.IsNull(contextId, nameof(contextId));

        _setEnumerator = enumerator;
        _contextId = contextId;
      }

      public FamilyId Current => new(_setEnumerator.Current.DataObjectId, _contextId);
      object IEnumerator.Current => Current;

      public void Reset() => _setEnumerator.Reset();

      public void Dispose() => _setEnumerator.Dispose();

      public bool MoveNext() => _setEnumerator.MoveNext();
    }
  }
}
