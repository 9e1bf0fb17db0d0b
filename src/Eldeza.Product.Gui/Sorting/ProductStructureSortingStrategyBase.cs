using Eldeza.Product.Gui.ViewModels;

#nullable enable

namespace Eldeza.Product.Gui.Sorting
{
    /// <summary>
    /// A sorting rule whose order is reversed when it is not ascending.
    /// </summary>
    public abstract class ProductStructureSortingStrategyBase : IProductStructureSortingStrategy
    {
        public int Priority { get; init; }

        public bool Ascending { get; init; }

        public int Compare(ProductStructureItem? x, ProductStructureItem? y) =>
            Ascending ? CompareInternal(x!, y!) : CompareInternal(y!, x!);

        protected abstract int CompareInternal(ProductStructureItem x, ProductStructureItem y);
    }
}
