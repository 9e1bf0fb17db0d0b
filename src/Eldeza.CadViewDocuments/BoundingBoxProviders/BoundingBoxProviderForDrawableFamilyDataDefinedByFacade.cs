/*
 * Turns family data whose content is one cached facade into a box. The base class has already
 * unwrapped the family data from its cache entry; this layer pulls the facade of type T out of
 * FamilyCache. A subclass then boxes the facade alone, with no controller and no view data.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

public abstract class BoundingBoxProviderForDrawableFamilyDataDefinedByFacade<T> : SpecificGraphicFamilyBoundingBoxProviderBase<IDrawableFamilyDataDefinedByFacade<T>>
       where T : class, IGraphic
{
    protected override bool TryGetBoundingBoxInternal(IDrawableFamilyDataDefinedByFacade<T> familyData ,
                       GraphicController graphicController ,
                       IDataCacheEntry<ISpaceDwgViewData> viewDataEntry ,
                       out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(familyData , nameof (familyData));
        // A missing cache, or a facade the cache does not hold, gives BoundingBox3D.None and
        // false, so callers can skip the graphic.
        if (familyData.FamilyCache is null || !familyData.FamilyCache.TryGetData(out T? facade))
        {
            boundingBox = Prisarix.Common.ValueObjects.Common.BoundingBox3D.None;
            return false;
        }
        return TryGetBoundingBox(facade , out boundingBox);
    }

    protected abstract bool TryGetBoundingBox(T facade ,
                              out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox);
}
