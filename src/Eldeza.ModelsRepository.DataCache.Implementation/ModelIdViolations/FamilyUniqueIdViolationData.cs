/*
 * Holds one family clash: the shared facade id as text and every family description found with it,
 * exposing each description's facade cache entry as an inner entry.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;

internal sealed class FamilyUniqueIdViolationData :  IFamilyUniqueIdViolationData
{
    public FamilyUniqueIdViolationData(string                                      id,
                                       IReadOnlyList<FamilyIdentityDescription> familiesWithSameId)
    {
        ThrowIf.Argument.IsNull(familiesWithSameId);
        ThrowIf.Argument.IsNull(id);
            
        Id = id;
        FamiliesWithSameId = familiesWithSameId;
    }

    public IReadOnlyList<FamilyIdentityDescription> FamiliesWithSameId { get; }
        
    public string Id { get; }

    /// <summary>
    /// One entry per description, in list order.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => FamiliesWithSameId.Select(d => d.FacadeData)!;
}
