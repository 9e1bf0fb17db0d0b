using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

/// <summary>
/// Makes the graphic data of a leader through the creator of its kind.
/// </summary>
internal interface IConcurrentLeaderDataCreator
{
    IDataCacheEntry<ILeaderGraphicData> Create(ILeaderBase leader, IRepositoryReadAccess readConnection,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas);
}
