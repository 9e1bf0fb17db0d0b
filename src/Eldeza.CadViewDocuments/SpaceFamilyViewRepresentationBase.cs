/*
 * Serves as the base for space-family view representations that keep the default grips. It takes
 * the family's transformation from the cached family data and adds nothing to viewport drawing.
 * The transformation is reported as unavailable whenever any link in the cache chain is missing.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments;

public abstract class SpaceFamilyViewRepresentationBase<TSpaceDrawableFacade> :
    SpaceFamilyViewRepresentationWithDefaultGrips<TSpaceDrawableFacade>
    where TSpaceDrawableFacade : class, ISpaceDrawable
{
    protected SpaceFamilyViewRepresentationBase(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TSpaceDrawableFacade>> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
        Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
    }

    protected override bool TryGetTransformation(
        [MaybeNullWhen(false)] out TransformationMatrix transformation)
    {
        // The slice is read once into a local, so the null check and the later access see the same
        // slice.
        var cacheDataSlice = DataCacheSlice;
        if (cacheDataSlice is null)
        {
            transformation = null;
            return false;
        }

        // A null family cache, null cached data or a null transformation each end as false, with
        // transformation left null.
        transformation = cacheDataSlice.FamilyCache?.GetData()?.Transformation;
        return transformation is not null;
    }

    /// <summary>
    /// This is left empty, so this level adds no viewport-dependent graphics.
    /// </summary>
    protected override void ViewportDrawImpl(
        IGiViewportDraw viewportDraw,
        EntityController entityController,
        EntityDrawContext drawContext)
    {
    }
}
