using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

/// <summary>
/// Makes the graphic data of a graphic symbol through the creator of its kind.
/// </summary>
internal interface IConcurrentGraphicSymbolDataCreator
{
    bool TryCreate(IGraphicSymbol graphicSymbol,
        IRepositoryReadAccess readConnection,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas,
        [MaybeNullWhen(false)] out IDataCacheEntry<IGraphicSymbolData> graphicSymbolEntry);
}
