/*
 * Gives every family-specific provider the same entry point. The provider declares T as the family
 * data type it handles. This class unwraps an entry of that type from the data cache and passes
 * the data to the subclass's TryGetBoundingBoxInternal.
 */
using System;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

public abstract class SpecificGraphicFamilyBoundingBoxProviderBase<T> : ISpecificGraphicFamilyBoundingBoxProvider
       where T : class, IDrawableFamilyData<IGraphic>
{
    public Type DrawableFamilyDataType => typeof (T);

    public bool TryGetBoundingBox(IDataCacheEntry<IDrawableFamilyData<IGraphic>> drawableFamilyEntry ,
                      GraphicController graphicController ,
                      IDataCacheEntry<ISpaceDwgViewData> viewDataEntry ,
                      out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        // The view entry is checked here even though this method does not read it, so every
        // subclass receives a non-null one.
        Guard.ThrowIf.Argument.IsNull(viewDataEntry , nameof(viewDataEntry));
        Guard.ThrowIf.Argument.IsNull(drawableFamilyEntry , nameof(drawableFamilyEntry));
        // The explicit cast throws InvalidCastException when the entry does not also implement
        // IDataCacheEntry of T. An entry holding no data gives None and false.
        if (!((IDataCacheEntry<T>)drawableFamilyEntry).TryGetData(out T? familyData))
        {
            boundingBox = Prisarix.Common.ValueObjects.Common.BoundingBox3D.None;
            return false;
        }
        return TryGetBoundingBoxInternal(familyData , graphicController , viewDataEntry , out boundingBox);
    }

    protected abstract bool TryGetBoundingBoxInternal(T familyData ,
                                  GraphicController graphicController ,
                                  IDataCacheEntry<ISpaceDwgViewData> viewDataEntry ,
                                  out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox);
}
