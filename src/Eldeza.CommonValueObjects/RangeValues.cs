using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Range values - a collection of values in a form of an enumerable.
/// </summary>
public sealed class RangeValues : IEquatable<RangeValues>
{
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="values">Values.</param>
    /// <param name="inverse">Whether to inverse values.</param>
    public RangeValues(IReadOnlyCollection<object> values, bool inverse)
    {
        // The collection is kept, not copied, and may be empty.
        Guard.ThrowIf.Argument.IsNull(values);
        
        Values = values;
        Inverse = inverse;
    }

    /// <summary>
    /// Empty instance.
    /// </summary>
    public static RangeValues Empty { get; } = new RangeValues(Array.Empty<object>(), inverse: true);

    /// <summary>
    /// Values collection.
    /// </summary>
    public IReadOnlyCollection<object> Values { get; }
    
    /// <summary>
    /// Whether to inverse values.
    /// </summary>
    public bool Inverse { get; }
    
    /// <summary>
    /// Compares values with another instance.
    /// </summary>
    /// <param name="other">Another object.</param>
    public bool Equals(RangeValues? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Order-sensitive, using each item's own Equals: [1, 2] and [2, 1] differ. GetHashCode
        // walks the items in the same order.
        return Values.SequenceEqual(other.Values)
               && Inverse == other.Inverse;
    }


    /// <summary>
    /// Intersects two range values.
    /// </summary>
    /// <param name="other">Other range values.</param>
    public RangeValues IntersectWith(RangeValues other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        
        // Mismatched Inverse flags or an empty side give Empty, whose Inverse is true whatever
        // this instance holds.
        if (Inverse != other.Inverse 
            || Values.Count == 0 
            || other.Values.Count == 0)
        {
            return Empty;
        }
        
        // Equal sequences intersect to themselves, so no set or list is built.
        if (ReferenceEquals(Values, other.Values) || Values.SequenceEqual(other.Values))
        {
            return this;
        }

        // Lookup uses the items' default equality and hash codes.
        var values = Values.ToHashSet();
        var newValues = new List<object>();
        // The result follows other's order and keeps its duplicates: this [1, 2, 3] with other [3,
        // 4, 2] gives [3, 2].
        foreach (var value in other.Values)
        {
            if (values.Contains(value))
            {
                newValues.Add(value);
            }
        }

        if (newValues.Count == 0)
        {
            return Empty;
        }

        // When the match count equals this instance's size and every value of this instance is
        // matched, this instance is returned instead of a new one.
        if (newValues.Count == Values.Count && values.SetEquals(newValues))
        {
            return this;
        }

        return new RangeValues(newValues, Inverse);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is RangeValues other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Overflow wraps rather than throws, whatever the project's checked setting.
        unchecked
        {
            var valuesHashCode = 0;
            foreach (var value in Values)
            {
                valuesHashCode = (valuesHashCode * 397) ^ (value?.GetHashCode() ?? 0);
            }

            return (valuesHashCode * 397) ^ Inverse.GetHashCode();
        }
    }
}
