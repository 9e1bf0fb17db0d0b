/*
 * Adds each element of a valid ReadOnlySet through the builder's Add. The builder parameter is a
 * copy, but it shares its HashSet with the caller's, so the additions reach the caller's builder.
 */
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Prisarix.Collections.WriteProtected.Constant.Set;

public static class ConstantSetBuilderExtensions
{
    public static void AddRangeReadOnly<T>(this ConstantSet<T>.Builder setBuilder, ReadOnlySet<T> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        setBuilder.ThrowIfAlreadyMoved();
        foreach (var item in items)
        {
            setBuilder.Add(item);
        }
    }
}
