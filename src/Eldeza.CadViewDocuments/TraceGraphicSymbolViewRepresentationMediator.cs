/*
 * Manages the view of a trace graphic symbol. InvalidateGraphicPartsInner reads the data cache
 * slice and caches two values: the combined transformation (the bound product instance's global
 * matrix times the symbol's own transformation) and the symbol's axis family. It also sets the
 * graphic symbol's bound box. Drawing, grip and osnap queries then use the representation picked
 * by that axis's TraceSegmentInterpolation. Invalidation must run before these queries; until it
 * finds an axis family, they draw nothing and return no grips.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.EventBroker;
using Prisarix.Common.ValueObjects.Common;
using OsnapMode = Prisarix.CadInterop.Objects.Primitives.OsnapMode;
using GsMarker = Prisarix.CadInterop.Objects.Primitives.GsMarker;
using Prisarix.CadInterop.Objects.Primitives;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments
{
    internal sealed partial class TraceGraphicSymbolViewRepresentationMediator :
        GraphicSymbolViewRepresentation<ITraceGraphicSymbolData>
    {
        /// <summary>
        /// Set by each invalidation that finds a data slice, and null when that data has no axis
        /// family; drawing and grip queries do nothing while it is null.
        /// </summary>
        private IAxis? _axisFamily;

        /// <summary>
        /// Keyed by interpolation kind; looking up a kind with no registered representation throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly IReadOnlyDictionary<TraceSegmentInterpolation, ITraceGraphicSymbolRepresentation>
            _traceGraphicSymbolRepresentations;

        /// <summary>
        /// Stays identity until an invalidation with a data slice replaces it.
        /// </summary>
        private TransformationMatrix _transformation = TransformationMatrix.Identity;

        internal TraceGraphicSymbolViewRepresentationMediator(IConcurrentEventPublisher eventPublisher,
            IDataCacheEntry<ITraceGraphicSymbolData> traceGraphicSymbolData,
            IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
            IReadOnlyList<ITraceGraphicSymbolRepresentation> traceGraphicSymbolRepresentations
        )
            : base(eventPublisher, traceGraphicSymbolData, spaceDwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolData);
            Guard.ThrowIf.Argument.IsNull(spaceDwgViewData);
            Guard.ThrowIf.Argument.IsNull(traceGraphicSymbolRepresentations);

            // ToDictionary throws ArgumentException if two representations share a
            // TraceSegmentInterpolation, so each kind may be supplied at most once.
            _traceGraphicSymbolRepresentations = traceGraphicSymbolRepresentations.ToDictionary(a =>
                a.TraceSegmentInterpolation);
        }


        /// <summary>
        /// Always succeeds, returning the matrix from the last invalidation, or identity before
        /// any.
        /// </summary>
        protected override bool TryGetTransformation(out TransformationMatrix transformation)
        {
            transformation = _transformation;
            return true;
        }

        protected override void InvalidateGraphicPartsInner(GraphicController graphicController)
        {
            var traceGraphicSymbolData = DataCacheSlice;
            // With no slice, the previously cached transformation, axis family and bound box are
            // kept unchanged.
            if (traceGraphicSymbolData is null)
            {
                return;
            }

            // Without a bound product instance the parent is identity, so the cached
            // transformation equals the symbol's own transformation.
            var parentTransformationMatrix = TransformationMatrixStruct.Identity;
            if (((IGraphicSymbolData) traceGraphicSymbolData).BoundInstanceData.TryGetData(
                   out IBoundProductInstanceData? productInstanceData))
            {
                parentTransformationMatrix = (TransformationMatrixStruct) productInstanceData
                    .GlobalTransformationMatrix;
            }


            _transformation = parentTransformationMatrix * ((IGraphicSymbolData)
                traceGraphicSymbolData).Transformation;
            _axisFamily = GetAxisFamily(traceGraphicSymbolData);
            // The transformation is already updated here, but the bound box is left as it was when
            // no axis family is found.
            if (_axisFamily is null)
            {
                return;
            }

            var representation = _traceGraphicSymbolRepresentations[_axisFamily.TraceSegmentInterpolation];
            var boundBox = representation.GetBoundBox(_axisFamily, traceGraphicSymbolData);

            // The representation's box is transformed by the parent matrix alone, not by the
            // combined transformation cached above.
            GraphicSymbolBoundBox = boundBox.TransformBy(ref parentTransformationMatrix);
        }

        protected override void DrawGraphicSymbol(IGiWorldDraw worldDraw, EntityController entityController)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            if (_axisFamily is not null)
            {
                var traceGraphicSymbolData = DataCacheSlice;
                if (traceGraphicSymbolData is null)
                {
                    return;
                }

                // The traits object is disposed at the end of this block, so the line type only
                // applies to the drawing below.
                using var traits = worldDraw.SubEntityTraits().NewTraits();
                traits.SetLineType(LineTypeConverter.Convert(traceGraphicSymbolData.LineType));

                var representation = _traceGraphicSymbolRepresentations[_axisFamily.TraceSegmentInterpolation];
                var geometry = worldDraw.Geometry();
                var transformation = Transformation;
                // The model transform applies to geometry drawn until t is disposed at the end of
                // the block.
                using var t = geometry.UsingModelTransform(in transformation);
                representation.Draw(_axisFamily, traceGraphicSymbolData, geometry);
            }
        }

        protected override void TryDrawGraphicSymbolWithShiftedGrips(IGiWorldDraw worldDraw,
            EntityController entityController, GripOffsetsProvider<ICustomGripData> gripOffsetsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(worldDraw);

            // The provider receives the world-to-model transform and yields grip/offset pairs;
            // each pair is drawn in a separate call.
            var transform = worldDraw.Geometry().GetWorldToModelTransform();
            foreach (var (grip, gripOffset) in gripOffsetsProvider.GetOffsets(in transform))
            {
                TryDrawGraphicSymbolWithShiftedGrip(worldDraw, grip, gripOffset);
            }
        }

        protected override IEnumerable<ICustomGripData> GetGraphicSymbolGripPoints(
            EntityController entityController, TransformationMatrix ownerTransformation)
        {
            Guard.ThrowIf.Argument.IsNull(ownerTransformation);

            return GetTraceGraphicSymbolGrips(ownerTransformation);
        }

        protected override IReadOnlyList<Position3D> GetGraphicSymbolOsnapPoints(
            EntityController entityController, OsnapMode osnapMode,
            GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint,
            in TransformationMatrixStruct worldToDisplayTransformation)
        {
            // Osnap points are the grip points computed with an identity owner transformation; the
            // osnap mode, marker, pick and last points are not used.
            return GetTraceGraphicSymbolGrips(TransformationMatrix.Identity).Select(g => g.GripPoint).ToList();
        }

        private static IAxis? GetAxisFamily(ITraceGraphicSymbolData traceGraphicSymbolData)
        {
            // The null-conditional yields null when the nested instance data is absent, which
            // leads to no axis family.
            var familyDataList = traceGraphicSymbolData.NestedInstanceData.GetData()
                ?.DrawableFamiliesData.Select(f => f.GetData());
            if (familyDataList is null)
            {
                return null;
            }

            // Takes the first family data that is defined by an IAxis facade; null if there is
            // none or its cache is null.
            return familyDataList.OfType<IDrawableFamilyDataDefinedByFacade<IAxis>>()
                .FirstOrDefault()?.FamilyCache?.GetData();
        }

        private IReadOnlyList<ICustomGripData> GetTraceGraphicSymbolGrips(TransformationMatrix ownerTransformation)
        {
            var traceGraphicSymbolData = DataCacheSlice;
            if (_axisFamily is null || traceGraphicSymbolData is null)
            {
                return Array.Empty<ICustomGripData>();
            }

            // Server-side grips are computed with the current Transformation, then passed to the
            // representation, which builds the final list with the owner transformation.
            var grips = GetServerSideGrips(traceGraphicSymbolData, Transformation)
                .ToList();
            var representation = _traceGraphicSymbolRepresentations[_axisFamily.TraceSegmentInterpolation];
            return representation.GetGripPoints(_axisFamily, traceGraphicSymbolData, ownerTransformation, grips);
        }
    }
}
