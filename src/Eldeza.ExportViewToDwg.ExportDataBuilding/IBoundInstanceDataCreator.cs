using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

/// <summary>
/// Makes the bound instance data (transformation and visibility) of a product instance's data.
/// </summary>
internal interface IBoundInstanceDataCreator
{
    IDataCacheEntry<IBoundProductInstanceData> Create(IRepositoryReadAccess readAccess, IDataCacheEntry<IProductInstanceData> productInstanceDataEntry);
}
