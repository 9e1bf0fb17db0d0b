using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

/// <summary>
/// Builds a graphic symbol's drawable data from the symbol and the data of the instance it is hidden in.
/// </summary>
internal interface IConcurrentGraphicSymbolDataFactory<in TGraphicSymbol, out TGraphicSymbolData>
    where TGraphicSymbol : class, IGraphicSymbol
    where TGraphicSymbolData : class, IGraphicSymbolData
{
    /// <summary>
    /// Reads the bound and plain instance data entries of the symbol's hidden object and builds the symbol's data.
    /// </summary>
    TGraphicSymbolData CreateGraphicSymbolData(IConcurrentCacheAccess<IBoundProductInstanceData> boundInstanceDataAccess,
        IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess, TGraphicSymbol graphicSymbol);
}
