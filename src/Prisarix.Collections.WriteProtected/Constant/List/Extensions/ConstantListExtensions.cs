namespace Prisarix.Collections.WriteProtected.Constant.List.Extensions;

/// <summary>
/// Queries over <see cref="ConstantList{T}"/> that the list itself does not hold.
/// </summary>
public static class ConstantListExtensions
{
    /// <summary>
    /// The first item matching the predicate, or the default value when none matches.
    /// </summary>
    public static T? FirstOrDefault<T>(this ConstantList<T> list, Func<T, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        return list.AsReadOnly().FirstOrDefault(predicate);
    }
}
