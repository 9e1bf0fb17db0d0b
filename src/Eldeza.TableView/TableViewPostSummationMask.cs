/*
 * Immutable value object for a post-summation mask, made of a mask string, an ordered list of
 * counter ids and a summation kind. The constructor rejects a null mask and an uninitialized
 * counter list, so every instance holds both. Equality and hashing are value-based over all three
 * parts.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System;
using System.Linq;


namespace Eldeza.TableView;


public sealed class TableViewPostSummationMask : IEquatable<TableViewPostSummationMask>
{
    /// <summary>
    /// Default mask: the "{s0}" text, no counters, numeric sum.
    /// </summary>
    public static readonly TableViewPostSummationMask Empty = new("{s0}", ConstantList<InstanceId>.Empty, SummationKind.Numeric);


    public TableViewPostSummationMask(string mask,
                                      ConstantList<InstanceId> counterIds,
                                      SummationKind summationKind)
    {
        ThrowIf.Argument.IsStructNotInitialized(counterIds.IsValid, nameof(counterIds));
        ThrowIf.Argument.IsNull(mask, nameof(mask));

        Mask = mask;
        CounterIds = counterIds;
        SummationKind = summationKind;
    }


    public SummationKind SummationKind { get; }

    public string Mask { get; }

    public ConstantList<InstanceId> CounterIds { get; }


    public bool Equals(TableViewPostSummationMask? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Mask text compares ordinally, so a difference in case counts as unequal; counter ids
        // must match element by element in the same order.
        return SummationKind == other.SummationKind &&
               string.Equals(Mask, other.Mask, StringComparison.Ordinal) &&
               CounterIds.SequenceEqual(other.CounterIds);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Null or an object of another type fails the pattern and yields false.
        return obj is TableViewPostSummationMask mask &&
               Equals(mask);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine((int)SummationKind, Mask, ConstantListUtils.GetHashCode(CounterIds));
    }
}
