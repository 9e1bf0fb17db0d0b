using System.Collections.Generic;
using System.Linq;
using Eldeza.Product.Gui.ViewModels;

#nullable enable

namespace Eldeza.Product.Gui.Sorting
{
    /// <summary>
    /// Orders the product structure tree's items by its strategies in the order of their
    /// priorities: the first that tells two items apart decides.
    /// </summary>
    public sealed class ProductStructureItemComparer : IComparer<ProductStructureItem>
    {
        private volatile IProductStructureSortingStrategy[] _strategies = [];

        public void UpdateStrategies(IConcurrentProductStructureSortingConfigurator.UpdateStrategiesDelegate updateStrategies)
        {
            Guard.ThrowIf.Argument.IsNull(updateStrategies);

            _strategies = updateStrategies(_strategies).OrderBy(static s => s.Priority).ToArray();
        }

        public int Compare(ProductStructureItem? x, ProductStructureItem? y)
        {
            foreach (var strategy in _strategies)
            {
                var result = strategy.Compare(x, y);
                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }
    }
}
