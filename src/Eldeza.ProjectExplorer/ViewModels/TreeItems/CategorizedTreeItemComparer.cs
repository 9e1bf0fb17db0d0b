/*
 * Orders tree items first by a per-category rank supplied by subclasses, then by name. Names use
 * natural, case-insensitive comparison, so "Item2" sorts before "Item10" and "a" ties with "A".
 * Items are first compared by category rank; equal ranks fall through to the name comparison.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using NaturalSort.Extension;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    internal abstract class CategorizedTreeItemComparer : IComparer<CategorizedTreeItem>
    {
        private readonly NaturalSortComparer _naturalSortComparer =
            new NaturalSortComparer(StringComparison.OrdinalIgnoreCase);

        protected abstract ConstantDictionary<CategoryName, int> CategoryOrder { get; }

        /// <summary>
        /// Example: ranks 1 and 2 give -1, so the left item comes first. Equal ranks compare names
        /// naturally, so the order "x9", "X10" is kept. If either item is null, ranks are skipped
        /// and the names are compared as null texts.
        /// </summary>
        public int Compare(CategorizedTreeItem? left, CategorizedTreeItem? right)

        {
            if (left is not null && right is not null)
            {
                var leftOrderResult = GetOrderNumberOrZero(left.Category);
                var rightOrderResult = GetOrderNumberOrZero(right.Category);

                var leftRightOrderResult = leftOrderResult.CompareTo(rightOrderResult);

                if (leftRightOrderResult != 0)
                {
                    return leftRightOrderResult;
                }
            }

            return _naturalSortComparer.Compare(left?.Name.Text, right?.Name.Text);
        }

        /// <summary>
        /// A category missing from CategoryOrder counts as rank 0. It therefore ties with any
        /// category mapped to 0 and sorts before categories with positive ranks.
        /// </summary>
        private int GetOrderNumberOrZero(CategoryName category)
        {
            if (!CategoryOrder.TryGetValue(category, out var result))
            {
                return 0;
            }

            return result;
        }
    }
}
