/*
 * Plays the same role as the product facades data, but over a plain read-only list that must not
 * be null. The list is returned directly as InnerCacheEntries through interface covariance.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal sealed class ProjectFamilyFacadesData : IProjectFamilyFacadesData, IDataWithInnerEntries
{
    internal ProjectFamilyFacadesData(IReadOnlyList<IDataCacheEntry<IFamilyFacadeData>> facades)
    {
        Guard.ThrowIf.Argument.IsNull(facades);
        Facades = facades;
    }

    public IReadOnlyList<IDataCacheEntry<IFamilyFacadeData>> Facades { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Facades;
}
