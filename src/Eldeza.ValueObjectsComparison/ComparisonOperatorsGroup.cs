using System;

namespace Eldeza.ValueObjectsComparison;

/// <summary>
/// Groups of comparison operators a value type supports; combined as flags.
/// </summary>
[Flags]
internal enum ComparisonOperatorsGroup
{
    /// <summary>
    /// Equal, not equal.
    /// </summary>
    Equatable = 1,

    /// <summary>
    /// Greater, less, greater or equal, less or equal.
    /// </summary>
    Comparable = 2,

    /// <summary>
    /// Contains, does not contain.
    /// </summary>
    Containable = 4,

    /// <summary>
    /// Starts with, ends with and their negations.
    /// </summary>
    ExactPlaceContainable = 8
}
