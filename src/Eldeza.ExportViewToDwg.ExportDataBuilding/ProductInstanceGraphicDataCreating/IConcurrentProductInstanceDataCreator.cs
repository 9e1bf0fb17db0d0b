using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.ProductInstanceGraphicDataCreating;

/// <summary>
/// Makes the graphic data of a product instance as the target view shows it.
/// </summary>
internal interface IConcurrentProductInstanceDataCreator
{
    IDataCacheEntry<IProductInstanceData> Create(IRepositoryReadAccess readConnection,
        IReadOnlyProductInstance productInstance, IReadOnlyProductView targetView,
        ConstantList<IFamilyFilter> familyFilters);
}
