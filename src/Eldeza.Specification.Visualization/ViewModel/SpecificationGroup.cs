/*
 * A selectable specification item wrapping a required, ordered list of InstanceId values; the item
 * comparer treats two groups as equal when these lists match element by element.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Specification.Visualization.ViewModel;

internal sealed class SpecificationGroup : ISpecificationItem
{
    internal SpecificationGroup(IReadOnlyList<InstanceId> ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
        Ids = ids;
    }

    internal bool IsSelected { get; set; }

    internal IReadOnlyList<InstanceId> Ids { get; }
}
