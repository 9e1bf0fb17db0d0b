/*
 * Defines a set value that wraps a HashSet and exposes no members that change it, plus a mutable
 * Builder that fills a HashSet and then hands it over. A Builder comes from the internal
 * CreateBuilder overloads. It is filled through Add, AddRange and the set operations, then
 * finished with MoveToConstant, which passes its HashSet to the new ConstantSet and clears its own
 * field. After that, every call on that Builder copy goes through ThrowIfAlreadyMoved with a null
 * set. A default ConstantSet holds no HashSet, which IsValid reports; members that read the set,
 * such as Count, need a valid instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Helpers;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;

namespace Prisarix.Collections.WriteProtected.Constant.Set;

[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly partial struct ConstantSet<T> : IEquatable<ConstantSet<T>>
{
    /// <summary>
    /// Shared empty instance. Every use of Empty refers to the same HashSet, so Equals, which
    /// compares references, treats all copies of Empty as equal.
    /// </summary>
    public static readonly ConstantSet<T> Empty = new(new HashSet<T>());
    /// <summary>
    /// Null only for default(ConstantSet&lt;T&gt;): the constructor is reached only from Empty and
    /// from MoveToConstant, which passes a set already checked to be non-null.
    /// </summary>
    private readonly HashSet<T> _set;
    private ConstantSet(HashSet<T> set) => _set = set;

    public bool IsValid => _set != null;

    /// <summary>
    /// Reads the set without a null check, so on a default instance this throws
    /// NullReferenceException, unlike IsValidAndNotEmpty.
    /// </summary>
    public bool IsEmpty => _set.Count == 0;

    /// <summary>
    /// The null-conditional yields null for a default instance, and null &gt; 0 is false, so this
    /// returns false instead of throwing.
    /// </summary>
    public bool IsValidAndNotEmpty => _set?.Count > 0;

    public int Count => _set.Count;

    public IEqualityComparer<T> Comparer => _set.Comparer;

    public static implicit operator ReadOnlySet<T>(ConstantSet<T> set)
    {
        // The check runs first so that a default instance is rejected instead of producing a
        // ReadOnlySet over null; the HashSet itself is passed on, not copied here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(set.IsValid, nameof(set));
        return new ReadOnlySet<T>(set._set);
    }

    /// <summary>
    /// Each overload maps to the matching HashSet constructor, so capacity, items and comparer mean
    /// what they mean there.
    /// </summary>
    internal static Builder CreateBuilder(int capacity = 0) => new(capacity);
    internal static Builder CreateBuilder(IEnumerable<T> items) => new(items);
    internal static Builder CreateBuilder(IEqualityComparer<T> comparer) => new(comparer);
    internal static Builder CreateBuilder(int capacity, IEqualityComparer<T> comparer) => new(capacity, comparer);
    internal static Builder CreateBuilder(IEnumerable<T> items, IEqualityComparer<T> comparer) => new(items, comparer);

    /// <summary>
    /// A mutable struct: copies share the same HashSet reference, and MoveToConstant clears _set
    /// only in the copy it is called on.
    /// </summary>
    public struct Builder
    {
        /// <summary>
        /// Ratio of capacity to count above which TrimExcessIfNeeded trims; it is compared using
        /// integer division.
        /// </summary>
        private const int ShrinkThreshold = 3;
        private HashSet<T> _set;

        internal Builder(int capacity) => _set = new HashSet<T>(capacity);
        internal Builder(IEnumerable<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            _set = new HashSet<T>(items);
        }

        internal Builder(IEqualityComparer<T> comparer) => _set = new HashSet<T>(comparer);
        internal Builder(int capacity, IEqualityComparer<T> comparer) => _set = new HashSet<T>(capacity, comparer);
        internal Builder(IEnumerable<T> items, IEqualityComparer<T> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            _set = new HashSet<T>(items, comparer);
        }

        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _set.Count;
            }
        }

        public int Capacity
        {
            get
            {
                ThrowIfAlreadyMoved();
                // EnsureCapacity(0) never needs to grow the set, so it only returns the current
                // capacity.
                return _set.EnsureCapacity(0);
            }
        }

        public IEqualityComparer<T> Comparer
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _set.Comparer;
            }
        }

        public bool Add(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            ThrowIfAlreadyMoved();
            return _set.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);
            ThrowIfAlreadyMoved();
            // HashSet and ImmutableHashSet sources are matched so that their own enumerators are
            // used directly; any other source goes to the AddRange extension. Items are hashed by
            // this builder's comparer whatever the source uses, so source items that this comparer
            // treats as equal collapse into one.
            switch (items)
            {
                case HashSet<T> items2:
                    foreach (var item in items2)
                    {
                        _set.Add(item);
                    }

                    break;
                case System.Collections.Immutable.ImmutableHashSet<T> items2:
                    foreach (var item in items2)
                    {
                        _set.Add(item);
                    }

                    break;
                default:
                    _set.AddRange(items);
                    break;
            }
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            _set.ExceptWith(other);
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            _set.IntersectWith(other);
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            return _set.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            return _set.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            return _set.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            return _set.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            return _set.Overlaps(other);
        }
        public bool SetEquals(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            return _set.SetEquals(other);
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            _set.SymmetricExceptWith(other);
        }

        public void UnionWith(IEnumerable<T> other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            ThrowIfAlreadyMoved();
            _set.UnionWith(other);
        }

        public void Clear()
        {
            ThrowIfAlreadyMoved();
            _set.Clear();
        }

        public bool Contains(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            ThrowIfAlreadyMoved();
            return _set.Contains(item);
        }

        public bool Remove(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            ThrowIfAlreadyMoved();
            return _set.Remove(item);
        }

        public void TrimExcess()
        {
            ThrowIfAlreadyMoved();
            _set.TrimExcess();
        }

        public ConstantSet<T> MoveToConstant()
        {
            ThrowIfAlreadyMoved();
            // The reference is taken before the field is cleared so that the new ConstantSet
            // receives the set; with _set null, later calls on this copy are rejected.
            var result = _set;
            _set = null;
            return new ConstantSet<T>(result);
        }

        /// <summary>
        /// MemberNotNull tells the nullable analysis that _set is non-null once this method returns
        /// normally, so callers can use _set without a further check.
        /// </summary>
        [MemberNotNull(nameof(_set))]
        internal void ThrowIfAlreadyMoved()
        {
            if (_set == null)
            {
                ThrowExceptionHelper.ResultAlreadyBuilt();
            }
        }

        internal void TrimExcessIfNeeded()
        {
            // Count > 0 guards the division. For example, capacity 17 and count 4 give 17 / 4 = 4
            // > 3, so the set is trimmed; capacity 15 and count 4 give 3, so it is left as is.
            // Count and Capacity each also run the moved check.
            if (Count > 0 && (Capacity / Count) > ShrinkThreshold)
            {
                TrimExcess();
            }
        }
    }
}
