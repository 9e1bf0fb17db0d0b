/*
 * Decides equality between specification items by their concrete type: groups compare by their id
 * sequences, chapters go to a separate chapter comparer, and items of different types are never
 * equal. GetHashCode follows the same split, so equal groups get equal hashes, but it throws for
 * any item that is neither a group nor a chapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.Visualization.ViewModel.RowMovingStrategies;

namespace Eldeza.Specification.Visualization.ViewModel;

/// <summary>
/// Сравнивает элементы спецификации.
/// </summary>
internal sealed class SpecificationItemEqualityComparer : IEqualityComparer<ISpecificationItem>
{
    /// <inheritdoc/>
    public bool Equals(ISpecificationItem? x, ISpecificationItem? y)
    {
        // The same reference, including two nulls, counts as equal; after the next two checks both
        // items are non-null.
        if (ReferenceEquals(x, y))
            return true;

        if (ReferenceEquals(x, null))
            return false;

        if (ReferenceEquals(y, null))
            return false;

        return x switch
        {
            SpecificationGroup xGroup when y is SpecificationGroup yGroup
                => xGroup.Ids.SequenceEqual(yGroup.Ids),

            SpecificationChapter xChapter when y is SpecificationChapter yChapter
                => new SpecificationChapterEqualityComparer().Equals(xChapter, yChapter),

            _ => false,
        };
    }

    /// <inheritdoc/>
    public int GetHashCode(ISpecificationItem specificationItem)
    {
        Guard.ThrowIf.Argument.IsNull(specificationItem, nameof(specificationItem));

        return specificationItem switch
        {
            SpecificationGroup specificationGroup => GetHashCode(specificationGroup.Ids),

            SpecificationChapter specificationChapter => new SpecificationChapterEqualityComparer().GetHashCode(specificationChapter),

            _ => throw new ArgumentOutOfRangeException(nameof(specificationItem), specificationItem, null),
        };
    }

    /// <summary>
    /// Folds each id into the running hash in list order, so [a, b] and [b, a] usually hash
    /// differently, just as SequenceEqual is order-sensitive; an empty list hashes to 0.
    /// </summary>
    private int GetHashCode(IReadOnlyList<InstanceId> ids)
    {
        var hash = 0;

        for (var i = 0; i < ids.Count; i++)
            hash = HashCode.Combine(hash, ids[i]);

        return hash;
    }
}
