using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of a multiline leader while its extension line point and leader point are picked.
/// Written from its caller (Eldeza.CadProjectDemo.Commands's AddLeaderCadCommand).
/// </summary>
public sealed class MultilineLeaderJigRepresentation : LeaderJigRepresentation
{
    public MultilineLeaderJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry, LeaderType.Multiline)
    {
    }
}
