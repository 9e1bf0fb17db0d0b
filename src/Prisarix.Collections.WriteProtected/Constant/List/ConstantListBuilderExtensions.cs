/*
 * Appends a ReadOnlyList's items to a constant-list builder, after checking that the list is
 * initialized and that the builder has not already been moved to a constant list.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Prisarix.Collections.WriteProtected.Constant.List;

/// <summary>
/// Extension methods for <see cref="ConstantList{T}.Builder" />
/// </summary>
public static class ConstantListBuilderExtensions
{
    /// <inheritdoc cref="List{T}.AddRange"/>
    public static void AddRangeReadOnly<T>(this ConstantList<T>.Builder listBuilder, ReadOnlyList<T> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        listBuilder.ThrowIfAlreadyMoved();

        listBuilder.AddRange(items.AsReadOnly());
    }
}
