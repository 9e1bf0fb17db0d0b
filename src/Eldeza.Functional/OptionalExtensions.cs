using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Functional;

/// <summary>
/// Checks on optional values.
/// </summary>
public static class OptionalExtensions
{
    /// <summary>
    /// True when the set is there and holds at least one element.
    /// </summary>
    public static bool HasNonEmptyValue<T>(this Optional<ConstantSet<T>> optional) => optional.HasValue && optional.Value.Count > 0;
}
