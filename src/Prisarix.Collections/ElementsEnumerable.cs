using System.Collections.Generic;

namespace Prisarix.Collections;

/// <summary>
/// A sequence of the elements given, in their order.
/// </summary>
public static class ElementsEnumerable
{
    /// <summary>
    /// The two elements, first then second.
    /// </summary>
    public static IEnumerable<T> Create<T>(T first, T second)
    {
        yield return first;
        yield return second;
    }
}
