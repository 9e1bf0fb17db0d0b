using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// The project's product structure tree items, made from the data cache and kept up to date.
    /// </summary>
    public interface IConcurrentProductItemStore : IConcurrentProductStructureSortingConfigurator
    {
        event EventHandler<ProductItemStoreChangedEventArgs>? ItemStoreChanged;

        void SetInstanceVisibilityFilter(IProductStructureInstanceVisibilityFilter filter);

        ProductStructureItem GetOrCreate(ProductId id);

        List<ProductStructureItem> GetExistingContentItems(ConstantSet<InstanceId> instanceIds);
    }
}
