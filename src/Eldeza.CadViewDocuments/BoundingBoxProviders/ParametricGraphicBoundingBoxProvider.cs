/*
 * Boxes parametric graphic data by rebuilding the graphic as a part in the supplied controller
 * from its facade and variables. It then reads that part's geometric extents and scales them by
 * the inverse of the view's drawing scale.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.CadGeometryConverters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ParametricModeling;
using Eldeza.CadViewEntities;
using System;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ParametricGraphicBoundingBoxProvider : SpecificGraphicFamilyBoundingBoxProviderBase<IParametricGraphicData>
{
    private readonly IConcurrentParametricGraphicRestorer _parametricGraphicRestorer;

    public ParametricGraphicBoundingBoxProvider(IConcurrentParametricGraphicRestorer parametricGraphicRestorer)
    {
        Guard.ThrowIf.Argument.IsNull(parametricGraphicRestorer , nameof(parametricGraphicRestorer));
        _parametricGraphicRestorer = parametricGraphicRestorer;
    }

    protected override bool TryGetBoundingBoxInternal(IParametricGraphicData familyData , GraphicController graphicController , IDataCacheEntry<ISpaceDwgViewData> viewDataEntry , out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(viewDataEntry , nameof(viewDataEntry));
        Guard.ThrowIf.Argument.IsNull(familyData , nameof(familyData));
        // Family data without a readable parametric graphic yields BoundingBox3D.None and false,
        // before anything is rebuilt.
        if (!familyData.ParametricGraphic.TryGetData(out IParametricGraphic? facade))
        {
            boundingBox = Prisarix.Common.ValueObjects.Common.BoundingBox3D.None;
            return false;
        }
        var partId = _parametricGraphicRestorer.Restore(graphicController , facade , familyData.Variables);
        // Restoring must return a non-empty part id; an empty one fails the postcondition and
        // throws rather than producing a box.
        Guard.ThrowIf.Postcondition.Failed(partId != Guid.Empty , $"{nameof(partId)} == {nameof(Guid)}.{nameof(Guid.Empty)}");
        // A drawing scale of 50 gives a factor of 0.02, which is passed to ToBoundingBox together
        // with the extents.
        var scale = 1.0 / viewDataEntry.GetDwgScaleOrDefault();
        var visualExtent = graphicController.PartsManipulator.GetGeomExtents(partId);
        // The box is taken in the graphic's instance frame (the graphic has no transformation of
        // its own).
        boundingBox = visualExtent.ToBoundingBox(scale);
        return true;
    }
}
