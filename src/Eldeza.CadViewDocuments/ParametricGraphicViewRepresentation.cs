/*
 * Shows a parametric graphic family on a drawing view. It reads the cached family data, has a
 * restorer rebuild the graphic as a part, and keeps everything needed for drawing in one immutable
 * record held in a volatile field. Graphic invalidation restores the part only when no part id is
 * held yet. It then measures the part's extents, scales them by the drawing scale, derives detail
 * levels, and stores a transformed bounding box. CAD invalidation restores the part each time the
 * data is present. Drawing, bound-box and detail-level queries each read the record once, so they
 * see one whole state or none, and erasing publishes a family erase event.
 */
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ParametricModeling;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewDocuments.Internal;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.EventBroker;
using JetBrains.Annotations;
using Prisarix.Common.Collections.WriteProtected;
using Prisarix.Common.Guard;
using Prisarix.Common.StructLinq;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities.MeshDrawing;
using Eldeza.CadViewEntities.Mesh;
using Eldeza.CommonValueObjects;
using Eldeza.MeshDecimation;
using Prisarix.Extensions;
using Prisarix.CadInterop.Objects.CustomObjects;
using Eldeza.CadViewEntities.GraphicModifications;
using Eldeza.ModelsRepository.DataCache.Cad;
using System.Diagnostics.CodeAnalysis;
using GraphicController = Eldeza.CadViewEntities.GraphicController;


namespace Eldeza.CadViewDocuments;

/// <summary>
/// Представление графической модели на чертеже ЕВОС
/// </summary>
public sealed class ParametricGraphicViewRepresentation : SpaceViewRepresentationWithCustomGrips<IParametricGraphicData, DefaultCustomGripData>, IGraphicViewRepresentation
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentParametricGraphicRestorer _parametricGraphicRestorer;
    private readonly IConcurrentPrecisionRangeCalculator _precisionRangeCalculator;
    /// <summary>
    /// Replaced as a whole and never mutated. It is null before the first graphic invalidation or
    /// when the data is missing. Because it is volatile, readers on other threads see the latest
    /// complete record.
    /// </summary>
    private volatile ParametricDrawState? _state;
    /// <summary>
    /// Guid.Empty means no part is held. Graphic invalidation reuses any non-empty id; CAD
    /// invalidation overwrites it, or clears it when the data is missing.
    /// </summary>
    private Guid _partId = Guid.Empty;

    internal ParametricGraphicViewRepresentation(IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IParametricGraphicData> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentParametricGraphicRestorer parametricGraphicRestorer,
        IConcurrentPrecisionRangeCalculator precisionRangeCalculator)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(parametricGraphicRestorer);
        Guard.ThrowIf.Argument.IsNull(precisionRangeCalculator);

        _eventPublisher = eventPublisher;
        _parametricGraphicRestorer = parametricGraphicRestorer;
        _precisionRangeCalculator = precisionRangeCalculator;

        // The id is built from the family cache entry, so it is a family id, which PreErase
        // unwraps with GetFamilyId.
        Id = ProductInstanceOrFamilyId.CreateAsFamilyId(familyDataCache.Id);
    }

    public override ProductInstanceOrFamilyId Id { get; }

    /// <summary>
    /// Succeeds only when the helper below finds non-empty graphic data; the matrix is taken from
    /// the graphic itself.
    /// </summary>
    protected override bool TryGetTransformation([MaybeNullWhen(false)] out TransformationMatrix transformation)
    {
        if (TryGetParametricGraphicDataAndGraphicItself(out _, out var parametricGraphic))
        {
            transformation = parametricGraphic.Transformation;
            return true;
        }
        else
        {
            transformation = null;
            return false;
        }
    }

    protected override void InvalidateGraphicPartsImpl(GraphicController graphicController)
    {
        if (!TryGetParametricGraphicDataAndGraphicItself(out var parametricGraphicData, out var parametricGraphic))
        {
            // With no state, drawing draws nothing, GetBoundBox returns None and no detail levels
            // are reported.
            _state = null;

            return;
        }

        if (_partId == Guid.Empty)
        {
            _partId = _parametricGraphicRestorer.Restore(graphicController, parametricGraphic, parametricGraphicData.Variables);
            // The restorer must return a non-empty id, otherwise this throws; the empty id stays
            // reserved for "no part".
            Guard.ThrowIf.Postcondition.Failed(_partId != Guid.Empty, "_partId == Guid.Empty");
        }

        // The reciprocal of the drawing scale is passed to ToBoundingBox; for example, a scale of
        // 100 gives 0.01.
        double dwgToModelScale = 1d / (double)DwgViewDataEntry.GetDwgScaleOrDefault();
        var geometryExtents = graphicController.PartsManipulator.GetGeomExtents(_partId).ToBoundingBox(dwgToModelScale);
        // Detail levels are evaluated from the untransformed extents, while the stored bound box
        // is the transformed one.
        var detailLevels = ParametricGraphicDetailLevels.EvaluateDetailLevels(geometryExtents, _precisionRangeCalculator);
        var transformation = Transformation;
        var boundBox = geometryExtents.TransformBy(in transformation);

        // The record is built fully and then assigned in a single write, so concurrent readers
        // never see a half-updated state.
        _state = new ParametricDrawState(
            PartId: _partId,
            BoundBox: boundBox,
            DetailLevels: detailLevels,
            Transformation: Transformation,
            Color: parametricGraphic.Color);
    }

    protected override void InvalidateCadPartsImpl(CadController cadController)
    {
        if (!TryGetParametricGraphicDataAndGraphicItself(out var parametricGraphicData, out var parametricGraphic))
        {
            _state = null;
            // Clearing the id makes the next invalidation restore the part again.
            _partId = Guid.Empty;

            return;
        }

        // This restores on every call and overwrites _partId, so a later graphic invalidation
        // reuses this part instead of restoring its own.
        _partId = _parametricGraphicRestorer.Restore(cadController, parametricGraphic, parametricGraphicData.Variables);
        Guard.ThrowIf.Postcondition.Failed(_partId != Guid.Empty, "_partId == Guid.Empty");
    }

    /// <summary>
    /// Returns true on every path; when there is no state it draws nothing.
    /// </summary>
    private bool WorldDraw(IGiWorldDraw worldDraw, EntityController entityController,
        EntityDrawContext drawContext)
    {
        // ReSharper disable once InlineTemporaryVariable
        var state = _state;

        if (state is null)
            return true;

        // Color and transparency are set on traits scoped by this using block, so they apply only
        // to this draw.
        using var subEntityTraits = worldDraw.SubEntityTraits().NewTraits();
        {
            // ReSharper disable once InconsistentNaming
            var (color, transparency) = state.Color.ToCadColor();
            subEntityTraits.SetColor(color);
            subEntityTraits.SetTransparency(transparency);

            // For real objects, when the detail levels say the current precision allows
            // simplification, only the bounding box is drawn. That box is already transformed, so
            // it is drawn without a model transform.
            if (drawContext.IsRealObject() && state.DetailLevels.GraphicsCanBeSimplified(drawContext.Precision))
                worldDraw.Geometry().DrawBoundingBox(state.BoundBox);
            else
            {
                // The state's transformation applies only while the full part is drawn.
                using (worldDraw.Geometry().UsingModelTransform(state.Transformation))
                {
                    worldDraw.DrawParametricGraphic(entityController, state.PartId);
                }
            }

            return true;
        }
    }

    public override void PreErase(bool erasing)
    {
        // Only an actual erase publishes an event; a call with false does nothing.
        if (!erasing)
            return;

        _eventPublisher.Publish<EraseEventArgs>(new EraseFamilyEventArgs(Id.GetFamilyId()));
    }

    /// <summary>
    /// Detail levels are reported only when a state exists and its bound box is not None.
    /// </summary>
    public override bool HasGraphicDetailLevels => _state is { } state && !state.BoundBox.IsNone();

    public override void ConfigureGraphicDetailLevels(GraphicDetailsInformationCollector collector)
    {
        var state = _state;

        if (state is null)
            return;

        var entityId = Id.AsUntyped();

        collector.ConfigureGraphicDetailLevels(entityId, state.DetailLevels.PrecisionRanges, state.BoundBox);
    }

    public override BoundingBox3D GetBoundBox() => _state?.BoundBox ?? BoundingBox3D.None;

    public override DrawableAttributes SubSetAttributes() => DrawableAttributes.IsCompoundObject;

    /// <summary>
    /// Succeeds only when the cache slice exists, its ParametricGraphic yields data, and that data
    /// is not empty. On failure both outputs are set to null, even if TryGetData had set one.
    /// </summary>
    private bool TryGetParametricGraphicDataAndGraphicItself(
        [MaybeNullWhen(false)] out IParametricGraphicData parametricGraphicData,
        [MaybeNullWhen(false)] out IParametricGraphic parametricGraphic)
    {
        parametricGraphicData = DataCacheSlice;

        if (parametricGraphicData is not null
            && parametricGraphicData.ParametricGraphic.TryGetData(out parametricGraphic)
            && !parametricGraphic.Data.IsEmpty())
        {
            return true;
        }

        parametricGraphicData = null;
        parametricGraphic = null;

        return false;
    }

    private sealed record ParametricDrawState(
        Guid PartId,
        BoundingBox3D BoundBox,
        ParametricGraphicDetailLevels DetailLevels,
        TransformationMatrixStruct Transformation,
        Color Color);
}
