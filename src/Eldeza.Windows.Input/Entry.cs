using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Eldeza.Windows.Input;

/// <summary>
/// Represents a value with a <see cref="Visible"/> marker.
/// </summary>
/// <typeparam name="T">Type of the value.</typeparam>
public sealed class Entry<T> : IEquatable<Entry<T>> where T : class, INotifyPropertyChanged
{
    /// <summary>
    /// Value element.
    /// </summary>
    public readonly T Value;

    /// <summary>
    /// Indicates whether this <see cref="Value"/> is visible.
    /// </summary>
    /// <remarks>Used to skip some entries from a <see cref="IObservableFilteredListView{T}"/> for example.</remarks>
    public bool Visible;

    /// <summary>
    /// Creates a new instance of <see cref="Entry{T}"/>.
    /// </summary>
    /// <param name="value">new <see cref="Value"/></param>
    /// <param name="visible">new <see cref="Visible"/> state</param>
    public Entry(T value, bool visible = true)
    {
        Value = value;
        Visible = visible;
    }

    /// <summary>
    /// Equality and the hash code depend only on Value, so the Visible flag never takes part in
    /// comparisons or in searches of the list.
    /// </summary>
    public bool Equals(Entry<T>? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Equals(Value, other.Value);
    }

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

        // The exact type check keeps Entry instances from counting as equal to objects of any
        // other type.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((Entry<T>)obj);
    }

    public override int GetHashCode()
    {
        // A null Value hashes to 0, matching Equals, which treats two null values as equal.
        return Value?.GetHashCode() ?? 0;
    }

    /// <summary>
    /// Provides mechanism to compare <see cref="Entry{T}"/> by its <see cref="Value"/>.
    /// </summary>
    public sealed class Comparer : IComparer<Entry<T>>
    {
        private readonly IComparer<T> _comparerImplementation;

        /// <summary>
        /// Creates a new instance of favorable <see cref="Entry{T}"/> comparator.
        /// </summary>
        /// <param name="comparerImplementation">The comparator for underlying items <see cref="Entry{T}.Value"/>.</param>
        public Comparer(IComparer<T> comparerImplementation)
        {
            Guard.ThrowIf.Argument.IsNull(comparerImplementation);

            _comparerImplementation = comparerImplementation;
        }
        
        /// <inheritdoc />
        public int Compare(Entry<T>? x, Entry<T>? y) => _comparerImplementation.Compare(x?.Value, y?.Value);
    }
}
