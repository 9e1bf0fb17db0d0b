/*
 * A grouping key made of ordered (reflection id, text) pairs, with its hash computed once in the
 * constructor and reused by GetHashCode.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;

namespace Eldeza.TableView.DataProvider.Data;

internal readonly record struct GroupingValue(InstanceId ReflectionId, string Value);

internal readonly partial struct GroupingValues : IEquatable<GroupingValues>
{
    private readonly ConstantList<GroupingValue> _groupingValues;

    private readonly int _hashCode;

    public GroupingValues(ConstantList<GroupingValue> groupingValues)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(groupingValues.IsValid, nameof(groupingValues));

        _groupingValues = groupingValues;
        _hashCode = CalculateHashCode(groupingValues);
    }

    public override bool Equals(object? obj)
    {
	    // Only a boxed GroupingValues can be equal; any other object, or null, gives false.
	    if (obj is GroupingValues other)
	    {
		    return Equals(other);
	    }

	    return false;
    }

    public override int GetHashCode()
    {
	    return _hashCode;
    }

    public string GetValueOrThrow(InstanceId columnReflectionId)
    {
        if (TryGetColumnValue(columnReflectionId, out var value))
        {
            return value;
        }

        // Thrown when no pair has the requested reflection id; the id is named in the message.
        throw new ArgumentException($"No grouping column reflection with id {columnReflectionId}");
    }

    private static int CalculateHashCode(ReadOnlyList<GroupingValue> values)
    {
        // The fold depends on order: for pairs a then b the hash is Combine(Combine(0, ha), hb),
        // which usually differs from b then a, and an empty list hashes to 0. HashCode.Combine is
        // seeded per process, so the value is not stable across runs.
        int hashCode = 0;

        foreach (var value in values)
        {
            hashCode = HashCode.Combine(hashCode, value.GetHashCode());
        }

        return hashCode;
    }
}
