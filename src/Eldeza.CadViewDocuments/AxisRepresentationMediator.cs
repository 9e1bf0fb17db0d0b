/*
 * Draws an axis entity and supplies its bounds and grips, passing each job to the
 * IAxisRepresentation that matches the axis's TraceSegmentInterpolation. Axes nested more than one
 * level deep get no geometry, an empty bounding box and no grips. Normal drawing uses a fixed
 * thin, semi-transparent chain line and is skipped when the view hides auxiliary graphics. While
 * grips are being dragged, the representation draws the axis with the grip shift applied.
 */
using System.Runtime.CompilerServices;

using Eldeza.CadPlatform.Drawing;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

using LineWeight = Prisarix.CadInterop.Objects.Primitives.LineWeight;

using Eldeza.CadViewEntities;

using Eldeza.ModelsRepository.BasicData;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

public sealed class AxisRepresentationMediator : SpaceFamilyViewRepresentationWithCustomGrips<IAxis, AxisCustomGripData>
{
    /// <summary>
    /// Fixed axis colour and half transparency (alpha 128 of 255), used for every axis this
    /// mediator draws.
    /// </summary>
    private static readonly Color AxisColor = new(R: 255, G: 200, B: 0, ColorMode.ByColor);

    private static readonly Transparency AxisTransparency = new(Alpha: 128);

    private readonly IReadOnlyDictionary<TraceSegmentInterpolation, IAxisRepresentation> _axisRepresentations;

    public AxisRepresentationMediator(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IAxis>> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IReadOnlyList<IAxisRepresentation> axisRepresentations) :
        base(eventPublisher, familyDataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(axisRepresentations);

        // Keyed by interpolation: ToDictionary throws if two representations share one, and later
        // lookups throw if an axis uses an interpolation with no representation.
        _axisRepresentations = axisRepresentations.ToDictionary(a => a.TraceSegmentInterpolation);
    }

    public override bool IsTransformable => true;

    protected override BoundingBox3D GetBoundBoxImpl(IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis);

        // Nested axes report BoundingBox3D.None so they add nothing to extents.
        return IsNestingLevelGreaterThanOne()
            ? BoundingBox3D.None
            : _axisRepresentations[axis.TraceSegmentInterpolation].GetBoundBox(axis);
    }

    protected override bool WorldDrawImpl(
        IGiWorldDraw worldDraw,
        EntityController entityController,
        EntityDrawContext drawContext,
        IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // Returning true with nothing drawn means drawing is complete for nested axes.
        if (IsNestingLevelGreaterThanOne())
        {
            return true;
        }

        // Checked before traits are opened, so a hidden axis costs no trait scope.
        if (ShouldHideAxis())
        {
            return true;
        }

        using (var traits = worldDraw.SubEntityTraits().NewTraits())
        {
            traits.SetColor(AxisColor);
            traits.SetTransparency(AxisTransparency);
            traits.SetLineType(LineType.ChainThinLine);
            // The thinnest line weight, so the chain-line pattern of the axis stays light.
            traits.SetLineWeight(new LineWeight(LineWeightValue.Thin000, default));

            var geometry = worldDraw.Geometry();

            _axisRepresentations[axis.TraceSegmentInterpolation].Draw(axis, geometry);
        }

        return true;
    }

    protected override bool WorldDrawImpl(
        IGiWorldDraw worldDraw,
        EntityController entityController,
        GripOffsetsProvider<AxisCustomGripData> gripOffsetsProvider,
        EntityDrawContext drawContext,
        IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // With no grip offsets there is no drag to show, so normal drawing through WorldDraw is
        // used.
        if (gripOffsetsProvider.IsEmpty())
        {
            return WorldDraw(worldDraw, entityController, drawContext);
        }

        var worldToModelTransform = worldDraw.Geometry().GetWorldToModelTransform();
        // The loop returns on its first item, so only the first grip offset is drawn; with no
        // offsets it falls through and draws nothing.
        foreach (var (grip, shift) in gripOffsetsProvider.GetOffsets(in worldToModelTransform))
        {
            return TryDrawLineEndShiftGrip(worldDraw, axis, grip, shift);
        }

        return true;
    }

    private bool ShouldHideAxis() => DwgViewDataEntry.GetHideAuxiliaryGraphics();

    private bool TryDrawLineEndShiftGrip(IGiWorldDraw worldDraw, IAxis axis, InstanceGrip grip, SpaceVector shift)
    {
        var representation = _axisRepresentations[axis.TraceSegmentInterpolation];

        var geometry = worldDraw.Geometry();
        representation.Draw(axis, geometry, grip, shift);

        return true;
    }

    protected override IEnumerable<AxisCustomGripData> GetCustomGripPointsImpl(
        TransformationMatrixStruct transformation,
        IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis);

        // No grips for nested axes, or when there is no data cache slice to read server-side grips
        // from.
        if (IsNestingLevelGreaterThanOne() || DataCacheSlice is null)
        {
            return Array.Empty<AxisCustomGripData>();
        }

        // Grips are read with the mediator's Transformation property, while the representation
        // gets the transformation argument passed to this method.
        var grips = GetServerSideGrips(DataCacheSlice, Transformation).ToList();
        return _axisRepresentations[axis.TraceSegmentInterpolation].GetGripPoints(axis, transformation, grips);
    }

    /// <summary>
    /// A root path of length 1 is a top-level axis; length 2 or more (e.g. an axis inside a nested
    /// family) counts as nested.
    /// </summary>
    private bool IsNestingLevelGreaterThanOne() => Id.GetFamilyId().ContextId.RootPathId.Length > 1;
}
