using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ValueObjectsComparison.Comparators;

namespace Eldeza.ValueObjectsComparison;

/// <summary>
/// Gives the comparator of a value type.
/// </summary>
public interface IConcurrentValueObjectsComparatorsProvider
{
    /// <summary>
    /// Finds the comparator of the given value type; false when there is none.
    /// </summary>
    bool TryGetComparator(Type type, [MaybeNullWhen(false)] out IValueObjectComparator comparator);
}
