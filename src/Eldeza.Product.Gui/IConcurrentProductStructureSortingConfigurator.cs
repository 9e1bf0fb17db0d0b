using System.Collections.Generic;
using Eldeza.Product.Gui.Sorting;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// Sets the strategies the product structure tree's items are sorted by.
    /// </summary>
    public interface IConcurrentProductStructureSortingConfigurator
    {
        /// <summary>
        /// Takes the current strategies and gives the ones to sort by from now on.
        /// </summary>
        delegate IEnumerable<IProductStructureSortingStrategy> UpdateStrategiesDelegate(IReadOnlyList<IProductStructureSortingStrategy> strategies);

        void UpdateSortingStrategies(UpdateStrategiesDelegate updateStrategiesDelegate);
    }
}
