using System.Collections.Generic;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.Product.Gui.Sorting
{
    /// <summary>
    /// One rule of the product structure tree's order; the lower priority is asked first.
    /// </summary>
    public interface IProductStructureSortingStrategy : IComparer<ProductStructureItem>
    {
        int Priority { get; }

        bool Ascending { get; }
    }
}
