/*
 * Common drawing step for ventilation equipment in a space view. WorldDrawImpl first checks the
 * projection flag, then opens a sub-entity traits scope with a colour and a line weight, and lets
 * the subclass draw through WorldDrawInner while that scope is open. The Points array, which
 * subclasses may fill, bounds the entity when it is set.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView;

/// <summary>
/// Shared base for ventilation equipment: sets green colour and default line weight (the line type is the
/// layer's), then hands drawing to a subclass.
/// </summary>
internal abstract class VentilationEquipmentForCalculationsViewRepresentation<T> : SpaceFamilyViewRepresentationBase<T> where T : class, ISpaceDrawable
{
    /// <summary>
    /// Subclass hook that emits the actual geometry; its result becomes the result of
    /// WorldDrawImpl.
    /// </summary>
    protected abstract bool WorldDrawInner(IGiWorldDraw worldDraw, T familyData);

    protected VentilationEquipmentForCalculationsViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<T>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData) : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    /// <summary>
    /// Null until a subclass assigns it; the two-point subclass draws from it and GetBoundBoxImpl
    /// boxes it.
    /// </summary>
    protected Position3D[] Points { get; set; }

    protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext, T familyData)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);
        Guard.ThrowIf.Argument.IsNull(familyData);

        // While the projection is shown the equipment is skipped entirely, yet true is still
        // returned.
        if (ShouldDrawVentilationEquipment() == false)
            return true;

        IGiSubEntityTraits subEntityTraits = worldDraw.SubEntityTraits();
        using GiSubEntityTraitsCookie cookie = subEntityTraits.NewTraits();
        // The cookie is disposed only when this method returns, so this colour and the line weight
        // below stay in force for everything WorldDrawInner draws.
        cookie.SetColor(new Prisarix.CadInterop.Objects.Primitives.Color(0, 255, 0, Prisarix.CadInterop.Objects.Primitives.ColorMode.ByLayer));

        cookie.SetLineWeight(new Prisarix.CadInterop.Objects.Primitives.LineWeight(Prisarix.CadInterop.Objects.Primitives.LineWeightValue.ByDefault, Prisarix.CadInterop.Objects.Primitives.LineWeightMode.Default));

        return WorldDrawInner(worldDraw, familyData);
    }

    private bool ShouldDrawVentilationEquipment()
    {
        bool showProjection = GetShowProjection();

        // True from GetShowProjection means hide, so the flag is inverted.
        return !showProjection;
    }

    protected override BoundingBox3D GetBoundBoxImpl(T familyData)
    {
        // With Points null the box is BoundingBox3D.None rather than an exception; the one-point
        // subclass replaces this method entirely.
        if (Points != null)
            return BoundingBox3D.Create(Points);

        return BoundingBox3D.None;
    }
}
