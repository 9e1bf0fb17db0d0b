/*
 * Three comparers for product-structure tree items, each ordering by one criterion: folder kind,
 * whether the item is an instance of an IFC-model-aggregating product, or display name. Each
 * overrides CompareInternal from the shared base, rejects null items, and returns a negative, zero
 * or positive value in the usual comparer sense.
 */
using System;
using NaturalSort.Extension;
using Guard;

#nullable enable

namespace Eldeza.Product.Gui.Sorting
{
    public sealed class ProductStructureItemByFolderComparer : ProductStructureSortingStrategyBase
    {
        /// <summary>
        /// A lower rank sorts first, so ascending comparison puts the view folder before the
        /// product instance folder and both before ordinary items; for example, a view folder
        /// against a plain item gives 0.CompareTo(2), which is negative.
        /// </summary>
        private const int ViewFolderRank = 0;
        private const int ProductInstanceFolderRank = 1;
        private const int NotFolderRank = 2;

        protected override int CompareInternal(ViewModels.ProductStructureItem x, ViewModels.ProductStructureItem y)
        {
            ThrowIf.Argument.IsNull(y);
            ThrowIf.Argument.IsNull(x);

            // сначала поддерево представлений, потом поддерево состава
            return GetRank(x.Id).CompareTo(GetRank(y.Id));
        }

        private static int GetRank(ProductStructureElementId id)
        {
            if (id.IsViewFolder())
            {
                return ViewFolderRank;
            }

            if (id.IsProductInstanceFolder())
            {
                return ProductInstanceFolderRank;
            }

            return NotFolderRank;
        }
    }
}

namespace Eldeza.Product.Gui.Sorting
{
    public sealed class ProductStructureItemByIfcModelAggregatingProductInstanceComparer : ProductStructureSortingStrategyBase
    {
        protected override int CompareInternal(ViewModels.ProductStructureItem x, ViewModels.ProductStructureItem y)
        {
            ThrowIf.Argument.IsNull(y);
            ThrowIf.Argument.IsNull(x);

            // Items with the flag set come first, and equal flags tie at 0; when x lacks the flag
            // and y has it, the result is 1, which places x after y.
            if (x.IsInstanceOfIfcModelAggregatingProduct == y.IsInstanceOfIfcModelAggregatingProduct)
            {
                return 0;
            }

            if (!x.IsInstanceOfIfcModelAggregatingProduct)
            {
                return 1;
            }

            return -1;
        }
    }
}

namespace Eldeza.Product.Gui.Sorting
{
    public sealed class ProductStructureItemByNameComparer : ProductStructureSortingStrategyBase
    {
        /// <summary>
        /// Natural, case-insensitive ordinal comparison, so digit runs compare by numeric value and
        /// "Item2" precedes "Item10".
        /// </summary>
        private readonly NaturalSortComparer _stringComparer = new NaturalSortComparer(StringComparison.OrdinalIgnoreCase);

        protected override int CompareInternal(ViewModels.ProductStructureItem x, ViewModels.ProductStructureItem y)
        {
            ThrowIf.Argument.IsNull(y);
            ThrowIf.Argument.IsNull(x);
            return _stringComparer.Compare(x.Name.Text, y.Name.Text);
        }
    }
}
