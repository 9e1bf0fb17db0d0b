/*
 * An immutable list of family facade cache entries that also exposes them as InnerCacheEntries. A
 * DataCacheEntry holding this data therefore subscribes to each facade entry and forwards its
 * updates.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

public sealed class ProductFamilyFacadesData : IProductFamiliesData, IDataWithInnerEntries
{
    public ProductFamilyFacadesData(ConstantList<IDataCacheEntry<IFamilyFacadeData>> facades)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(facades.IsValid);
        Facades = facades;
    }

    public ConstantList<IDataCacheEntry<IFamilyFacadeData>> Facades { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Facades.AsEnumerable();
}
